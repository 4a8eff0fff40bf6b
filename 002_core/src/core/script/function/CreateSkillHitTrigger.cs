/*
 * Builds a SkillHitTrigger for a caster. Execute reads the caster and, when it is not null,
 * constructs the trigger that Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.trigger;

namespace core.script.function
{
	[Document(Name = "CreateSkillHitTrigger", Prototype = "CreateSkillHitTrigger(var $caster)",
		Description = "创建攻击触发器",	Return = "触发器对象",
		Parameters = "caster: 施法者",
		Example = "CreateSkillHitTrigger($caster)")]
    public class CreateSkillHitTrigger: IFunction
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
			CUnit caster;
			rt.GetParam(parameters[0], out caster);

			// A null caster skips construction, and trigger keeps its previous value (null if it
			// was never set).
			if (caster != null)
			{
				this.trigger = new SkillHitTrigger(caster);
			}
		}

		#endregion
	}
}
