using System;
using System.Collections.Generic;
using OBBENOR;
using core.chat;
using core.message;
using core.skill;
using core.unit;
using core.process;


namespace GameCore
{
    // 每一个Unit跟一个GunitAiMgr，用来管理Unit的自动控制行为
    public class CUnitAiMgr
    {
        /// <summary>
        /// Ai的类型
        /// </summary>
        public EAiType m_nAiType;

        /// <summary>
        /// Set to true only by SetNpcActivate, and only for NPC-type AI. GetHuntRange returns 1000
        /// for an active NPC, and HasBattleNpcInArea counts NPC-type units as enemies only when
        /// they are active or the scene is online.
        /// </summary>
        public bool m_bIsActivate = false;

        /// <summary>
        /// 当前AiMgr是否有效
        /// </summary>
        public bool IsActivate
        {
            get { return m_bIsActivate; }
            set { m_bIsActivate = value; }
        }

        /// <summary>
        /// 具体的角色控制
        /// </summary>
        public CUnit m_pUnit = null;


        /// <summary>
        /// 这个Core，准备取消的
        /// </summary>
        public CUnit Unit
        {
            get { return m_pUnit; }
        }

        /// <summary>
        /// 这个Unit的几种具体Ai控制器
        /// </summary>
        public CNpcAiCtrl m_pNpcAiCtrl = null;
        public CAutoAttackAiCtrl m_pAutoAttackAiCtrl = null;
        public CBulletAiCtrl m_pBulletAiCtrl = null;
        public CAutoPlayAiCtrl m_pAutoPlayAiCtrl = null;
        public CSkillChargeAiCtrl m_pSkillChargeAiCtrl = null;
        public CArenaAutoAiCtrl m_pArenaAutoAiCtrl = null;
        /// <summary>
        /// Init clears every controller field except this one, so StartPointWalk can reuse the same
        /// point-walk controller across several walks.
        /// </summary>
        public CPointWalkAiCtrl m_pPointWalkAiCtrl = null;

        /// <summary>
        /// 取消
        /// </summary>
        public CUnit CoreUnit
        {
            get { return m_pUnit; }
        }

        /// <summary>
        /// 这个Unit的AiID
        /// </summary>
        public UInt32 m_dwAiID = 0;

        /// <summary>
        /// 取消
        /// </summary>
        public CCore Core
        {
            // The core is looked up through the singleton on every access, so each call in this
            // class works on the current global core rather than on one captured at construction.
            get { return CSingletonCore.Instance().Core; }
        }

        /// <summary>
        /// 移动目标点
        /// </summary>
        public CGeometry2D.CPoint m_oMoveDest = new CGeometry2D.CPoint();

        /// <summary>
        /// 当前选择的攻击点的管理容器
        /// </summary>
        public CBeAttackPointPoll m_oAttackPointPoll = new CBeAttackPointPoll();

        /// <summary>
        /// 当前攻击点的序号
        /// </summary>
        public int m_nLastFreePoint = -1;

        /// <summary>
        /// 目标点与目标Unit的方向
        /// </summary>
        public CGeometry2D.CPoint m_oLastDirection = new CGeometry2D.CPoint();

        /// <summary>
        /// Counted up by IsCloseToDest on every call. On the third call it goes back to 0 and the
        /// held attack point is released, which makes the caller pick a new destination.
        /// </summary>
        public int m_nCastInSamePointTimes = 0;

        /// <summary>
        /// One random generator per manager, used by WanderMove to draw random offsets around the
        /// wander origin.
        /// </summary>
        public System.Random rd = new System.Random();

        /// <summary>
        /// Starts at -1 so that the first pre-increment in CreateRandMoveDest gives index 0. Later
        /// calls then alternate between the two fixed points: 0, 1, 0, 1 and so on.
        /// </summary>
        public int m_nLastRandIndex = -1;

        public CGeometry2D.CPoint m_oChargeDest = new CGeometry2D.CPoint();

        /// <summary>
        /// Cleared by HideInScene(true) and set again by HideInScene(false).
        /// </summary>
        public bool m_bCanBeFound = true;

        /// <summary>
        /// The unit whose attack point pool holds the slot m_nLastFreePoint. ReleaseLastAttackPoint
        /// gives the slot back to that unit's pool, so the two fields are always assigned together.
        /// </summary>
        public CUnit m_oLastAtkUnit = null;

        /// <summary>
        /// One small jump per re-arm. StartSmallJump and every successful StartMove clear this
        /// flag, while LoadAi and the buffered-cast path of BeforeRealCastSkill set it back to
        /// true.
        /// </summary>
        public bool m_bCanSmallJump = true;

        /// <summary>
        /// When false, CastSkill returns false before it looks at the AI type.
        /// </summary>
        public bool m_bCanAttack = true;

        /// <summary>
        /// 这个攻击目标是否有其他玩家攻击、
        /// </summary>
        public bool m_bHasBeenAttacked = false;
        /// <summary>
        /// Set by UnInit and cleared by LoadAi. GetAiTarget, OnCanChangeChange and the static
        /// message handlers return early while it is set, because the controllers are null by then.
        /// </summary>
        public bool m_bIsUnInit = false;

        /// <summary>
        /// Written by CreateRandMoveDest and read back one coordinate at a time by RandMoveDestX
        /// and RandMoveDestZ.
        /// </summary>
        public FloatVector3 m_oRandMoveDestPos = new FloatVector3();

        /// <summary>
        /// These flags, together with m_bCanRotateInSkill, are overwritten from the skill's own
        /// properties by OnSkillStart each time an exclusive skill begins. OnSkillEnd puts
        /// CanInterruptible back to true and CanInterruptByRoll back to false when the skill chain
        /// finishes.
        /// </summary>
        public bool m_bCanMoveWithSkill = true;
        public bool m_bCanDoubleClickWithSkill = true;
        public bool m_bCanInterruptByRoll = false;
        public bool m_bAutoSteering = true;
        public bool m_bCanInterruptible = true;
        /// <summary>
        /// 控制回滚可以打断技能
        /// 每个技能关键帧属性
        /// </summary>
        public bool m_nHasJoyStick = false;
        /// <summary>
        /// A count of stun, sleep and freeze applications that are still active, so statuses that
        /// overlap stack. For example, a stun followed by a freeze gives 2; removing the stun
        /// leaves 1, and the unit is still disabled until the count reaches 0.
        /// </summary>
        public int m_nStunOrSleep = 0;
        /// <summary>
        /// The same stacking count for Dread applications. IsInSpecialStatus reports true while
        /// either this counter or m_nStunOrSleep is above zero.
        /// </summary>
        public int m_nIsAfraid = 0;

        //上次缓存技能的Tick
        public int m_nLastBufferAttackTick = Environment.TickCount;

        /// <summary>
        /// The unit that applied the latest Dread. ChangeSpecialStatus stores it, and StartAfraid
        /// makes the unit run straight away from it.
        /// </summary>
        public UInt32 m_dwChangerID = 0;
        /// <summary>
        /// Written by SelectPriorityAttack. An auto-play script is told about the change through
        /// the "OnSelectPriorityAttack" event.
        /// </summary>
        public UInt32 m_dwPriorityAttack = 0;

        /// <summary>
        /// 是否正在使用摇杆
        /// </summary>
        public bool m_bIsJoyStickNow = false;

        /// <summary>
        /// 技能准备开始的时刻
        /// </summary>
        public int m_nSkillPrepareTime = 0;
        /// <summary>
        /// Holds the tick at which the skill button went down, or 0 when no press is recorded.
        /// OnSkillButtonPress writes it on press. BeforeRealCastSkill reads the gap since then,
        /// treats a 0 as a gap of 0, and resets it to 0 so the next cast measures from a new press.
        /// </summary>
        public int SkillPrepareTime
        {
            get { return m_nSkillPrepareTime; }
            set { m_nSkillPrepareTime = value; }
        }

        /// <summary>
        /// 这个技能摇杆的角度
        /// </summary>
        public float m_fJoyStickAngle = 0.0f;
        public float JoyStickAngle
        {
            get { return m_fJoyStickAngle; }
            set { m_fJoyStickAngle = value; }
        }

        public Boolean IsJoyStickNow
        {
            get { return m_bIsJoyStickNow; }
            set { m_bIsJoyStickNow = value; }
        }
        public UInt32 PriorityAttack
        {
            get { return m_dwPriorityAttack; }
            set { m_dwPriorityAttack = value; }
        }

        public Boolean AutoSteering
        {
            get
            {
                return m_bAutoSteering;
            }
            set
            {
                m_bAutoSteering = value;
            }
        }

        public Boolean CanSmallJump
        {
            get
            {
                return m_bCanSmallJump;
            }
            set
            {
                m_bCanSmallJump = value;
            }
        }

        public Boolean CanAttack
        {
            get
            {
                return m_bCanAttack;
            }
            set
            {
                m_bCanAttack = value;
            }
        }

        /// <summary>
        /// Exposes the raw afraid counter rather than a flag; use IsInSpecialStatus for the
        /// combined stun-or-afraid test.
        /// </summary>
        public int IsAfraid
        {
            get { return m_nIsAfraid; }
            set { m_nIsAfraid = value; }
        }

        public int StunOrSleep
        {
            get { return m_nStunOrSleep; }
            set { m_nStunOrSleep = value; }
        }

        public Boolean IsUnInit
        {
            get { return m_bIsUnInit; }
            set { m_bIsUnInit = value; }
        }

        public Boolean CanInterruptible
        {
            get { return m_bCanInterruptible; }
            set { m_bCanInterruptible = value; }
        }

        public Boolean CanMoveWithSkill
        {
            get { return m_bCanMoveWithSkill; }
            set { m_bCanMoveWithSkill = value; }
        }

        /// <summary>
        /// 发送技能时，是否停掉技能进行移动移动
        /// </summary>
        public Boolean CanDoubleClickWithSkill
        {
            get { return m_bCanDoubleClickWithSkill; }
            set { m_bCanDoubleClickWithSkill = value; }
        }

        /// <summary>
        /// 技能是否可打断式移动
        /// 每个技能关键帧属性
        /// </summary>
        public Boolean CanInterruptByRoll
        {
            get { return m_bCanInterruptByRoll; }
            set { m_bCanInterruptByRoll = value; }
        }

        /// <summary>
        /// 是否有摇杆
        /// </summary>

        public EAiType AiType
        {
            get { return m_nAiType; }
            set { m_nAiType = value; }
        }
        public bool CanBeFound
        {
            get
            {
                return m_bCanBeFound;
            }
            set
            {
                m_bCanBeFound = value;
            }
        }

        public Boolean HasBeenAttacked
        {
            get { return m_bHasBeenAttacked; }
            set { m_bHasBeenAttacked = value; }
        }

        /// <summary>
        /// OnSkillStart resets the underlying field to false whenever an exclusive skill begins.
        /// </summary>
        public Boolean HasJoyStick
        {
            get { return m_nHasJoyStick; }
            set { m_nHasJoyStick = value; }
        }
        public CBeAttackPointPoll AttackPointPoll
        {
            get { return m_oAttackPointPoll; }
        }
        public CNpcAiCtrl NpcAiCtrl
        {
            get { return m_pNpcAiCtrl; }
        }

        public CAutoAttackAiCtrl AutoAttackAiCtrl
        {
            get { return m_pAutoAttackAiCtrl; }
        }

        public CBulletAiCtrl BulletAiCtrl
        {
            get { return m_pBulletAiCtrl; }
        }

        public CAutoPlayAiCtrl AutoPlayAiCtrl
        {
            get { return m_pAutoPlayAiCtrl; }
        }

        public CSkillChargeAiCtrl SkillChargeAiCtrl
        {
            get { return m_pSkillChargeAiCtrl; }
        }

        public CArenaAutoAiCtrl ArenaAutoAiCtrl
        {
            get { return m_pArenaAutoAiCtrl; }
        }

        public CPointWalkAiCtrl PointWalkAiCtrl
        {
            get { return m_pPointWalkAiCtrl; }
        }

        /// <summary>
        /// StartMeiHuo and StopMeiHuo always set this flag and the caster field together, so the
        /// caster is non-null exactly while the flag is true, unless the properties are written
        /// separately.
        /// </summary>
        public bool m_bIsMeiHuo = false;
        public CUnit m_oMeiHuoCaster = null;
        public CUnit MeiHuoCaster
        {
            get
            {
                return m_oMeiHuoCaster;
            }
            set
            {
                m_oMeiHuoCaster = value;
            }
        }
        public bool IsMeiHuo
        {
            get
            {
                return m_bIsMeiHuo;
            }
            set
            {
                m_bIsMeiHuo = value;
            }
        }


        public int LastBufferAttackTick
        {
            set
            {
                m_nLastBufferAttackTick = value;
            }

            get
            {
                return m_nLastBufferAttackTick;
            }
        }



        // 下一个想要Change的hero
        public UInt32 m_dwNextChangeHero = 0;
        /// <summary>
        /// Passed to Account.ChangeHero along with m_dwNextChangeHero when OnCanChangeChange
        /// finally performs the queued change.
        /// </summary>
        public Boolean m_bNextChangeIsSystem = false;

        /// <summary>
        /// The angle that MakeMoveDir posts with a direction-move event. StartFreeCharge resets it
        /// to -1000 at the start of every free charge.
        /// </summary>
        public float m_fLastChargeDir = -100.0f;
        /// <summary>
        /// StartFreeCharge sets this to 0 together with the charge direction.
        /// </summary>
        public int m_nLastChargeTick = Environment.TickCount;
        // 是否停止所有动作命令
        public bool m_bIsStopAnything = false;

        /// <summary>
        /// ChangeFollowPoint does nothing and returns false unless this flag is true.
        /// </summary>
        public bool m_bIsFollowing = false;
        /// <summary>
        /// The two follow modes exclude each other: StartFollow sets user mode and clears point
        /// mode, and StartFollowPoint does the opposite. Both share m_pFollowUnitTimer.
        /// </summary>
        public bool m_bIsInFollowUser = false;
        public bool m_bIsInFollowPoint = false;
        public CGeometry2D.CPoint m_oFollowPoint = new CGeometry2D.CPoint();
        /// <summary>
        /// A single timer serves both follow modes. UnInit kills it only when one of the follow
        /// flags is set, and StopFollow kills it and clears both flags.
        /// </summary>
        public CFollowUnitTimer m_pFollowUnitTimer = new CFollowUnitTimer();

        //规避后摇的时间更新
        public bool m_bIsOnCanMoveRunning = false;
        /// <summary>
        /// Guarded by m_bIsOnCanMoveRunning, so StartCanMoveTimer schedules this timer at most once
        /// until StopCanMoveTimer runs.
        /// </summary>
        public COnUnitCanMoveTimer m_pOnUnitCanMoveTimer = new COnUnitCanMoveTimer();

        /// <summary>
        /// Counts TryPlayIdle calls made while the unit is not standing, and goes back to 0 as soon
        /// as it stands. Once it passes 200, TryPlayIdle stops trying to force the idle pose.
        /// </summary>
        public int m_nStandCount = 0;

        //技能后摇处理
        public int m_nAfterSkillNappTime = 0;
        /// <summary>
        /// Makes the pause after a skill one-shot: AddNappAfterSkill arms it, and
        /// GetNappTimeAfterSkill returns the time once and then disarms it, so a second read gives
        /// 0.
        /// </summary>
        public bool m_bHasNappAfterSkill = false;
        /// <summary>
        /// Init sets this to the largest padded AI distance among the regular skill and the learned
        /// skills, and never lower than 8. RotateBeforeCastSkill will not turn toward a target
        /// farther away than this value plus 0.5.
        /// </summary>
        public float m_fMaxSkillRange = 0.0f;


        //技能进程使用，用于自动战斗发送正在运行的技能
        public CastSkillProcess m_pSkillProcess = null;
        /// <summary>
        /// OnSkillEnd sets this back to null once a skill chain ends with no next state.
        /// </summary>
        public CastSkillProcess SkillProcess
        {
            get { return m_pSkillProcess; }
            set { m_pSkillProcess = value; }
        }

        //是否需要遥杆长按施放技能
        public Boolean m_bIsLongPressSkill = false;

        /// <summary>
        /// OnSkillButtonPress sets it on a release that comes 500 ms or more after the press, and
        /// OnSkillEnd clears it at the end of the chain. While it is true and no joystick is in
        /// use, BeforeRealCastSkill and RotateBeforeRealCastSkillTimer skip the final rotation.
        /// </summary>
        public Boolean IsLongPressSkill
        {
            get { return m_bIsLongPressSkill; }
            set { m_bIsLongPressSkill = value; }
        }

        // 暂时用来记录自动战斗时动态阻塞更新后需要多走几步的方案 在线游戏需求
        public int m_nBlockByDynCount = 0;

        // 被动态阻挡时的时刻
        public int m_nBlockByDynamicTick = Environment.TickCount - 100000;

        // 检查事件处理器的定时器
        public CCheckHandlerTimer m_pCheckHandlerTimer = null;

        // 播放后摇动作时总是发送adjust协议矫正位置导致显示不正常 CUnitAiMgr增加m_bCanRotateInSkill开关 在技能后摇的时候打开
        // 一个unit有多个技能同时执行时，可能会有多个技能同时打开/关闭这个开关 目前能保证的是在关键帧使用时，同一时间只有一个技能在生效
        // 只有这个技能生效时才能选取攻击目标(由其他技能改变攻击目标等等)，这个开关名字改为m_bIsCastingTag哈哈
        public bool m_bCanRotateInSkill = false;
        /// <summary>
        /// OnSkillStart copies the skill's AlwaysAim value into this field. AlwaysAim() reports
        /// true only while a skill is casting and this is set.
        /// </summary>
        public bool CanRotateInSkill
        {
            get { return m_bCanRotateInSkill; }
            set { m_bCanRotateInSkill = value; }
        }

        // 竞技场挂机是否有自动战斗
        public bool m_bIsArenaAI = false;
        /// <summary>
        /// Set to true by OnSkillStart for exclusive skills and back to false by OnSkillEnd when
        /// the chain finishes; Init also resets it. In online scenes IsCasting returns this tag
        /// instead of checking the LearnedSkill component.
        /// </summary>
        public bool m_bIsCastingTag = false;
        public bool IsCastingTag
        {
            get { return m_bIsCastingTag; }
            set { m_bIsCastingTag = value; }
        }

        /// <summary>
        /// 构建CUnitAiMgr，一个Unit创建的时候每次创建一个
        /// </summary>
        /// <param name="unit"></param>
        public CUnitAiMgr(CUnit unit)
        {
            // Only the unit is stored here. Every controller stays null until LoadAi, Init or one
            // of the Start methods builds one, so calls that dispatch on the AI type need one of
            // those to run first.
            m_pUnit = unit;
        }

