/*
 * Runs a unit's automatic play in normal scenes and buffers a few player inputs to replay once the
 * unit is free again. Builds a skill pool from the hero's castable skills (regular only if
 * requested), and Init creates and starts the "autoplay" AI, binds the stand-check timer and loads
 * the AI config. Player input is stored as a pending skill, charge point or start-move point
 * together with LastBufferTick. The skill-state, can-move and skill-end callbacks then call
 * CastBufferSkill, DoBufferCharge and DoBufferStartMove, which act only within 500 ms of that
 * tick. Target selection prefers the AI manager's priority-attack unit, and GetNextSkill uses the
 * AI config rotation before the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.skill;
using core.unit;
using core;
using core.scene;
using core.process;
using core.message;
using core.item;
using Message = core.message.Message;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// A check timer. Once the unit is standing, it asks for a walk to the buffered start
    /// point, reports it as a player walk and stops itself.
    /// </summary>
    internal class CAutoPlayCheckStandTimer : OBBENOR.CTimer
    {
        /// <summary>
        /// Bind must be called before the timer fires, because OnTimer reads the controller without
        /// a null check.
        /// </summary>
        public CAutoPlayCheckStandTimer()
        {
            m_pAutoPlayAiCtrl = null;
        }

        public void Bind(CAutoPlayAiCtrl pAutoPlayAiCtrl)
        {
            this.m_pAutoPlayAiCtrl = pAutoPlayAiCtrl;
        }

        public override void OnTimer()
        {
            if (m_pAutoPlayAiCtrl.Unit.GetMoveState() != EMoveState.MOVE_STATE_STAND)
            {
                return;
            }

            // 在站立状态下，请求移动到起点
            m_pAutoPlayAiCtrl.Core.PathMgr.RequestStartMove(m_pAutoPlayAiCtrl.Unit, (float)m_pAutoPlayAiCtrl.StartMovePoint.x, (float)m_pAutoPlayAiCtrl.StartMovePoint.y, EMoveState.MOVE_STATE_WALK, null, false);
            // debug: 摇杆
            m_pAutoPlayAiCtrl.OnPlayerOperate(EMoveState.MOVE_STATE_WALK);
            // Killing itself after the request means each SetTimer produces at most one walk
            // request.
            m_pAutoPlayAiCtrl.Core.TimerMgr.KillTimer(this);
        }

        //自动挂机控制指针
        private CAutoPlayAiCtrl m_pAutoPlayAiCtrl;
    }

    /// <summary>
    /// 自动挂机控制
    /// </summary>
    public class CAutoPlayAiCtrl : CAiCtrlBase
    {
        public CAutoPlayAiCtrl(CUnit pUnit, bool bOnlyGeneral)
            : base(pUnit)
        {
            m_bOnlyCastGeneralSkill = bOnlyGeneral;
            m_oSKillList.Clear();
            List<ushort> skillIDList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
            // In regular-only mode the special skills never enter the pool, and CanCastSkill
            // rejects anything outside the pool.
            if (!bOnlyGeneral)
            {
                for (int i = 0; i < skillIDList.Count; ++i)
                {
                    ushort id = skillIDList[i];
                    Skill s = pUnit.GetRealSkill(id);
                    if (null != s && !s.IsRegular)
                    {
                        m_oSKillList.Add(id);
                    }
                }
            }

            for (int i = 0; i < skillIDList.Count; ++i)
            {
                ushort id = skillIDList[i];
                Skill s = pUnit.GetRealSkill(id);
                if (null != s && s.IsRegular)
                {
                    m_oSKillList.Add(id);
                }
            }
            // When nothing resolved, falls back to the role item's skills (skipped in regular-only
            // mode) and always adds its regular skill.
            if (0 == m_oSKillList.Count)
            {
                if (!bOnlyGeneral)
                {
                    for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                    {
                        m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                    }
                }

                m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
            }
        }

        /// <summary>
        /// Rebuilds the skill pool by the same rules as the constructor, clearing the old pool
        /// first, so an existing controller can switch regular-only mode.
        /// </summary>
        public void InitAsCreate(CUnit pUnit, bool bOnlyGeneral)
        {
            m_bOnlyCastGeneralSkill = bOnlyGeneral;
            m_oSKillList.Clear();
            List<ushort> skillIDList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
            if (!bOnlyGeneral)
            {
                for (int i = 0; i < skillIDList.Count; ++i)
                {
                    ushort id = skillIDList[i];
                    Skill s = pUnit.GetRealSkill(id);
                    if (null != s && !s.IsRegular)
                    {
                        m_oSKillList.Add(id);
                    }
                }
            }
            for (int i = 0; i < skillIDList.Count; ++i)
            {
                ushort id = skillIDList[i];
                Skill s = pUnit.GetRealSkill(id);
                if (null != s && s.IsRegular)
                {
                    m_oSKillList.Add(id);
                }
            }
            if (0 == m_oSKillList.Count)
            {
                if (!bOnlyGeneral)
                {
                    for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                    {
                        m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                    }
                }
                m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
            }
        }

        /// <summary>
        /// Set when an input is buffered; the Do and Cast buffer methods compare it with
        /// Environment.TickCount to drop requests older than 500 ms.
        /// </summary>
        public int LastBufferTick
        {
            get { return m_nLastBufferTick; }
            set { m_nLastBufferTick = value; }
        }

        public bool IsRegularSkill
        {
            get { return m_bIsRegularSkill; }
            set { m_bIsRegularSkill = value; }
        }

        public bool HasStartMovePoint
        {
            get { return m_bHasStartMovePoint; }
            set { m_bHasStartMovePoint = value; }
        }

        public CGeometry2D.CPoint StartMovePoint
        {
            get { return m_oStartMovePoint; }
            set { m_oStartMovePoint = value; }
        }

        public bool HasChargePoint
        {
            get { return m_bHasChargePoint; }
            set { m_bHasChargePoint = value; }
        }

        public CGeometry2D.CPoint ChargePoint
        {
            get { return m_oChargePoint; }
            set { m_oChargePoint = value; }
        }

        public bool OnlyCastGeneralSkill
        {
            get { return m_bOnlyCastGeneralSkill; }
            set { m_bOnlyCastGeneralSkill = value; }
        }
        
        public uint TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }

        public ushort NextSkill
        {
            get { return m_wNextSkill; }
            set { m_wNextSkill = value; }
        }

        /// <summary>
        /// Binds the check timer here, so DoBufferStartMove must not run before Init has succeeded.
        /// </summary>
        public bool Init()
        {
            if (!m_pUnit.UnitAiMgr.CreateAi("autoplay"))
            {
                return false;
            }

            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }

            m_pCheckTimer.Bind(this);

            m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
            m_nCurSkillIndex = 0;
            return true;
        }

        public void UnInit()
        {
            // The timer is killed before the AI is removed so a pending stand check does not fire
            // for a torn-down controller.
            Core.TimerMgr.KillTimer(m_pCheckTimer);

            m_pUnit.UnitAiMgr.RemoveAi();
        }

        public void CancleSkill()
        {
            LearnedSkill learnSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (null != learnSkill)
            {
                learnSkill.CancelSkill();
            }
        }

        public void SelectNewTarget()
        {
            this.TargetUnitID = this.SelectClosestBattleNpc();
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.TargetUnitID, false, false);
        }

        /// <summary>
        /// Reports dead when the ID is 0, when there is no scene, or when no unit is found; it
        /// returns false only for a found unit whose attributes say it is alive.
        /// </summary>
        public bool IsTargetDead(uint dwTargetUnitID)
        {
            if (0 == dwTargetUnitID)
            {
                return true;
            }

            if (null == this.Core.Scene)
            {
                return true;
            }

            CUnit pTargetUnit = this.Core.Scene.GetUnit(this.TargetUnitID);
            if (null != pTargetUnit)
            {
                core.unit.IAttributes attr = pTargetUnit.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (attr.IsDead)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Picks a new target when none is set, when the current one counts as dead, or when
        /// turning toward it fails.
        /// </summary>
        public void BeforeRealCastSkill()
        {
            if (0 == this.TargetUnitID)
            {
                this.SelectNewTarget();
                return;
            }

            if (null != this.Core.Scene && this.IsTargetDead(this.TargetUnitID))
            {
                this.SelectNewTarget();
                return;
            }

            if (!m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.TargetUnitID, false, false))
            {
                this.SelectNewTarget();
            }
        }

        /// <summary>
        /// Example: with LastBufferTick 10000, a call at 10400 (400 ms later) casts, while a call
        /// at 10600 returns early and leaves NextSkill set.
        /// </summary>
        public void CastBufferSkill()
        {
            if (0 == this.NextSkill)
            {
                return;
            }

            int now = Environment.TickCount;
            if (now - this.LastBufferTick > 500)
            {
                return;
            }

            // Movement and the running skill are ended before the target is checked and the
            // buffered skill is cast.
            Core.PathMgr.StopMove(m_pUnit, true);
            this.CancleSkill();

            this.BeforeRealCastSkill();
            this.CastSkill(this.NextSkill, this.TargetUnitID);
            // Cleared whether or not the cast succeeded, so a buffered skill gets a single
            // attempt.
            this.NextSkill = 0;
        }

        public void DoBufferCharge()
        {
            if (!this.HasChargePoint)
            {
                return;
            }

            int now = Environment.TickCount;
            if (now - this.LastBufferTick > 500)
            {
                return;
            }

            Core.PathMgr.StopMove(m_pUnit, true);
            this.CancleSkill();

            // The flag is cleared before the charge is requested, so the point is used once; the
            // charge is then reported as a double-click player operation.
            this.HasChargePoint = false;
            Core.PathMgr.RequestDoubleClickCharge(m_pUnit, CGeometry2D.Point2ToFloatV3(this.ChargePoint));
            this.OnPlayerOperate(EMoveState.MOVE_STATE_DOUBLECLICK);
        }

        public void DoBufferStartMove()
        {
            if (!this.HasStartMovePoint)
            {
                return;
            }

            int now = Environment.TickCount;
            if (now - this.LastBufferTick > 500)
            {
                return;
            }

            // Unlike the charge, the walk is not requested here; the timer waits until the unit
            // reports a standing state and then walks to StartMovePoint.
            this.CancleSkill();
            Core.PathMgr.StopMove(m_pUnit, true);
            this.HasStartMovePoint = false;
            // Starts the stand-check timer. The first time it fires while the unit is standing,
            // the walk to StartMovePoint is requested and the timer kills itself.
            Core.TimerMgr.SetTimer(m_pCheckTimer, "CAutoAttackAiCtrl::DoBufferStartMove, CheckStartMove timer", 10u, 25u, 0u);
        }

        /// <summary>
        /// Keeps any target that is still alive without rechecking hostility; otherwise scans and
        /// always stores the result, 0 when nothing qualifies.
        /// </summary>
        public uint SelectClosestBattleNpc(bool needDeadUnit = false)
        {
            if (null == this.Core.Scene)
            {
                this.m_nTargetUnitID = 0;
                return this.m_nTargetUnitID;
            }

            if (!this.IsTargetDead(this.m_nTargetUnitID))
            {
                return this.m_nTargetUnitID;
            }

            CGeometry2D.CPoint falutPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
            float minDis = (float)1e8;
            uint closestUnit = 0;

            foreach (CUnit pUnit in this.Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                // needDeadUnit true lets dead enemies compete as well.
                if (!needDeadUnit && pUnit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }

                if (0 == pUnit.UnitAiMgr.AiType && null != pUnit.UnitAiMgr.NpcAiCtrl
                    && !pUnit.UnitAiMgr.IsActivate)
                {
                    continue;
                }

                if (EUnitType.EUT_NPC == pUnit.UnitType && ENpcType.ENT_TRAP == pUnit.NpcType)
                {
                    continue;
                }

                if (EUnitType.EUT_NPC == pUnit.UnitType && ENpcType.ENT_BULLET == pUnit.NpcType)
                {
                    continue;
                }

                if (!pUnit.UnityHasInit)
                {
                    continue;
                }

                CGeometry2D.CPoint targetPoint = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);
                float tmpDist = (float)CGeometry2D.Distance(falutPoint, targetPoint);

                // The priority-attack unit gets distance -1, so it beats any real distance.
                // Example: enemies at 3 and 8 with the priority unit at 8 gives -1 < 3, and the
                // priority unit is chosen.
                if (pUnit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
                    tmpDist = -1f;

                if (tmpDist < minDis)
                {
                    closestUnit = pUnit.UnitID;
                    minDis = tmpDist;
                }
            }

            this.m_nTargetUnitID = closestUnit;
            return closestUnit;
        }

        /// <summary>
        /// Chooses among living hostile units within fRange the one closest in angle to the
        /// joystick direction, not the nearest one; the inactive-NPC check of
        /// SelectClosestBattleNpc is not applied here.
        /// </summary>
        public uint SelectClosestDirBattleNpcInRange(float fRange)
        {
            if (null == this.Core.Scene)
            {
                this.m_nTargetUnitID = 0;
                return this.m_nTargetUnitID;
            }

            //朝向
            CGeometry2D.CPoint dirPoint = CGeometry2D.GetFaceVecByAngle(m_pUnit.UnitAiMgr.JoyStickAngle);

            CGeometry2D.CPoint falutPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
            float minDis = (float)1e8;
            uint closestUnit = 0;

            foreach (CUnit pUnit in this.Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (pUnit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }

                if (EUnitType.EUT_NPC == pUnit.UnitType && ENpcType.ENT_TRAP == pUnit.NpcType)
                {
                    continue;
                }

                if (EUnitType.EUT_NPC == pUnit.UnitType && ENpcType.ENT_BULLET == pUnit.NpcType)
                {
                    continue;
                }

                if (!pUnit.UnityHasInit)
                {
                    continue;
                }

                CGeometry2D.CPoint targetPoint = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);

                //测试改为取角度，范围取最小值
                float legacyDis = CGeometry2D.GetAngle(new CGeometry2D.CLine(falutPoint, falutPoint + dirPoint), targetPoint);
                float realDist = (float)CGeometry2D.Distance(falutPoint, targetPoint);
                if (realDist > fRange)
                {
                    continue;
                }

                if (pUnit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
                    legacyDis = -1f;

                if (legacyDis < minDis)
                {
                    closestUnit = pUnit.UnitID;
                    minDis = legacyDis;
                }
            }

            // Always overwrites the stored target, even with 0.
            this.m_nTargetUnitID = closestUnit;
            return closestUnit;
        }
        
        /// <summary>
        /// A new skill request drops any pending charge or start move; LastBufferTick is not
        /// touched, so the 500 ms window counts from its current value.
        /// </summary>
        public void ChangeNextSkill(ushort skillID)
        {
            this.NextSkill = skillID;
            this.HasChargePoint = false;
            this.HasStartMovePoint = false;
        }

        public bool CastSkill(uint dwSkillID, uint dwTargetUnitID)
        {
            core.skill.LearnedSkill pLearnedSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
            core.process.CastSkillProcess pastProc = pLearnedSkill.CastSkill((ushort)dwSkillID);
            if (null == pastProc)
            {
                return false;
            }
            this.m_pUnit.UnitAiMgr.SkillProcess = pastProc;
            m_bHasCasted = true;
            return true;
        }

        public bool CanCastSkill(ushort skillID)
        {
            // Regular-only mode is enforced through the pool contents, because the pool built in
            // that mode holds only regular skills.
            if (!m_oSKillList.Contains(skillID))
                return false;

            if (!m_pUnit.CanMove)
            {
                return false;
            }

            core.skill.LearnedSkill learnSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
            bool canSkill = learnSkill.CanCast(skillID);

            if (!canSkill)
            {
                return false;
            }

            if (null != learnSkill && null != learnSkill.ExclusiveSkill)
            {
                return false;
            }

            return true;
        }

        List<int> m_oSKillList = new List<int>();
        AiCfg m_pAiCfg = null;
        int m_nCurSkillIndex = 0;
        int m_nLastSkillIndex = 0;
        public int GetNextSkill()
        {
            int i = 0;
            if (null != m_pAiCfg && m_pAiCfg.m_oSkillList.Count > 0)
            {
                // A skill returned earlier but not yet cast is offered again while it stays
                // castable; CastSkill setting m_bHasCasted moves the rotation on.
                if (!m_bHasCasted
                    && CanCastSkill((ushort)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex]))
                {
                    m_bHasCasted = false;
                    return (int)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex];
                }
                else
                {
                    // Tries each config entry once from m_nCurSkillIndex, wrapping to 0;
                    // m_nLastSkillIndex keeps the index that was tried.
                    for (i = 0; i < m_pAiCfg.m_oSkillList[0].Count; ++i)
                    {
                        m_nLastSkillIndex = m_nCurSkillIndex;
                        m_nCurSkillIndex++;
                        if (m_nCurSkillIndex >= m_pAiCfg.m_oSkillList[0].Count)
                        {
                            m_nCurSkillIndex = 0;
                        }
                        if (CanCastSkill((ushort)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex]))
                        {
                            m_bHasCasted = false;
                            return (int)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex];
                        }
                    }
                }
            }

            // Pool fallback takes the first castable entry in pool order, so special skills win
            // over the regular skill; -1 means nothing is castable.
            for (i = 0; i < m_oSKillList.Count; ++i)
            {
                if (CanCastSkill((ushort)m_oSKillList[i]))
                    return m_oSKillList[i];
            }
            return -1;
        }

        /// <summary>
        /// Acts only while a joystick is present: stops movement and cancels the current skill.
        /// </summary>
        public void StopSKillAfterOperator()
        {
            if (!m_pUnit.UnitAiMgr.HasJoyStick)
            {
                return;
            }

            this.Core.PathMgr.StopMove(this.m_pUnit, true);
            this.CancleSkill();
        }

        //技能状态变化了（注：限制移动状态并不包括禁止攻击）
        public void OnSkillStateChanged(bool autoSteering)
        {
            m_pUnit.UnitAiMgr.AutoSteering = autoSteering;
            m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetAiTarget(), false, false);

            // Buffered actions run only when the current skill can be interrupted. The joystick
            // stop runs after them, so with a joystick present it also ends movement and cancels
            // the skill just cast.
            if (this.m_pUnit.UnitAiMgr.CanInterruptible)
            {
                //如果可以移动，但是不能攻击（比如鹰击携带移动术[方向键自动方向])
                this.CastBufferSkill();
                this.DoBufferCharge();
                this.DoBufferStartMove();
                this.StopSKillAfterOperator();
            }
        }

        public void CheckUnitDead()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
        }
        /// <summary>
        /// With an exclusive skill active, buffered inputs are replayed only if it can be
        /// interrupted; with no exclusive skill they are always replayed.
        /// </summary>
        public void OnCanMove()
        {
            core.skill.LearnedSkill learnSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;

            if (null != learnSkill && null != learnSkill.ExclusiveSkill)
            {
                if (this.m_pUnit.UnitAiMgr.CanInterruptible)
                {
                    this.CastBufferSkill();
                    this.DoBufferCharge();
                    this.DoBufferStartMove();
                }
            }
            else
            {
                this.CastBufferSkill();
                this.DoBufferCharge();
                this.DoBufferStartMove();
            }
        }

        public void OnSkillEnd()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                Core.PathMgr.StopMove(m_pUnit, true);
            }
            // Replays the buffered skill, charge and start move in that order; each one checks its
            // own flag and the 500 ms window.
            this.CastBufferSkill();
            this.DoBufferCharge();
            this.DoBufferStartMove();
            // Cleared after replay, so a buffered regular skill cast just above is not marked as
            // regular.
            this.IsRegularSkill = false;
        }

        //被用户操作打断
        public void OnPlayerOperate(EMoveState ems)
        {
            m_pUnit.UnitAiMgr.FireEvent("OnUserOperator");
            // The AI event always fires, but the message is posted only for movement states other
            // than standing.
            if (EMoveState.MOVE_STATE_STAND != ems)
            {
                //发送事件(新手引导和其它功能需要)
                Message oEquipChangeMsg = new PlayerOperateMessage(m_pUnit, ems);
                m_pUnit.Core.MessageDispatcher.PostMessage(oEquipChangeMsg);
            }
        }

        public void OnSkillHit()
        {
        }

        public void OnSkillStart(bool isRegular)
        {
            // Read by CheckSKillBeforeDoubleClick and CheckSkillBeforeCast to decide whether the
            // running skill may be cut short.
            m_bIsRegularSkill = isRegular;
        }

        /// <summary>
        /// Returns true only when a running skill was stopped: an interruptible regular skill is
        /// always tried, and any other skill only while CastTimeLeft is non-zero; with a zero cast
        /// time StopSkillImmediately is not called.
        /// </summary>
        public bool CheckSKillBeforeDoubleClick()
        {
            if (null == m_pUnit.UnitAiMgr.SkillProcess)
            {
                return false;
            }
            if (this.IsRegularSkill && this.m_pUnit.UnitAiMgr.CanInterruptible)
            {
                return m_pUnit.UnitAiMgr.StopSkillImmediately();
            }

            return (0 != m_pUnit.UnitAiMgr.SkillProcess.CastTimeLeft && m_pUnit.UnitAiMgr.StopSkillImmediately());
        }

        public bool CheckSkillBeforeCast()
        {
            //断掉所有的自动移动（比如双击移动和讨贼时，需要先断掉所有的自动移动再放技能）
            if (null == m_pUnit.UnitAiMgr.SkillProcess)
            {
                return false;
            }
            // Short-circuit: StopSkillImmediately runs only for an interruptible regular skill, so
            // other skills are left running and the result is false.
            return (IsRegularSkill && this.m_pUnit.UnitAiMgr.CanInterruptible && m_pUnit.UnitAiMgr.StopSkillImmediately());
        }

        private uint m_nTargetUnitID;
        private ushort m_wNextSkill;
        private bool m_bHasChargePoint;
        private bool m_bHasStartMovePoint;
        private int m_nLastBufferTick;

        //是否只放普通技能
        private bool m_bOnlyCastGeneralSkill;
        //是否正在放常规技能
        private bool m_bIsRegularSkill;
        private CGeometry2D.CPoint m_oChargePoint = new CGeometry2D.CPoint();
        private CGeometry2D.CPoint m_oStartMovePoint = new CGeometry2D.CPoint();
        private CAutoPlayCheckStandTimer m_pCheckTimer = new CAutoPlayCheckStandTimer();

        /// <summary>
        /// Starts true so the first GetNextSkill call enters the rotation loop rather than
        /// repeating index 0.
        /// </summary>
        bool m_bHasCasted = true;
    }
}
