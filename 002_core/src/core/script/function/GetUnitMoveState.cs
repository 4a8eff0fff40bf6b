/*
 * Script function that returns a unit's move state as an EMoveState. Init requires exactly one
 * argument. Execute reads the unit and stores the result of GetMoveState, which Value returns.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetUnitMoveState",
        Prototype = "GetUnitMoveState(var $unit)",
        Description = "获得目标的移动状态",
        Return = "EMoveState枚举",
        Parameters = "unit: 要获取的目标",
        Example = "GetUnitMoveState($target)")]
    public class GetUnitMoveState : IFunction
    {
        private IExpression[] parameters;
        private EMoveState state;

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
            get { return state; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            // state is assigned only for a non-null unit, and this method does not reset it
            // beforehand.
            if (unit != null)
                state = unit.GetMoveState();
        }
        #endregion
    }
}
