/*
 * Reports the player's hero position to the server on a timer. Bind attaches the unit, and
 * SetState or SetLastMove then store the position and target to send and set m_bHasInit. After
 * that, each OnTimer calls SendMessage, but only while the bound unit is the account's current
 * hero. SendMessage sends the scene's ground offsets once and then a position sync built from the
 * stored values. CDeadTimer handles a unit's death when it fires: it removes the unit from the
 * scene if the map forbids revival, then tells the account or the arena controller.
 */
using core;
using core.message;
using core.unit;
using OBBENOR;

namespace GameCore
{
    public class CUnitPositionUploaderTimer : CTimer
    {
        /// <summary>
        /// Set by the first SendMessage that gets past both scene checks, so the ground-delta
        /// message goes out once per timer instance.
        /// </summary>
        public bool m_bHasSendGround = false;
        /// <summary>
        /// Stays false until SetState or SetLastMove succeeds; until then OnTimer sends nothing.
        /// </summary>
        public bool m_bHasInit = false;
        /// <summary>
        /// Must be set through Bind before SetState, SetLastMove or OnTimer runs, because they all
        /// dereference it without a null check.
        /// </summary>
        public CUnit m_pUnit;
        /// <summary>
        /// Position to report next; its x goes into the message's X and its y into the message's Z.
        /// </summary>
        public CGeometry2D.CPoint m_oUpPos = new CGeometry2D.CPoint();
        public CGeometry2D.CPoint m_oUpTarget = new CGeometry2D.CPoint();
        /// <summary>
        /// Copies of the position and target most recently written into a sync message; SendMessage
        /// updates them on every send.
        /// </summary>
        public CGeometry2D.CPoint m_oPreUpPos = new CGeometry2D.CPoint();
        public CGeometry2D.CPoint m_oPreUpTarget = new CGeometry2D.CPoint();
        public float m_fSpeed;
        public EMoveState m_oMoveState;
        /// <summary>
        /// Move state seen on the previous SendMessage, used to detect a unit that has been
        /// standing for two ticks in a row.
        /// </summary>
        public EMoveState m_oPreState;
        public CUnitPositionUploaderTimer()
        {
            m_pUnit = null;
        }

        public void Bind(CUnit pUnit)
        {
            m_pUnit = pUnit;
        }

        /// <summary>
        /// Copies the coordinates instead of keeping the points, so callers may reuse their
        /// objects. If the unit's core has no scene, nothing is stored and m_bHasInit is left as it
        /// was.
        /// </summary>
        public void SetState(CGeometry2D.CPoint upPos,CGeometry2D.CPoint target, float speed, EMoveState ems)
        {
            if (m_pUnit.Core.Scene == null)
            {
                return;
            }
            m_oUpPos.x = upPos.x;
            m_oUpPos.y = upPos.y;
            m_oUpTarget.x = target.x;
            m_oUpTarget.y = target.y;
            m_fSpeed = speed;
            m_oMoveState = ems;
            m_bHasInit = true;
        }

        /// <summary>
        /// Updates only the position and target; the speed and move state from the last SetState
        /// stay as they were.
        /// </summary>
        public void SetLastMove(CGeometry2D.CPoint upPos, CGeometry2D.CPoint target)
        {
            if (m_pUnit.Core.Scene == null)
            {
                return;
            }
            m_oUpPos.x = upPos.x;
            m_oUpPos.y = upPos.y;
            m_oUpTarget.x = target.x;
            m_oUpTarget.y = target.y;
            m_bHasInit = true;
        }

