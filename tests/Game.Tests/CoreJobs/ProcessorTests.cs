using System;
using System.Collections.Generic;
using System.Linq;
using core.chat;
using core.guild;
using core.message;
using GameCore;
using Xunit;

namespace Game.Tests.CoreJobs
{
    // Feature processors on a logged-in core: the request goes out on the link, the server's answer comes back on it.
    [Collection("Core")]
    public class ProcessorTests
    {
        // Every message the core posts for the client's interface.
        private static List<Message> Messages(CCore pCore)
        {
            List<Message> oMsgs = new List<Message>();
            foreach (MessageType eType in Enum.GetValues(typeof(MessageType)))
            {
                if (eType != MessageType.MessageTypeCount) { pCore.MessageDispatcher.AddHandler(eType, m => oMsgs.Add(m)); }
            }
            return oMsgs;
        }

        [Fact]
        public void C8_Shop_guild_and_guard_requests_go_out_as_rpcs_and_the_replies_update_the_account_and_tell_the_client()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                CCore pCore = l.w.Core;
                List<Message> oMsgs = Messages(pCore);

                pCore.Account.ShopBag.SendOpenShopReq(3);
                ShopOpenReqArg oShopArg = oPeer.Recv<ShopOpenReqArg>(l.w);
                Assert.Equal(3, oShopArg.m_wShopTypeID);
                ShopOpenReqRes oShopRes = new ShopOpenReqRes();
                oShopRes.m_oGoodsToSell.m_wRefreshCount = 2;
                oPeer.Reply(oShopArg, oShopRes);
                Assert.True(l.Pump(() => oMsgs.OfType<ShopOpenResultMsg>().Any(), oPeer));
                Assert.Equal(2, pCore.Account.ShopBag.GetShopData(3).m_wRefreshCount);

                // Members come sorted by contribution; a guild with no war info yet asks for it.
                pCore.GuildProcessor.UpdateMyGuild();
                GetMyGuildArg oGuildArg = oPeer.Recv<GetMyGuildArg>(l.w);
                GetMyGuildRes oGuildRes = new GetMyGuildRes();
                oGuildRes.m_oData.m_qwGuildID = 40;
                oGuildRes.m_oData.m_oMembers.Add(new GuildMemberClientData { m_qwAccountID = 7, m_dwContribution = 5 });
                oGuildRes.m_oData.m_oMembers.Add(new GuildMemberClientData { m_qwAccountID = 8, m_dwContribution = 9 });
                oPeer.Reply(oGuildArg, oGuildRes);
                Assert.True(l.Pump(() => oMsgs.OfType<CMyGuildUpdatedMessage>().Any(), oPeer));
                Assert.Equal(new ulong[] { 8, 7 }, pCore.GuildProcessor.myGuild.m_oMembers.Select(m => m.m_qwAccountID));
                Assert.Equal(40ul, oPeer.Recv<GetGuildWarInfoArg>(l.w).m_qwGuildID);

