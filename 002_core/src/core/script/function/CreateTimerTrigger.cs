/*
 * Builds a TimerTrigger whose first firing is offset by a script value. Execute reads the offset
 * as UInt32 and constructs the trigger that Value returns.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using core.buff;
using core.trigger;

namespace core.script.function
{
	[Document(Name = "CreateTimerTrigger", Prototype = "CreateTimerTrigger(var $offset)",
		Description = "创建定时器触发器",	Return = "触发器对象",
		Parameters = "offset: 第一次触发时间", Example = "CreateTimerTrigger(0)")]
    public class CreateTimerTrigger: IFunction
    {
		private Trigger trigger;
		private IExpression[] parameters;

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
			// Cleared first so Value does not keep returning the previous trigger if reading the
			// offset fails.
			this.trigger = null;
			UInt32 offset;
			rt.GetParam(this.parameters[0], out offset);

			this.trigger = new TimerTrigger(offset);
		}

		#endregion
	}
}
