/*
 * Returns the faction ID of a unit argument as a ushort, read from the unit's FactionID.
 */
using System;
using core.script.expression;
using core.unit;

using GameCore;

namespace core.script.function
{
    //GetFactionID
    [Document(
        Name = "GetFactionID",
        Prototype="GetFactionID(var $unit)",
        Description = "获取目标的阵营ID",
        Parameters = "unit: 目标",
        Example = "GetFactionID($target)")]
    public class GetFactionID : IFunction
    {
        /// <summary>
        /// Starts at 0, which is what Value gives before any unit has been read.
        /// </summary>
        private ushort factionID = 0;
        private IExpression[] parameters;

            
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }
        public Object Value
        {
            get { return factionID; }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam(parameters[0], out unit);

            // A null unit leaves factionID unchanged, so Value gives the last faction read.
            if (unit!=null)
            {
                factionID = unit.FactionID;
            }
        }
    }
}
