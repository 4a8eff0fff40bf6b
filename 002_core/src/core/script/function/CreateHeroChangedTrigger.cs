/*
 * Script function that yields a HeroChangedTrigger. Init accepts only a one-argument call. Execute
 * constructs a new HeroChangedTrigger with no arguments on each call, and Value returns the latest
 * one, or null before the first Execute.
 */
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建目标切换英雄后触发器
    /// </summary>
    [Document(Name = "CreateHeroChangedTrigger", Prototype = "CreateHeroChangedTrigger(var $unit)",
        Description = "创建目标切换英雄后触发器", Return = "触发器对象", Parameters = "unit: 目标",
        Example = "CreateHeroChangedTrigger($caster)")]
    public class CreateHeroChangedTrigger : IFunction
    {
        private core.trigger.Trigger trigger;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            return true;
        }

        public object Value
        {
            get { return trigger; }
        }

        public void Execute(Runtime rt)
        {
            trigger = new HeroChangedTrigger();
        }
    }
}
