/*
 * Builds a trigger that watches one status of a unit. Execute reads the unit, an EUnitStatus and a
 * bool saying whether having or lacking the status should fire. It passes the unit's Status
 * component with those two values to a UnitStatusChangedTrigger, which Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.trigger;
using core.unit;

namespace core.script.function
{
	[Document(Name = "CreateStatusChangedTrigger", Prototype = "CreateStatusChangedTrigger(var $unit, var $status, var $value)",
		Description = "创建目标状态改变触发器",	Return = "触发器对象",
		Parameters = "unit: 目标，status: EUnitStatus状态，value: true表示拥有该状态触发，false表示没有该状态触发",
		Example = "CreateStatusChangedTrigger($unit, EUnitStatus.Stun, true)")]
    public class CreateStatusChangedTrigger: IFunction
    {
		private IExpression[] parameters;
		private Trigger trigger;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		#region IExpression Members

		public object Value
		{
			get { return this.trigger; }
		}

		#endregion

		#region IStatement Members

		public void Execute(Runtime rt)
		{
			CUnit target;
			rt.GetParam(this.parameters[0], out target);

			EUnitStatus status;
			rt.GetParam(this.parameters[1], out status);

			bool value;
			rt.GetParam(this.parameters[2], out value);

			// The component is fetched with "as", so a unit without a UnitStatus component gives
			// the trigger null rather than throwing here.
			this.trigger = new UnitStatusChangedTrigger(target.GetComponent(EUnitComponentType.Status) as UnitStatus, status, value);
		}

		#endregion
	}
}
