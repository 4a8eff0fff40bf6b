/*
 * Represents a buff sent by the server for a unit's BuffList, tracking its level, full duration
 * and remaining time in milliseconds against Environment.TickCount. Start, Stop and Reset move it
 * through its lifecycle and raise the matching events, and LeftTime reads 0 whenever it is not
 * running. Each of the four event fields is changed through a compare-exchange loop, so handlers
 * can be added or removed from several threads without a lock. The buff definition and the adding
 * unit are resolved through the owner's Core, from BuffManager and UnitFactory.
 */
namespace core.buff
{
    using core.script;
    using core.trigger;
    using GameCore;
    using System;

    public class ServerBuffWrapper : IBuffWrapper
    {
        /// <summary>
        /// Tick count, cast to uint, at which the countdown in leftTime began; the constructor and
        /// Reset set it.
        /// </summary>
        private uint addTime;
        /// <summary>
        /// Milliseconds that remained at addTime; LeftTime subtracts the elapsed ticks from it.
        /// </summary>
        private uint leftTime;
        private System.Action<IBuffWrapper> m_EventOnBuffStarted;
        private System.Action<IBuffWrapper> m_EventOnBuffStarting;
        private System.Action<IBuffWrapper> m_EventOnBuffStopped;
        private System.Action<IBuffWrapper> m_EventOnBuffResetted;

        public ServerBuffWrapper(BuffInfo buffInfo, BuffList buffList)
        {
            this.Resetting = false;
            this.BuffList = buffList;
            this.Buff = buffList.Owner.Core.BuffManager.GetBuff(buffInfo.m_wBuffID);
            this.Level = buffInfo.m_wBuffLevel;
            this.AddByUnitID = buffInfo.m_dwAddByUnitID;
            this.Duration = buffInfo.m_dwDuration;
            // The countdown begins at construction, not at Start, so time spent before Start still
            // counts against leftTime.
            this.addTime = (uint)Environment.TickCount;
            this.leftTime = buffInfo.m_dwLeftTime;
        }

        public void InstallTrigger(Trigger trigger)
        {
            // Always throws; triggers can't be installed on this wrapper.
            throw new NotSupportedException();
        }

        public void Reset(ushort oldLevel, ushort newLevel)
        {
            // Resetting is true only while the fields change and is cleared before the event, so
            // Resetted handlers see it as false.
            this.Resetting = true;
            // Only newLevel is stored.
            this.Level = newLevel;
            // Restores the full Duration and restarts the clock, so remaining time begins again
            // from the top.
            this.leftTime = this.Duration;
            this.addTime = (uint)Environment.TickCount;
            this.Resetting = false;
            if (this.m_EventOnBuffResetted != null)
            {
                this.m_EventOnBuffResetted(this);
            }
        }

        public void Start()
        {
            // Starting handlers run while IsRunning still holds its old value, which is false
            // after construction or Stop.
            if (this.m_EventOnBuffStarting != null)
            {
                this.m_EventOnBuffStarting(this);
            }
            this.IsRunning = true;
            if (this.m_EventOnBuffStarted != null)
            {
                this.m_EventOnBuffStarted(this);
            }
        }

        public void Stop()
        {
            // Stopped handlers run while IsRunning is still true, so LeftTime still reports the
            // time that remained.
            if (this.m_EventOnBuffStopped != null)
            {
                this.m_EventOnBuffStopped(this);
            }
            this.IsRunning = false;
        }

