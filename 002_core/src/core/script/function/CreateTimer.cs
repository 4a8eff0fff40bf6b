/*
 * Undoable function that installs a repeating GeneralTimer. Do reads the interval, the count and
 * an undoable effect, and captures the buff current at that moment. It sets up the timer so each
 * tick runs the effect through BuffManager in that buff's context. Undo uninstalls the timer.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.buff;
using core.utility;
using core.process;

namespace core.script.function
{
	[Document(Name = "CreateTimer", Prototype = "CreateTimer(var $interval, var $count, var $effect)",
		Description = "创建Timer",	Return = "Timer对象",
		Parameters = "interval: 间隔时间；count: 触发次数；effect: 效果函数",
		Example = "CreateTimer(1000, 10, <>(){Print(\"Hello\");})")]
	public class CreateTimer : UndoableFunction
	{
        private IExpression[] parameters;
		private GeneralTimer timer;

        public override void Do(Runtime rt)
        {
            UInt32 interval;
            rt.GetParam(this.parameters[0], out interval);
            UInt32 count;
            rt.GetParam(this.parameters[1], out count);
            IUndoableFunction timerFunc;
            rt.GetParam(this.parameters[2], out timerFunc);
			// The effect is initialized with no arguments, since it is called without any on each
			// tick.
			timerFunc.Init(new IExpression[0]);

            // The buff is captured now, so later ticks run in this buff's context even after
            // CurrentBuff has changed.
            IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;

			this.timer = new GeneralTimer();
			this.timer.Setup(CSingletonCore.Instance().Core, () =>
			{
				CSingletonCore.Instance().Core.BuffManager.ExecFunction(buff, timerFunc);
			}
			, interval, count);
			this.timer.Install();
        }

		/// <summary>
		/// Safe to call twice: the timer is cleared after Uninstall, so a second Undo does nothing.
		/// </summary>
		public override void Undo(Runtime rt)
		{
			if (this.timer != null)
			{
				this.timer.Uninstall();
				this.timer = null;
			}
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}
		
		#region IExpression Members

		public override object Value
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		/// <summary>
		/// The clone shares the same timer object, so Undo on the clone uninstalls the timer
		/// installed by the original.
		/// </summary>
		public override object Clone()
		{
			return new CreateTimer()
				{
					timer = this.timer
				};
		}
	}
}
