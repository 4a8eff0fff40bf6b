/*
 * Combines any number of unit finder arguments into one MultiUnitFinder. Init accepts any argument
 * count. Execute builds a new finder on each call, evaluates each argument as an IUnitFinder in
 * order and adds it. Value therefore reflects only the latest run, and the finder is empty when
 * there are no arguments.
 */
using core.script.expression;
using core.script;
using core.buff;
using core.unit;
using core.script.statement;
using core.skill;

namespace core.script.function
{
    /// <summary>
    /// 创建多目标查找器
    /// </summary>
    [Document(Name = "CreateMultiUnitFinder", Prototype = "CreateMultiUnitFinder(...)", Description = "创建多重查找器",
        Return = "查找器对象", Parameters = "各种查找器",
        Example = "CreateMultiUnitFinder(CreateBattleRoleFinder())")]
    public class CreateMultiUnitFinder : IFunction
    {
        private IExpression[] parameters;
        private MultiUnitFinder finder;

        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return finder; }
        }

        public void Execute(Runtime rt)
        {
            finder = new MultiUnitFinder();

            foreach (var param in parameters)
            {
                IUnitFinder f;
                rt.GetParam(param, out f);
                finder.AddFinder(f);
            }
        }
    }
}
