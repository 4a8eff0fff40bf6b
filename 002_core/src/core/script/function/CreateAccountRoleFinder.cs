/*
 * Script function with no arguments whose value is the shared AccountRoleFinder instance; Init
 * accepts any argument list and Execute does nothing, so Value is ready before Execute runs.
 */
using core.skill;

namespace core.script.function
{
    /// <summary>
    /// 创建玩家英雄查找器
    /// </summary>
    [Document(Name = "CreateAccountRoleFinder", Prototype = "CreateAccountRoleFinder()", Description = "创建玩家英雄查找器",
        Return = "查找器对象",
        Example = "CreateAccountRoleFinder()")]
    public class CreateAccountRoleFinder : IFunction
    {
        public bool Init(core.script.expression.IExpression[] parameters)
        {
            return true;
        }

        public object Value
        {
            get { return AccountRoleFinder.Instance; }
        }

        public void Execute(core.script.Runtime rt)
        {
        }
    }
}