                pCore.GuardProcessor.GetMyGroup();
                GetMyGroupRes oGroupRes = new GetMyGroupRes();
                oGroupRes.m_dwGuildExp = 12;
                oPeer.Reply(oPeer.Recv<GetMyGroupArg>(l.w), oGroupRes);
                Assert.True(l.Pump(() => pCore.GuardProcessor.GetChallengedGuildExp() == 12, oPeer));
            }
        }

        [Fact]
        public void C8_Rank_team_mail_and_chat_requests_go_out_as_protocols_and_the_server_notices_update_state_and_tell_the_client()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                // Chat reads the scene's map.
                l.w.EnterScene();
                CCore pCore = l.w.Core;
                List<Message> oMsgs = Messages(pCore);

                pCore.Account.RankMgr.GetRankListReq(ERankType.ERT_RANK_LEVEL);
                Assert.Equal(ERankType.ERT_RANK_LEVEL, oPeer.Recv<PtcC2MReq_GetRankList>(l.w).m_eRankType);
                PtcM2CNtf_GetRankList oRank = new PtcM2CNtf_GetRankList { m_eRankType = ERankType.ERT_RANK_LEVEL, m_dwCurRank = 3 };
                oRank.m_oRankList.Add(new RankInfo { m_qwAccountID = 9, m_strName = "top" });
                oPeer.Send(oRank);
                Assert.True(l.Pump(() => oMsgs.OfType<GetRankListMessage>().Any(), oPeer));
                Assert.Equal("top", pCore.Account.RankMgr.GetRankList(ERankType.ERT_RANK_LEVEL)[0].m_strName);
                Assert.Equal(3u, pCore.Account.RankMgr.GetMyRank(ERankType.ERT_RANK_LEVEL));

                // The last team type: the server's full team data, then this account leaving it.
                pCore.RelationProcessor.TeamInvite(8);
                Assert.Equal(8ul, oPeer.Recv<PtcC2MReq_SendTeamInvite>(l.w).m_qwRoleID);
                PtcM2CNtf_TeamFullData oTeam = new PtcM2CNtf_TeamFullData { m_eTeamType = ETeamType.ETT_COLLECTION_TEAM, m_bHasTeam = true };
                oTeam.m_oTeamData.m_dwTeamID = 5;
                oTeam.m_oTeamData.m_qwTeamLeaderID = 8;
                oTeam.m_oTeamData.m_oAllMemberInfo.Add(new TeamMemberData { m_qwRoleID = 7 });
                oTeam.m_oTeamData.m_oAllMemberInfo.Add(new TeamMemberData { m_qwRoleID = 8 });
                oPeer.Send(oTeam);
                CTeamInfoMgr pTeams = pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_COLLECTION_TEAM);
                Assert.True(l.Pump(() => pTeams.GetTeamInfoByRoleID(7) != null, oPeer));
                Assert.Equal(8ul, pTeams.GetTeamInfoByTeamID(5).GetLeaderID());
                pCore.RelationProcessor.LeaveTeam();
                oPeer.Recv<PtcC2MReq_LeaveTeam>(l.w);
                oPeer.Send(new PtcM2CNtf_TeamMemberLeave { m_eTeamType = ETeamType.ETT_COLLECTION_TEAM, m_qwLeaveMemberRoleID = 7 });
                Assert.True(l.Pump(() => pTeams.GetTeamCount() == 0, oPeer));

                PtcM2CNtf_AddMail oMail = new PtcM2CNtf_AddMail { m_dwMaxMailID = 1 };
                oMail.m_oNewMail.m_dwMailID = 1;
                oPeer.Send(oMail);
                Assert.True(l.Pump(() => pCore.Account.MailBag.GetUnReadMailCount() == 1, oPeer));
                Assert.True(pCore.Account.MailBag.ReadMailReq(1));
                Assert.Equal(1u, oPeer.Recv<PtcC2GReq_ReadMail>(l.w).m_dwMailID);
                oPeer.Send(new PtcG2CAck_ReadMail { m_dwMailID = 1 });
                Assert.True(l.Pump(() => oMsgs.OfType<ReadMailMessage>().Any(), oPeer));
                Assert.Equal(0, pCore.Account.MailBag.GetUnReadMailCount());

                pCore.ChatProcessor.SendMessage((int)EChatChannel.CC_WORLD, "hi", null, 0, 0);
                Assert.Equal("hi", oPeer.Recv<PtcC2MReq_Chat>(l.w).m_strText);
                oPeer.Send(new PtcR2CNtf_Chat { m_eChannel = EChatChannel.CC_WORLD, m_qwSourceID = 8, m_strSourceName = "friend", m_strText = "hello" });
                Assert.True(l.Pump(() => oMsgs.OfType<CChatMsgComingMessage>().Any(), oPeer));
                Assert.Equal("friend:hello", string.Join(",", pCore.ChatProcessor.GetMessages((int)EChatChannel.CC_WORLD).Select(m => m.SourceName + ":" + m.Text)));
            }
        }
        [Fact]
        public void C8_Tian_ti_matching_tower_reset_escort_refresh_and_box_opening_run_their_request_and_answer()
        {
            using (CoreLink l = new CoreLink())
            {
                CorePeer oPeer = l.LogIn();
                CCore pCore = l.w.Core;

                // Tian-ti queues by the queue id's high word (1); the match names this account and its enemy.
                pCore.TianTiProcessor.ApplySingleQueue(5);
                QueueApplyArg oQueue = oPeer.Recv<QueueApplyArg>(l.w);
                Assert.Equal(new object[] { (ushort)5, EQueueType.EQT_SINGLE }, new object[] { oQueue.m_wQueueCfgID, oQueue.m_eQueueType });
                oPeer.Reply(oQueue, new QueueApplyRes());
                PtcM2CReq_QueueEnterSceneConfirm oMatch = new PtcM2CReq_QueueEnterSceneConfirm { m_dwQueueID = 0x10005, m_qwSceneID = 3 };
                oMatch.m_oVecRoleQueueData.Add(new RoleQueueData { m_qwAccountID = 9 });
                oMatch.m_oVecRoleQueueData.Add(new RoleQueueData { m_qwAccountID = 7 });
                oPeer.Send(oMatch);
                Assert.True(l.Pump(() => pCore.TianTiProcessor.EnemyInfo != null, oPeer));
                Assert.Equal(7ul, pCore.TianTiProcessor.MyInfo.m_qwAccountID);
                Assert.Equal(9ul, pCore.TianTiProcessor.EnemyInfo.m_qwAccountID);
                pCore.TianTiProcessor.AcceptEnterScene(3, false);
                PtcC2MAck_QueueEnterSceneConfirm oAccept = oPeer.Recv<PtcC2MAck_QueueEnterSceneConfirm>(l.w);
                Assert.True(oAccept.m_bAccepted && oAccept.m_qwSceneID == 3);

                Assert.True(pCore.GetHundredsTowers().ResetHundredsTowers());
                oPeer.Recv<PtcC2GReq_ResetHundredsTowers>(l.w);
                oPeer.Send(new PtcG2CAck_ResetHundredsTowers { m_dwLeftCount = 2, m_dwResetCount = 1 });
                Assert.True(l.Pump(() => pCore.GetHundredsTowers().GetCurrentInfo().m_dwLeftCount == 2, oPeer));
                Assert.Equal(1u, pCore.GetHundredsTowers().GetCurrentInfo().m_dwCurrentLayer);

                pCore.GetYaBiao().RequestRefreshYaBiaoData();
                oPeer.Recv<PtcC2GReq_ReFreshYaBiaoData>(l.w);
                PtcG2CNtf_UpdateYaBiaoData oYaBiao = new PtcG2CNtf_UpdateYaBiaoData();
                oYaBiao.m_oYaBiaoData.m_btRobTimes = 2;
                oPeer.Send(oYaBiao);
                Assert.True(l.Pump(() => pCore.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData.m_btRobTimes == 2, oPeer));

                // A refused opening keeps no drop.
                pCore.GetCrazyOpenBox().OpenBox(3);
                CrazyOpenBoxOpenBoxArg oBox = oPeer.Recv<CrazyOpenBoxOpenBoxArg>(l.w);
                Assert.Equal(3u, oBox.m_dwOpenBoxCount);
                oPeer.Reply(oBox, new CrazyOpenBoxOpenBoxRes { m_eResult = ECliRetCode.ECRC_FAIL });
                Assert.True(l.Pump(() => pCore.GetCrazyOpenBox().LastOpenBoxResult == ECliRetCode.ECRC_FAIL, oPeer));
                Assert.Null(pCore.GetCrazyOpenBox().LastOpenBoxDropInfo);
            }
        }
    }
}
