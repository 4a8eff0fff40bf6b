/*
 * Base for units of work updated with elapsed milliseconds, each carrying a state and an optional
 * child. All state changes go through one private setter, which raises a cancellable changing
 * event first and then a changed event, and does nothing when the value is unchanged. Init moves
 * to Running only if OnInit agrees, and Succeeded, Failed and Aborted count as dead while Paused
 * does not. Breaking the chain drops the child and blocks new ones until FormChain.
 */
namespace core.process
{
    /// <summary>
    /// process base class.
    /// </summary>
    public abstract class Process
    {

        public Process Child
        {
            get { return child; }
            // Assignments are silently ignored while the chain is broken.
            set  { if (breakChain) return; child = value; }
        }

        /// <summary>
        /// On false from OnInit the state is left as it was.
        /// </summary>
        public virtual bool Init()
        {
            if (OnInit())
            {
                State = ProcessState.Running;
                return true;
            }
            return false;
        }

        public bool IsDead
        {
            get { return State == ProcessState.Succeeded || State == ProcessState.Failed || State == ProcessState.Aborted; }
        }

        public ProcessState State
        {
            get
            {
                return state;
            }
            private set
            {
                if (state != value)
                {
                    // trigger state changing event.
                    if(OnStateChanging != null)
                    {
                        ProcessStateChangingEventArgs e = new ProcessStateChangingEventArgs(state, value);
                        // A handler that sets Cancel keeps the old state, and no changed event
                        // follows.
                        OnStateChanging(this, e);
                        // cancel change.
                        if (e.Cancel)
                            return;
                    }

                    // change state.
                    ProcessState oldState = state;
                    state = value;

                    // trigger state changed event.
                    if(OnStateChanged != null)
                    {
                        ProcessStateChangedEventArgs e = new ProcessStateChangedEventArgs(oldState, state);
                        OnStateChanged(this, e);
                    }
                }
            }
        }

        public virtual void Succeed()
        {
            State = ProcessState.Succeeded;
        }

        public virtual void Fail()
        {
            State = ProcessState.Failed;
        }

        public virtual void Abort()
        {
            State = ProcessState.Aborted;
        }

        public virtual void Pause()
        {
            State = ProcessState.Paused;
        }

        public virtual void Resume()
        {
            State = ProcessState.Running;
        }

        /// <summary>
        /// Drops the current child and blocks new ones.
        /// </summary>
        public virtual void BreakChain()
        {
            breakChain = true;

            if (child != null) 
                child = null;
        }

        /// <summary>
        /// Allows children again but does not bring back the one dropped by BreakChain.
        /// </summary>
        public virtual void FormChain()
        {
            breakChain = false;
        }

        public virtual bool OnInit() { return true; }

        /// <summary>
        /// Derived processes put their per-tick work here, given the milliseconds since the last
        /// call.
        /// </summary>
        public abstract void Update(uint elapsedMS);

        public event ProcessStateChangingEventHandler OnStateChanging;
        public event ProcessStateChangedEventHandler OnStateChanged;

        ProcessState state;
        Process child;
        bool breakChain;
    }
}
