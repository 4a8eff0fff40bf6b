/*
 * Represents one game unit, such as a hero or an NPC, on the client. It holds identity, faction,
 * position and move state, plus an array of components indexed by EUnitComponentType and a
 * CUnitAiMgr created in the constructor. OnEnterScene and OnLeaveScene reset per-scene state, load
 * or remove the AI, and start or kill the dead timer and the position upload timer. Death arrives
 * as a UnitDied message handled by the static OnDead, which is registered by StartAddHandler; it
 * fires events, updates scene statistics and moves the unit to the dead state. For the unit
 * belonging to the local account, move requests, stops and turns become position sync protocols
 * sent without waiting, and damage code can ask for coefficients read from the restriction tables.
 */
using System;
using System.Collections.Generic;
using core.message;
using core.skill;
using core.unit;
using OBBENOR;

namespace GameCore
{
    public class CUnit : IAiUnit
    {
        public delegate void LeavingSceneHandler(CUnit unit, CScene scene);
        public delegate void EnteredSceneHandler(CUnit unit, CScene scene);
        public delegate void HandleEventDelegate(CEvent poEvent);
        public delegate void DiedHandler(CUnit unit);

        /// <summary>
        /// Registers the static OnDead with the core dispatcher for UnitDied messages, then lets
        /// CUnitAiMgr add its own handlers. Pair each call with EndRemoveHandle, otherwise OnDead
        /// stays registered with the dispatcher.
        /// </summary>
        public static void StartAddHandler()
        {
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.UnitDied, OnDead);
            CUnitAiMgr.StartAddHandler();
        }

        /// <summary>
        /// Undoes StartAddHandler in the same order: first the UnitDied handler, then the AI
        /// manager's handlers.
        /// </summary>
        public static void EndRemoveHandle()
        {
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.UnitDied, OnDead);
            CUnitAiMgr.EndRemoveHandle();
        }



        public uint m_dwMoveProfileCount;
        /// <summary>
        /// Created only in OnEnterScene, when the scene uploads positions and the unit belongs to
        /// the local account. In every other case it stays null, which is why OnLeaveScene checks
        /// it before killing it.
        /// </summary>
        public CUnitPositionUploaderTimer m_oUploadTimer;

