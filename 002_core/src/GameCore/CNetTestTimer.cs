/*
 * Timer that forwards each firing to the core's OnNetTestTimer and also carries a stored size
 * value.
 */
#region
using OBBENOR;
#endregion
namespace GameCore
{
    public class CNetTestTimer : CTimer
    {
        public CCore m_pCore;
        public int m_nSize;
        public override void OnTimer()
        {
            m_pCore.OnNetTestTimer();
        }
    }
}
