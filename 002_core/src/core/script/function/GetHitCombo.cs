/*
 * Script function that returns a unit's current hit-combo count. Execute reads the unit from the
 * single argument and asks it for its HitComboRecorder component. It then copies HitCombo into
 * result, and Value returns that uint.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "GetHitCombo",
        Prototype = "GetHitCombo(var $unit)",
        Description = "获得目标连击数",
        Return = "连击数",
        Parameters = "unit: 要获取的目标",
        Example = "GetHitCombo($caster)")]
    internal class GetHitCombo : IFunction
    {
        private IExpression[] parameters;
        private uint result;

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
            get { return result; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Each call starts from zero, which is the answer whenever the unit is null or has no
            // recorder component.
            result = 0;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                HitComboRecorder recorder = unit.GetComponent(EUnitComponentType.HitComboRecorder) as HitComboRecorder;
                if (recorder != null)
                    result = recorder.HitCombo;
            }
        }
        #endregion
    }
}
