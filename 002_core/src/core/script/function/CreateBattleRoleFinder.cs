/*
 * Script function with no arguments whose value is the shared BattleRoleFinder instance; Init
 * accepts any arguments and Execute does nothing, so Value can be read without running Execute.
 */
using core.skill;

namespace core.script.function
{
    /// <summary>
    /// 创建出场英雄查找器
    /// </summary>
    [Document(Name = "CreateBattleRoleFinder", Prototype = "CreateBattleRoleFinder()", Description = "创建出场英雄查找器",
        Return = "查找器对象",
        Example = "CreateBattleRoleFinder()")]
    public class CreateBattleRoleFinder : IFunction
    {
        public bool Init(core.script.expression.IExpression[] parameters)
        {
            return true;
        }

        public object Value
        {
            get { return BattleRoleFinder.Instance; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
