using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Game.Tests.Core;
using Game.Tests.Obbenor;
using GameCore;
using GameServer;
using OBBENOR;

namespace Game.Tests.CoreJobs
{
    // The client's callback, keeping the session and login calls the core makes.
    public class CoreCalls : TestCoreCallBack, ICoreCallBack
    {
        public List<string> m_oCalls = new List<string>();
        public new void OnConnect(uint a, ulong b) { m_oCalls.Add("connect:" + b); }
        public new void OnClose(uint a, ulong b) { m_oCalls.Add("close:" + b); }
        public new void OnSessionConnect(uint a, ulong b) { m_oCalls.Add("session:" + b); }
        public new void OnSessionClose(uint a, ulong b) { m_oCalls.Add("sessionclose:" + b); }
        public new void OnLogout(LogoutInfo o) { m_oCalls.Add("logout:" + o.m_eLogoutType); }
        public new void OnLoginAccount(ECliRetCode r, AccountInfo a, uint t) { m_oCalls.Add("login:" + r + ":" + t); }
        public new void OnReplyAccountBriefInfoList(List<AccountBriefInfo> l) { m_oCalls.Add("accounts:" + string.Join(",", l.Select(a => a.m_qwAccountID))); }
    }

    // The server end of the core's link: the game-server stand-in's protocol set (002_core's from the other side), on the
    // accepted socket, framed as CCore connects (LZ4, RC4 with its key). It keeps what the core sends; each RPC is held
    // until the test answers it.
    public class CorePeer : CServerProtocolCfgMgr, IProtocolCfgMgr
    {
        private CTimerMgr m_oTimerMgr = new CTimerMgr();
        public CNetServerProcessor m_pPeer = (CNetServerProcessor)NetServer.CreateNetServerProcessor();
        public List<CData> m_oRecv = new List<CData>();
        public Dictionary<CData, uint> m_oHeldRpc = new Dictionary<CData, uint>();

        private class HeldRpc : CRpc
        {
            private CRpc m_oRpc;
            private CorePeer m_oPeer;
            public HeldRpc(CRpc oRpc, CorePeer oPeer) : base(oRpc.GetProtocolID(), oRpc.GetArg().CreateData(), oRpc.GetRes().CreateData()) { m_oRpc = oRpc; m_oPeer = oPeer; }
            public override string GetName() { return m_oRpc.GetName(); }
            public override CRpc Create() { return new HeldRpc(m_oRpc, m_oPeer); }
            public override uint GetTimeOut() { return m_oRpc.GetTimeOut(); }
            public override bool IsCanCache() { return true; }
            public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { }
            public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { }
            public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
            {
                CData oArg = roArg.Clone();
                m_oPeer.m_oRecv.Add(oArg);
                m_oPeer.m_oHeldRpc[oArg] = DelayRpc();
            }
        }

        // Waits, running the core, for its next dial to the listener.
        public CorePeer(CoreWorld w, TcpListener oListener)
        {
            Assert(Pump(w, () => oListener.Pending()), "no dial");
            m_oTimerMgr.Init();
            m_pPeer.Init(new TestCallBack(), this, m_oTimerMgr, new COctetsStream(), new CStringBuilder(), true);
            m_pPeer.TcpProcessor = new SocketTcpProcessor(oListener.AcceptSocket(), m_pPeer);
            m_pPeer.Connect(false, IPAddress.Loopback, 0, uint.MaxValue, true, true, new COctets(Encoding.UTF8.GetBytes(CCore.sm_strEncryptKey)));
        }

        private static void Assert(bool b, string strWhat) { if (!b) { throw new TimeoutException(strWhat); } }

        // Frames of the core and of the given peers, as the game loop would run them, until bDone or 5 s.
        public static bool Pump(CoreWorld w, Func<bool> bDone, params CorePeer[] aPeer)
        {
            Stopwatch oWatch = Stopwatch.StartNew();
            while (oWatch.ElapsedMilliseconds < 5000)
            {
                w.Step(1);
                foreach (CorePeer p in aPeer)
                {
                    p.m_oTimerMgr.Update();
                    p.m_pPeer.ProcessMessage();
                }
                if (bDone()) { return true; }
                Thread.Sleep(1);
            }
            return false;
        }

        // The next message of type T the core sent (a protocol, or an RPC's argument).
        public T Recv<T>(CoreWorld w) where T : CData
        {
            Assert(Pump(w, () => m_oRecv.OfType<T>().Any(), this), "no " + typeof(T).Name);
            T o = m_oRecv.OfType<T>().First();
            m_oRecv.Remove(o);
            return o;
        }

        public void Send(CProtocol oPtc) { m_pPeer.Send(1, oPtc, 0, false); }
        public void Reply(CData oArg, CData oRes) { m_pPeer.ReplyDelayRpc(m_oHeldRpc[oArg], oRes); }

        // The stand-in's RPCs, held for the test instead of answered.
        public new SortedDictionary<uint, CRpc> GetAllRpcTemplate()
        {
            SortedDictionary<uint, CRpc> oMap = new SortedDictionary<uint, CRpc>();
            foreach (KeyValuePair<uint, CRpc> kv in base.GetAllRpcTemplate()) { oMap[kv.Key] = new HeldRpc(kv.Value, this); }
            return oMap;
        }
        public new List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
        {
            // Link-level protocols (ids below 20) are the processor's own business.
            return dwProtocolID < 20 ? null : new List<ProtocolHandlerDelegate> { (id, p, r) => m_oRecv.Add(((CData)p).Clone()) };
        }
    }
}
