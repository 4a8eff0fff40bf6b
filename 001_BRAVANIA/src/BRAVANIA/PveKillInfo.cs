using GameCore;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Counts the heroes each side of a battle field has killed and shows the counts in the top menu.
    /// </summary>
    public class PveKillInfo : MonoBehaviour
    {
        public GameObject AttachPoint;
        public GameObject PlayerScore;
        public GameObject EnemyScore;
        public GameObject PlayerKillCount;
        public GameObject EnemyKillCount;

        private int m_playerKill;
        private int m_enemyKill;

        void Start()
        {
            CoreProxy.GetGameCore().MessageDispatcher.AddHandler(core.message.MessageType.KillUnit, OnKillUnit);
        }

        void OnDestroy()
        {
            if (CoreProxy.GetGameCore() != null)
            {
                CoreProxy.GetGameCore().MessageDispatcher.RemoveHandler(core.message.MessageType.KillUnit, OnKillUnit);
            }
        }

        // A dead hero of team 2 counts for the player's side, one of team 1 for the enemy's.
        private void OnKillUnit(core.message.Message msg)
        {
            core.unit.KillUnitMessage m = msg as core.unit.KillUnitMessage;
            if (m == null || m.Dead == null)
            {
                return;
            }
            if (PVEState.Instance.Pk3v3Team2.Contains(m.Dead))
            {
                ++m_playerKill;
                if (PlayerKillCount != null)
                {
                    Client.UIProxy.SetLabelText(PlayerKillCount, m_playerKill.ToString());
                }
            }
            else if (PVEState.Instance.Pk3v3Team1.Contains(m.Dead))
            {
                ++m_enemyKill;
                if (EnemyKillCount != null)
                {
                    Client.UIProxy.SetLabelText(EnemyKillCount, m_enemyKill.ToString());
                }
            }
        }
    }
}
