/*
 * Script predicate that tells whether a unit carries any buff of a given type. With exactly two
 * arguments, Execute reads the unit, takes its BuffList component and asks FindBuffByType for a
 * match. The result is true when that search returns a buff.
 */
using core.buff;
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "HasBuffType",
        Prototype = "HasBuffType(var $unit, var $bufftype)",
        Description = "目标是否拥有某类型的buff",
        Return = "true: 是，false: 否",
        Parameters = "unit: 目标，bufftype: buff类型",
        Example = "HasBuffType($target, 1)")]
    public class HasBuffType : IFunction
    {
        private IExpression[] parameters;
        private bool result;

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
            get { return result; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            // A null unit or missing BuffList yields false.
            result = false;
            if (unit != null)
            {
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    ushort buffType;
                    // The type argument is read as a ushort, and only after a BuffList has been
                    // found.
                    rt.GetParam(parameters[1], out buffType);
                    result = buffList.FindBuffByType(buffType) != null;
                }
            }
        }
        #endregion
    }
}
