/*
 * Carries a process's previous and new state, both set once in the constructor; CastSkillProcess
 * reads them to build skill state messages.
 */
using System;

namespace core.process
{
    public class ProcessStateChangedEventArgs : EventArgs
    {
        public ProcessStateChangedEventArgs(ProcessState oldState, ProcessState newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
        }

        public ProcessState OldState { get; private set; }

        public ProcessState NewState { get; private set; }
    }
}
