/*
 * Drives one role's horizontal movement in two phases joined by RequestMoveState. Input methods
 * build a waypoint list with the CoreProxy path finders, and Update hands the next waypoint to
 * CoreProxy.RequestMove while the state is MS_NULL, then marks it MS_REQUEST_ONE. HandleMove
 * stores a target and speed and sets MS_REQUEST_TWO, which lets FixedUpdate step the role toward
 * that target each physics tick through Move. When Move reports a blocking enemy, FixedUpdate
 * plans a short sidestep path ("move around"). Stops are deferred: a flag is raised, and
 * FixedUpdate calls StopUnitMove only after three ticks without walking.
 */
using UnityEngine;
using core;
using GameCore;

using System.Collections.Generic;

namespace BRAVANIA
{
    /// <summary>
    /// Holds the movement state of one Role. Update, FixedUpdate and the Start/Try input methods
    /// all read and write the same waypoint list, request state and counters, so each entry point
    /// resets the fields that the others depend on.
    /// </summary>
    public class RoleMove
    {
        /// <summary>
        /// Current step target set by HandleMove. FixedUpdate moves toward Position at Speed units
        /// per second, scaled by Time.fixedDeltaTime.
        /// </summary>
        public class MoveTargetStruct
        {
            public Vector2 Position;
            public float Speed;
            public EMoveState State;
        }

        private Role m_role;                                    // 所属的Role
        public List<Vector2> WayPoint;                       // 寻路节点
        /// <summary>
        /// Holds MOVE_STATE values cast to int. MS_NULL lets Update send the next waypoint,
        /// MS_REQUEST_ONE marks a request in flight, and MS_REQUEST_TWO lets FixedUpdate walk.
        /// </summary>
        public int RequestMoveState;                         // 当前请求状态
        public MoveTargetStruct MoveTarget;                  // 移动目的地以及速度状态等信息
        private float m_joystickAngle;                          // 摇杆方向朝向
        private bool m_isMoveByDir = false;                     // 按方向移动（手柄）
        private bool m_isMoveByDoubleClick = false;             // 双击按钮移动
        /// <summary>
        /// Final destination. It is used to replan after a detour, is pushed out of a blocker's
        /// radius on collision, and is compared in StartMoveByPoint to ignore repeated requests.
        /// </summary>
        private Vector2 m_moveTargetPoint = Vector2.zero;       // 最终移动目的
        /// <summary>
        /// Set when FixedUpdate plans a sidestep around a blocker. While it is set, Update requests
        /// moves at a 0.4 speed factor.
        /// </summary>
        private bool m_bMoveAround = false;
        /// <summary>
        /// Left true by the direction-move starters only when no path was found. Update clears it
        /// after its next request.
        /// </summary>
        private bool m_bHasNewDirRoute = false;
        public bool m_bSkillCharge = false;
        public bool m_bNoCrash = false;
        /// <summary>
        /// Counts sidesteps since the last new move. Every sixth one flips the side that is tried.
        /// </summary>
        private int m_nAroundTimes = 0;
        private float m_fAroundAngle = 0.0f;
        private List<Role> m_collideList = new List<Role>();    // 碰撞到的单位
        /// <summary>
        /// Move clamps each step to this length and ignores steps shorter than m_minMoveDistance.
        /// </summary>
        public float m_maxMoveDistance = 15.0f;                 // 最大每次移动距离
        public float m_minMoveDistance = 0.0001f;               // 最小每次移动距离
        /// <summary>
        /// Every new move sets this to 3, a collision resets it to 0, and each free step longer
        /// than 0.1 adds one. While it is at least 3 and the speed factor is full, Update requests
        /// moves with crash checks off.
        /// </summary>
        private int m_nNoCrashTimes = 3;
        /// <summary>
        /// Counts FixedUpdate ticks spent outside MS_REQUEST_TWO. A pending stop fires once it
        /// reaches 3.
        /// </summary>
        private int m_nNoWalkFrameCnt = 0;
        /// <summary>
        /// Pending-stop flag read by FixedUpdate. Walking clears it, and PrepareStop or a finished
        /// route sets it.
        /// </summary>
        private bool m_bIsNeedStop = false;
        private bool m_bIsAutoMove = false;                     // 一键挂机自动寻路
        public bool m_bIsSmallJump = false;                     // 一键挂机跳跃
        public int IsInSkillMove = 0;                           // 因为技能移动  0 - 常规
        public float m_lastAngle;
        /// <summary>
        /// Counts Update frames spent in MS_REQUEST_ONE, so that a request that never reaches
        /// MS_REQUEST_TWO does not stall the waypoint queue.
        /// </summary>
        public int m_nIsReqOneCount = 0;

        /// <summary>
        /// Hit rush times are in System.Environment.TickCount milliseconds. FixedUpdate can rebuild
        /// the end time from the current tick plus m_nHitRushAddTime.
        /// </summary>
        public int m_nHitRushStartTime;
        public int m_nHitRushEndTime;
        public int m_nHitRushAddTime;
        public RoleMove(Role r)
        {
            this.m_role = r;
        }

