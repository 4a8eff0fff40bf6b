/*
 * On firing, passes the stored zone ID to the core's OnConnectTimer handler; m_pCore must be set
 * first.
 */
using OBBENOR;

namespace GameCore
{
    public class CConnectTimer : CTimer
    {
        public ushort m_wZoneID;
        public CCore m_pCore;
        public override void OnTimer()
        {
            m_pCore.OnConnectTimer(m_wZoneID);
        }
    }
}
