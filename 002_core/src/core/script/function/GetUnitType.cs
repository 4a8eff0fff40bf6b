/*
 * Script function that reports the EUnitType of its single unit argument; Execute resolves the
 * unit through the runtime and Value returns the type from the latest run.
 */
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "GetUnitType",
        Prototype = "GetUnitType(var $unit)",
        Description = "获得目标的类型",
        Return = "EUnitType枚举",
        Parameters = "$unit: 要获取的目标",
        Example = "GetUnitType($target)")]
    public class GetUnitType : IFunction
    {
        private expression.IExpression[] parameters;
        private EUnitType unitType;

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
            get { return unitType; }
        }

        public void Execute(Runtime rt)
        {
            // EUT_END stands as the result when the argument resolves to null; a type from an
            // earlier run is overwritten on every call.
            unitType = EUnitType.EUT_END;
            CUnit unit = null;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                unitType = unit.UnitType;
            }
        }

        #endregion
    }
}
