/*
 * Timer bound to a core at construction that forwards each firing to the core's OnWaitReplyTimer
 * handler.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CCorePtcWaitReplyTimer : CTimer
    {
        private CCore m_pCore;
        public CCorePtcWaitReplyTimer(CCore pCore)
        {
            m_pCore = pCore;
        }
        public override void OnTimer()
        {
            m_pCore.OnWaitReplyTimer();
        }
    }
}
