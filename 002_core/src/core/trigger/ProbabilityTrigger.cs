/*
 * Trigger that rolls against Probability on install and then on each TriggerInterval tick, with
 * MaxTriggeredCount set to 1.
 */
using core.utility;
using GameCore;

namespace core.trigger
{
    public class ProbabilityTrigger : Trigger
    {
        public double Probability { get; private set; }

        private GeneralTimer timer;

        public ProbabilityTrigger(double probability)
            : base(TriggerType.Probability)
        {
            Probability = probability;
            MaxTriggeredCount = 1;
        }

        private void CheckProbability()
        {
            // The roll is in [0, 1) and is passed to Activate. With Probability 0.3, a roll of
            // 0.25 fires and 0.3 does not; a Probability of 1 or more always fires.
            double value = CSingletonCore.Instance().Core.rd.NextDouble();
            if (value < Probability)
            {
                Activate(value);
            }
        }

        protected override bool OnInstalling()
        {
            CheckProbability();
            // The repeating timer is started only if the first roll has not already used up
            // MaxTriggeredCount.
            if (MaxTriggeredCount > 0 && this.TriggeredCount < MaxTriggeredCount)
            {
                this.timer = new GeneralTimer(CSingletonCore.Instance().Core,
                    () => CheckProbability(), this.TriggerInterval,
                    uint.MaxValue, 0);
                this.timer.Install();
            }
            return true;
        }

        protected override bool OnUninstalling()
        {
            if (this.timer != null)
            {
                this.timer.Uninstall();
                this.timer = null;
            }
            return true;
        }
    }
}
