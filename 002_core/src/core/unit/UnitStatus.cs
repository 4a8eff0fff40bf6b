/*
 * Defines the messages posted through the core message dispatcher for unit events, and a unit
 * component that tracks status flags as reference counts. Each message stores its constructor
 * arguments in read-only properties. UnitStatus keeps one counter per status. Only the transitions
 * between zero and one raise OnStatusChanged and post a UnitStatusMessage. PostInit subscribes to
 * the owner's LearnedSkill hit event so that being hit clears Sleep, and UnInit removes that
 * subscription, so the two calls must be made as a pair.
 */
using System;
using OBBENOR;
using GameCore;
using core.skill;

namespace core.unit
{
	public class AttributeChangedMessage : core.message.Message
	{
		public AttributeChangedMessage(IAttributes attributes, EAttribute type, int oldValue, int newValue)
			: base(core.message.MessageType.AttributeChanged)
		{
			Attributes = attributes;
			AttributeType = type;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public IAttributes Attributes { get; private set; }
		public EAttribute AttributeType { get; private set; }
		public int OldValue { get; private set; }
		public int NewValue { get; private set; }
	}

	public class UnitDiedMessage : core.message.Message
	{
		public UnitDiedMessage(CUnit unit)
			: base(core.message.MessageType.UnitDied)
		{
			Unit = unit;
		}
		public CUnit Unit { get; private set; }
	}

	public class KillUnitMessage : core.message.Message
	{
		public KillUnitMessage(CUnit killer, CUnit dead)
			: base(core.message.MessageType.KillUnit)
		{
			Killer = killer;
			Dead = dead;
		}

		/// <summary>
		/// Resolves both IDs through the core unit factory and then delegates to the unit-based
		/// constructor, so Killer and Dead are whatever GetUnit returns for those IDs.
		/// </summary>
		public KillUnitMessage(uint killerID, uint deadID)
			: this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(killerID), CSingletonCore.Instance().Core.UnitFactory.GetUnit(deadID))
		{

		}

		public CUnit Killer { get; private set; }
		public CUnit Dead { get; private set; }
	}

	public class PlayerOperateMessage : core.message.Message
	{
		public PlayerOperateMessage(CUnit unit, EMoveState ems)
			: base(core.message.MessageType.PlayerOperate)
		{
			Unit = unit;
			MoveState = ems;
		}
		public EMoveState MoveState { get; private set; }
		public CUnit Unit { get; private set; }
	}

	public class FlyingBodyMessage : core.message.Message
	{
		public FlyingBodyMessage(CUnit caster, CUnit body)
			: base(core.message.MessageType.FlyingBody)
		{
			Caster = caster;
			Body = body;
		}

