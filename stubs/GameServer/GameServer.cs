// Stand-in for the game server the client logs in to. It listens on 127.0.0.1 only and speaks the project's own
// framing through OBBENOR's CNetServerProcessor (8-byte header, LZ4, RC4 with the key CCore connects with), with
// 002_core's protocol classes seen from the server's side:
//   CPtcSendSessionID      answered with CPtcNewSessionSuccess (or CPtcReconnectSessionSuccess for a known session)
//   CPtcReqRecvSeq         answered with CPtcAckRecvSeq (the last sequence received on the link)
//   PtcC2RReq_Login        answered with PtcR2CAck_Login: success, the account the login names (one held before
//                          with m_btFirstLogin 1: no role is created), the server clock;
//                          one for the account list with PtcB2CNtf_GetAllAccountBriefInfo: the user's held account;
//                          after it the account's tasks (PtcG2CNtf_UpdateTaskList) and the elite match's division,
//                          the held accounts' zones (PtcM2CNtf_EliteMatchDivisionMap), and its season (GameServer.Elite.cs)
//   every RPC              answered with its own result object: ECliRetCode fields and bool m_bSuccess fields say
//                          success, and each field the argument also carries is echoed back
//   scenes                 see GameServer.Scene.cs: the home map after the login, a mission, its load, drops and
//                          leave, a watched match
//   request protocols      see GameServer.Answers.cs: answered by the protocol of the same name; hero changes
// Other protocols are received and dropped. Update() runs it on the caller's thread; the patch files are served over
// HTTP beside it (CPatchServer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using GameCore;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer : INetworkCallBack
    {
        // The server drives keep-alive: each link gets a CPtcKeepLive every c_dwSendKeepLiveTime ms (the client answers
        // with CPtcKeepLiveAck) and is closed when neither came in c_dwKeepLiveTime ms.
        private const uint c_dwSendKeepLiveTime = 1000;
        private const uint c_dwKeepLiveTime = 5000;
        private CTimerMgr m_oTimerMgr = new CTimerMgr();
        private CNetServerProcessor m_pNetServerProcessor;
        private CListenTcpProcessor m_pListener;
        private CPatchServer m_oPatchServer;
        private COctets m_oEncryptKey;
        private uint m_dwStartServerTime;
        private uint m_dwCurTcpLinkID;
        private ulong m_qwNextSessionID = 1;
        private ulong m_qwNextAccountID = 1;
        private Dictionary<uint, uint> m_oMapRecvSeq = new Dictionary<uint, uint>();
        private Dictionary<ulong, uint> m_oMapSessionID2TcpLinkID = new Dictionary<ulong, uint>();
        private Dictionary<string, ulong> m_oMapUser2AccountID = new Dictionary<string, ulong>();
        // The account each session logged in to.
        private Dictionary<ulong, ulong> m_oMapSessionID2AccountID = new Dictionary<ulong, ulong>();

        public bool Start(ushort wPort, int nHttpPort, string strPatchDir)
        {
            // The link key is the one CCore sets when it is made.
            if (CCore.sm_strEncryptKey == null)
            {
                new CCore();
            }
            m_oEncryptKey = new COctets(Encoding.UTF8.GetBytes(CCore.sm_strEncryptKey));
            // The server's clock, as the servers set it (CSecTime.Init).
            CSecTime.Init();
            m_dwStartServerTime = CSecTime.GetCurTime().GetTimeSec();
            m_oTimerMgr.Init();
            m_pNetServerProcessor = (CNetServerProcessor)NetServer.CreateNetServerProcessor();
            CServerProtocolCfgMgr oCfgMgr = new CServerProtocolCfgMgr();
            if (!m_pNetServerProcessor.Init(this, oCfgMgr, m_oTimerMgr, new COctetsStream(), new CStringBuilder(), true))
            {
                return false;
            }
            m_pNetServerProcessor.SetSendKeepLiveTime(c_dwSendKeepLiveTime);
            m_pNetServerProcessor.SetKeepLiveTime(c_dwKeepLiveTime);
            m_pNetServerProcessor.TcpProcessor.UnInit();
            m_pListener = new CListenTcpProcessor(wPort, this, m_pNetServerProcessor);
            m_pNetServerProcessor.TcpProcessor = m_pListener;
            oCfgMgr.AddProtocolHandlerDelegate(3, OnSendSessionID);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2RReq_Login.PROTOCOL_TYPE, OnLogin);
            RegisterSceneHandlers(oCfgMgr);
            RegisterEconomy(oCfgMgr);
            RegisterElite(oCfgMgr);
            RegisterAnswers(oCfgMgr);
            Log("listening on 127.0.0.1:{0}", m_pListener.Port);
            if (nHttpPort > 0)
            {
                m_oPatchServer = new CPatchServer();
                m_oPatchServer.Start(nHttpPort, strPatchDir);
                Log("patch files from {0} on http://127.0.0.1:{1}/", strPatchDir, nHttpPort);
            }
            return true;
        }

        public void Update()
        {
            m_oTimerMgr.Update();
            m_pNetServerProcessor.ProcessMessage();
        }

        public void Stop()
        {
            if (m_oPatchServer != null)
            {
                m_oPatchServer.Stop();
            }
            m_pListener.UnInit();
        }

        public static void Log(string strFormat, params object[] aArgs)
        {
            Console.WriteLine("[GameServer] " + string.Format(strFormat, aArgs));
        }

        // A new socket: its peer link has the settings CCore connects with (compressed, encrypted).
        public void OnAccept(IPEndPoint oRemote)
        {
            uint dwTcpLinkID = m_pNetServerProcessor.Connect(false, oRemote.Address, (ushort)oRemote.Port, uint.MaxValue, true, true, m_oEncryptKey);
            m_oMapRecvSeq[dwTcpLinkID] = 0;
            Log("link {0} from {1}", dwTcpLinkID, oRemote);
        }

        private void OnSendSessionID(uint dwProtocolID, object oProtocol, object oExtra)
        {
            // The requested session and sequence are private to the protocol: read them back from its own marshalling.
            COctetsStream os = new COctetsStream();
            ((CProtocol)oProtocol).Marshal(os);
            ulong qwSessionID = 0;
            uint dwPtcSeq = 0;
            os.UnMarshal(ref qwSessionID);
            os.UnMarshal(ref dwPtcSeq);
            uint dwTcpLinkID = m_dwCurTcpLinkID;
            CPeerLink pPeerLink = m_pNetServerProcessor.GetPeerLink(dwTcpLinkID);
            uint dwOldTcpLinkID;
            if (qwSessionID != 0 && m_oMapSessionID2TcpLinkID.TryGetValue(qwSessionID, out dwOldTcpLinkID))
            {
                m_oMapRecvSeq[dwTcpLinkID] = m_oMapRecvSeq.ContainsKey(dwOldTcpLinkID) ? m_oMapRecvSeq[dwOldTcpLinkID] : 0;
                m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
                m_pNetServerProcessor.Send(dwTcpLinkID, new CPtcReconnectSessionSuccess(qwSessionID, m_oMapRecvSeq[dwTcpLinkID]), 0, false);
                Log("link {0} resumes session {1}", dwTcpLinkID, qwSessionID);
            }
            else
            {
                qwSessionID = m_qwNextSessionID++;
                m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
                m_pNetServerProcessor.Send(dwTcpLinkID, new CPtcNewSessionSuccess(qwSessionID), 0, false);
                Log("link {0} opens session {1}", dwTcpLinkID, qwSessionID);
            }
            pPeerLink.SessionID = qwSessionID;
            pPeerLink.SessionConnectSuccess = true;
        }

        private void OnLogin(uint dwProtocolID, object oProtocol, object oExtra)
        {
            LoginArg oArg = ((PtcC2RReq_Login)oProtocol).m_oLoginArg;
            if (oArg.m_strUserIdentity == "")
            {
                RefuseLogin();
                return;
            }
            ulong qwAccountID;
            if (oArg.m_bIsLoginForGetAllAccount)
            {
                // The login screen's zone list: the user's held account (none for a new user), not logged in.
                PtcB2CNtf_GetAllAccountBriefInfo oList = new PtcB2CNtf_GetAllAccountBriefInfo();
                if (m_oMapUser2AccountID.TryGetValue(oArg.m_strUserIdentity, out qwAccountID))
                {
                    AccountSummaryInfo oHeld = m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oAccountSummaryInfo;
                    oList.m_oVecAccountBriefInfo.Add(new AccountBriefInfo
                    {
                        m_wBirthZoneID = oHeld.m_wSrcZoneID, m_strAccountName = oHeld.m_strName,
                        m_dwHeadImageID = oHeld.m_dwHeadImageID, m_wLevel = oHeld.m_wLevel
                    });
                }
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oList, 0, true);
                return;
            }
            if (!m_oMapUser2AccountID.TryGetValue(oArg.m_strUserIdentity, out qwAccountID))
            {
                qwAccountID = m_qwNextAccountID++;
                m_oMapUser2AccountID[oArg.m_strUserIdentity] = qwAccountID;
                m_oMapAccountInfo[qwAccountID] = NewAccountInfo();
            }
            else
            {
                // An account held before: its login is no role creation (PaymentPlugin.OnLoginAccount).
                m_oMapAccountInfo[qwAccountID].m_oAccountMainData.m_btFirstLogin = 1;
            }
            m_oMapSessionID2AccountID[m_pNetServerProcessor.GetPeerLink(m_dwCurTcpLinkID).SessionID] = qwAccountID;
            PtcR2CAck_Login oAck = new PtcR2CAck_Login();
            LoginRes oRes = oAck.m_oLoginRes;
            oRes.m_oAccountInfo = m_oMapAccountInfo[qwAccountID];
            oRes.m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
            oRes.m_oAccountInfo.m_qwAccountID = qwAccountID;
            AccountSummaryInfo oSummary = oRes.m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo;
            oSummary.m_strName = oArg.m_strUserIdentity;
            ushort.TryParse(oArg.m_strServerName, out oSummary.m_wSrcZoneID);
            oRes.m_dwStartServerTime = m_dwStartServerTime;
            oRes.m_dwLoginServerTime = CSecTime.GetCurTime().GetTimeSec();
            oRes.m_nUtcOffsetSecond = CSecTime.m_nUtcOffsetSecond;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            PtcG2CNtf_UpdateTaskList oTasks = new PtcG2CNtf_UpdateTaskList();
            foreach (KeyValuePair<ushort, TaskDataInfo> kv in oRes.m_oAccountInfo.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask)
            {
                oTasks.m_oCurTask[kv.Key] = TaskShow(kv.Key, kv.Value);
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oTasks, 0, true);
            // The elite match's divisions: one, of the held accounts' zones.
            PtcM2CNtf_EliteMatchDivisionMap oDivisions = new PtcM2CNtf_EliteMatchDivisionMap();
            oDivisions.m_oDivisionMap[1] = m_oMapAccountInfo.Values.Select(a => a.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID).Distinct().ToList();
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oDivisions, 0, true);
            SendEliteSeason();
            Log("login of \"{0}\" to zone {1}: account {2}", oArg.m_strUserIdentity, oArg.m_strServerName, qwAccountID);
            EnterHomeMap(qwAccountID);
        }

        // Called before each received message is handled, on its link: the handlers above answer on that link.
        public bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv)
        {
            bHasRecv = false;
            m_dwCurTcpLinkID = dwTcpLinkID;
            if (dwPtcSeq != 0 && m_oMapRecvSeq.ContainsKey(dwTcpLinkID) && dwPtcSeq > m_oMapRecvSeq[dwTcpLinkID])
            {
                m_oMapRecvSeq[dwTcpLinkID] = dwPtcSeq;
            }
            return true;
        }

        public uint GetPtcRecvSeq(uint dwTcpLinkID)
        {
            uint dwPtcSeq;
            m_oMapRecvSeq.TryGetValue(dwTcpLinkID, out dwPtcSeq);
            return dwPtcSeq;
        }

        public void OnProcessPtcReqRecvSeq(uint dwTcpLinkID)
        {
            m_pNetServerProcessor.Send(dwTcpLinkID, new CPtcAckRecvSeq(GetPtcRecvSeq(dwTcpLinkID)), 0, false);
        }

        public void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect)
        {
            bNeedReConnect = false;
            Log("link {0} closed", dwTcpLinkID);
        }

        public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return null; }
        public void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq) { }
        public void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq) { }
        public void OnRecvPtc() { }
        public void OnRecvStream(uint dwTcpLinkID, byte[] strStream) { }
        public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnSessionReConnect(uint dwTcpLinkID, IPAddress dwIP, ushort wPort) { }

        // CEchoRpc.OnCall's: a notice of what the client makes only on the RPC's reply, and its send after the reply.
        public CProtocol m_oAfterReply;

        public void SendAfterReply(CRpc oRpc, uint dwTcpLinkID, CData roRes)
        {
            oRpc.SetNetServerProcessor(m_pNetServerProcessor);
            m_pNetServerProcessor.ReplyDelayRpc(oRpc.DelayRpc(), roRes);
            m_pNetServerProcessor.Send(dwTcpLinkID, m_oAfterReply, 0, true);
            m_oAfterReply = null;
        }
    }

    // 002_core's protocol set from the other end: what the client sends, the server receives, and the reverse. RPCs
    // the client calls are answered by CEchoRpc.
    public class CServerProtocolCfgMgr : IProtocolCfgMgr
    {
        private CProtocolCfgMgr m_oClientCfgMgr = new CProtocolCfgMgr();

        public global::OBBENOR.SortedSet<uint> GetSendProtocolInfo() { return m_oClientCfgMgr.GetRecvProtocolInfo(); }
        public global::OBBENOR.SortedSet<uint> GetRecvProtocolInfo() { return m_oClientCfgMgr.GetSendProtocolInfo(); }
        public SortedDictionary<uint, CProtocol> GetAllProtocolTemplate() { return m_oClientCfgMgr.GetAllProtocolTemplate(); }

        public SortedDictionary<uint, CRpc> GetAllRpcTemplate()
        {
            SortedDictionary<uint, CRpc> oMap = new SortedDictionary<uint, CRpc>();
            foreach (KeyValuePair<uint, CRpc> kv in m_oClientCfgMgr.GetAllRpcTemplate())
            {
                oMap[kv.Key] = new CEchoRpc(kv.Value);
            }
            return oMap;
        }

        public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { m_oClientCfgMgr.AddBeforeSendProtocolHandlerDelegate(dwProtocolID, o); }
        public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { m_oClientCfgMgr.RemoveBeforeSendProtocolHandlerDelegate(dwProtocolID, o); }
        public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID) { return m_oClientCfgMgr.GetBeforeSendProtocolHandlerDelegate(dwProtocolID); }
        public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { m_oClientCfgMgr.AddAfterSendProtocolHandlerDelegate(dwProtocolID, o); }
        public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { m_oClientCfgMgr.RemoveAfterSendProtocolHandlerDelegate(dwProtocolID, o); }
        public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID) { return m_oClientCfgMgr.GetAfterSendProtocolHandlerDelegate(dwProtocolID); }
        public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate o) { m_oClientCfgMgr.AddProtocolHandlerDelegate(dwProtocolID, o); }
        public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate o) { m_oClientCfgMgr.RemoveProtocolHandlerDelegate(dwProtocolID, o); }
        public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID) { return m_oClientCfgMgr.GetProtocolHandlerDelegate(dwProtocolID); }
        public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate o) { m_oClientCfgMgr.AddRpcHandlerDelegate(dwRpcID, o); }
        public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate o) { m_oClientCfgMgr.RemoveRpcHandlerDelegate(dwRpcID, o); }
        public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID) { return m_oClientCfgMgr.GetRpcHandlerDelegate(dwRpcID); }
    }

    // The server end of one of the client's RPCs: the same id, argument and result classes; the call is answered with
    // a result whose ECliRetCode fields (and bool m_bSuccess or m_bSucceed) say success and whose fields named as the
    // argument's carry the caller's values.
    public class CEchoRpc : CRpc
    {
        private CRpc m_oClientRpc;

        public CEchoRpc(CRpc oClientRpc) : base(oClientRpc.GetProtocolID(), oClientRpc.GetArg().CreateData(), oClientRpc.GetRes().CreateData())
        {
            m_oClientRpc = oClientRpc;
        }

        public override string GetName() { return m_oClientRpc.GetName(); }
        public override CRpc Create() { return new CEchoRpc(m_oClientRpc); }
        public override uint GetTimeOut() { return m_oClientRpc.GetTimeOut(); }
        public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { }
        public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { }

        public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
        {
            Echo(roArg, roRes);
            ((CGameServer)pNetworkCallBack).m_dwCurRpcID = GetProtocolID();
            ((CGameServer)pNetworkCallBack).ChangeAccount(dwTcpLinkID, roArg, roRes);
            if (((CGameServer)pNetworkCallBack).m_oAfterReply != null)
            {
                ((CGameServer)pNetworkCallBack).SendAfterReply(this, dwTcpLinkID, roRes);
            }
            CGameServer.Log("rpc {0} ({1}) answered on link {2}", GetName(), GetProtocolID(), dwTcpLinkID);
        }

        // ECliRetCode fields and bool m_bSucc... fields of the answer say success; its fields named as the request's carry
        // the request's values.
        public static void Echo(CData roArg, CData roRes)
        {
            foreach (FieldInfo oField in roRes.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo oArgField = roArg.GetType().GetField(oField.Name, BindingFlags.Public | BindingFlags.Instance);
                if (oField.FieldType == typeof(ECliRetCode))
                {
                    oField.SetValue(roRes, ECliRetCode.ECRC_SUCCESS);
                }
                else if (oField.FieldType == typeof(bool) && oField.Name.StartsWith("m_bSucc"))
                {
                    oField.SetValue(roRes, true);
                }
                else if (oArgField != null && oArgField.FieldType == oField.FieldType)
                {
                    oField.SetValue(roRes, oArgField.GetValue(roArg));
                }
            }
        }
    }

    // The transport under the server's CNetServerProcessor: accepts sockets on 127.0.0.1 and gives each a link id.
    public class CListenTcpProcessor : ITcpProcessor
    {
        private TcpListener m_oListener;
        private CGameServer m_oServer;
        private ITcpCallBack m_pTcpCallBack;
        private Dictionary<uint, Socket> m_oMapSocket = new Dictionary<uint, Socket>();
        private uint m_dwCurMaxTcpLinkID;
        private Socket m_oAccepted;
        private byte[] m_aRecvBuf = new byte[65536];

        public CListenTcpProcessor(ushort wPort, CGameServer oServer, ITcpCallBack pTcpCallBack)
        {
            m_oServer = oServer;
            m_pTcpCallBack = pTcpCallBack;
            m_oListener = new TcpListener(IPAddress.Loopback, wPort);
            m_oListener.Start();
        }

        public ushort Port { get { return (ushort)((IPEndPoint)m_oListener.LocalEndpoint).Port; } }

        public bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr) { return true; }

        public void UnInit()
        {
            m_oListener.Stop();
            foreach (Socket oSocket in m_oMapSocket.Values)
            {
                oSocket.Close();
            }
            m_oMapSocket.Clear();
        }

        // The peer link of an accepted socket is made through CNetServerProcessor.Connect, which lands here.
        public uint Connect(IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut)
        {
            if (m_oAccepted == null)
            {
                return 0;
            }
            m_oMapSocket[++m_dwCurMaxTcpLinkID] = m_oAccepted;
            m_oAccepted = null;
            return m_dwCurMaxTcpLinkID;
        }

        public bool HasLink(uint dwTcpLinkID) { return m_oMapSocket.ContainsKey(dwTcpLinkID); }

        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            Socket oSocket;
            if (!m_oMapSocket.TryGetValue(dwTcpLinkID, out oSocket))
            {
                return false;
            }
            try
            {
                oSocket.Send(pData, 0, nLen, SocketFlags.None);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool Close(uint dwTcpLinkID, bool bForce = false)
        {
            Socket oSocket;
            if (!m_oMapSocket.TryGetValue(dwTcpLinkID, out oSocket))
            {
                return false;
            }
            m_oMapSocket.Remove(dwTcpLinkID);
            oSocket.Close();
            m_pTcpCallBack.OnClose(dwTcpLinkID);
            return true;
        }

        public uint ProcessMessage(uint dwCount)
        {
            while (m_oListener.Pending())
            {
                m_oAccepted = m_oListener.AcceptSocket();
                m_oServer.OnAccept((IPEndPoint)m_oAccepted.RemoteEndPoint);
            }
            foreach (KeyValuePair<uint, Socket> kv in new List<KeyValuePair<uint, Socket>>(m_oMapSocket))
            {
                if (!m_oMapSocket.ContainsKey(kv.Key))
                {
                    continue;
                }
                int nLen = -1;
                try
                {
                    if (kv.Value.Available > 0 || kv.Value.Poll(0, SelectMode.SelectRead))
                    {
                        nLen = kv.Value.Receive(m_aRecvBuf);
                    }
                }
                catch (SocketException)
                {
                    nLen = 0;
                }
                if (nLen > 0)
                {
                    m_pTcpCallBack.OnRecv(kv.Key, m_aRecvBuf, nLen);
                }
                else if (nLen == 0)
                {
                    Close(kv.Key);
                }
            }
            return 0;
        }
    }
}