//////////////////////////////////////////////////////////////////////
// Core fields & methods.
        public CCore Core
        {
            get { return CSingletonCore.Instance().Core; }
        }

        public HeroInfo HeroInfo
        {
            get { return m_pHeroInfo; }
        }

        public uint UnitID
        {
            get { return m_dwUnitID; }
        }


        public EUnitType UnitType
        {
            get { return m_nUnitType; }
        }

        /// <summary>
        /// The template's hero type wins. m_nHeroType, which the Owner setter copies from the
        /// owner, is used only while the template holds the enum's default value. The template must
        /// be set, because it is read without a check.
        /// </summary>
        public EHeroType HeroType
        {
            get
            {
                if (m_poUnitTemplate.nHeroType == default(EHeroType))
                    return m_nHeroType;
                return m_poUnitTemplate.nHeroType;
            }
        }


        public uint m_dwUnitID;
        public EUnitType m_nUnitType;
        public ENpcType m_nNpcType;
        public ulong m_qwAccountID;

        public RoleItem m_poUnitTemplate;
        public EHeroType m_nHeroType;
        public HeroInfo m_pHeroInfo;

        public HandleEventDelegate OnEventHandler;

        public object ClientRole;

        public RoleItem UnitTemplate
        {
            get { return m_poUnitTemplate; }
            set { m_poUnitTemplate = value; }
        }

        public EUnitState m_eUnitState;
        public CUnitAiMgr m_pUnitAiMgr;

        /// <summary>
        /// For the first 900 ms after construction this reports 1 whatever CanOperate holds, and
        /// after that it returns the stored value. Subtracting int ticks keeps the difference
        /// correct when TickCount wraps. Example: a unit created at tick 10000 and asked at 10500
        /// gives 500 &lt; 900, so the result is 1.
        /// </summary>
        public int GetCanOperate()
        {
            if ( System.Environment.TickCount - m_nUnitInitTick < 900 )
            {
                return 1;
            }
            else
            {
                return CanOperate;
            }
        }

        /// <summary>
        /// Uses the same 900 ms window as GetCanOperate: true while the unit is still in its entry
        /// period after construction.
        /// </summary>
        public bool GetIsEntering()
        {
            if (System.Environment.TickCount - m_nUnitInitTick < 900)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the core's current scene when the unit is flagged as in the scene, or when that
        /// scene still lists the unit's ID; otherwise it returns null. Most sending methods below
        /// treat a null result as "do nothing".
        /// </summary>
        public CScene Scene
        {
            get
            {
                if (m_bIsInScene || (
                    CSingletonCore.Instance().Core.Scene != null
                    && CSingletonCore.Instance().Core.Scene.IsInScene(UnitID))
                   )
                    return CSingletonCore.Instance().Core.Scene;
                else
                    return null;
            }
        }

        public CPosition m_poPosition = new CPosition();
        public CPosition Position
        {
            get { return m_poPosition; }
            set { m_poPosition = value; }
        }

        public CMoveState m_poMoveState = new CMoveState();
        public CMoveState MoveState
        {
            get { return m_poMoveState; }
            set { m_poMoveState = value; }
        }

        public bool m_bCanMove = true;
        /// <summary>
        /// A scene whose m_bCanAttack is false blocks movement for every unit, whatever m_bCanMove
        /// says. The setter changes only the unit's own flag, so that flag applies again once the
        /// scene allows attacks.
        /// </summary>
        public bool CanMove
        {
            get
            {
                if (Scene != null && !Scene.m_bCanAttack)
                    return false;
                return m_bCanMove;
            }

            set { m_bCanMove = value; }
        }

        public bool m_bUnityHasInit = false;
        public bool UnityHasInit
        {
            get { return m_bUnityHasInit; }
            set { m_bUnityHasInit = value; }
        }
        public ushort m_wFactionID;
        public ushort m_wOriginalFactionID;

        public int m_nRegionIndex = 0; // 客户端显示ID

        public int RegionIndex
        {
            get
            {
                return m_nRegionIndex;
            }
            set
            {
                m_nRegionIndex = value;
            }
        }

        public FloatVector3 m_oBirthPos = new FloatVector3();
        public FloatVector3 BirthPos
        {
            get { return m_oBirthPos; }
        }

        /// <summary>
        /// Zero counts as unset. A nonzero override wins; otherwise the template's faction is used;
        /// with no template the result is 0.
        /// </summary>
        public ushort FactionID
        {
            get
            {
                if (m_wFactionID != 0)
                    return m_wFactionID;
                if (m_poUnitTemplate != null)
                    return m_poUnitTemplate.FactionID;
                return m_wFactionID;
            }
            set
            {
                m_wFactionID = value;
            }
        }
        /// <summary>
        /// Copies the raw original field, not the OriginalFactionID property. If that field is 0,
        /// the FactionID getter then falls back to the template's faction.
        /// </summary>
        public void ResetFactionID()
        {
            m_wFactionID = m_wOriginalFactionID;
        }

        /// <summary>
        /// Uses the same zero-means-unset fallback as FactionID. GetOriginalRelation uses it so
        /// that relations can be judged from the factions before any override.
        /// </summary>
        public ushort OriginalFactionID
        {
            get
            {
                if (m_wOriginalFactionID != 0)
                    return m_wOriginalFactionID;
                if (m_poUnitTemplate != null)
                    return m_poUnitTemplate.FactionID;
                return m_wOriginalFactionID;
            }
            set
            {
                m_wOriginalFactionID = value;
            }
        }

        /// <summary>
        /// A null unit counts as amicable. Otherwise the relation manager decides from the two
        /// current faction IDs, so a changed FactionID changes the result.
        /// </summary>
        public EBattleRelation GetRelation(CUnit poUnit)
        {
            if (poUnit == null)
                return EBattleRelation.BATTLE_RELATION_AMICABLE;

            return Core.RelationMgr.GetRelation(FactionID, poUnit.FactionID);
        }

        public EBattleRelation GetOriginalRelation(CUnit poUnit)
        {
            if (poUnit == null)
                return EBattleRelation.BATTLE_RELATION_AMICABLE;

            return Core.RelationMgr.GetRelation(OriginalFactionID, poUnit.OriginalFactionID);
        }

        public CUnitPositionUploaderTimer UploadTimer
        {
            get { return m_oUploadTimer; }
        }

        /// <summary>
        /// Set by OnEnterScene and cleared first thing in OnLeaveScene. Scene can still return a
        /// scene while this is false, as long as the scene lists the unit.
        /// </summary>
        public bool m_bIsInScene = false;

        public bool m_bNeedActivate;



        public ulong AccountID
        {
            get { return m_qwAccountID; }
        }

        /// <summary>
        /// Returns an empty string when there is no account object. Otherwise the name lookup for
        /// this unit's account ID is left to the account object.
        /// </summary>
        public string AccountName
        {
            get
            {
                if (Core.Account == null)
                    return "";
                return Core.Account.TryGetOtherAccountName(m_qwAccountID);
            }
        }

        public EUnitState UnitState
        {
            get { return m_eUnitState; }
        }

        public int m_nCanOperate;

        /// <summary>
        /// The stored multiplier field; OnEnterScene sets it back to 1.0 on every scene entry.
        /// </summary>
        public float UnitSpeedXiShu
        {
            get { return m_fUnitSpeedXiShu; }
            set { m_fUnitSpeedXiShu = value; }
        }

        public float m_fUnitSpeedXiShu = 1.0f;
        public bool RotateOnSkillStateChange
        {
            get{ return m_bRotateOnSkillStateChange;}
            set{ m_bRotateOnSkillStateChange = value; }
        }

        public bool m_bRotateOnSkillStateChange = true;
        public int m_nActionMoveEndTime = System.Environment.TickCount;
        public int m_nLastChangeHeroTick = 999999999;

        public int LastChangeHeroTick
        {
            get { return m_nLastChangeHeroTick; }
            set { m_nLastChangeHeroTick = value; }
        }

        public ENpcType NpcType
        {
            get
            {
                return m_nNpcType;
            }
        }

        public int CanOperate
        {
            get
            {
                return m_nCanOperate;
            }
            set
            {
                m_nCanOperate = value;
            }
        }

        public int m_nLockDuration = 0;
        public int m_nLockMoveTick = System.Environment.TickCount;
        public int m_nUnitInitTick = 0;
        public int m_nUnityEndRushTick = System.Environment.TickCount;
        public bool canInitSP = true;

        public bool m_bHasBecomeEnemy = false;
        public bool HasBecomeEnemy
        {
            get { return m_bHasBecomeEnemy; }
            set { m_bHasBecomeEnemy = value; }
        }

        public RoleItem RoleItem
        {
            get
            {
                return m_poUnitTemplate;
            }
        }

//////////////////////////////////////////////////////////
// BEGIN Ai fields & methods
        public CUnitAiMgr UnitAiMgr
        {
            get
            {
                return m_pUnitAiMgr;
            }
        }
// END Ai fields & methods
//////////////////////////////////////////////////////////

        public System.Random rd = new Random();

        /// <summary>
        /// Once the unit is dead with HP at or below zero, the call is ignored and still returns
        /// true. A dead unit with positive HP can change state. Idle and battle kill the dead timer
        /// and dead starts it. Any other value is stored anyway but returns false. HP is read from
        /// the Attribute component, which must be present when the unit is dead.
        /// </summary>
        public bool SetUnitState(EUnitState eUnitState)
        {
            if (m_eUnitState == EUnitState.EUS_DEAD)
            {
                IAttributes attr = GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (attr[EAttribute.ATTR_HP] <= 0)
                    return true;
            }

            m_eUnitState = eUnitState;
            switch (m_eUnitState)
            {
                case EUnitState.EUS_IDLE: _InitIdleState(); break;
                case EUnitState.EUS_BATTLE: _InitBattleState(); break;
                case EUnitState.EUS_DEAD: _InitDeadState(); break;
                default: return false;
            }
            return true;
        }

        void _InitIdleState()
        {
            Core.TimerMgr.KillTimer(m_oDeadTimer);
        }

        void _InitBattleState()
        {
            Core.TimerMgr.KillTimer(m_oDeadTimer);
        }

        /// <summary>
        /// Arms the one-shot dead timer. The only difference between unit types is the delay: 50 ms
        /// for anything that is not a hero, 1000 ms for heroes. The work done on expiry belongs to
        /// CDeadTimer.
        /// </summary>
        void _InitDeadState()
        {
            if (UnitType != EUnitType.EUT_HERO)
            {
                Core.TimerMgr.SetTimer(m_oDeadTimer, "m_oDeadTimer", 50, 1);  // npc，马上删除  
            }
            else
            {
                Core.TimerMgr.SetTimer(m_oDeadTimer, "m_oDeadTimer", (uint)1000, 1);  // 角色，1秒后删除
            }
        }


        public CDeadTimer m_oDeadTimer;

        /// <summary>
        /// Tick of the last idle-state upload in OnRequestMove. Only idle moves update it, and only
        /// idle moves are throttled against it.
        /// </summary>
        public int m_nLastProtocolTime = System.Environment.TickCount;
        public int m_nLastChargeTime = System.Environment.TickCount;
        /// <summary>
        /// The dead timer and the AI manager are created here and bound to this unit, so both exist
        /// before any scene entry. The init tick starts the 900 ms entry window. pCore is not
        /// stored; Core always reads the singleton. The component slots start empty and are filled
        /// through SetComponent.
        /// </summary>
        public CUnit(CCore pCore,
            EUnitType nType,
            ENpcType nNpcType,
            uint dwID,
            RoleItem poRoleTemplate,
            HeroInfo pHeroInfo,
            uint dwOwnerID,
            ulong qwAccountID)
        {
            m_qwAccountID = qwAccountID;
            m_oDeadTimer = new CDeadTimer(this);
            m_dwUnitID = dwID;
            m_nUnitType = nType;
            m_nNpcType = nNpcType;
            m_poUnitTemplate = poRoleTemplate;
            _InitFromTemplate();
            m_pHeroInfo = pHeroInfo;
            m_pUnitAiMgr = new CUnitAiMgr(this);
            m_nUnitInitTick = System.Environment.TickCount;
            OwnerID = dwOwnerID;
        }

        // 注销
        public void UnInit()
        {
            for (int i = 0; i < components.Length; ++i)
            {
                if (components[i] != null)
                    components[i].UnInit();
            }
        }

        /// <summary>
        /// Copies the account, owner, coordinate and facing from the received UnitInfo, then posts
        /// a SyncUnitInfoMessage. Listeners of that message therefore see the fields already
        /// updated.
        /// </summary>
        public void SyncUnitInfo(UnitInfo oUnitInfo)
        {
            m_qwAccountID = oUnitInfo.m_qwAccountID;
            OwnerID = oUnitInfo.m_dwOwnerID;

            Position.Coordinate = oUnitInfo.m_oPos;
            Position.FaceTo = oUnitInfo.m_fFaceTo;

            SyncUnitInfoMessage oSyncMsg = new SyncUnitInfoMessage(this);
            Core.MessageDispatcher.PostMessage(oSyncMsg);
        }

        /// <summary>
        /// Replaces any earlier handler instead of chaining to it, so only one event handler is
        /// kept at a time.
        /// </summary>
        public void AddHandler(HandleEventDelegate oDelegate)
        {
            OnEventHandler = oDelegate;
        }

        public void Update()
        {
        }

        public event LeavingSceneHandler OnLeavingScene;
        /// <summary>
        /// Because m_bIsInScene is cleared first, the scene passed to OnLeavingScene comes only
        /// from the scene's own unit list; listeners get null if the scene has already dropped the
        /// unit. Afterwards the AI is shut down and removed, and both timers are killed, so nothing
        /// fires for a unit that has left.
        /// </summary>
        public void OnLeaveScene()
        {
            m_bIsInScene = false;

            if (OnLeavingScene != null)
                OnLeavingScene(this, Scene);

            UnitAiMgr.UnInit();
            UnitAiMgr.RemoveAi();

            Core.TimerMgr.KillTimer(m_oDeadTimer);
            if (m_oUploadTimer != null)
                Core.TimerMgr.KillTimer(m_oUploadTimer);
        }
        //End scene
///////////////////////////////////////////////////////////////

        public event EnteredSceneHandler OnEnteredScene;
        /// <summary>
        /// Setting m_bIsInScene first makes Scene non-null whenever the core has a scene. Per-scene
        /// state is then reset (invalid state, movement allowed, standing, Unity not initialised,
        /// cannot operate) before the AI is loaded for the unit type, NPC type and map type. The
        /// upload timer ticks every 200 ms with uint.MaxValue repeats and is created only for the
        /// local account's unit on maps that upload positions.
        /// </summary>
        public void OnEnterScene()
        {
            m_bIsInScene = true;
            m_eUnitState = EUnitState.EUS_INVALID;
            m_bCanMove = true;
            m_poMoveState.m_nState = EMoveState.MOVE_STATE_STAND;
            m_bUnityHasInit = false;
            m_nCanOperate = 0;


            UnitAiMgr.LoadAi(UnitType, m_nNpcType, Scene.MapCfg.m_eMapType);
            UnitSpeedXiShu = 1.0f;

            if (OnEnteredScene != null)
                OnEnteredScene(this, Scene);

            if (Scene != null && Scene.MapLogic.m_bUploadMyPos && m_qwAccountID == Core.Account.GetAccountID())
            {
                m_oUploadTimer = new CUnitPositionUploaderTimer();
                m_oUploadTimer.Bind(this);
                Core.TimerMgr.SetTimer(m_oUploadTimer, "CUnitPositionUploaderTimer", 200, uint.MaxValue);
            }
        }


        /// <summary>
        /// Reads the template's ID, so the template must be set before this is called.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Unit(ID={0}, UnitType={1}, RoleID={2}, Pos({3}, {4}, {5}), MoveState={6})",
                m_dwUnitID, m_nUnitType, m_poUnitTemplate.ID, m_poPosition.Coordinate.m_fX, m_poPosition.Coordinate.m_fY, m_poPosition.Coordinate.m_fZ, m_poMoveState.m_nState);
        }


        public bool m_bUpdateImmediately = false;

        /// <summary>
        /// Has a fixed 13 slots indexed by the EUnitComponentType value. GetComponent and
        /// SetComponent both check the index against this length.
        /// </summary>
        public IUnitComponent[] components = new IUnitComponent[13];

        /// <summary>
        /// Returns null for an empty slot or for a type whose value is at or past the array length.
        /// </summary>
        public IUnitComponent GetComponent(EUnitComponentType type)
        {
            if ((int)type < components.Length)
                return components[(int)type];
            return null;
        }

        public event DiedHandler OnDied;

        /// <summary>
        /// The order is significant. OnDied listeners run first. Then the scene stores the death
        /// position in 2D, counts hero deaths and handles NPC deaths. Next, NPC AI gets DoOnDead.
        /// Only then does the unit enter the dead state, which starts the dead timer, and the AI
        /// receives the OnDead event.
        /// </summary>
        static void OnDead(Message msg)
        {
            CUnit unit = ((UnitDiedMessage)msg).Unit;

            if (unit.OnDied != null)
                unit.OnDied(unit);

            if (unit.Core.Scene != null)
            {
                unit.Core.Scene.m_oLastDeadPos = CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate); 

                if (unit.UnitType == EUnitType.EUT_HERO)
                    unit.Core.Scene.BattleStatisticalData.HeroDeadCount += 1;

                if (unit.UnitType == EUnitType.EUT_NPC)
                    unit.Core.Scene._OnNpcDie(unit);
            }

            if (unit.UnitAiMgr.AiType == EAiType.EAT_NPC)
            {
                if (unit.UnitAiMgr.NpcAiCtrl != null)
                {
                    unit.UnitAiMgr.NpcAiCtrl.DoOnDead();
                }
            }

            unit.SetUnitState(EUnitState.EUS_DEAD);
            unit.UnitAiMgr.FireEvent("OnDead");

            //VirtualMonsterNest BEGIN
            //当死了的是boss时
            if (unit.NpcType == ENpcType.ENT_BOSS)
            {
                // The scene controller gets OnBossDead only when GetAllBattleNpc returns no unit
                // of boss NPC type. Any boss in that list, including the dying one if it is still
                // listed, stops the event.
                if (unit.Core.Scene == null ||
                    unit.Core.Scene.SceneController == null)
                {
                    return;
                }

                List<CUnit> unitList = unit.Core.Scene.GetAllBattleNpc();
                for (int i = 0; i < unitList.Count; i++)
                {
                    if (unitList[i].m_nNpcType == ENpcType.ENT_BOSS)
                    {
                        return;
                    }
                }

                unit.Core.Scene.SceneController.FireEvent("OnBossDead");
            }
            //VirtualMonsterNest End
        }

        /// <summary>
        /// Overwrites whatever is in the slot, including with null. Returns false only when the
        /// type lies outside the array.
        /// </summary>
        public bool SetComponent(EUnitComponentType type, IUnitComponent component)
        {
            if ((int)type >= components.Length)
                return false;
            components[(int)type] = component;
            return true;
        }

        /// <summary>
        /// Charge, double-click, small-jump and idle moves clear CanSmallJump before any upload
        /// check, so this happens for every unit that has an AI manager. The rest sends only for
        /// the local account's unit in a scene that uploads positions. Only X and Z of the source
        /// and target are written into the protocol.
        /// </summary>
        public void OnRequestMove(FloatVector3 src, FloatVector3 target, EMoveState ems, float fSpeed)
        {
            if (UnitAiMgr != null)
            {
                if (ems == EMoveState.MOVE_STATE_CHARGE
                    || ems == EMoveState.MOVE_STATE_DOUBLECLICK
                    || ems == EMoveState.MOVE_STATE_SMALLJUMP
                    || ems == EMoveState.MOVE_STATE_IDLE)
                {
                    UnitAiMgr.CanSmallJump = false;
                }
            }

            if (Scene == null)
                return;

            if (Scene.MapLogic.m_bUploadMyPos == false)
            {
                return;
            }

            if (AccountID != Core.Account.GetAccountID())
                return;

            // Idle uploads are throttled to one per 300 ms. Example: with the last upload at tick
            // 5000, one at 5200 is dropped (200 < 300), while one at 5300 is sent and becomes the
            // new reference.
            if (ems == EMoveState.MOVE_STATE_IDLE)
            {
                int iCurrentTickCount = System.Environment.TickCount;
                if (iCurrentTickCount - m_nLastProtocolTime < 300)
                    return;

                m_nLastProtocolTime = iCurrentTickCount;
            }

            // The skill-charge check comes after the idle throttle, so a dropped casting move
            // still counts as the latest idle upload.
            if (UnitAiMgr.IsCasting()
                && GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
            {
                return;   //施法中 ，挥砍过程中不发送移动
            }


            // The upload timer must exist here. The checks above match the conditions under which
            // OnEnterScene creates it, and it is updated before the protocol goes out.
            m_oUploadTimer.SetState(CGeometry2D.FloatV3ToPoint2(src),
                CGeometry2D.FloatV3ToPoint2(target),
                fSpeed, ems);

            PtcC2GNtf_SyncUnitPosition ptcPos = new PtcC2GNtf_SyncUnitPosition();
            ptcPos.m_oMapPositionInfo[this.UnitID] = new PositionInfo();          
            ptcPos.m_oMapPositionInfo[this.UnitID].m_eMoveState = ems;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fSpeed = fSpeed;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fFaceTo = Position.FaceTo;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fX = src.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fZ = src.m_fZ;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fX = target.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fZ = target.m_fZ; ;
            Core.SendProtocolNotWait(ptcPos);
        }

        /// <summary>
        /// Uses the same gates as OnRequestMove but has no idle throttle and does not touch the
        /// upload timer. It reports the current coordinate as both position and target, with
        /// standing state and zero speed, so the receiver sees the unit stopped where it is.
        /// </summary>
        public void OnStopMove()
        {
            if (Scene == null)
                return;

            if (Scene.MapLogic.m_bUploadMyPos == false)
            {
                return;
            }

            if (AccountID != Core.Account.GetAccountID())
                return;

            if (UnitAiMgr.IsCasting()
                && GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
            {
                return;   //施法中 ，挥砍过程中不发送移动
            }

            PtcC2GNtf_SyncUnitPosition ptcPos = new PtcC2GNtf_SyncUnitPosition();
            ptcPos.m_oMapPositionInfo[this.UnitID] = new PositionInfo();
            ptcPos.m_oMapPositionInfo[this.UnitID].m_eMoveState = EMoveState.MOVE_STATE_STAND;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fSpeed = 0;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fFaceTo = Position.FaceTo;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            Core.SendProtocolNotWait(ptcPos);
        }

        /// <summary>
        /// Works like OnStopMove but skips the casting check, so the standing position is sent even
        /// in the middle of a skill.
        /// </summary>
        public void SendPos()
        {
            if (Scene == null)
                return;

            if (Scene.MapLogic.m_bUploadMyPos == false)
            {
                return;
            }

            if (AccountID != Core.Account.GetAccountID())
                return;

            PtcC2GNtf_SyncUnitPosition ptcPos = new PtcC2GNtf_SyncUnitPosition();
            ptcPos.m_oMapPositionInfo[this.UnitID] = new PositionInfo();
            ptcPos.m_oMapPositionInfo[this.UnitID].m_eMoveState = EMoveState.MOVE_STATE_STAND;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fSpeed = 0;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fFaceTo = Position.FaceTo;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            Core.SendProtocolNotWait(ptcPos);
        }


        /// <summary>
        /// Sends the current move state with zero speed at the current coordinate. The local FaceTo
        /// changes only after all gates pass, so a unit that does not upload keeps its old facing.
        /// </summary>
        public void SendNewAngle(float fNewAngle)
        {
            if (Scene == null)
                return;

            if (Scene.MapLogic.m_bUploadMyPos == false)
            {
                return;
            }

            if (AccountID != Core.Account.GetAccountID())
                return;

            PtcC2GNtf_SyncUnitPosition ptcPos = new PtcC2GNtf_SyncUnitPosition();
            ptcPos.m_oMapPositionInfo[this.UnitID] = new PositionInfo();
            ptcPos.m_oMapPositionInfo[this.UnitID].m_eMoveState = GetMoveState();
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fSpeed = 0;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_fFaceTo = fNewAngle;
            Position.FaceTo = fNewAngle;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ptcPos.m_oMapPositionInfo[this.UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            Core.SendProtocolNotWait(ptcPos);
        }

        /// <summary>
        /// Changes only the coordinate, and only for a non-null roPos. The coordinate then refers
        /// to the caller's vector object itself, not to a copy.
        /// </summary>
        public void SetPosition(FloatVector3 roPos, float roFaceTo, uint moveID)
        {
            if(roPos != null)
                m_poPosition.Coordinate = roPos;
        }

        /// <summary>
        /// Writes X and Z into the existing coordinate object and leaves Y as it is. Anything else
        /// holding that same vector sees the change.
        /// </summary>
        public void SetPosition(float roPosX, float roPosZ, float roFaceTo, uint moveID)
        {
            m_poPosition.Coordinate.m_fX = roPosX;
            m_poPosition.Coordinate.m_fZ = roPosZ;
         }

        /// <summary>
        /// The end position is cloned, so later changes to the caller's vector do not move the
        /// stored target. endPos must not be null.
        /// </summary>
        public void SetMoveState( FloatVector3 endPos, EMoveState rMoveState)
        {
            this.m_poMoveState.m_nState = rMoveState;
            this.m_poMoveState.m_oEndpos = (FloatVector3)endPos.Clone();
        }


        public void SetMoveState(EMoveState rMoveState)
        {
            this.m_poMoveState.m_nState = rMoveState;
        }

        public EMoveState GetMoveState()
        {
            return this.m_poMoveState.m_nState;
        }


        private void _InitFromTemplate()
        { }

        public uint OwnerID
        {
            get;
            set;
        }

        /// <summary>
        /// Looks the owner up through the unit factory on each read, so the result is null when no
        /// unit has OwnerID. Setting a non-null owner also copies its hero type into m_nHeroType;
        /// setting null clears only the ID.
        /// </summary>
        public CUnit Owner
        {
            get { return Core.UnitFactory.GetUnit(OwnerID); }
            set
            {
                if (value != null)
                {
                    OwnerID = value.UnitID;
                    m_nHeroType = value.HeroType;
                }
                else
                    OwnerID = 0;
            }
        }
        /// <summary>
        /// Walks up the owner chain from unit id for at most 5 links and returns true when any
        /// link's owner is this unit. Example: if A owns B and B owns C, A.Own(C.ID) checks C
        /// (owner B), then B (owner A), and returns true. Scene must be non-null.
        /// </summary>
        public bool Own(uint id)
        {
            CUnit p = Scene.GetUnit(id);
            for (int i = 0; p != null && i < 5; p = Scene.GetUnit(p.OwnerID), i++)
            {
                if (p.OwnerID == this.UnitID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Second initialisation pass over the installed components, in index order, run after
        /// every slot has been filled.
        /// </summary>
        public void PostInit()
        {
            for (int i = 0; i < components.Length; ++i)
            {
                if (components[i] != null)
                    components[i].PostInit();
            }
        }

        /// <summary>
        /// The attribute is stored scaled by 10000. Values below 1 give 0.0001 rather than zero.
        /// Example: 35000 gives 3.5. The Attribute component must be installed.
        /// </summary>
        public float GetRunSpeed()
        {
            IAttributes pAttributes = (IAttributes)GetComponent(EUnitComponentType.Attribute);

            if (pAttributes[EAttribute.ATTR_RUN_SPEED] < 1)
            {
                return 0.0001f;
            }

            return pAttributes[EAttribute.ATTR_RUN_SPEED] / 10000.0f;
        }

        /// <summary>
        /// Uses the same scaling and the same 0.0001 floor as GetRunSpeed, applied to the roll
        /// speed attribute.
        /// </summary>
        public float GetRollSpeed()
        {
            IAttributes pAttributes = (IAttributes)GetComponent(EUnitComponentType.Attribute);

            if (pAttributes[EAttribute.ATTR_ROLL_SPEED] < 1)
            {
                return 0.0001f;
            }

            return pAttributes[EAttribute.ATTR_ROLL_SPEED] / 10000.0f;
        }

        /// <summary>
        /// Bullets, follow units and traps use their owner's hero type as the caster type when they
        /// have an owner. Only NPC and hero targets are looked up in the table; a null target or
        /// any other unit type gets 1.0.
        /// </summary>
        public float GetRestrictionCoef(CUnit target)
        {
            float fRestrictionCoef = 1.0f;

            if (target == null)
                return fRestrictionCoef;

            EHeroType nCasterHeroType = this.HeroType;
            if (this.NpcType == ENpcType.ENT_BULLET ||
                this.NpcType == ENpcType.ENT_FOLLOW ||
                this.NpcType == ENpcType.ENT_TRAP)
            {
                if (this.Owner != null)
                {
                    nCasterHeroType = this.Owner.HeroType;
                }
            }

            ENpcType eNpcType = (ENpcType)target.NpcType;
            EHeroType eHeroType = (EHeroType)target.HeroType;
            if (target != null)
            {
                if (EUnitType.EUT_NPC == target.UnitType)
                {
                    return ComputeRestrictionCoef(EUnitType.EUT_NPC, eNpcType, eHeroType, nCasterHeroType);
                }
                else if (EUnitType.EUT_HERO == target.UnitType)
                {
                    return ComputeRestrictionCoef(EUnitType.EUT_HERO, eNpcType, eHeroType, nCasterHeroType);
                }
            }
            return fRestrictionCoef;
        }

        /// <summary>
        /// Scans the config for the target's unit type for the first row that matches both the NPC
        /// type and the hero type, and returns that row's column for the caster's hero type. A
        /// missing config or no matching row gives 1.0. If a matching row meets a caster type
        /// outside the switch, the scan goes on to later rows.
        /// </summary>
        private float ComputeRestrictionCoef(EUnitType eTargetUnitType,
            ENpcType eTargetNpcType,
            EHeroType eTargetHeroType,
            EHeroType eCasterHeroType)
        {
            if (this.Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType) == null)
                return 1.0f;

            for (int i = 0; i < this.Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType).m_oRestrictionDetailVector.Count; i++)
            {
                RestrictionDetail oRestrictionDetail = this.Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType).m_oRestrictionDetailVector[i];

                if (eTargetNpcType == oRestrictionDetail.m_eNpcType && eTargetHeroType == oRestrictionDetail.m_eHeroType)
                {
                    switch (eCasterHeroType)
                    {
                        case EHeroType.EHERO_TYPE_PHYSICS:

                            return oRestrictionDetail.m_fPhysicsCoef;
                        case EHeroType.EHERO_TYPE_AGILITY:

                            return oRestrictionDetail.m_fAgilityCoef;
                        case EHeroType.EHERO_TYPE_CONTROL:

                            return oRestrictionDetail.m_fControlCoef;
                        case EHeroType.EHERO_TYPE_INVALIDE:

                            return oRestrictionDetail.m_fInvalidCoef;
                    }
                }
            }
            return 1.0f;
        }

        public float GetQingYuanRestrictionCoef(CUnit poTarget)
        {
            float fRestrictionCoef = 1.0f;
            if (poTarget == null)
                return fRestrictionCoef;

            if (poTarget.UnitType != EUnitType.EUT_HERO)
                return fRestrictionCoef;

            // A hero caster uses its own role ID and hero info. A non-hero caster replaces both
            // with those of the topmost owner found below.
            HeroInfo poHeroInfo = this.m_pHeroInfo;
            uint dwMyRoleID = this.m_poUnitTemplate.ID;
            if (this.UnitType != EUnitType.EUT_HERO)
            {
                CUnit poOwner = this.Owner;
                // Climbs at most 5 further steps and stops at the last unit that has no owner. If
                // there is no owner at all, poOwner stays null and the caster's own values are
                // kept.
                for (int i = 0; i < 5; ++i)
                {
                    if (poOwner == null || poOwner.Owner == null)
                        break;
                    poOwner = poOwner.Owner;
                }
                if (poOwner != null)
                {
                    dwMyRoleID = poOwner.UnitTemplate.ID;
                    poHeroInfo = poOwner.HeroInfo;
                }
            }

            if (poHeroInfo == null)
                return fRestrictionCoef;

            // 找到自己角色，羁绊的角色关系 
            QingYuanRestrictionCfg poCfg = this.Core.TableMgr.QingYuanRestrictionTable.GetQingYuanRestrictionCfg(dwMyRoleID);
            if (poCfg == null)
                return fRestrictionCoef;

            // 产出伤害时，判断自己的羁绊角色列表中是否有当前被攻击的角色，有则结算羁绊伤害 
            uint dwTargetID = poTarget.UnitTemplate.ID;
            bool bFindIt = false;
            foreach (uint dwRoleID in poCfg.m_oRestrictedRoleID)
            {
                if (dwRoleID == dwTargetID)
                {
                    bFindIt = true;
                    break;
                }
            }

            if (!bFindIt)
                return fRestrictionCoef;

            // Both coefficients come from the global config with key 1; without that row the
            // result is the neutral 1.0.
            GlobalCfg oGlobalCfg = this.Core.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (oGlobalCfg == null)
                return fRestrictionCoef;

            fRestrictionCoef += oGlobalCfg.m_fQingYuanRestrictionInitCoef;

            // Levels are summed into a ushort, and each compound addition narrows the sum, so a
            // total above 65535 wraps.
            ushort wTotalOwnerAddLevel = 0;
            foreach (KeyValuePair<uint, ushort> kvp in poHeroInfo.m_oYokeSkill)
            {
                wTotalOwnerAddLevel += kvp.Value;
            }

            // Example: with an initial coef of 0.2, an increase coef of 0.05 and yoke levels 2 and
            // 3, a listed target gives 1 + 0.2 + 0.05 × 5 = 1.45.
            fRestrictionCoef += oGlobalCfg.m_fQingYuanRestrictionIncreaseCoef * wTotalOwnerAddLevel;

            return fRestrictionCoef;
        }



//////////////////////////////////////////////////////////////////////

        private void AddSkillGroupID( ref List<uint> kList, uint iID, bool bIsBuf )
        {
            // Appends the ID only when it is nonzero, not already in the list, has a skill group
            // config, and that config's buff flag equals bIsBuf. The ID is narrowed to ushort for
            // the lookup.
            if ( kList == null || iID <= 0 )
            {
                return;
            }

            if ( kList.Contains( iID ) )
            {
                return;
            }

            SkillGroupTable skillTable = CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
            SkillGroupConf conf = skillTable.GetSkillGroupConf( ( ushort )iID );
            if ( conf == null || bIsBuf != conf.m_bIsBuff )
            {
                return;
            }

            kList.Add( iID );
        }

        /// <summary>
        /// Collects up to three skill group IDs from each unlock entry of the hero's config, in the
        /// map's enumeration order, skipping buffs and duplicates. An unknown hero gives an empty
        /// list.
        /// </summary>
        public List<uint> GetActiveSkillGroupList( uint iHeroID )
        {
            List<uint> kList = new List<uint>();

            SkillUnlockTable unlockTable = CSingletonCore.Instance().Core.TableMgr.SkillUnlockTable;

            SkillUnlockCfg conf = unlockTable.GetSkillUnlockCfg( iHeroID );

            if ( conf == null )
            {
                return kList;
            }

            foreach ( KeyValuePair<ushort, SkillUnlockData> kvp in conf.m_oSkillUnlockMap )
            {
                AddSkillGroupID( ref kList, kvp.Value.m_dwSkillGroupID1, false );
                AddSkillGroupID( ref kList, kvp.Value.m_dwSkillGroupID2, false );
                AddSkillGroupID( ref kList, kvp.Value.m_dwSkillGroupID3, false );
            }
            return kList;
        }

        /// <summary>
        /// Skips the first active group, takes at most the next three, and maps each to its show
        /// ID. Example: the active list [11, 12, 13, 14, 15] reads 12, 13 and 14; a two-item list
        /// yields one entry; a missing config simply shortens the result.
        /// </summary>
        public List<uint> GetMainSkill()
        {
            LearnedSkill learnedSkill = this.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            List<uint> lstActiveSkillGroup = GetActiveSkillGroupList( this.RoleItem.ID );
            List<uint> lstMainSkillGroup = new List<uint>();
            lstMainSkillGroup.Clear();
            for ( int iLoop = 0; iLoop < 3; ++iLoop )
            {
                ushort wSkillGroupID = 0;
                if (iLoop < lstActiveSkillGroup.Count - 1)
                {
                    wSkillGroupID = (ushort)lstActiveSkillGroup[iLoop + 1];
                }

                if (wSkillGroupID != 0)
                {
                    SkillGroupConf oSkillGroupCfg = Core.TableMgr.SkillGroupTable.GetSkillGroupConf(wSkillGroupID);
                    if (oSkillGroupCfg != null)
                    {
                        lstMainSkillGroup.Add((uint)oSkillGroupCfg.m_wShowID);
                    }
                }
            }
            return lstMainSkillGroup;
        }

        /// <summary>
        /// Delegates to the LearnedSkill component. Returns null when that slot is empty or holds a
        /// different type.
        /// </summary>
        public Skill GetRealSkill(ushort wSkillID)
        {
            LearnedSkill learnedSkill = this.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill == null)
                return null;
            return learnedSkill.GetRealSkill(wSkillID);
        }
//////////////////////////////////////////////////////////////////////
// REVIVABLE


        public event Predicate<CUnit> OnReviving;

        public event Action<CUnit> OnRevived;

        /// <summary>
        /// OnReviving works as a veto. With several subscribers, only the last one's return value
        /// counts, because invoking a multicast delegate returns the last result. Every component
        /// is torn down and then initialised again with this unit. The first Init that fails
        /// returns false at once, leaving the later components uninitialised and skipping PostInit
        /// and OnRevived.
        /// </summary>
        public bool Revive()
        {
            // perform the check before reviving
            if (OnReviving != null && !OnReviving(this))
                return false;

            // uninit all the components
            for (int i = 0; i < components.Length; ++i)
                if (components[i] != null)
                    components[i].UnInit();

            // init all the revivable components
            for (int i = 0; i < components.Length; ++i)
                if (components[i] != null && !components[i].Init(this))
                    return false;

            // post init all the revivable components
            for (int i = 0; i < components.Length; ++i)
                if (components[i] != null)
                    components[i].PostInit();

            if (OnRevived != null)
                OnRevived(this);

            // The state is set to idle directly instead of through SetUnitState, so reviving
            // neither touches the dead timer nor runs the dead-state HP check.
            m_eUnitState = EUnitState.EUS_IDLE;

            return true;
        }

//////////////////////////////////////////////////////////////////////
    }
}
