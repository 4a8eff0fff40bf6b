/*
 * Trigger driven by a GeneralTimer that calls Activate with the current TriggeredCount on each
 * tick.
 */
using GameCore;
using core.utility;

namespace core.trigger
{
    public class TimerTrigger : Trigger
    {
        public string Name { get; private set; }
        public uint Offset { get; private set; }

        private GeneralTimer timer;

        public TimerTrigger(uint offset)
            : base(TriggerType.Timer)
        {
            Name = "Timer Trigger";
            Offset = offset;
            IsInstalled = false;
            CheckInterval = false;
        }

        protected override bool OnInstalling()
        {
            // Install is refused, with a critical log, when the interval is 10 or less and
            // TriggeredCount is already above 1.
            if (TriggerInterval <= 10 && TriggeredCount > 1)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("TriggerInterval for timer trigger is too small");
                return false;
            }

            timer = new GeneralTimer(CSingletonCore.Instance().Core,
                () => Activate(TriggeredCount),
                TriggerInterval, (uint)MaxTriggeredCount, Offset);
            timer.Install();
            // Whether the install succeeded follows the timer's own Installed flag.
            return timer.Installed;
        }

        protected override bool OnUninstalling()
        {
            if (timer != null)
            {
                timer.Uninstall();
                timer = null;
            }
            return true;
        }
    }
}
