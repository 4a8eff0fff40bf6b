/*
 * Drives a unit automatically in the arena. The constructor builds the skill pool and seeds a
 * random generator, and Init creates and starts the "arenaauto" AI and loads the unit's AI config.
 * Before a cast, BeforeRealCastSkill makes sure a living enemy target exists and that the unit
 * turns toward it, falling back to SelectClosestBattleNpc. GetNextSkill first rotates through row
 * 0 of the AI config, otherwise picks at random among castable pool skills, and CastSkill hands
 * the started process to the AI manager. The m_bHasCasted flag links the two: in the config path,
 * a returned skill is offered again until a cast succeeds.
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

namespace GameCore
{
    /// <summary>
    /// 竞技场挂机用
    /// </summary>
    public class CArenaAutoAiCtrl : CAiCtrlBase
    {
        //目标对象ID
        private uint m_nTargetUnitID;
        /// <summary>
        /// Used only by GetNextSkill to choose among several castable skills. The seed comes from
        /// the unit ID and regular skill, so equal inputs replay the same choices.
        /// </summary>
        public System.Random rd;
        public bool OnlyCastGeneralSkill
        {
            get { return m_bOnlyCastGeneralSkill; }
            set { m_bOnlyCastGeneralSkill = value; }
        }
        //是否只放普通技能
        private bool m_bOnlyCastGeneralSkill;
        public bool m_bIsFirst;
        public CArenaAutoAiCtrl(CUnit pUnit)
            : base(pUnit)
        {
            m_oSKillList.Clear();
            List<ushort> skillIDList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
            // Non-regular skills go in first and regular skills after them, so the pool lists
            // special skills ahead of the basic attack; IDs with no real skill on the unit are
            // dropped.
            for (int i = 0; i < skillIDList.Count; ++i)
            {
                ushort id = skillIDList[i];
                Skill s = m_pUnit.GetRealSkill(id);
                if (null != s && !s.IsRegular)
                {
                    m_oSKillList.Add(id);
                }
            }
            for (int i = 0; i < skillIDList.Count; ++i)
            {
                ushort id = skillIDList[i];
                Skill s = m_pUnit.GetRealSkill(id);
                if (null != s && s.IsRegular)
                {
                    m_oSKillList.Add(id);
                }
            }
            // Falls back to the role item's skill list plus its regular skill when no hero skill
            // resolved to a real skill.
            if (0 == m_oSKillList.Count)
            {
                for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                {
                    m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                }
                m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
            }
            // Seed example: UnitID 1234 gives 34, plus RegularSkill 100 gives 134, and 134 << 5 =
            // 4288.
            rd = new System.Random((int)(((long)(pUnit.UnitID % 100) + m_pUnit.RoleItem.RegularSkill) << 5));
        }
        public uint TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }
        /// <summary>
        /// Starts true so the first GetNextSkill call goes straight to the rotation loop instead of
        /// repeating index 0.
        /// </summary>
        bool m_bHasCasted = true;
        public bool Init(bool isFirst = false)
        {
            m_bIsFirst = isFirst;
            if (!m_pUnit.UnitAiMgr.CreateAi("arenaauto"))
            {
                return false;
            }

            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }

            // The config may be null; GetNextSkill then uses only the random pool path.
            m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
            m_nCurSkillIndex = 0;
            return true;
        }

        public void UnInit()
        {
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

        /// <summary>
        /// Stores the nearest enemy, or 0 if none, and asks the AI manager to turn toward it.
        /// </summary>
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
        /// turning toward it fails; otherwise the target is kept.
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
        /// Returns the current target while it is alive, outside EMT_TAOHUA maps, and still
        /// hostile. A living target that is no longer hostile forces a rescan whose result is
        /// returned but not stored here. On EMT_TAOHUA maps the scan always runs.
        /// </summary>
        public uint SelectClosestBattleNpc(bool needDeadUnit = false)
        {
            if (null == this.Core.Scene)
            {
                return 0;
            }

            bool cmpTargetAgain = false;
            if (!this.IsTargetDead(this.m_nTargetUnitID) && this.Core.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                CUnit pTargetUnit = this.Core.Scene.GetUnit(this.TargetUnitID);
                if (null == pTargetUnit)
                {
                    // A living target that the scene cannot return yields 0 without scanning.
                    return 0;
                }

                if (m_pUnit.GetRelation(pTargetUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    return this.m_nTargetUnitID;
                }
                else
                {
                    cmpTargetAgain = true;
                }
            }

            CGeometry2D.CPoint falutPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // Start value for the minimum; a unit farther than this is never chosen, and with no
            // valid candidate the result stays 0.
            float minDis = (float)1e8;
            uint closestUnit = 0;

            foreach (CUnit pUnit in this.Core.Scene.GetAllUnits())
            {
                if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (pUnit.UnitID == m_pUnit.UnitID)
                    continue;
                if (!needDeadUnit && pUnit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }

                // Skips NPCs with AI type 0 that have an NPC controller which is not yet
                // activated.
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
                // Nearest wins by straight 2D distance; on a tie the unit seen first in
                // GetAllUnits is kept because the test is strictly less than.
                float tmpDist = (float)CGeometry2D.Distance(falutPoint, targetPoint);
                if (tmpDist < minDis)
                {
                    closestUnit = pUnit.UnitID;
                    minDis = tmpDist;
                }
            }

            if (!cmpTargetAgain)
            {
                this.m_nTargetUnitID = closestUnit;
            }

            return closestUnit;
        }


        /// <summary>
        /// 放技能
        /// </summary>
        public bool CastSkill(uint dwSkillID, uint dwTargetUnitID)
        {
            // dwTargetUnitID is not read; the target is whatever the unit already faces.
            core.skill.LearnedSkill pLearnedSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
            core.process.CastSkillProcess pastProc = pLearnedSkill.CastSkill((ushort)dwSkillID);
            if (null == pastProc)
            {
                return false;
            }
            this.m_pUnit.UnitAiMgr.SkillProcess = pastProc;
            // Marks the pending skill as used so GetNextSkill moves on to the next config entry.
            m_bHasCasted = true;
            return true;
        }

        /// <summary>
        /// A skill is castable only if the regular-only mode allows it, the unit can move, the
        /// learned-skill component accepts the ID, and no exclusive skill is active.
        /// </summary>
        public bool CanCastSkill(ushort skillID)
        {
            if (m_bOnlyCastGeneralSkill && skillID != m_pUnit.RoleItem.RegularSkill)
            {
                return false;
            }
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
                // castable.
                if (!m_bHasCasted
                    && CanCastSkill((ushort)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex]))
                {
                    m_bHasCasted = false;
                    return (int)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex];
                }
                else
                {
                    // Tries each config entry once, starting at m_nCurSkillIndex and wrapping.
                    // Example with [10, 20, 30] and index 2: 30 is checked, the index wraps to 0,
                    // and 10 comes next.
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
                            // Clearing the flag makes the next call repeat this skill until
                            // CastSkill sets it again.
                            m_bHasCasted = false;
                            return (int)m_pAiCfg.m_oSkillList[0][m_nLastSkillIndex];
                        }
                    }
                }
            }

            List<int> canCastList = new List<int>();
            for (i = 0; i < m_oSKillList.Count; ++i)
            {
                if (CanCastSkill((ushort)m_oSKillList[i]))
                    canCastList.Add(m_oSKillList[i]);
            }
            // Example: three castable skills and a draw of 47 give 47 % 3 = 1, the second one.
            // With none castable the result is -1.
            if (canCastList.Count == 1)
                return canCastList[0];
            if (canCastList.Count > 0)
            {
                int index = rd.Next(0, 100);
                return canCastList[index % canCastList.Count];
            }
            return -1;
        }

        /// <summary>
        /// Lets the AI react to the skill state change, then turns toward the AI manager's current
        /// target.
        /// </summary>
        public void OnSkillStateChanged()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetAiTarget(), false, false);
        }

        public void CheckUnitDead()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
        }
        public void OnCanMove()
        {
        }

        public void OnSkillEnd()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
            // A hit rush movement is stopped when the skill ends so the unit does not keep
            // sliding.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                Core.PathMgr.StopMove(m_pUnit, true);
            }
        }

        public void OnPlayerOperate(EMoveState ems)
        {
        }

        public void OnSkillHit()
        {
        }

        public void OnSkillStart(bool isRegular)
        {
        }

        public bool CheckSKillBeforeDoubleClick()
        {
            return false;
        }

        public bool CheckSkillBeforeCast()
        {
            return false;
        }
    }
}
