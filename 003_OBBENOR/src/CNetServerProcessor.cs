/*
 * Sits between a TCP processor and an application callback, keeping one CPeerLink per TCP link id
 * and handing received bytes, sends and RPC calls to that link's protocol processor. Sessions are
 * layered over links through two mirrored maps, link id to session id and session id to link id.
 * When a link carrying a nonzero session drops without being closed on purpose, the session stays
 * mapped to link id 0. Its pending RPC timers move into a CSessionReconnectTimer that re-dials
 * every 1000 ms with the saved connect info and hands the timers to the new link's protocol
 * processor. Init must succeed before any other call, and it also pools RPC argument objects per
 * RPC id.
 */
using System;
using System.Collections.Generic;
using System.Net;
namespace OBBENOR
{
    /// <summary>
    /// Implements ITcpCallBack so that the TCP processor created in Init can report OnConnect,
    /// OnRecv and OnClose back to this instance.
    /// </summary>
    public class CNetServerProcessor : INetServerProcessor, ITcpCallBack
    {
        /// <summary>
        /// Compared by CanProtocolProfile; with the default 0 only protocols of profile level 0 are
        /// marshalled to the string builder after sending.
        /// </summary>
        private ushort m_wProtocolProfileLevel = 0;
        private INetworkCallBack m_pNetworkCallBack = null;
        private bool m_bNotProcessProtocol = false;
        private ITcpProcessor m_pTcpProcessor;
        private CProtocolInfoMgr m_pProtocolInfoMgr;
        private IProtocolCfgMgr m_pProtocolCfgMgr;
        private CDelayRpcMgr m_pDelayRpcMgr;
        /// <summary>
        /// Only stored and returned here; uint.MaxValue is the initial value until SetKeepLiveTime
        /// is called.
        /// </summary>
        private uint m_dwKeepLiveTime = uint.MaxValue;
        private uint m_dwCheckLinkTime = 3000;
        private uint m_dwPtcWaitReplyTime;
        private uint m_dwSendKeepLiveTime = uint.MaxValue;
        private CTimerMgr m_pTimerMgr;
        /// <summary>
        /// Keyed by session id; an entry is added in OnClose for an unexpected drop and removed on
        /// successful reconnect, on explicit session close, or when the callback declines
        /// reconnecting.
        /// </summary>
        private Dictionary<ulong, CSessionReconnectTimer> m_oMapSessionReconnectTimer = new Dictionary<ulong, CSessionReconnectTimer>();
        /// <summary>
        /// Links whose session was closed on purpose by SessionCloseBySessionID; OnClose checks
        /// this so such a session is removed instead of being reconnected.
        /// </summary>
        private Dictionary<uint, ulong> m_oMapClosedSession = new Dictionary<uint, ulong>();
        /// <summary>
        /// Value 0 means the link was dialed for a new session whose id is not yet known;
        /// OnSessionConnect fills it in.
        /// </summary>
        private Dictionary<uint, ulong> m_oMapTcpLinkID2SessionID = new Dictionary<uint, ulong>();
        /// <summary>
        /// Value 0 means the session has lost its link and is waiting for a reconnect;
        /// SessionConnect then dials again and SessionCloseBySessionID searches the reverse map.
        /// </summary>
        private Dictionary<ulong, uint> m_oMapSessionID2TcpLinkID = new Dictionary<ulong, uint>();
        /// <summary>
        /// Filled by Connect so that OnClose can build a reconnect timer carrying the same address,
        /// timeout and encryption settings.
        /// </summary>
        private Dictionary<uint, CConnectReqInfo> m_oMapTcpLinkID2ConnectReqInfo = new Dictionary<uint, CConnectReqInfo>();
        /// <summary>
        /// Created only near the end of a successful Init, so GetPeerLink returns null before that.
        /// </summary>
        private Dictionary<uint, CPeerLink> m_oTcpLinkID2PeerLinkMgr;
        private CCacheObjMgr<CRpcTimer> m_oRpcTimerCacheObjMgr = new CCacheObjMgr<CRpcTimer>();
        private IOctetsStream m_pOctetsStream;
        private IStringBuilder m_pStringBuilder;
        /// <summary>
        /// Indexed by RPC id; each list holds pooled argument objects currently free to hand out.
        /// </summary>
        private List<LinkedList<CData>> m_oVecFreeRpcArg = new List<LinkedList<CData>>();
        /// <summary>
        /// Indexed by RPC id; each list records every argument object ever created for that id,
        /// free or not.
        /// </summary>
        private List<LinkedList<CData>> m_oVecAllRpcArg = new List<LinkedList<CData>>();
        /// <summary>
        /// Leaves the processor unusable until Init succeeds.
        /// </summary>
        public CNetServerProcessor()
        {
            m_pTcpProcessor = null;
            m_pProtocolInfoMgr = null;
            m_pDelayRpcMgr = null;
        }
        public object CreateRpcTimerCacheObj()
        {
            return new CRpcTimer();
        }
        /// <summary>
        /// Calls UnInit first, so calling Init again discards the old TCP processor and peer links.
        /// The callback and the RPC timer cache are assigned before the null checks and stay set
        /// even when Init returns false.
        /// </summary>
        public bool Init(INetworkCallBack pNetworkCallBack, IProtocolCfgMgr pProtocolCfgMgr, CTimerMgr pTimerMgr, IOctetsStream pOctetsStream, IStringBuilder pStringBuilder, bool bNotProcessProtocol)
        {
            UnInit();
            m_pNetworkCallBack = pNetworkCallBack;
            m_oRpcTimerCacheObjMgr.Init(false, CreateRpcTimerCacheObj);
            m_bNotProcessProtocol = bNotProcessProtocol;
            if (pProtocolCfgMgr == null)
            {
                return false;
            }
            if (pOctetsStream == null)
            {
                return false;
            }
            // Resets the reply wait time to 3000 on every Init, replacing any value set earlier
            // through SetPtcWaitReplyTime.
            m_dwPtcWaitReplyTime = 3000;
            m_pTimerMgr = pTimerMgr;
            m_pOctetsStream = pOctetsStream;
            m_pStringBuilder = pStringBuilder;
            m_pProtocolCfgMgr = pProtocolCfgMgr;
            m_pProtocolInfoMgr = new CProtocolInfoMgr();
            // The protocol info manager is built from the configuration manager and is later used
            // by CallRpc, GetRpcArg and ReleaseRpcArg to look up RPC templates.
            if (!m_pProtocolInfoMgr.Init(pProtocolCfgMgr, this))
            {
                return false;
            }
            m_pTcpProcessor = Network.CreateTcpProcessor();
            // Passes this instance as the TCP callback, which is how OnConnect, OnRecv and OnClose
            // get called.
            if (!m_pTcpProcessor.Init(this, pTimerMgr))
            {
                return false;
            }

            m_oTcpLinkID2PeerLinkMgr = new Dictionary<uint, CPeerLink>();
            m_pDelayRpcMgr = new CDelayRpcMgr(this);
            return true;
        }
        /// <summary>
        /// Each step checks for null first, so this also runs before any Init.
        /// </summary>
        public void UnInit()
        {
            if (m_pTcpProcessor != null)
            {
                m_pTcpProcessor.UnInit();
                Network.DestroyTcpProcessor(ref m_pTcpProcessor);
            }
            if (m_pProtocolInfoMgr != null)
            {
                m_pProtocolInfoMgr.UnInit();
                m_pProtocolInfoMgr = null;
            }
            if (m_pDelayRpcMgr != null)
            {
                m_pDelayRpcMgr.Destructor();
            }
            if (m_oTcpLinkID2PeerLinkMgr != null)
            {
                m_oTcpLinkID2PeerLinkMgr.Clear();
            }
            if (m_oRpcTimerCacheObjMgr != null)
            {
                m_oRpcTimerCacheObjMgr.UnInit();
            }
            m_oVecAllRpcArg.Clear();
            m_oVecFreeRpcArg.Clear();
            m_pNetworkCallBack = null;
        }
        /// <summary>
        /// Returns 0 before Init; otherwise whatever count the TCP processor reports, with the
        /// default uint.MaxValue passed through as the limit.
        /// </summary>
        public uint ProcessMessage(uint dwCount = uint.MaxValue)
        {
            if (m_pTcpProcessor != null)
            {
                return m_pTcpProcessor.ProcessMessage(dwCount);
            }
            return 0;
        }
        /// <summary>
        /// Returns false before Init has created the delayed RPC manager.
        /// </summary>
        public bool ReplyDelayRpc(uint dwDelayRpcID, CData roRes)
        {
            if (m_pDelayRpcMgr == null)
            {
                return false;
            }
            return m_pDelayRpcMgr.ReplyDelayRpc(dwDelayRpcID, roRes);
        }
        public uint GetPtcWaitReplyTime()
        {
            return m_dwPtcWaitReplyTime;
        }
        public void SetPtcWaitReplyTime(uint dwPtcWaitReplyTime)
        {
            m_dwPtcWaitReplyTime = dwPtcWaitReplyTime;
        }
        public void SetKeepLiveTime(uint dwKeepLiveTime)
        {
            m_dwKeepLiveTime = dwKeepLiveTime;
        }
        public void SetCheckLinkTime(uint dwCheckLinkTime)
        {
            m_dwCheckLinkTime = dwCheckLinkTime;
        }
        public void SetSendKeepLiveTime(uint dwSendKeepLiveTime)
        {
            m_dwSendKeepLiveTime = dwSendKeepLiveTime;
        }
        public uint GetKeepLiveTime()
        {
            return m_dwKeepLiveTime;
        }
        public uint GetCheckLinkTime()
        {
            return m_dwCheckLinkTime;
        }
        public uint GetSendKeepLiveTime()
        {
            return m_dwSendKeepLiveTime;
        }
        /// <summary>
        /// Returns the new link id, or 0 when there is no TCP processor, the dial fails, or the id
        /// already has a peer link. The connect info keeps its own COctets copy of the key for
        /// later redials, while the peer link gets the caller's instance.
        /// </summary>
        public uint Connect(bool bStreamLink, IPAddress dwIP, ushort wPort, uint dwMsecTimerOut, bool bCompress = false, bool bEncrypt = false, COctets oEncryptKey = null)
        {
            if (m_pTcpProcessor == null)
            {
                return 0;
            }
            uint dwTcpLinkID = m_pTcpProcessor.Connect(dwIP, wPort, dwMsecTimerOut);
            if (dwTcpLinkID == 0)
            {
                return 0;
            }
            if (m_oTcpLinkID2PeerLinkMgr.ContainsKey(dwTcpLinkID))
            {
                return 0;
            }
            CConnectReqInfo roReqInfo = new CConnectReqInfo();
            roReqInfo.m_dwIP = dwIP;
            roReqInfo.m_wPort = wPort;
            roReqInfo.m_dwMsecTimerOut = dwMsecTimerOut;
            roReqInfo.m_bCompress = bCompress;
            roReqInfo.m_bEncrypt = bEncrypt;
            roReqInfo.m_oEncryptKey = null;
            if (oEncryptKey != null)
            {
                roReqInfo.m_oEncryptKey = new COctets(oEncryptKey);
            }
            // The indexer overwrites any stale entry left for a reused link id.
            m_oMapTcpLinkID2ConnectReqInfo[dwTcpLinkID] = roReqInfo;
            CPeerLink pPeerLink = new CPeerLink(bStreamLink, dwTcpLinkID, dwIP, wPort, this, bEncrypt, bCompress, oEncryptKey);
            m_oTcpLinkID2PeerLinkMgr.Add(dwTcpLinkID, pPeerLink);
            return dwTcpLinkID;
        }
        /// <summary>
        /// Session id 0 asks for a new session. For a nonzero id, a live mapping is returned
        /// without dialing (session 7 on link 5 returns 5). A mapping to 0 (waiting for reconnect)
        /// dials again, and an unknown session returns 0.
        /// </summary>
        public uint SessionConnect(ulong qwSessionID, IPAddress dwIP, ushort wPort, uint dwMsecTimerOut, bool bCompress = false, bool bEncrypt = false, COctets oEncryptKey = null)
        {
            if (0 != qwSessionID)
            {
                uint temp = GetTcpLinkIDBySessionID(qwSessionID);
                if (temp != 0)
                {
                    return temp;
                }
                if (!m_oMapSessionID2TcpLinkID.ContainsKey(qwSessionID))
                {
                    return 0;
                }
            }
            uint dwTcpLinkID = Connect(false, dwIP, wPort, dwMsecTimerOut, bCompress, bEncrypt, oEncryptKey);
            if (dwTcpLinkID == 0)
            {
                return 0;
            }
            // Only link to session is recorded here; session to link is set once the peer answers,
            // in OnSessionConnect or OnSessionReconnect.
            m_oMapTcpLinkID2SessionID[dwTcpLinkID] = qwSessionID;
            return dwTcpLinkID;
        }
        /// <summary>
        /// Returns false with IPAddress.None and port 0 when the link id has no peer link.
        /// </summary>
        public bool GetAddressInfoByTcpLinkID(uint dwTcpLinkID, out IPAddress dwIP, out ushort wPort)
        {
            dwIP = IPAddress.None;
            wPort = 0;
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            dwIP = pPeerLink.RemoteIP;
            wPort = pPeerLink.RemotePort;
            return true;
        }
        public bool SessionCloseByTcpLinkID(uint dwTcpLinkID)
        {
            ulong qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                return false;
            }
            return SessionCloseBySessionID(qwSessionID);
        }
        /// <summary>
        /// Returns false only for an unknown session id; once found it returns true whether or not
        /// the link could be closed.
        /// </summary>
        public bool SessionCloseBySessionID(ulong qwSessionID)
        {
            uint dwTcpLinkID = 0;
            if (!m_oMapSessionID2TcpLinkID.TryGetValue(qwSessionID, out dwTcpLinkID))
            {
                return false;
            }
            // A session waiting for reconnect is mapped to 0, so the reverse map is scanned for
            // the link currently dialing it; if several match, the last one seen wins.
            if (dwTcpLinkID == 0)
            {
                foreach (var item in m_oMapTcpLinkID2SessionID)
                {
                    if (item.Value == qwSessionID)
                    {
                        dwTcpLinkID = item.Key;
                    }
                }
            }
            CPtcCloseSession pPtcCloseSession = new CPtcCloseSession();
            // Sent without requiring a confirmed session, since the session may still be
            // reconnecting.
            Send(dwTcpLinkID, pPtcCloseSession, 0, false);
            // A successful Close is noted in the closed map so OnClose removes the session rather
            // than scheduling a reconnect. If Close fails, the session and any reconnect timer are
            // dropped at once.
            if (Close(dwTcpLinkID))
            {
                m_oMapClosedSession[dwTcpLinkID] = qwSessionID;
            }
            else
            {
                _RemoveSession(dwTcpLinkID, qwSessionID);
                _RemoveSessionReconnectTimer(qwSessionID);
            }
            return true;
        }
        /// <summary>
        /// OnSessionClose is raised only while the peer link is still registered; OnClose calls
        /// this before it removes the peer link, so the callback fires from there.
        /// </summary>
        private void _RemoveSession(uint dwTcpLinkID, ulong qwSessionID)
        {
            m_oMapTcpLinkID2SessionID.Remove(dwTcpLinkID);
            m_oMapClosedSession.Remove(dwTcpLinkID);
            m_oMapSessionID2TcpLinkID.Remove(qwSessionID);
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink != null)
            {
                if (NetworkCallBack != null)
                {
                    NetworkCallBack.OnSessionClose(dwTcpLinkID, qwSessionID);
                }
            }
        }
        /// <summary>
        /// Links not dialed through SessionConnect are closed. If the link was dialed for another
        /// nonzero session, that old session is closed and the new id ignored. Example: link 5
        /// mapped to 0 and the peer reports 9, so 5 and 9 are mapped to each other and marked
        /// connected.
        /// </summary>
        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID)
        {
            ulong qwOldSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwOldSessionID))
            {
                Close(dwTcpLinkID);
                return;
            }
            if (qwOldSessionID != 0 && qwOldSessionID != qwSessionID)
            {
                SessionCloseBySessionID(qwOldSessionID);
                return;
            }
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            m_oMapTcpLinkID2SessionID[dwTcpLinkID] = qwSessionID;
            m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
            pPeerLink.SessionID = qwSessionID;
            pPeerLink.SessionConnectSuccess = true;
            if (NetworkCallBack != null)
            {
                NetworkCallBack.OnSessionConnect(dwTcpLinkID, qwSessionID);
            }
        }
        /// <summary>
        /// On a failed dial the existing timer is armed again with the same 1000 ms settings and
        /// the session keeps waiting. On success the saved RPC timers and their id counter go to
        /// the new link's protocol processor, and each timer is rebound to it, so pending RPCs
        /// continue on the new link.
        /// </summary>
        public void OnSessionReconnectTimer(ulong qwSessionID, CConnectReqInfo oConnectReqInfo, Dictionary<uint, CRpcTimer> oRpcTimerMgr, uint dwCurMaxRpcTimerID)
        {
            uint dwTcpLinkID = SessionConnect(qwSessionID, oConnectReqInfo.m_dwIP, oConnectReqInfo.m_wPort, oConnectReqInfo.m_dwMsecTimerOut, oConnectReqInfo.m_bCompress, oConnectReqInfo.m_bEncrypt, oConnectReqInfo.m_oEncryptKey);
            if (dwTcpLinkID == 0)
            {
                CSessionReconnectTimer pTimer = null;
                m_oMapSessionReconnectTimer.TryGetValue(qwSessionID, out pTimer);
                if (pTimer != null)
                {
                    m_pTimerMgr.SetTimer(pTimer, "CSessionReconnectTimer", 1000, 1, 0);
                }
                return;
            }
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink != null && oRpcTimerMgr != null)
            {
                pPeerLink.GetProtocolProcessor().RpcTimerMgr = oRpcTimerMgr;
                pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID = dwCurMaxRpcTimerID;
                foreach (CRpcTimer pRpcTimer in oRpcTimerMgr.Values)
                {
                    pRpcTimer.ProtocolProcessor = pPeerLink.GetProtocolProcessor();
                }
            }
            NetworkCallBack.OnSessionReConnect(dwTcpLinkID, oConnectReqInfo.m_dwIP, oConnectReqInfo.m_wPort);
            _RemoveSessionReconnectTimer(qwSessionID);
        }
        /// <summary>
        /// Kills the timer only if one exists; removing a missing key from the map does nothing.
        /// </summary>
        private void _RemoveSessionReconnectTimer(ulong qwSessionID)
        {
            CSessionReconnectTimer oSessionReconnectTimer = null;
            m_oMapSessionReconnectTimer.TryGetValue(qwSessionID, out oSessionReconnectTimer);
            if (oSessionReconnectTimer != null)
            {
                m_pTimerMgr.KillTimer(oSessionReconnectTimer);
            }
            m_oMapSessionReconnectTimer.Remove(qwSessionID);
        }
        /// <summary>
        /// 0 is returned both for an unknown link and for a link dialed for a new session not yet
        /// confirmed.
        /// </summary>
        public ulong GetSessionIDByTcpLinkID(uint dwTcpLinkID)
        {
            ulong qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                return 0;
            }
            return qwSessionID;
        }
        /// <summary>
        /// 0 is returned both for an unknown session and for one waiting for reconnect.
        /// </summary>
        public uint GetTcpLinkIDBySessionID(ulong qwSessionID)
        {
            uint temp = 0;
            if (!m_oMapSessionID2TcpLinkID.TryGetValue(qwSessionID, out temp))
            {
                return 0;
            }
            return temp;
        }
        /// <summary>
        /// Only asks the TCP processor to close; map and peer link cleanup happens when OnClose is
        /// called back.
        /// </summary>
        public bool Close(uint dwTcpLinkID)
        {
            if (m_pTcpProcessor == null)
            {
                return false;
            }
            return m_pTcpProcessor.Close(dwTcpLinkID, false);
        }
        /// <summary>
        /// With bNeedSessionSuccess set, sending is refused until OnSessionConnect or
        /// OnSessionReconnect marks the link's session successful.
        /// </summary>
        public bool Send(uint dwTcpLinkID, uint dwPtcID, IOctetsStream roOctetsStream, uint dwPtcSeq, bool bNeedSessionSuccess)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            if (bNeedSessionSuccess && !pPeerLink.SessionConnectSuccess)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().Send(dwPtcID, roOctetsStream, dwPtcSeq);
        }
        public bool Send(uint dwTcpLinkID, CProtocol roProtocol, uint dwPtcSeq, bool bNeedSessionSuccess)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            if (bNeedSessionSuccess && !pPeerLink.SessionConnectSuccess)
            {
                return false;
            }
            // Profiling runs only after a successful send: the shared builder is cleared and the
            // protocol marshalled into it, and the text is left in the builder.
            if (pPeerLink.GetProtocolProcessor().Send(roProtocol, dwPtcSeq))
            {
                if (CanProtocolProfile(roProtocol.GetProfileLevel()))
                {
                    StringBuilder.Clear();
                    roProtocol.MarshalString(StringBuilder);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The string is encoded as UTF-8 before going through the byte array overload.
        /// </summary>
        public bool Send(uint dwTcpLinkID, string strStream)
        {
            byte[] strStreamConvertToByteArray = System.Text.Encoding.UTF8.GetBytes(strStream);
            return Send(dwTcpLinkID, strStreamConvertToByteArray);
        }
        /// <summary>
        /// Goes through the link's protocol processor with no session check.
        /// </summary>
        public bool Send(uint dwTcpLinkID, byte[] strStream)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().Send(strStream);
        }
        /// <summary>
        /// Returns the RPC handle from the protocol processor, or 0 when the link is unknown or its
        /// session is not yet confirmed.
        /// </summary>
        public uint CallLuaRpc(uint dwTcpLinkID, uint dwRpcID, uint dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, uint dwPtcSeq, uint dwOldRpcHandle, bool bNeedSessionSuccess)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return 0;
            }
            if (bNeedSessionSuccess && !pPeerLink.SessionConnectSuccess)
            {
                return 0;
            }
            return pPeerLink.GetProtocolProcessor().CallLuaRpc(dwRpcID, dwRpcTimeOut, strRpcName, roOctetsStream, dwPtcSeq, dwOldRpcHandle);
        }
        /// <summary>
        /// Returns 0 on the same conditions as CallLuaRpc; a nonzero handle triggers optional
        /// profiling of the argument when the RPC template exists.
        /// </summary>
        public uint CallRpc(uint dwTcpLinkID, uint dwRpcType, CData roArg, uint dwPtcSeq, uint dwOldRpcHandle, bool bNeedSessionSuccess)
        {
            CRpc pRpc = GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return 0;
            }
            if (bNeedSessionSuccess && !pPeerLink.SessionConnectSuccess)
            {
                return 0;
            }
            uint rpcHandle = pPeerLink.GetProtocolProcessor().CallRpc(dwRpcType, roArg, dwPtcSeq, dwOldRpcHandle);
            if (rpcHandle != 0)
            {
                CRpc roRpc = GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
                if (roRpc != null && CanProtocolProfile(roRpc.GetProfileLevel()))
                {
                    StringBuilder.Clear();
                    roArg.MarshalString(StringBuilder);
                }
            }
            return rpcHandle;
        }
        /// <summary>
        /// Returns 0 before Init; otherwise the id given by the delayed RPC manager.
        /// </summary>
        public uint DelayRpc(uint dwRpcID, uint dwTcpLinkID, uint dwRpcHandle, uint dwTimeOut)
        {
            if (m_pDelayRpcMgr == null)
            {
                return 0;
            }
            return m_pDelayRpcMgr.DelayRpc(dwRpcID, dwTcpLinkID, dwRpcHandle, dwTimeOut);
        }
        /// <summary>
        /// Goes straight to the TCP processor, bypassing the peer link and its protocol processor,
        /// and does not check that the link id is known.
        /// </summary>
        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            if (m_pTcpProcessor == null)
            {
                return false;
            }
            return m_pTcpProcessor.Send(dwTcpLinkID, pData, nLen);
        }
        public CTimerMgr GetTimerMgr()
        {
            return m_pTimerMgr;
        }
        public CProtocolInfoMgr GetProtocolInfoMgr()
        {
            return m_pProtocolInfoMgr;
        }
        public CDelayRpcMgr GetDelayRpcMgr()
        {
            return m_pDelayRpcMgr;
        }
        public CPeerLink GetPeerLink(uint dwTcpLinkID)
        {
            if (m_oTcpLinkID2PeerLinkMgr == null)
            {
                return null;
            }
            CPeerLink roPeerLink;
            if (!m_oTcpLinkID2PeerLinkMgr.TryGetValue(dwTcpLinkID, out roPeerLink))
            {
                return null;
            }
            return roPeerLink;
        }
        /// <summary>
        /// Unknown links are ignored. A link with no session entry only raises OnClose with session
        /// 0. A session id of 0 or a deliberate close removes the session, and any other drop
        /// starts a reconnect when connect info was saved.
        /// </summary>
        public void OnClose(uint dwTcpLinkID)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            ulong qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                if (NetworkCallBack != null)
                {
                    bool tempBool = false;
                    NetworkCallBack.OnClose(dwTcpLinkID, qwSessionID, out tempBool);
                }
            }
            else if (0 == qwSessionID)
            {
                _RemoveSession(dwTcpLinkID, qwSessionID);
            }
            else if (m_oMapClosedSession.ContainsKey(dwTcpLinkID))
            {
                _RemoveSession(dwTcpLinkID, qwSessionID);
            }
            else
            {
                // Keeps the session known but unlinked, which SessionConnect and
                // SessionCloseBySessionID both treat as waiting for reconnect.
                m_oMapSessionID2TcpLinkID[qwSessionID] = 0;
                CConnectReqInfo oConnectReqInfo = null;
                m_oMapTcpLinkID2ConnectReqInfo.TryGetValue(dwTcpLinkID, out oConnectReqInfo);
                if (oConnectReqInfo != null)
                {
                    CSessionReconnectTimer pSessionReconnectTimer = new CSessionReconnectTimer();
                    pSessionReconnectTimer.m_qwSessionID = qwSessionID;
                    pSessionReconnectTimer.m_oNetServerProcessor = this;

                    // The pending RPC timers are moved into the reconnect timer and a fresh
                    // dictionary is left behind, so the closing link keeps none of them.
                    pSessionReconnectTimer.m_oRpcTimerMgr = pPeerLink.GetProtocolProcessor().RpcTimerMgr;
                    pPeerLink.GetProtocolProcessor().RpcTimerMgr = new Dictionary<uint, CRpcTimer>();

                    // The saved counter is restored on reconnect so RPC timer ids keep counting
                    // from where they stopped; the closing link's counter is reset to 0.
                    pSessionReconnectTimer.m_dwCurMaxRpcTimerID = pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID;
                    pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID = 0;

                    pSessionReconnectTimer.m_oConnectReqInfo = oConnectReqInfo;
                    m_oMapSessionReconnectTimer[qwSessionID] = pSessionReconnectTimer;
                    m_pTimerMgr.SetTimer(pSessionReconnectTimer, "CSessionReconnectTimer", 1000, 1, 0);
                    if (NetworkCallBack != null)
                    {
                        bool tempBool = false;
                        NetworkCallBack.OnClose(dwTcpLinkID, qwSessionID, out tempBool);
                        // The callback decides through the out flag; leaving it false cancels the
                        // reconnect timer just armed, though the session stays mapped to 0.
                        if (!tempBool)
                        {
                            m_oMapSessionReconnectTimer.Remove(qwSessionID);
                            m_pTimerMgr.KillTimer(pSessionReconnectTimer);
                        }
                    }
                }
                else
                {
                    _RemoveSession(dwTcpLinkID, qwSessionID);
                }
            }
            // Runs for every branch above: all entries keyed by this link id are dropped, and only
            // the reconnect branch keeps the session id mapped to 0.
            m_oMapTcpLinkID2SessionID.Remove(dwTcpLinkID);
            m_oMapClosedSession.Remove(dwTcpLinkID);
            m_oTcpLinkID2PeerLinkMgr.Remove(dwTcpLinkID);
            m_oMapTcpLinkID2ConnectReqInfo.Remove(dwTcpLinkID);
            pPeerLink.Destructor();
        }
        /// <summary>
        /// A link dialed by SessionConnect is not yet reported as connected. It sends
        /// CPtcSendSessionID with the session id (0 for a new one) and the callback's receive
        /// sequence for the link, and the callback hears of it after the peer answers.
        /// </summary>
        public void OnConnect(uint dwTcpLinkID)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            ulong qwSessionID = 0;
            if (m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                if (NetworkCallBack != null)
                {
                    pPeerLink.SessionID = qwSessionID;
                    CPtcSendSessionID pPtcSendSessionID = new CPtcSendSessionID(qwSessionID, m_pNetworkCallBack.GetPtcRecvSeq(dwTcpLinkID));
                    Send(dwTcpLinkID, pPtcSendSessionID, 0, false);
                }
                return;
            }
            else
            {
                if (NetworkCallBack != null)
                {
                    // Links without a session are reported at once with session id 0 and sequence
                    // 0.
                    NetworkCallBack.OnConnect(dwTcpLinkID, 0, 0);
                }
            }
        }
        /// <summary>
        /// The peer must report the same session id as the link was dialed for; otherwise the old
        /// session is closed and the link not confirmed. Example: link 5 dialed for 9 and the peer
        /// reports 9 with sequence 42, so 9 maps to 5 and OnConnect(5, 9, 42) is raised.
        /// </summary>
        public void OnSessionReconnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq)
        {
            ulong qwOldSessionID = GetSessionIDByTcpLinkID(dwTcpLinkID);
            if (qwOldSessionID != qwSessionID)
            {
                SessionCloseBySessionID(qwOldSessionID);
                return;
            }
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
            pPeerLink.SessionConnectSuccess = true;
            if (NetworkCallBack != null)
            {
                NetworkCallBack.OnConnect(dwTcpLinkID, qwSessionID, dwPtcSeq);
            }
        }
        /// <summary>
        /// Returns null when no template stream was given to Init; otherwise a new stream made by
        /// the template.
        /// </summary>
        public IOctetsStream CreateOctetsStream()
        {
            if (m_pOctetsStream == null)
            {
                return null;
            }
            return m_pOctetsStream.Create();
        }
        /// <summary>
        /// Data for a link without a peer link is dropped.
        /// </summary>
        public void OnRecv(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            pPeerLink.GetProtocolProcessor().OnRecv(pData, nLen);
        }
        /// <summary>
        /// Each map entry is checked against the other map and Error is printed when it is not
        /// mirrored. For example, a session waiting for reconnect shows link 0, and looking up link
        /// 0 returns 0, which differs from the session id.
        /// </summary>
        public void Print()
        {
            Console.Write("SessionID->TcpLinkID\n");
            ulong tempUlong = 0;
            foreach (var item in m_oMapSessionID2TcpLinkID)
            {
                Console.WriteLine("SessionID:{0} TcpLinkID:{1}", item.Key, item.Value);
                tempUlong = 0;
                m_oMapTcpLinkID2SessionID.TryGetValue(item.Value, out tempUlong);
                if (tempUlong != item.Key)
                {
                    Console.Write("Error!!!!!!\n");
                }
            }
            Console.Write("TcpLinkID->SessionID\n");
            uint tempUInt = 0;
            foreach (var item in m_oMapTcpLinkID2SessionID)
            {
                Console.WriteLine("TcpLinkID:{0} SessionID:{1}", item.Key, item.Value);
                tempUInt = 0;
                m_oMapSessionID2TcpLinkID.TryGetValue(item.Value, out tempUInt);
                if (tempUInt != item.Key)
                {
                    Console.Write("Error!!!!!!\n");
                }
            }
        }
        /// <summary>
        /// This and the handler methods below only forward to the configuration manager passed to
        /// Init.
        /// </summary>
        public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.AddBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.RemoveBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID)
        {
            return ProtocolCfgMgr.GetBeforeSendProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.AddAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.RemoveAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID)
        {
            return ProtocolCfgMgr.GetAfterSendProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.AddProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            ProtocolCfgMgr.RemoveProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
        {
            return ProtocolCfgMgr.GetProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
        {
            ProtocolCfgMgr.AddRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
        }
        public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
        {
            ProtocolCfgMgr.RemoveRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
        }
        public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID)
        {
            return ProtocolCfgMgr.GetRpcHandlerDelegate(dwRpcID);
        }
        public IProtocolCfgMgr ProtocolCfgMgr
        {
            get
            {
                return m_pProtocolCfgMgr;
            }
        }
        public bool NotProcessProtocol
        {
            get
            {
                return m_bNotProcessProtocol;
            }
        }
        /// <summary>
        /// Returns null for an RPC id without a template. Both lists are grown so index dwRpcID
        /// exists, and a new object is made from the template only when the free list is empty.
        /// Example: the first call for id 3 adds lists 0 to 3 to each, creates one object, records
        /// it, and returns it, leaving the free list empty.
        /// </summary>
        public CData GetRpcArg(uint dwRpcID)
        {
            var roRpc = m_pProtocolInfoMgr.GetRpcTemplate(dwRpcID);
            if (roRpc == null)
            {
                return null;
            }
            int nSize = 0;
            if (dwRpcID>=m_oVecAllRpcArg.Count)
            {
                nSize = 0;
                nSize = m_oVecAllRpcArg.Count;
                for (; nSize < dwRpcID+1; nSize++)
                {
                    m_oVecAllRpcArg.Add(new LinkedList<CData>());
                }
                nSize = m_oVecFreeRpcArg.Count;
                for (; nSize < dwRpcID + 1; nSize++)
                {
                    m_oVecFreeRpcArg.Add(new LinkedList<CData>());
                }
            }
			if (m_oVecFreeRpcArg[(int)dwRpcID].Count == 0)
			{
				var pAllocArg = roRpc.GetArg().CreateData();
				m_oVecFreeRpcArg[(int)dwRpcID].AddLast(pAllocArg);
				m_oVecAllRpcArg[(int)dwRpcID].AddLast(pAllocArg);
			}
			// Objects are taken from the end of the free list, so the most recently released one
			// is handed out first.
			CData pFreeArg = m_oVecFreeRpcArg[(int)dwRpcID].Last.Value;
			m_oVecFreeRpcArg[(int)dwRpcID].RemoveLast();
			return pFreeArg;
        }
        /// <summary>
        /// Returns false for an unknown RPC id or one whose lists were never grown by GetRpcArg.
        /// The argument is appended as given, with no check that it belongs to this id's pool or is
        /// not already free.
        /// </summary>
        public bool ReleaseRpcArg(uint dwRpcID, CData pArg)
        {
            var roRpc = m_pProtocolInfoMgr.GetRpcTemplate(dwRpcID);
            if (roRpc == null)
            {
                return false;
            }
            if (dwRpcID >= m_oVecAllRpcArg.Count)
            {
                return false;
            }
            m_oVecFreeRpcArg[(int)dwRpcID].AddLast(pArg);
            return true;
        }
        public INetworkCallBack NetworkCallBack
        {
            get
            {
                return m_pNetworkCallBack;
            }
        }
        public ushort GetProtocolProfileLevel()
        {
            return m_wProtocolProfileLevel;
        }
        public void SetProtocolProfileLevel(ushort wLevel)
        {
            m_wProtocolProfileLevel = wLevel;
        }
        /// <summary>
        /// 65535 turns profiling off. Otherwise a protocol qualifies when its level is at most the
        /// configured one; with level 2 set, level 1 qualifies and level 3 does not.
        /// </summary>
        public bool CanProtocolProfile(ushort wLevel)
        {
            if (m_wProtocolProfileLevel == 65535)
            {
                return false;
            }
            return wLevel <= m_wProtocolProfileLevel;
        }
        /// <summary>
        /// The setter swaps the processor without calling UnInit or Init on either one.
        /// </summary>
        public ITcpProcessor TcpProcessor
        {
            get
            {
                return m_pTcpProcessor;
            }
            set
            {
                m_pTcpProcessor = value;
            }
        }
        /// <summary>
        /// Shared by every profiling step in Send and CallRpc, each of which clears it before
        /// marshalling.
        /// </summary>
        public IStringBuilder StringBuilder
        {
            get
            {
                return m_pStringBuilder;
            }
        }
        /// <summary>
        /// Its factory, set in Init, creates a new CRpcTimer for each object it needs.
        /// </summary>
        public CCacheObjMgr<CRpcTimer> RpcTimerCacheObjMgr
        {
            get
            {
                return m_oRpcTimerCacheObjMgr;
            }
        }
    }
}
