/*
 * Timer whose firing is forwarded to the core's OnAckSendDataTimer; m_pCore must be set first.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CAckSendDataTimer : CTimer
    {
        public CCore m_pCore;
        public override void OnTimer()
        {
            m_pCore.OnAckSendDataTimer();
        }
    }
}
