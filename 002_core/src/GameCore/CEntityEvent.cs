/*
 * Defines the payload classes for timed events and for two dispatcher messages. Each `CEvent`
 * carries a fixed `EEventType`, a delay and the unit it targets. `CEventProcessor.PostEvent` adds
 * that delay to the current frame begin time to schedule the event. Subclasses pass their type to
 * the base constructor and add their own data fields. Several classes are marked `Obsolete` with
 * the error flag, so any reference to them stops compilation. The two `CFinishRoomScene...`
 * classes derive from `core.message.Message` instead of `CEvent` and take no part in the timed
 * queue.
 */
using System;
using core.script;
using core.chat;
namespace GameCore
{
	public class CEvent
	{
		/// <summary>
		/// Set once in the constructor. `CEventProcessor._HandleEvent` checks it to send unit-leave
		/// events past the unit's own handler.
		/// </summary>
		protected EEventType m_nEventType; 
		/// <summary>
		/// Delay that `PostEvent` adds to `FrameBeginTime` to get the key the event is stored
		/// under.
		/// </summary>
		protected uint m_dwDuelTime;
		/// <summary>
		/// Target unit. When it is null, the event goes to the core's handler instead of a unit
		/// handler, and `ClearUnitEvent` keeps it in the queue.
		/// </summary>
		protected CUnit m_poEntity;
    	public CEvent(EEventType nEventType, UInt32 dwDuelTime, CUnit poEntity)
		{
			m_nEventType = nEventType;
			m_dwDuelTime = dwDuelTime;
			m_poEntity  = poEntity;
		}
		
		public EEventType EventType{
			get { return this.m_nEventType; }
		}
		
		/// <summary>
		/// The schedule key is computed once in `PostEvent`, so changing this after posting does
		/// not move the event.
		/// </summary>
		public uint DuelTime{
			set { m_dwDuelTime = value; }
			get { return this.m_dwDuelTime; }
		}
		
		/// <summary>
		/// `ClearUnitEvent` and `_HandleEvent` read this when they run. Setting it to null after
		/// posting keeps the event through a clear and sends it to the core.
		/// </summary>
		public CUnit Entity {
			set { m_poEntity = value; }	
			get { return m_poEntity; }
		}
	}
	
    /// <summary>
    /// Movement request scheduled as `EVENT_MOVETO`. All movement data is set through properties
    /// after construction.
    /// </summary>
    public class CMoveToEvent : CEvent 
	{   
    	public CMoveToEvent(uint dwDuelTime, CUnit poEntity):
			base(EEventType.EVENT_MOVETO, dwDuelTime, poEntity)
		{
		}
        public override string ToString()
        {
            // Only the X and Z components of the destination are printed. The source position,
            // run/action times and the flags are left out.
            return string.Format("CMoveToEvent [MoveState {0}, Speed {1}, DstPos ({2}, {3}), MoveID {4}, FaceTo {5}]", m_nMoveState, m_dwSpeed, m_oDstPos.m_fX, m_oDstPos.m_fZ, m_dwMoveID, m_fFaceTo);
        }
		/// <summary>
		/// A freshly built event reports the standing state until a caller sets another state.
		/// </summary>
		protected EMoveState m_nMoveState = EMoveState.MOVE_STATE_STAND;
		protected float m_dwSpeed;
		/// <summary>
		/// Each event starts with its own vector instances, so two events never begin by sharing a
		/// position object.
		/// </summary>
		protected FloatVector3 m_oSrcPos = new FloatVector3();
		protected FloatVector3 m_oDstPos = new FloatVector3();
        protected uint m_dwMoveID;
        protected float m_fFaceTo;
        protected bool m_bChangeAngle;
		
		protected float m_fRunTime;
		protected float m_fActionTime;

        protected bool m_bNoCrash;
        protected bool m_bForce;

        public EMoveState MoveState {
			set { m_nMoveState = value; }
			get { return m_nMoveState; }
		}
		
