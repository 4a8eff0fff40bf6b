/*
 * Script function taking no arguments that returns the current hero of the account held by the
 * global core singleton.
 */
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;

namespace core.script.function
{
    [Document(Name = "GetCurrentHero", Prototype = "GetCurrentHero()", Description = "获得当前出场英雄", Return = "英雄对象", Example = "GetCurrentHero()")]
    public class GetCurrentHero : IFunction
    {
        private CUnit unit;

        /// <summary>
        /// Accepts any argument list, since none are read.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public void Execute(Runtime rt)
        {
            this.unit = CSingletonCore.Instance().Core.Account.CurHero;
        }

        public object Value
        {
            get { return unit; }
        }
    }
}
