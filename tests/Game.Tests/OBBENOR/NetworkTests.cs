/*
 * Runs the networking layer end to end over loopback. A client processor dials a real TcpListener,
 * and the NetTestKit helpers build a peer processor on the accepted socket. Each test then drives
 * both sides through Pump, which keeps updating the timer manager and the given processors until a
 * predicate on the callbacks' records holds. TestCallBack objects store connects, closes, session
 * events, received protocols, RPC replies and timeouts as strings, so the assertions compare
 * strings of the form "kind:link:...". The constructor sets the static TCP and poll switches
 * before it creates the client, so a test that flips one of them affects only itself.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using OBBENOR;
using Xunit;
using static Game.Tests.Obbenor.NetTestKit;

namespace Game.Tests.Obbenor
{
    // One class: the link type is a static switch on CTcpProcessor, which the core's tests set too, so these run
    // in their collection, alone.
    [Collection("Core")]
    public class NetworkTests
    {
        /// <summary>
        /// Shared by the client and the peers, and advanced by Pump, so connect waits, RPC timeouts
        /// and keep-alive checks can come due.
        /// </summary>
        private CTimerMgr m_oTimerMgr = new CTimerMgr();
        /// <summary>
        /// Port 0 lets the system pick a free port, which the Port property reads back once Start
        /// has run.
        /// </summary>
        private TcpListener m_oListener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Records everything the client side reports: events in m_oEvents, protocols and RPC
        /// results in m_oRecv.
        /// </summary>
        private TestCallBack m_oClientCb = new TestCallBack();
        /// <summary>
        /// The same records for the first peer a test accepts.
        /// </summary>
        private TestCallBack m_oPeerCb = new TestCallBack();
        /// <summary>
        /// Created last in the constructor, after the static mode switches are set.
        /// </summary>
        private CNetServerProcessor m_pClient;

        public NetworkTests()
        {
            // Static switches: they must be set before NewProcessor builds the client, and every
            // test sets them again here, including after the UDP test turns TCP mode off.
            CTcpProcessor.m_bUseTcpMode = true;
            CTcpProcessor.m_bUsePollMode = true;
            m_oTimerMgr.Init();
            // Must run before Port is read, since the listener's port is only assigned once it
            // listens.
            m_oListener.Start();
            m_pClient = NewProcessor(m_oClientCb, true, m_oTimerMgr);
        }

        /// <summary>
        /// Loopback port of the running listener, narrowed to the ushort that Connect takes.
        /// </summary>
        private ushort Port { get { return (ushort)((IPEndPoint)m_oListener.LocalEndpoint).Port; } }

        /// <summary>
        /// Dials the listener and waits for the client's connect event. The peer side must still be
        /// accepted on its own, with the same compression, encryption and key.
        /// </summary>
        private uint ConnectClient(bool bCompress, bool bEncrypt, COctets oKey)
        {
            uint dwLink = m_pClient.Connect(false, IPAddress.Loopback, Port, 3000, bCompress, bEncrypt, oKey);
            // A plain, non-session connect reports both trailing fields as 0; the session test
            // shows the same event carrying 77 and 3 instead.
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("connect:" + dwLink + ":0:0"), m_oTimerMgr, m_pClient));
            return dwLink;
        }

        [Fact]
        public void O1_Protocol_goes_out_and_comes_back_over_tcp_with_lz4_and_rc4()
        {
            COctets oKey = new COctets(Encoding.UTF8.GetBytes("key"));
            uint dwLink = ConnectClient(true, true, oKey);
            // The peer must be accepted with the same compress and encrypt flags and the same key
            // as the client, or neither end could read the other's frames.
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, true, true, oKey);

            // A long run of one character, so the lz4 path has real data to compress and the body
            // spans far more than a small frame.
            string strLong = new string('x', 3000);
            Assert.True(m_pClient.Send(dwLink, Ptc(42, strLong), 0, false));
            Assert.True(m_pClient.Send(dwLink, Ptc(43, "two"), 0, false));
            // Waits for both messages; the next line also checks that they arrived in send order.
            Assert.True(Pump(() => m_oPeerCb.m_oRecv.Count == 2, m_oTimerMgr, m_pClient, pPeer));
            Assert.Equal(new[] { "42:" + strLong, "43:two" }, m_oPeerCb.m_oRecv);

            // The peer addresses its accepted link as 1, as every test here does.
            Assert.True(pPeer.Send(1, Ptc(7, "back"), 0, false));
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Count == 1, m_oTimerMgr, m_pClient, pPeer));
            Assert.Equal("7:back", m_oClientCb.m_oRecv[0]);
        }

        [Fact]
        public void O2_Rpc_is_answered_and_one_without_reply_times_out()
        {
            uint dwLink = ConnectClient(false, false, null);
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, false, false, null);

            // As these assertions show, a positive value is answered at once with its double (21
            // gives "reply:42"), while a negative value is held on the peer as a delayed RPC.
            Assert.NotEqual(0u, m_pClient.CallRpc(dwLink, 200, new TestData { m_nValue = 21 }, 0, 0, false));
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Contains("reply:42"), m_oTimerMgr, m_pClient, pPeer));

            // The peer delays this one and never replies.
            TestRpc.sm_dwTimeOut = 200;
            m_pClient.CallRpc(dwLink, 200, new TestData { m_nValue = -5 }, 0, 0, false);
            // The static is put back right after the call, so later calls in this test and in
            // others wait 3000 again.
            TestRpc.sm_dwTimeOut = 3000;
            // The timeout record carries the link and the value that was sent (-5), so it names
            // which call expired.
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Contains("timeout:" + dwLink + ":-5"), m_oTimerMgr, m_pClient, pPeer));
            Assert.NotEqual(0u, m_oPeerCb.m_dwDelayRpcID);
            // An ID one past the held one was never issued, so ReplyDelayRpc refuses it.
            Assert.False(pPeer.ReplyDelayRpc(m_oPeerCb.m_dwDelayRpcID + 1, new TestData()));
        }

        [Fact]
        public void Delayed_rpc_is_answered_by_ReplyDelayRpc()
        {
            uint dwLink = ConnectClient(false, false, null);
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, false, false, null);
            m_pClient.CallRpc(dwLink, 200, new TestData { m_nValue = -1 }, 0, 0, false);
            // The negative value makes the peer hold the call; its callback stores the delay ID
            // that ReplyDelayRpc needs.
            Assert.True(Pump(() => m_oPeerCb.m_dwDelayRpcID != 0, m_oTimerMgr, m_pClient, pPeer));

            // The value given to ReplyDelayRpc is what the client receives (99 gives "reply:99").
            Assert.True(pPeer.ReplyDelayRpc(m_oPeerCb.m_dwDelayRpcID, new TestData { m_nValue = 99 }));
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Contains("reply:99"), m_oTimerMgr, m_pClient, pPeer));
            // Answered once: the delay entry is gone.
            Assert.False(pPeer.ReplyDelayRpc(m_oPeerCb.m_dwDelayRpcID, new TestData()));
        }

        [Fact]
        public void O1_Protocol_goes_out_and_comes_back_over_reliable_udp()
        {
            // With TCP mode off, this client's Connect uses reliable UDP; the next test's
            // constructor switches it back on.
            CTcpProcessor.m_bUseTcpMode = false;
            // A bare UdpClient on loopback serves as the peer's socket; the timeout keeps any
            // blocking read on it from hanging the test.
            UdpClient oUdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            oUdp.Client.ReceiveTimeout = 3000;
            uint dwLink = m_pClient.Connect(false, IPAddress.Loopback, (ushort)((IPEndPoint)oUdp.Client.LocalEndPoint).Port, 3000);
            // One pass lets the client start its side before the peer exists.
            Pump(() => true, m_oTimerMgr, m_pClient);
            CNetServerProcessor pPeer = NewProcessor(m_oPeerCb, false, m_oTimerMgr);
            // The peer's transport is replaced with one over that UdpClient before its Connect, so
            // the link it opens, addressed later as 1, runs over this socket.
            UdpTcpProcessor oPeerUdp = new UdpTcpProcessor(oUdp, pPeer);
            pPeer.TcpProcessor = oPeerUdp;
            pPeer.Connect(false, IPAddress.Loopback, 0, uint.MaxValue);
            // Answers the client's connect attempt, which is what lets the client report its
            // connect event.
            oPeerUdp.AnswerConnect();
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("connect:" + dwLink + ":0:0"), m_oTimerMgr, m_pClient));

            // 1200 bytes, enough to test a message far larger than the short ones.
            string strLong = new string('u', 1200);
            Assert.True(m_pClient.Send(dwLink, Ptc(11, strLong), 0, false));
            Assert.True(Pump(() => m_oPeerCb.m_oRecv.Count == 1, m_oTimerMgr, m_pClient, pPeer));
            Assert.Equal("11:" + strLong, m_oPeerCb.m_oRecv[0]);
            Assert.True(pPeer.Send(1, Ptc(12, "ack"), 0, false));
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Count == 1, m_oTimerMgr, m_pClient, pPeer));
            Assert.Equal("12:ack", m_oClientCb.m_oRecv[0]);
            // Closes the client link and the socket so neither outlives the test.
            m_pClient.Close(dwLink);
            oUdp.Close();
        }

        [Fact]
        public void Framing_survives_a_message_split_at_every_byte()
        {
            uint dwLink = ConnectClient(false, false, null);
            // A raw socket instead of a processor, so the test sees and controls the exact bytes
            // on the wire.
            Socket oPeerSocket = m_oListener.AcceptSocket();
            m_pClient.Send(dwLink, Ptc(5, "split"), 0, false);
            byte[] aFrame = new byte[256];
            int nLen = 0;
            // Pumps until the frame has arrived, then reads it in one Receive into aFrame, with
            // nLen set to its byte count.
            Assert.True(Pump(() => oPeerSocket.Available > 0 && (nLen = oPeerSocket.Receive(aFrame)) > 0, m_oTimerMgr, m_pClient));
            // Header: ID 100 and the body length (int 4 + compact length 1 + 5 bytes).
            Assert.Equal(100u, System.BitConverter.ToUInt32(aFrame, 0));
            // For "split", nLen is 18, so 18 - 8 gives the 10-byte body.
            Assert.Equal((uint)(nLen - 8), System.BitConverter.ToUInt32(aFrame, 4));

            // Sends the client's own frame back one byte at a time, pumping after each. The
            // client's reader must therefore hold partial headers and bodies until the whole frame
            // is in, and must not deliver anything early.
            for (int i = 0; i < nLen; i++)
            {
                oPeerSocket.Send(aFrame, i, 1, SocketFlags.None);
                Pump(() => true, m_oTimerMgr, m_pClient);
            }
            // The echoed frame decodes as one message with the same protocol ID and text.
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Count == 1, m_oTimerMgr, m_pClient));
            Assert.Equal("5:split", m_oClientCb.m_oRecv[0]);
        }

        [Fact]
        public void A_repeated_sequence_is_skipped_and_the_link_stays()
        {
            uint dwLink = ConnectClient(false, false, null);
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, false, false, null);
            // The third argument is the sequence number; the next send repeats 1.
            m_pClient.Send(dwLink, Ptc(1, "a"), 1, false);
            m_pClient.Send(dwLink, Ptc(2, "again"), 1, false);
            m_pClient.Send(dwLink, Ptc(3, "b"), 2, false);
            Assert.True(Pump(() => m_oPeerCb.m_oRecv.Count == 2, m_oTimerMgr, m_pClient, pPeer));
            // The repeat is dropped and "b", with the next number, still gets through.
            Assert.Equal(new[] { "1:a", "3:b" }, m_oPeerCb.m_oRecv);
            // The peer tracks the highest sequence accepted, which is 2 and not the repeated 1.
            Assert.Equal(2u, m_oPeerCb.m_dwLastSeq);
        }

        [Fact]
        public void Session_reconnects_and_pending_rpcs_carry_over_to_the_new_link()
        {
            // With this set, the client callback asks for a redial after the link closes; the
            // "redial:2" event shows it.
            m_oClientCb.m_bReconnect = true;
            uint dwLink = m_pClient.SessionConnect(0, IPAddress.Loopback, Port, 3000);
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, false, false, null);
            // The peer grants session 77, and the client then reports it against its link.
            pPeer.Send(1, new CPtcNewSessionSuccess(77), 0, false);
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("session:" + dwLink + ":77"), m_oTimerMgr, m_pClient, pPeer));

            // Both calls are negative, so the peer holds them and its delay ID reaches 2. The true
            // final argument makes the calls stay pending across a reconnect; dwHandle is kept to
            // answer the first one later.
            uint dwHandle = m_pClient.CallRpc(dwLink, 200, new TestData { m_nValue = -1 }, 0, 0, true);
            m_pClient.CallRpc(dwLink, 200, new TestData { m_nValue = -2 }, 0, 0, true);
            Assert.True(Pump(() => m_oPeerCb.m_dwDelayRpcID == 2, m_oTimerMgr, m_pClient, pPeer));
            // Dropping the peer's link closes the client's, and the client then redials on a new
            // link, 2.
            pPeer.Close(1);

            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("redial:2"), m_oTimerMgr, m_pClient));
            // The close event on the old link still names session 77.
            Assert.Contains("close:" + dwLink + ":77", m_oClientCb.m_oEvents);
            TestCallBack oPeerCb2 = new TestCallBack();
            CNetServerProcessor pPeer2 = Accept(m_oListener, oPeerCb2, m_oTimerMgr, false, false, null);
            // The new peer confirms session 77 with 3, which the client reports as
            // "connect:2:77:3".
            pPeer2.Send(1, new CPtcReconnectSessionSuccess(77, 3), 0, false);
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("connect:2:77:3"), m_oTimerMgr, m_pClient, pPeer2));

            // The new peer answers the call made on the old link, by its handle.
            pPeer2.ReplyDelayRpc(pPeer2.DelayRpc(200, 1, dwHandle, 1000), new TestData { m_nValue = 8 });
            // The held call on link 1 is answered through the new peer as "reply:8".
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Contains("reply:8"), m_oTimerMgr, m_pClient, pPeer2));
            // The other call times out on the new link.
            Assert.True(Pump(() => m_oClientCb.m_oRecv.Contains("timeout:2:-2"), m_oTimerMgr, m_pClient, pPeer2));
            // The answered call does not also report a timeout.
            Assert.DoesNotContain("timeout:2:-1", m_oClientCb.m_oRecv);
        }

        [Fact]
        public void Keep_alive_holds_an_answered_link_and_drops_a_silent_one()
        {
            // An idle limit of 200 with keep-alives sent every 50, so that both sides' traffic, or
            // its absence, decides within a few hundred milliseconds.
            m_pClient.SetKeepLiveTime(200);
            m_pClient.SetSendKeepLiveTime(50);
            uint dwLink = ConnectClient(false, false, null);
            CNetServerProcessor pPeer = Accept(m_oListener, m_oPeerCb, m_oTimerMgr, false, false, null);
            System.Diagnostics.Stopwatch oWatch = System.Diagnostics.Stopwatch.StartNew();
            // Runs for 700 ms, more than three idle limits, pumping both sides so the peer keeps
            // answering.
            Pump(() => oWatch.ElapsedMilliseconds > 700, m_oTimerMgr, m_pClient, pPeer);
            // An answered link survives the full period.
            Assert.DoesNotContain("close:" + dwLink + ":0", m_oClientCb.m_oEvents);

            // The peer stops answering.
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("close:" + dwLink + ":0"), m_oTimerMgr, m_pClient));
        }

        [Fact]
        public void Connect_to_a_closed_port_reports_close_not_connect()
        {
            // With nothing listening, the dial has to fail.
            m_oListener.Stop();
            uint dwLink = m_pClient.Connect(false, IPAddress.Loopback, Port, 200);
            // Connect returns a link number at once; the failure comes later as an event.
            Assert.NotEqual(0u, dwLink);
            Assert.True(Pump(() => m_oClientCb.m_oEvents.Contains("close:" + dwLink + ":0"), m_oTimerMgr, m_pClient));
            // A failed dial reports only close, never connect.
            Assert.DoesNotContain("connect:" + dwLink + ":0:0", m_oClientCb.m_oEvents);
        }
    }
}
