/*
 * Timer that forwards each firing to OnKeepLiveTimer on the CPeerLink given to its constructor,
 * holding no other state.
 */
namespace OBBENOR
{
    #region CKeepLiveTimer网络连接定时器
    internal class CKeepLiveTimer : CTimer
    {
        private CPeerLink m_pPeerLink;
        public CKeepLiveTimer(CPeerLink pPeerLink)
        {
            m_pPeerLink = pPeerLink;
        }

        public override void OnTimer()
        {
            m_pPeerLink.OnKeepLiveTimer();
        }
    }
    #endregion
}
