using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Game.Tests.Core;
using GameCore;
using OBBENOR;
using Xunit;

namespace Game.Tests.CoreJobs
{
    // The core started as the client starts it, its server list naming a listener on this machine (TCP from the start);
    // fData changes the shipped data before the start.
    public sealed class CoreLink : IDisposable
    {
        public CoreWorld w = new CoreWorld();
        public CoreCalls m_oCalls;
        public TcpListener m_oListener = new TcpListener(IPAddress.Loopback, 0);

        public CoreLink(Action<CoreWorld> fData = null)
        {
            m_oListener.Start();
            CCore.m_bDefaultUseTcpMode = true;
            w.m_oCallBack = m_oCalls = new CoreCalls { m_strRoot = w.m_strRoot };
            // Zone 2 is another server on the same listener (the cross-server switch goes there).
            string strPort = ((IPEndPoint)m_oListener.LocalEndpoint).Port.ToString();
            w.Write("serverlist.xml", "<root><serverlist><server name=\"local\" zoneid=\"1\" order=\"1\" ip=\"127.0.0.1\" port=\"" + strPort
                + "\"/><server name=\"other\" zoneid=\"2\" order=\"2\" ip=\"127.0.0.1\" port=\"" + strPort + "\"/></serverlist></root>");
            if (fData != null)
            {
                fData(w);
            }
            w.Init();
        }

        public bool Pump(Func<bool> bDone, params CorePeer[] aPeer) { return CorePeer.Pump(w, bDone, aPeer); }

        // The server's answer to a login: the result, and on success the account it names.
        public static PtcR2CAck_Login LoginAck(ECliRetCode eCode)
        {
            PtcR2CAck_Login oAck = new PtcR2CAck_Login();
            oAck.m_oLoginRes.m_eCliRetCode = eCode;
            oAck.m_oLoginRes.m_dwStartServerTime = 500;
            if (eCode == ECliRetCode.ECRC_SUCCESS)
            {
                AccountInfo oInfo = oAck.m_oLoginRes.m_oAccountInfo;
                oInfo.m_qwAccountID = 7;
                oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = "tester";
                oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID = 1;
                oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel = 10;
                oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = 100;
                oInfo.m_oAccountSummary.m_oHeroList[1001] = new HeroInfo { m_dwTemplateID = 1001, m_wLevel = 5, m_wStarLevel = 1 };
                oInfo.m_oAccountSummary.m_oHeroList[1002] = new HeroInfo { m_dwTemplateID = 1002, m_wLevel = 5, m_wStarLevel = 1 };
            }
            return oAck;
        }

        // LoginAccount opens session 77 on a new link; the login goes out once the session is open, and is answered.
        public CorePeer LogIn()
        {
            Assert.True(w.Core.LoginAccount(1, "tester", "token", "", "android", "mac", 2));
            CorePeer oPeer = new CorePeer(w, m_oListener);
            oPeer.Send(new CPtcNewSessionSuccess(77));
            oPeer.Recv<PtcC2RReq_Login>(w);
            oPeer.Send(LoginAck(ECliRetCode.ECRC_SUCCESS));
            Assert.True(Pump(() => w.Core.Account.GetAccountID() == 7, oPeer));
            return oPeer;
        }

        public void Dispose()
        {
            CCore.m_bDefaultUseTcpMode = false;
            m_oListener.Stop();
            w.Dispose();
        }
    }

    [Collection("Core")]
    public class SessionTests
    {
        [Fact]
        public void C4_A_refused_login_reports_its_code_and_a_login_answered_on_the_same_link_fills_the_account()
        {
            using (CoreLink l = new CoreLink(w => w.Write("serverlist.xml", System.IO.File.ReadAllText(System.IO.Path.Combine(w.m_strRoot, "Tables", "serverlist.xml"))
                .Replace("</serverlist>", "<server name=\"lost\" zoneid=\"3\" order=\"3\" ip=\"" + new string('h', 256) + "\" port=\"1\"/></serverlist>"))))
            {
                CCore pCore = l.w.Core;
                // A zone whose host name can't be looked up (longer than a name may be) is not reached, and the next login still connects.
                Assert.False(pCore.LoginAccount(3, "tester", "bad", "", "android", "mac", 2));
                Assert.True(pCore.LoginAccount(1, "tester", "bad", "", "android", "mac", 2));
                CorePeer oPeer = new CorePeer(l.w, l.m_oListener);
                oPeer.Send(new CPtcNewSessionSuccess(77));
                LoginArg oArg = oPeer.Recv<PtcC2RReq_Login>(l.w).m_oLoginArg;
                Assert.Equal(new object[] { "tester", "bad", "1", "android", "mac", (ushort)2 },
                    new object[] { oArg.m_strUserIdentity, oArg.m_strToken, oArg.m_strServerName, oArg.m_strPlatform, oArg.m_strMac, oArg.m_wOs });
                oPeer.Send(CoreLink.LoginAck(ECliRetCode.ECRC_TOKEN_ERROR));
                Assert.True(l.Pump(() => l.m_oCalls.m_oCalls.Contains("login:ECRC_TOKEN_ERROR:500"), oPeer));
                Assert.Contains("session:77", l.m_oCalls.m_oCalls);
                Assert.Null(pCore.GetArena());
                Assert.Equal(0ul, pCore.Account.GetAccountID());

                // Again with the right token: the link and session stay.
                Assert.True(pCore.LoginAccount(1, "tester", "token", "", "android", "mac", 2));
                Assert.Equal("token", oPeer.Recv<PtcC2RReq_Login>(l.w).m_oLoginArg.m_strToken);
                oPeer.Send(CoreLink.LoginAck(ECliRetCode.ECRC_SUCCESS));
                Assert.True(l.Pump(() => l.m_oCalls.m_oCalls.Contains("login:ECRC_SUCCESS:500"), oPeer));
                CAccount pAccount = pCore.Account;
                Assert.Equal(7ul, pAccount.GetAccountID());
                Assert.Equal("tester", pAccount.GetPlayerName());
                Assert.Equal(100ul, pAccount.GetGold());
                Assert.Equal(5, pAccount.GetSingleHero(1002).m_wLevel);
                Assert.Equal(500u, pCore.StartServerTime.GetTimeSec());
                Assert.NotNull(pCore.GetArena());
                Assert.NotNull(pAccount.HeroDevelop);
            }
        }

