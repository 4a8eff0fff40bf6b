/*
 * Regenerates or drains one attribute of a unit in steps driven by a single reused timer. Init
 * subscribes to the attribute's change events and either arms a start delay or begins recovering
 * at once. Recover, called by the timer, moves through the Wait, Recovering and Full states, and
 * the change handler restarts the delay when the value drops. UnInit detaches the handler, kills
 * the timer and resets the state to Wait.
 */
using System;
using GameCore;
using OBBENOR;

namespace core
{
    namespace unit
    {
        public class RecoverableAttribute
        {
            public bool Init(IAttributes attr, EAttribute type, int startInterval, int recoverInterval, int recoverValue,
                    GetLimitValue minValue, GetLimitValue maxValue)
            {
                this.attributes = attr;
                this.type = type;
                this.startInterval = startInterval;
                this.recoverInterval = recoverInterval;
                this.recoverValue = recoverValue;
                this.minValue = minValue;
                this.maxValue = maxValue;

                this.timer = new RecoverTimer(this);
                // With no start delay and no nonzero step on a positive interval, nothing is
                // subscribed and no timer is set.
                if (startInterval > 0)
                {
                    attr.OnAttributeChanged += new AttributeChangedHandler(attr_OnAttributeChanged);
                    attributes.Owner.Core.TimerMgr.SetTimer(this.timer, "Start Recover Timer", (uint)startInterval, 1, 0);
                }
                else if (recoverInterval > 0 && recoverValue != 0)
                {
                    attr.OnAttributeChanged += new AttributeChangedHandler(attr_OnAttributeChanged);

                    // From Wait, this call only arms the repeating timer and enters Recovering;
                    // the value first changes on that timer's first tick.
                    this.Recover();
                }

                return true;
            }
            public void UnInit()
            {
                attributes.OnAttributeChanged -= new AttributeChangedHandler(attr_OnAttributeChanged);
                attributes.Owner.Core.TimerMgr.KillTimer(this.timer);
                this.currentState = State.Wait;
            }

            private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
            {
                if (e.Attribute != this.type)
                {
                    return;
                }

                // A value equal to the minimum limit marks the attribute Full and stops the timer.
                if (e.NewValue == minValue())
                {
                    currentState = State.Full;
                    attributes.Owner.Core.TimerMgr.KillTimer(this.timer);
                    return;
                }

                // Changes written by Recover itself are ignored through this flag, so its own
                // steps do not restart the delay.
                if (!recovering)
                {
                    switch (this.currentState)
                    {
                        case State.Wait:
                            attributes.Owner.Core.TimerMgr.SetTimer(this.timer, "Start Recover Timer", (uint)startInterval, 1, 0);
                            break;

                        case State.Recovering:
                        case State.Full:
                            // Only a drop restarts the start delay, and only when a delay is
                            // configured; rises, and changes with no delay configured, leave the
                            // current timer running.
                            if (e.NewValue < e.OldValue && startInterval > 0)
                            {
                                attributes.Owner.Core.TimerMgr.KillTimer(this.timer);
                                currentState = State.Wait;
                                attributes.Owner.Core.TimerMgr.SetTimer(this.timer, "Start Recover Timer", (uint)startInterval, 1, 0);
                            }
                            break;
                    }
                }
            }

            private void Recover()
            {
                recovering = true;
                switch (this.currentState)
                {
                    case State.Wait:
                    case State.Full:
                        {
                            // The same timer object now repeats at recoverInterval instead of
                            // firing once after the start delay.
                            attributes.Owner.Core.TimerMgr.SetTimer(this.timer, "Recover Timer", (uint)recoverInterval, UInt32.MaxValue, 0);
                            this.currentState = State.Recovering;
                        }
                        break;

                    case State.Recovering:
                        {
                            IAttributes attr = attributes;
                            // One step: with step 5 and maximum 100, a value of 97 becomes 102,
                            // which this code does not clamp, and the timer then stops as Full.
                            attributes[type] = attr[type] + recoverValue;
                            if ((attributes[type] >= maxValue() && recoverValue > 0)
                                || (attributes[type] <= minValue() && recoverValue < 0))
                            {
                                attributes.Owner.Core.TimerMgr.KillTimer(this.timer);
                                this.currentState = State.Full;
                            }
                        }
                        break;

                    default:
                        break;
                }
                recovering = false;
            }

            /// <summary>
            /// Forwards each tick to Recover on the owning attribute.
            /// </summary>
            private class RecoverTimer : CTimer
            {
                public RecoverTimer(RecoverableAttribute outer)
                {
                    this.outer = outer;
                }

                public override void OnTimer()
                {
                    this.outer.Recover();
                }

                private RecoverableAttribute outer;
            }

            private enum State
            {
                Wait,
                Recovering,
                Full
            }

            private IAttributes attributes;
            private EAttribute type;
            private int startInterval;
            private int recoverInterval;
            private int recoverValue;
            private GetLimitValue minValue;
            private GetLimitValue maxValue;

            private State currentState = State.Wait;
            /// <summary>
            /// True only while Recover runs; the change handler reads it.
            /// </summary>
            private bool recovering;
            private RecoverableAttribute.RecoverTimer timer;
        }
    }
}
