/*
 * On firing, asks the core to close the session for m_dwTcpLinkID, always passing 0 as the second
 * argument.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CCloseSessionTimer : CTimer
    {
        public uint m_dwTcpLinkID;
        public CCore m_pCore;
        public override void OnTimer()
        {
            m_pCore.OnSessionClose(m_dwTcpLinkID, 0);
        }
    }
}
