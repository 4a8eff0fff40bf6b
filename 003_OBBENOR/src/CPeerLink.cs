/*
 * Represents one peer connection identified by a TCP link ID. It wraps a CProtocolProcessor that
 * does the actual sending and RPC handling, and routes outgoing and incoming traffic through the
 * shared CNetServerProcessor. Incoming protocols arrive in OnRecvProtocol, which handles
 * link-level IDs first and hands the rest to the processor's network callback. RPC calls, replies
 * and timeouts arrive through their own On methods. Whenever a message's profile level passes
 * CanProtocolProfile, its payload is marshaled into the processor's single shared StringBuilder,
 * which is cleared first each time.
 */
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace OBBENOR
{
    public class CPeerLink
    {
        /// <summary>
        /// Creates the protocol processor with this link as its owner and passes the encryption and
        /// compression settings through unchanged. The session starts unconnected, and the session
        /// ID stays at its default of 0 until SessionID is set.
        /// </summary>
        public CPeerLink(
            bool bStreamLink,
            uint dwTcpLinkID, 
            IPAddress dwRemoteIP, 
            ushort wRemotePort, 
            CNetServerProcessor pNetServerProcessor, 
            bool bEncrypt, 
            bool bCompress, 
            COctets oEncryptKey)
        {
            m_bSessionConnectSuccess = false;
            m_dwRemoteIP = dwRemoteIP;
            m_wRemotePort = wRemotePort;
            m_bStreamLink = bStreamLink;
            m_pNetServerProcessor = pNetServerProcessor;
            m_dwTcpLinkID = dwTcpLinkID;
            m_pProtocolProcessor = new CProtocolProcessor(bStreamLink, this, pNetServerProcessor, bEncrypt, bCompress, oEncryptKey);
            m_pCheckLinkTimer = null;
            m_pKeepLiveTimer = null;
            m_pSendKeepLiveTimer = null;
            // A keep-live time of uint.MaxValue turns liveness tracking off: none of the three
            // timers is created or registered, so all three timer fields stay null. Otherwise each
            // timer is registered with its own interval taken from the processor.
            if (pNetServerProcessor.GetKeepLiveTime() != uint.MaxValue)
            {
                m_pKeepLiveTimer = new CKeepLiveTimer(this);
                m_pCheckLinkTimer = new CCheckLinkTimer(this);
                m_pSendKeepLiveTimer = new CSendKeepLiveTimer(this);
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pKeepLiveTimer, "KeepLiveTimer", pNetServerProcessor.GetKeepLiveTime(), uint.MaxValue, 0);
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pCheckLinkTimer, "CheckLinkTimer", pNetServerProcessor.GetCheckLinkTime(), uint.MaxValue, 0);
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pSendKeepLiveTimer, "SendKeepLiveTimer", pNetServerProcessor.GetSendKeepLiveTime(), uint.MaxValue, 0);
            }

            // Starts true so that the first keep-live tick does not close a link that has not yet
            // had a full interval to answer.
            m_bRecvKeepLive = true;
        }

        /// <summary>
        /// Explicit teardown that must be called before the link is dropped, otherwise the timer
        /// manager keeps firing into this object. All three timers are killed here.
        /// </summary>
        public void Destructor()
        {
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pKeepLiveTimer);
            m_pKeepLiveTimer = null;
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pSendKeepLiveTimer);
            m_pSendKeepLiveTimer = null;
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pCheckLinkTimer);
            m_pCheckLinkTimer = null;
            m_pProtocolProcessor.UnInit();
        }

        public ulong SessionID
        {
            get { return m_qwSessionID; }
            set { m_qwSessionID = value; }
        }

        public ushort RemotePort
        {
            get { return m_wRemotePort; }
        }

        public IPAddress RemoteIP
        {
            get { return m_dwRemoteIP; }
        }

        public bool SessionConnectSuccess
        {
            get { return m_bSessionConnectSuccess; }
            set { m_bSessionConnectSuccess = value; }
        }

        public uint GetTcpLinkID()
        {
            return m_dwTcpLinkID;
        }

        public CProtocolProcessor GetProtocolProcessor()
        {
            return m_pProtocolProcessor;
        }

        /// <summary>
        /// Returns the protocol processor's result. The payload is marshaled only after a
        /// successful send, so a failed send leaves the shared StringBuilder untouched.
        /// </summary>
        public bool Send(CProtocol roProtocol, uint dwPtcSeq)
        {
            if (m_pProtocolProcessor.Send(roProtocol, dwPtcSeq))
            {
                if (m_pNetServerProcessor.CanProtocolProfile(roProtocol.GetProfileLevel()))
                {
                    m_pNetServerProcessor.StringBuilder.Clear();
                    roProtocol.MarshalString(m_pNetServerProcessor.StringBuilder);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A returned handle of 0 means the protocol processor did not issue the call, and that 0
        /// is passed back unchanged. For a nonzero handle, the profile level comes from the RPC
        /// template registered for dwRpcType, so an unregistered type skips marshaling. Only the
        /// argument is marshaled.
        /// </summary>
        public uint CallRpc(uint dwRpcType, CData roArg, uint dwPtcSeq, uint dwOldRpcHandle)
        {
            uint dwRpcHandle = m_pProtocolProcessor.CallRpc(dwRpcType, roArg, dwPtcSeq, dwOldRpcHandle);
            if (dwRpcHandle != 0)
            {
                CRpc pRpc = m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
                if (pRpc != null)
                {
                    if (m_pNetServerProcessor.CanProtocolProfile(pRpc.GetProfileLevel()))
                    {
                        m_pNetServerProcessor.StringBuilder.Clear();
                        roArg.MarshalString(m_pNetServerProcessor.StringBuilder);
                    }
                }
            }
            return dwRpcHandle;
        }
        
        public bool Close()
        {
            return m_pNetServerProcessor.Close(m_dwTcpLinkID);
        }

        /// <summary>
        /// IDs 1 and 8 return early, so they only refresh m_bRecvKeepLive and never reach Process;
        /// ID 1 also answers with a CPtcKeepLiveAck. IDs 5, 4, 7, 9 and 10 notify the processor or
        /// its callback and then continue to the generic path like any other ID. The casts in cases
        /// 5, 4 and 10 require the object to be that concrete class, otherwise they throw
        /// InvalidCastException.
        /// </summary>
        public void OnRecvProtocol(CProtocol roProtocol)
        {
            switch (roProtocol.GetProtocolID())
            {
                case 1:
                    {
                        CPtcKeepLiveAck pPtc = new CPtcKeepLiveAck();
                        Send(pPtc, 0);
                        m_bRecvKeepLive = true;
                    }
                    return;
                case 8:
                    {
                        m_bRecvKeepLive = true;
                    }
                    return;
                case 5:
                    {
                        CPtcNewSessionSuccess pPtc = (CPtcNewSessionSuccess)roProtocol;
                        m_pNetServerProcessor.OnSessionConnect(m_dwTcpLinkID, pPtc.
m_qwSessionID);
                    }
                    break;
                case 4:
                    {
                        CPtcReconnectSessionSuccess pPtc = (CPtcReconnectSessionSuccess)roProtocol;
                        m_pNetServerProcessor.OnSessionReconnect(m_dwTcpLinkID,
pPtc.m_qwSessionID, pPtc.m_dwPtcSeq);
                    }
                    break;
                case 7:
                    {
                        m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID);
                    }
                    break;
                case 9:
                    {
                        m_pNetServerProcessor.NetworkCallBack.OnProcessPtcReqRecvSeq(m_dwTcpLinkID);
                    }
                    break;
                case 10:
                    {
                        CPtcAckRecvSeq pPtc = (CPtcAckRecvSeq)roProtocol;
                        m_pNetServerProcessor.NetworkCallBack.OnProcessPtcAckRecvSeq(m_dwTcpLinkID, pPtc.m_dwPtcSeq);
                        break;
                    }
                default:
                    break;
            }
            // Attached before Process so the protocol's handler can reach the processor through
            // GetNetServerProcessor. When NotProcessProtocol is set, the protocol is neither
            // marshaled nor processed, although the switch above has already run.
            roProtocol.SetNetServerProcessor(m_pNetServerProcessor);
            
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                if (m_pNetServerProcessor.CanProtocolProfile(roProtocol.GetProfileLevel()))
                {
                    m_pNetServerProcessor.StringBuilder.Clear();
                    roProtocol.MarshalString(m_pNetServerProcessor.StringBuilder);
                }
                roProtocol.Process(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID);
            }
        }

        /// <summary>
        /// Unlike OnReplyRpc and OnRpcTimeOut, this does not check NotProcessProtocol, so an
        /// incoming call always reaches roRpc.OnCall.
        /// </summary>
        public void OnCallRpc(CRpc roRpc, CData roArg, CData roRes)
        {
            if (m_pNetServerProcessor.CanProtocolProfile(roRpc.GetProfileLevel()))
            {
                m_pNetServerProcessor.StringBuilder.Clear();
                roArg.MarshalString(m_pNetServerProcessor.StringBuilder);                
            }
            roRpc.OnCall(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg, roRes);
        }

        public void OnReplyRpc(CRpc roRpc, CData roArg, CData roRes)
        {
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                if (m_pNetServerProcessor.CanProtocolProfile(roRpc.GetProfileLevel()))
                {
                    m_pNetServerProcessor.StringBuilder.Clear();
                    roRes.MarshalString(m_pNetServerProcessor.StringBuilder);
                }
                roRpc.OnReply(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg, roRes);
            }
        }


        /// <summary>
        /// Only the argument is available here, so it is the value that gets marshaled before the
        /// timeout handler runs.
        /// </summary>
        public void OnRpcTimeOut(CRpc roRpc, CData roArg)
        {
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                if (m_pNetServerProcessor.CanProtocolProfile(roRpc.GetProfileLevel()))
                {
                    if (m_pNetServerProcessor.CanProtocolProfile(roRpc.GetProfileLevel()))
                    {
                        m_pNetServerProcessor.StringBuilder.Clear();
                        roArg.MarshalString(m_pNetServerProcessor.StringBuilder);
                    }
                }
                roRpc.OnTimeOut(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg);
            }
        }

        /// <summary>
        /// Reports the link as closed to the processor once the TCP processor no longer has this
        /// link ID.
        /// </summary>
        public void OnCheckLinkTimer()
        {
            if (!m_pNetServerProcessor.TcpProcessor.HasLink(m_dwTcpLinkID))
            {
                m_pNetServerProcessor.OnClose(m_dwTcpLinkID);
            }
        }

        /// <summary>
        /// A link survives a tick only if a keep-live arrived since the previous tick. Example:
        /// tick N clears the flag; if an ID 1 or ID 8 protocol arrives before tick N+1, the flag is
        /// true again and nothing happens; otherwise tick N+1 calls Close. The flag is cleared even
        /// after Close.
        /// </summary>
        public void OnKeepLiveTimer()
        {
            if (!m_bRecvKeepLive)
            {
                Close();
            }
            m_bRecvKeepLive = false;
        }

        /// <summary>
        /// Sends a new keep-live with sequence 0 on each call and ignores the result of Send.
        /// </summary>
        public void OnSendKeepLiveProtocol()
        {
            Send(new CPtcKeepLive(), 0);
        }

        private CNetServerProcessor m_pNetServerProcessor;
        private uint m_dwTcpLinkID;

        private CProtocolProcessor m_pProtocolProcessor;
        private IPAddress m_dwRemoteIP;
        private ushort m_wRemotePort;
        private ulong m_qwSessionID;
        private bool m_bSessionConnectSuccess;
        private bool m_bStreamLink;

        /// <summary>
        /// Set by incoming IDs 1 and 8, and cleared by OnKeepLiveTimer.
        /// </summary>
        private bool m_bRecvKeepLive;
        private CCheckLinkTimer m_pCheckLinkTimer;
        private CKeepLiveTimer m_pKeepLiveTimer;
        private CSendKeepLiveTimer m_pSendKeepLiveTimer;
    }
}
