/*
 * Sets up a buff-owned trigger from script values. Execute skips the server stage of a cast and
 * reads the buff, a trigger, its limits, a condition and an effect. It applies the limits and
 * wraps the condition so it runs through BuffManager. It wires the trigger to a fresh
 * TriggerCallback and installs it on the buff unless the buff is resetting. TriggerCallback runs
 * the effect when the trigger fires and undoes what that run did when it unfires.
 */
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.trigger;
using core.buff;
using core.process;

namespace core.script.function
{
	[Document(Name = "CreateTrigger", Prototype = "CreateTrigger(var $buff, var $trigger, var $maxCount, var $interval, var $stackLimit, var $condition, var $effect)",
		Description = "创建触发器",	Return = "触发器对象",
		Parameters = "buff: 触发器保存的buff；trigger: 具体触发器；maxCount: 最大触发次数；interval: 触发间隔时间；"
		+ "stackLimit: 叠加上限；condition: 触发条件函数；effect: 触发效果函数", 
		Example = "CreateTrigger(CreateTimerTrigger(0), 10, 1000, 1, <>(){return true;}, <>(){Print(\"Hello\");})")]
	public class CreateTrigger : IFunction
	{
		private Trigger trigger;
		private IExpression[] parameters;
		private TriggerCallback callback;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 7)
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
			Process currProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a CastSkillProcess no trigger is created.
			if (currProcess != null && currProcess is CastSkillProcess && (currProcess as CastSkillProcess).Stage == core.skill.SkillSource.Server)
			{
				return;
			}

			// A new callback object is made for every Execute, so each trigger's handlers keep
			// their own buff, effect and tracer.
			callback = new TriggerCallback();
			
			int triggeredCount = 1; 
			uint interval = 1;
			int stackLimit = 1;
			IFunction triggerCondition = null;

			// The buff and the effect are read straight into the callback's fields. The count,
			// interval and stack limit default to 1 before reading.
			rt.GetParams(this.parameters, ref callback.Buff, ref this.trigger, ref triggeredCount, ref interval, ref stackLimit, ref triggerCondition, ref callback.triggerFunc);

			// This function only works inside a buff; without one the error is logged and nothing
			// is wired.
			if (callback.Buff == null)
			{
				CLogProcessor.Instance().LOG_CRI("CreateTrigger can be used in buff only");
				return;
			}

			if (this.trigger == null)
			{
				return;
			}

			this.trigger.MaxTriggeredCount = triggeredCount;
			this.trigger.TriggerInterval = interval;
			this.trigger.MaxStackCount = stackLimit;

			if (triggerCondition != null)
			{
				TriggerCallback conditionCallback = callback;
				// The condition is evaluated in the buff's context each time the trigger checks
				// data, and its bool result decides whether the trigger fires.
				this.trigger.Condition = delegate(object data)
				{
					bool result = 
						CSingletonCore.Instance().Core.BuffManager.CallFunction<bool>(conditionCallback.Buff, triggerCondition, data);
					return result;
				};
			}

			this.trigger.OnTriggered += this.callback.trigger_OnTriggered;
			this.trigger.OnUntriggered += this.callback.trigger_OnUntriggered;

			// While the buff is resetting, the trigger is configured but not installed.
			if (!callback.Buff.Resetting)
			{
				callback.Buff.InstallTrigger(this.trigger);
			}
		}

		#endregion

		/// <summary>
		/// Per-trigger state: the owning buff, the effect to run, and the trace of undoable actions
		/// recorded by the last firing.
		/// </summary>
		private class TriggerCallback
		{
			public IBuffWrapper Buff;
			public IFunction triggerFunc;
			public LinkedListNode<Stack<IUndoableFunction>> tracer;

			public void trigger_OnUntriggered(Trigger sender)
			{
				// Undo happens only if a firing left a trace, and the tracer is cleared so one
				// firing is never undone twice.
				if (Buff.Runtime != null && tracer != null)
				{
					Buff.Runtime.Undo(tracer);
					tracer = null;
				}
			}

			public void trigger_OnTriggered(Trigger sender, object data)
			{
				// Everything the effect does between BeginTrace and EndTrace is recorded, so
				// OnUntriggered can undo it.
				Buff.Runtime.BeginTrace();
				CSingletonCore.Instance().Core.BuffManager.CallFunction<object>(Buff, triggerFunc, sender, data);
				tracer = Buff.Runtime.EndTrace();

			}
		}
	}
}
