/*
 * A timer callback bound to an auto-attack AI controller. When its unit is standing, the callback
 * requests a walk back to the controller's start-move point and reports that move to the
 * controller as a player operation. Bind must run before the timer fires, because OnTimer
 * dereferences the bound controller.
 */
using OBBENOR;

namespace GameCore
{
    class CAutoAttackCheckStandTimer : CTimer
    {
        private CAutoAttackAiCtrl m_pAutoAttackAiCtrl;

        public CAutoAttackCheckStandTimer()
        {
            m_pAutoAttackAiCtrl = null;
        }

        public void Bind(CAutoAttackAiCtrl pAutoAttackAiCtrl)
        {
            m_pAutoAttackAiCtrl = pAutoAttackAiCtrl;
        }

        public override void OnTimer()
        {
            // Units that are already moving are left alone.
            if (m_pAutoAttackAiCtrl.Unit.GetMoveState() != EMoveState.MOVE_STATE_STAND)
            {
                return;
            }
            m_pAutoAttackAiCtrl.Core.PathMgr.RequestStartMove(m_pAutoAttackAiCtrl.Unit,
                (float)m_pAutoAttackAiCtrl.StartMovePoint.x, (float)m_pAutoAttackAiCtrl.StartMovePoint.y, EMoveState.MOVE_STATE_WALK, null, false);
            m_pAutoAttackAiCtrl.OnPlayerOperate(EMoveState.MOVE_STATE_WALK, true);
        }
    }
}
