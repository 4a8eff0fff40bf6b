/*
 * Script predicate that tells whether a unit currently carries a buff with a given ID. Init
 * requires exactly two arguments, the unit and the buff ID. Execute looks up the unit's BuffList
 * component and tests whether FindBuffByID returns a non-null buff. Value returns the resulting
 * bool.
 */
using core.buff;
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "HasBuffID",
        Prototype = "HasBuffID(var $unit, var $buffid)",
        Description = "目标是否拥有某ID的buff",
        Return = "true: 是，false: 否",
        Parameters = "unit: 目标，buffid: buff ID",
        Example = "HasBuffID($target, 1)")]
    public class HasBuffID : IFunction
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
            // result starts false: a null unit or missing BuffList gives false in Value.
            result = false;
            if (unit != null)
            {
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    ushort buffID;
                    // The ID is read as a ushort, and only once a BuffList exists. For example,
                    // HasBuffID($target, 1) searches the list for ID 1.
                    rt.GetParam(parameters[1], out buffID);
                    result = buffList.FindBuffByID(buffID) != null;
                }
            }
        }
        #endregion
    }
}