        /// <summary>
        /// 开始跑Ai
        /// </summary>
        public void LoadAi(EUnitType eut, ENpcType ent, EMapType emt)
        {
            // These resets happen before the scene check, so even a call that returns early clears
            // the stop and uninit state left by an earlier StopAnything or UnInit.
            m_bIsArenaAI = false;

            m_bIsUnInit = false;
            m_bIsStopAnything = false;

            //------------出生的时候加载AI--------------//
            if (Core.Scene == null)
            {
                return;
            }

            // The NPC branch applies only outside online scenes. An NPC in an online scene matches
            // none of the branches below, so no controller is built for it here.
            if (EUnitType.EUT_NPC == eut && Core.Scene.IsOnlineScene == false)
            {
                //匹配模式下也使用战斗AI
                if (ENpcType.ENT_BULLET == ent)
                {
                    // Bullet NPCs get bullet AI; every other NPC type gets the general NPC AI.
                    Init(EAiType.EAT_BULLET, emt);
                }
                else
                {
                    Init(EAiType.EAT_NPC, emt);
                }
            }
            else if (EUnitType.EUT_HERO == eut &&
                     emt != EMapType.EMT_OFFLINE_ARENA &&
                     emt != EMapType.EMT_ZHENGBA &&
                     emt != EMapType.EMT_TAOHUA)
            {
                // A hero outside OFFLINE_ARENA, ZHENGBA and TAOHUA takes the auto-play branch in
                // three cases: the account's AI state for this map is anything but NOAI, the map
                // is ENCHOU and the hero is not locally controlled, or the map is HUNDREDS_TOWERS.
                if (EAutoPlayState.EAPS_NOAI != Core.GetAiState(emt) ||
                    (emt == EMapType.EMT_ENCHOU && IsCurHero() == false) ||
                    emt == EMapType.EMT_HUNDREDS_TOWERS)
                {
                    // A hero that is not locally controlled in an online scene lands here. Init
                    // turns any request for such a unit into EAT_AUTOATTACK with bOnlyGeneral
                    // false, so each call in this block ends up building the auto-attack
                    // controller.
                    if (Core.Scene.IsOnlineScene == true && IsCurHero() == false)
                    {
                        if (Core.Scene.MapCfg.MapType == EMapType.EMT_CHAMPION ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_ELITE_MATCH ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_PK2V2 ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_NEW_PK2V2 ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_ONLINE_ARENA ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_SUMMON_BOSS ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_CAMP_WAR ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_GUILD_CAMP ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_BATTLE_FIELD ||
                            Core.Scene.MapCfg.MapType == EMapType.EMT_GUILD_WAR
                            )
                        {
                            if (Core.GetAiState(emt) == EAutoPlayState.EAPS_NOSKILL)
                            {
                                // 只释放普通攻击
                                Init(EAiType.EAT_AUTOPLAY, emt, true);
                            }
                            else if (Core.GetAiState(emt) == EAutoPlayState.EAPS_WITHSKILL)
                            {
                                // 释放所有技能
                                Init(EAiType.EAT_AUTOPLAY, emt, false);
                            }
                            else
                            {
                                // 只跑
                                Init(EAiType.EAT_AUTOATTACK, emt);
                            }
                        }
                        else
                        {
                            Init(EAiType.EAT_AUTOATTACK, emt);
                        }
                    }
                    else
                    {
                        // ENCHOU and HUNDREDS_TOWERS never get the normal-attack-only mode; even
                        // with the NOSKILL state they fall through to full-skill auto play.
                        if (Core.GetAiState(emt) == EAutoPlayState.EAPS_NOSKILL &&
                            emt != EMapType.EMT_ENCHOU &&
                            emt != EMapType.EMT_HUNDREDS_TOWERS)
                        {
                            Init(EAiType.EAT_AUTOPLAY, emt, true);
                        }
                        else
                        {
                            if (IsCurHero() == false)
                            {
                                // Marks heroes that are not locally controlled as arena AI.
                                // StopSkillCharge reads this flag to return such a unit to
                                // EAT_ARENAAUTO after a skill charge.
                                m_bIsArenaAI = true;
                            }
                            Init(EAiType.EAT_AUTOPLAY, emt); 
                        }
                    }
                }
                else
                {
                    // The NOAI state on an ordinary map means manual control, which uses the
                    // auto-attack controller.
                    Init(EAiType.EAT_AUTOATTACK, emt);
                }
            }
            else if (EUnitType.EUT_HERO == eut &&
                     (emt == EMapType.EMT_OFFLINE_ARENA ||
                      emt == EMapType.EMT_ZHENGBA ||
                      emt == EMapType.EMT_TAOHUA))
            {
                // In TAOHUA the local hero follows the account's auto-play state. Every other hero
                // in these three maps, including the local hero in OFFLINE_ARENA and ZHENGBA, gets
                // arena auto AI.
                if (emt == EMapType.EMT_TAOHUA && IsCurHero())
                {
                    if (EAutoPlayState.EAPS_NOAI != Core.GetAiState(emt))
                    {
                        if (Core.GetAiState(emt) == EAutoPlayState.EAPS_NOSKILL)
                        {
                            // 只释放普通攻击
                            Init(EAiType.EAT_AUTOPLAY, emt, true);
                        }
                        else
                        {
                            Init(EAiType.EAT_AUTOPLAY, emt);
                        }
                    }
                    else
                    {
                        Init(EAiType.EAT_AUTOATTACK, emt);
                    }
                }
                else
                {
                    m_bIsArenaAI = true;
                    Init(EAiType.EAT_ARENAAUTO, emt);
                }
            }
            //------------出生的时候加载AI--------------//
            CanAttack = true;
            // Reached on every path that gets past the null-scene check, including units for which
            // no controller was built, so attacking and one small jump are allowed again after
            // each load.
            CanSmallJump = true;
        }

        public void PlayTextOnScreen(String str, bool isBlue = false)
        {
            // Only posts the text as an AiTextMessage; the dispatcher's handlers decide how it is
            // shown.
            AiTextMessage aiTextMessage = new AiTextMessage(str, isBlue);
            Core.MessageDispatcher.PostMessage(aiTextMessage);
        }

        /// <summary>
        /// 卸载所有Ai
        /// </summary>
        public void UnLoadAllAi()
        {
            // Tears down only the controller that matches the current type, and the others are
            // left alone. For NPC type the script AI is removed, not NpcAiCtrl. Only the bullet
            // controller is set to null, so the others can be reused by the Start and Stop
            // methods, which check for null before creating a new one.
            if (EAiType.EAT_NPC == AiType && m_pNpcAiCtrl != null)
            {
                RemoveAi();
            }

            if (EAiType.EAT_AUTOATTACK == AiType && m_pAutoAttackAiCtrl != null)
            {
                AutoAttackAiCtrl.UnInit();
            }

            if (EAiType.EAT_AUTOPLAY == AiType && m_pAutoPlayAiCtrl != null)
            {
                AutoPlayAiCtrl.UnInit();
            }

            if (EAiType.EAT_SKILLCHARGE == AiType && m_pSkillChargeAiCtrl != null)
            {
                m_pSkillChargeAiCtrl.UnInit();
            }

            if (EAiType.EAT_ARENAAUTO == AiType && m_pArenaAutoAiCtrl != null)
            {
                m_pArenaAutoAiCtrl.UnInit();
            }

            if (EAiType.EAT_BULLET == AiType && m_pBulletAiCtrl != null)
            {
                m_pBulletAiCtrl.UnInit();
                m_pBulletAiCtrl = null;
            }

            if (EAiType.EAT_POINTWALK == AiType && m_pPointWalkAiCtrl != null)
            {
                m_pPointWalkAiCtrl.UnInit();
            }
        }

        public bool CreateAi(string strAiName)
        {
            // Any earlier script AI is stopped and removed first, so a unit holds at most one
            // script AI id.
            RemoveAi();
            uint dwNewAi = Core.AiController.CreateAi(strAiName, m_pUnit);
            // An id of 0 from the controller counts as failure. m_dwAiID then stays 0 after the
            // RemoveAi above, so FireEvent, StartAi, PauseAi and ResumeAi all return false until a
            // later CreateAi succeeds.
            if (dwNewAi == 0)
            {
                return false;
            }

            m_dwAiID = dwNewAi;
            return true;
        }

        public bool FireEvent(string strEventName)
        {
            // With no script AI, events go nowhere and the call reports false.
            if (m_dwAiID == 0)
            {
                return false;
            }

            return Core.AiController.FireEvent(m_dwAiID, strEventName);
        }

        public bool RemoveAi()
        {
            if (0 == m_dwAiID)
            {
                return false;
            }

            // The script is stopped before it is removed from the controller, and the id is
            // cleared last so later calls see that no script AI exists.
            Core.AiController.Stop(m_dwAiID);
            Core.AiController.RemoveAi(m_dwAiID);
            m_dwAiID = 0;

            return true;
        }

        public bool StartAi()
        {
            if (0 == m_dwAiID)
            {
                return false;
            }

            return Core.AiController.Start(m_dwAiID);
        }

        public bool PauseAi()
        {
            if (0 == m_dwAiID)
            {
                return false;
            }

            return Core.AiController.Pause(m_dwAiID);
        }

        public bool ResumeAi()
        {
            if (0 == m_dwAiID)
            {
                return false;
            }

            return Core.AiController.Resume(m_dwAiID);
        }

        /// <summary>
        /// 停止Ai
        /// </summary>
        public bool StopAi()
        {
            if (0 == m_dwAiID)
            {
                return false;
            }

            // The id is cleared after Stop whatever the result, so later Start, Pause, Resume and
            // FireEvent calls through this manager return false until CreateAi runs again.
            bool bResult = Core.AiController.Stop(m_dwAiID);
            m_dwAiID = 0;

            return bResult;
        }

        /// <summary>
        /// 初始化AiMgr，创建所有Ai的Controller和类型控制变量,会记录当前Ai的类型和有效性
        /// </summary>
        /// <param name="nType">要创建的Ai类型</param>
        /// <param name="bOnlyGeneral">是否自动战斗的时候只会普通攻击</param>
        public void Init(EAiType nType, EMapType emt, bool bOnlyGeneral = false)
        {
            // An online unit that is not the locally controlled hero always gets EAT_AUTOATTACK
            // with bOnlyGeneral false, whatever type the caller asked for.
            if (Core.Scene.IsOnlineScene == true && IsCurHero() == false)
            {
                nType = EAiType.EAT_AUTOATTACK;
                bOnlyGeneral = false;
            }
            /// <summary>
            /// 清零当前控制器
            /// </summary>
            m_pNpcAiCtrl = null;
            // The old controller references are dropped here without calling their UnInit, and
            // m_pPointWalkAiCtrl is not in this list.
            m_pAutoAttackAiCtrl = null;
            m_pBulletAiCtrl = null;
            m_pAutoPlayAiCtrl = null;
            m_pSkillChargeAiCtrl = null;
            m_pArenaAutoAiCtrl = null;

            /// <summary>
            /// 初始化攻击点容器
            /// </summary>
            m_oAttackPointPoll.Init(m_pUnit);
            // The status counters and the casting tag are reset so that statuses and casts from an
            // earlier load do not carry over into the new controller.
            m_nStunOrSleep = 0;
            m_nIsAfraid = 0;
            m_bIsCastingTag = false;
                    
            // base的时候未读取技能表，所以需要放在这里进行
            m_fMaxSkillRange = 0;
            // The regular skill is measured first. Each skill counts with its padded distance from
            // GetLeastAiDistance; for example, AiDistance 3 with a body radius of 0.5 counts as
            // 3.5.
            Skill pTmpSkill = m_pUnit.GetRealSkill((ushort)m_pUnit.RoleItem.RegularSkill);
            if (pTmpSkill != null)
            {
                if (GetLeastAiDistance(pTmpSkill.AiDistance) > m_fMaxSkillRange)
                {
                    m_fMaxSkillRange = GetLeastAiDistance(pTmpSkill.AiDistance);
                }
            }

            // Learned skill ids that GetRealSkill cannot resolve are skipped without affecting the
            // maximum.
            for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; i++)
            {
                int tmpSkillID = m_pUnit.RoleItem.Skill[i];
                pTmpSkill = m_pUnit.GetRealSkill((ushort)tmpSkillID);
                if (pTmpSkill != null)
                {
                    if (GetLeastAiDistance(pTmpSkill.AiDistance) > m_fMaxSkillRange)
                    {
                        m_fMaxSkillRange = GetLeastAiDistance(pTmpSkill.AiDistance);
                    }
                }
            }

            // Sets a floor of 8. If the best padded distance is 3.5, the range used for rotation
            // checks becomes 8.
            if (m_fMaxSkillRange < 8.0f)
            {
                m_fMaxSkillRange = 8;
            }
            
            /// <summary>
            /// 加载对应的Ai
            /// </summary>
            m_nAiType = nType;
            // The type is recorded even when it has no case below, such as EAT_POINTWALK. Init
            // then leaves all of its cleared controllers null.
            switch (nType)
            {
                case EAiType.EAT_AUTOATTACK:
                    {
                        // 正常状态, 进入常规战斗
                        Core.SetAiState(emt, EAutoPlayState.EAPS_NOAI, m_pUnit);

                        m_pAutoAttackAiCtrl = new CAutoAttackAiCtrl(m_pUnit);
                        m_pAutoAttackAiCtrl.Init();
                        break;
                    }
                case EAiType.EAT_AUTOPLAY:
                    {
                        // Auto play records NOSKILL when limited to normal attacks and WITHSKILL
                        // otherwise. LoadAi and StopSkillCharge read these same states back
                        // through GetAiState.
                        if (bOnlyGeneral)
                        {
                            // 自动战斗只放普通攻击
                            Core.SetAiState(emt, EAutoPlayState.EAPS_NOSKILL, m_pUnit);
                        }
                        else
                        {
                            // 自动战斗放所有技能
                            Core.SetAiState(emt, EAutoPlayState.EAPS_WITHSKILL, m_pUnit);
                        }

                        m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, bOnlyGeneral);
                        m_pAutoPlayAiCtrl.Init();
                        break;
                    }
                case EAiType.EAT_BULLET:
                    {
                        m_pBulletAiCtrl = new CBulletAiCtrl(m_pUnit);
                        m_pBulletAiCtrl.Init();
                        break;
                    }
                case EAiType.EAT_NPC:
                    {
                        m_pNpcAiCtrl = new CNpcAiCtrl(m_pUnit);
                        m_pNpcAiCtrl.Init();
                        break;
                    }
                case EAiType.EAT_SKILLCHARGE:
                    {
                        this.m_pSkillChargeAiCtrl = new CSkillChargeAiCtrl(m_pUnit);
                        // A charge started through Init always uses the speed type; free charges
                        // go through StartFreeCharge instead.
                        m_pSkillChargeAiCtrl.Init(ESkillChargeType.ESCT_SPEED);
                        break;
                    }

