/*
 * Script function that gives the battle relation between two units as an EBattleRelation. Init
 * requires exactly two arguments. Execute reads both units and asks the first for its relation to
 * the second, and Value returns that relation.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetRelation",
        Prototype = "GetRelation(var $unit1, var $unit2)",
        Description = "获取两个目标的阵营关系",
        Return = "EBattleRelation阵营关系枚举",
        Parameters = "unit1: 目标1， unit2: 目标2",
        Example = "GetRelation($caster, $target)")]
    public class GetRelation : IFunction
    {
        private IExpression[] parameters;
        private EBattleRelation relation;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return relation; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit1;
            rt.GetParam(parameters[0], out unit1);
            GameCore.CUnit unit2;
            rt.GetParam(parameters[1], out unit2);
            // Only the first unit is null-checked, and relation is assigned only when it is
            // non-null. The second unit is passed to GetRelation exactly as read.
            if (unit1 != null)
                relation = unit1.GetRelation(unit2);
        }
        #endregion
    }
}