		/// <summary>
		/// Resolves both IDs through the core unit factory before delegating, in the same way as
		/// the ID overload of KillUnitMessage.
		/// </summary>
		public FlyingBodyMessage(uint casterID, uint bodyID)
			: this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID), 
			CSingletonCore.Instance().Core.UnitFactory.GetUnit(bodyID))
		{

		}

		public CUnit Caster { get; private set; }
		public CUnit Body { get; private set; }

	}

	public class ChangeHeroCDStart : core.message.Message
	{
		public ChangeHeroCDStart(int cdTime)
			: base(core.message.MessageType.ChangeHeroCDStart)
		{
			// cdTime is stored unchanged; no unit conversion happens here.
			TimeSecond = cdTime;
		}

		public int TimeSecond { get; private set; }
	}

	public class OnCanMoveMsg : core.message.Message
	{
		public OnCanMoveMsg(CUnit unit)
			: base(core.message.MessageType.OnCanMove)
		{
			Unit = unit;
		}

		public CUnit Unit {get; private set;}
	}

    public class UnitRigidMessage : core.message.Message
    {
        public UnitRigidMessage(CUnit unit)
            : base(core.message.MessageType.UnitRigid)
        {
            Unit = unit;
        }

        public CUnit Unit { get; private set; }
    }

	public class ChangeFractionMessage : core.message.Message
	{
		public ChangeFractionMessage(CUnit unit) : base(core.message.MessageType.ChangeFraction)
		{
			Unit = unit;
		}

		public CUnit Unit {get; private set;}
	}

	public class UnitStatusMessage : core.message.Message
	{
		public UnitStatusMessage(UnitStatus status, EUnitStatus statusType, bool value)
			: base(core.message.MessageType.StatusChanged)
		{
			Status = status;
			StatusType = statusType;
			Value = value;
		}

		public UnitStatus Status { get; private set; }
		public EUnitStatus StatusType { get; private set; }
		public bool Value { get; private set; }
	}
		
    public class UnitStatus : IUnitComponent
    {
        /// <summary>
        /// Holds one counter per status, indexed by the EUnitStatus value cast to int. With 7
        /// slots, status values outside 0..6 throw when the indexer or ClearStatus uses them.
        /// </summary>
        byte[] statusCount = new byte[7];

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.Status; }
        }

        public CUnit Owner
        {
            get;
            private set;
        }

		public uint ChangerID { get;set;}

        /// <summary>
        /// Resets every counter without raising events or posting messages, so any status that was
        /// active before re-initialisation disappears silently.
        /// </summary>
        public bool Init(CUnit unit)
        {
            Owner = unit;

            // Clear all the effecting
            for (int i = 0; i != statusCount.Length; ++i)
            {
                statusCount[i] = 0;
            }
			
            return true;
        }

        /// <summary>
        /// Clears Sleep on the hit message's target, which is not necessarily this component's
        /// owner. ClearStatus drops every stacked Sleep at once.
        /// </summary>
        void ls_OnBeHit(SkillHitMessage shMsg)
        {
            if (shMsg.Target != null)
            {
                UnitStatus target = shMsg.Target.GetComponent(EUnitComponentType.Status) as UnitStatus;
                if (target != null)
                {
                    target.ClearStatus(EUnitStatus.Sleep);
                }
            }
        }

        /// <summary>
        /// Undoes the subscription made in PostInit. It does nothing if the owner has no
        /// LearnedSkill component.
        /// </summary>
        public void UnInit()
        {
            LearnedSkill learned = Owner.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learned != null)
            {
                learned.OnBeHit -= ls_OnBeHit;
            }
        }

        /// <summary>
        /// Reads true while the count is above zero. For example, setting true twice gives a count
        /// of 2 and one "true" notification. Setting false once leaves 1, so the status still reads
        /// true and nothing is sent. Setting false again reaches 0 and sends "false". Setting false
        /// at 0 does nothing.
        /// </summary>
        public bool this[EUnitStatus status]
        {
            get
            {
                return statusCount[(int)status] > 0;
            }
            set
            {
                if (value)
                {
                    statusCount[(int)status]++;
                    if (statusCount[(int)status] == 1)
                    {
                        // Local subscribers are notified synchronously, before the message is
                        // posted to the dispatcher.
                        if (OnStatusChanged != null)
                        {
                            OnStatusChanged(this, status, true);
                        }
                        UnitStatusMessage msg = new UnitStatusMessage(this, status, true);
                        Owner.Core.MessageDispatcher.PostMessage(msg);
                    }
                }
                else if (statusCount[(int)status] > 0)
                {
                    statusCount[(int)status]--;
                    if (statusCount[(int)status] == 0)
                    {
                        if (OnStatusChanged != null)
                        {
                            OnStatusChanged(this, status, false);
                        }
                        UnitStatusMessage msg = new UnitStatusMessage(this, status, false);
                        Owner.Core.MessageDispatcher.PostMessage(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes the count whatever its depth and notifies once. For example, a count of 3 goes
        /// straight to 0 with a single "false" notification. An inactive status is left untouched
        /// and sends nothing.
        /// </summary>
        public void ClearStatus(EUnitStatus status)
        {
            if (this[status])
            {
                statusCount[(int)status] = 0;
                if (OnStatusChanged != null)
                {
                    OnStatusChanged(this, status, false);
                }
                
                UnitStatusMessage msg = new UnitStatusMessage(this, status, false);
                Owner.Core.MessageDispatcher.PostMessage(msg);
            }
        }

        public event StatusChangedHandler OnStatusChanged;

        /// <summary>
        /// Needs Owner, so it must run after Init. If the owner has no LearnedSkill component, no
        /// subscription is made.
        /// </summary>
        public void PostInit()
        {
            LearnedSkill learned = Owner.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learned != null)
            {
                learned.OnBeHit += ls_OnBeHit;
            }
        }
    }
}