        public event System.Action<IBuffWrapper> OnBuffStarted
        {
            add
            {
                // Delegates are immutable, so the loop builds a combined delegate from a snapshot
                // and CompareExchange stores it only if the field still equals that snapshot.
                // Otherwise it retries with the value another thread wrote, so no handler is lost.
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStarted = this.m_EventOnBuffStarted;
                do
                {
                    action = m_EventOnBuffStarted;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Combine(action, value);
                    m_EventOnBuffStarted = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStarted, action3, action);
                }
                while (m_EventOnBuffStarted != action);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the list unchanged.
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStarted = this.m_EventOnBuffStarted;
                do
                {
                    action = m_EventOnBuffStarted;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Remove(action, value);
                    m_EventOnBuffStarted = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStarted, action3, action);
                }
                while (m_EventOnBuffStarted != action);
            }
        }

        public event System.Action<IBuffWrapper> OnBuffStarting
        {
            add
            {
                // Same lock-free add as OnBuffStarted, applied to the Starting handlers.
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStarting = this.m_EventOnBuffStarting;
                do
                {
                    action = m_EventOnBuffStarting;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Combine(action, value);
                    m_EventOnBuffStarting = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStarting, action3, action);
                }
                while (m_EventOnBuffStarting != action);
            }
            remove
            {
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStarting = this.m_EventOnBuffStarting;
                do
                {
                    action = m_EventOnBuffStarting;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Remove(action, value);
                    m_EventOnBuffStarting = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStarting, action3, action);
                }
                while (m_EventOnBuffStarting != action);
            }
        }

        public event System.Action<IBuffWrapper> OnBuffStopped
        {
            add
            {
                // Same lock-free add as OnBuffStarted, applied to the Stopped handlers.
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStopped = this.m_EventOnBuffStopped;
                do
                {
                    action = m_EventOnBuffStopped;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Combine(action, value);
                    m_EventOnBuffStopped = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStopped, action3, action);
                }
                while (m_EventOnBuffStopped != action);
            }
            remove
            {
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffStopped = this.m_EventOnBuffStopped;
                do
                {
                    action = m_EventOnBuffStopped;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Remove(action, value);
                    m_EventOnBuffStopped = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffStopped, action3, action);
                }
                while (m_EventOnBuffStopped != action);
            }
        }

        public event System.Action<IBuffWrapper> OnBuffResetted
        {
            add
            {
                // Same lock-free add as OnBuffStarted, applied to the Resetted handlers.
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffResetted = this.m_EventOnBuffResetted;
                do
                {
                    action = m_EventOnBuffResetted;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Combine(action, value);
                    m_EventOnBuffResetted = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffResetted, action3, action);
                }
                while (m_EventOnBuffResetted != action);
            }
            remove
            {
                System.Action<IBuffWrapper> action;
                System.Action<IBuffWrapper> m_EventOnBuffResetted = this.m_EventOnBuffResetted;
                do
                {
                    action = m_EventOnBuffResetted;
                    System.Action<IBuffWrapper> action3 = (System.Action<IBuffWrapper>)System.Delegate.Remove(action, value);
                    m_EventOnBuffResetted = System.Threading.Interlocked.CompareExchange<System.Action<IBuffWrapper>>(ref this.m_EventOnBuffResetted, action3, action);
                }
                while (m_EventOnBuffResetted != action);
            }
        }

        public BuffList BuffList { get; private set; }

        public Buff Buff { get; private set; }

        public ushort Level { get; private set; }

        public CUnit Owner
        {
            get
            {
                return this.BuffList.Owner;
            }
        }

        public uint AddByUnitID { get; private set; }

        public CUnit AddByUnit
        {
            get
            {
                // Looked up by ID on every read, so the result follows whatever UnitFactory holds
                // at that moment.
                return this.Owner.Core.UnitFactory.GetUnit(this.AddByUnitID);
            }
        }

        public Runtime Runtime { get; private set; }

        public uint Duration { get; private set; }

        public uint LeftTime
        {
            get
            {
                // The tick counter wraps, after about 49.7 days as a uint, and a current value
                // below addTime makes the buff read as expired.
                if (((uint)Environment.TickCount) < this.addTime)
                {
                    return 0;
                }
                // Elapsed milliseconds: with addTime 5000, a current tick of 8000 and leftTime
                // 10000, num is 3000 and 7000 is returned.
                uint num = ((uint)Environment.TickCount) - this.addTime;

                // Once the elapsed time passes leftTime the result stays 0 rather than wrapping
                // below zero.
                if (this.leftTime < num)
                {
                    return 0;
                }
                // A buff that has not been started, or has been stopped, reports no time left even
                // if its countdown has not run out.
                if (!this.IsRunning)
                {
                    return 0;
                }
                return (this.leftTime - num);
            }
        }

        public EBuffSource SourceType
        {
            get
            {
                // Always Server, which marks the buff as one sent by the server.
                return EBuffSource.Server;
            }
        }

        public bool IsRunning { get; private set; }

        public bool Resetting { get; private set; }
    }
}
