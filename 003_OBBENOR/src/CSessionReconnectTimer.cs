using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// One-shot timer that redials a dropped session, carrying the RPCs still waiting for a reply.
    /// </summary>
    public class CSessionReconnectTimer : CTimer
    {
        public ulong m_qwSessionID;
        public CNetServerProcessor m_oNetServerProcessor;
        public Dictionary<uint, CRpcTimer> m_oRpcTimerMgr;
        public uint m_dwCurMaxRpcTimerID;
        public CConnectReqInfo m_oConnectReqInfo;

        public override void OnTimer()
        {
            m_oNetServerProcessor.OnSessionReconnectTimer(m_qwSessionID, m_oConnectReqInfo, m_oRpcTimerMgr, m_dwCurMaxRpcTimerID);
        }
    }
}
