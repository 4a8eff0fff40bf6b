/*
 * A live instance of a Buff on a unit's BuffList, holding its level, the unit that added it, its
 * source, and its own clone of the manager's template runtime. Its duration comes from the buff's
 * Duration script, and uint.MaxValue means no life timer. Start raises OnBuffStarting; a Stop
 * called inside that event only sets a flag, which then makes Start remove the buff instead of
 * running it. Otherwise Start installs the life timer and runs the Action script. Stop tears down
 * the triggers, the effect and the timer; Reset recomputes the duration and reruns the effect at
 * the new level.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;
using core.script;
using core.script.function;
using core.trigger;
using core.utility;

namespace core.buff
{
    public class BuffWrapper : IBuffWrapper
    {
        public BuffList BuffList { get; private set; }
        public Buff Buff { get; private set; }
        public ushort Level { get; private set; }
        public uint AddByUnitID { get; private set; }
        public EBuffSource SourceType { get; private set; }
        public uint SourceID { get; set; }

        public Runtime Runtime { get; private set; }

        public bool IsRunning { get; private set; }
        public CUnit Owner { get { return BuffList.Owner; } }

        HashSet<Trigger> triggers;
        GeneralTimer lifeTimer;
        public uint Duration { get; private set; }
        public bool Resetting { get; private set; }
        /// <summary>
        /// 0 when the buff is not running, the timer's next trigger time when there is a life
        /// timer, and uint.MaxValue otherwise.
        /// </summary>
        public uint LeftTime
        {
            get
            {
                if (!IsRunning)
                    return 0;
                if (lifeTimer != null)
                {
                    return BuffList.Owner.Core.TimerMgr.GetNextTriggerTime(lifeTimer);
                }
                return uint.MaxValue;
            }
        }

        public CUnit AddByUnit
        {
            get
            {
                return Owner.Core.UnitFactory.GetUnit(AddByUnitID);
            }

        }
        public BuffWrapper(Buff buff, ushort level, uint unitID, EBuffSource sourceType, uint sourceID, BuffList buffList)
        {
            Buff = buff;
            Level = level;
            AddByUnitID = unitID;
            SourceType = sourceType;
            SourceID = sourceID;
            BuffList = buffList;

            // This wrapper's script calls and Undo run on a clone of the template runtime.
            Runtime = Owner.Core.BuffManager.Runtime.Clone() as Runtime;
            
            IsRunning = false;
            
            Resetting = false;
            Duration = _CalcDuration();
            // The timer is only created here; Start sets it up and installs it.
            if (Duration < uint.MaxValue)
            {
                lifeTimer = new GeneralTimer();
            }
        }

        /// <summary>
        /// A null Duration function is logged but still passed on. The arguments match the
        /// generated ($buff, $caster, $target) signature.
        /// </summary>
        uint _CalcDuration()
        {
            IFunction durationFunc = Buff.Duration;
            if (durationFunc == null)
            {
                CLogProcessor.Instance().LOG_CRI("Buff {0} not found in BuffEffect.txt, but Buff.txt", Buff.ID);
            }

            CUnit unit = Owner.Core.UnitFactory.GetUnit(AddByUnitID);
            return BuffList.Owner.Core.BuffManager.CallFunction<uint>(this, durationFunc, this, unit, BuffList.Owner);
        }

        /// <summary>
        /// Triggers are tracked only through OnInstalled, so Reset and Stop reach only those that
        /// raised it.
        /// </summary>
        public void InstallTrigger(Trigger trigger)
        {
            if (trigger != null)
            {
                trigger.OnInstalled += trigger_OnInstalled;
                trigger.OnUninstalled += trigger_OnUninstalled;
                trigger.Install();
            }
        }

        void trigger_OnUninstalled(Trigger sender)
        {
        }

        void trigger_OnInstalled(Trigger sender)
        {
            if (triggers == null)
            {
                triggers = new HashSet<Trigger>();
            }

            triggers.Add(sender);
        }

        /// <summary>
        /// Resetting stays true while the timer is restarted and the Action is rerun at the new
        /// level.
        /// </summary>
        public void Reset(ushort oldLevel, ushort newLevel)
        {
            Resetting = true;

            Level = newLevel;
            Duration = _CalcDuration();
            if (lifeTimer != null)
            {
                lifeTimer.Uninstall();
            }
            if (triggers != null)
            {
                foreach (var t in triggers)
                {
                    t.Reset();
                }
            }
            
            if (Duration < uint.MaxValue)
            {
                if (lifeTimer == null)
                {
                    lifeTimer = new GeneralTimer();
                }
                lifeTimer.Setup(Owner.Core, () =>
                {
                    Stop();
                }, Duration, 1, 0);
                lifeTimer.Install();
            }

            _StopEffect();
            _StartEffect();

            Resetting = false;

            if (OnBuffResetted != null)
                OnBuffResetted(this);
        }

        public event Action<IBuffWrapper> OnBuffStarting;
        public event Action<IBuffWrapper> OnBuffStarted;
        public event Action<IBuffWrapper> OnBuffResetted;
        public void Start()
        {
            if (!IsRunning)
            {
                // A zero duration, for example from a Duration column of 0, removes the buff
                // without running its effect.
                if(Duration > 0)
                {
                    starting = true;
                    if (OnBuffStarting != null) OnBuffStarting(this);
                    starting = false;
                }
                else
                {
                    stopAtStarting = true;
                }

                if (stopAtStarting == true)
                {
                    BuffList.RemoveBuff(this);
                    return;
                }

                if (lifeTimer != null)
                {
                    lifeTimer.Setup(Owner.Core, () =>
                    {
                        Stop();
                    }, Duration, 1, 0);
                    lifeTimer.Install();
                }
                _StartEffect();
                
                if (OnBuffStarted != null)
                    OnBuffStarted(this);
            }
        }

        private void _StartEffect()
        {
            CUnit caster = Owner.Core.UnitFactory.GetUnit(AddByUnitID);
            BuffList.Owner.Core.BuffManager.CallFunction<object>(this, Buff.Action as IFunction, this, caster, BuffList.Owner);
            IsRunning = true;  
        }

        public event Action<IBuffWrapper> OnBuffStopped;
        bool starting;
        bool stopAtStarting;
        /// <summary>
        /// OnBuffStopped is raised before the triggers and effect are torn down, so handlers still
        /// see a running buff.
        /// </summary>
        public void Stop()
        {
            if (starting)
            {
                stopAtStarting = true;
                return;
            }

            if (IsRunning)
            {
                if (OnBuffStopped != null)
                    OnBuffStopped(this);
                if (triggers != null)
                {
                    foreach (var t in triggers)
                    {
                        t.Uninstall();
                    }
                    triggers.Clear();
                    triggers = null;
                }
                _StopEffect();

                if (lifeTimer != null)
                {
                    lifeTimer.Uninstall();
                    lifeTimer = null;
                }
            }
        }

        void _StopEffect()
        {
            IsRunning = false;
            Runtime.Undo();
        }
    }
}
