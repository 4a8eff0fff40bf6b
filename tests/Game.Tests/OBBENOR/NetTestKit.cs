/*
 * Provides test doubles for the network layer: a message with an int and a string, a protocol with
 * ID 100 and an RPC with ID 200, a config manager, and a callback that records what arrives as
 * strings. Two transports replace the real one for the peer, feeding bytes from an accepted TCP
 * socket or a UDP client into a CNetServerProcessor as link 1. A test builds the client with
 * NewProcessor, connects it to a TcpListener, and builds the peer with Accept. Pump then drives
 * timers and both processors on one thread until a condition on the callback's lists holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OBBENOR;

namespace Game.Tests.Obbenor
{
    // Test-only messages, registry and callback, standing where 002_core's generated protocols and CCore stand.
    public class TestData : CData
    {
        /// <summary>
        /// Marshal writes the int then the string, and UnMarshal must read them back in that same
        /// order.
        /// </summary>
        public int m_nValue;
        public string m_strText = "";
        public override CData CreateData() { return new TestData(); }
        /// <summary>
        /// Copies both fields; the string is immutable, so sharing it is enough.
        /// </summary>
        public override CData Clone() { return new TestData { m_nValue = m_nValue, m_strText = m_strText }; }
        public override IOctetsStream Marshal(IOctetsStream os) { os.Marshal(m_nValue); os.Marshal(m_strText); return os; }
        public override IOctetsStream UnMarshal(IOctetsStream os) { os.UnMarshal(ref m_nValue); os.UnMarshal(ref m_strText); return os; }
        public override void Clear() { m_nValue = 0; m_strText = ""; }
        public override IStringBuilder MarshalString(IStringBuilder sb) { return sb.Marshal(m_nValue).Marshal(m_strText); }
    }

    public class TestPtc : CProtocol
    {
        public TestData m_oData = new TestData();
        /// <summary>
        /// Protocol ID 100 must match the key in TestCfgMgr's template map and its send and receive
        /// sets.
        /// </summary>
        public TestPtc() : base(100) { }
        public override string GetName() { return "TestPtc"; }
        /// <summary>
        /// Records "value:text"; the cast throws if the processor was built with a callback other
        /// than TestCallBack.
        /// </summary>
        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) { ((TestCallBack)pNetworkCallBack).m_oRecv.Add(m_oData.m_nValue + ":" + m_oData.m_strText); }
        /// <summary>
        /// Returns a fresh TestPtc, not a TestData, since the processor unmarshals into the whole
        /// protocol.
        /// </summary>
        public override CData CreateData() { return new TestPtc(); }
        public override CData Clone() { return new TestPtc { m_oData = (TestData)m_oData.Clone() }; }
        public override IOctetsStream Marshal(IOctetsStream os) { return m_oData.Marshal(os); }
        public override IOctetsStream UnMarshal(IOctetsStream os) { return m_oData.UnMarshal(os); }
        public override void Clear() { m_oData.Clear(); }
        public override IStringBuilder MarshalString(IStringBuilder sb) { return m_oData.MarshalString(sb); }
    }

    // Doubles the argument; a negative argument is answered later through DelayRpc.
    public class TestRpc : CRpc
    {
        /// <summary>
        /// Static so a test can change the timeout of every TestRpc at once; GetTimeOut reads it on
        /// each call, and it stays changed for later tests until reset.
        /// </summary>
        public static uint sm_dwTimeOut = 3000;
        /// <summary>
        /// RPC ID 200 with a TestData argument and a TestData result.
        /// </summary>
        public TestRpc() : base(200, new TestData(), new TestData()) { }
        public override string GetName() { return "TestRpc"; }
        public override CRpc Create() { return new TestRpc(); }
        public override bool IsCanCache() { return true; }
        public override uint GetTimeOut() { return sm_dwTimeOut; }
        public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
        {
            TestData oArg = (TestData)roArg;
            // Stores the ID from DelayRpc on the callback so the test can answer later, and leaves
            // the result unfilled.
            if (oArg.m_nValue < 0) { ((TestCallBack)pNetworkCallBack).m_dwDelayRpcID = DelayRpc(); return; }
            ((TestData)roRes).m_nValue = oArg.m_nValue * 2;
        }
        public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { ((TestCallBack)pNetworkCallBack).m_oRecv.Add("reply:" + ((TestData)roRes).m_nValue); }
        /// <summary>
        /// Records the link ID and the argument value, so a test can tell which call timed out.
        /// </summary>
        public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { ((TestCallBack)pNetworkCallBack).m_oRecv.Add("timeout:" + dwTcpLinkID + ":" + ((TestData)roArg).m_nValue); }
    }

    public class TestStringBuilder : IStringBuilder
    {
        /// <summary>
        /// Only the factory is overridden; all formatting comes from the IStringBuilder base class.
        /// </summary>
        public override IStringBuilder Create() { return new TestStringBuilder(); }
    }

    public class TestCfgMgr : IProtocolCfgMgr
    {
        private global::OBBENOR.SortedSet<uint> m_oSend = new global::OBBENOR.SortedSet<uint>();
        private global::OBBENOR.SortedSet<uint> m_oRecv = new global::OBBENOR.SortedSet<uint>();
        // bClient: sends TestPtc and calls TestRpc; otherwise receives TestPtc and answers TestRpc.
        public TestCfgMgr(bool bClient)
        {
            (bClient ? m_oSend : m_oRecv).Add(200);
            // Both ends send and receive TestPtc, so either side can send ID 100.
            m_oSend.Add(100);
            m_oRecv.Add(100);
        }
        /// <summary>
        /// The handler hooks are ignored and every lookup returns null; messages reach the tests
        /// only through their own Process, OnCall, OnReply and OnTimeOut.
        /// </summary>
        public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { }
        public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { }
        public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID) { return null; }
        public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { }
        public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate o) { }
        public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID) { return null; }
        public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate o) { }
        public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate o) { }
        public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID) { return null; }
        public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate o) { }
        public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate o) { }
        public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID) { return null; }
        public global::OBBENOR.SortedSet<uint> GetSendProtocolInfo() { return m_oSend; }
        public global::OBBENOR.SortedSet<uint> GetRecvProtocolInfo() { return m_oRecv; }
        /// <summary>
        /// Builds a new map on each call, keyed by the same IDs the instances report.
        /// </summary>
        public SortedDictionary<uint, CProtocol> GetAllProtocolTemplate() { return new SortedDictionary<uint, CProtocol> { { 100, new TestPtc() } }; }
        public SortedDictionary<uint, CRpc> GetAllRpcTemplate() { return new SortedDictionary<uint, CRpc> { { 200, new TestRpc() } }; }
    }

    public class TestCallBack : INetworkCallBack
    {
        /// <summary>
        /// m_oRecv holds payloads, replies, timeouts and streams; m_oEvents holds connect, close
        /// and session records.
        /// </summary>
        public List<string> m_oRecv = new List<string>();
        public List<string> m_oEvents = new List<string>();
        public uint m_dwDelayRpcID;
        /// <summary>
        /// Returned from OnClose, so a test decides whether the processor should reconnect.
        /// </summary>
        public bool m_bReconnect;
        public uint m_dwLastSeq;
        public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return null; }
        // A sequence already seen is skipped, not fatal.
        public bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv)
        {
            // Sequence 0 is always accepted and never moves m_dwLastSeq. With m_dwLastSeq 5,
            // sequence 5 is reported as already received and rejected, while 6 is accepted and
            // becomes the new last.
            bHasRecv = dwPtcSeq != 0 && dwPtcSeq <= m_dwLastSeq;
            if (bHasRecv) { return false; }
            if (dwPtcSeq != 0) { m_dwLastSeq = dwPtcSeq; }
            return true;
        }
        /// <summary>
        /// Reports the highest sequence accepted so far.
        /// </summary>
        public uint GetPtcRecvSeq(uint dwTcpLinkID) { return m_dwLastSeq; }
        public void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect) { bNeedReConnect = m_bReconnect; m_oEvents.Add("close:" + dwTcpLinkID + ":" + qwSessionID); }
        public void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq) { m_oEvents.Add("connect:" + dwTcpLinkID + ":" + qwSessionID + ":" + dwPtcSeq); }
        public void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq) { }
        public void OnProcessPtcReqRecvSeq(uint dwTcpLinkID) { }
        public void OnRecvPtc() { }
        /// <summary>
        /// Stream payloads are decoded as UTF-8 text.
        /// </summary>
        public void OnRecvStream(uint dwTcpLinkID, byte[] strStream) { m_oRecv.Add("stream:" + System.Text.Encoding.UTF8.GetString(strStream)); }
        public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID) { m_oEvents.Add("sessionclose:" + qwSessionID); }
        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID) { m_oEvents.Add("session:" + dwTcpLinkID + ":" + qwSessionID); }
        public void OnSessionReConnect(uint dwTcpLinkID, IPAddress dwIP, ushort wPort) { m_oEvents.Add("redial:" + dwTcpLinkID); }
    }

    // The server end of an accepted socket as link 1, so a second CNetServerProcessor can frame and parse as the peer.
    public class SocketTcpProcessor : ITcpProcessor
    {
        private Socket m_oSocket;
        private ITcpCallBack m_pCallBack;
        /// <summary>
        /// One Receive reads at most 64 KiB.
        /// </summary>
        private byte[] m_aBuf = new byte[65536];
        public SocketTcpProcessor(Socket oSocket, ITcpCallBack pCallBack) { m_oSocket = oSocket; m_pCallBack = pCallBack; }
        /// <summary>
        /// The callback passed to the constructor is used, not the one given here.
        /// </summary>
        public bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr) { return true; }
        public void UnInit() { }
        /// <summary>
        /// The socket is already connected by the accept, so connecting only hands out link ID 1.
        /// </summary>
        public uint Connect(IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut) { return 1; }
        public bool HasLink(uint dwTcpLinkID) { return m_oSocket.Connected; }
        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen) { m_oSocket.Send(pData, 0, nLen, SocketFlags.None); return true; }
        public bool Close(uint dwTcpLinkID, bool bForce = false) { m_oSocket.Close(); return true; }
        /// <summary>
        /// Does at most one Receive per call, and only when data is waiting, so it never blocks.
        /// The chunk is passed on as read, with no frame boundaries kept. dwCount is ignored.
        /// </summary>
        public uint ProcessMessage(uint dwCount)
        {
            if (m_oSocket.Connected && m_oSocket.Available > 0)
            {
                int nLen = m_oSocket.Receive(m_aBuf);
                m_pCallBack.OnRecv(1, m_aBuf, nLen);
            }
            return 0;
        }
    }

    // The server end of the reliable UDP link as link 1: answers the connect request, then carries frames in data packets.
    public class UdpTcpProcessor : ITcpProcessor
    {
        private UdpClient m_oUdp;
        private ITcpCallBack m_pCallBack;
        private IPEndPoint m_oClient;
        /// <summary>
        /// Outgoing data packets are numbered from 11, the same lower bound ProcessMessage uses to
        /// recognise incoming data.
        /// </summary>
        private ulong m_qwNextPacketID = 11;
        public UdpTcpProcessor(UdpClient oUdp, ITcpCallBack pCallBack) { m_oUdp = oUdp; m_pCallBack = pCallBack; }
        /// <summary>
        /// Blocks until the first datagram arrives, then answers its sender with a ulong 1, a uint
        /// and this socket's port. The client's address is not stored here; it is learned later in
        /// ProcessMessage.
        /// </summary>
        public void AnswerConnect()
        {
            IPEndPoint oFrom = null;
            m_oUdp.Receive(ref oFrom);
            COctetsStream os = new COctetsStream();
            os.Marshal((ulong)1).Marshal((uint)777).Marshal((ushort)((IPEndPoint)m_oUdp.Client.LocalEndPoint).Port);
            m_oUdp.Send(os.Data(), (int)os.Size(), oFrom);
        }
        public bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr) { return true; }
        public void UnInit() { }
        public uint Connect(IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut) { return 1; }
        public bool HasLink(uint dwTcpLinkID) { return true; }
        /// <summary>
        /// Each frame gets a 12-byte header, an 8-byte packet ID and a 4-byte uint, and goes to the
        /// address last learned in ProcessMessage.
        /// </summary>
        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            COctetsStream os = new COctetsStream();
            os.Marshal(m_qwNextPacketID++).Marshal((uint)777).PushBack(pData, nLen);
            m_oUdp.Send(os.Data(), (int)os.Size(), m_oClient);
            return true;
        }
        public bool Close(uint dwTcpLinkID, bool bForce = false) { return true; }
        public uint ProcessMessage(uint dwCount)
        {
            // Drains every waiting datagram in one call.
            while (m_oUdp.Available > 0)
            {
                IPEndPoint oFrom = null;
                byte[] aPacket = m_oUdp.Receive(ref oFrom);
                // Reads the first 8 bytes in the machine's byte order and clears the top bit, so
                // 0x8000000000000005 and 5 give the same ID.
                ulong qwID = System.BitConverter.ToUInt64(aPacket, 0) & long.MaxValue;
                // 3 is the client's connect ack, from the socket it sends data on.
                if (qwID == 3 || qwID >= 11) { m_oClient = oFrom; }
                // Skips the 12-byte header written the same way as in Send and passes the rest as
                // link 1's bytes.
                if (qwID >= 11) { m_pCallBack.OnRecv(1, aPacket[12..], aPacket.Length - 12); }
            }
            return 0;
        }
    }

    public static class NetTestKit
    {
        /// <summary>
        /// bClient picks which side sends and which side answers TestRpc. A failed Init throws
        /// instead of returning, so a test stops at once. The cast gives access to the TcpProcessor
        /// setter that Accept uses.
        /// </summary>
        public static CNetServerProcessor NewProcessor(TestCallBack oCallBack, bool bClient, CTimerMgr oTimerMgr)
        {
            CNetServerProcessor pProcessor = (CNetServerProcessor)NetServer.CreateNetServerProcessor();
            if (!pProcessor.Init(oCallBack, new TestCfgMgr(bClient), oTimerMgr, new COctetsStream(), new TestStringBuilder(), false))
            {
                throw new InvalidOperationException("Init");
            }
            return pProcessor;
        }

        // The peer: a processor whose transport is the accepted socket, its peer link opened with the same settings.
        public static CNetServerProcessor Accept(TcpListener oListener, TestCallBack oCallBack, CTimerMgr oTimerMgr, bool bCompress, bool bEncrypt, COctets oKey)
        {
            // AcceptSocket blocks until a connection is pending, so the client has to start
            // connecting before this is called.
            CNetServerProcessor pPeer = NewProcessor(oCallBack, false, oTimerMgr);
            // The transport must be swapped in before Connect, so that the link is opened over the
            // accepted socket.
            pPeer.TcpProcessor = new SocketTcpProcessor(oListener.AcceptSocket(), pPeer);
            // The address, port 0 and the timeout are ignored by SocketTcpProcessor, which returns
            // link 1. The compress, encrypt and key settings must match the client's for the two
            // sides to understand each other.
            pPeer.Connect(false, IPAddress.Loopback, 0, uint.MaxValue, bCompress, bEncrypt, oKey);
            return pPeer;
        }

        // Runs timers and both processors on this thread, as the game loop would, until bDone or 5 s.
        public static bool Pump(Func<bool> bDone, CTimerMgr oTimerMgr, params INetServerProcessor[] aProcessor)
        {
            // Gives up after 5 seconds of wall-clock time and returns false.
            Stopwatch oWatch = Stopwatch.StartNew();
            while (oWatch.ElapsedMilliseconds < 5000)
            {
                oTimerMgr.Update();
                // Each round updates the timers first, then lets every processor handle its
                // messages, and checks bDone only after that, so it returns true on the first
                // round where the condition holds.
                foreach (INetServerProcessor p in aProcessor) { p.ProcessMessage(); }
                if (bDone()) { return true; }
                // Sleeps 1 ms between rounds so the loop does not spin at full speed.
                Thread.Sleep(1);
            }
            return false;
        }

        /// <summary>
        /// Builds a TestPtc whose Process will record "nValue:strText".
        /// </summary>
        public static TestPtc Ptc(int nValue, string strText)
        {
            TestPtc oPtc = new TestPtc();
            oPtc.m_oData.m_nValue = nValue;
            oPtc.m_oData.m_strText = strText;
            return oPtc;
        }
    }
}