		public float Speed {
			set { m_dwSpeed = value; }
			get { return m_dwSpeed; }
		}
		
		public FloatVector3 SrcPos {
			set { m_oSrcPos = value; }
			get { return m_oSrcPos; }
		}
		
		public FloatVector3 DstPos {
			set { m_oDstPos = value; }
			get { return m_oDstPos; }
		}

        public uint MoveID
        {
            set { m_dwMoveID = value; }
            get { return m_dwMoveID; }
        }
        public float FaceTo
        {
            set { m_fFaceTo = value; }
            get { return m_fFaceTo; }
        }
        public bool ChangeAngle
        {
            set { m_bChangeAngle = value; }
            get { return m_bChangeAngle; }
        }
		
		public float RunTime{
			set { m_fRunTime = value; }
			get { return m_fRunTime; }
		}
		
		public float ActionTime{
			set { m_fActionTime = value; }
			get { return m_fActionTime; }
		}
		
		public bool NoCrash{
			set { m_bNoCrash = value; }
			get { return m_bNoCrash; }
		}
		
        /// <summary>
        /// Exposes `m_bForce` under the name `ForceR`.
        /// </summary>
        public bool ForceR {
            set { m_bForce = value; }
            get { return m_bForce; }
        }
		
    }
	

    /// <summary>
    /// 由客户端自主判断控制是否自主移动
    /// 已经有约定方向，数值将作为考证位置发给服务器
    /// </summary>
    public class CStartMoveEvent : CEvent
    {
        /// <summary>
        /// Type is fixed to `EVENT_START_MOVE`. Positions, angle and the flags are filled in
        /// afterwards through the properties.
        /// </summary>
        public CStartMoveEvent(uint dwDuelTime, CUnit poEntity) :
            base(EEventType.EVENT_START_MOVE, dwDuelTime, poEntity)
        {
        }
        public override string ToString()
        {
            // `m_bCloseBound` is printed under the label "crossnpc", so log lines use that word
            // for the `CloseBound` property.
            return string.Format("CStartMoveEvent [MoveState {0}, DstPos ({1}, {2}) crossnpc {3} angle {4}]", m_nMoveState, m_oDstPos.m_fX, m_oDstPos.m_fZ, m_bCloseBound, m_fAngle);
        }

        public EMoveState MoveState
        {
            set { m_nMoveState = value; }
            get { return m_nMoveState; }
        }

        protected EMoveState m_nMoveState = EMoveState.MOVE_STATE_STAND;
        protected FloatVector3 m_oDstPos = new FloatVector3();
        protected FloatVector3 m_oStartPos = new FloatVector3();
        /// <summary>
        /// Starts false, so the event reports not-close-bound unless a caller sets it.
        /// </summary>
        protected bool m_bCloseBound = false;

        public FloatVector3 StartPos
        {
            set { m_oStartPos = value; }
            get { return m_oStartPos; }
        }
        public FloatVector3 DstPos
        {
            set { m_oDstPos = value; }
            get { return m_oDstPos; }
        }
        public bool CloseBound
        {
            set { m_bCloseBound = value; }
            get { return m_bCloseBound; }
        }

        protected float m_fAngle;
        public float Angle
        {
            set { m_fAngle = value; }
            get { return m_fAngle; }
        }
        protected bool m_bNoCrash;
        public bool NoCrash
        {
            set { m_bNoCrash = value; }
            get { return m_bNoCrash; }
        }

        /// <summary>
        /// Plain stored flag. Nothing in these classes sets or reads it on its own.
        /// </summary>
        protected bool m_bIsSet;
        public bool IsSet
        {
            set { m_bIsSet = value; }
            get { return m_bIsSet; }
        }
    }

    public class CDoorChangeEvent : CEvent
    {
		/// <summary>
		/// Only the landscape and portrait values come through the constructor. `X`, `Y`, `Angle`,
		/// `IsClose` and `DoorID` keep their defaults (0 or false) until set.
		/// </summary>
		public CDoorChangeEvent(UInt32 dwDuelTime, CUnit poEntity, float land, float port):
			base(EEventType.EVENT_DOOR_CHANGE, dwDuelTime, poEntity)
		{
			m_fLandScape = land;
			m_fPortrait = port;
		}

