/*
 * Undoable function that runs a script action later as a process. Do picks how to call the action:
 * through the skill parser with the current runtime during a cast, or through BuffManager in the
 * current buff otherwise. It wraps the call in an ActionProcess, puts it behind a DelayProcess
 * when the delay is positive, and attaches it to ProcessManager. Undo aborts that process.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.skill;
using core.unit;
using core.buff;
using core.process;
using core.utility;

namespace core.script.function
{
	[Document(Name = "DelayAction", Prototype = "DelayAction(var $delay, var $action)",
		Description = "延迟执行效果",	Return = "",
		Parameters = "delay: 延迟的时间（毫秒）；action: 效果函数",
		Example = "DelayAction(0, <>(){Print(\"hello\");})")]
	public class DelayAction : UndoableFunction
	{
		private IExpression[] parameters;
		private Process delayAction;

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		#region IExpression Members

		public override object Value
		{
			get { return this.delayAction; }
		}

		#endregion

		#region IStatement Members

		public override void Do(Runtime rt)
		{
			// Cleared first, so Value and Undo refer only to the process from this run.
			this.delayAction = null;
			int duration = 0;
			rt.GetParam(parameters[0], out duration);
			IFunction action = null;
			rt.GetParam(parameters[1], out action);

			if (action != null)
			{
				Process currProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
				// Inside a skill cast, the action is called with the same runtime this Do
				// received.
				if (currProcess != null && currProcess is CastSkillProcess)
				{
					//技能事务中直接调用
					this.delayAction = new ActionProcess(() =>
					{
						CSingletonCore.Instance().Core.SkillManager.Parser.CallFunction<object>(action, rt);
					});
				}
				else
				{
					// Outside a cast, the buff is captured now so the delayed call runs in that
					// buff's context.
					IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
					if (buff != null)
					{
						this.delayAction = new ActionProcess(() =>
						{
							CSingletonCore.Instance().Core.BuffManager.CallFunction<object>(buff, action);
						});
					}
				}

				// With neither a cast nor a current buff, nothing is scheduled.
				if (this.delayAction == null)
				{
					return;
				}

				// A positive delay wraps the action as the child of a DelayProcess; for example,
				// 500 waits 500 ms before running it. A delay of 0 or less attaches the
				// ActionProcess directly.
				if (duration > 0)
				{
					DelayProcess delayProcess = new DelayProcess(duration, duration, 0, 1.0f);
					delayProcess.Child = this.delayAction;
					this.delayAction = delayProcess;
				}

				if (this.delayAction != null)
				{
					CSingletonCore.Instance().Core.ProcessManager.Attach(this.delayAction);
				}
			}
		}

		/// <summary>
		/// Aborts the outermost process, which is the DelayProcess when a delay was used.
		/// </summary>
		public override void Undo(Runtime rt)
		{
			if (this.delayAction != null)
			{
				this.delayAction.Abort();
			}
		}

		#endregion

		/// <summary>
		/// The clone shares the scheduled process, so Undo on the clone aborts the same one.
		/// </summary>
		public override object Clone()
		{
			return new DelayAction()
				{
					delayAction = this.delayAction
				};
		}
	}
}
