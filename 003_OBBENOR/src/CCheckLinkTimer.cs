/*
 * Timer whose firing runs OnCheckLinkTimer on the CPeerLink passed in at construction; it only
 * forwards the call and keeps no other state.
 */
namespace OBBENOR
{
    #region CCheckLinkTimer网络连接定时器
    //--网络连接定时器
    internal class CCheckLinkTimer : CTimer
    {
        private CPeerLink m_pPeerLink;
        public CCheckLinkTimer(CPeerLink pPeerLink)
        {
            m_pPeerLink = pPeerLink;
        }

        public override void OnTimer()
        {
            m_pPeerLink.OnCheckLinkTimer();
        }
    }
    #endregion
}