		public float LandScape { set { m_fLandScape = value; } get { return m_fLandScape; } }
		public float Portrait { set { m_fPortrait = value; } get { return m_fPortrait; } }
		public float X { set { m_fX = value; } get { return m_fX; } }
		public float Y { set { m_fY = value; } get { return m_fY; } }
        public float Angle { set { m_fAngle = value; } get { return m_fAngle; } }

        public bool IsClose { set { m_bIsClose = value; } get { return m_bIsClose; } }
        public uint DoorID { set { m_dwDoorID = value; } get { return m_dwDoorID; } }


        private float m_fX;
		private float m_fY;
		private float m_fLandScape;
        private float m_fPortrait;
        private float m_fAngle;
        private bool m_bIsClose;
        private uint m_dwDoorID;
    }
	
    public class CNewUnitEvent : CEvent
    {
		/// <summary>
		/// The delay is fixed at 1. Posted while `FrameBeginTime` is 500, the event is keyed at
		/// 501, so an `Update` at time 500 skips it and it fires on the first update at 501 or
		/// later.
		/// </summary>
		public CNewUnitEvent(CUnit poEntity):
			base(EEventType.EVENT_NEW_UNIT, 1, poEntity)
		{
		}		
    }

	public class CUnitLeaveEvent : CEvent
	{
		/// <summary>
		/// The constructor overwrites both initializers. Callers that omit the optional arguments
		/// get -1 and false.
		/// </summary>
		public int m_nAniID = -1;//表示该离开事件的动画ID
		public bool m_bDisappearSoon = false;
		/// <summary>
		/// `_HandleEvent` sends this event type to the core even when the unit has its own handler.
		/// </summary>
		public CUnitLeaveEvent(CUnit poEntity , int aniID=-1, bool disappearSoon=false):
			base(EEventType.EVENT_UNIT_LEAVE, 1, poEntity)
		{
			m_nAniID = aniID;
			m_bDisappearSoon = disappearSoon;
		}
	}
	
