/*
 * Drives a unit's charge toward a target and then casts a skill at it. Init creates the
 * "skillcharge" AI, or "freecharge" for free charges. Start records target, skill and type, turns
 * the type's parameter into a speed and an end time, then fires OnActivate. Speed charges and
 * timed charges store their speed relative to the unit's run speed, and UpdateSpeed recomputes it
 * for timed charges from the distance still left. CanCastSkill and CheckTimeLimit gate on the end
 * time, CastSkill cancels the current skill before casting, and OnSkillEnd can stop the charge
 * through the AI manager.
 */
using System;
using core;
using core.unit;
using core.skill;
using core.process;

namespace GameCore
{
    // 技能冲锋控制
    public class CSkillChargeAiCtrl : CAiCtrlBase
    {
        public CSkillChargeAiCtrl(CUnit pUnit)
            :base(pUnit)
        {
        }

        // 冲锋速度
        private float m_fSpeed;
        public float Speed
        {
            get { return m_fSpeed; }
            set { m_fSpeed = value; }
        }

        // 冲锋状态
        private bool m_bCloseBound;
        public bool CloseBound
        {
            get { return m_bCloseBound; }
            set { m_bCloseBound = value; }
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

        // 冲锋的终止时间
        private int m_nEndTime;
        // 是否已经开始施放技能
        private bool m_bStartCast;
        // 行动目标
        private CGeometry3D.CPoint3 m_oDestPos = new CGeometry3D.CPoint3();
        /// <summary>
        /// Selects how Start reads its parameter and how the destination and timing checks behave;
        /// Start may replace ESCT_FREE with ESCT_STATICPOS_TIME.
        /// </summary>
        public ESkillChargeType m_Type;

        // 初始化所有事件的状态数据
        public bool Init(ESkillChargeType esct)
        {
            string aiName = "skillcharge";
            if (esct == ESkillChargeType.ESCT_FREE)
            {
                aiName = "freecharge";
            }
            if (!m_pUnit.UnitAiMgr.CreateAi(aiName))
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

        // 施展技能
        public bool CastSkill()
        {
            // Skill 0 stops the charge instead of casting.
            if (m_wSkillID == 0)
            {
                StopMe();
                return false;
            }
            m_bStartCast = true;
            LearnedSkill pSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            // Whatever skill is running is cancelled before the charge skill is cast.
            pSkill.CancelSkill();

            CastSkillProcess pProcess = pSkill.CastSkill(m_wSkillID);
            if (pProcess == null)
            {
                // A failed cast goes through OnSkillEnd, which stops the charge unless the type is
                // ESCT_FREE, since m_bStartCast is already set.
                OnSkillEnd();
                return false;
            }

            return true;
        }

        // 检查施法的次序
        public bool CheckCastSkillDistance(int skillID, uint targetUnitID)
        {
            if (Core.Scene == null)
            {
                return false;
            }
            // 推出人物宽的一半
            float distance = CloseBound ? 0.5f : 0f;
            // True when the 3D distance is within the allowed gap plus 0.1: 0.6 with CloseBound
            // and 0.1 without, so 0.55 passes only with CloseBound.
            CUnit targetUnit = Core.Scene.GetUnit(targetUnitID);
            if (targetUnit == null)
            {
                return false;
            }

            CGeometry3D.CPoint3 oCoordinate1 = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 oCoordinate2 = CGeometry3D.FloatV3ToPoint3(targetUnit.Position.Coordinate);
            float dis = CGeometry3D.Distance(oCoordinate1, oCoordinate2);

            return dis <= distance + 0.1;
        }

        // 检查是否可以施展技能
        public bool CanCastSkill(UInt16 skillID)
        {
            if (m_wSkillID == 0)
            {
                return false;
            }

            if (m_pUnit.CanMove == false)
            {
                return false;
            }

            // Timed charges may not cast before their end time.
            if (m_Type == ESkillChargeType.ESCT_TIME || m_Type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                int time = System.Environment.TickCount;
                if (time < m_nEndTime)
                {
                    return false;
                }
            }
            LearnedSkill pSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            bool bCanCast = pSkill.CanCast(skillID);

            if (bCanCast == false)
            {
                return false;
            }

            //另外如果他处在一个EXCLUSIVE状态的技能中就不能施法
            if (pSkill != null && pSkill.ExclusiveSkill != null)
            {
                return false;
            }

            return true;
        }

        // 更加速度
        public void UpdateSpeed()
        {
            // Only ESCT_TIME charges are re-timed; other types keep the speed that Start set.
            if (m_Type != ESkillChargeType.ESCT_TIME)
            {
                return;
            }

            int time = System.Environment.TickCount;
            int temp = m_nEndTime - time;
            // Under 10 ms left is treated as 100 ms, which keeps the speed from growing without
            // bound near the end; at or past the end the speed is 0.
            if (temp < 10)
            {
                temp = 100;
            }
            m_fSpeed = CalcRemainSpeed(temp);
            if (time >= m_nEndTime)
            {
                m_fSpeed = 0f;
            }
        }

        // 算速度只记录
        public float CalcRemainSpeed(float remainTime)
        {
            // Distance to the target unit divided by the remaining time, scaled by 10000000 and
            // divided by the run speed: 5 units, 500 ms and a run speed of 2000 give 5 × 10000000
            // / 500 / 2000 = 50. A missing target or a run speed under 1 gives 0.
            if (remainTime < 10)
            {
                remainTime = 100f;
            }
            CUnit selfUnit = Core.Scene.GetUnit(m_nTargetUnitID);
            if (selfUnit == null)
            {
                return 0f;
            }

            CGeometry3D.CPoint3 oCoordinate1 = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 oCoordinate2 = CGeometry3D.FloatV3ToPoint3(selfUnit.Position.Coordinate);
            float distance = CGeometry3D.Distance(oCoordinate1, oCoordinate2);

            if (m_pUnit.GetRunSpeed() < 1)
            {
                return 0.0f;
            }
            return distance * 10000000f / remainTime / m_pUnit.GetRunSpeed();
        }

        // 检查是否到时间
        public bool CheckTimeLimit()
        {
            int time = System.Environment.TickCount;
            LearnedSkill pSkill = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            // While an exclusive skill runs the time limit never expires, except for free charges.
            if (pSkill != null && pSkill.ExclusiveSkill != null && m_Type != ESkillChargeType.ESCT_FREE)
            {
                return false;
            }

            if (time > m_nEndTime)
            {
                return true;
            }
            return false;
        }

        // 停止
        public bool StopMe()
        {
            // Stopping is left to the AI manager, and true is returned unconditionally.
            m_pUnit.UnitAiMgr.StopSkillCharge();

            return true;
        }

        // 触发冲锋事件
        public void Start(uint targetID, UInt16 skillID, bool closeBound, float parameter, ESkillChargeType type, float timeLimit)
        {
            m_Type = type;
            m_nTargetUnitID = targetID;
            m_wSkillID = skillID;
            m_bCloseBound = closeBound;

            // For speed charges the parameter is an absolute speed turned into a ratio of run
            // speed, e.g. 6000 over 3000 gives 2; a run speed under 1 gives 0. A timeLimit of 0 or
            // less means 300000 ms.
            if (type == ESkillChargeType.ESCT_SPEED)
            {
                // parameter表示的是速度
                m_fSpeed = parameter / m_pUnit.GetRunSpeed();
                if (m_pUnit.GetRunSpeed() < 1f) {
                    m_fSpeed = 0f;
                }

                if (timeLimit > 0f)
                {
                    m_nEndTime = System.Environment.TickCount + (int)timeLimit;
                }
                else
                {
                    m_nEndTime = System.Environment.TickCount + 300000;
                }
            }
            else if (type == ESkillChargeType.ESCT_TIME || type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                // parameter表示的是时间
                m_fSpeed = CalcRemainSpeed(parameter);
                // For timed charges the parameter is the duration in ms, and the speed comes from
                // the current distance over that duration. The destination is a snapshot of the
                // target's position, or of the unit's own if the target is gone;
                // ESCT_STATICPOS_TIME moves to it.
                m_nEndTime = System.Environment.TickCount + (int)parameter;
                CUnit targetUnit = Core.Scene.GetUnit(m_nTargetUnitID);
                if (targetUnit == null)
                {
                    targetUnit = m_pUnit;
                }
                m_oDestPos = CGeometry3D.FloatV3ToPoint3(targetUnit.Position.Coordinate);
            }
            else if (type == ESkillChargeType.ESCT_FREE)
            {
                // A free charge by a unit other than the current hero becomes a fixed-point timed
                // charge. The parameter is used as the speed unchanged, and the destination lies
                // along the facing at speed × timeLimit / 10000000, e.g. 1000000 × 500 / 10000000
                // = 50.
                if (Core.Account.CurHero == null || (m_pUnit.UnitID != Core.Account.CurHero.UnitID))
                {
                    m_Type = ESkillChargeType.ESCT_STATICPOS_TIME;
                    m_fSpeed = parameter;
                    m_nEndTime = System.Environment.TickCount + (int)timeLimit;

                    // 计算方向
                    CGeometry2D.CPoint oVec = CGeometry2D.GetFaceVecByAngle(m_pUnit.Position.FaceTo).Normalized();
                    oVec = oVec * m_fSpeed * timeLimit / 10000000.0f;
                    m_oDestPos = CGeometry3D.FloatV3ToPoint3(m_pUnit.Position.Coordinate) + oVec.ToPoint3();
                }
                else
                {
                    // parameter表示的是速度
                    m_fSpeed = parameter / m_pUnit.GetRunSpeed();
                    if (m_pUnit.GetRunSpeed() < 1f) {
                        m_fSpeed = 0f;
                    }
                    // For the hero a negative timeLimit means 300000 ms, while 0 gives an end time
                    // of now.
                    m_nEndTime = System.Environment.TickCount + (int)timeLimit;
                    if (timeLimit < 0f)
                    {
                        m_nEndTime = System.Environment.TickCount + 300000;
                    }
                    // The facing at the start is kept on the AI manager as the last charge
                    // direction.
                    m_pUnit.UnitAiMgr.m_fLastChargeDir = m_pUnit.Position.FaceTo;
                }
            }
            m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }

        // 技能结束
        public void OnSkillEnd()
        {
            // A free charge keeps going after its skill ends; other charges stop only if this
            // controller started a cast.
            if (m_Type == ESkillChargeType.ESCT_FREE)
            {
                return;
            }
            if (m_bStartCast)
            {
                m_pUnit.UnitAiMgr.StopSkillCharge();
            }
        }

        // 技能状态改变
        public void OnSkillStateChanged()
        {
            // Forwards the state change to the AI as OnSkillTurns.
            m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
        }

        // 取得移动的X
        public float GetMoveDestX()
        {
            // A fixed-point charge heads for the stored point; other types follow the target's
            // current position through the AI manager.
            if (m_Type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                return (float)m_oDestPos.x;
            }
            return m_pUnit.UnitAiMgr.GetUnitPosX(m_nTargetUnitID);
        }

        // 取得移动的Z
        public float GetMoveDestZ()
        {
            if (m_Type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                return (float)m_oDestPos.z;
            }
            return m_pUnit.UnitAiMgr.GetUnitPosZ(m_nTargetUnitID);
        }
    }
}