        /// <summary>
        /// Returns false when the unit has no scene, when the map logic turns off position upload,
        /// or when SendProtocolNotWait reports failure; otherwise it returns true.
        /// </summary>
        public bool SendMessage()
        {
            if (m_pUnit.Scene == null)
            {
                return false;
            }
            if (!m_pUnit.Scene.MapLogic.m_bUploadMyPos)
            {
                return false;
            }
            if (!m_bHasSendGround)
            {
                if (m_pUnit.Scene != null)
                {
                    m_bHasSendGround = true;
                    PtcC2GNtf_NtfGroundDelta p = new PtcC2GNtf_NtfGroundDelta();
                    p.m_oGroundDelta.m_fX = m_pUnit.Scene.GetBlockInfo().m_fGroundStartX;
                    p.m_oGroundDelta.m_fY = m_pUnit.Scene.GetBlockInfo().m_fGroundLevelY;
                    p.m_oGroundDelta.m_fZ = m_pUnit.Scene.GetBlockInfo().m_fGroundStartZ;
                    p.m_dwUnitID = m_pUnit.UnitID;
                    m_pUnit.Core.SendProtocol(p, false);
                }
            }
            // Stored state is replaced with the live coordinate, speed 0 and STAND only once the
            // unit has stood on two calls in a row. Example: on the first tick after stopping,
            // m_oPreState still holds the moving state, so the old upload is sent again; on the
            // next tick the current position is sent.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND&& m_oPreState== EMoveState.MOVE_STATE_STAND)
            {
                CGeometry2D.CPoint pos = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                SetState(pos, pos, 0, EMoveState.MOVE_STATE_STAND);
            }
            m_oPreState = m_pUnit.GetMoveState();
            PtcC2GNtf_SyncUnitPosition p1 = new PtcC2GNtf_SyncUnitPosition();
            p1.m_oMapPositionInfo[m_pUnit.UnitID] = new PositionInfo();
            p1.m_oMapPositionInfo[m_pUnit.UnitID].m_eMoveState = m_oMoveState;
            p1.m_oMapPositionInfo[m_pUnit.UnitID].m_fSpeed = m_fSpeed;
            p1.m_oMapPositionInfo[m_pUnit.UnitID].m_fFaceTo = m_pUnit.Position.FaceTo;
            p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oPos.m_fX = (float)m_oUpPos.x;
            p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oPos.m_fZ = (float)m_oUpPos.y;
            m_oPreUpPos.x = m_oUpPos.x;
            m_oPreUpPos.y = m_oUpPos.y;
            // During a casting skill charge the message state is forced to SKILLCHARGE and the
            // target is collapsed onto the position. The else branch below then sends the current
            // position as the target.
            if (m_pUnit.UnitAiMgr.IsCasting() && m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
            {
                p1.m_oMapPositionInfo[m_pUnit.UnitID].m_eMoveState = EMoveState.MOVE_STATE_SKILLCHARGE;
                m_oUpTarget.x = m_oUpPos.x;
                m_oUpTarget.y = m_oUpPos.y;
            }
            // Standing units report their own position as the target, whatever m_oUpTarget holds.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND)
            {
                p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fX = (float)m_oUpPos.x;
                p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fZ = (float)m_oUpPos.y;
                m_oPreUpTarget.x = m_oUpPos.x;
                m_oPreUpTarget.y = m_oUpPos.y;
            }
            else
            {
                p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fX = (float)m_oUpTarget.x;
                p1.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fZ = (float)m_oUpTarget.y;
                m_oPreUpTarget.x = m_oUpTarget.x;
                m_oPreUpTarget.y = m_oUpTarget.y;
            }
            // Only the sync send affects the result; the ground-delta send is not checked.
            if (!m_pUnit.Core.SendProtocolNotWait(p1))
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Timers bound to units other than the current hero never send, even after they are
        /// initialized.
        /// </summary>
        public override void OnTimer()
        {
            if (m_bHasInit)
            {
                if (m_pUnit.Core.Account.CurHero != null && m_pUnit.Core.Account.CurHero.UnitID == m_pUnit.UnitID)
                {
                    SendMessage();
                }
            }
        }

        /// <summary>
        /// Call this only once the timer no longer fires: SetState, SetLastMove and SendMessage
        /// dereference these points.
        /// </summary>
        public void UnInit()
        {
            m_oUpPos = null;
            m_oUpTarget = null;
            m_oPreUpPos = null;
            m_oPreUpPos = null;
        }
    }

    /// <summary>
    /// 角色死亡计时器
    /// </summary>
    public class CDeadTimer : CTimer
    {
        public CUnit m_pUnit;

        public CDeadTimer(CUnit pUnit)
        {
            m_pUnit = pUnit;
        }

        /// <summary>
        /// Removal goes through the singleton core's scene, while notifications go through the
        /// unit's own core. Only hero units are notified. The account's own hero goes to the
        /// account; other heroes go to the scene controller, and only when it is an arena
        /// controller.
        /// </summary>
        public override void OnTimer()
        {
            
            if (CSingletonCore.Instance().Core.Scene != null && !CSingletonCore.Instance().Core.Scene.MapLogic.m_bCanRevive)
            {
                CSingletonCore.Instance().Core.Scene.RemoveUnit(m_pUnit.UnitID, -500);
            }
            
            if (m_pUnit.RoleItem.nUnitType == EUnitType.EUT_HERO)
            {
                if (m_pUnit.AccountID == m_pUnit.Core.Account.AccountInfo.m_qwAccountID)
                {
                    m_pUnit.Core.Account.OnHeroDead(m_pUnit);
                }
                else
                {
                    var oSceneController = m_pUnit.Core.Scene.SceneController as CArenaSceneController;
                    if(null != oSceneController)
                    {
                        oSceneController.OnHeroDead(m_pUnit);
                    }
                }
            }
        }
    }
}