        public bool MoveByDoubleClick
        {
            get { return this.m_isMoveByDoubleClick; }
            set { this.m_isMoveByDoubleClick = value; }
        }

        public float JoystickAngle
        {
            get { return m_joystickAngle; }
            set { m_joystickAngle = value; }
        }

        public bool AutoMove
        {
            get { return m_bIsAutoMove; }
            set { m_bIsAutoMove = value; }
        }

        public bool MoveAround
        {
            get { return m_bMoveAround; }
            set { m_bMoveAround = value; }
        }

        public float AroundAngle
        {
            get { return m_fAroundAngle; }
            set { m_fAroundAngle = value; }
        }

        /// <summary>
        /// Read-only here. It is set by the direction-move starters and cleared by stops and
        /// double-click moves.
        /// </summary>
        public bool IsMoveByDir
        {
            get { return this.m_isMoveByDir; }
        }

        // 每次Update的更新
        public void Update()
        {
            // A new request is sent only when no request is pending and waypoints remain, so
            // waypoints go out one at a time.
            if (WayPoint != null && WayPoint.Count > 0 && RequestMoveState == (int)MOVE_STATE.MS_NULL)
            {
                // f is the speed factor passed to RequestMove. It is 1.0 for plain walking and 0.4
                // during a detour or an ongoing direction move.
                float f = 1.0f;
                bool bCrashEnabled = true;
                if (MoveAround || (!m_bHasNewDirRoute && m_isMoveByDir))
                {
                    f = 0.4f;
                    bCrashEnabled = true;
                    m_bHasNewDirRoute = false;
                }
                // For example, right after StartMoveByPoint m_nNoCrashTimes is 3 and f is 1.0, so
                // crashes are off. After a collision resets the counter to 0, crashes stay on
                // until three steps longer than 0.1 pass without a hit.
                if (m_nNoCrashTimes >= 3 && f >= 1.0f)
                {
                    bCrashEnabled = false;
                }

                EMoveState eMoveState = EMoveState.MOVE_STATE_WALK;
                // During skill charge the factor is scaled by Speed / 10000. For example, Speed
                // 15000 gives 1.5, or 0.6 on top of the 0.4 detour factor.
                if (m_bSkillCharge && m_role.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE
                    && m_role.CoreUnit.UnitAiMgr.SkillChargeAiCtrl != null)
                {
                    eMoveState = EMoveState.MOVE_STATE_SKILLCHARGE;
                    f *= m_role.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.Speed / 10000.0f;
                }

                // On success the waypoint is consumed and the state waits in MS_REQUEST_ONE. If
                // the core refuses the move, a deferred stop is scheduled instead.
                if (CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), WayPoint[0], eMoveState, bCrashEnabled, f, m_role.m_bNoCrashInWalk))
                {
                    WayPoint.RemoveAt(0);
                    RequestMoveState = (int)MOVE_STATE.MS_REQUEST_ONE;
                }
                else
                {
                    PrepareStop();
                }
            }

