/*
 * Script function that tests whether an ID appears as the owner ID of a unit or of the units above
 * it in its owner chain. Execute checks the unit's own OwnerID, then walks Owner links, and Value
 * returns the bool.
 */
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "IsOwnerID",
        Prototype = "IsOwnerID(var $unit, var $id)",
        Description = "判断ID是否为目标的主人",
        Return = "true: 是，false: 否",
        Parameters = "unit: 目标；id: unit id",
        Example = "IsOwnerID($target, 1)")]
    public class IsOwnerID : IFunction
    {
        private expression.IExpression[] parameters;
        private bool result;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            result = false;
            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            uint id;
            rt.GetParam(parameters[1], out id);

            if (unit.OwnerID == id)
            {
                result = true;
                return;
            }

            CUnit owner = unit.Owner;
            int count = 0;
            // The loop stops on a match, at the end of the chain, or after five steps; count++ < 5
            // lets the body run five times, so the OwnerIDs of the unit and up to six ancestors
            // are compared, which also ends any owner cycle.
            while (owner != null && owner.OwnerID != id && count++ < 5)
            {
                owner = owner.Owner;
            }

            result = owner != null && owner.OwnerID == id;
        }

        #endregion
    }
}
