/*
 * Steers a bullet unit and decides when it casts its skill and when it is removed from the scene.
 * SetBullet resets all per-flight state and records the launch point, caster, limits and action
 * type; Init and UnInit create and remove the "bulletskill" AI, and Start fires OnActivate to it.
 * While flying, GetMoveDestX/Z give the next point: along the launch facing for direct bullets and
 * outbound returning ones, toward the caster once a returning bullet turns, or toward the target
 * unit otherwise. CastSkill, AttackNeighbor, SelectClosestBattleNpc and OnSkillEnd share
 * m_oNoAttack, the units already struck this round, and m_oAttackList, the queue of units swept on
 * the way. Several methods call KillBullet when a limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core;
using core.unit;
using core.skill;
using core.process;

namespace GameCore
{
    // 子弹控制
    public class CBulletAiCtrl : CAiCtrlBase
    {
        public CBulletAiCtrl(CUnit pUnit)
            :base(pUnit)
        {
        }

        // 是否已经开始施放技能
        private bool m_bStartCast;
        // 行动类型
        private EBulletActionType m_nActionType;
        public EBulletActionType ActionType
        {
            get { return m_nActionType; }
            set { m_nActionType = value; }
        }
        // 攻击目标
        private uint m_nTargetUnitID = 1;
        public uint TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }
        // 技能ID
        private UInt16 m_wSkillID = 1000;
        public UInt16 SkillID
        {
            get { return m_wSkillID; }
            set { m_wSkillID = value; }
        }
        // 最大攻击次数
        private int m_nMaxAttackCount;
        // 攻击过的次数
        private int m_nAttackCount;
        // 命中几次
        private int m_nHitCount;
        // 剩余时间
        private float m_fTimeLimit;
        // 攻击范围
        private float m_fRangeLimit;
        // 反弹最大范围
        private float m_fEnemyMaxRange;
        // 跑偏
        private float m_fDeltaX;
        /// <summary>
        /// Together with m_fDeltaX, the step added to the bullet's own position while it flies
        /// straight. SetBullet fills it from the facing direction, and CheckBullet replaces it with
        /// the full vector to the caster when a returning bullet turns.
        /// </summary>
        private float m_fDeltaZ;
        // 是否已经回飞
        private bool m_bStartBack;
        // 释放所
        private uint m_nCasterID;
        // 写下发射位置
        private FloatVector3 m_oCastPos;
        // 结束运行时间
        private int m_nEndTick;
        // 攻击范围
        private float m_fAttackRange;
        // 不可攻击的单位
        private Dictionary<uint, bool> m_oNoAttack = new Dictionary<uint, bool>();
        // 再次攻击的列表
        private List<uint> m_oAttackList = new List<uint>();
        // 标记之前的位置
        private CGeometry2D.CPoint m_oPrePosition = new CGeometry2D.CPoint();
        // 第一个技能
        private UInt16 m_wFirstSkill = 0;
        // 是否是子弹衍生出子弹
        private bool m_bIsBulletSon;
        // 初始化所有事件的状态数据
        public bool Init()
        {
            // Returns false at the first step that fails, leaving any AI already created in place.
            if (!m_pUnit.UnitAiMgr.CreateAi("bulletskill"))
            {
                return false;
            }
            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }

            return true;
        }

        // 清空现场
        public void UnInit()
        {
            m_pUnit.UnitAiMgr.RemoveAi();
        }

        // 设置执行数字
        public void SetBullet(UInt16 skillID, uint caster, uint targetID, EBulletActionType ebat = EBulletActionType.EBAT_TARGET, int attackCount = 1, float timeLimit = 999999f, float rangeLimit = 99999f, UInt16 firstSkill = 0, float enemyMaxRange = 10f)
        {
            m_bIsBulletSon = false;
            m_nAttackCount = 0;
            m_nHitCount = 0;
            m_nActionType = ebat;
            SkillID = skillID;
            TargetUnitID = targetID;
            m_nMaxAttackCount = attackCount;
            m_fTimeLimit = timeLimit;
            m_fRangeLimit = rangeLimit;
            m_fEnemyMaxRange = enemyMaxRange;
            m_nCasterID = caster;
            // The launch point is stored with height 0. It is the origin for the flight range
            // check and for the enemy radius that a reflex bullet searches within.
            m_oCastPos = CBlockResMgr.Instance.NewFloatVector3(m_pUnit.Position.Coordinate.m_fX, 0, m_pUnit.Position.Coordinate.m_fZ);
            // The sweep in AttackNeighbor starts from the launch point on its first call.
            m_oPrePosition = CGeometry2D.FloatV3ToPoint2(m_oCastPos);
            // Both lists are cleared so a controller reused for a new flight can hit the same
            // units again.
            m_oAttackList.Clear();
            m_oNoAttack.Clear();

            // The argument is overwritten here, so the end tick always lies 20000 ms after this
            // call; the value passed in survives only in m_fTimeLimit.
            timeLimit = 20000f;
            m_wFirstSkill = firstSkill;

            // TickCount counts milliseconds; CheckBullet compares by subtraction, which stays
            // correct when the counter wraps past int.MaxValue.
            m_nEndTick = System.Environment.TickCount + (int)timeLimit;

            // A returning bullet first flies along its facing with no target; CheckBullet turns it
            // around once it is m_fRangeLimit from the launch point.
            if (ebat == EBulletActionType.EBAT_BACK)
            {
                m_bStartBack = false;
                CGeometry2D.CPoint oVec = CGeometry2D.GetFaceVecByAngle(m_pUnit.Position.FaceTo);
                m_fDeltaX = (float)oVec.x;
                m_fDeltaZ = (float)oVec.y;
                TargetUnitID = 0;
            }

            // A direct bullet flies along its facing for its whole flight and never rotates toward
            // a target.
            if (ebat == EBulletActionType.EBAT_DIRECT)
            {
                CGeometry2D.CPoint oVec = CGeometry2D.GetFaceVecByAngle(m_pUnit.Position.FaceTo);
                m_fDeltaX = (float)oVec.x;
                m_fDeltaZ = (float)oVec.y;
                TargetUnitID = 0;
            }

            // If the unit has no such skill, m_fAttackRange keeps its previous value, 0 on a new
            // controller, and with 0 the AttackNeighbor sweep catches nothing.
            Skill pskill = m_pUnit.GetRealSkill(skillID);
            if (pskill != null)
            {
                m_fAttackRange = m_pUnit.UnitAiMgr.GetLeastAiDistance(pskill.AiDistance);  // 改为取该技能攻击距离与敌我的最小距离
            }

            if (Core.Scene != null)
            {
                CUnit pCaster = Core.Scene.GetUnit(caster);
                // A bullet launched by another bullet is marked so that CheckBullet does not
                // remove it when its caster unit is gone.
                if (pCaster != null && pCaster.UnitType == EUnitType.EUT_NPC && pCaster.NpcType == ENpcType.ENT_BULLET)
                {
                    m_bIsBulletSon = true;
                }
            }
        }

        // 取得移动的X
        public float GetMoveDestX(uint targetID)
        {
            // Flying straight, the destination is the current position plus the fixed step, so it
            // keeps leading the bullet: at x 5.0 with a step of 0.7 the result is 5.7.
            if (ActionType == EBulletActionType.EBAT_DIRECT || (ActionType == EBulletActionType.EBAT_BACK && m_bStartBack == false))
            {
                return m_pUnit.Position.Coordinate.m_fX + m_fDeltaX;
            }

            if (ActionType == EBulletActionType.EBAT_BACK && m_bStartBack == true)
            {
                // Once a returning bullet has turned, the passed target is ignored and the caster
                // is used.
                targetID = m_nCasterID;
            }

            if (Core.Scene == null || targetID == 0)
            {
                // 0 is also a valid coordinate, so a caller cannot tell this failure from a real
                // position at 0.
                return 0f;
            }
            CUnit pUnit = Core.Scene.GetUnit(targetID);
            if (pUnit == null)
            {
                return 0f;
            }
            return pUnit.Position.Coordinate.m_fX;
        }

        // 取得移动的Z
        public float GetMoveDestZ(uint targetID)
        {
            // Same rules as GetMoveDestX, applied to Z.
            if (ActionType == EBulletActionType.EBAT_DIRECT || (ActionType == EBulletActionType.EBAT_BACK && m_bStartBack == false))
            {
                return m_pUnit.Position.Coordinate.m_fZ + m_fDeltaZ;
            }
            if (ActionType == EBulletActionType.EBAT_BACK && m_bStartBack == true)
            {
                targetID = m_nCasterID;
            }

            if (Core.Scene == null || targetID == 0)
            {
                return 0f;
            }
            CUnit pUnit = Core.Scene.GetUnit(targetID);
            if (pUnit == null)
            {
                return 0f;
            }
            return pUnit.Position.Coordinate.m_fZ;
        }

        public void KillBullet()
        {
            // The AI receives OnDead before the unit is removed from the scene.
            m_pUnit.UnitAiMgr.FireEvent("OnDead");
            Core.Scene.RemoveUnit(m_pUnit.UnitID, -500);
        }

        public bool ReachTarget()
        {
            // On the way back no skill is cast; the bullet is removed once CheckDistance reports
            // that the caster is reached, and true is returned either way.
            if (m_bStartBack)
            {
                // 判断是否到了目的地
                if (m_pUnit.UnitAiMgr.CheckDistance(m_nCasterID))
                {
                    KillBullet();
                }
                return true;
            }
            // 如果已经想起了施法流程，则返回
            if (m_bStartCast)
            {
                // A cast already in progress counts as success until OnSkillEnd clears the flag.
                return true;
            }

            return CastSkill();
        }

        public UInt32 GetRealTarget()
        {
            // Reports the caster while a returning bullet is flying back, and the stored target
            // otherwise.
            if (m_nActionType == EBulletActionType.EBAT_BACK && m_bStartBack)
            {
                return m_nCasterID;
            }

            return m_nTargetUnitID;
        }

        // 施法
        public bool CastSkill()
        {
            // A target already struck this round is refused, and so is any cast once
            // m_nMaxAttackCount attacks have been made.
            if (m_oNoAttack.ContainsKey(TargetUnitID))
            {
                return false;
            }
            if (m_nAttackCount >= m_nMaxAttackCount)
            {
                return false;
            }

            // The target is blocked before the cast is tried, so a failed cast still blocks it and
            // still sets m_bStartCast; only a successful cast increments m_nAttackCount.
            m_oNoAttack.Add(TargetUnitID, true);

            m_bStartCast = true;
            LearnedSkill pSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            CastSkillProcess pProcess = pSkill.CastSkill(m_wSkillID);
            if (pProcess == null)
            {
                return false;
            }

            ++m_nAttackCount;
            return true;
        }

        // 首个技能
        public bool CastFirstSkill()
        {
            // A one-shot skill: m_wFirstSkill is cleared only after a successful cast, so
            // CheckBullet retries it on each call until it goes off.
            if (m_wFirstSkill == 0)
            {
                return false;
            }
            LearnedSkill pSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            CastSkillProcess pProcess = pSkill.CastSkill(m_wFirstSkill);
            if (pProcess == null)
            {
                return false;
            }
            m_wFirstSkill = 0;
            return true;
        }

        public bool CheckBullet()
        {
            // Always returns false; its effect is removing the bullet when its unit, position or
            // coordinate is missing or when a limit below is reached.
            if (m_pUnit == null || m_pUnit.Position == null || m_pUnit.Position.Coordinate == null)
            {
                KillBullet();
                return false;
            }
            CastFirstSkill();

            // A returning bullet has no time or hit limit here; only its distance from the launch
            // point matters.
            if (m_nActionType == EBulletActionType.EBAT_BACK)
            {
                float distance;
                distance = (float)CGeometry2D.Distance(m_oCastPos, m_pUnit.Position.Coordinate);

                // Crossing the range for the first time turns the bullet toward the caster and
                // clears both lists, so enemies hit on the way out can be hit again on the way
                // back.
                if (distance >= m_fRangeLimit && m_bStartBack == false)
                {
                    m_bStartBack = true;
                    TargetUnitID = m_nCasterID;
                    RotateToTarget();
                    // 找到目标并算出偏移
                    if (Core.Scene == null)
                    {
                        KillBullet();
                        return false;
                    }
                    CUnit pUnit = Core.Scene.GetUnit(TargetUnitID);
                    // If the caster is gone at the turning point, the bullet is removed.
                    if (pUnit == null || pUnit.Position == null || pUnit.Position.Coordinate == null)
                    {
                        KillBullet();
                        return false;
                    }
                    m_fDeltaX = pUnit.Position.Coordinate.m_fX - m_pUnit.Position.Coordinate.m_fX;
                    m_fDeltaZ = pUnit.Position.Coordinate.m_fZ - m_pUnit.Position.Coordinate.m_fZ;

                    m_oAttackList.Clear();
                    m_oNoAttack.Clear();
                    return false;
                }
            }
            else
            {
                float distance;
                distance = (float)CGeometry2D.Distance(m_oCastPos, m_pUnit.Position.Coordinate);

                if (distance >= m_fRangeLimit)    // 超出飞行范围则帖图片退出
                {
                    // Other bullets die on leaving the range, on passing the end tick, or after
                    // m_nMaxAttackCount finished hits.
                    KillBullet();
                    return false;
                }
                int tick = System.Environment.TickCount;
                // Subtracting first keeps the comparison right across a TickCount wrap: in
                // unchecked arithmetic, an end tick of int.MaxValue-5 and a tick wrapped to
                // int.MinValue+5 give a positive 11.
                if (tick - m_nEndTick > 0)
                {
                    KillBullet();
                    return false;
                }
                if (m_nHitCount >= m_nMaxAttackCount)
                {
                    KillBullet();
                    return false;
                }
            }

            // 如果找不到目标单位
            if (ActionType == EBulletActionType.EBAT_TARGET)
            {
                // A target-following bullet dies with its target.
                if (m_pUnit.Scene == null || m_pUnit.Scene.GetUnit(m_nTargetUnitID) == null)
                {
                    KillBullet();
                    return false;
                }
            }

            // 如果找不到释放者
            if (m_pUnit.Scene == null || (m_pUnit.Scene.GetUnit(m_nCasterID) == null && !m_bIsBulletSon))
            {
                // Losing the caster removes the bullet unless it was launched by another bullet.
                KillBullet();
                return false;
            }

            return false;
        }

        public uint SelectClosestBattleNpc()
        {
            if (Core.Scene == null)
            {
                // Without a scene the target becomes 0, which OnSkillEnd treats as the signal to
                // remove a reflex bullet.
                m_nTargetUnitID = 0;
                return m_nTargetUnitID;
            }
            // The first pass checks whether any living enemy is still unstruck, counting for
            // reflex bullets only enemies within m_fEnemyMaxRange of the launch point. If none is,
            // m_oNoAttack is cleared so the bounces can cycle through the same enemies again.
            bool bAllAttack = false;
            foreach (CUnit pUnit in Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE && pUnit.UnitState != EUnitState.EUS_DEAD)
                {
                    if (m_nActionType == EBulletActionType.EBAT_REFLEX && CGeometry2D.Distance(m_oCastPos, pUnit.Position.Coordinate) > m_fEnemyMaxRange)
                    {
                        continue;
                    }
                    if (!m_oNoAttack.ContainsKey(pUnit.UnitID))
                    {
                        bAllAttack = true;
                    }
                }
            }
            if (!bAllAttack)
            {
                m_oNoAttack.Clear();
            }

            CGeometry2D.CPoint oPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            float minDis = 100000000f;
            uint targetID = 0;

            // The second pass picks the nearest living, initialized enemy that is unstruck, is not
            // a trap or bullet, lies inside the reflex radius when that applies, and is not the
            // current target.
            foreach (CUnit pUnit in Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE && pUnit.UnitState != EUnitState.EUS_DEAD)
                {
                    if (m_oNoAttack.ContainsKey(pUnit.UnitID))
                    {
                        continue;
                    }
                    if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_TRAP)
                    {
                        continue;
                    }
                    if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_BULLET)
                    {
                        continue;
                    }
                    if (pUnit.UnityHasInit == false)
                    {
                        continue;
                    }
                    if (m_nActionType == EBulletActionType.EBAT_REFLEX && CGeometry2D.Distance(m_oCastPos, pUnit.Position.Coordinate) > m_fEnemyMaxRange)
                    {
                        continue;
                    }
                    CGeometry2D.CPoint oPoint1 = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);
                    float fDis = (float)CGeometry2D.Distance(oPoint, oPoint1);
                    // Excluding the current target makes the bullet move on: with the target at
                    // 1.0 and another enemy at 3.0, the one at 3.0 is chosen.
                    if (pUnit.UnitID != TargetUnitID && fDis < minDis)
                    {
                        targetID = pUnit.UnitID;
                        minDis = fDis;
                    }
                }
            }

            // minDis still near its start value means no candidate was found, and the current
            // target is kept.
            if (minDis > 99999000f)
            {
                return m_nTargetUnitID;
            }
            return targetID;
        }

        // 范围爆炸
        public bool AttackNeighbor()
        {
            // Only direct and returning bullets sweep for units along their path.
            if (m_nActionType != EBulletActionType.EBAT_DIRECT && m_nActionType != EBulletActionType.EBAT_BACK)
            {
                return false;
            }

            CGeometry2D.CPoint oPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // 取所有在上次位置到当前位置之间的单位
            foreach (CUnit pUnit in Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE && pUnit.UnitState != EUnitState.EUS_DEAD)
                {
                    if (m_oNoAttack.ContainsKey(pUnit.UnitID))
                    {
                        continue;
                    }
                    if (m_oAttackList.Contains(pUnit.UnitID))
                    {
                        continue;
                    }

                    if (pUnit.UnitID == TargetUnitID)
                    {
                        continue;
                    }

                    if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_TRAP)
                    {
                        continue;
                    }
                    if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_BULLET)
                    {
                        continue;
                    }
                    if (pUnit.UnityHasInit == false)
                    {
                        continue;
                    }
                    CGeometry2D.CPoint oPoint1 = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);

                    // 获得当前被测单位距离 上次被测位置点 和 当前被测位置点（玩家）组成的线段所组成的距离
                    CGeometry2D.CLine line = new CGeometry2D.CLine(m_oPrePosition, oPoint);
                    // Distance to the segment from the previous position to the current one
                    // catches units the bullet passed between two calls, not only those near where
                    // it is now.
                    float fDis = (float)line.DisPoint2Seg(oPoint1);
                    if (fDis < m_fAttackRange)
                    {
                        // Units are queued in the order the scene lists them, and each only once
                        // until OnSkillEnd removes it.
                        m_oAttackList.Add(pUnit.UnitID);
                    }
                }
            }
            // 当前位置变旧位置
            m_oPrePosition = oPoint;

            // The head of the queue becomes the target and is struck; OnSkillEnd drops it, so the
            // next call moves on to the next queued unit.
            if (m_oAttackList.Count > 0 && TargetUnitID != m_oAttackList[0])
            {
                TargetUnitID = m_oAttackList[0];
                RotateToTarget();
                CastSkill();
            }
            return true;
        }

        // 触发结束开始产生较正
        public void Start()
        {
            // Fires OnActivate to the bullet's AI.
            m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }

        /// <summary>
        /// 转向到目标方向
        /// </summary>
        public void RotateToTarget()
        {
            // Direct bullets never turn; others ask the path manager to face m_nTargetUnitID if it
            // is still in the scene.
            if (m_nActionType == EBulletActionType.EBAT_DIRECT)
            {
                return;
            }
            if (Core.Scene != null)
            {
                CUnit targetUnit = Core.Scene.GetUnit(m_nTargetUnitID);
                if (targetUnit != null)
                {
                    Core.PathMgr.RequestRotate(m_pUnit, targetUnit, false);
                }
            }
        }

        // 技能结束触发关系数
        public void OnSkillEnd()
        {
            // A reflex bullet picks its next target after each skill, and is removed if none can
            // be chosen.
            if (m_nActionType == EBulletActionType.EBAT_REFLEX)
            {
                m_nTargetUnitID = SelectClosestBattleNpc();
                if (m_nTargetUnitID == 0)
                {
                    KillBullet();
                    return;
                }
                RotateToTarget();
                // If the pick fell back to a unit already struck, it is unblocked so that
                // CastSkill will strike it again.
                if (m_oNoAttack.ContainsKey(TargetUnitID))
                {
                    m_oNoAttack.Remove(m_nTargetUnitID);
                }
            }
            if (m_nActionType == EBulletActionType.EBAT_DIRECT || m_nActionType == EBulletActionType.EBAT_BACK)
            {
                if (m_oAttackList.Count > 0)
                {
                    // Drops the swept unit just struck so AttackNeighbor moves on to the next.
                    m_oAttackList.RemoveAt(0);
                }
            }
            if (Core.Scene != null && m_bStartCast)
            {
                // A hit is counted only if a cast had started; the bullet is removed once
                // m_nAttackCount has reached the maximum, checked after the hit is counted.
                ++m_nHitCount;
                if (m_nAttackCount >= m_nMaxAttackCount)
                {
                    KillBullet();
                    return;
                }
            }

            // Clearing the flag lets ReachTarget start the next cast.
            m_bStartCast = false;
        }
    }
}
