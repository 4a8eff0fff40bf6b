/*
 * Script function that returns the numeric ID of the unit passed as its single argument. Init
 * stores the argument expression, Execute resolves the unit and copies its UnitID, and Value
 * returns that uint.
 */
using core.unit;
using GameCore;


namespace core.script.function
{
    [Document(
        Name = "GetUnitID",
        Prototype = "GetUnitID(var $unit)",
        Description = "获得指定目标的ID",
        Return = "Unit ID",
        Parameters = "unit：需要获得的目标",
        Example = "GetUnitID($caster)")]
    public class GetUnitID : IFunction
    {
        private expression.IExpression[] parameters;
        private uint unitID;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return unitID; }
        }

        public void Execute(Runtime rt)
        {
            // The field is zeroed before the read so no earlier ID carries into this run.
            unitID = 0;
            CUnit unit;
            rt.GetParam(parameters[0], out unit);

            unitID = unit.UnitID;
        }

        #endregion
    }
}