        [Fact]
        public void C4_A_dropped_link_resumes_its_session_and_resends_what_the_server_missed_a_logout_leaves_the_scene_and_close_ends_it()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                l.w.EnterScene();
                // A call the server gets but has not answered when the link drops.
                l.w.Core.Account.ShopBag.SendOpenShopReq(3);
                oPeer.Recv<ShopOpenReqArg>(l.w);
                oPeer.m_pPeer.Close(1);
                Assert.True(l.Pump(() => l.m_oCalls.m_oCalls.Contains("close:77")));
                // Sent while the link is down: kept for the resumed session.
                Assert.True(l.w.Core.Logout());

                // The core redials by itself; the server had the login (sequence 1) and nothing after.
                CorePeer oPeer2 = new CorePeer(l.w, l.m_oListener);
                oPeer2.Send(new CPtcReconnectSessionSuccess(77, 1));
                oPeer2.Recv<PtcC2RReq_Logout>(l.w);
                Assert.DoesNotContain(oPeer2.m_oRecv, o => o is PtcC2RReq_Login);
                Assert.Contains("connect:77", l.m_oCalls.m_oCalls);
                // The unanswered call was made again; its answer on the new link reaches its handler.
                ShopOpenReqRes oShopRes = new ShopOpenReqRes();
                oShopRes.m_oGoodsToSell.m_wRefreshCount = 2;
                oPeer2.Reply(oPeer2.Recv<ShopOpenReqArg>(l.w), oShopRes);
                Assert.True(l.Pump(() => l.w.Core.Account.ShopBag.GetShopData(3) != null, oPeer2));

                PtcR2CNtf_Logout oLogout = new PtcR2CNtf_Logout();
                oLogout.m_oLogoutInfo.m_eLogoutType = ELogoutType.ELT_NORMAL;
                oPeer2.Send(oLogout);
                Assert.True(l.Pump(() => l.m_oCalls.m_oCalls.Contains("logout:ELT_NORMAL"), oPeer2));
                Assert.Null(l.w.Core.Scene);
                // The client ends the session as it shuts the core down.
                Assert.True(l.w.Core.CloseSession());
                Assert.True(l.Pump(() => l.m_oCalls.m_oCalls.Contains("sessionclose:77"), oPeer2));
            }
        }
        [Fact]
        public void C4_A_cross_server_switch_logs_in_elsewhere_with_the_session_key_keeps_the_account_and_returns_home()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                CCore pCore = l.w.Core;
                oPeer.Send(new PtcM2CNtf_StartCrossSever { m_wZoneID = 2, m_strSessionKey = "cross" });
                CorePeer oPeer2 = new CorePeer(l.w, l.m_oListener);
                oPeer2.Send(new CPtcNewSessionSuccess(78));
                LoginArg oArg = oPeer2.Recv<PtcC2RReq_Login>(l.w).m_oLoginArg;
                Assert.Equal(new object[] { "7", "cross", "2", true }, new object[] { oArg.m_strUserIdentity, oArg.m_strToken, oArg.m_strServerName, oArg.m_bIsSessionLogin });
                Assert.True(pCore.IsCross());
                Assert.Equal(7ul, pCore.Account.GetAccountID());
                // A logout during the switch belongs to the zone left; a scene on the new zone ends the switch.
                oPeer2.Send(new PtcR2CNtf_Logout());
                l.w.EnterScene();
                Assert.False(pCore.IsCrossProcessing());

                oPeer2.Send(new PtcM2CNtf_ReturnLocalSever());
                CorePeer oPeer3 = new CorePeer(l.w, l.m_oListener);
                oPeer3.Send(new CPtcNewSessionSuccess(79));
                oArg = oPeer3.Recv<PtcC2RReq_Login>(l.w).m_oLoginArg;
                Assert.Equal(new object[] { "1", "cross" }, new object[] { oArg.m_strServerName, oArg.m_strToken });
                Assert.False(pCore.IsCross());
                Assert.DoesNotContain(l.m_oCalls.m_oCalls, c => c.StartsWith("logout:"));
                Assert.Single(l.m_oCalls.m_oCalls, c => c.StartsWith("login:"));
            }
        }
    }
}
