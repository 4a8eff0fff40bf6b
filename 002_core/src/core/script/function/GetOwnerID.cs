/*
 * Script function that returns the owner ID of the unit given as its only argument. Execute reads
 * the unit and copies its OwnerID into a uint, which Value returns.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetOwnerID",
        Prototype = "GetOwnerID(var $unit)",
        Description = "获得目标的主人ID",
        Return = "单位的数字ID",
        Parameters = "unit: 要获取的目标",
        Example = "GetOwnerID($caster)")]
    public class GetOwnerID : IFunction
    {
        private IExpression[] parameters;
        private uint ownerID;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return ownerID; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Reset on every call, so a null unit yields 0.
            ownerID = 0;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
                ownerID = unit.OwnerID;
        }
        #endregion
    }
}
