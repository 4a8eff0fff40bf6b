/*
 * Timer that on each firing calls OnSendKeepLiveProtocol on the CPeerLink supplied at
 * construction; it only forwards the call and keeps no state.
 */
namespace OBBENOR
{
    #region CSendKeepLiveTimer网络连接定时器
    internal class CSendKeepLiveTimer : CTimer
    {
        private CPeerLink m_pPeerLink;
        public CSendKeepLiveTimer(CPeerLink pPeerLink)
        {
            m_pPeerLink = pPeerLink;
        }

        public override void OnTimer()
        {
            m_pPeerLink.OnSendKeepLiveProtocol();
        }
    }
    #endregion
}
