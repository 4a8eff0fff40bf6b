using System;

namespace core.process
{
    /// <summary>
    /// Old and new state for a pending change. Cancel starts false and can be set by handlers
    /// to veto the change.
    /// </summary>
    public class ProcessStateChangingEventArgs : EventArgs
    {
        public ProcessStateChangingEventArgs(ProcessState oldState, ProcessState newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
            this.Cancel = false;
        }

        public ProcessState OldState { get; private set; }

        public ProcessState NewState { get; private set; }

        public bool Cancel { get; set; }
    }
}