            // The counter runs only over consecutive MS_REQUEST_ONE frames and restarts on any
            // other state.
            if (RequestMoveState == (int)MOVE_STATE.MS_REQUEST_ONE)
            {
                ++m_nIsReqOneCount;
            }
            else
            {
                m_nIsReqOneCount = 0;
            }
            // For example, after 31 frames stuck in MS_REQUEST_ONE the state drops to MS_NULL, and
            // the next Update sends the next waypoint.
            if (m_nIsReqOneCount > 30)
            {
                RequestMoveState = (int)MOVE_STATE.MS_NULL;
            }
        }

        public void FixedUpdate()
        {
            // Walks only after HandleMove has supplied a target. In any other state the tick
            // counts toward the deferred stop.
            if(RequestMoveState == (int)MOVE_STATE.MS_REQUEST_TWO)
            {
                // Hit fly, hit rush and hit back (the core's one backward rush, the jump back too)
                // end on a timer rather than on reaching a target.
                if((m_role.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY ||
                    m_role.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH || m_role.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK)
                    )
                {
                    // Guards the division below against a zero fixed step.
                    if (Time.fixedDeltaTime > 0)
                    {
                        int nCount = (int)(0.02 * 100 / (Time.fixedDeltaTime * 100));//算成每次0.02秒的时候，Update调用了多少次,也就是计算现在手机在0.02秒里执行次数。
                        if (nCount > 1)
                        {
                            m_nHitRushEndTime = System.Environment.TickCount + m_nHitRushAddTime;
                            // For example, fixedDeltaTime 0.01 gives nCount 2 and nMiniTime 10, so
                            // the end becomes TickCount + m_nHitRushAddTime - 20 ms, which is also
                            // passed to the core. With 0.02, nCount is 1 and the end time is left
                            // as it was.
                            int nMiniTime = (int)(Time.fixedDeltaTime * 20 / 0.02f);
                            m_nHitRushEndTime -= nMiniTime;
                            m_nHitRushEndTime -= nMiniTime;
                            CoreProxy.SetJumpEndTick(m_role.CoreUnit, m_nHitRushEndTime);
                        }
                    }
                    // Once the timer expires, the target snaps to the current position and a stop
                    // is scheduled. The method returns before any step is taken.
                    if (System.Environment.TickCount > m_nHitRushEndTime)
                    {
                        MoveTarget.Position = m_role.GetHorizontalPosition();
                        m_bIsNeedStop = true;
                        m_nNoWalkFrameCnt = 0;
                        RequestMoveState = (int)MOVE_STATE.MS_NULL;
                        return;
                    }
                }
                // Walking is active, so any pending stop and the idle count are cleared.
                m_bIsNeedStop = false;
                m_nNoWalkFrameCnt = 0;

                // With no target there is nothing to walk to, so the remaining waypoints are
                // dropped and a stop is scheduled.
                if (MoveTarget == null)
                {
                    m_bIsNeedStop = true;
                    if (WayPoint != null)
                    {
                        WayPoint.Clear();
                    }
                    RequestMoveState = (int)MOVE_STATE.MS_NULL;
                    return;
                }

                // vVelocity is one tick's displacement. For example, Speed 5 at fixedDeltaTime
                // 0.02 gives a 0.1 step toward the target.
                Vector2 vMoveDis = (MoveTarget.Position - m_role.GetHorizontalPosition());
                Vector2 vVelocity = vMoveDis.normalized * MoveTarget.Speed * Time.fixedDeltaTime;

                // 如果接近目的地 直接走到位置
                if ((vVelocity.magnitude >= vMoveDis.magnitude) || (vMoveDis.magnitude <= 0.005f))
                {
                    // The step is shortened to land exactly on the target. For example, with 0.06
                    // left and a 0.1 step, the step becomes 0.06. The state then returns to
                    // MS_NULL so Update can request the next waypoint.
                    vVelocity = vMoveDis;

                    // A finished sidestep ends the detour and replans from here. Direction moves
                    // replan along the joystick angle, and other moves replan toward the stored
                    // final destination.
                    if (m_bMoveAround)
                    {
                        m_bMoveAround = false;
                        RequestMoveState = (int)MOVE_STATE.MS_NULL;
                        if (m_isMoveByDir)
                        {
                            WayPoint = CoreProxy.FindPathByDir(m_role.GetHorizontalPosition(), m_joystickAngle);
                        }
                        else
                        {
                            WayPoint = CoreProxy.FindPath(m_role.GetHorizontalPosition(), m_moveTargetPoint, null);
                        }
                    }
                    else
                    {
                        // Reaching the last waypoint schedules a stop. Otherwise only the state
                        // resets and Update continues with the queue.
                        if (WayPoint == null || WayPoint.Count == 0)
                        {
                            m_bIsNeedStop = true;
                            m_nNoWalkFrameCnt = 0;
                        }
                        RequestMoveState = (int)MOVE_STATE.MS_NULL;
                    }
                }

                // Syncs the core unit to the role's position before stepping. The horizontal
                // Vector2's y maps to the core's Z.
                FloatVector3 pos = new FloatVector3();
                pos.m_fX = m_role.GetHorizontalPosition().x;
                pos.m_fZ = m_role.GetHorizontalPosition().y;
                m_role.CoreUnit.SetPosition(pos, 0.0f, 0u);

                // 移动检测碰撞 并记录碰撞到的单位
                bool bIsCollied = Move(vVelocity);
                core.unit.BoundingBox b1 = m_role.CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                // Collision responses apply only to plain moves. A blocked step during a skill
                // move, auto move or skill charge falls to the else branch like an unblocked one.
                if (bIsCollied && IsInSkillMove == 0 && AutoMove == false && m_bSkillCharge == false)
                {
                    // Re-enables crash checks for Update's next requests.
                    m_nNoCrashTimes = 0;
                    // Move stops at its first hit, so the list holds at most one role.
                    if (GetCollideRole().Count > 0 && !MoveAround)
                    {
                        Role r = GetCollideRole()[0];
                        core.unit.BoundingBox b2 = r.CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                        // If the destination lies inside the blocker's combined radius, it is
                        // pushed out along the line from blocker to destination by the overlap
                        // plus 0.1. For example, radii 0.5 and 0.5 with the destination 0.3 from
                        // the blocker give a gap of 0.8, which leaves the destination 1.1 from the
                        // blocker.
                        float fDis = Vector3.Distance(r.GetHorizontalPosition(), m_moveTargetPoint);
                        if (fDis < b1.Radius + b2.Radius)
                        {
                            float _fGap = b1.Radius + b2.Radius - fDis;
                            _fGap += 0.1f;
                            Vector2 _vecGap = (m_moveTargetPoint - r.GetHorizontalPosition()).normalized * _fGap;
                            // A destination on top of the blocker has no direction, so it is
                            // pushed along +x by the full combined radius.
                            if (_vecGap.magnitude < 0.01f)
                            {
                                _vecGap.x = b2.Radius + b1.Radius;
                            }
                            m_moveTargetPoint = m_moveTargetPoint + _vecGap;
                        }

                        // Records the stick angle at the start of the detour. TryMoveByDir
                        // compares new input against it to decide whether to keep the detour.
                        AroundAngle = this.m_joystickAngle;
                        MoveAround = true;

                        // Turns the step into a heading measured clockwise from +y. (0,1) gives 0,
                        // (1,0) gives 90, (-1,0) gives -90, and (0,-1) gives 540, which is 180
                        // modulo 360.
                        float fAngle = -Vector2.Angle(new Vector2(1.0f, 0.0f), vVelocity);
                        if (vVelocity.y < 0.0f)
                        {
                            fAngle = 180.0f - fAngle + 180.0f;
                        }
                        fAngle += 90.0f;
                        Vector2 vOriDir = r.GetHorizontalPosition() - m_role.GetHorizontalPosition();
                        Vector2 vAngleDir = vVelocity;
                        // phi is the 2D cross product of the step and the direction to the
                        // blocker. It is non-negative when the blocker is on the left. For
                        // example, step (0,1) with the blocker at (-1,1) gives phi 1, so bIsClock
                        // is true and the detour heading is 90, the value the formula above gives
                        // for +x.
                        float phi = vAngleDir.x * vOriDir.y - vAngleDir.y * vOriDir.x;
                        bool bIsClock = phi >= 0.0f;


                        // On the sixth detour in a row the counter restarts and the other side is
                        // tried.
                        m_nAroundTimes++;
                        if (m_nAroundTimes > 5)
                        {
                            m_nAroundTimes = 0;
                            bIsClock = !bIsClock;
                        }

                        if (bIsClock)
                        {
                            WayPoint = CoreProxy.FindPathByDir(m_role.GetHorizontalPosition(), fAngle + 90.0f, 3);
                        }
                        else
                        {
                            WayPoint = CoreProxy.FindPathByDir(m_role.GetHorizontalPosition(), fAngle - 90.0f, 3);
                        }
                        if (WayPoint != null && WayPoint.Count > 0)
                        {
                            // vNormal is a 0.5-unit step from the current position toward the
                            // first detour waypoint.
                            Vector2 vNormal = (WayPoint[0] - m_role.GetHorizontalPosition()).normalized * 0.5f;

                            // 如果法向量走下去，位移小于这个距离，则多走一步
                            if (vNormal.magnitude <= WayPoint[0].magnitude)
                            {
                                WayPoint.Clear();
                                WayPoint.Add(m_role.GetHorizontalPosition() + vNormal);
                            }
                            // Back to MS_NULL so Update sends the detour waypoint on its next
                            // frame.
                            RequestMoveState = (int)MOVE_STATE.MS_NULL;
                        }
                    }
                    else
                    {
                        // 如果被挡住
                        m_bIsNeedStop = true;
                        // Move returns true only with a non-empty list, so this branch runs when a
                        // detour is already under way. A second block stops the unit rather than
                        // starting another detour.
                        m_nNoWalkFrameCnt = 0;
                        RequestMoveState = (int)MOVE_STATE.MS_NULL;
                    }
                }
                else
                {
                    // Free steps longer than 0.1 count toward switching crash checks off again in
                    // Update.
                    if (vVelocity.magnitude > 0.1f)
                    {
                        m_nNoCrashTimes++;
                    }
                }
            }
            else
            {
                m_nNoWalkFrameCnt++;
            }

            // Deferred stop. PrepareStop or a finished route raises the flag, and three ticks
            // without walking fire it. A new HandleMove before then clears the flag at the start
            // of walking. Skill moves hold the stop back.
            if (m_nNoWalkFrameCnt >= 3 && m_bIsNeedStop && IsInSkillMove == 0)
            {
                m_bIsNeedStop = false;
                m_isMoveByDoubleClick = false;
                m_isMoveByDir = false;
                m_bIsSmallJump = false;
                CoreProxy.StopUnitMove(m_role.CoreUnit, true);
            }
        }

        /// <summary>
        /// Starts a dash or, with isSmallJump, a small jump toward target along a direct path.
        /// Unlike StartMoveByPoint, it sends the first waypoint to the core at once rather than
        /// waiting for Update.
        /// </summary>
        public void StartMoveByDoubleClick(Vector2 target, bool isOperByPlayer = false, bool isSmallJump = false, bool isByButton = false)
        {
            if(isOperByPlayer && !isByButton)
            {
                // Player double-clicks made by tapping rather than by button are ignored in horse
                // race missions.
                if (m_role.CoreUnit.Core.Scene != null && m_role.CoreUnit.Core.Scene.MapCfg.CampaignMissionType == ECampaignMissionType.ECMT_HORSERACE)
                {
                    return;
                }
            }
            if(m_role.CoreUnit.GetCanOperate() != (int)ERoleState.ERS_NONE)
            {
                return;
            }
            m_bSkillCharge = false;

            // 如果处于不可移动状态 则返回
            if (!CoreProxy.CanUnitMove(m_role.CoreUnit) && !isSmallJump)
            {
                if (!isSmallJump)
                {
                    if(m_role.CoreUnit.GetMoveState() != EMoveState.MOVE_STATE_HITFLOAT)
                    {
                        CoreProxy.RegisterChargePoint(target - m_role.GetHorizontalPosition());
                    }
                }
                return;
            }

            if (isOperByPlayer)
            {
                AutoMove = false;
                CoreProxy.OnPlayerOperate(m_role.UnitID, EMoveState.MOVE_STATE_DOUBLECLICK, false);
                CoreProxy.CancelAllBufferAction();
            }

            // A second double-click while a dash request is still pending is ignored.
            if (m_isMoveByDoubleClick && RequestMoveState != (int)MOVE_STATE.MS_NULL)
            {
                return;
            }

            if (!isSmallJump && !CoreProxy.OnBeginJump())
            {
                return;
            }

            // Shared reset for new moves: crash checks stay off until the first collision, and the
            // detour count restarts.
            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = false;
            if (!isSmallJump)
            {
                m_isMoveByDoubleClick = true;
            }
            else
            {
                m_bIsSmallJump = true;
            }
            m_moveTargetPoint = target;
            MoveTarget = null;
            // The small jump passes 2.5 to FindDirectPath, and the dash passes -1.
            float fExtDis = -1.0f;
            if(isSmallJump) fExtDis = 2.5f;
            WayPoint = CoreProxy.FindDirectPath(m_role.CoreUnit, m_role.GetHorizontalPosition(), target, fExtDis);
            if (WayPoint != null && WayPoint.Count > 0)
            {
                if (isSmallJump)
                {
                    CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), WayPoint[0], EMoveState.MOVE_STATE_SMALLJUMP, false);
                }
                else
                {
                    // Both requests go out with crash checks off, and the waypoint is consumed
                    // right away.
                    CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), WayPoint[0], EMoveState.MOVE_STATE_CHARGE, false);
                }
                RequestMoveState = (int)MOVE_STATE.MS_REQUEST_ONE;
                WayPoint.RemoveAt(0);
            }
            MoveAround = false;
        }

        /// <summary>
        /// Walks to target along a FindPath route. Only the route and the MS_NULL state are set
        /// here, and the next Update sends the first waypoint.
        /// </summary>
        public void StartMoveByPoint(Vector2 target, bool isOperByPlayer = false, bool skillCharge = false)
        {
            // Blocked player input is ignored unless the call starts a skill charge.
            if (isOperByPlayer && m_role.CoreUnit.GetCanOperate() != (int)ERoleState.ERS_NONE && !skillCharge)
            {
                return;
            }

            // 取消技能蓄力状态
            m_bSkillCharge = false;
            if (skillCharge)
            {
                m_bSkillCharge = true;
            }

            // 如果处于不可移动状态 则返回
            if (m_role.CoreUnit.UnitAiMgr != null && m_role.CoreUnit.UnitAiMgr.AiType != EAiType.EAT_SKILLCHARGE
                && !CoreProxy.CanUnitMove(m_role.CoreUnit))
            {
                return;
            }

            if (isOperByPlayer)
            {
                AutoMove = false;
                CoreProxy.OnPlayerOperate(m_role.UnitID, EMoveState.MOVE_STATE_WALK, true);
                CoreProxy.CancelAllBufferAction();
            }

            // Asking for the same point, within 0.01, while a move is in progress keeps the
            // current route instead of replanning.
            if (Vector2.Distance(m_moveTargetPoint, target) < 0.01f && RequestMoveState != (int)MOVE_STATE.MS_NULL)
            {
                return;
            }

            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = false;
            m_isMoveByDoubleClick = false;
            m_moveTargetPoint = target;
            MoveTarget = null;
            WayPoint = CoreProxy.FindPath(m_role.GetHorizontalPosition(), target, m_role.CoreUnit);
            // Without a route, a stop is scheduled through the deferred-stop flag.
            if (WayPoint == null)
            {
                m_bIsNeedStop = true;
            }
            RequestMoveState = (int)MOVE_STATE.MS_NULL;
            MoveAround = false;
        }

        /// <summary>
        /// Asks the AI manager to stop skills before a double-click move. It does nothing if the
        /// unit or its AI manager is missing.
        /// </summary>
        public void StopAllSkillBeforeDoubleClick()
        {
            if (m_role.CoreUnit == null || m_role.CoreUnit.UnitAiMgr == null)
            {
                return;
            }
            m_role.CoreUnit.UnitAiMgr.StopSKillBeforeDoubleClick();
        }

        public void StartDoubleClickMoveByButton()
        {
            StopAllSkillBeforeDoubleClick();

            // The target is the facing vector added to the current position.
            CGeometry2D.CPoint vec = CGeometry2D.GetFaceVecByAngle(m_role.CoreUnit.Position.FaceTo);
            Vector2 target = m_role.GetHorizontalPosition();
            target.x += (float)vec.x;
            target.y += (float)vec.y;

            // A skill that blocks movement and cannot be stopped keeps the dash direction as a
            // charge point instead of moving.
            if (m_role.RoleSkillCaster.IsCastingSkill && !m_role.CoreUnit.UnitAiMgr.CanMoveWithSkill && !m_role.CoreUnit.UnitAiMgr.CheckSKillBeforeDoubleClick())
            {
                CoreProxy.RegisterChargePoint(target - m_role.GetHorizontalPosition());
                return;
            }

            // isByButton skips the horse race check in StartMoveByDoubleClick.
            StartMoveByDoubleClick(target, true, false, true);
        }

        /// <summary>
        /// Starts a joystick direction move from a FindPathByDir route and sends the first waypoint
        /// at once. m_bHasNewDirRoute stays true only when no path was found.
        /// </summary>
        public void StartMoveByDir(float angle, bool isOperByPlayer = false)
        {
            if(m_role.CoreUnit.GetCanOperate() != (int)ERoleState.ERS_NONE)
            {
                return;
            }

            // 取消技能蓄力状态
            m_bSkillCharge = false;

            // 如果处于不可移动状态 则返回
            if (!CoreProxy.CanUnitMove(m_role.CoreUnit))
            {
                return;
            }

            if (isOperByPlayer)
            {
                AutoMove = false;
                CoreProxy.OnPlayerOperate(m_role.UnitID, EMoveState.MOVE_STATE_WALK, true);
                CoreProxy.CancelAllBufferAction();
            }

            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = true;
            m_isMoveByDoubleClick = false;
            m_joystickAngle = angle;
            WayPoint = CoreProxy.FindPathByDir(m_role.GetHorizontalPosition(), angle);
            m_bHasNewDirRoute = true;
            if (WayPoint != null && WayPoint.Count > 0)
            {
                m_bHasNewDirRoute = false;
                CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), WayPoint[0], EMoveState.MOVE_STATE_WALK, false);
                RequestMoveState = (int)MOVE_STATE.MS_REQUEST_ONE;
                WayPoint.RemoveAt(0);
            }
            MoveAround = false;
        }

        /// <summary>
        /// Decides whether joystick input needs a new route. It returns false only while a skill
        /// that forbids movement is being cast, and true otherwise.
        /// </summary>
        public bool TryMoveByDir(float angle, bool isOperByPlayer = false)
        {
            if (m_role.CoreUnit != null && m_role.CoreUnit.UnitAiMgr.IsCasting() && !m_role.CoreUnit.UnitAiMgr.CanMoveWithSkill)
            {
                return false;
            }
            bool bNewAngle = false;
            // A new route is needed when the unit is idle, meaning no request is pending, no
            // waypoints remain and the target is reached or missing.
            if(RequestMoveState != (int)MOVE_STATE.MS_REQUEST_ONE)
            {
                if (WayPoint == null || WayPoint.Count == 0)
                {
                    if (MoveTarget == null || Vector2.Distance(MoveTarget.Position, m_role.GetHorizontalPosition()) < 0.1f)
                    {
                        bNewAngle = true;
                    }
                }
            }
            if (RequestMoveState == (int)MOVE_STATE.MS_NULL)
            {
                if (WayPoint == null || WayPoint.Count == 0)
                {
                    bNewAngle = true;
                }
            }

            // A change of more than 5 degrees replans. For example, with m_lastAngle 30, input 36
            // replans but 33 keeps the route. m_lastAngle changes only when a replan happens.
            if (Mathf.Abs(angle - m_lastAngle) > 5.0f)
            {
                bNewAngle = true;
            }

            // While a detour runs and the stick stays within 2.5 degrees of its start angle,
            // replanning waits until the detour's target is reached. Any other input cancels the
            // detour flag.
            if (MoveAround && Mathf.Abs(angle - AroundAngle) < 2.5f)
            {
                if (WayPoint == null || WayPoint.Count == 0)
                {
                    if (MoveTarget == null || Vector2.Distance(MoveTarget.Position, m_role.GetHorizontalPosition()) < 0.1f)
                    {
                        MoveAround = false;
                    }
                    else
                    {
                        bNewAngle = false;
                    }
                }
                else
                {
                    bNewAngle = false;
                }
            }
            else
            {
                MoveAround = false;
            }
            if (bNewAngle)
            {
                m_lastAngle = angle;
                StartMoveByDir(angle, true);
            }
            return true;
        }

        /// <summary>
        /// Skill-charge version of StartMoveByDir. It skips the operability and can-move checks and
        /// requests MOVE_STATE_SKILLCHARGE at the charge speed factor.
        /// </summary>
        public void StartMoveByLastAngle(float angle)
        {
            // 取消技能蓄力状态
            m_bSkillCharge = false;
            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = true;
            m_isMoveByDoubleClick = false;
            m_joystickAngle = angle;
            WayPoint = CoreProxy.FindPathByDir(m_role.GetHorizontalPosition(), angle);
            m_bHasNewDirRoute = true;
            if (WayPoint != null && WayPoint.Count > 0)
            {
                m_bHasNewDirRoute = false;
                float f = 1.0f;
                // For example, a SkillChargeAiCtrl.Speed of 8000 gives a factor of 0.8.
                f *= m_role.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.Speed / 10000.0f;
                CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), WayPoint[0], EMoveState.MOVE_STATE_SKILLCHARGE, false, f);
                RequestMoveState = (int)MOVE_STATE.MS_REQUEST_ONE;
                WayPoint.RemoveAt(0);
            }
            MoveAround = false;
        }

        /// <summary>
        /// Same replan decision as TryMoveByDir without the casting guard or the MS_NULL rule. It
        /// always returns true.
        /// </summary>
        public bool TryMoveByLastAngle(float angle)
        {
            bool bNewAngle = false;
            if (RequestMoveState != (int)MOVE_STATE.MS_REQUEST_ONE)
            {
                if (WayPoint == null || WayPoint.Count == 0)
                {
                    if (MoveTarget == null || Vector2.Distance(MoveTarget.Position, m_role.GetHorizontalPosition()) < 0.1f)
                    {
                        bNewAngle = true;
                    }
                }
            }

            if (Mathf.Abs(angle - m_lastAngle) > 5.0f)
            {
                bNewAngle = true;
            }

            if (MoveAround && Mathf.Abs(angle - AroundAngle) < 2.5f)
            {
                if (WayPoint == null || WayPoint.Count == 0)
                {
                    if (MoveTarget == null || Vector2.Distance(MoveTarget.Position, m_role.GetHorizontalPosition()) < 0.1f)
                    {
                        MoveAround = false;
                    }
                    else
                    {
                        bNewAngle = false;
                    }
                }
                else
                {
                    bNewAngle = false;
                }
            }
            else
            {
                MoveAround = false;
            }
            if (bNewAngle)
            {
                m_lastAngle = angle;
                StartMoveByLastAngle(angle);
            }
            return true;
        }

        /// <summary>
        /// Button dash along the facing direction, or along the joystick angle when the stick is
        /// held. It does nothing during skill-charge AI.
        /// </summary>
        public void DoubleClickButtonMove()
        {
            if (m_role.CoreUnit == null || m_role.CoreUnit.UnitAiMgr == null)
            {
                return;
            }
            StopAllSkillBeforeDoubleClick();

            if (m_role.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE)
            {
                return;
            }

            CGeometry2D.CPoint vec = CGeometry2D.GetFaceVecByAngle(m_role.CoreUnit.Position.FaceTo);
            // target is only an offset here. The charge point takes it as is, and the position is
            // added only when the move starts.
            Vector2 target = new Vector2((float)vec.x, (float)vec.y);

            if (m_role.CoreUnit.UnitAiMgr.HasJoyStick)
            {
                vec = CGeometry2D.GetFaceVecByAngle(m_role.CoreUnit.UnitAiMgr.JoyStickAngle);
                target = new Vector2((float)vec.x, (float)vec.y);
            }

            if (m_role.RoleSkillCaster.IsCastingSkill && !m_role.CoreUnit.UnitAiMgr.CanMoveWithSkill && !m_role.CoreUnit.UnitAiMgr.CheckSKillBeforeDoubleClick())
            {
                CoreProxy.RegisterChargePoint(target);
                return;
            }

            StartMoveByDoubleClick(target + m_role.GetHorizontalPosition(), true, false, true);
        }

        /// <summary>
        /// Clears every route field and sets the destination to the current position. It does not
        /// call StopUnitMove.
        /// </summary>
        public void StopMoveByHit()
        {
            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = false;
            m_isMoveByDoubleClick = false;
            m_moveTargetPoint = m_role.GetHorizontalPosition();
            MoveTarget = null;
            WayPoint = null;
            RequestMoveState = (int)MOVE_STATE.MS_NULL;
            MoveAround = false;
        }

        /// <summary>
        /// Same reset as StopMoveByHit, used when the joystick ends a detour.
        /// </summary>
        public void JoyStickStopAround()
        {
            m_nNoCrashTimes = 3;
            m_nAroundTimes = 0;
            m_isMoveByDir = false;
            m_isMoveByDoubleClick = false;
            m_moveTargetPoint = m_role.GetHorizontalPosition();
            MoveTarget = null;
            WayPoint = null;
            RequestMoveState = (int)MOVE_STATE.MS_NULL;
            MoveAround = false;
        }

        /// <summary>
        /// Schedules a stop that FixedUpdate carries out after three ticks without walking.
        /// </summary>
        public void PrepareStop()
        {
            m_bIsNeedStop = true;
            m_nNoWalkFrameCnt = 0;
        }

        /// <summary>
        /// A target within 0.01 of the current one only updates the speed and keeps the existing
        /// object. Either way the state becomes MS_REQUEST_TWO so FixedUpdate walks.
        /// </summary>
        public void HandleMove(Vector2 target, float speed)
        {
            if(MoveTarget != null && Vector2.Distance(MoveTarget.Position, target) < 0.01f)
            {
                MoveTarget.Speed = speed;
                RequestMoveState = (int)MOVE_STATE.MS_REQUEST_TWO;
                return;
            }

            MoveTarget = new MoveTargetStruct();
            MoveTarget.Position = target;
            MoveTarget.Speed = speed;
            RequestMoveState = (int)MOVE_STATE.MS_REQUEST_TWO;
        }

        /// <summary>
        /// Clears the route and move modes. Only for skill-charge AI does it also schedule the
        /// deferred stop.
        /// </summary>
        public void HandleStop()
        {
            m_isMoveByDoubleClick = false;
            m_isMoveByDir = false;
            m_bIsSmallJump = false;
            RequestMoveState = (int)MOVE_STATE.MS_NULL;
            MoveAround = false;
            WayPoint = null;
            if(m_role.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE)
            {
                m_bIsNeedStop = true;
                m_nNoWalkFrameCnt = 0;
            }
        }

        public void StopHitBack()
        {
            if(m_role.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK)
            {
                // Moving all three times 100000 ms back puts the end in the past. This holds even
                // when FixedUpdate rebuilds it from TickCount plus m_nHitRushAddTime, so the next
                // tick ends the knock-back. Only a jump back (the core's hit back) is cut short this way.
                m_nHitRushStartTime -= 100000;
                m_nHitRushEndTime -= 100000;
                m_nHitRushAddTime -= 100000;
            }
        }

        /// <summary>
        /// Moves the role by velocity unless the step runs into an enemy. It returns true when
        /// blocked, and the role is then left in place.
        /// </summary>
        public bool Move(Vector2 velocity)
        {
            // For example, a 20-unit step is clamped to 15, and a step under 0.0001 returns false
            // without moving.
            if (velocity.magnitude > m_maxMoveDistance)
            {
                velocity = velocity.normalized * m_maxMoveDistance;
            }

            if (velocity.magnitude < m_minMoveDistance)
            {
                return false;
            }

            bool bIsCheck = true;

            if (m_isMoveByDoubleClick)
            {
                bIsCheck = false;
            }

            if (m_role.CoreUnit.NpcType == ENpcType.ENT_NETPLAYER)
            {
                bIsCheck = false;
            }

            // Skill charge takes CloseBound as the check setting, even after a dash or net player
            // turned it off. No-crash flags are applied afterwards and still turn it off.
            if (m_bSkillCharge && m_role.CoreUnit != null && m_role.CoreUnit.UnitAiMgr != null && m_role.CoreUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE
                && m_role.CoreUnit.UnitAiMgr.SkillChargeAiCtrl != null)
            {
                bIsCheck = m_role.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.CloseBound;
            }

            if (m_bNoCrash)
            {
                bIsCheck = false;
            }
            
            // 不会挡住别人的单位不检测碰撞
            if(m_role.CoreUnit.RoleItem.NeverCrash)
            {
                bIsCheck = false;
            }

            core.unit.BoundingBox b1 = m_role.CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
            if (bIsCheck)
            {
                m_collideList.Clear();
                if (m_role.CoreUnit != null)
                {
                    foreach (Role r in PVEState.Instance.NPCList)
                    {
                        // Only units of other factions can block.
                        if (r.CoreUnit != null && r.CoreUnit.FactionID != m_role.CoreUnit.FactionID)
                        {
                            Vector2 target = m_role.GetHorizontalPosition() + velocity;
                            float fDis = Vector3.Distance(r.GetHorizontalPosition(), m_role.GetHorizontalPosition());
                            float fTargetDis = Vector3.Distance(r.GetHorizontalPosition(), target);
                            core.unit.BoundingBox b2 = r.CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                            // The threshold is the combined radius, trimmed by 0.1 when above 0.5.
                            // For example, 0.4 + 0.4 gives 0.7.
                            float fThresholdDis = b1.Radius + b2.Radius;
                            if (fThresholdDis > 0.5f)
                            {
                                fThresholdDis -= 0.1f;
                            }
                            // Only a step that enters the threshold from outside is blocked. With
                            // threshold 0.7, a unit 0.8 away whose step ends 0.6 away is blocked,
                            // while a unit already 0.5 away can still move.
                            if (fTargetDis < fThresholdDis && fDis >= fThresholdDis)
                            {
                                m_collideList.Add(r);
                                break;
                            }
                        }
                    }
                }
                if (m_role.CoreUnit != null)
                {
                    if (m_collideList.Count == 0)
                    {
                        // Heroes are checked only when no NPC blocked the step.
                        foreach (Role r in PVEState.Instance.HEROList)
                        {
                            if (r.CoreUnit != null && r.CoreUnit.FactionID != m_role.CoreUnit.FactionID)
                            {
                                Vector2 target = m_role.GetHorizontalPosition() + velocity;
                                float fDis = Vector3.Distance(r.GetHorizontalPosition(), m_role.GetHorizontalPosition());
                                float fTargetDis = Vector3.Distance(r.GetHorizontalPosition(), target);
                                core.unit.BoundingBox b2 = r.CoreUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                                float fThresholdDis = b1.Radius + b2.Radius;
                                if (fThresholdDis > 0.5f)
                                {
                                    fThresholdDis -= 0.1f;
                                }
                                if (fTargetDis < fThresholdDis && fDis >= fThresholdDis)
                                {
                                    m_collideList.Add(r);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (m_collideList.Count > 0)
                {
                    return true;
                }
            }
            // Reached when nothing blocks the step or checks are off. The role moves by the
            // clamped velocity.
            m_role.SetPosition(m_role.GetHorizontalPosition() + velocity);
            return false;
        }
        /// <summary>
        /// Returns the live list itself, which the next checked Move clears and refills.
        /// </summary>
        public List<Role> GetCollideRole()
        {
            return m_collideList;
        }
    }
}
