/*
 * Defers the answer to an RPC until its handler has a result. DelayRpc records the RPC id, TCP
 * link and RPC handle under a new delay ID and arms a timer on the server processor's timer
 * manager. Whichever comes first, ReplyDelayRpc or the timer, takes the entry out of the map, so a
 * second reply for the same ID returns false. Destructor kills every pending timer and empties the
 * map.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// RPC calls whose handler answered later with CRpc.DelayRpc. Each is kept under a delay ID
    /// until ReplyDelayRpc sends the result or its timeout drops it.
    /// </summary>
    public class CDelayRpcMgr
    {
        /// <summary>
        /// Each entry is its own timer, so it keeps a reference to the manager whose map it must
        /// leave.
        /// </summary>
        private class CDelayRpcInfo : CTimer
        {
            public CDelayRpcMgr m_pDelayRpcMgr;
            public uint m_dwDelayRpcID;
            public uint m_dwRpcID;
            public uint m_dwTcpLinkID;
            public uint m_dwRpcHandle;

            public override void OnTimer()
            {
                // Expiry only drops the entry; nothing is sent to the caller from here.
                m_pDelayRpcMgr.m_oMapDelayRpc.Remove(m_dwDelayRpcID);
            }
        }

        private CNetServerProcessor m_pNetServerProcessor;
        private uint m_dwCurMaxDelayRpcID;
        private Dictionary<uint, CDelayRpcInfo> m_oMapDelayRpc = new Dictionary<uint, CDelayRpcInfo>();

        public CDelayRpcMgr(CNetServerProcessor pNetServerProcessor)
        {
            m_pNetServerProcessor = pNetServerProcessor;
            m_dwCurMaxDelayRpcID = 0;
        }

        /// <summary>
        /// Returns the delay ID, never 0.
        /// </summary>
        public uint DelayRpc(uint dwRpcID, uint dwTcpLinkID, uint dwRpcHandle, uint dwTimeOut)
        {
            // The counter wraps from 4294967295 to 0, and 0 is then bumped to 1, so 0 is never
            // handed out.
            m_dwCurMaxDelayRpcID++;
            if (m_dwCurMaxDelayRpcID == 0)
            {
                m_dwCurMaxDelayRpcID = 1;
            }
            CDelayRpcInfo pInfo = new CDelayRpcInfo();
            pInfo.m_pDelayRpcMgr = this;
            pInfo.m_dwDelayRpcID = m_dwCurMaxDelayRpcID;
            pInfo.m_dwRpcID = dwRpcID;
            pInfo.m_dwTcpLinkID = dwTcpLinkID;
            pInfo.m_dwRpcHandle = dwRpcHandle;
            m_oMapDelayRpc[pInfo.m_dwDelayRpcID] = pInfo;
            m_pNetServerProcessor.GetTimerMgr().SetTimer(pInfo, "CDelayRpcMgr", dwTimeOut, 1, 0);
            return pInfo.m_dwDelayRpcID;
        }

        /// <summary>
        /// Sends the result framed as a reply to the original call, the way
        /// CProtocolProcessor._ProcessRpc answers one that was not delayed.
        /// </summary>
        public bool ReplyDelayRpc(uint dwDelayRpcID, CData roRes)
        {
            CDelayRpcInfo pInfo = null;
            if (!m_oMapDelayRpc.TryGetValue(dwDelayRpcID, out pInfo))
            {
                return false;
            }
            // The entry is removed and its timer killed before the link lookup, so a vanished link
            // still ends the delay.
            m_oMapDelayRpc.Remove(dwDelayRpcID);
            m_pNetServerProcessor.GetTimerMgr().KillTimer(pInfo);
            CPeerLink pPeerLink = m_pNetServerProcessor.GetPeerLink(pInfo.m_dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            CRpcData pRpcData = new CRpcData();
            // The reply carries the caller's original RPC handle and goes out under the original
            // RPC id on that link's session.
            pRpcData.Init(false, pInfo.m_dwRpcHandle, roRes, null);
            return pPeerLink.GetProtocolProcessor().Send(pPeerLink.SessionID, pInfo.m_dwRpcID, pRpcData, 0);
        }

        public void Destructor()
        {
            foreach (var pair in m_oMapDelayRpc)
            {
                // Killing the timers keeps them from firing against the cleared map.
                m_pNetServerProcessor.GetTimerMgr().KillTimer(pair.Value);
            }
            m_oMapDelayRpc.Clear();
        }
    }
}