                case EAiType.EAT_ARENAAUTO:
                    {
                        m_pArenaAutoAiCtrl = new CArenaAutoAiCtrl(m_pUnit);
                        // Init passes true here, while StopSkillCharge passes false when it brings
                        // back arena AI after a charge.
                        m_pArenaAutoAiCtrl.Init(true);
                        break;
                    }
            }
        }

        /// <summary>
        /// 控制器反初始化，控制器销毁的时候调用一次
        /// </summary>
        public void UnInit()
        {
            // Unlike UnLoadAllAi, this tears down all six controllers whatever the current type
            // and sets each field to null, so nothing is reused afterwards. The point-walk
            // controller and the script AI are left alone.
            if (m_pNpcAiCtrl != null)
            {
                m_pNpcAiCtrl.UnInit();
                m_pNpcAiCtrl = null;
            }

            if (m_pAutoAttackAiCtrl != null)
            {
                m_pAutoAttackAiCtrl.UnInit();
                m_pAutoAttackAiCtrl = null;
            }

            if (m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.UnInit();
                m_pAutoPlayAiCtrl = null;
            }

            if (m_pBulletAiCtrl != null)
            {
                m_pBulletAiCtrl.UnInit();
                m_pBulletAiCtrl = null;
            }

            if (m_pSkillChargeAiCtrl != null)
            {
                m_pSkillChargeAiCtrl.UnInit();
                m_pSkillChargeAiCtrl = null;
            }

            if (m_pArenaAutoAiCtrl != null)
            {
                m_pArenaAutoAiCtrl.UnInit();
                m_pArenaAutoAiCtrl = null;
            }
            // Set after the teardown. The message handlers, GetAiTarget and OnCanChangeChange
            // check this flag because the controllers they would call are now null.
            m_bIsUnInit = true;
            // The follow flags themselves stay set. A later StopFollow would see them and kill the
            // timer a second time.
            if (m_bIsInFollowPoint || m_bIsInFollowUser)
            {
                Core.TimerMgr.KillTimer(m_pFollowUnitTimer);
            }
        }
        public void OnWin()
        {
            // Has no effect, and the result is dropped, when no script AI is attached.
            FireEvent("OnWin");
        }

        public int GetRand()
        {
            // Returns an integer from 100 to 499, because the upper bound of Random.Next is
            // exclusive, using the arena controller's own generator. Any other AI type gets 0.
            if (m_nAiType == EAiType.EAT_ARENAAUTO && m_pArenaAutoAiCtrl != null)
            {
                return m_pArenaAutoAiCtrl.rd.Next(100, 500);
            }
            return 0;
        }

        /// <summary>
        /// 放一个技能，GameLogic每一帧调用
        /// </summary>
        /// <param name="dwSkillID">想放的技能ID</param>
        /// <param name="dwTargetUnitID">想给谁放</param>
        /// <returns>放成功与否</returns>
        public bool CastSkill(UInt32 dwSkillID = 0, UInt32 dwTargetUnitID = 0)
        {
            // These gates come before the type dispatch: attacking must be allowed, the unit's
            // Unity side must be ready, and StopAnything must not have run.
            if (!CanAttack)
            {
                return false;
            }

            if (!m_pUnit.UnityHasInit)
            {
                return false;
            }

            if (m_bIsStopAnything)
            {
                return false;
            }

            switch (m_nAiType)
            {
                case EAiType.EAT_AUTOATTACK:
                    {
                        // Auto-attack is player-driven, so the per-frame call reports success
                        // without casting anything.
                        return true;
                    }
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                case EAiType.EAT_BULLET:
                    {
                        // Bullets cast nothing here; the result is whether the bullet has reached
                        // its target.
                        return m_pBulletAiCtrl.ReachTarget();
                    }
                case EAiType.EAT_NPC:
                    {
                        // While PathMgr's stop-all-NPC flag is set, NPC and arena-auto units
                        // report success without casting, so callers treat the frame as handled.
                        if (Core.PathMgr.IsStopAllNpc)
                        {
                            return true;
                        }
                        return m_pNpcAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                    }
                case EAiType.EAT_SKILLCHARGE:
                    return this.m_pSkillChargeAiCtrl.CastSkill();
                case EAiType.EAT_ARENAAUTO:
                    {
                        if (Core.PathMgr.IsStopAllNpc)
                        {
                            return true;
                        }
                        return this.m_pArenaAutoAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                    }
            }

            // Any type without a case, such as EAT_POINTWALK, cannot cast.
            return false;
        }

        /// <summary>
        /// 停止一切AI操作
        /// </summary>
        public void StopAnything()
        {
            //如果是子弹单位的话，发一个离开消息
            if (m_pUnit.UnitType == EUnitType.EUT_NPC
                 && m_pUnit.NpcType == ENpcType.ENT_BULLET)
            {
                // Bullet NPCs post a leave event with -1 before they stop, so the bullet is
                // removed instead of being left frozen.
                CUnitLeaveEvent leaveEvent = new CUnitLeaveEvent(m_pUnit, -1);
                Core.EventHandler.PostEvent(leaveEvent);
            }

            // The flag is set before the teardown. CastSkill, StartMove, the Select methods and
            // GetHuntRange all check it, so nothing restarts the unit even if a callback fires
            // during the steps that follow.
            m_bIsStopAnything = true;
            this.StopSkillImmediately();
            Core.PathMgr.StopMove(m_pUnit, true);
            this.UnInit();
        }

        /// <summary>
        /// 获得这个Unit锁定的目标
        /// </summary>
        /// <returns>锁定的目标ID</returns>
        public UInt32 GetAiTarget()
        {
            // After UnInit every controller is null, so no target is reported.
            if (IsUnInit)
            {
                return 0;
            }

            UInt32 dwTargetUnitID = 0;
            switch (m_nAiType)
            {
                case EAiType.EAT_AUTOATTACK:
                    dwTargetUnitID = this.m_pAutoAttackAiCtrl.TargetUnitID;
                    break;
                case EAiType.EAT_AUTOPLAY:
                    dwTargetUnitID = this.m_pAutoPlayAiCtrl.TargetUnitID;
                    break;
                case EAiType.EAT_BULLET:
                    dwTargetUnitID = this.m_pBulletAiCtrl.TargetUnitID;
                    break;
                case EAiType.EAT_NPC:
                    dwTargetUnitID = this.m_pNpcAiCtrl.TargetUnitID;
                    break;
                case EAiType.EAT_SKILLCHARGE:
                    dwTargetUnitID = this.m_pSkillChargeAiCtrl.TargetUnitID;
                    break;
                case EAiType.EAT_ARENAAUTO:
                    dwTargetUnitID = this.m_pArenaAutoAiCtrl.TargetUnitID;
                    break;
            }

            //如果小朋友摇杆放了，没选中目标，就找方向上最近的
            if (dwTargetUnitID == 0)
            {
                // Fallback when the controller has no target: without the joystick the nearest
                // enemy is chosen, and with the joystick the nearest one in the stick direction
                // within 10 units.
                if (!IsJoyStickNow)
                {
                    dwTargetUnitID = SelectClosestBattleNpc();
                }
                else
                {
                    dwTargetUnitID = SelectClosestDirBattleNpcInRange(10f);
                }
            }

            return dwTargetUnitID;
        }

        /// <summary>
        /// 注册移动攻击
        /// </summary>
        /// <param name="pts">移动攻击目标点</param>
        public void RegisteStartMovePoint(CGeometry2D.CPoint pts)
        {
            // Buffers a move-attack start point for the player controllers. It clears any buffered
            // next skill and charge point and stamps the buffer time, so only this newest input is
            // acted on.
            if (this.m_nAiType == EAiType.EAT_AUTOATTACK)
            {
                this.AutoAttackAiCtrl.HasStartMovePoint = true;
                this.AutoAttackAiCtrl.StartMovePoint = pts;
                this.AutoAttackAiCtrl.NextSkill = 0;
                this.AutoAttackAiCtrl.HasChargePoint = false;
                this.AutoAttackAiCtrl.LastBufferTick = Environment.TickCount;
            }
            else if (this.m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                this.AutoPlayAiCtrl.HasStartMovePoint = true;
                this.AutoPlayAiCtrl.StartMovePoint = pts;
                this.AutoPlayAiCtrl.NextSkill = 0;
                this.AutoPlayAiCtrl.HasChargePoint = false;
                this.AutoPlayAiCtrl.LastBufferTick = Environment.TickCount;
            }
        }

        // 服务器停止该单位技能使用时，移除对应的所有B状态
        public void CancelAllBufferAction()
        {
            // Clears all three kinds of buffered input (charge point, next skill and start move
            // point) for the active player controller.
            if (m_nAiType == EAiType.EAT_AUTOATTACK && AutoAttackAiCtrl != null)
            {
                AutoAttackAiCtrl.HasChargePoint = false;
                AutoAttackAiCtrl.NextSkill = 0;
                AutoAttackAiCtrl.HasStartMovePoint = false;
            }
            else if (m_nAiType == EAiType.EAT_AUTOPLAY && AutoPlayAiCtrl != null)
            {
                AutoPlayAiCtrl.HasChargePoint = false;
                AutoPlayAiCtrl.NextSkill = 0;
                AutoPlayAiCtrl.HasStartMovePoint = false;
            }
        }

        /// <summary>
        /// 注册蓄力攻击
        /// </summary>
        /// <param name="pts">蓄力方向点</param>
        public void RegisteChargePoint(CGeometry2D.CPoint pts)
        {
            // A charge point and a start move point exclude each other: registering one clears the
            // other and any buffered next skill.
            if (this.m_nAiType == EAiType.EAT_AUTOATTACK && AutoAttackAiCtrl != null)
            {
                this.AutoAttackAiCtrl.HasChargePoint = true;
                this.AutoAttackAiCtrl.ChargePoint = pts;
                this.AutoAttackAiCtrl.NextSkill = 0;
                this.AutoAttackAiCtrl.HasStartMovePoint = false;
                this.AutoAttackAiCtrl.LastBufferTick = Environment.TickCount;
            }
            else if (this.m_nAiType == EAiType.EAT_AUTOPLAY && AutoPlayAiCtrl != null)
            {
                this.AutoPlayAiCtrl.HasChargePoint = true;
                this.AutoPlayAiCtrl.ChargePoint = pts;
                this.AutoPlayAiCtrl.NextSkill = 0;
                this.AutoPlayAiCtrl.HasStartMovePoint = false;
                this.AutoPlayAiCtrl.LastBufferTick = Environment.TickCount;
            }
        }

        /// <summary>
        /// 跑一个技能之前判断这个unit是不是可以跑技能
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public bool CanCastSkill(ushort skillID)
        {
            // Bullets can always cast. Auto-attack and NPC controllers decide without looking at
            // the skill id, while the other controllers are given the id.
            switch (this.m_nAiType)
            {
                case EAiType.EAT_AUTOATTACK:
                    {
                        return m_pAutoAttackAiCtrl.CanCastSkill();
                    }
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl.CanCastSkill(skillID);
                case EAiType.EAT_BULLET:
                    {
                        return true;
                    }
                case EAiType.EAT_NPC:
                    {
                        return ((CNpcAiCtrl)m_pNpcAiCtrl).CanCastSkill();
                    }
                case EAiType.EAT_SKILLCHARGE:
                    return ((CSkillChargeAiCtrl)m_pSkillChargeAiCtrl).CanCastSkill(skillID);
                case EAiType.EAT_ARENAAUTO:
                    return ((CArenaAutoAiCtrl)m_pArenaAutoAiCtrl).CanCastSkill(skillID);
            }

            return false;
        }

        /// <summary>
        /// 能否不停技能移动
        /// </summary>
        /// <returns></returns>
        public bool CanMoveWithoutSkill()
        {
            // Moving without stopping a skill is refused while the LearnedSkill component holds an
            // exclusive skill. A unit with no such component is allowed to move.
            LearnedSkill pSkillCom = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (pSkillCom != null)
            {
                if (pSkillCom.ExclusiveSkill != null)
                {
                    return false;
                }
            }

            return true;
        }

        public bool ChangeUnitSpeed()
        {
            // Only NPC AI supports speed changes; other types return false and change nothing.
            if (m_nAiType == EAiType.EAT_NPC)
            {
                NpcAiCtrl.ChangeUnitSpeed();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否本Npc太靠近其他Npc
        /// </summary>
        /// <returns></returns>
        public bool HasNpcTooClose()
        {
            // Has a side effect: when it finds a crowded neighbour, it restarts the move toward
            // m_oMoveDest and returns whether that move started.
            if (Core.Scene == null)
            {
                return false;
            }

            CGeometry3D.CPoint3 oPos = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate);

            foreach (CUnit one in Core.Scene.GetAllUnits())
            {
                // Only non-hero units of the same unit type that are friendly and are not this
                // unit count. Heroes are never treated as crowding.
                if (one.UnitType != EUnitType.EUT_HERO
                    && one.UnitType == m_pUnit.UnitType
                    && one.UnitID != m_pUnit.UnitID
                    && one.GetRelation(m_pUnit) == EBattleRelation.BATTLE_RELATION_AMICABLE)
                {
                    CGeometry3D.CPoint3 otherPos = CGeometry3D.FloatV3ToPoint3(one.Position.Coordinate);
                    // Checks centre-to-centre 3D distance under 1.0. Only the first close
                    // neighbour found matters, because the method returns from inside the loop.
                    if (CGeometry3D.Distance(oPos, otherPos) < 1.0f)
                    {
                        if (!StartMove((float)m_oMoveDest.x, (float)m_oMoveDest.y, GetAiTarget()))
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        //释放上次占用的攻击点
        public bool ReleaseLastAttackPoint()
        {
            // A negative index means no slot is held. m_oLastAtkUnit is assigned whenever the
            // index becomes 0 or more, so the pool lookup has a unit to go through.
            if (m_nLastFreePoint >= 0)
            {
                m_oLastAtkUnit.UnitAiMgr.AttackPointPoll.ReleasePoint(m_nLastFreePoint);
                m_nLastFreePoint = -1;
            }

            return true;
        }

        /// <summary>
        /// 运行到目的点
        /// </summary>
        /// <returns></returns>
        public bool IsCloseToDest()
        {
            // The counter goes up on every call, before any distance test. Calls 1 and 2 test the
            // distance, call 3 resets the counter, frees the attack point and returns false, and
            // the cycle starts again.
            m_nCastInSamePointTimes++;
            if (m_nCastInSamePointTimes >= 3)
            {
                m_nCastInSamePointTimes = 0;
                ReleaseLastAttackPoint();
                return false;
            }
            if (m_oMoveDest == null || m_pUnit.Position == null)
            {
                return false;
            }

            CGeometry2D.CPoint oPos = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // Arrival means being within 0.5 of m_oMoveDest on the ground plane.
            return (CGeometry2D.Distance(oPos, m_oMoveDest) < 0.5);
        }

        //检查这个坐标距离目标单位是否可以释放
        public bool CheckCastSkillDistance(int skillID, uint targetUnitID)
        {
            // Bullet and skill-charge units ignore the arguments and use their controller's own
            // skill and target.
            if (m_nAiType == EAiType.EAT_BULLET)
            {
                skillID = BulletAiCtrl.SkillID;
                targetUnitID = BulletAiCtrl.TargetUnitID;
            }
            else if (m_nAiType == EAiType.EAT_SKILLCHARGE)
            {
                skillID = SkillChargeAiCtrl.SkillID;
                targetUnitID = SkillChargeAiCtrl.TargetUnitID;
            }

            Skill skill = m_pUnit.GetRealSkill((ushort)skillID);
            if (skill == null)
            {
                return false;
            }

            if (Core.Scene == null)
            {
                return false;
            }

            // A negative AI distance means the skill has no range limit, so any position is
            // accepted.
            if (skill.AiDistance < 0)
            {
                return true;
            }

            float distance = GetLeastAiDistance(skill.AiDistance);

            //攻击对象
            CUnit target = Core.Scene.GetUnit(targetUnitID);
            if (target == null)
            {
                return false;
            }

            CGeometry3D.CPoint3 posSelf = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 posTarget = CGeometry3D.FloatV3ToPoint3(target.Position.Coordinate);
            BoundingBox pSelfBoundBox = m_pUnit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            BoundingBox pTargetBoundBox = target.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            // Range is measured to the target's edge: the 3D centre distance minus the target's
            // radius. For example, centres 4.0 apart with a target radius of 0.8 give 3.2, which
            // is out of range for a skill with AiDistance 2.5 padded to 3.0.
            float offOut = CGeometry3D.Distance(posSelf, posTarget) - pTargetBoundBox.Radius;

            Boolean ret = (offOut <= distance);

            // An NPC that is in range but crowded by a friendly NPC, and not yet at its
            // destination, reports out of range so that it keeps moving. HasNpcTooClose may
            // already have restarted that move.
            if (m_nAiType == EAiType.EAT_NPC)
            {
                if (ret && this.HasNpcTooClose() && !this.IsCloseToDest())
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 检查与目标Unit的距离
        /// </summary>
        /// <param name="targetUnitID">目标Unit</param>
        /// <returns>小于最近的技能距离的时候</returns>
        public bool CheckDistance(uint targetUnitID)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            // Bullets measure against their real target, not against the argument.
            if (m_nAiType == EAiType.EAT_BULLET)
            {
                targetUnitID = BulletAiCtrl.GetRealTarget();
            }

            CUnit target = Core.Scene.GetUnit(targetUnitID);
            if (target == null)
            {
                return false;
            }

            CGeometry3D.CPoint3 posSelf = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 posTarget = CGeometry3D.FloatV3ToPoint3(target.Position.Coordinate);
            float fDist = CGeometry3D.Distance(posSelf, posTarget);

            // A charge counts as arrived below 0.5 plus its own radius, plus the target's radius
            // when CloseBound is set, plus 0.1. For example, radii of 0.5 and 1.0 with CloseBound
            // give a limit of 2.0, so the charge stops once closer than 2.1.
            if (m_nAiType == EAiType.EAT_SKILLCHARGE && SkillChargeAiCtrl != null)
            {
                BoundingBox bodySelf = m_pUnit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                float fLimit = 0.5f + bodySelf.Radius;
                if (SkillChargeAiCtrl.CloseBound)
                {
                    BoundingBox bodyTarget = target.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                    fLimit += bodyTarget.Radius;
                }
                return (fDist < fLimit + 0.1f);
            }
            else if (m_nAiType == EAiType.EAT_BULLET && m_pBulletAiCtrl != null)
            {
                // Bullets fired in a point direction never report being close to a target.
                if (BulletAiCtrl.ActionType == EBulletActionType.EBAT_POINTDIR)
                {
                    return false;
                }

                // The bullet's threshold is the larger of 1.0 and its skill's padded AI distance.
                float fLimit = 1.0f;

                Skill pSkill = m_pUnit.GetRealSkill(m_pBulletAiCtrl.SkillID);
                if (pSkill != null)
                {
                    float fDistance = GetLeastAiDistance(pSkill.AiDistance);
                    if (fDistance > fLimit)
                    {
                        fLimit = fDistance;
                    }
                }

                return (fDist < fLimit);
            }
            // Every other AI type always reports not close.
            return false;
        }

        /// <summary>
        /// 创建方式几个随机点
        /// </summary>
        public void CreateRandMoveDest()
        {
            // Builds two fixed XZ points on each call and picks between them by the
            // pre-incremented index, so successive calls alternate between them.
            List<FloatVector3> fvRand = new List<FloatVector3>();
            FloatVector3 ffTmp = new FloatVector3();
            ffTmp.m_fX = -15;
            ffTmp.m_fZ = -11;
            fvRand.Add(ffTmp);
            ffTmp = new FloatVector3();
            ffTmp.m_fX = -3.6f;
            ffTmp.m_fZ = 5.4f;
            fvRand.Add(ffTmp);
            m_oRandMoveDestPos = fvRand[++m_nLastRandIndex % fvRand.Count];
        }

        /// <summary>
        /// 获取技能ID
        /// </summary>
        /// <returns></returns>
        public ushort GetSkillID()
        {
            // Only bullet and skill-charge controllers carry a skill id; every other type gets 0.
            if (m_nAiType == EAiType.EAT_BULLET)
            {
                return BulletAiCtrl.SkillID;
            }

            if (m_nAiType == EAiType.EAT_SKILLCHARGE)
            {
                return SkillChargeAiCtrl.SkillID;
            }

            return 0;
        }

        /// <summary>
        /// 获取目标ID
        /// </summary>
        /// <returns>当前选中的目标</returns>
        public uint GetTargetID()
        {
            return GetAiTarget();
        }

        /// <summary>
        /// 获取检查移动停顿的时间
        /// </summary>
        /// <returns></returns>
        public uint GetCheckMoveNappIntervalTime()
        {
            // Only NPC AI has a configured interval; every other type gets 0.
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.AiCfg.m_dwCheckMoveNappIntervalTime;
            }

            return 0;
        }

        public int GetCurGroupIndex()
        {
            if (Core.Scene == null)
            {
                return -1;
            }

            // Region and group indices exist only under a room scene controller; any other
            // controller, or no scene, gives -1.
            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return -1;
            }

            return ctl.GetCurGroupIndex();
        }

        public int GetCurRegionIndex()
        {
            if (Core.Scene == null)
            {
                return -1;
            }

            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return -1;
            }

            return ctl.GetCurRegionIndex();
        }

        /// <summary>
        /// 获取普通技能ID
        /// </summary>
        /// <returns></returns>
        public int GetGeneralSkillID()
        {
            return m_pUnit.RoleItem.RegularSkill;
        }

        public float GetSkillRange(int skillID)
        {
            // A skill id that cannot be resolved gives a range of 0.
            Skill pSkill = m_pUnit.GetRealSkill((ushort)skillID);
            if (pSkill == null)
            {
                return 0;
            }
            return GetLeastAiDistance(pSkill.AiDistance);
        }

        /// <summary>
        /// 获取普通技能距离
        /// </summary>
        /// <returns></returns>
        public float GetGeneralSkillRange()
        {
            // The regular skill's padded range shortened by 0.7. For example, AiDistance 2 pads to
            // 2.5 and gives 1.8. If the skill cannot be resolved, the result is -0.7.
            return GetSkillRange(m_pUnit.RoleItem.RegularSkill) - 0.7f;
        }
        /// <summary>
        /// 获取随机点 X坐标
        /// </summary>
        /// <returns></returns>
        public float GetHuntRange()
        {
            // Only a non-stopped NPC gets a hunt range, and only while a local hero exists;
            // otherwise the result is 0.
            if (m_bIsStopAnything == true)
            {
                return 0;
            }

            if (m_nAiType == EAiType.EAT_NPC)
            {
                if (Core.Account.CurHero == null)
                {
                    return 0;
                }

                if(NpcAiCtrl == null)
                {
                    return 0;
                }

                if (Core.Account.CurHero == null)
                {
                    return 0;
                }

                if (Core.Account.CurHero.UnitAiMgr == null)
                {
                    return 0;
                }

                // An NPC in the same region as the local hero, or one that has been activated,
                // gets 1000, which works as an unlimited hunt range. Any other NPC uses the
                // configured hunt range.
                if (m_pUnit.RegionIndex == Core.Account.CurHero.UnitAiMgr.GetCurRegionIndex())
                {
                    return 1000;
                }

                if (IsActivate == true)
                {
                    return 1000;
                }

                return NpcAiCtrl.AiCfg.m_fHuntRange;
            }

            return 0;
        }

        public float RandMoveDestX()
        {
            return m_oRandMoveDestPos.m_fX;
        }

        /// <summary>
        /// 获取随机点 Z坐标
        /// </summary>
        /// <returns></returns>
        public float RandMoveDestZ()
        {
            return m_oRandMoveDestPos.m_fZ;
        }

        /// <summary>
        /// 获取目标点X坐标
        /// </summary>
        /// <returns></returns>
        public float GetMoveDestPosX()
        {
            // A charging unit takes its destination from the charge controller. Every other type
            // reads m_oMoveDest, whose y field holds the world Z.
            if (m_nAiType == EAiType.EAT_SKILLCHARGE)
            {
                return SkillChargeAiCtrl.GetMoveDestX();
            }

            return (float)m_oMoveDest.x;
        }

        /// <summary>
        /// 获取目标点Z坐标
        /// </summary>
        /// <returns></returns>
        public float GetMoveDestPosZ()
        {
            if (m_nAiType == EAiType.EAT_SKILLCHARGE)
            {
                return SkillChargeAiCtrl.GetMoveDestZ();
            }

            // The 2D point keeps world Z in its y field; that value is returned here as Z.
            return (float)m_oMoveDest.y;
        }

        /// <summary>
        /// 获取Npc移动后停顿概率
        /// </summary>
        public uint GetMoveNappRate()
        {
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.AiCfg.m_dwMoveNappRate;
            }

            return 0;
        }

        /// <summary>
        /// 获取Npc移动停顿几率
        /// </summary>
        public uint GetMoveNappTime()
        {
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.AiCfg.m_dwMoveNappTime;
            }

            return 0;
        }

        /// <summary>
        /// 获取npc使用技能后停顿的几率
        /// </summary>
        public uint GetSkillNappRate()
        {
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.AiCfg.m_dwSkillNappRate;
            }

            return 0;
        }

        /// <summary>
        /// 使用技能后停顿的 时间
        /// </summary>
        public uint GetSkillNappTime()
        {
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.AiCfg.m_dwSkillNappTime;
            }

            return 0;
        }

        public Int32 GetNextRegionIndex()
        {
            if (Core.Scene == null)
            {
                return -1;
            }

            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return -1;
            }

            // With no current region this returns 1, while a missing scene or controller returns
            // -1.
            RoomMapRegion curRegion = ctl.GetCurRoomMapRegion();
            if (curRegion == null)
            {
                return 1;
            }

            return curRegion.NextRegionID;
        }

        public Int32 GetNextSkill()
        {
            if (m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                return AutoPlayAiCtrl.GetNextSkill();
            }

            if (m_nAiType == EAiType.EAT_ARENAAUTO)
            {
                return ArenaAutoAiCtrl.GetNextSkill();
            }

            return -1;
        }

        public float GetRegionPosX(Int32 nRegionIndex)
        {
            if (Core.Scene == null)
            {
                return 0;
            }

            // When the map logic sets m_bNotGetRegionPos, the unit's own X is returned instead of
            // the region's, so a move toward it goes nowhere.
            if (Core.Scene.MapLogic.m_bNotGetRegionPos)
            {
                return m_pUnit.Position.Coordinate.m_fX;
            }

            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return 0;
            }

            RoomMapRegion region = ctl.GetRoomMapRegion(nRegionIndex);
            if (region == null)
            {
                return 0;
            }

            return region.X;
        }

        public float GetRegionPosY(Int32 nRegionIndex)
        {
            if (Core.Scene == null)
            {
                return 0;
            }

            if (Core.Scene.MapLogic.m_bNotGetRegionPos)
            {
                return m_pUnit.Position.Coordinate.m_fZ;
            }

            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return 0;
            }

            RoomMapRegion region = ctl.GetRoomMapRegion(nRegionIndex);
            if (region == null)
            {
                return 0;
            }

            return region.Y;
        }

        public float GetUnitDistance(uint targetID)
        {
            if (Core.Scene == null ||
                targetID == 0)
            {
                // 999999 stands for an unknown or missing target, so callers that compare the
                // result against a range find it out of reach.
                return 999999;
            }

            CUnit target = Core.Scene.GetUnit(targetID);
            if (target == null)
            {
                return 999999;
            }

            return (float)CGeometry2D.Distance(m_pUnit.Position.Coordinate, target.Position.Coordinate);
        }

        public float GetUnitPosX(uint targetID)
        {
            // Bullets ask their controller for the destination, which may differ from the target's
            // current position.
            if (m_nAiType == EAiType.EAT_BULLET)
            {
                return BulletAiCtrl.GetMoveDestX(targetID);
            }
            else
            {
                if (Core.Scene == null ||
                    targetID == 0)
                {
                    return 0;
                }

                CUnit pTarget = Core.Scene.GetUnit(targetID);
                if (pTarget == null)
                {
                    return 0;
                }

                return pTarget.Position.Coordinate.m_fX;
            }
        }

        public float GetUnitPosZ(uint targetID)
        {

            if (m_nAiType == EAiType.EAT_BULLET)
            {
                return BulletAiCtrl.GetMoveDestZ(targetID);
            }
            else
            {
                if (Core.Scene == null ||
                    targetID == 0)
                {
                    return 0;
                }

                CUnit pTarget = Core.Scene.GetUnit(targetID);
                if (pTarget == null)
                {
                    return 0;
                }

                return pTarget.Position.Coordinate.m_fZ;
            }
        }

        /// <summary>
        /// 获取当前Npc的游荡范围
        /// </summary>
        /// <returns></returns>
        public float GetWanderRange()
        {
            // Returns 0 unless this is NPC AI with a loaded configuration.
            if (m_nAiType == EAiType.EAT_NPC && NpcAiCtrl != null && NpcAiCtrl.AiCfg != null)
            {
                return NpcAiCtrl.AiCfg.m_fWanderRange;
            }

            return 0;
        }

        /// <summary>
        /// 双击屏幕之前发一个技能
        /// </summary>
        public bool CheckSKillBeforeDoubleClick()
        {
            // Only the player-driven controllers, auto-attack and auto-play, take part; other
            // types return false.
            if (m_nAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                return m_pAutoAttackAiCtrl.CheckSKillBeforeDoubleClick();
            }
            else if (m_nAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                return m_pAutoPlayAiCtrl.CheckSKillBeforeDoubleClick();
            }

            return false;
        }

        /// <summary>
        /// 检查子弹
        /// </summary>
        /// <returns></returns>
        public bool CheckBullet()
        {
            if (m_nAiType != EAiType.EAT_BULLET)
            {
                return false;
            }

            // Only bullet units are checked; every other type returns false.
            return ((CBulletAiCtrl)m_pBulletAiCtrl).CheckBullet();
        }

        /// <summary>
        /// 释技能时检查当前技能的合法性
        /// </summary>
        public bool CheckSkillBeforeCast()
        {
            if (m_nAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                return m_pAutoAttackAiCtrl.CheckSkillBeforeCast();
            }
            else if (m_nAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                return m_pAutoPlayAiCtrl.CheckSkillBeforeCast();
            }

            return false;
        }

        public Single GetLeastAiDistance(Single aiDis)
        {
            BoundingBox pBoundBox = m_pUnit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            // Pads the AI distance by 0.5, but never returns less than the unit's own radius plus
            // 0.1. For example, aiDis 0.2 with radius 1.0 gives 0.7, which is below 1.05, so the
            // result is 1.1; aiDis 3 gives 3.5.
            if (aiDis + 0.5f < pBoundBox.Radius + 0.05f)
            {
                return pBoundBox.Radius + 0.1f;
            }

            return aiDis + 0.5f;
        }

        /// <summary>
        /// Unit要放技能的时候Npc会转向最近的Npc
        /// </summary>
        /// <param name="skillID"></param>
        /// <param name="statesChange"></param>
        public bool BeforeRealCastSkill(UInt16 skillID, Boolean statesChange = false, bool bNotifyServer = false)
        //保存当前的技能,在转向的时候，可能要用到技能的aidis;
        {
            // Only auto-attack, the player's manual control, does pre-cast targeting. For any
            // other type the cast simply goes ahead.
            if (EAiType.EAT_AUTOATTACK != this.AiType)
            {
                return true;
            }

            /*
             * 小朋友在施放技能之前，先锁定目标
             * m_nSkillPrepareTime为时刻(从摇杆打开开始计时)
             * 短于0.1s认为是点击技能(按下摇杆不到0.1s就松开)
             * 如果施放的技能是常规技能，则不论时长(右下角的技能固定为常规)
             * 普通攻击按纽(也用的常规技能)
             * 时长大于0.1s认为是摇杆拖动技能施放
             * 如果与摇杆同时施放的技能，且时长大于0.1s，则不需要转向(因为技能结束转向会产生奔向敌人的现象)
             */
            if (m_pUnit == Core.Account.CurHero)
            {
                // The local hero's rotate timer is told which skill is starting, so it can apply
                // that skill's rules.
                Core.PlayerAiTimer.m_pRotateUnitTimer.SetSkill(skillID);
            }

            //小朋友释放技能之前，先检查有没有敌人在范围里面
            //目前这个地方最大的问题是技能结束，没有上一个技能的id也没有时间，
            //所以这个地方必须在需要转身的地方加上判断
            Skill skill = m_pUnit.GetRealSkill(skillID);
            {
                // Covers a regular skill cast directly, not as a chained state. If no enemy is
                // within the padded range (plus this unit's radius) but one is within 2.5 more,
                // the cast is held back: a target is picked, the unit turns, and it may buffer the
                // cast and small-jump closer. If no enemy is even that near, the cast goes ahead
                // without turning.
                if (!this.HasBattleNpcInArea(GetLeastAiDistance(skill.AiDistance)) &&
                    skill.IsRegular &&
                    !statesChange)
                {
                    if (HasBattleNpcInArea(GetLeastAiDistance(skill.AiDistance) + 2.5f))
                    {
                        if (!IsJoyStickNow)
                        {
                            this.SelectClosestBattleNpc();
                        }
                        else
                        {
                            SelectClosestDirBattleNpcInRange(GetLeastAiDistance(skill.AiDistance));
                        }

                        RotateBeforeCastSkill(GetTargetID(), true, bNotifyServer);
                        int logicClock = Environment.TickCount;
                        // A buffered cast and jump are issued only if more than 500 ms have passed
                        // since LastBufferAttackTick. Otherwise the unit only turns, and the
                        // current cast is still refused.
                        if (logicClock - LastBufferAttackTick > 500)
                        {
                            Core.PlayerAiTimer.SetCastBufferTimer(m_pUnit.UnitID, skillID, GetTargetID());
                            // The jump flag is re-armed so that StartSmallJump is not blocked by
                            // an earlier move.
                            CanSmallJump = true;
                            StartSmallJump(GetTargetID());
                        }
                        // false tells the caller not to cast now; the buffered cast and the jump
                        // take over.
                        return false;
                    }
                    return true;
                }
            }

            // The time since the button went down, counted as 0 when no press was recorded. The
            // stored time is cleared right after, so each press is measured once.
            int nNow = Environment.TickCount;
            int nInterval = nNow - m_nSkillPrepareTime;
            if (m_nSkillPrepareTime == 0)
            {
                nInterval = 0;
            }
            m_nSkillPrepareTime = 0;

            //auto use skill
            //小朋友释放自动技能，或
            //用施放时间限制+状态
            if (skill.IsRegular
                || nInterval <= 100
                || !statesChange)
            {
                // A new target is picked for a regular skill, for a tap of 100 ms or less, or for
                // any direct cast. Only a chained state of a non-regular skill held longer than
                // 100 ms keeps its current aim; for example, such a state reached 300 ms after the
                // press does not turn.
                if (!IsJoyStickNow)
                {
                    this.SelectClosestBattleNpc();
                }
                else
                {
                    SelectClosestDirBattleNpcInRange(GetLeastAiDistance(skill.AiDistance));
                }

                // A long press without the joystick does not rotate, so a skill that was held and
                // dragged keeps its own facing.
                if (IsJoyStickNow || IsLongPressSkill == false)
                {
                    RotateBeforeCastSkill(GetTargetID(), true, bNotifyServer, skillID);
                }
            }

            return true;
        }

        /// <summary>
        /// 在转向之前判断当前技能是否应该转身, 定时器发过来的不转
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public bool RotateBeforeRealCastSkillTimer(UInt16 skillID)
        {
            // The timer-driven variant. It never buffers a cast or jumps, never notifies the
            // server, and does nothing while a skill is already casting.
            if (EAiType.EAT_AUTOATTACK != this.AiType)
            {
                return true;
            }

            if (IsCasting() == true)
            {
                return true;
            }

            /*
             * 小朋友在施放技能之前，先锁定目标
             * m_nSkillPrepareTime为时刻(从摇杆打开开始计时)
             * 短于0.1s认为是点击技能(按下摇杆不到0.1s就松开)
             * 如果施放的技能是常规技能，则不论时长(右下角的技能固定为常规)
             * 普通攻击按纽(也用的常规技能)
             * 时长大于0.1s认为是摇杆拖动技能施放
             * 如果与摇杆同时施放的技能，且时长大于0.1s，则不需要转向(因为技能结束转向会产生奔向敌人的现象)
             */
            if (m_pUnit == Core.Account.CurHero)
            {
                Core.PlayerAiTimer.m_pRotateUnitTimer.SetSkill(skillID);
            }

            //小朋友释放技能之前，先检查有没有敌人在范围里面
            //目前这个地方最大的问题是技能结束，没有上一个技能的id也没有时间，
            //所以这个地方必须在需要转身的地方加上判断
            Skill skill = m_pUnit.GetRealSkill(skillID);
            {
                if (!this.HasBattleNpcInArea(GetLeastAiDistance(skill.AiDistance)) && skill.IsRegular)
                {
                    if (HasBattleNpcInArea(GetLeastAiDistance(skill.AiDistance) + 2.5f))
                    {
                        if (!IsJoyStickNow)
                        {
                            this.SelectClosestBattleNpc();
                        }
                        else
                        {
                            SelectClosestDirBattleNpcInRange(GetLeastAiDistance(skill.AiDistance));
                        }
                        // readyCast is false here, so RotateBeforeCastSkill turns the unit only
                        // when it is standing or casting.
                        RotateBeforeCastSkill(GetTargetID(), false, false);
                        return false;
                    }
                    return true;
                }
            }

            // The press time is cleared without being read, so the next direct cast measures its
            // own interval.
            m_nSkillPrepareTime = 0;

            //auto use skill
            {
                if (!IsJoyStickNow)
                {
                    this.SelectClosestBattleNpc();
                }
                else
                {
                    SelectClosestDirBattleNpcInRange(GetLeastAiDistance(skill.AiDistance));
                }

                if (IsJoyStickNow || IsLongPressSkill == false)
                {
                    RotateBeforeCastSkill(GetTargetID(), true, false, skillID);
                }
            }

            return true;
        }

        /// <summary>
        /// 是否需要计算是否长按技能
        /// </summary>
        /// <param name="isDown"></param>
        public void OnSkillButtonPress(Boolean isDown, ushort skillID)
        {
            // A press stores the tick. A release within 500 ms counts as a tap and, without the
            // joystick, aims at the nearest enemy and turns. A longer hold marks a long press. For
            // example, a press at 10000 and a release at 10300 is a tap.
            int curTick = Environment.TickCount;

            if (!isDown)
            {
                int delay = curTick - m_nSkillPrepareTime;
                if (delay < 500)
                {
                    if (!IsJoyStickNow)
                    {
                        this.SelectClosestBattleNpc();
                        RotateBeforeCastSkill(GetTargetID(), false, false, skillID);
                    }
                }
                else
                {
                    IsLongPressSkill = true;
                }
            }
            else
            {
                m_nSkillPrepareTime = curTick;
            }
        }

        public void StartMeiHuo(CUnit caster)
        {
            m_bIsMeiHuo = true;
            m_oMeiHuoCaster = caster;
        }

        public void StopMeiHuo()
        {
            m_bIsMeiHuo = false;
            m_oMeiHuoCaster = null;
        }

        /// <summary>
        /// 获取规定范围内是否具有敌对Unit
        /// </summary>
        /// <param name="fBattleAreaRange">规定范围</param>
        /// <returns></returns>
        public bool HasBattleNpcInArea(float fBattleAreaRange)
        {
            // Reports no enemies until the scene says all NPCs have been created, so AI does not
            // lock on while spawning is unfinished.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsNpcAllCreate() == false)
            {
                return false;
            }

            CGeometry2D.CPoint pos = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // The range is widened by this unit's own radius, so the test is roughly edge to
            // centre.
            fBattleAreaRange += (m_pUnit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox).Radius;

            if (Core.Scene != null)
            {
                foreach (CUnit one in Core.Scene.GetAllUnits())
                {
                    // An enemy must be hostile, must not be this unit, must have an AI manager and
                    // a ready Unity side. An NPC-type AI counts only if it is activated or the
                    // scene is online, so idle offline NPCs are ignored.
                    if (m_pUnit.GetRelation(one) == EBattleRelation.BATTLE_RELATION_OPPOSITE
                        && one.UnitID != m_pUnit.UnitID
                        && one.UnitAiMgr != null
                        && (one.UnitAiMgr.m_nAiType != EAiType.EAT_NPC
                            || one.UnitAiMgr.IsActivate == true
                            || Core.Scene.IsOnlineScene == true)
                        && one.UnityHasInit)
                    {
                        CGeometry2D.CPoint otherPos = CGeometry2D.FloatV3ToPoint2(one.Position.Coordinate);
                        // Any single enemy within the range is enough.
                        if (CGeometry2D.Distance(pos, otherPos) < fBattleAreaRange)
                        {
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 获取规定范围内是否具有玩家单位
        /// </summary>
        /// <param name="fHuntRange">规定范围</param>
        public bool HasPlayerInArea(float fHuntRange)
        {
            // Like the other searches, this reports nothing until all NPCs in the scene have been
            // created.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsNpcAllCreate() == false)
            {
                return false;
            }

            CGeometry2D.CPoint pos = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            return Core.Scene.HasHeroInRange(pos, GetHuntRange());
        }

        //英雄X
        public float GetHeroPositionX()
        {
            // With no local hero the position reads as 0.
            if (Core.Account.CurHero == null)
            {
                return 0.0f;
            }

            return Core.Account.CurHero.Position.Coordinate.m_fX;
        }

        //英雄Z
        public float GetHeroPositionZ()
        {
            if (Core.Account.CurHero == null)
            {
                return 0.0f;
            }

            return Core.Account.CurHero.Position.Coordinate.m_fZ;
        }

        public bool GetIsCastByAi()
        {
            // True only for auto-attack AI when that controller flags the current cast as
            // AI-issued.
            return m_nAiType == EAiType.EAT_AUTOATTACK && AutoAttackAiCtrl.IsCastByAI;
        }
        /// <summary>
        /// Unit是否已经死亡
        /// </summary>
        /// <returns></returns>
        public bool IsDead()
        {
            return m_pUnit.UnitState == EUnitState.EUS_DEAD;
        }

        /// <summary>
        /// 获取某个区域是否已经清除
        /// </summary>
        /// <returns></returns>
        public Boolean IsGroupClear(Int32 nRegionIndex, Int32 nGroupIndex)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            CRoomSceneController ctl = Core.Scene.SceneController as CRoomSceneController;
            if (ctl == null)
            {
                return false;
            }

            return ctl.RegionClear(nRegionIndex, nGroupIndex);
        }

        /// <summary>
        /// 是否上次的点可以走
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="targetUnitID">目标Unit</param>
        /// <returns></returns>
        public bool IsLastPointWalkable(int skillID, UInt32 targetUnitID)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            // A dynamic block recorded after the last door change makes the old point unusable
            // until a door changes again.
            if (m_nBlockByDynamicTick > Core.Scene.DoorChangeTick)
            {
                return false;
            }

            // Needs an attack slot still held from SelectMoveDestBySkill.
            if (m_nLastFreePoint < 0)
            {
                return false;
            }

            Skill skill = m_pUnit.GetRealSkill((ushort)skillID);
            if (skill == null)
            {
                return false;
            }

            float distance = GetLeastAiDistance(skill.AiDistance);

            //攻击对象
            CUnit target = Core.Scene.GetUnit(targetUnitID);
            if (target == null)
            {
                return false;
            }

            CGeometry2D.CPoint posSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint posTarget = CGeometry2D.FloatV3ToPoint2(target.Position.Coordinate);
            // The point is rebuilt from the target's current position along the stored approach
            // direction at the padded skill distance. For example, a target at (10,0), direction
            // (1,0) and distance 2.5 give (12.5,0).
            CGeometry2D.CPoint pointTar = posTarget + m_oLastDirection * distance;

            CNavigate pNavigate = Core.Scene.GetNavigate();
            // The point must lie in a free navigation cell, and the straight line from the unit to
            // it must be crossable.
            if (null == pNavigate.GetIndexIfNoBlock(pointTar, true))
            {
                return false;
            }

            if (!pNavigate.CheckAbleCross(posSelf, pointTar, true))
            {
                return false;
            }

            CGeometry2D.GetAngle(new CGeometry2D.CLine(posTarget, posSelf), pointTar);

            // On success the destination and the attacked unit are refreshed together.
            m_oMoveDest = pointTar;
            m_oLastAtkUnit = target;
            return true;
        }

        /// <summary>
        /// 检查Unit是否在移动中
        /// </summary>
        /// <returns>是否站着</returns>
        public bool IsMoving()
        {
            return m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_WALK;
        }

        /// <summary>
        /// 检查Unit是否是站立中
        /// </summary>
        /// <returns>是否站着</returns>
        public bool IsStopMove()
        {
            return m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND;
        }

        /// <summary>
        /// 检测目标Unit的死亡状态
        /// 1：被检测对象死亡或检测非法
        /// 0：被检测对象没死
        /// </summary>
        /// <param name="targetID">被检测目标</param>
        /// <returns>目标死亡或检测非法(1)   |   存活(0)</returns>
        public int IsTargerUnitDead(UInt32 targetID)
        {
            // Returns an int rather than a bool: 1 for dead or not checkable (id 0, no scene,
            // unknown unit) and 0 only for a living target.
            if (targetID == 0)
            {
                return 1;
            }

            if (Core.Scene == null)
            {
                return 1;
            }

            CUnit target = Core.Scene.GetUnit(targetID);
            if (target == null)
            {
                return 1;
            }

            if (target.UnitState == EUnitState.EUS_DEAD)
            {
                return 1;
            }

            return 0;
        }

        public bool MoveBackBeforeCast(uint targetID)
        {
            if (m_nAiType == EAiType.EAT_NPC)
            {
                return NpcAiCtrl.MoveBackBeforeCast(targetID);
            }

            return false;
        }

        /// <summary>
        /// 移动到指定点
        /// </summary>
        /// <param name="MoveDestX">目标点X</param>
        /// <param name="MoveDestZ">目标点Z</param>
        public void MoveTo(float MoveDestX, float MoveDestZ)
        {
            // In an online scene where the unit has no event handler yet, the move is handed to a
            // CCheckHandlerTimer with the destination and the method returns without moving. Any
            // pending timer is killed first, so at most one is pending.
            if (m_pUnit.OnEventHandler == null && m_pUnit.Scene != null && m_pUnit.Scene.IsOnlineScene)
            {
                if (m_pCheckHandlerTimer != null)
                {
                    Core.TimerMgr.KillTimer(m_pCheckHandlerTimer);
                    m_pCheckHandlerTimer = null;
                }
                m_pCheckHandlerTimer = new CCheckHandlerTimer();
                m_pCheckHandlerTimer.Bind(this, MoveDestX, MoveDestZ);
                Core.TimerMgr.SetTimer(m_pCheckHandlerTimer, "CCheckHandlerTimer", 50, 100);
                return;
            }
            // Once the handler exists, a pending deferred move is cancelled before the direct move
            // is requested, so the two do not both run.
            if (m_pCheckHandlerTimer != null)
            {
                Core.TimerMgr.KillTimer(m_pCheckHandlerTimer);
                m_pCheckHandlerTimer = null;
            }
            FloatVector3 MoveDest = new FloatVector3();
            MoveDest.m_fX = MoveDestX;
            MoveDest.m_fZ = MoveDestZ;
            // Only X and Z are filled in; the Y of the destination keeps the value FloatVector3 is
            // constructed with.
            this.Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, MoveDest, EMoveState.MOVE_STATE_WALK, false);
        }

        /// <summary>
        /// 播站立动作
        /// </summary>
        public void TryPlayIdle()
        {
            if (!IsStopMove())
            {
                // From a hit reaction (hit back, down, float or fly), the unit is forced back to
                // standing once its lock duration has passed and any Unity rush has ended, and it
                // can move again.
                if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK
                    || m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN
                    || m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT
                    || m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY
                    )
                {
                    if (Environment.TickCount - m_pUnit.m_nLockMoveTick > m_pUnit.m_nLockDuration &&
                        Environment.TickCount > m_pUnit.m_nUnityEndRushTick)
                    {
                        Core.PathMgr.StopMove(m_pUnit, true);
                        m_pUnit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                        m_pUnit.CanMove = true;
                    }
                }
                // After more than 200 consecutive calls while not standing, the method stops
                // trying to force idle until the unit stands again.
                if (m_nStandCount > 200)
                {
                    return;
                }
                m_nStandCount++;
            }
            else
            {
                m_nStandCount = 0;
            }
            // Units that cannot move, or that hold an exclusive skill, are not switched to idle.
            if (!m_pUnit.CanMove)
            {
                return;
            }
            LearnedSkill pLearnedSkillComp = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            CastSkillProcess pProcess = pLearnedSkillComp.ExclusiveSkill;

            if (pProcess == null)
            {
                Core.PathMgr.RequestIdle(m_pUnit);
            }
        }

        /// <summary>
        /// 检查Unit是否在施放技能
        /// </summary>
        /// <returns>是否正在施放</returns>
        public bool IsCasting()
        {
            // Online, the casting state comes from the tag that the skill messages maintain.
            // Offline, the LearnedSkill component's exclusive skill is checked directly.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsOnlineScene == true)
            {
                return m_bIsCastingTag;
            }
            LearnedSkill pLearnedSkillComp = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            return (pLearnedSkillComp != null && pLearnedSkillComp.ExclusiveSkill != null);
        }

        /// <summary>
        /// unit执行攻击动作之前转身
        /// </summary>
        /// <param name="targetID">目标id</param>
        /// <param name="readyCast">准备释放</param>
        public bool RotateBeforeCastSkill(UInt32 targetID, bool readyCast = false, bool bNotiftServer = false, UInt16 skillID = 0)
        {
            if (targetID == 0)
            {
                return false;
            }

            if (CSingletonCore.Instance().Core.Scene == null)
            {
                return false;
            }

            // A skill with AutoSteering off never turns the unit before casting.
            if (skillID != 0)
            {
                var pTmpSkill = m_pUnit.GetRealSkill(skillID);
                if (pTmpSkill != null)
                {
                    if (pTmpSkill.AutoSteering == false)
                    {
                        return false;
                    }
                }
            }


            //技能系统开始的时候回走这一步，但是释放状态并没有改变。
            //所以需要这个判断
            //释放技能由IsCasting阻挡，这个状态不包括施法发送之后和huit的下几帧之间，这样会取捡成功时
            //技能的停顿出现的原因
            //idle状态由m_eMoveState是否具有状态保持
            bool bIsCasting = this.IsCasting();
            // Turning is allowed only while standing, while casting, or when the caller sets
            // readyCast for a cast about to start.
            if (m_pUnit.GetMoveState() != EMoveState.MOVE_STATE_STAND
                && (!bIsCasting) && (!readyCast))
            {
                return false;
            }

            CUnit pTarget = CSingletonCore.Instance().Core.Scene.GetUnit(targetID);
            if (pTarget == null)
            {
                return false;
            }

            float f = (float)CGeometry2D.Distance(m_pUnit.Position.Coordinate, pTarget.Position.Coordinate);
            // Targets farther than the max skill range plus 0.5 are not turned toward; with the
            // floor of 8 that means anything past 8.5.
            if (f > m_fMaxSkillRange + 0.5f)
            {
                return false;
            }

            //检查转向是不是需要发送计算公式
            bool ret = Core.PathMgr.RequestRotate(m_pUnit, pTarget, readyCast);

            // With notification on, the new facing is sent to the server, but only when the target
            // is more than 0.1 away, because a shorter vector gives no reliable angle.
            if (bNotiftServer && pTarget != null)
            {
                CGeometry2D.CPoint dirVec = new CGeometry2D.CPoint(pTarget.Position.Coordinate.m_fX - this.Unit.Position.Coordinate.m_fX,
                    pTarget.Position.Coordinate.m_fZ - this.Unit.Position.Coordinate.m_fZ);


                if (dirVec.Length() > 0.1f)
                {
                    float newAngle = CGeometry2D.GetAngleByFaceVec(dirVec);
                    this.Unit.SendNewAngle(newAngle);
                }
            }
            return ret;
        }

        /// <summary>
        /// 选择优先攻击的目标
        /// </summary>
        /// <param name="unitID">目标ID</param>
        public void SelectPriorityAttack(UInt32 unitID)
        {
            // Stored for every type, but only an auto-play script is told through an event.
            PriorityAttack = unitID;

            if (this.m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                this.FireEvent("OnSelectPriorityAttack");
            }
        }
        /// <summary>
        /// 选择离自己最近的敌对目标
        /// </summary>
        /// <returns></returns>
        public UInt32 SelectAttackTarget()
        {
            // Target selection waits until all NPCs exist and is off after StopAnything. Only NPC
            // AI selects this way.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsNpcAllCreate() == false)
            {
                return 0;
            }

            if (m_bIsStopAnything == true)
            {
                return 0;
            }

            if (EAiType.EAT_NPC == m_nAiType)
            {
                return NpcAiCtrl.SelectAttackTarget();
            }

            return 0;
        }

        /// <summary>
        /// 选择指定区域最近的敌对目标(小朋友)
        /// </summary>
        /// <returns>目标Unit的ID</returns>
        public UInt32 SelectClosestDirBattleNpcInRange(float fRange)
        {
            // The same guards apply here. Only the player controllers support direction-based
            // selection.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsNpcAllCreate() == false)
            {
                return 0;
            }

            if (m_bIsStopAnything == true)
            {
                return 0;
            }
                
            if (m_nAiType == EAiType.EAT_AUTOATTACK)
            {
                return AutoAttackAiCtrl.SelectClosestDirBattleNpcInRange(fRange);
            }

            if (m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                return AutoPlayAiCtrl.SelectClosestDirBattleNpcInRange(fRange);
            }

            return 0;
        }

        /// <summary>
        /// 选择最近的敌对目标(小朋友)
        /// </summary>
        /// <returns>目标Unit的ID</returns>
        public UInt32 SelectClosestBattleNpc(bool needDeadUnit = false)
        {
            // The same guards apply here. Arena auto also supports nearest-enemy selection;
            // needDeadUnit is passed through unchanged.
            if (m_pUnit.Scene != null && m_pUnit.Scene.IsNpcAllCreate() == false)
            {
                return 0;
            }

            if (m_bIsStopAnything == true)
            {
                return 0;
            }

            if (m_nAiType == EAiType.EAT_AUTOATTACK)
            {
                return AutoAttackAiCtrl.SelectClosestBattleNpc(needDeadUnit);
            }
            else if (m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                return AutoPlayAiCtrl.SelectClosestBattleNpc(needDeadUnit);
            }
            else if (m_nAiType == EAiType.EAT_ARENAAUTO)
            {
                return ArenaAutoAiCtrl.SelectClosestBattleNpc(needDeadUnit);
            }

            return 0;
        }

        /// <summary>
        /// 根据技能ID和攻击对象来选择移动的目标点
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <param name="targetUnitID">攻击对象</param>
        /// <returns></returns>
        public bool SelectMoveDestBySkill(int skillID, UInt32 targetUnitID)
        {
            if (m_bIsStopAnything == true)
            {
                return false;
            }

            if (Core.Scene == null)
            {
                return false;
            }

            Skill skill = m_pUnit.GetRealSkill((ushort)skillID);
            if (skill == null)
            {
                return false;
            }

            // The padding is taken back off, so the working distance usually equals AiDistance,
            // and heroes get 0.25 more. For example, AiDistance 3 gives 3.0 for an NPC and 3.25
            // for a hero.
            float distance = GetLeastAiDistance(skill.AiDistance) - 0.5F;
            if (m_pUnit.UnitType == EUnitType.EUT_HERO)
            {
                distance = distance + 0.25f;
            }
            //攻击对象
            CUnit target = Core.Scene.GetUnit(targetUnitID);
            if (target == null)
            {
                return false;
            }

            // A dead target gets no destination.
            IAttributes pAttribTarget = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (pAttribTarget.IsDead)
            {
                 return false;
            }

            CGeometry2D.CPoint posSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint posTarget = CGeometry2D.FloatV3ToPoint2(target.Position.Coordinate);
            float offOut = (float)CGeometry2D.Distance(posSelf, posTarget);

            // Already within range: the unit stays where it is if it is in the outer half of the
            // range, or, when the target has already been attacked by others, beyond 10% of the
            // range. For example, with distance 3 it stays at 2.0; at 1.0 it moves unless
            // HasBeenAttacked is set, in which case the threshold is 0.3.
            if (offOut <= distance)
            {
                //当前距离小于攻击距离 && (当前距离大于攻击距离的一半 || (被攻击的时候大于攻击距离的0.1f))
                if (offOut > distance * 0.5F || (HasBeenAttacked && offOut > distance * 0.1f))
                {
                    m_oMoveDest = posSelf;
                    return true;
                }
            }

            //清除原来Ai的目标点集合
            ReleaseLastAttackPoint();

            // The previous slot has just been released. A non-hero now asks the target's pool for
            // a free slot at the working distance, which also returns the approach direction that
            // IsLastPointWalkable reuses later. Heroes always take the path route.
            if (m_pUnit.UnitType != EUnitType.EUT_HERO)
            {
                //直接走最短路径进行移动攻击
                CGeometry2D.CPoint oFreePoint;
                m_nLastFreePoint = target.UnitAiMgr.AttackPointPoll.GetFreePoint(posSelf, posTarget, distance, out oFreePoint, out m_oLastDirection);
                if (m_nLastFreePoint >= 0)
                {
                    m_oMoveDest = oFreePoint;
                    m_oLastAtkUnit = target;
                    return true;
                }
            }
            List<CGeometry2D.CPoint> pListPoint = new List<CGeometry2D.CPoint>();
            // Path fallback. A first waypoint that coincides with the unit's own position is
            // dropped, and an empty path means no destination.
            Core.Scene.GetNavigate().FindPath(posSelf, posTarget, out pListPoint, true);

            if ((pListPoint == null) || (pListPoint.Count == 0))
            {
                return false;
            }
            if (CGeometry2D.Distance(posSelf, pListPoint[0]) < 0.01f)
                pListPoint.RemoveAt(0);
            if (pListPoint.Count == 0)
            {
                return false;
            }
            CGeometry2D.CPoint vctTmp = new CGeometry2D.CPoint();
            // Walks the path to the first waypoint inside the working distance. If it is right at
            // the edge (slack 0.01 or less), that waypoint is used; otherwise the destination is
            // pulled back along the incoming segment by the slack. For example, distance 3 with a
            // waypoint 1.0 from the target gives slack 2.0, so the destination is 2.0 back toward
            // the previous point.
            for (int i = 0; i < pListPoint.Count; i++)
            {
                //路径上的点到目标点的距离
                offOut = (float)CGeometry2D.Distance(pListPoint[i], posTarget);
                if (offOut <= distance)
                {
                    //攻击距离与当前点的距离差
                    float i_fDis = distance - offOut;
                    if (i_fDis <= 0.01f)
                    {
                        m_oMoveDest = pListPoint[i];
                        return true;
                    }
                    else
                    {
                        // For the first waypoint the incoming segment starts at the unit's own
                        // position.
                        if (i == 0)
                        {
                            vctTmp = pListPoint[i] - posSelf;
                            vctTmp *= i_fDis / vctTmp.Length();
                            m_oMoveDest = pListPoint[i] - vctTmp;
                            return true;
                        }
                        else
                        {
                            vctTmp = pListPoint[i] - pListPoint[i - 1];
                            vctTmp *= i_fDis / vctTmp.Length();
                            m_oMoveDest = pListPoint[i] - vctTmp;
                            return true;
                        }
                    }
                }
            }
            // No waypoint is in range: the destination goes on the line from the last waypoint to
            // the target, at the working distance short of the target. For example, with distance
            // 3 and the last waypoint 10 away, it ends 3 from the target.
            vctTmp = posTarget - pListPoint[pListPoint.Count - 1];
            vctTmp *= distance / vctTmp.Length();
            m_oMoveDest = posTarget - vctTmp;
            return true;
        }

        /// <summary>
        /// 选择采用的技能
        /// </summary>
        /// <returns>选择的技能ID(关键)</returns>
        public UInt32 SelectSkill()
        {
            if (m_bIsStopAnything == true)
            {
                return 0;
            }

            if (EAiType.EAT_NPC == m_nAiType)
            {
                // Only NPC AI chooses skills here; other types get 0.
                return NpcAiCtrl.SelectSkill();
            }

            return 0;
        }

        /// <summary>
        /// 设置攻击对象是否含有其他玩家
        /// </summary>
        /// <param name="targetID"></param>
        public void SetHasAttacked(UInt32 targetID)
        {
            if (Core.Scene == null)
            {
                return;
            }

            // Marks the target only once. A non-hero attacker also makes the target release the
            // attack slot the target itself holds, so attackers do not crowd around it. Hero
            // attackers change nothing.
            CUnit pTmpTarget = Core.Scene.GetUnit(targetID);
            if (pTmpTarget != null && !pTmpTarget.UnitAiMgr.HasBeenAttacked)
            {
                if (m_pUnit.UnitType == EUnitType.EUT_HERO)
                {
                    //英雄肯定使用目标选取每一个点来攻击
                }
                else
                {
                    pTmpTarget.UnitAiMgr.ReleaseLastAttackPoint();
                    pTmpTarget.UnitAiMgr.HasBeenAttacked = true;
                }
            }
        }

        /// <summary>
        /// 设置指定一个Unit为主动型的Unit
        /// </summary>
        public bool SetNpcActivate()
        {
            if (EAiType.EAT_NPC == this.AiType)
            {
                IsActivate = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置Unit的状态
        /// </summary>
        /// <param name="strUnitState">希望设置的状态的字符串</param>
        public bool SetUnitState(string strUnitState)
        {
            // The comparison ignores case, and any string other than battle or dead sets the idle
            // state.
            EUnitState datUnitState = EUnitState.EUS_IDLE;
            strUnitState = strUnitState.ToLower();
            if (strUnitState == "idle")
            {
                datUnitState = EUnitState.EUS_IDLE;
            }
            else if (strUnitState == "battle")
            {
                datUnitState = EUnitState.EUS_BATTLE;
            }
            else if (strUnitState == "dead")
            {
                datUnitState = EUnitState.EUS_DEAD;
            }
            return m_pUnit.SetUnitState(datUnitState);
        }

        /// <summary>
        /// 开始向指定点移动
        /// </summary>
        /// <param name="fMoveDestX">目标X</param>
        /// <param name="fMoveDestZ">目标Z</param>
        /// <returns>如果开始移动返回真</returns>
        public bool StartMove(float fMoveDestX, float fMoveDestZ, UInt32 targetID)
        {
            // Auto-attack is player-driven, so AI moves are refused. The guards that follow also
            // refuse moves while NPCs are globally stopped, after StopAnything, with no scene,
            // while the unit cannot operate, or while it is thrown into the air and locked.
            if (m_nAiType == EAiType.EAT_AUTOATTACK)
            {
                return false;
            }

            if (!m_pUnit.UnityHasInit)
            {
                return false;
            }

            if (m_pUnit.UnitType == EUnitType.EUT_NPC && Core.PathMgr.IsStopAllNpc)
            {
                return false;
            }

            if (m_nAiType == EAiType.EAT_ARENAAUTO && Core.PathMgr.IsStopAllNpc)
            {
                return false;
            }

            if (m_bIsStopAnything)
            {
                return false;
            }

            if (Core.Scene == null)
            {
                return false;
            }

            if (m_pUnit.GetCanOperate() != 0)
            {
                return false;
            }

            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT
            || m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
            {
                if (!m_pUnit.CanMove)
                {
                    return false;
                }
            }

            if (m_pUnit.Scene == null)
            {
                return false;
            }

            // Dynamic blocks apply to units that are not friendly to the local hero and to the
            // local hero itself. NeverDynamicBlock turns them off.
            Boolean bDynStop = true;
            if (m_pUnit != null && m_pUnit.Core.Account.CurHero != null)
            {
                bDynStop = !(Core.Account.CurHero.GetRelation(m_pUnit) == EBattleRelation.BATTLE_RELATION_AMICABLE);
                if (Core.Account.CurHero.UnitID == m_pUnit.UnitID)
                {
                    bDynStop = true;
                }
            }
            if (m_pUnit != null && m_pUnit.RoleItem.NeverDynamicBlock)
            {
                bDynStop = false;
            }

            // After a dynamic block newer than the last door change, the next calls report success
            // without moving until the count of 10 runs out, so the AI does not keep retrying a
            // blocked path.
            if (bDynStop && m_nBlockByDynamicTick > m_pUnit.Scene.DoorChangeTick && m_nBlockByDynCount > 0)
            {
                m_nBlockByDynCount--;
                return true;
            }

            // A charge updates its speed and then moves in charge state. NeverStaticBlock units
            // use a direct move request that bypasses start-move pathing.
            if (m_nAiType == EAiType.EAT_SKILLCHARGE)
            {
                this.SkillChargeAiCtrl.UpdateSpeed();

                if (m_pUnit.RoleItem.NeverStaticBlock)
                {
                    FloatVector3 MoveDest = new FloatVector3();
                    MoveDest.m_fX = fMoveDestX;
                    MoveDest.m_fZ = fMoveDestZ;

                    this.Core.PathMgr.RequestMove(m_pUnit,
                                                  m_pUnit.Position.Coordinate,
                                                  MoveDest,
                                                  EMoveState.MOVE_STATE_SKILLCHARGE,
                                                  false);
                }
                else
                {
                    this.Core.PathMgr.RequestStartMove(m_pUnit, fMoveDestX, fMoveDestZ, EMoveState.MOVE_STATE_SKILLCHARGE);
                }
                CanSmallJump = false;
                return true;
            }

            if (m_nAiType == EAiType.EAT_NPC)
            {
                if (bDynStop && m_pUnit.Scene != null)
                {
                    CNavigate pNav = m_pUnit.Scene.GetNavigate();
                    if (pNav != null)
                    {
                        // An NPC whose straight line to the destination crosses a dynamic block
                        // records the tick, sets up 10 skipped calls and refuses the move.
                        if (pNav.IsBlockByDynamicBlock(CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate),
                            new CGeometry2D.CPoint(fMoveDestX, fMoveDestZ)))
                        {
                            m_nBlockByDynamicTick = Environment.TickCount;
                            m_nBlockByDynCount = 10;
                            return false;
                        }
                    }
                }
            }

            CUnit target = CSingletonCore.Instance().Core.Scene.GetUnit(targetID);
            // With no target there is no direction check, so the move is issued directly.
            if (target == null)
            {
                if (m_pUnit.RoleItem.NeverStaticBlock)
                {
                    FloatVector3 MoveDest = new FloatVector3();
                    MoveDest.m_fX = fMoveDestX;
                    MoveDest.m_fZ = fMoveDestZ;
                    this.Core.PathMgr.RequestMove(m_pUnit,
                                                  m_pUnit.Position.Coordinate,
                                                  MoveDest,
                                                  EMoveState.MOVE_STATE_WALK,
                                                  false);
                }
                else
                {
                    this.Core.PathMgr.RequestStartMove(m_pUnit,
                                                       fMoveDestX,
                                                       fMoveDestZ,
                                                       EMoveState.MOVE_STATE_WALK);
                }

                CanSmallJump = false;
                return true;
            }
            double dDist_self_target = CGeometry2D.Distance(m_pUnit.Position.Coordinate, target.Position.Coordinate);

            double dDist_dest_target = CGeometry2D.Distance(target.Position.Coordinate.m_fX, target.Position.Coordinate.m_fZ, fMoveDestX, fMoveDestZ);

            // When the destination is no closer to the target than the unit is, moves that head
            // 135 degrees or more away from the target are refused. For example, a step straight
            // away from the target measures 180 and is refused; a sideways step of 90 is allowed.
            if (dDist_self_target <= dDist_dest_target)
            {
                CGeometry2D.CPoint posSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                CGeometry2D.CPoint posTarget = CGeometry2D.FloatV3ToPoint2(target.Position.Coordinate);

                CGeometry2D.CPoint posPre = new CGeometry2D.CPoint(fMoveDestX, fMoveDestZ);
                Single angle = CGeometry2D.GetAngle(new CGeometry2D.CLine(posSelf, posTarget), posPre - posSelf);
                // Folds the angle into the range 0 to 180, so 200 counts as 160 and is then
                // refused.
                if (angle > 180f)
                {
                    angle = 360f - angle;
                }

                if (angle >= 135f)
                {
                    return false;
                }
            }

            if (m_pUnit.RoleItem.NeverStaticBlock)
            {
                FloatVector3 MoveDest = new FloatVector3();
                MoveDest.m_fX = fMoveDestX;
                MoveDest.m_fZ = fMoveDestZ;
                this.Core.PathMgr.RequestMove(m_pUnit,
                                              m_pUnit.Position.Coordinate,
                                              MoveDest,
                                              EMoveState.MOVE_STATE_WALK,
                                              false);
            }
            else
            {
               this.Core.PathMgr.RequestStartMove(m_pUnit, fMoveDestX, fMoveDestZ, EMoveState.MOVE_STATE_WALK);
            }

            // Every successful move uses up the small-jump allowance.
            CanSmallJump = false;
            return true;
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public void StopMove()
        {
            Core.PathMgr.StopMove(m_pUnit, true);
        }

        /// <summary>
        /// 释放一个瞬时的技能
        /// </summary>
        /// <returns></returns>
        public bool StopSkillAfterThisState()
        {
            //先请求命令的功能
            LearnedSkill pLearnedSkillComp = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            // Cancels only the queued next skill, so the current state plays out.
            // StopSkillImmediately below cancels the running skill instead.
            if (null != pLearnedSkillComp)
            {
                return pLearnedSkillComp.CancelNextSkill();
            }

            return false;
        }

        public bool StopSkillImmediately()
        {
            //先请求命令的功能
            LearnedSkill pLearnedSkillComp = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (null != pLearnedSkillComp)
            {
                return pLearnedSkillComp.CancelSkill();
            }

            return false;
        }
        /// <summary>
        /// 游荡
        /// </summary>
        /// <param name="x">原点x</param>
        /// <param name="z">原点z</param>
        /// <param name="range">半径</param>
        /// <returns></returns>
        public Boolean WanderMove(float x, float z, float range)
        {
            if (!m_pUnit.CanMove)
            {
                return false;
            }
            if ((Core.Scene == null) || (Core.Scene.GetNavigate() == null))
            {
                return false;
            }
            CGeometry2D.CPoint pt1 = new CGeometry2D.CPoint(m_pUnit.Position.Coordinate.m_fX, m_pUnit.Position.Coordinate.m_fZ);
            CGeometry2D.CPoint pt2 = new CGeometry2D.CPoint(x, z);
            // Sampling by rejection: random offsets in the square around the origin that fall
            // outside the circle are thrown away without counting, and only points inside it count
            // toward the 100 tries.
            for (int i = 0; i < 100; )
            {
                CGeometry2D.CPoint pt3 = new CGeometry2D.CPoint();
                pt3.x = rd.NextDouble() * range * 2 - range;
                pt3.y = rd.NextDouble() * range * 2 - range;
                pt3 += pt2;
                if (CGeometry2D.Distance(pt2, pt3) > range)
                {
                    continue;
                }
                ++i;

                List<CGeometry2D.CPoint> v2d;
                Core.Scene.GetNavigate().FindPath(pt1, pt3, out v2d, true);
                if (v2d == null || v2d.Count == 0)
                {
                    continue;
                }
                // A candidate is taken only if the path's last point ends within 0.1 of it, so
                // points cut off by obstacles are skipped. The y field of the point is passed as
                // Z.
                float near = (float)CGeometry2D.Distance(v2d[v2d.Count - 1], pt3);
                if (near < 0.1f)
                {
                    Core.PathMgr.RequestStartMove(m_pUnit, (float)pt3.x, (float)pt3.y, EMoveState.MOVE_STATE_WALK);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置这个Unit是否能对定位器可见
        /// </summary>
        /// <param name="isHide"></param>
        public void HideInScene(bool isHide)
        {
            // Hiding also pauses the active player controller, and showing resumes it; other AI
            // types only change visibility.
            CanBeFound = !isHide;
            if (m_nAiType == EAiType.EAT_AUTOPLAY && this.AutoPlayAiCtrl != null)
            {
                if (isHide)
                {
                    this.AutoPlayAiCtrl.PauseAi();
                }
                else
                {
                    this.AutoPlayAiCtrl.ResumeAi();
                }
            }
            else if (m_nAiType == EAiType.EAT_AUTOATTACK && this.AutoAttackAiCtrl != null)
            {
                if (isHide)
                {
                    this.AutoAttackAiCtrl.PauseAi();
                }
                else
                {
                    this.AutoAttackAiCtrl.ResumeAi();
                }
            }
        }

        /// <summary>
        /// 是否可以被打断
        /// </summary>
        /// <returns></returns>
        public Boolean AiCanInterruptible()
        {
            return CanInterruptible;
        }

        /// <summary>
        /// 改方向移动
        /// </summary>
        public void MakeMoveDir()
        {
            //OPU 自由蓄力
            CanMoveWithSkill = true;
            // Posts a direction move at the last charge angle, so the unit keeps moving that way
            // during a free charge.
            CStartMoveEvent ev = new CStartMoveEvent(0, m_pUnit);
            ev.MoveState = EMoveState.MOVE_STATE_DIR;
            ev.Angle = m_fLastChargeDir;
            Core.EventHandler.PostEvent(ev);
        }

        public bool StartFreeCharge(ushort skillID, Boolean crossNpc, float fSpeed, float timeLimit)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            // The unit stops and the charge direction is reset before the current controller is
            // unloaded. The charge controller is then reused, initialised in free mode and started
            // with target 0. crossNpc is negated and passed as closeBound.
            Core.StopUnitMove(m_pUnit, true);

            m_fLastChargeDir = -1000.0f;
            m_nLastChargeTick = 0;

            UnLoadAllAi();
            m_nAiType = EAiType.EAT_SKILLCHARGE;
            if (this.m_pSkillChargeAiCtrl == null)
            {
                this.m_pSkillChargeAiCtrl = new CSkillChargeAiCtrl(m_pUnit);
            }

            m_pSkillChargeAiCtrl.Init(ESkillChargeType.ESCT_FREE);
            m_pSkillChargeAiCtrl.Start(0, skillID, !crossNpc, fSpeed, ESkillChargeType.ESCT_FREE, timeLimit);
            return true;
        }

        /// <summary>
        /// 开始技能移动
        /// </summary>
        /// <param name="targetID">移动目的位置ID</param>
        /// <param name="skillID">技能ID</param>
        /// <param name="closeBound">是否贴边</param>
        /// <param name="parameter">移动速度</param>
        /// <param name="type">移动类型</param>
        /// <param name="timeLimit">移动时间限制</param>
        public bool StartSkillCharge(UInt32 targetID, ushort skillID, Boolean closeBound, float parameter,
            ESkillChargeType type = ESkillChargeType.ESCT_SPEED, float timeLimit = 300000.0f)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            // A targeted charge needs the target to exist; otherwise nothing changes and false is
            // returned.
            if (Core.Scene.GetUnit(targetID) == null)
            {
                return false;
            }

            UnLoadAllAi();
            m_nAiType = EAiType.EAT_SKILLCHARGE;
            if (this.m_pSkillChargeAiCtrl == null)
            {
                this.m_pSkillChargeAiCtrl = new CSkillChargeAiCtrl(m_pUnit);
            }

            m_pSkillChargeAiCtrl.Init(type);
            m_pSkillChargeAiCtrl.Start(targetID, skillID, closeBound, parameter, type, timeLimit);
            return true;
        }

        /// <summary>
        /// 检查技能移动时间是否到时间(在game logic里面每一帧检查一次)
        /// </summary>
        /// <returns></returns>
        public bool CheckTimeLimit()
        {
            // When no charge is running this reports true, the same as a charge whose time is up.
            if (m_nAiType != EAiType.EAT_SKILLCHARGE || m_pSkillChargeAiCtrl == null)
            {
                return true;
            }

            return m_pSkillChargeAiCtrl.CheckTimeLimit();
        }

        /// <summary>
        /// 技能移动碰撞检测
        /// </summary>
        /// <returns></returns>
        public bool StopMe()
        {
            // When no charge is running this reports true, so callers treat the unit as stopped.
            if (m_nAiType != EAiType.EAT_SKILLCHARGE || m_pSkillChargeAiCtrl == null)
            {
                return true;
            }

            return m_pSkillChargeAiCtrl.StopMe();
        }

        /// <summary>
        /// 开始做一个小跳步到指定位置
        /// </summary>
        /// <param name="targetID">跳向的目标</param>
        /// <returns>跳步是否能够创建，单位是否可以跳步，不允许跳到自己</returns>
        public bool StartSmallJump(UInt32 targetID)
        {
            if (!m_pUnit.UnityHasInit)
            {
                return false;
            }

            if (!CanSmallJump)
            {
                return false;
            }

            if (Core.Scene== null)
            {
                return false;
            }

            CUnit pTarget = CSingletonCore.Instance().Core.Scene.GetUnit(targetID);
            if (pTarget == null)
            {
                return false;
            }

            CGeometry2D.CPoint posSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint posTarget = CGeometry2D.FloatV3ToPoint2(pTarget.Position.Coordinate);
            float dis = (float)CGeometry2D.Distance(posSelf, posTarget);
            // The approach margin is the larger of the target's radius and the regular skill's
            // padded range minus 0.5.
            BoundingBox pBoundBox = pTarget.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            float extRang = pBoundBox.Radius;
            float curRang = this.GetSkillRange(m_pUnit.RoleItem.RegularSkill) - 0.5f;
            if (curRang > extRang)
            {
                extRang = curRang;
            }

            // Within 2.5 of the margin, the jump is shortened to stop at the margin. For example,
            // distance 4 and margin 2 give a 2-unit jump toward the target. A unit already at the
            // margin (under 0.01 left) does not jump. Farther away, it jumps straight to the
            // target's position.
            if (dis <= 2.5f + extRang)
            {
                dis = dis - extRang;
                if (dis < 0.01f)
                {
                    return false;
                }
                //如果离目标太近，就走一段距离
                CGeometry2D.CPoint tempPoint = posTarget - posSelf;
                tempPoint *= dis / tempPoint.Length();
                posTarget = posSelf + tempPoint;
            }

            CanSmallJump = false;

            this.Core.PathMgr.RequestStartMove(m_pUnit, (float)posTarget.x, (float)posTarget.y, EMoveState.MOVE_STATE_SMALLJUMP);
            return true;
        }

        /// <summary>
        /// 停止技能蓄力类型的移动
        /// </summary>
        public void StopSkillCharge()
        {
            // Ends a charge and brings back the AI type the unit would have had, using the same
            // rules as LoadAi. NPCs that are not normal, elite or boss keep EAT_SKILLCHARGE.
            Core.PathMgr.StopMove(m_pUnit, true);

            //如果是技能移动，从Ai类型上替换回来 modify 20101130 技能移动相关行为不重新载入Ai类型/UnLoadAllAi
            if (m_pSkillChargeAiCtrl != null)
            {
                m_pSkillChargeAiCtrl.UnInit();
            }

            if (EUnitType.EUT_HERO == m_pUnit.UnitType
                && CSingletonCore.Instance().Core.Scene != null)
            {
                // In OFFLINE_ARENA, ZHENGBA and TAOHUA, only the local hero in TAOHUA follows the
                // auto-play state; everyone else returns to arena auto.
                if (CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_OFFLINE_ARENA ||
                    CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_ZHENGBA ||
                    CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_TAOHUA
                )
                {
                    if (CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_TAOHUA && IsCurHero())
                    {
                        if (EAutoPlayState.EAPS_NOAI != Core.GetAiState(CSingletonCore.Instance().Core.Scene.MapCfg.MapType))
                        {
                            if (Core.GetAiState(CSingletonCore.Instance().Core.Scene.MapCfg.MapType) == EAutoPlayState.EAPS_NOSKILL)
                            {
                                // 只释放普通攻击
                                if (this.m_pAutoPlayAiCtrl == null)
                                {
                                    this.m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, true);
                                }
                                else
                                {
                                    this.m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, true);
                                }
                            }
                            else
                            {
                                if (this.m_pAutoPlayAiCtrl == null)
                                {
                                    this.m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, false);
                                }
                                else
                                {
                                    this.m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, false);
                                }
                            }
                            // 自动战斗时要进行战斗距离的计算
                            this.m_pAutoPlayAiCtrl.Init();
                            m_nAiType = EAiType.EAT_AUTOPLAY;
                        }
                        else
                        {
                            if (this.m_pAutoAttackAiCtrl == null)
                            {
                                this.m_pAutoAttackAiCtrl = new CAutoAttackAiCtrl(m_pUnit);
                            }

                            m_pAutoAttackAiCtrl.Init();
                            m_nAiType = EAiType.EAT_AUTOATTACK;
                        }
                    }
                    else
                    {
                        if (this.m_pArenaAutoAiCtrl == null)
                        {
                            this.m_pArenaAutoAiCtrl = new CArenaAutoAiCtrl(m_pUnit);
                        }

                        m_pArenaAutoAiCtrl.Init(false);
                        m_nAiType = EAiType.EAT_ARENAAUTO;
                    }

                }
                else
                {
                    // On other maps auto play comes back when the state is not NOAI and the unit
                    // is either the local hero or in an offline scene. Otherwise heroes flagged as
                    // arena AI return to arena auto, and the rest to auto-attack.
                    if (EAutoPlayState.EAPS_NOAI != Core.GetAiState(CSingletonCore.Instance().Core.Scene.MapCfg.MapType) &&
                        ((Core.Account.CurHero != null && m_pUnit.UnitID == Core.Account.CurHero.UnitID) || CSingletonCore.Instance().Core.Scene.IsOnlineScene == false))
                    {
                        if (Core.GetAiState(CSingletonCore.Instance().Core.Scene.MapCfg.MapType) == EAutoPlayState.EAPS_NOSKILL)
                        {
                            //自动战斗只释放普通攻击
                            if (this.m_pAutoPlayAiCtrl == null)
                            {
                                this.m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, true);
                            }
                            else
                            {
                                this.m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, true);
                            }
                        }
                        else
                        {
                            //自动战斗释放普有技能
                            if (this.m_pAutoPlayAiCtrl == null)
                            {
                                this.m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, false);
                            }
                            else
                            {
                                this.m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, false);
                            }
                        }
                        // 自动战斗时要进行战斗距离的计算
                        this.m_pAutoPlayAiCtrl.Init();
                        m_nAiType = EAiType.EAT_AUTOPLAY;
                    }
                    else if (m_bIsArenaAI == true && (Core.Account.CurHero == null || m_pUnit.UnitID != Core.Account.CurHero.UnitID))
                    {
                        // Only heroes that LoadAi flagged with m_bIsArenaAI, and that are not the
                        // local hero, come back as arena auto.
                        if (this.m_pArenaAutoAiCtrl == null)
                        {
                            this.m_pArenaAutoAiCtrl = new CArenaAutoAiCtrl(m_pUnit);
                        }

                        m_pArenaAutoAiCtrl.Init(false);
                        m_nAiType = EAiType.EAT_ARENAAUTO;
                    }
                    else
                    {
                        if (this.m_pAutoAttackAiCtrl == null)
                        {
                            this.m_pAutoAttackAiCtrl = new CAutoAttackAiCtrl(m_pUnit);
                        }

                        m_pAutoAttackAiCtrl.Init();
                        m_nAiType = EAiType.EAT_AUTOATTACK;
                    }
                }
            }
            else if (ENpcType.ENT_NORMAL_NPC == m_pUnit.NpcType ||
                        ENpcType.ENT_ELITE_NPC == m_pUnit.NpcType ||
                        ENpcType.ENT_BOSS == m_pUnit.NpcType)
            {
                // The first time, the NPC controller is created and initialised. After that, the
                // script AI is rebuilt and started instead; if creating it fails, the method
                // returns and the type stays EAT_SKILLCHARGE.
                if (this.m_pNpcAiCtrl == null)
                {
                    this.m_pNpcAiCtrl = new CNpcAiCtrl(m_pUnit);
                    m_pNpcAiCtrl.Init();
                }
                else
                {
                    //技能移动使用特殊的Npc AI
                    if (m_pUnit.NpcType == ENpcType.ENT_TRAP)
                    {
                        if (!CreateAi("npctrapai"))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!CreateAi("npccommonai"))
                        {
                            return;
                        }
                    }

                    StartAi();
                }
                m_nAiType = EAiType.EAT_NPC;
            }
        }


        /// <summary>
        /// 开始自动战斗 modify 20101130 不重新载入Ai类型/UnLoadAllAi
        /// </summary>
        /// <param name="bOnlyGeneral">是否只放普通攻击</param>
        public void StartAutoPlay(bool bOnlyGeneral)
        {
            //先清理旧的m_AiMgr
            if (m_nAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                // Only an active auto-attack controller is torn down. The auto-play controller is
                // reused through InitAsCreate when it exists, and the account's auto-play state is
                // not written here, unlike in Init.
                m_pAutoAttackAiCtrl.UnInit();
            }


            if (m_pAutoPlayAiCtrl == null)//没有创建
            {
                m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, bOnlyGeneral);
            }
            else
            {
                //创建了，要重新做下初始化，这里只是初始化连招
                m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, bOnlyGeneral);
            }

            m_pAutoPlayAiCtrl.Init();
            m_nAiType = EAiType.EAT_AUTOPLAY;
        }

        /// <summary>
        /// 结束自动战斗
        /// </summary>
        public void StopAutoPlay()
        {
            //先清理旧的m_AiMgr
            if (m_nAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                // The auto-attack controller is reused if it exists, and the unit is stopped so it
                // does not keep walking toward an AI-chosen destination.
                m_pAutoPlayAiCtrl.UnInit();
            }

            if (m_pAutoAttackAiCtrl == null)
            {
                m_pAutoAttackAiCtrl = new CAutoAttackAiCtrl(m_pUnit);
            }

            m_pAutoAttackAiCtrl.Init();
            m_nAiType = EAiType.EAT_AUTOATTACK;

            //直接停止移动
            StopMove();
        }

        /// <summary>
        /// 开始恐惧
        /// </summary>
        public void StartAfraid()
        {
            // Fear movement is computed here only offline, and only when the unit that caused it
            // still exists.
            if (m_pUnit.Scene == null)
            {
                return;
            }

            if (m_pUnit.Scene.IsOnlineScene == true)
            {
                return;
            }

            CUnit pTmpUnit = m_pUnit.Scene.GetUnit(m_dwChangerID);
            if (pTmpUnit == null)
            {
                return;
            }

            // Flees along the vector from the fear source to the unit, probing up to one vector
            // length further. For example, a source at (0,0) and the unit at (3,4) probe toward
            // (6,8). A vector shorter than 0.05 gives no direction, so nothing happens.
            CGeometry2D.CPoint pt1 = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint pt2 = CGeometry2D.FloatV3ToPoint2(pTmpUnit.Position.Coordinate);
            CGeometry2D.CPoint pt3 = pt1 - pt2;
            if (pt3.Length() < 0.05f)
            {
                return;
            }

            // The unit runs to the farthest walkable point along that line, and any skill is
            // cancelled after the move request.
            CGeometry2D.CPoint pt4 = m_pUnit.Scene.GetNavigate().FindLongestWalkable(pt1, pt3 + pt1, true);
            m_pUnit.Core.PathMgr.RequestStartMove(m_pUnit, (float)pt4.x, (float)pt4.y, EMoveState.MOVE_STATE_WALK);

            StopSkillImmediately();
        }

        /// <summary>
        /// Path业务处理中每帧对恐惧行为进行了计算
        /// </summary>
        /// <param name="src"></param>
        /// <param name="tar"></param>
        public void StartAfraidByPoint(CGeometry2D.CPoint src, CGeometry2D.CPoint tar)
        {
            if (m_pUnit.Scene == null)
            {
                return;
            }

            // Moves toward tar while ignoring src, then cancels the running skill.
            m_pUnit.Core.PathMgr.RequestStartMove(m_pUnit, (float)tar.x, (float)tar.y, EMoveState.MOVE_STATE_WALK);
            //有可能是技能移动，如果是直接移除获得的”之前状态“有可能导致错误
            StopSkillImmediately();
        }

        /// <summary>
        /// 是否处于恐惧和昏睡状态
        /// </summary>
        /// <returns></returns>
        public bool IsInSpecialStatus()
        {
            // True while any stun, sleep, freeze or dread application is still active.
            return (m_nIsAfraid > 0 || m_nStunOrSleep > 0);
        }

        /// <summary>
        /// 改我我的状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="val"></param>
        public void ChangeSpecialStatus(EUnitStatus status, bool val, UInt32 changerID)
        {
            //当前的控制器是可能继续剩余的时间
            if (val)
            {
                // Stun, sleep and freeze share one counter. The first application fires OnSleep
                // and ends a running charge. Every application adds 1 to the counter and to
                // CanOperate.
                if (EUnitStatus.Stun == status
                    || EUnitStatus.Sleep == status
                    || EUnitStatus.Freeze == status)
                {

                    if (m_nStunOrSleep == 0)
                    {
                        FireEvent("OnSleep");
                        if (m_nAiType == EAiType.EAT_SKILLCHARGE)
                        {
                            StopSkillCharge();
                        }
                    }
                    m_nStunOrSleep++;
                    m_pUnit.CanOperate += 1;

                }
                else if (EUnitStatus.Dread == status)
                {
                    // Dread records who caused it. The first application halves the unit's speed
                    // and fires OnAfraid, and every application adds 1 to the counter and to
                    // CanOperate.
                    m_dwChangerID = changerID;
                    if (m_nIsAfraid == 0)
                    {
                        m_pUnit.UnitSpeedXiShu = 0.5f;
                        FireEvent("OnAfraid");
                    }
                    m_nIsAfraid++;
                    m_pUnit.CanOperate += 1;
                }
            }
            else
            {
                if (EUnitStatus.Stun == status
                     || EUnitStatus.Sleep == status
                     || EUnitStatus.Freeze == status)
                {
                    // Each removal undoes one application. The unit returns to battle only when
                    // both counters reach 0; for example, a stun ending while dread is active
                    // fires nothing.
                    m_nStunOrSleep--;
                    m_pUnit.CanOperate -= 1;
                    // When both counters are clear, a hero change queued while the unit was
                    // disabled is carried out now.
                    if (m_nStunOrSleep == 0 && m_nIsAfraid == 0)
                    {
                        FireEvent("ReturnBattle");
                        OnCanChangeChange();
                    }

                }
                else if (EUnitStatus.Dread == status)
                {
                    m_nIsAfraid--;
                    m_pUnit.CanOperate -= 1;
                    if (m_nIsAfraid == 0 && m_nStunOrSleep == 0)
                    {
                        // The speed factor goes back to 1 only on this path, when the last dread
                        // ends with no stun left.
                        m_pUnit.UnitSpeedXiShu = 1f;
                        FireEvent("ReturnBattle");
                        OnCanChangeChange();
                    }
                }
            }
        }

        // 使用缓存技能的Heroid进行换角色
        public void BufferChangeHero(UInt32 roleID, Boolean isSystem)
        {
            //如果不是当前英雄，就跳过
            if (m_pUnit.UnitID != Core.Account.CurHero.UnitID)
            {
                // Only the local hero queues a change. It waits here until OnCanChangeChange runs
                // after a skill or a status ends.
                return;
            }

            m_dwNextChangeHero = roleID;
            m_bNextChangeIsSystem = isSystem;
        }

        // 通知可以切换角色
        public void OnCanChangeChange()
        {
            // Runs after a skill chain or a disabling status ends. It goes ahead only for the
            // local hero with a hero change queued.
            if (IsUnInit)
            {
                return;
            }

            //如果没有有效的HeroID的时候，就跳过
            if (Core.Account.CurHero == null)
            {
                return;
            }
            //如果不是当前英雄，就跳过
            if (m_pUnit.UnitID != Core.Account.CurHero.UnitID)
            {
                return;
            }
            if (m_dwNextChangeHero == 0)
            {
                return;
            }

            StopSkillImmediately();

            // The running skill was cancelled above. The queue is cleared on Success or Wait; any
            // other result leaves the hero queued for the next chance.
            EChangeHeroResult res = Core.Account.ChangeHero(m_dwNextChangeHero, m_bNextChangeIsSystem, false);
            if (EChangeHeroResult.Success == res || EChangeHeroResult.Wait == res)
            {
                m_dwNextChangeHero = 0;
            }
        }



        public void OnRealCanMove()
        {
            // Forwards the can-move notice to the active player controller only.
            if (AiType == EAiType.EAT_AUTOATTACK && AutoAttackAiCtrl != null)
            {
                AutoAttackAiCtrl.OnCanMove();
            }

            if (AiType == EAiType.EAT_AUTOPLAY && AutoPlayAiCtrl != null)
            {
                AutoPlayAiCtrl.OnCanMove();
            }
        }

        /// <summary>
        /// 开始搜寻是否能够移动
        /// </summary>
        public void StartCanMoveTimer()
        {
            // Guards against scheduling the timer twice; StopCanMoveTimer clears the flag and
            // kills the timer.
            if (m_bIsOnCanMoveRunning)
            {
                return;
            }
            m_bIsOnCanMoveRunning = true;
            m_pOnUnitCanMoveTimer.Bind(this);
            Core.TimerMgr.SetTimer(m_pOnUnitCanMoveTimer, "CUnitAiMgr::COnUnitCanMoveTimer StartCanMoveTimer", 1, 1, 151);
        }

        public void StopCanMoveTimer()
        {
            if (!m_bIsOnCanMoveRunning)
            {
                return;
            }
            m_bIsOnCanMoveRunning = false;
            Core.TimerMgr.KillTimer(m_pOnUnitCanMoveTimer);
        }

        /// <summary>
        /// 开始监听消息
        /// </summary>
        public static void StartAddHandler()
        {
            //监听Casting的信息
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.SkillEnd, new MessageHandlerDelegate(OnSkillEnd));
            // Handlers are static and registered once for all units. Each one finds the unit's
            // manager through the message.
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.SkillHit, new MessageHandlerDelegate(OnSkillHit));
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.PlayerOperate, new MessageHandlerDelegate(OnPlayerOper));
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.SkillBegin, new MessageHandlerDelegate(OnSkillStart));
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.StatusChanged, new MessageHandlerDelegate(OnStatusChanged));
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.OnCanMove, new MessageHandlerDelegate(OnCanMove));
        }

        public static void EndRemoveHandle()
        {
            // Removes the same six handlers with new delegate instances that point at the same
            // static methods.
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.SkillEnd, new MessageHandlerDelegate(OnSkillEnd));
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.SkillHit, new MessageHandlerDelegate(OnSkillHit));
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.PlayerOperate, new MessageHandlerDelegate(OnPlayerOper));
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.SkillBegin, new MessageHandlerDelegate(OnSkillStart));
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.StatusChanged, new MessageHandlerDelegate(OnStatusChanged));
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.OnCanMove, new MessageHandlerDelegate(OnCanMove));
        }

        private static void OnCanMove(Message msg)
        {
            // Forwards the can-move message to the unit's own manager.
            OnCanMoveMsg pMsg = msg as OnCanMoveMsg;
            CUnit pUnit = pMsg.Unit;

            if (null != pUnit)
            {
                pUnit.UnitAiMgr.OnRealCanMove();
            }
        }

        private static void OnStatusChanged(Message msg)
        {
            UnitStatusMessage ptr = msg as UnitStatusMessage;
            CUnit unit = ptr.Status.Owner;
            if (null != unit)
            {
                // Status changes after UnInit are ignored, so the counters and CanOperate are not
                // changed on a torn-down manager.
                if (unit.UnitAiMgr.IsUnInit)
                {
                    return;
                }
                unit.UnitAiMgr.ChangeSpecialStatus(ptr.StatusType, ptr.Value, ptr.Status.ChangerID);
            }
        }

        /// <summary>
        /// 技能开始时触发
        /// </summary>
        /// <param name="msg"></param>
        private static void OnSkillStart(Message msg)
        {
            // Only exclusive skills update the AI state; non-exclusive ones, such as normal
            // attacks, return at once.
            CUnit pUnit = (msg as SkillBeginMessage).Caster;

            //只管理阻塞技能
            if (!(msg as SkillBeginMessage).Skill.Exclusive)//普通攻击
            {
                return;
            }

            if (null != pUnit && pUnit.UnitAiMgr != null)
            {
                if (pUnit.UnitAiMgr.IsUnInit)
                {
                    return;
                }
                Skill pSkill = (msg as SkillBeginMessage).Skill;
                // Copies the skill's per-cast rules into the manager, so later move, roll and
                // interrupt checks follow the skill now running.
                pUnit.UnitAiMgr.AutoSteering = pSkill.AutoSteering;
                pUnit.UnitAiMgr.CanMoveWithSkill = pSkill.Movable;
                pUnit.UnitAiMgr.CanDoubleClickWithSkill = pSkill.CanRoll;
                pUnit.UnitAiMgr.CanInterruptible = pSkill.Interruptible;
                pUnit.UnitAiMgr.CanInterruptByRoll = pSkill.InterruptByRoll;
                pUnit.UnitAiMgr.CanRotateInSkill = pSkill.AlwaysAim;
                pUnit.UnitAiMgr.m_nHasJoyStick = false;

                //发送技能开始的时候，当前角色的位置
                //这段代码会在施放技能的时候发送自己的位置，在施放技能的时候。
                //主要是为了解决老机器上服务器的和客户机位置不一致的问题
                //目前有一个问题是：如果技能开始的时候，用户是移动了，是否会出现服务器的位置和客户机的持续不一致的临时现象
                pUnit.SendPos();
                // Marks the unit as casting, which IsCasting reports in online scenes, right after
                // the position is sent.
                pUnit.UnitAiMgr.IsCastingTag = true;


                // Tells the active player controller whether the skill is a regular one.
                if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
                    && pUnit.UnitAiMgr.AutoAttackAiCtrl != null)
                {
                    pUnit.UnitAiMgr.AutoAttackAiCtrl.OnSkillStart(pSkill.IsRegular);
                }
                else
                {
                    if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY
                        && pUnit.UnitAiMgr.AutoPlayAiCtrl != null)
                    {
                        pUnit.UnitAiMgr.AutoPlayAiCtrl.OnSkillStart(pSkill.IsRegular);
                    }
                }

                // In online scenes an NPC is stopped when it starts a skill.
                if (CSingletonCore.Instance().Core.Scene != null
                    && CSingletonCore.Instance().Core.Scene.IsOnlineScene
                    && pUnit.UnitType == EUnitType.EUT_NPC)
                {
                    CSingletonCore.Instance().Core.PathMgr.StopMove(pUnit, true);
                }
            }
        }

        /// <summary>
        /// 技能结束时触发
        /// </summary>
        /// <param name="msg"></param>
        private static void OnSkillEnd(Message msg)
        {
            // Non-exclusive skills only notify a bullet whose own skill has ended with no next
            // state.
            CUnit pUnit = (msg as SkillEndMessage).Caster;             // 谁用的技能

            //只管理阻塞技能
            if (!(msg as SkillEndMessage).Skill.Exclusive)
            {
                // The bullet is told only when the ended skill is its own and no next state
                // follows.
                if ((msg as SkillEndMessage).NextSkill == null &&
                    pUnit.UnitAiMgr.AiType == EAiType.EAT_BULLET &&
                     pUnit.UnitAiMgr.BulletAiCtrl != null)
                {
                    if ((msg as SkillEndMessage).Skill.ID == pUnit.UnitAiMgr.BulletAiCtrl.SkillID)
                    {
                        pUnit.UnitAiMgr.BulletAiCtrl.OnSkillEnd();
                    }
                }
                return;
            }

            if (null != pUnit && pUnit.UnitAiMgr != null)
            {
                //状态为空，则技能结束并转身
                if ((msg as SkillEndMessage).NextSkill == null)
                {
                    // 该Unit的技能使用完毕
                    pUnit.UnitAiMgr.OnCanChangeChange();
                    {

                        // At the end of the chain the long-press flag, the rotate timer's skill,
                        // the skill process, the interrupt flags and the casting tag are reset.
                        // This happens before the IsUnInit check, so a torn-down unit is left
                        // clean too.
                        pUnit.UnitAiMgr.IsLongPressSkill = false;

                        //技能完毕后重新计算
                        if (pUnit == pUnit.Core.Account.CurHero)
                        {
                            pUnit.Core.PlayerAiTimer.m_pRotateUnitTimer.SetSkill(0);
                        }
                        pUnit.UnitAiMgr.SkillProcess = null;

                        //技能执行完之后开启打断
                        pUnit.UnitAiMgr.CanInterruptible = true;
                        pUnit.UnitAiMgr.CanInterruptByRoll = false;
                        pUnit.UnitAiMgr.IsCastingTag = false;
                        if (pUnit.UnitAiMgr.IsUnInit)
                        {
                            return;
                        }

                        
                        // A unit still in hit-rush state goes back to standing when its skill
                        // ends.
                        if(pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
                        {
                            pUnit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                        }
                        //释放SKILL
                        if (EAiType.EAT_NPC == pUnit.UnitAiMgr.m_nAiType
                            && pUnit.UnitAiMgr.NpcAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.NpcAiCtrl.OnSkillEnd();
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
                            && pUnit.UnitAiMgr.AutoAttackAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoAttackAiCtrl.OnSkillEnd();

                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_BULLET
                                   && pUnit.UnitAiMgr.BulletAiCtrl != null)
                        {
                            if ((msg as SkillEndMessage).Skill.ID == pUnit.UnitAiMgr.BulletAiCtrl.SkillID)
                            {
                                pUnit.UnitAiMgr.BulletAiCtrl.OnSkillEnd();
                            }
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY &&
                                   pUnit.UnitAiMgr.AutoPlayAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoPlayAiCtrl.OnSkillEnd();
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE
                                   && pUnit.UnitAiMgr.SkillChargeAiCtrl != null)
                        {
                            ((CSkillChargeAiCtrl)pUnit.UnitAiMgr.SkillChargeAiCtrl).OnSkillEnd();
                        }
                    }
                }
                else
                {
                    // Moving on to a next state: a regular skill lets a queued hero change happen
                    // between states.
                    if ((msg as SkillEndMessage).Skill.IsRegular)
                    {
                        pUnit.UnitAiMgr.OnCanChangeChange();
                    }

                    //技能切换后，根据是boolean值确定是否需要进行转向
                    if (pUnit.RotateOnSkillStateChange)
                    {
                        // Units that rotate on state change re-aim through BeforeRealCastSkill
                        // with the next state's id, as a chained state with server notification,
                        // before their controller is told.
                        if (pUnit.UnitAiMgr.IsUnInit)
                        {
                            return;
                        }
                        // statesChange is true here, so a non-regular state reached more than 100
                        // ms after the press keeps its aim.
                        pUnit.UnitAiMgr.BeforeRealCastSkill((msg as SkillEndMessage).NextSkill.ID, true, true);
                        if (EAiType.EAT_NPC == pUnit.UnitAiMgr.m_nAiType
                        && pUnit.UnitAiMgr.NpcAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.NpcAiCtrl.OnSkillStateChanged();
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
                            && pUnit.UnitAiMgr.AutoAttackAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoAttackAiCtrl.OnSkillStateChanged((msg as SkillEndMessage).Skill.AutoSteering);
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY
                            && pUnit.UnitAiMgr.AutoPlayAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoPlayAiCtrl.OnSkillStateChanged((msg as SkillEndMessage).Skill.AutoSteering);
                        }
                    }
                    //如果不需要进行转向得情况下，判断unit是否死亡，如果死亡，则不在实施其他状态
                    else
                    {
                        // Without rotation the player controller only checks whether its target
                        // has died.
                        if (pUnit.UnitAiMgr.IsUnInit)
                        {
                            return;
                        }
                        if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
                              && pUnit.UnitAiMgr.AutoAttackAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoAttackAiCtrl.CheckUnitDead();
                        }
                        else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY
                              && pUnit.UnitAiMgr.AutoPlayAiCtrl != null)
                        {
                            pUnit.UnitAiMgr.AutoPlayAiCtrl.CheckUnitDead();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 技能命中时触发
        /// </summary>
        /// <param name="msg"></param>
        private static void OnSkillHit(Message msg)
        {
            CUnit pUnit = (msg as SkillHitMessage).Caster;             // 谁用的技能

            if (null == pUnit || pUnit.UnitAiMgr == null)
            {
                return;
            }

            SkillHitMessage hitMsg = (msg as SkillHitMessage);
            if (pUnit.UnitAiMgr.IsUnInit)
            {
                return;
            }

            if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
             && pUnit.UnitAiMgr.AutoAttackAiCtrl != null)
            {
                pUnit.UnitAiMgr.AutoAttackAiCtrl.OnSkillHit();
            }
            else if (pUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY
                  && pUnit.UnitAiMgr.AutoPlayAiCtrl != null)
            {
                pUnit.UnitAiMgr.AutoPlayAiCtrl.OnSkillHit();
            }
#region 对怪单机统计
            // Adds up damage dealt by casters whose faction, or whose owner's faction, matches
            // entry 1 of the system faction table, into the arena controller's total. REAL_ZHENGBA
            // maps are not counted.
            SystemFactionConf pSystemFaction = hitMsg.Caster.Core.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
            if (pSystemFaction != null)
            {
                if (pSystemFaction.m_wFactionID1 == hitMsg.Caster.FactionID ||
                    (hitMsg.Caster.Owner != null && pSystemFaction.m_wFactionID1 == hitMsg.Caster.Owner.FactionID))
                {
                    CArenaSceneController arenaController =
                            hitMsg.Caster.Scene.SceneController as CArenaSceneController;
                    if (arenaController != null)
                    {
                        if (hitMsg.Caster.Scene.MapCfg.MapType != EMapType.EMT_REAL_ZHENGBA)
                        {
                            arenaController.AllDamage = arenaController.AllDamage + (uint)hitMsg.Damage;
                        }
                    }
                }
            }
#endregion

#region 修改老杀不死bug 2011-04-02

            if (null == hitMsg.Caster || null == hitMsg.Target)
            {
                return;
            }

            // Counts, per NPC template, how often NPCs hit a unit of the local account. The first
            // hit adds an entry with 1.
            ulong targetId = hitMsg.Target.AccountID;
            if (hitMsg.Caster.UnitType == EUnitType.EUT_NPC && targetId == pUnit.Core.Account.GetAccountID())
            {
                if (pUnit.Scene.HitByNpcCount.ContainsKey(hitMsg.Caster.UnitTemplate.ID))
                    pUnit.Scene.HitByNpcCount[hitMsg.Caster.UnitTemplate.ID]++;
                else
                    pUnit.Scene.HitByNpcCount.Add(hitMsg.Caster.UnitTemplate.ID, 1);
            }
#endregion
        }

        private static void OnPlayerOper(Message msg)
        {
        }

        public bool StartPointWalk(CGeometry2D.CPoint oMoveDest)
        {
            // Stops the unit and its skill. If it is already point-walking, only the destination
            // changes; otherwise the current AI is unloaded and the point-walk controller is
            // reused, initialised and started.
            Core.PathMgr.StopMove(m_pUnit, true);
            this.StopSkillImmediately();
            if (m_nAiType == EAiType.EAT_POINTWALK)
            {
                m_oMoveDest = oMoveDest;
                return true;
            }

            UnLoadAllAi();
            m_oMoveDest = oMoveDest;
            m_nAiType = EAiType.EAT_POINTWALK;
            if (this.m_pPointWalkAiCtrl == null)
            {
                this.m_pPointWalkAiCtrl = new CPointWalkAiCtrl(m_pUnit);
            }

            m_pPointWalkAiCtrl.Init();
            m_pPointWalkAiCtrl.Start();
            return true;
        }

        public bool ReturnNpcAi()
        {
            // Restores NPC AI: the controller is created the first time, and later the script AI
            // is recreated and started. Returns false if creating the script AI fails, with the
            // type already set to EAT_NPC.
            Core.PathMgr.StopMove(m_pUnit, true);
            UnLoadAllAi();
            m_nAiType = EAiType.EAT_NPC;
            if (this.m_pNpcAiCtrl == null)
            {
                this.m_pNpcAiCtrl = new CNpcAiCtrl(m_pUnit);
                m_pNpcAiCtrl.Init();
            }
            else
            {
                //技能移动使用特殊的Npc AI
                if (m_pUnit.NpcType == ENpcType.ENT_TRAP)
                {
                    if (!CreateAi("npctrapai"))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CreateAi("npccommonai"))
                    {
                        return false;
                    }
                }
                StartAi();
            }
            // The unit is stopped again after the new AI starts.
            Core.PathMgr.StopMove(m_pUnit, true);
            return true;
        }

        /// <summary>
        /// for sprite skill
        /// </summary>
        /// <returns></returns>
        public bool AttackNeighbor()
        {
            // Only a bullet with a controller can attack its neighbour.
            if (m_nAiType != EAiType.EAT_BULLET)
            {
                return false;
            }

            if (BulletAiCtrl == null)
            {
                return false;
            }

            return BulletAiCtrl.AttackNeighbor();
        }

        /// <summary>
        /// 改变英雄跟寻目标
        /// </summary>
        /// <returns></returns>
        public bool ChangeFollowPoint()
        {
            //如果没有跟随，则跳过此步骤
            if (!m_bIsFollowing)
            {
                // Works only while following, with a scene and an active point-walk controller.
                return false;
            }

            //如果基础地图为空时，也跳过
            if (m_pUnit.Scene == null)
            {
                return false;
            }

            if (m_nAiType != EAiType.EAT_POINTWALK || m_pPointWalkAiCtrl == null)
            {
                return false;
            }

            // In point mode the stored follow point becomes the destination, and the script is
            // told through OnChangePoint.
            if (m_bIsInFollowPoint == true)
            {
                this.m_oMoveDest.x = this.m_oFollowPoint.x;
                this.m_oMoveDest.y = this.m_oFollowPoint.y;
                this.FireEvent("OnChangePoint");
                return true;
            }

            // In user mode the destination is the local hero's position. Once the controller
            // reports it has reached its target, the unit's own position is used, so it stays
            // where it is.
            CUnit pTragetUnit = Core.Account.CurHero;
            if (this.m_pPointWalkAiCtrl.m_bReachTarget)
            {
                pTragetUnit = m_pUnit;
            }

            if (pTragetUnit == null)
            {
                return false;
            }

            this.m_oMoveDest.x = pTragetUnit.Position.Coordinate.m_fX;
            this.m_oMoveDest.y = pTragetUnit.Position.Coordinate.m_fZ;
            FireEvent("OnChangePoint");
            return true;
        }

        /// <summary>
        /// 开始跟随英雄
        /// </summary>
        /// <returns></returns>
        public bool StartFollow()
        {
            // Calling it again while already following the user does nothing and returns true.
            if (m_bIsInFollowUser)
            {
                return true;
            }

            m_bIsInFollowUser = true;
            m_bIsInFollowPoint = false;
            m_pFollowUnitTimer.Bind(this);
            Core.TimerMgr.SetTimer(m_pFollowUnitTimer, "CUnitAiMgr::CFollowUnitTimer StartFollow", 100);
            return true;
        }

        /// <summary>
        /// 结束跟随英雄
        /// </summary>
        /// <returns></returns>
        public bool StopFollow()
        {
            // Stopping kills the shared timer and hands the unit back to NPC AI.
            if (!m_bIsInFollowUser && !m_bIsInFollowPoint)
            {
                return true;
            }

            m_bIsInFollowUser = false;
            m_bIsInFollowPoint = false;
            Core.TimerMgr.KillTimer(m_pFollowUnitTimer);
            ReturnNpcAi();
            return true;
        }

        /// <summary>
        /// 开始跟寻坐标点
        /// </summary>
        /// <param name="destPoint"></param>
        public bool StartFollowPoint(CGeometry2D.CPoint destPoint)
        {
            // Already following a point: only the coordinates are updated and the timer keeps
            // running.
            if (m_bIsInFollowPoint)
            {
                this.m_oFollowPoint.x = destPoint.x;
                this.m_oFollowPoint.y = destPoint.y;
                return true;
            }

            m_bIsInFollowPoint = true;
            m_bIsInFollowUser = false;
            this.m_oFollowPoint.x = destPoint.x;
            this.m_oFollowPoint.y = destPoint.y;
            m_pFollowUnitTimer.Bind(this);
            Core.TimerMgr.SetTimer(m_pFollowUnitTimer, "CUnitAiMgr::CFollowUnitTimer StartFollow", 100);
            return true;
        }


        /// <summary>
        /// 技能后摇
        /// </summary>
        /// <param name="nappTime"></param>
        public void AddNappAfterSkill(int nappTime)
        {
            // Arms a one-shot pause that GetNappTimeAfterSkill returns once.
            m_bHasNappAfterSkill = true;
            m_nAfterSkillNappTime = nappTime;
        }


        /// <summary>
        /// 获取技能停顿时间
        /// </summary>
        /// <returns></returns>
        public int GetNappTimeAfterSkill()
        {
            // Disarms after the read, so each pause is applied only once.
            if (!m_bHasNappAfterSkill)
            {
                return 0;
            }

            m_bHasNappAfterSkill = false;
            return m_nAfterSkillNappTime;
        }

        /// <summary>
        /// 竞技场准备时间
        /// </summary>
        /// <returns></returns>
        public double GetAreanWaitTime()
        {
            // Arena auto always waits 5000 ms; on its first call it stamps the scene's first-AI
            // tick. Auto play waits for whatever remains of 5500 ms since that tick, but at least
            // 100. For example, 2000 ms elapsed gives 3500, and more than 5400 gives 100.
            if (m_nAiType == EAiType.EAT_ARENAAUTO && m_pArenaAutoAiCtrl != null)
            {
                if (m_pArenaAutoAiCtrl.m_bIsFirst)
                {
                    if (Core.Scene != null)
                    {
                        Core.Scene.m_nFirstAiTick = Environment.TickCount;
                    }
                }
                return 5000;
            }
            else if (m_nAiType == EAiType.EAT_AUTOPLAY)
            {
                if (Core.Scene != null)
                {
                    int tickNow = Environment.TickCount;
                    if (tickNow - Core.Scene.m_nFirstAiTick > 5400)
                    {
                        return 100;
                    }
                    else
                    {
                        return 5500 - (tickNow - Core.Scene.m_nFirstAiTick);
                    }
                }

            }


            return 100;
        }

        /// <summary>
        /// 跑技能的时候终止转向
        /// </summary>
        /// <returns></returns>
        public bool AlwaysAim()
        {
            // True only while a skill is casting and that skill asked to keep aiming (AlwaysAim).
            if (IsCasting() && m_bCanRotateInSkill)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清除挂机目标
        /// </summary>
        /// <returns></returns>
        public bool ClearTarget()
        {
            // Only auto play keeps a target that can be cleared this way.
            if (m_nAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.TargetUnitID = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断目标Unit是否非敌对
        /// </summary>
        /// <param name="targetID"></param>
        /// <returns></returns>
        public bool CheckTargetFaction(uint targetID)
        {
            // Reports true (not hostile) unless the target exists and is an enemy, so a missing
            // scene or unit counts as not hostile.
            if (Core.Scene == null)
            {
                return true;
            }

            CUnit pTmpUnit = Core.Scene.GetUnit(targetID);
            if (pTmpUnit == null)
            {
                return true;
            }

            if (m_pUnit.GetRelation(pTmpUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 【不太严格的意思】//判断是否当前英雄控制
        /// </summary>
        /// <returns></returns>
        public bool IsCurHero()
        {
            // Online, before a current hero is set, a unit of the local account still counts as
            // the current hero.
            if (Core.Account == null || Core.Account.CurHero == null || m_pUnit == null)
            {
                if (Core.Account != null && Core.Account.CurHero == null && m_pUnit != null && Core.Scene != null && Core.Scene.IsOnlineScene == true && m_pUnit.AccountID == Core.Account.GetAccountID())
                {
                    return true;
                }
                return false;
            }

            // Otherwise the unit must be the current hero by unit id and belong to the local
            // account.
            if (Core.Account.CurHero.UnitID == m_pUnit.UnitID && m_pUnit.AccountID == Core.Account.GetAccountID())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 双击删屏幕技能之前停步了
        /// </summary>
        public void StopSKillBeforeDoubleClick()
        {
            // Only when the running skill allows a roll to interrupt it: the skill is cancelled,
            // any charge is ended and the unit is stopped.
            if (!CanInterruptByRoll)
            {
                return;
            }

            StopSkillImmediately();
            if (AiType == EAiType.EAT_SKILLCHARGE)
            {
                StopSkillCharge();
            }
            StopMove();
        }
    }
}