	/// <summary>
	/// The `true` argument makes any use of this class a compile error rather than a warning. The
	/// message names the replacement message type.
	/// </summary>
	[System.Obsolete("请使用SkillBeginMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
	public class CCastSkillEvent : CEvent
	{
		public CCastSkillEvent(CUnit poEntity, Skill skill, ushort level):
            base(EEventType.EVENT_CAST_SKILL, 1, poEntity)
		{
			Caster = poEntity;
			Skill = skill;
			Level = level;
		}

		public CUnit Caster { get; private set; }
		public Skill Skill { get; private set; }
		public ushort Level { get; private set; }
	}
	
	[System.Obsolete("请使用SkillEndMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
	public class CCastSkillEndEvent : CEvent
	{
		public CCastSkillEndEvent(CUnit poEntity, Skill skill, ushort level):
                base(EEventType.EVENT_CAST_SKILL_END, 1, poEntity)
		{
			Caster = poEntity;
			Skill = skill;
			Level = level;
		}

		public CUnit Caster { get; private set; }
		public Skill Skill { get; private set; }
		public ushort Level { get; private set; }
	}
	
	[System.Obsolete("请使用SkillHitMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
	public class CSkillHitEvent : CEvent
	{
		public CSkillHitEvent(CUnit poCaster, CUnit poTarget, Skill skill, ushort level, int damage, int presentID):
                base(EEventType.EVENT_SKILL_HIT, 1, poCaster)
		{
			Caster = poCaster;
			Target = poTarget;
			Skill = skill;
			Level = level;
			Damage = damage;
			PresentID = presentID;
		}

		public CUnit Caster { get; private set; } 
		public CUnit Target { get; private set; }
		public Skill Skill { get; private set; }
		public ushort Level { get; private set; }
		public int Damage { get; private set; }
		public int PresentID { get; private set; }
	}
	
	[System.Obsolete("请使用AttributeChangedMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.unit.UnitMessage", true)]
	public class CAttributeChangedEvent : CEvent
	{
		public CAttributeChangedEvent(CUnit unit, EAttribute attribute, int oldValue, int newValue):
                base(EEventType.EVENT_ATTRIBUTE_CHANGED, 1, unit)
		{
			Unit = unit;
			Attribute = attribute;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public CUnit Unit { get; private set; }
		public EAttribute Attribute { get; private set; }
		public int OldValue { get; private set; }
		public int NewValue { get; private set; }
	}
	
	[System.Obsolete("请使用UnitDiedMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.unit.UnitMessage", true)]
	public class CUnitDiedEvent : CEvent
	{
		public CUnitDiedEvent(CUnit entity):
			base(EEventType.EVENT_UNIT_DIED, 1, entity)
		{
		}
	}
	
	[System.Obsolete("请使用ScaleSkillTimeMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
	public class CScaleSkillTimeEvent : CEvent
	{
		public CScaleSkillTimeEvent(CUnit caster, Skill skill, float coef, UInt32 duration) :
                base(EEventType.EVENT_SCALE_SKILL_TIME, 1, caster)
		{
			Caster = caster;
			Skill = skill;
			Coef = coef;
			Duration = duration;
		}

		public CUnit Caster { get; private set; }
		public Skill Skill { get; private set; }
		public float Coef { get; private set; }
		public uint Duration { get; private set; }
	}
	
	[System.Obsolete("请使用SkillHurtMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
	public class CSkillHurtEvent : CEvent
	{
		public CSkillHurtEvent(CUnit target)
            : base(EEventType.EVENT_SKILL_HURT, 1, target)
		{
		}
	}

	/// <summary>
	/// Dispatcher message, not a timed event. It records the total finished-group count and the
	/// last death position.
	/// </summary>
	public class CFinishRoomSceneGroupMessage : core.message.Message //完成全部副本区域（Group）
	{
		public int m_nTotalFinishGroupCount;
		public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();
		public CFinishRoomSceneGroupMessage(int nTotalFinishGroupCount, CGeometry2D.CPoint oLastPos) :
            base(core.message.MessageType.FinishRoomSceneGroup)
		{
			m_nTotalFinishGroupCount = nTotalFinishGroupCount;
			// Copies the coordinates into the message's own point rather than keeping the caller's
			// object, so later edits to `oLastPos` do not change the message.
			m_oLastDeadPos.x = oLastPos.x;
			m_oLastDeadPos.y = oLastPos.y;
		}
	}
	
	public class CFinishRoomSceneRegionMessage : core.message.Message //完成一个副本区域
	{
		public int m_nRegionID;
		public bool m_bIsLastRegion;
		public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();
        public CFinishRoomSceneRegionMessage(int nRegionID, CGeometry2D.CPoint oLastPos, bool isLast) :
            base(core.message.MessageType.FinishRoomSceneRegion)
		{
			// Stores the region ID, whether it is the last region, and a coordinate copy of the
			// last death position, the same way the group message does.
			m_nRegionID = nRegionID;
			m_oLastDeadPos.x = oLastPos.x;
			m_oLastDeadPos.y = oLastPos.y;
			m_bIsLastRegion = isLast;
		}
	}
	
    public class CChatMsgComingEvent : CEvent
    {
        /// <summary>
        /// The entity is passed as null, so the core handles this event. `ClearUnitEvent` also
        /// never removes it.
        /// </summary>
        public CChatMsgComingEvent(EChatChannel channel, ChatMessage message)
            : base(EEventType.EVENT_CHAT_MSG_COMING, 1, null)
        {
            Channel = channel;
            Message = message;
        }
        public EChatChannel Channel { get; private set; }
        public ChatMessage Message { get; private set; }
    }
}
