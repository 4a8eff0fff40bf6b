/*
 * Timer bound to a core at construction that forwards each firing to the core's
 * OnLongWaitReplyTimer handler.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CCoreLongPtcWaitReplyTimer : CTimer
    {
        private CCore m_pCore;
        public CCoreLongPtcWaitReplyTimer(CCore pCore)
        {
            m_pCore = pCore;
        }
        public override void OnTimer()
        {
            m_pCore.OnLongWaitReplyTimer();
        }
    }
}
