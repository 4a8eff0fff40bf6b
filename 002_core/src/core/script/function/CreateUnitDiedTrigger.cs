/*
 * Builds a UnitDiedTrigger for one unit. Execute reads the unit and constructs the trigger that
 * Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.trigger;
using core.unit;

namespace core.script.function
{
	[Document(Name = "CreateUnitDiedTrigger", Prototype = "CreateUnitDiedTrigger(var $unit)",
		Description = "创建目标死亡触发器",	Return = "触发器对象",
		Parameters = "unit: 目标",
		Example = "CreateUnitDiedTrigger($caster)")]
    public class CreateUnitDiedTrigger: IFunction
    {
		private IExpression[] parameters;
		private Trigger trigger;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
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
			CUnit unit;
			rt.GetParam(this.parameters[0], out unit);

			// Unlike the skill-hit triggers, there is no null check here, so a null unit is passed
			// straight to the trigger.
			this.trigger = new UnitDiedTrigger(unit);
		}

		#endregion
	}
}
