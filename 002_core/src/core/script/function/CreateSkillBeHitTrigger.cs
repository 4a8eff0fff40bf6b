/*
 * Builds a SkillBeHitTrigger for one unit. Execute reads the target and, when it is not null,
 * constructs the trigger that Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.trigger;

namespace core.script.function
{
	[Document(Name = "CreateSkillBeHitTrigger", Prototype = "CreateSkillBeHitTrigger(var $target)",
		Description = "创建被攻击触发器",	Return = "触发器对象",
		Parameters = "target: 受击者",
		Example = "CreateSkillBeHitTrigger(target)")]
    public class CreateSkillBeHitTrigger: IFunction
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
			CUnit target;
			rt.GetParam(parameters[0], out target);

			// A null target skips construction, and trigger keeps its previous value (null if it
			// was never set).
			if (target != null)
			{
				this.trigger = new SkillBeHitTrigger(target);
			}
		}

		#endregion
	}
}
