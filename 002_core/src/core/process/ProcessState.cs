/*
 * Lists process lifecycle states from Ready at 0, and delegates for state-changing and
 * state-changed handlers.
 */
namespace core.process
{
	public enum ProcessState
	{
		Ready,
		Running,
		Paused,
		Succeeded,
		Failed,
		Aborted,
	}

	public delegate void ProcessStateChangedEventHandler(object sender, ProcessStateChangedEventArgs e);

	public delegate void ProcessStateChangingEventHandler(object sender, ProcessStateChangingEventArgs e);
}
