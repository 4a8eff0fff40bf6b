/*
 * A reusable timer that runs an optional callback on each tick. Install registers it with the
 * core's TimerMgr using the stored interval, count and offset. Installed tracks whether that
 * registration succeeded. Uninstall kills the timer and clears Installed only if the kill
 * succeeds.
 */
using System;
using GameCore;
using OBBENOR;

namespace core.utility
{
    public class GeneralTimer : CTimer
    {
        private CCore core;
        public Action Callback { get; set; }
        public uint Interval { get; set; }
        public uint Count { get; set; }
        public uint Offset { get; set; }
        public bool Installed { get; private set; }

        public GeneralTimer(CCore core, Action callback = null, uint interval = 1000, uint count = 1, uint offset = 0)
        {
            this.core = core;
            Callback = callback;
            Interval = interval;
            Count = count;
            Offset = offset;
            Installed = false;
        }
        /// <summary>
        /// This leaves core null, so Setup must be called before Install.
        /// </summary>
        public GeneralTimer() : this(null, null, 1000, 1, 0) { } // Reset data must call Setup() once

        public void Setup(CCore core, Action callback = null, uint interval = 1000, uint count = 1, uint offset = 0)
        {
            this.core = core;
            Callback = callback;
            Interval = interval;
            Count = count;
            Offset = offset;
            // Setup resets Installed to false, so Install will register the timer again.
            Installed = false;
        }
        
        public override void OnTimer()
        {
            if (Callback != null)
            {
                Callback();
            }
        }

        public void Install()
        {
            if (!Installed)
            {
                // Installed takes SetTimer's result, so a failed registration can be retried.
                Installed = core.TimerMgr.SetTimer(this, "GeneralTimer", Interval, Count, Offset);
            }
        }

        public void Uninstall()
        {
            if (Installed)
            {
                // Installed stays true if KillTimer reports failure.
                Installed = !core.TimerMgr.KillTimer(this);
            }
        }
    }
}
