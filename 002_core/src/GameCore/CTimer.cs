/*
 * Timer callbacks that drive a unit's AI through a CUnitAiMgr, which Bind must supply before the
 * timer runs. The follow timer decides on each tick whether the unit returns to NPC AI or keeps
 * walking to its follow point. The can-move timer posts one OnCanMoveMsg and then stops. The
 * handler-check timer waits for the unit's event handler, requests one walk to a stored x/z point
 * and kills itself, giving up after a fixed number of ticks.
 */
using OBBENOR;

namespace GameCore
{
    public class CFollowUnitTimer : CTimer
    {
        private CUnitAiMgr m_pUnitAiMgr;

        public CFollowUnitTimer()
        {
            m_pUnitAiMgr = null;
        }

        public void Bind(CUnitAiMgr pUnitAiMgr)
        {
            m_pUnitAiMgr = pUnitAiMgr;
        }

        public override void OnTimer()
        {
            if (m_pUnitAiMgr == null)
            {
                return;
            }

            if (m_pUnitAiMgr.Core == null)
            {
                return;
            }

            if (m_pUnitAiMgr.Core.Scene == null)
            {
                return;
            }

            // Home-type maps skip following, and the other guards skip the tick while anything
            // used below is missing or the manager is uninitialised.
            if (EMapType.EMT_HOME == m_pUnitAiMgr.Core.Scene.MapCfg.MapType)
            {
                return;
            }

            if (m_pUnitAiMgr.Core.Account == null)
            {
                return;
            }

            if (m_pUnitAiMgr.Core.Account.CurHero == null)
            {
                return;
            }

            if (m_pUnitAiMgr.Core.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            if (m_pUnitAiMgr.Unit == null)
            {
                return;
            }

            if (m_pUnitAiMgr.IsUnInit)
            {
                return;
            }

            if (EAiType.EAT_NPC == m_pUnitAiMgr.AiType && m_pUnitAiMgr.NpcAiCtrl == null)
            {
                return;
            }

            if (EAiType.EAT_POINTWALK == m_pUnitAiMgr.AiType && m_pUnitAiMgr.PointWalkAiCtrl == null)
            {
                return;
            }

            // True when a battle NPC lies within the unit's view range; the steps below may clear
            // it when the NPC AI has no skill to use.
            bool bTmp = m_pUnitAiMgr.HasBattleNpcInArea(m_pUnitAiMgr.Unit.RoleItem.ViewRange);
            // A point-walking unit that has a battle NPC in view and a skill to use (SelectSkill
            // nonzero) stops following and returns to NPC AI.
            if (true == bTmp && EAiType.EAT_POINTWALK == m_pUnitAiMgr.AiType && null != m_pUnitAiMgr.NpcAiCtrl && 0 != m_pUnitAiMgr.NpcAiCtrl.SelectSkill())
            {
                m_pUnitAiMgr.m_bIsFollowing = false;
                m_pUnitAiMgr.ReturnNpcAi();
            }

            // With no skill selected and no cast in progress, nearby enemies are ignored so the
            // unit keeps following.
            if (null != m_pUnitAiMgr.NpcAiCtrl && 0 == m_pUnitAiMgr.NpcAiCtrl.SelectSkill() && !m_pUnitAiMgr.IsCasting())
            {
                bTmp = false;
            }

            // Only units not already point-walking start a new walk: to the stored follow point
            // when already inside it, otherwise to the destination that ChangeFollowPoint leaves
            // in m_oMoveDest.
            if (false == bTmp && EAiType.EAT_POINTWALK != m_pUnitAiMgr.AiType)
            {
                m_pUnitAiMgr.m_bIsFollowing = true;
                if (m_pUnitAiMgr.m_bIsInFollowPoint)
                {
                    m_pUnitAiMgr.StartPointWalk(m_pUnitAiMgr.m_oFollowPoint);
                }
                else
                {
                    m_pUnitAiMgr.ChangeFollowPoint();
                    m_pUnitAiMgr.StartPointWalk(m_pUnitAiMgr.m_oMoveDest);
                }
            }
        }
    }

    public class COnUnitCanMoveTimer : CTimer
    {
        private CUnitAiMgr m_pUnitAiMgr;

        public COnUnitCanMoveTimer()
        {
            m_pUnitAiMgr = null;
        }

        public void Bind(CUnitAiMgr pUnitAiMgr)
        {
            m_pUnitAiMgr = pUnitAiMgr;
        }

        public override void OnTimer()
        {
            // There are no null checks here, so Bind must have supplied a manager with a unit and
            // a core.
            core.unit.OnCanMoveMsg oOnCanMoveMsg = new core.unit.OnCanMoveMsg(m_pUnitAiMgr.Unit);
            m_pUnitAiMgr.Core.MessageDispatcher.PostMessage(oOnCanMoveMsg);
            m_pUnitAiMgr.StopCanMoveTimer();
        }
    }

    public class CCheckHandlerTimer : CTimer
    {
        private CUnitAiMgr m_pUnitAiMgr;

        public CCheckHandlerTimer()
        {
            m_pUnitAiMgr = null;
        }

        public void Bind(CUnitAiMgr pUnitAiMgr, float x, float z)
        {
            m_pUnitAiMgr = pUnitAiMgr;
            this.px = x;
            this.pz = z;
        }


        public override void OnTimer()
        {
            // Counts down from 100 and is decremented before the test, so a move can be requested
            // on ticks 1 to 99 and tick 100 only kills the timer; Bind does not reset it.
            count--;
            if (count == 0)
            {
                m_pUnitAiMgr.Core.TimerMgr.KillTimer(this);
                return;
            }
            if (m_pUnitAiMgr.Unit.OnEventHandler == null)
            {
                return;
            }
                FloatVector3 oPos = new FloatVector3();
                oPos.m_fX = px;
                oPos.m_fZ = pz;
                m_pUnitAiMgr.Core.PathMgr.RequestMove(
                    m_pUnitAiMgr.Unit,
                    m_pUnitAiMgr.Unit.Position.Coordinate,
                    oPos,
                    EMoveState.MOVE_STATE_WALK,
                    false,
                    1f,
                    true,
                    true,
                    false);
                m_pUnitAiMgr.Core.TimerMgr.KillTimer(this);
        }

        private float px = 0;
        private float pz = 0;
        private int count = 100;
    }
}
