/*
 * Watches a point-walking AI unit with a repeating timer. CPointWalkAiCtrl creates and starts the
 * unit's "pointwalk" AI in Init; Start then binds CCheckReachPointTimer to itself, schedules it
 * and fires "OnActivate". While the unit is following, the timer keeps m_bReachTarget updated
 * against the account's current hero. Otherwise it waits until the unit reaches its move
 * destination, hands the unit back to its NPC AI and stops. UnInit and KillBullet both kill the
 * timer before removing the AI or the unit.
 */
using core.skill;
using core.unit;
using OBBENOR;

namespace GameCore
{
    class CCheckReachPointTimer : CTimer
    {
        CPointWalkAiCtrl m_pPointWalkAiCtrl;

        public CCheckReachPointTimer()
        {
            m_pPointWalkAiCtrl = null;
        }

        public void Bind(CPointWalkAiCtrl pPointWalkAiCtrl)
        {
            m_pPointWalkAiCtrl = pPointWalkAiCtrl;
        }

        public override void OnTimer()
        {
            // In follow mode the target is the account's current hero. The timer keeps running, so
            // the flag tracks the hero as it moves.
            if (m_pPointWalkAiCtrl.Unit.UnitAiMgr.m_bIsFollowing)
            {
                BoundingBox pBBoxSelf = m_pPointWalkAiCtrl.Unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                if (m_pPointWalkAiCtrl.Core.Account.CurHero == null)
                {
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                    return;
                }

                BoundingBox pBBoxTarget = m_pPointWalkAiCtrl.Core.Account.CurHero.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                if (pBBoxSelf == null || pBBoxTarget == null)
                {
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                    return;
                }
                float fDistance = (float)CGeometry2D.Distance(m_pPointWalkAiCtrl.Unit.Position.Coordinate, m_pPointWalkAiCtrl.Core.Account.CurHero.Position.Coordinate);
                // Counts as reached when the centres are closer than both radii plus 0.5. Example:
                // radii of 0.5 and 0.6 give 1.6, so a distance of 1.5 is reached and 1.7 is not.
                if (fDistance < pBBoxSelf.Radius + pBBoxTarget.Radius + 0.5f)
                {
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                }
                else
                {
                    m_pPointWalkAiCtrl.m_bReachTarget = false;
                }
            }
            else
            {
                // The destination is compared in 2D, so height is ignored. Within 0.5 the unit is
                // handed back to its NPC AI and the timer ends.
                float fDistance = (float)CGeometry2D.Distance(m_pPointWalkAiCtrl.Unit.UnitAiMgr.m_oMoveDest, CGeometry2D.FloatV3ToPoint2(m_pPointWalkAiCtrl.Unit.Position.Coordinate));
                if (fDistance < 0.5f)
                {
                    m_pPointWalkAiCtrl.Unit.UnitAiMgr.ReturnNpcAi();
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                }
            }
        }
    }

    public class CPointWalkAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// Written by the check timer on each follow-mode tick, and forced to true when the hero or
        /// a bounding box is missing.
        /// </summary>
        public bool m_bReachTarget = false;

        public CPointWalkAiCtrl(CUnit pUnit)
            : base(pUnit)
        {
        }

        public bool Init()
        {
            if (!m_pUnit.UnitAiMgr.CreateAi("pointwalk"))
            {
                return false;
            }
            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }
            return true;
        }

        public void UnInit()
        {
            Core.TimerMgr.KillTimer(m_pCheckTimer);
            m_pUnit.UnitAiMgr.RemoveAi();
        }

        /// <summary>
        /// Fires "OnDead" to the AI before the timer is killed and the unit is removed. Removal is
        /// skipped when there is no scene.
        /// </summary>
        public void KillBullet()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnDead");
            Core.TimerMgr.KillTimer(m_pCheckTimer);
            if (Core.Scene != null)
            {
                Core.Scene.RemoveUnit(m_pUnit.UnitID, -500);
            }
        }

        private CCheckReachPointTimer m_pCheckTimer = new CCheckReachPointTimer();
        public void Start()
        {
            m_pCheckTimer.Bind(this);
            Core.TimerMgr.SetTimer(m_pCheckTimer, "CPointWalkAiCtrl::CCheckReachPointTimer Start", 100u, 268435455u, 0);
            m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }
    }
}
