/*
 * Runs an effect statement once immediately and then repeats it on a timer inside a skill cast.
 * Execute reads an interval, a count and the statement, executes the statement once, and asks the
 * current CastSkillProcess to create an effect timer for the remaining runs.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.process;
using OBBENOR;
using GameCore;

namespace core.script.function
{
	public class CreateSkillEffectTimer : IFunction
	{
		private IExpression[] parameters;

		#region IExpression Members

		public object Value
		{
			// Reading Value throws NotImplementedException, so this call produces no result.
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region IFunction Members

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			double interval;
			rt.GetParam(parameters[0], out interval);
			double count;
			rt.GetParam(parameters[1], out count);
			IStatement stat;
			rt.GetParam(parameters[2], out stat);
			// The first run happens here, before any timer is created.
			stat.Execute(rt);

			Process currProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// Repeats are scheduled only inside a CastSkillProcess, using count - 1 and a cloned
			// runtime. For example, a count of 3 runs once now and twice from the timer.
			if (currProcess is CastSkillProcess)
			{
				(currProcess as CastSkillProcess).CreateEffectTimer((uint)interval, (uint)count - 1, 0, stat, rt.Clone() as Runtime);
			}
		}

		#endregion
	}
}
