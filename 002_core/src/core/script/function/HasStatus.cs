/*
 * Script predicate that reports whether a unit is in a given EUnitStatus state. With exactly two
 * arguments, Execute reads the unit, gets its UnitStatus component and indexes it by the status
 * argument. Value returns that bool.
 */
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "HasStatus",
        Prototype = "HasStatus(var $unit, var $status)",
        Description = "判断目标是否处于某种状态",
        Return = "true: 是，false: 否",
        Parameters = "unit: 目标，status: EUnitStatus状态类型",
        Example = "HasStatus($caster, EUnitStatus.Stun)")]
    public class HasStatus : IFunction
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
            // A null unit or missing component answers false.
            result = false;
            if (unit != null)
            {
                UnitStatus unitStatus = unit.GetComponent(EUnitComponentType.Status) as UnitStatus;
                if (unitStatus != null)
                {
                    EUnitStatus status;
                    // The status argument is evaluated only when both the unit and its component
                    // exist.
                    rt.GetParam(parameters[1], out status);
                    // The component's indexer gives the flag for this status; for example,
                    // HasStatus($caster, EUnitStatus.Stun) reads the Stun entry.
                    result = unitStatus[status];
                }
            }
        }
        #endregion
    }
}
