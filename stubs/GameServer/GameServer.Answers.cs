// Part of the game-server stand-in (CGameServer): its answers to the client's request protocols, made from what the
// client sends.
//   PtcC2XReq_Foo          (where no other handler answers) answered with the protocol of the same name the client
//                          receives: Ptc?2CAck_Foo (from X where two servers send one), else PtcX2CNtf_Foo, or the one
//                          the client handles as its answer where the names differ (friend applications, team); its
//                          ECliRetCode fields say success and the fields the request also carries are echoed back (so
//                          PtcC2RReq_Logout gets PtcR2CNtf_Logout and PtcC2MReq_Chat comes back as PtcM2CNtf_Chat, a
//                          battle's PtcC2GReq_Chat as PtcG2CNtf_Chat, with its channel, text and voice, from the
//                          account that sent it)
//   PtcC2RReq_Login        with no user identity refused (ECRC_NAME_CAN_NOT_BE_EMPTY)
//   hero RPCs              a hero's star (for HeroEvolution.txt's fragments and gold), skill level or equipment level
//                          up by one, its level by the medicines' item/useitem.txt experience
//                          (ECRC_EXP_MEDICINE_NOT_ENOUGH, ECRC_NO_EXP_MEDICINE), on the account the link logged in to,
//                          answered in the RPC's result, and the hero sent back in PtcG2CNtf_UpdateHeroList (a
//                          medicine's new level told in PtcG2CNtf_UpdateHeroLevel, GainHeroExp's);
//                          an equipment level is paid in gold at EquipLevel's cost and refused above the hero's level;
//                          kungfu fed to an enchant slot (DoEnchant) is taken from the bag and its enchant value added;
//                          meridian air (item 1100, from the bag) goes into the acupoints Meridian.txt lists, in order,
//                          as far as the hero's level opens them, answered with the acupoint being filled's attributes;
//                          a sublimate (PtcC2GReq_EnchantSublimate) raises the hero to the sublimate table's next
//                          level for its yuan bao;
//                          a kungfu slot learns the kungfu KungfuGrow lists for it (taken from the bag) and a hero
//                          with every slot learned goes up a kungfu level, its slots emptied;
//                          equipment fed to a hero's part (EquipRefining) is taken from the bag and its experience
//                          added to the part, which wears the first fed if it held nothing
//   shops                  an opened shop's goods are the shop table's; goods bought are paid in gold (else yuan bao)
//                          and given, told in PtcG2CNtf_GoldChange (PtcG2CNtf_YuanBaoChange) and PtcG2CNtf_ItemChange
//   package claims         a first-charge, sum-charge, month-card or forever-card package is refused while the
//                          account's charge doesn't pay for it (nothing charged, no running month card, no forever card)
//                          and a VIP package above the account's VIP level is refused (ECRC_VIP_LEVEL_NOT_ENOUGH), one
//                          the VIP table has no row for too (ECRC_TABLE_ERROR); one bought is paid at the table's price
//                          in yuan bao
//   PtcC2GReq_PromoteFriendship   a hero's friendship with a friend up a level (not above the account's shen
//                          level), paid with FriendshipLevel's items and gold
//   RpcC2BReq_GetGuildWarStatus   each guild war map's scores (0: nobody scores) and player counts, the accounts
//                          in it on the asker's (red) side
//   RpcC2GReq_SaoDang      a sweep's battles, as many as asked for, each dropping the settings' drops, given to the
//                          account and counted in the mission's status
//   RpcC2MReq_GetChargeSn  a charge's serial: the account's id, '_', the serial's number (no charge is ever credited)
//   RpcC2GReq_BuyLevelReward      a level reward of LevelRewards.txt the account's level reached and it hasn't bought,
//                          paid at its price in yuan bao, its drop's (Drop.txt) gold and items given; else refused
//   RpcC2GReq_GetOnlineRewards    the online reward the account is at, paid as the online rewards table gives it
//   from what it holds     a friend application to a name or id no held account has is refused
//                          (ECRC_FRIEND_TARGET_NOT_EXIST), a mail claim or delete of a mail the account doesn't hold
//                          (ECRC_MAIL_NOT_EXIST), a held mail's claim gives its gold and items (a new account holds the
//                          settings' mails), a task prize of a task it doesn't hold (ECRC_TASK_NOT_AVAIL); the
//                          level ranking lists the held accounts by level with the asker's place (its first, the
//                          first of the first ranks); a tower reset is counted on the account, and refused above
//                          the VIP table's reset limit for its VIP level (ECRC_TOWERS_OVER_RESET); the team's leave
//                          names who leaves (the asker, or the member kicked out); the arena's match list holds
//                          the other arena entrants with their ranks; an arena team set is the account's defence team
//   RpcC2GReq_FinishScene  a won tower floor of the account's layer raises it and gives its grade in stars (see
//                          GameServer.Tower.cs), told in PtcG2CNtf_UpdateTowersLayer
//   zheng ba, wu shuang, en chou   see GameServer.Challenges.cs
//   RpcC2GReq_FinishScene  a tao hua fight: see GameServer.TaoHua.cs
//   PtcC2GReq_ReFreshYaBiaoData   PtcG2CNtf_UpdateYaBiaoData with the account's escort data
//   acupoints and gems     an unlock opens the hero's next acupoint; a gem the account holds is inlaid in the acupoint
//                          its GemstoneIndex names (ECRC_GEMSTONE_NOT_FOUND for one it doesn't hold,
//                          ECRC_GEMSTONE_LOCKED for one already inlaid, until it is extracted); a level-up is paid at
//                          AcupointLevel's next level row (ECRC_ACUPOINT_LEVEL_FULL past its rows)
//   RpcC2GReq_FinishScene  a won mission gives its map's stamina costs (enter and finish) as experience, as the finish
//                          UI shows it, the level raised by the player level table (PtcG2CNtf_PlayerExpChange,
//                          PtcG2CNtf_UpdateBattleLevel), and the settings' drops; the mission is held won (its status:
//                          best grade, today's count) and counts for the held tasks to pass its map
//                          (PtcG2CNtf_TaskDataChange); the heroes that fought get its HeroExp, their levels raised by
//                          HeroGrow (PtcG2CNtf_UpdateHeroLevel); a first win pays its FirstRewardYuanBao; a won
//                          guard group (EMT_DEFEND_KAIFENG) gives its map's drops, the settings' drops
//   tasks                  a new account holds the task table's tasks its level is in, sent at the login
//                          (PtcG2CNtf_UpdateTaskList), a raised level those it reaches (PtcG2CNtf_TaskStateChange); a
//                          finished one's prize is the table's gold and item, and it ends (PtcG2CNtf_TaskStateChange)
//                          with its finish bit held for the next login; one not finished is refused
//                          (ECRC_TASK_NOT_FINISH)
//   the guild camp's quiz  see GameServer.Quiz.cs
//   queues, groups, teams  see GameServer.Queue.cs
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // Request protocols whose answer is named otherwise, as the client's processors send and handle them: friend
        // applications (FriendProcessor), the team's leave, kick-out and applications (CRelationProcessor) and the
        // escort's refresh (YaBiaoProcessor).
        private static readonly Dictionary<string, string> sm_oMapAnswerName = new Dictionary<string, string>
        {
            { "PtcC2MReq_ApplyForFriend", "PtcM2CNtf_AfterApplyForFriend" },
            { "PtcC2MReq_ApplyForFriendByName", "PtcM2CNtf_AfterApplyForFriend" },
            { "PtcC2MReq_LeaveTeam", "PtcM2CNtf_TeamMemberLeave" },
            { "PtcC2MReq_KickoutTeam", "PtcM2CNtf_TeamMemberLeave" },
            { "PtcC2MReq_AcceptApply", "PtcM2CNtf_TeamMemberJoin" },
            { "PtcC2MReq_RejectApply", "PtcM2CNtf_RemoveTeamApply" },
            { "PtcC2MReq_GetApplyList", "PtcM2CNtf_TeamApplyList" },
            { "PtcC2MReq_RejectAllApply", "PtcM2CNtf_TeamApplyList" },
            { "PtcC2GReq_ReFreshYaBiaoData", "PtcG2CNtf_UpdateYaBiaoData" },
        };

        // The shipped tables (shop goods, items, equipment), as the client reads them.
        private CTableMgr m_oTableMgr = new CTableMgr();
        // The charge serials given so far.
        private uint m_dwChargeSnCount;

        // Registered after the server's other handlers.
        private void RegisterAnswers(CServerProtocolCfgMgr oCfgMgr)
        {
            m_oTableMgr.Init(Program.DataFolder(), new CTextFileReader(), false, "ios", true);
            SortedDictionary<uint, CProtocol> oTemplates = oCfgMgr.GetAllProtocolTemplate();
            Dictionary<string, uint> oMapSendID = new Dictionary<string, uint>();
            // The ids name RPCs too.
            foreach (uint dwID in oCfgMgr.GetSendProtocolInfo())
            {
                if (oTemplates.ContainsKey(dwID))
                {
                    oMapSendID[oTemplates[dwID].GetName()] = dwID;
                }
            }
            foreach (uint dwID in oCfgMgr.GetRecvProtocolInfo())
            {
                string strName = oTemplates.ContainsKey(dwID) ? oTemplates[dwID].GetName() : "";
                int nReq = strName.IndexOf("Req_");
                if (!strName.StartsWith("PtcC2") || nReq < 0 || oCfgMgr.GetProtocolHandlerDelegate(dwID) != null)
                {
                    continue;
                }
                string strServer = strName.Substring(5, nReq - 5);
                string strFoo = strName.Substring(nReq + 4);
                uint dwAnswerID;
                string strAnswer;
                if ((sm_oMapAnswerName.TryGetValue(strName, out strAnswer) && oMapSendID.TryGetValue(strAnswer, out dwAnswerID))
                    || oMapSendID.TryGetValue("Ptc" + strServer + "2CAck_" + strFoo, out dwAnswerID)
                    || FindAck(oMapSendID, strFoo, out dwAnswerID)
                    || oMapSendID.TryGetValue("Ptc" + strServer + "2CNtf_" + strFoo, out dwAnswerID))
                {
                    CProtocol oAnswerTemplate = oTemplates[dwAnswerID];
                    oCfgMgr.AddProtocolHandlerDelegate(dwID, (id, p, r) => Answer((CData)p, (CProtocol)oAnswerTemplate.CreateData()));
                }
            }
            RegisterHero(oCfgMgr);
        }

        // The one Ptc?2CAck_Foo, whichever server sends it.
        private static bool FindAck(Dictionary<string, uint> oMapSendID, string strFoo, out uint dwAnswerID)
        {
            dwAnswerID = 0;
            int nCount = 0;
            foreach (KeyValuePair<string, uint> kv in oMapSendID)
            {
                if (kv.Key.EndsWith("2CAck_" + strFoo) && kv.Key.Length == strFoo.Length + 10)
                {
                    dwAnswerID = kv.Value;
                    nCount++;
                }
            }
            return nCount == 1;
        }

        private void Answer(CData oRequest, CProtocol oAnswer)
        {
            CEchoRpc.Echo(oRequest, oAnswer);
            AccountInfo oAccount;
            if (m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                FromAccount(oAccount, oRequest, oAnswer);
                AnswerQueue(oRequest, oAnswer);
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAnswer, 0, true);
            Log("{0} answered with {1} on link {2}", ((CProtocol)oRequest).GetName(), oAnswer.GetName(), m_dwCurTcpLinkID);
        }

        // What an answer tells of the account: a chat's sender, the escort's data, a sublimate, a friendship; a package
        // claim is refused while the account's charge doesn't pay for it, a VIP package while the account's VIP level is
        // below it or the VIP table has no row for it, and is paid at its price; a friend application to no held account
        // and a mail the account doesn't hold are refused, a held one's gold and items given; the level ranking lists
        // the held accounts (its first is the level's first rank); a tower reset counts on the account; a team's leave
        // names who leaves.
        private void FromAccount(AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            ChargeInfo oCharge = oAccount.m_oAccountSummary.m_oChargeInfo;
            SortedDictionary<uint, MailDataInfo> oMails = oAccount.m_oAccountSummary.m_oMailBag.m_oMailList;
            AnswerChallenge(oAccount, oRequest, oAnswer);
            switch (oAnswer)
            {
                case PtcM2CNtf_AfterApplyForFriend oApplied when !m_oMapAccountInfo.Values.Any(a => oRequest is PtcC2MReq_ApplyForFriend oByID
                    ? a.m_qwAccountID == oByID.m_qwAccountID : a.m_oAccountSummary.m_oAccountSummaryInfo.m_strName == ((PtcC2MReq_ApplyForFriendByName)oRequest).m_strAccountName):
                    oApplied.m_eResult = ECliRetCode.ECRC_FRIEND_TARGET_NOT_EXIST;
                    break;
                case PtcG2CAck_DeleteMail oAck when !oMails.ContainsKey(oAck.m_dwMailID):
                    oAck.m_eErrCode = ECliRetCode.ECRC_MAIL_NOT_EXIST;
                    break;
                case PtcG2CAck_GetMailAttachment oAck when !oAck.m_oMailIDList.TrueForAll(oMails.ContainsKey):
                    oAck.m_eErrCode = ECliRetCode.ECRC_MAIL_NOT_EXIST;
                    break;
                case PtcG2CAck_GetMailAttachment oAck:
                    // Each mail's gold and items given, and taken off the mail (as the client clears it).
                    foreach (uint dwMailID in oAck.m_oMailIDList)
                    {
                        MailDataInfo oMail = oMails[dwMailID];
                        GainGold(m_dwCurTcpLinkID, oAccount, oMail.m_nGold);
                        ChangeItems(m_dwCurTcpLinkID, oAccount, new SortedDictionary<uint, uint>(oMail.m_oAttachment.ToDictionary(kv => kv.Key, kv => (uint)kv.Value)), true);
                        oMail.m_nGold = 0;
                        oMail.m_oAttachment.Clear();
                    }
                    break;
                case PtcM2CNtf_GetRankList oRank when oRank.m_eRankType == ERankType.ERT_RANK_LEVEL:
                    List<AccountInfo> oByLevel = m_oMapAccountInfo.Values.OrderByDescending(a => a.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel).ToList();
                    oRank.m_oRankList = oByLevel.Select(LevelRankInfo).ToList();
                    oRank.m_dwCurRank = (uint)oByLevel.IndexOf(oAccount) + 1;
                    break;
                case PtcM2CNtf_TeamMemberLeave oLeave:
                    // Who leaves: the member kicked out, else the asker.
                    oLeave.m_qwLeaveMemberRoleID = oRequest is PtcC2MReq_KickoutTeam oKick ? oKick.m_qwRoleID : oAccount.m_qwAccountID;
                    oLeave.m_eReason = oRequest is PtcC2MReq_KickoutTeam ? ELeaveTeamReason.ETLEAVE_KICKOUT : ELeaveTeamReason.ETLEAVE_NORMAL;
                    LeaveTeam(oLeave.m_qwLeaveMemberRoleID);
                    break;
                case PtcM2CNtf_GetTheFirstRank oFirst:
                    oFirst.m_oTheFirstRank[ERankType.ERT_RANK_LEVEL] = LevelRankInfo(m_oMapAccountInfo.Values.OrderByDescending(a => a.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel).First(), 0);
                    break;
                case PtcG2CAck_ResetHundredsTowers oAck when oAccount.m_oAccountMainData.m_oHundredsTowersInfo.m_dwResetCount >= ResetLimit(oAccount):
                    oAck.m_eResult = ECliRetCode.ECRC_TOWERS_OVER_RESET;
                    break;
                case PtcG2CAck_ResetHundredsTowers oAck:
                    HundredsTowersInfo oTowers = oAccount.m_oAccountMainData.m_oHundredsTowersInfo;
                    oTowers.m_dwCurrentLayer = 1;
                    oTowers.m_dwLeftCount = 1;
                    oAck.m_dwResetCount = ++oTowers.m_dwResetCount;
                    oAck.m_dwLeftCount = oTowers.m_dwLeftCount;
                    break;
                case PtcM2CAck_SetArenaTeam oTeam:
                    oAccount.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros = new List<uint>(oTeam.m_oArenaTeam);
                    break;
                case PtcM2CNtf_GetMatchInfo oMatch:
                    oMatch.m_oMatchedPlayers = ArenaEntrants().Where(a => a != oAccount).Select(a => new RankInfo { m_qwAccountID = a.m_qwAccountID, m_strName = a.m_oAccountSummary.m_oAccountSummaryInfo.m_strName,
                        m_wLevel = a.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel, m_dwRank = a.m_oAccountSummary.m_oArenaData.m_dwArenaRank, m_dwHeroCount = (uint)a.m_oAccountSummary.m_oHeroList.Count }).ToList();
                    break;
                case PtcM2CNtf_Chat oChat:
                    oChat.m_qwSourceID = oAccount.m_qwAccountID;
                    oChat.m_strSourceName = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
                    oChat.m_dwTime = CSecTime.GetCurTime().GetTimeSec();
                    break;
                case PtcG2CNtf_Chat oGameChat:
                    oGameChat.m_qwSourceID = oAccount.m_qwAccountID;
                    oGameChat.m_strSourceName = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
                    oGameChat.m_dwTime = CSecTime.GetCurTime().GetTimeSec();
                    break;
                case PtcG2CNtf_UpdateYaBiaoData oYaBiao:
                    oYaBiao.m_oYaBiaoData = (YaBiaoData)oAccount.m_oAccountSummary.m_oYaBiaoData.Clone();
                    break;
                case PtcG2CAck_GiveChargePackage oAck when oCharge.m_qwChargeFen == 0:
                    oAck.m_eErrCode = ECliRetCode.ECRC_NOT_ENOUGH_CHARGE;
                    break;
                case PtcG2CAck_GiveSumChargePackage oAck when oCharge.m_qwChargeFen == 0:
                    oAck.m_eErrCode = ECliRetCode.ECRC_SUM_CHARGE_YUAN_BAO_COUNT;
                    break;
                case PtcG2CAck_GiveMonthCardPackage oAck when oCharge.m_dwMonthCardEndTime <= CSecTime.GetCurTime().GetTimeSec():
                    oAck.m_eErrCode = ECliRetCode.ECRC_MONTH_CARD_EXPIRE;
                    break;
                case PtcG2CAck_GiveForeverCardPackage oAck when !oCharge.m_bHasForeverCard:
                    oAck.m_eErrCode = ECliRetCode.ECRC_FAIL;
                    break;
                case GameCore.PtcG2CAck_PromoteFriendship oAck:
                    oAck.m_eErrCode = PromoteFriendship(oAccount, ((PtcC2GReq_PromoteFriendship)oRequest).m_dwFriendID, oAck);
                    break;
                case GameCore.PtcG2CAck_EnchantSublimate oAck:
                    oAck.m_eResult = Sublimate(oAccount, oAck);
                    break;
                case PtcG2CAck_BuyVipPackage oAck:
                    // The VIP table's package of the level, not above the account's VIP level, bought once for its price.
                    VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg((byte)oAck.m_wVipLevel);
                    OBBENOR.SortedSet<uint> oBought = oAccount.m_oAccountMainData.m_oSetHasBuyVipPackage;
                    oAck.m_eErrCode = oVip == null ? ECliRetCode.ECRC_TABLE_ERROR
                        : oAck.m_wVipLevel > oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel ? ECliRetCode.ECRC_VIP_LEVEL_NOT_ENOUGH
                        : oBought.Contains(oAck.m_wVipLevel) ? ECliRetCode.ECRC_HAS_BUY_VIP_PACKAGE
                        : PayYuanBao(m_dwCurTcpLinkID, oAccount, oVip.m_dwVipPackagePrice);
                    if (oAck.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oBought.Add(oAck.m_wVipLevel);
                    }
                    break;
            }
            AnswerTowers(m_dwCurTcpLinkID, oAccount, oRequest, oAnswer);
            AnswerCampaign(m_dwCurTcpLinkID, oAccount, oRequest, oAnswer);
            AnswerHero(m_dwCurTcpLinkID, oAccount, oRequest, oAnswer);
            AnswerExclusiveEquip(m_dwCurTcpLinkID, oAccount, oRequest, oAnswer);
            AnswerInherit(m_dwCurTcpLinkID, oAccount, oRequest, oAnswer);
        }

        // The VIP table's tower reset limit for the account's VIP level (none without a row).
        private uint ResetLimit(AccountInfo oAccount)
        {
            VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg(oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel);
            return oVip == null ? 0 : oVip.m_dwMaxTowersResetCount;
        }

        // The level ranking's entry of an account at a place (from 0): its name, level and head.
        private static RankInfo LevelRankInfo(AccountInfo oHeld, int nPlace)
        {
            AccountSummaryInfo oInfo = oHeld.m_oAccountSummary.m_oAccountSummaryInfo;
            return new RankInfo { m_strName = oInfo.m_strName, m_wLevel = oInfo.m_wLevel, m_dwHeadImageID = oInfo.m_dwHeadImageID, m_dwRank = (uint)nPlace + 1 };
        }

        // A hero's friendship with a friend goes up a level, up to the account's shen level, for the friendship level
        // table's items and gold of the next level.
        private ECliRetCode PromoteFriendship(AccountInfo oAccount, uint dwFriendID, GameCore.PtcG2CAck_PromoteFriendship oAck)
        {
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oAck.m_dwHeroID, out oHero))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            ushort wLevel;
            oHero.m_oFriendshipBuff.TryGetValue(dwFriendID, out wLevel);
            FriendshipLevelCfg oCfg = m_oTableMgr.FriendshipLevelTable.GetFriendshipLevelCfg((ushort)(wLevel + 1));
            if (oCfg == null || wLevel >= oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel)
            {
                return ECliRetCode.ECRC_FRIENDSHIP_MAX_LEVEL;
            }
            SortedDictionary<uint, uint> oItems = new SortedDictionary<uint, uint>();
            oCfg.m_oCompoundItem.ForEach(i => oItems[i.m_dwItemID] = i.m_wItemDelta);
            if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oCfg.m_nGold || !ChangeItems(m_dwCurTcpLinkID, oAccount, oItems, false))
            {
                return ECliRetCode.ECRC_FAIL;
            }
            PayGold(m_dwCurTcpLinkID, oAccount, (ulong)oCfg.m_nGold);
            oHero.m_oFriendshipBuff[dwFriendID] = (ushort)(wLevel + 1);
            oAck.m_oFriendshipBuff = new SortedDictionary<uint, ushort>(oHero.m_oFriendshipBuff);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // A hero's sublimate goes up to the sublimate table's next level (config 1, as the client reads it), paid in
        // yuan bao at its cost.
        private ECliRetCode Sublimate(AccountInfo oAccount, GameCore.PtcG2CAck_EnchantSublimate oAck)
        {
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oAck.m_dwRoleID, out oHero))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            SublimateLevelNode oNode = m_oTableMgr.SublimateTable.GetSublimateCfg(1).m_oNodes.Find(n => (ushort)n.m_eQuality > oHero.m_wSublimateLevel);
            if (oNode == null)
            {
                return ECliRetCode.ECRC_ENCHANT_FINISH_ALL_SUBLIMATE;
            }
            if (PayYuanBao(m_dwCurTcpLinkID, oAccount, oNode.m_dwYuanbao) != ECliRetCode.ECRC_SUCCESS)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }
            oAck.m_wNewSublimateLevel = oHero.m_wSublimateLevel = (ushort)oNode.m_eQuality;
            return ECliRetCode.ECRC_SUCCESS;
        }

        // Air (item 1100, taken from the bag) put into a hero's meridians, the acupoints of Meridian.txt's rows for the
        // role's MeridianNumber in order, up to those the hero's level opens. An acupoint takes, as NewMeridianTable
        // reads the table, the most of its attributes' values over their ratios (rounded up) times its cost; each cost's
        // worth of air put into the acupoint being filled gives the ratio of each attribute, up to its value.
        private ECliRetCode MeridianUp(uint dwTcpLinkID, AccountInfo oAccount, HeroInfo oHero, ushort wCost, MeridianUpReqRes oRes)
        {
            MeridianCfg oCfg = m_oTableMgr.MeridianTable.GetMeridianCfg(m_oTableMgr.RoleTable.GetRoleTableCfg(oHero.m_dwTemplateID).m_dwMeridianNumber);
            if (oCfg == null)
            {
                return ECliRetCode.ECRC_MERIDIAN_NO_CONFIG;
            }
            int nOpen = 0;
            int nTotal = 0;
            bool bOpen = true;
            foreach (MeridianStructCfgNode oNode in oCfg.m_oMeridiansVector)
            {
                bOpen = bOpen && oHero.m_wLevel >= oNode.m_wHeroLevel;
                nOpen += bOpen ? AcupointAir(oNode) : 0;
                nTotal += AcupointAir(oNode);
            }
            int nReal = Math.Min(wCost, nOpen - oHero.m_nMeridianAir);
            if (nReal <= 0)
            {
                return nOpen == nTotal ? ECliRetCode.ECRC_MERIDIAN_FULL : ECliRetCode.ECRC_MERIDIAN_LOW_HERO_LEVEL;
            }
            if (!ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { 1100, (uint)nReal } }, false))
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }
            oHero.m_nMeridianAir += nReal;
            oRes.m_wRealCostMeridianAirNumber = (ushort)nReal;
            // What the acupoint being filled gives; whether the air filled an acupoint or a whole meridian.
            int nAir = oHero.m_nMeridianAir;
            bool bAcupoint = false;
            bool bMeridian = false;
            for (int i = 0; i < oCfg.m_oMeridiansVector.Count && nAir > 0; i++)
            {
                MeridianStructCfgNode oNode = oCfg.m_oMeridiansVector[i];
                if (nAir < AcupointAir(oNode))
                {
                    int nGiven = nAir / Math.Max(oNode.m_nAcupointCost, 1);
                    int[] aValue = AcupointValues(oNode);
                    int[] aRatio = AcupointRatios(oNode);
                    EAttribute[] aAttr = { EAttribute.ATTR_ADDITIONAL_MAX_HP, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE };
                    for (int j = 0; j < aAttr.Length; j++)
                    {
                        if (aRatio[j] > 0)
                        {
                            oRes.m_oAttributeChangedInfo[aAttr[j]] = Math.Min(aValue[j], aRatio[j] * nGiven);
                        }
                    }
                    break;
                }
                nAir -= AcupointAir(oNode);
                bool bLast = i + 1 == oCfg.m_oMeridiansVector.Count || oCfg.m_oMeridiansVector[i + 1].m_dwMeridianIndex != oNode.m_dwMeridianIndex;
                bAcupoint = nAir < nReal;
                bMeridian = bAcupoint && bLast;
            }
            oHero.m_oMeridianInfo = new SortedDictionary<EAttribute, int>(oRes.m_oAttributeChangedInfo);
            return oHero.m_nMeridianAir == nTotal ? ECliRetCode.ECRC_MERIDIAN_FULL : bMeridian ? ECliRetCode.ECRC_MERIDIAN_SUCCESS
                : bAcupoint ? ECliRetCode.ECRC_MERIDIAN_ACUPOINT_SUCCESS : ECliRetCode.ECRC_MERIDIAN_AIR_SUCCESS;
        }

        private static int AcupointAir(MeridianStructCfgNode oNode)
        {
            int nAir = 0;
            int[] aValue = AcupointValues(oNode);
            int[] aRatio = AcupointRatios(oNode);
            for (int j = 0; j < aValue.Length; j++)
            {
                nAir = aRatio[j] > 0 ? Math.Max(nAir, (aValue[j] + aRatio[j] - 1) / aRatio[j]) : nAir;
            }
            return nAir * Math.Max(oNode.m_nAcupointCost, 1);
        }

        private static int[] AcupointValues(MeridianStructCfgNode oNode)
        {
            return new int[] { oNode.m_nMaxHP, oNode.m_nPhysicsAttack, oNode.m_nPhysicsDefence, oNode.m_nMagicalAttack, oNode.m_nMagicalDefence };
        }

        private static int[] AcupointRatios(MeridianStructCfgNode oNode)
        {
            return new int[] { oNode.m_nHPRatio, oNode.m_nPhysicsAttackRatio, oNode.m_nPhysicsDefenceRatio, oNode.m_nMagicalAttackRatio, oNode.m_nMagicalDefenceRatio };
        }

        // A login that names no user is refused.
        private void RefuseLogin()
        {
            PtcR2CAck_Login oAck = new PtcR2CAck_Login();
            oAck.m_oLoginRes.m_eCliRetCode = ECliRetCode.ECRC_NAME_CAN_NOT_BE_EMPTY;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            Log("login with no user identity refused");
        }

        // After an RPC is answered: a reply that changes a hero or the items changes the held account and sends the
        // change back.
        public void ChangeAccount(uint dwTcpLinkID, CData roArg, CData roRes)
        {
            AccountInfo oAccount;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                return;
            }
            AnswerQuiz(dwTcpLinkID, CurAccountID(), roArg, roRes);
            EconomyRpc(dwTcpLinkID, oAccount, roArg, roRes);
            AnswerElite(dwTcpLinkID, oAccount, roArg, roRes);
            AnswerBlackList(roArg, roRes);
            FinishChallenge(dwTcpLinkID, oAccount, roArg);
            AnswerQueue(roArg, roRes);
            AnswerHeroRpc(dwTcpLinkID, oAccount, roArg, roRes);
            AnswerWeaponDecompose(dwTcpLinkID, oAccount, roArg, roRes);
            SortedDictionary<uint, HeroInfo> oHeroes = oAccount.m_oAccountSummary.m_oHeroList;
            HeroInfo oHero = null;
            switch (roArg)
            {
                case HeroLevelupReqArg oArg when oHeroes.ContainsKey(oArg.m_dwRoleID):
                    // The count of the medicine taken from the bag for count times its item/useitem.txt EIUT_HERO_EXP
                    // experience, given as a mission's (GainHeroExp: not past the account's level).
                    ItemUseCfg oMedicine = m_oTableMgr.ItemUseTable.GetItemUseCfg(oArg.m_dwItemID);
                    HeroLevelupReqRes oLevelupRes = (HeroLevelupReqRes)roRes;
                    oLevelupRes.m_eErrCode = oMedicine == null || oMedicine.m_eUseType != EItemUseType.EIUT_HERO_EXP ? ECliRetCode.ECRC_NO_EXP_MEDICINE
                        : !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oArg.m_dwItemID, oArg.m_wCount } }, false) ? ECliRetCode.ECRC_EXP_MEDICINE_NOT_ENOUGH
                        : ECliRetCode.ECRC_SUCCESS;
                    if (oLevelupRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        GainHeroExp(dwTcpLinkID, oAccount, new List<uint> { oArg.m_dwRoleID }, oMedicine.m_dwNumerical * oArg.m_wCount);
                    }
                    break;
                case HeroEvolutionReqArg oArg:
                    // A star for HeroEvolution.txt's next row's NeededSoulNum of the hero's fragments and CostMoney, none past
                    // its rows (the client's CanHeroEvolution).
                    HeroEvolutionCfg oStar = oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero) ? m_oTableMgr.HeroEvolutionTable.GetHeroEvolutionCfg((ushort)(oHero.m_wStarLevel + 1)) : null;
                    ItemUseCfg oSoul = HeroFragment(oArg.m_dwRoleID);
                    HeroEvolutionReqRes oStarRes = (HeroEvolutionReqRes)roRes;
                    oStarRes.m_eErrCode = oHero == null ? ECliRetCode.ECRC_HERO_NOT_EXIST
                        : oHero.m_wStarLevel >= m_oTableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg().Count ? ECliRetCode.ECRC_HERO_MAX_STAR_LEVEL
                        : oStar == null ? ECliRetCode.ECRC_HERO_NO_STAR_LEVEL
                        : oSoul == null ? ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL
                        : oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oStar.m_nCostMoney ? ECliRetCode.ECRC_NOT_ENOUGH_GOLD
                        : !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oSoul.m_dwItemID, oStar.m_dwNeededSoulNum } }, false) ? ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL
                        : PayGold(dwTcpLinkID, oAccount, (ulong)oStar.m_nCostMoney);
                    if (oStarRes.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
                    {
                        oHero = null;
                        break;
                    }
                    oStarRes.m_wStarLevel = ++oHero.m_wStarLevel;
                    break;
                case SkillLevelupReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero) && !SkillLevelup(dwTcpLinkID, oAccount, oHero, oArg.m_wSkillGroupID, (SkillLevelupReqRes)roRes))
                    {
                        oHero = null;
                    }
                    break;
                case EquipLevelupReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        EquipData oEquip;
                        if (!oHero.m_oEquipInfo.TryGetValue(oArg.m_eEquipPart, out oEquip))
                        {
                            oHero = null;
                            break;
                        }
                        // One level, as the client's check reads it: not above the hero's level, paid in gold at the
                        // equipment level table's cost of the next level.
                        EquipLevelupReqRes oLevelRes = (EquipLevelupReqRes)roRes;
                        EquipLevelCfg oLevelCfg = m_oTableMgr.EquipLevelTable.GetEquipLevelCfg((ushort)(oEquip.m_wEquipLevel + 1));
                        oLevelRes.m_eErrCode = oEquip.m_wEquipLevel >= oHero.m_wLevel ? ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH
                            : oLevelCfg == null ? ECliRetCode.ECRC_TABLE_ERROR : PayGold(dwTcpLinkID, oAccount, (ulong)oLevelCfg.m_nLevelUpCost);
                        if (oLevelRes.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
                        {
                            oHero = null;
                            break;
                        }
                        oLevelRes.m_wLevelUpCount = 1;
                        oLevelRes.m_wEquipLevel = ++oEquip.m_wEquipLevel;
                    }
                    break;
                case LearnKungfuReqArg oArg:
                    // The slot learns the kungfu the hero's kungfu level lists for it, taken from the bag.
                    LearnKungfuReqRes oLearnRes = (LearnKungfuReqRes)roRes;
                    if (!oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        break;
                    }
                    RoleTableCfg oRole = m_oTableMgr.RoleTable.GetRoleTableCfg(oArg.m_dwRoleID);
                    uint dwKungfuID = m_oTableMgr.KungfuGrowTable.GetKungfuGrowCfg(oRole.m_wKungfuNumber).m_oKungfuIDMap[(EQuality)oHero.m_wKungfuLevel][(int)oArg.m_eKungfuPos - 1];
                    if (!ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { dwKungfuID, 1 } }, false))
                    {
                        oLearnRes.m_eErrCode = ECliRetCode.ECRC_KUNGFU_NOT_OWN;
                        oHero = null;
                        break;
                    }
                    oHero.m_oKungfuInfo[oArg.m_eKungfuPos] = dwKungfuID;
                    oLearnRes.m_oKungfuInfo = new SortedDictionary<EKungfuPos, uint>(oHero.m_oKungfuInfo);
                    break;
                case KungfuLevelupReqArg oArg:
                    // With every slot learned the kungfu level goes up by one and the slots are empty again.
                    if (!oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        break;
                    }
                    if (oHero.m_oKungfuInfo.Count != (int)EKungfuPos.KUNGFU_POS_END - 1)
                    {
                        ((KungfuLevelupReqRes)roRes).m_eErrCode = ECliRetCode.ECRC_KUNGFU_CANNOT_LEVEL_UP;
                        oHero = null;
                        break;
                    }
                    oHero.m_oKungfuInfo.Clear();
                    ((KungfuLevelupReqRes)roRes).m_wKungfuLevel = ++oHero.m_wKungfuLevel;
                    break;
                case EnchantReqArg oArg:
                    // The fed kungfu's enchant values (the kungfu table's), taken from the bag, go to the slot.
                    SortedDictionary<uint, uint> oMaterials = new SortedDictionary<uint, uint>();
                    uint dwEnchantValue = 0;
                    foreach (ItemChangeInfo oMaterial in oArg.m_oCostMaterials)
                    {
                        oMaterials[oMaterial.m_dwItemID] = (oMaterials.ContainsKey(oMaterial.m_dwItemID) ? oMaterials[oMaterial.m_dwItemID] : 0) + oMaterial.m_wItemDelta;
                        dwEnchantValue += m_oTableMgr.KungfuTable.GetKungfuCfg(oMaterial.m_dwItemID).m_dwEnchantValue * oMaterial.m_wItemDelta;
                    }
                    if (!oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero) || !ChangeItems(dwTcpLinkID, oAccount, oMaterials, false))
                    {
                        ((EnchantReqRes)roRes).m_eErrCode = ECliRetCode.ECRC_ENCHANT_NO_ENOUGH_MATERIALS;
                        oHero = null;
                        break;
                    }
                    uint dwHeld;
                    oHero.m_oEnchantInfo.TryGetValue(oArg.m_eKungfuPos, out dwHeld);
                    ((EnchantReqRes)roRes).m_dwNewEnchantValue = oHero.m_oEnchantInfo[oArg.m_eKungfuPos] = dwHeld + dwEnchantValue;
                    break;
                case MeridianUpReqArg oArg:
                    // The air goes into the hero's meridians, told in the result only (the client adds what it cost).
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        ((MeridianUpReqRes)roRes).m_eErrCode = MeridianUp(dwTcpLinkID, oAccount, oHero, oArg.m_wCostMeridianAirNumber, (MeridianUpReqRes)roRes);
                        oHero = null;
                    }
                    break;
                case EquipRefiningReqArg oArg:
                    EquipRefiningReqRes oRefiningRes = (EquipRefiningReqRes)roRes;
                    if (!oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero) || !ChangeItems(dwTcpLinkID, oAccount, oArg.m_oEquipIDMap, false))
                    {
                        oRefiningRes.m_eErrCode = ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
                        oHero = null;
                        break;
                    }
                    // The fed equipment's experience goes to the part; a part holding nothing wears the first fed.
                    EquipData oPart;
                    if (!oHero.m_oEquipInfo.TryGetValue(oArg.m_eEquipPart, out oPart))
                    {
                        oHero.m_oEquipInfo[oArg.m_eEquipPart] = oPart = new EquipData();
                    }
                    foreach (KeyValuePair<uint, uint> kv in oArg.m_oEquipIDMap)
                    {
                        oPart.m_dwEquipID = oPart.m_dwEquipID == 0 ? kv.Key : oPart.m_dwEquipID;
                        oPart.m_dwEquipExp += m_oTableMgr.EquipTable.GetEquipCfg(kv.Key).m_dwEquipExp * kv.Value;
                    }
                    oRefiningRes.m_dwEquipID = oPart.m_dwEquipID;
                    oRefiningRes.m_dwEquipExp = oPart.m_dwEquipExp;
                    break;
                case ShopOpenReqArg oArg:
                    foreach (SShopGoodsConf oGoods in m_oTableMgr.ShopGoodsTable.GetAllSShopGoodsConf().Values)
                    {
                        if (oGoods.m_wShopTypeID == oArg.m_wShopTypeID)
                        {
                            ((ShopOpenReqRes)roRes).m_oGoodsToSell.m_oShopGoods.Add(new ShopGoodsData { m_wGoodsID = oGoods.m_wGoodsID, m_wItemCount = oGoods.m_wItemCount, m_wBuyCount = oGoods.m_wBuyCount });
                        }
                    }
                    break;
                case ShopBuyItemReqArg oArg:
                    ((ShopBuyItemReqRes)roRes).m_eErrCode = BuyGoods(dwTcpLinkID, oAccount, oArg);
                    break;
                case GetGuildWarStatusArg:
                    // Each guild war map's scores (nobody scores here: 0) and the accounts in it on the red side (the
                    // side the client takes when the war's report doesn't list it).
                    GetGuildWarStatusRes oStatus = (GetGuildWarStatusRes)roRes;
                    foreach (MapCfg oMapCfg in m_oTableMgr.MapCfgTable.GetAllMapCfg().Values)
                    {
                        if (oMapCfg.m_eMapType == EMapType.EMT_GUILD_WAR)
                        {
                            uint dwCount = 0;
                            foreach (PtcR2CNtf_EnterScene oScene in m_oMapAccountScene.Values)
                            {
                                dwCount += oScene.m_wMapID == oMapCfg.m_wMapID ? 1u : 0u;
                            }
                            oStatus.m_oRedGuildScore[oMapCfg.m_wMapID] = 0;
                            oStatus.m_oBlueGuildScore[oMapCfg.m_wMapID] = 0;
                            oStatus.m_oRedMapPlayerCount[oMapCfg.m_wMapID] = dwCount;
                            oStatus.m_oBlueMapPlayerCount[oMapCfg.m_wMapID] = 0;
                        }
                    }
                    break;
                case GetChargeSnArg:
                    ((GetChargeSnRes)roRes).m_strChargeSn = oAccount.m_qwAccountID + "_" + ++m_dwChargeSnCount;
                    break;
                case DrawTaskReqArg oArg when !oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask.ContainsKey(oArg.m_wTaskID):
                    // A task the account doesn't hold has no prize.
                    ((DrawTaskReqRes)roRes).m_eErrCode = ECliRetCode.ECRC_TASK_NOT_AVAIL;
                    break;
                case DrawTaskReqArg oArg when oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask[oArg.m_wTaskID].m_eState != ETaskState.TASK_STATE_CAN_REWARD:
                    ((DrawTaskReqRes)roRes).m_eErrCode = ECliRetCode.ECRC_TASK_NOT_FINISH;
                    break;
                case DrawTaskReqArg oArg:
                    // A finished task's prize, the task table's gold and item; the task ends (the client ends a daily one
                    // itself as the reply comes).
                    TaskTableCfg oTask = m_oTableMgr.TaskTable.GetTaskTableCfg(oArg.m_wTaskID);
                    oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask.Remove(oArg.m_wTaskID);
                    // Its bit in the finish flags the login carries, as CTaskBag sets it: word ID / 64, bit ID % 64 - 1
                    // (63 for 0).
                    SortedDictionary<byte, ulong> oFinished = oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oTaskFinishState;
                    oFinished.TryGetValue((byte)(oArg.m_wTaskID / 64), out ulong qwFinished);
                    oFinished[(byte)(oArg.m_wTaskID / 64)] = qwFinished | 1ul << (oArg.m_wTaskID % 64 + 63) % 64;
                    GainGold(dwTcpLinkID, oAccount, oTask.m_nGold);
                    ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oTask.m_dwItemID, oTask.m_wItemCount } }, true);
                    if (oTask.m_eTaskType != ETaskType.TASK_TYPE_DAILY)
                    {
                        m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_TaskStateChange { m_wTaskID = oArg.m_wTaskID, m_eTaskState = ETaskState.TASK_STATE_END }, 0, true);
                    }
                    else
                    {
                        GainActivity(dwTcpLinkID, oAccount, oTask.m_wActivity);
                    }
                    break;
                case GetOnlineRewardsArg:
                    // The online reward the account is at (its day's, else day 0's), paid as the table gives it.
                    OnlineRewardsInfo oOnline = oAccount.m_oAccountMainData.m_oOnlineRewards;
                    OnlineRewardsMap oDay = m_oTableMgr.OnlineRewardsTable.GetOnlineRewardsMap(oOnline.m_wOnlineDayCount) ?? m_oTableMgr.OnlineRewardsTable.GetOnlineRewardsMap(0);
                    if (oDay == null || oDay.m_oOnlineRewardsCfg.Count <= oOnline.m_wLastReceivedIndex)
                    {
                        ((GetOnlineRewardsRes)roRes).m_bSucceed = false;
                        break;
                    }
                    OnlineRewardsCfg oReward = oDay.m_oOnlineRewardsCfg[oOnline.m_wLastReceivedIndex++];
                    GainGold(dwTcpLinkID, oAccount, (int)oReward.m_dwGold);
                    ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oReward.m_dwItemID, oReward.m_wItemCount } }, true);
                    break;
                case BuyLevelRewardArg oArg:
                    // The level reward of a level the account reached, bought once at the table's price in yuan bao;
                    // its drop's gold and items (as CoreProxy.GetDropInfo reads it) given.
                    LevelRewardsCfg oLevelReward = m_oTableMgr.LevelRewardsTable.GetLevelRewardsCfg(oArg.m_wLevel);
                    OBBENOR.SortedSet<ushort> oBoughtLevels = oAccount.m_oAccountMainData.m_oLevelRewards.m_oBoughtLevels;
                    if (oLevelReward == null || oArg.m_wLevel > oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel || oBoughtLevels.Contains(oArg.m_wLevel)
                        || PayYuanBao(dwTcpLinkID, oAccount, oLevelReward.m_dwPrice) != ECliRetCode.ECRC_SUCCESS)
                    {
                        ((BuyLevelRewardRes)roRes).m_bSucceed = false;
                        break;
                    }
                    oBoughtLevels.Add(oArg.m_wLevel);
                    GainDrop(dwTcpLinkID, oAccount, (ushort)oLevelReward.m_dwDropID);
                    break;
                case UnlockAcupointArg oArg:
                    // The hero's next acupoint, at level 1 (the client adds it as the reply comes).
                    HeroInfo oOpened;
                    if (oHeroes.TryGetValue(oArg.m_dwHeroID, out oOpened))
                    {
                        oOpened.m_oAcupointInfo.Add(new AcupointData { m_nIndex = oOpened.m_oAcupointInfo.Count, m_wLevel = 1 });
                    }
                    break;
                case LevelUpAcupointArg oArg:
                    ((ECliRetCodeRes)roRes).m_eResult = LevelUpAcupoint(dwTcpLinkID, oAccount, oArg);
                    break;
                case InlayGemstoneArg oArg:
                    ((ECliRetCodeRes)roRes).m_eResult = Inlay(oAccount, oArg);
                    break;
                case ExtractGemstoneArg oArg:
                    // The gem of the hero's acupoint taken out, free for another (the client frees its own as the reply comes).
                    HeroInfo oInlaid;
                    GemstoneData oOut;
                    if (!oHeroes.TryGetValue(oArg.m_dwHeroID, out oInlaid) || oArg.m_nIndex < 0 || oArg.m_nIndex >= oInlaid.m_oAcupointInfo.Count
                        || !oAccount.m_oAccountSummary.m_oGemstones.TryGetValue(oInlaid.m_oAcupointInfo[oArg.m_nIndex].m_dwInlaidGuid, out oOut))
                    {
                        ((ECliRetCodeRes)roRes).m_eResult = ECliRetCode.ECRC_GEMSTONE_NOT_FOUND;
                        break;
                    }
                    oOut.m_dwInlaidHeroID = 0;
                    oInlaid.m_oAcupointInfo[oArg.m_nIndex].m_dwInlaidGuid = 0;
                    break;
                case FinishSceneArg oArg when oArg.m_oFinishSceneInfo.m_bIsWin && oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_CAMPAIGN:
                    MapCfg oWon = m_oTableMgr.MapCfgTable.GetMapCfg(m_oMapAccountScene[oAccount.m_qwAccountID].m_wMapID);
                    GainExp(dwTcpLinkID, oAccount, oWon.m_dwEnterTiLiCost + oWon.m_dwFinishTiLiCost);
                    GainHeroExp(dwTcpLinkID, oAccount, m_oMapAccountScene[oAccount.m_qwAccountID].m_oNtfEnterSceneInfo.m_oVecHeroID, oWon.m_dwHeroExp);
                    if (!oAccount.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.ContainsKey(oWon.m_wMapID) && oWon.m_dwFirstRewardYuanBao > 0)
                    {
                        // The first win's yuan bao, as the finish UI shows it for a mission with no status before.
                        GainYuanBao(dwTcpLinkID, oAccount, oWon.m_dwFirstRewardYuanBao);
                    }
                    GainDrops(dwTcpLinkID, oAccount, oWon.m_wMapID, oArg.m_oFinishSceneInfo.m_dwGrade, 1);
                    PassGate(dwTcpLinkID, oAccount, oWon.m_wMapID);
                    break;
                case FinishSceneArg oArg when oArg.m_oFinishSceneInfo.m_bIsWin && oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_DEFEND_KAIFENG:
                    GiveDrop(dwTcpLinkID, oAccount, SettingsDrops(), 1);
                    break;
                case FinishSceneArg oArg when oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_HUNDREDS_TOWERS && oArg.m_oFinishSceneInfo.m_bIsWin:
                    // A won floor of the account's layer (the tower map's nine maps a layer from the base map) raises it; one of
                    // a layer passed before (the client starts any tower map) counts its NPC's stars.
                    HundredsTowersInfo oTowers = oAccount.m_oAccountMainData.m_oHundredsTowersInfo;
                    uint dwLayer = (uint)(m_oMapAccountScene[oAccount.m_qwAccountID].m_wMapID - m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wHundredsTowersBaseMap) / 9 + 1;
                    if (dwLayer <= oTowers.m_dwCurrentLayer)
                    {
                        bool bPassed = dwLayer < oTowers.m_dwCurrentLayer;
                        if (dwLayer == oTowers.m_dwCurrentLayer)
                        {
                            oTowers.m_dwLastLayer = dwLayer;
                            oTowers.m_dwCurrentLayer++;
                        }
                        m_pNetServerProcessor.Send(dwTcpLinkID, TowersLayer(oAccount, dwLayer, m_oMapAccountScene[oAccount.m_qwAccountID].m_wMapID, oArg.m_oFinishSceneInfo.m_dwGrade, bPassed), 0, true);
                    }
                    break;
                case FinishSceneArg oArg when oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_TAOHUA:
                    FinishTaoHua(dwTcpLinkID, oAccount, oArg.m_oFinishSceneInfo);
                    break;
                case SaoDangArg oArg:
                    // Each battle swept drops what a mission drops, and no account experience.
                    for (uint i = 0; i < oArg.m_dwCount; i++)
                    {
                        ((SaoDangRes)roRes).m_oVecAccountExp.Add(0);
                        ((SaoDangRes)roRes).m_oVecBattleDropInfo.Add(SettingsDrops());
                    }
                    GainDrops(dwTcpLinkID, oAccount, oArg.m_wMapID, 0, oArg.m_dwCount);
                    break;
            }
            ChangeCampaign(dwTcpLinkID, oAccount, roArg, roRes);
            if (oHero != null)
            {
                // A held hero's change (PtcG2CNtf_UpdateHero is a hero gained: its notice nodes are made once).
                PtcG2CNtf_UpdateHeroList oUpdate = new PtcG2CNtf_UpdateHeroList();
                oUpdate.m_oHeroList[oHero.m_dwTemplateID] = (HeroInfo)oHero.Clone();
                m_pNetServerProcessor.Send(dwTcpLinkID, oUpdate, 0, true);
                Log("hero {0} of account {1} sent back", oHero.m_dwTemplateID, oAccount.m_qwAccountID);
            }
        }

        // A gem the account holds goes into the hero's acupoint its index (GemstoneIndex.txt) names, once unlocked.
        private ECliRetCode Inlay(AccountInfo oAccount, InlayGemstoneArg oArg)
        {
            GemstoneData oGem;
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oGemstones.TryGetValue(oArg.m_dwGUID, out oGem) || !oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oArg.m_dwHeroID, out oHero))
            {
                return ECliRetCode.ECRC_GEMSTONE_NOT_FOUND;
            }
            if (oGem.m_dwInlaidHeroID != 0)
            {
                return ECliRetCode.ECRC_GEMSTONE_LOCKED;
            }
            GemstoneIndexCfg oIndex = m_oTableMgr.GemstoneIndexTable.GetGemstoneIndexCfg(oGem.m_dwItemID);
            if (oIndex == null || oIndex.m_nIndex < 0 || oIndex.m_nIndex >= oHero.m_oAcupointInfo.Count)
            {
                return ECliRetCode.ECRC_ACUPOINT_LOCKED;
            }
            oHero.m_oAcupointInfo[oIndex.m_nIndex].m_dwInlaidGuid = oGem.m_dwGUID;
            oGem.m_dwInlaidHeroID = oHero.m_dwTemplateID;
            return ECliRetCode.ECRC_SUCCESS;
        }

        // An unlocked acupoint up a level (the client raises its own as the reply comes), paid at AcupointLevel.txt's row
        // for the next level: its gold, yuan bao and compound item; ECRC_ACUPOINT_LEVEL_FULL where it has no such row.
        private ECliRetCode LevelUpAcupoint(uint dwTcpLinkID, AccountInfo oAccount, LevelUpAcupointArg oArg)
        {
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oArg.m_dwHeroID, out oHero) || oArg.m_nIndex < 0 || oArg.m_nIndex >= oHero.m_oAcupointInfo.Count)
            {
                return ECliRetCode.ECRC_ACUPOINT_LOCKED;
            }
            AcupointData oAcupoint = oHero.m_oAcupointInfo[oArg.m_nIndex];
            TxtTabFile oFile = new TxtTabFile(false);
            oFile.LoadContent(new CTextFileReader().ReadFile(Program.DataFolder() + "Tables/AcupointLevel.txt"));
            for (int i = 0; i < oFile.GetRowCount(); i++)
            {
                int nIndex, nGold, nYuanBao;
                ushort wLevel, wItemDelta;
                uint dwItemID;
                oFile.GetValue(i, "Index", -1, out nIndex);
                oFile.GetValue(i, "Level", (ushort)0, out wLevel);
                if (nIndex != oAcupoint.m_nIndex || wLevel != oAcupoint.m_wLevel + 1)
                {
                    continue;
                }
                oFile.GetValue(i, "Gold", 0, out nGold);
                oFile.GetValue(i, "Yuanbao", 0, out nYuanBao);
                oFile.GetValue(i, "CompoundItemID", 0u, out dwItemID);
                oFile.GetValue(i, "CompoundItemDelta", (ushort)0, out wItemDelta);
                if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)nGold)
                {
                    return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
                }
                if (YuanBaoHeld(oAccount) < (ulong)nYuanBao)
                {
                    return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
                }
                if (dwItemID != 0 && wItemDelta != 0 && !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { dwItemID, wItemDelta } }, false))
                {
                    return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
                }
                PayGold(dwTcpLinkID, oAccount, (ulong)nGold);
                PayYuanBao(dwTcpLinkID, oAccount, (ulong)nYuanBao);
                oAcupoint.m_wLevel++;
                return ECliRetCode.ECRC_SUCCESS;
            }
            return ECliRetCode.ECRC_ACUPOINT_LEVEL_FULL;
        }

        // The account's experience, its level raised as far as the player level table's LevelUpExp takes it; told in
        // PtcG2CNtf_PlayerExpChange, a new level in PtcG2CNtf_UpdateBattleLevel, and the tasks it reaches in
        // PtcG2CNtf_TaskStateChange.
        private void GainExp(uint dwTcpLinkID, AccountInfo oAccount, uint dwExp)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            ushort wLastLevel = oSummary.m_wLevel;
            oSummary.m_dwExp += dwExp;
            PlayerLevelTableCfg oCfg;
            while ((oCfg = m_oTableMgr.PlayerLevelTable.GetPlayerLevelTableCfg(oSummary.m_wLevel)) != null && oCfg.m_dwLevelUpExp > 0
                && oSummary.m_dwExp >= oCfg.m_dwLevelUpExp && m_oTableMgr.PlayerLevelTable.GetPlayerLevelTableCfg((ushort)(oSummary.m_wLevel + 1)) != null)
            {
                oSummary.m_dwExp -= oCfg.m_dwLevelUpExp;
                oSummary.m_wLevel++;
            }
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_PlayerExpChange { m_wLevel = oSummary.m_wLevel, m_dwCurExp = oSummary.m_dwExp, m_dwExpDelta = dwExp }, 0, true);
            if (oSummary.m_wLevel != wLastLevel)
            {
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateBattleLevel { m_wCurBattleLevel = oSummary.m_wLevel, m_wLastBattleLevel = wLastLevel }, 0, true);
            }
            // The tasks the account's new level reaches, each told as a new one.
            foreach (TaskTableCfg oTask in AcceptTasks(oAccount, wLastLevel))
            {
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_TaskStateChange { m_wTaskID = oTask.m_wTaskID, m_eTaskState = ETaskState.TASK_STATE_ACCEPTED }, 0, true);
            }
        }

        // The task table's tasks the account's level is in that need a level above nAboveLevel, accepted on the account.
        private List<TaskTableCfg> AcceptTasks(AccountInfo oAccount, int nAboveLevel)
        {
            ushort wLevel = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
            List<TaskTableCfg> oTasks = m_oTableMgr.TaskTable.GetAllTaskTableCfg().Values.Where(t => t.m_wLevelReq > nAboveLevel && t.m_wLevelReq <= wLevel && wLevel <= t.m_wLevelMax).ToList();
            oTasks.ForEach(t => oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask[t.m_wTaskID] = new TaskDataInfo { m_eState = ETaskState.TASK_STATE_ACCEPTED });
            return oTasks;
        }

        // The map's hero experience for each held hero that fought, its level raised as far as HeroGrow's NeededExp
        // takes it, not past the account's (the client's CanHeroLevelUp); told in PtcG2CNtf_UpdateHeroLevel.
        private void GainHeroExp(uint dwTcpLinkID, AccountInfo oAccount, List<uint> oVecHeroID, uint dwExp)
        {
            PtcG2CNtf_UpdateHeroLevel oUpdate = new PtcG2CNtf_UpdateHeroLevel();
            foreach (uint dwHeroID in oVecHeroID)
            {
                HeroInfo oHero;
                if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwHeroID, out oHero))
                {
                    continue;
                }
                oHero.m_dwHeroExp += dwExp;
                HeroGrowCfg oCfg;
                while ((oCfg = m_oTableMgr.HeroGrowTable.GetHeroGrowCfg(oHero.m_wLevel)) != null && oCfg.m_dwNeededExp > 0
                    && oHero.m_dwHeroExp >= oCfg.m_dwNeededExp && m_oTableMgr.HeroGrowTable.GetHeroGrowCfg((ushort)(oHero.m_wLevel + 1)) != null
                    && oHero.m_wLevel < oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel)
                {
                    oHero.m_dwHeroExp -= oCfg.m_dwNeededExp;
                    oHero.m_wLevel++;
                }
                oUpdate.m_oHeroLevel.Add(new HeroLevelInfo { m_dwHeroID = dwHeroID, m_wLevel = oHero.m_wLevel, m_dwExp = oHero.m_dwHeroExp });
            }
            m_pNetServerProcessor.Send(dwTcpLinkID, oUpdate, 0, true);
        }

        // A won mission's or a sweep's battles: the settings' drops given for each (PtcG2CNtf_GoldChange,
        // PtcG2CNtf_ItemChange), and the mission's status (its best grade, today's count from the day's flush hour, as
        // CampaignProcessor counts it) told in PtcG2CNtf_ChangeCampaignMissionStatus.
        private void GainDrops(uint dwTcpLinkID, AccountInfo oAccount, ushort wMapID, uint dwGrade, uint dwCount)
        {
            GiveDrop(dwTcpLinkID, oAccount, SettingsDrops(), dwCount);
            CampaignMissionStatus oStatus;
            SortedDictionary<ushort, CampaignMissionStatus> oMissions = oAccount.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus;
            if (!oMissions.TryGetValue(wMapID, out oStatus))
            {
                oMissions[wMapID] = oStatus = new CampaignMissionStatus();
            }
            CSecTime oDay = new CSecTime();
            oDay.SetTime(CSecTime.GetCurTime().GetTimeSec() - m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wEveryDayFlushTime * 60u * 60u);
            oDay.SetTime(oDay.GetTimeModDay());
            if (oStatus.m_dwDayTime != oDay.GetTimeSec())
            {
                oStatus.m_dwDayTime = oDay.GetTimeSec();
                oStatus.m_dwCountToday = 0;
                oStatus.m_dwResetSaoDangCount = 0;
            }
            oStatus.m_btAccomplished = 1;
            oStatus.m_dwGrade = Math.Max(oStatus.m_dwGrade, dwGrade);
            oStatus.m_dwCountToday += dwCount;
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_ChangeCampaignMissionStatus { m_wMapID = wMapID, m_oCampaignMissionStatus = (CampaignMissionStatus)oStatus.Clone() }, 0, true);
        }

        // A won mission counts for each held task to pass its map (TASK_FINISH_PASS_GATE, FinishParam1), which can be
        // rewarded once passed FinishParam2 times; told in PtcG2CNtf_TaskDataChange.
        private void PassGate(uint dwTcpLinkID, AccountInfo oAccount, ushort wMapID)
        {
            foreach (KeyValuePair<ushort, TaskDataInfo> kv in oAccount.m_oAccountMainData.m_oTaskBagDBData.m_oCurTask)
            {
                TaskTableCfg oTask = m_oTableMgr.TaskTable.GetTaskTableCfg(kv.Key);
                if (oTask == null || oTask.m_eFinishCondition != ETaskFinishType.TASK_FINISH_PASS_GATE || oTask.m_dwFinishParam1 != wMapID || kv.Value.m_eState != ETaskState.TASK_STATE_ACCEPTED)
                {
                    continue;
                }
                ushort wCount;
                kv.Value.m_oPassGateCount.TryGetValue(wMapID, out wCount);
                kv.Value.m_oPassGateCount[wMapID] = ++wCount;
                if (wCount >= oTask.m_dwFinishParam2)
                {
                    kv.Value.m_eState = ETaskState.TASK_STATE_CAN_REWARD;
                }
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_TaskDataChange { m_wTaskID = kv.Key, m_oTaskData = TaskShow(kv.Key, kv.Value) }, 0, true);
            }
        }

        // A held task as the client shows it: its state, and for one to pass a map, the times passed and needed.
        private TaskShowData TaskShow(ushort wTaskID, TaskDataInfo oData)
        {
            TaskTableCfg oTask = m_oTableMgr.TaskTable.GetTaskTableCfg(wTaskID);
            TaskShowData oShow = new TaskShowData { m_eTaskState = oData.m_eState };
            ushort wCount;
            if (oTask != null && oTask.m_eFinishCondition == ETaskFinishType.TASK_FINISH_PASS_GATE && oData.m_oPassGateCount.TryGetValue((ushort)oTask.m_dwFinishParam1, out wCount))
            {
                oShow.m_dwCurCount = wCount;
            }
            oShow.m_dwCountReq = oTask == null ? 0 : oTask.m_dwFinishParam2;
            return oShow;
        }

        // The settings' drops (gold and items), what a mission or a swept battle drops.
        private BattleDropInfo SettingsDrops()
        {
            SecurityElement oDrops = SecurityParser.FirstChildElement(m_oSettings, "drops");
            BattleDropInfo oDropInfo = new BattleDropInfo();
            oDropInfo.m_nGold = int.Parse(oDrops.Attribute("gold"));
            foreach (SecurityElement oItem in SecurityParser.GetAllChildElement(oDrops, "item"))
            {
                oDropInfo.m_oItems.Add(new ItemChangeInfo { m_dwItemID = uint.Parse(oItem.Attribute("id")), m_wItemDelta = ushort.Parse(oItem.Attribute("count")) });
            }
            return oDropInfo;
        }

        // Goods bought are paid in gold, else in yuan bao, at the shop table's first price, and given to the account.
        private ECliRetCode BuyGoods(uint dwTcpLinkID, AccountInfo oAccount, ShopBuyItemReqArg oArg)
        {
            SShopGoodsConf oGoods = m_oTableMgr.ShopGoodsTable.GetSShopGoodsConf(oArg.m_wGoodsID);
            ulong qwCost = (ulong)oGoods.m_oCurrencyCost[0] * oArg.m_wCount;
            if (oGoods.m_eShopCurrencyType == EShopCurrencyType.CURRENCYTYPE_GOLD)
            {
                if (PayGold(dwTcpLinkID, oAccount, qwCost) != ECliRetCode.ECRC_SUCCESS)
                {
                    return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
                }
            }
            else if (PayYuanBao(dwTcpLinkID, oAccount, qwCost) != ECliRetCode.ECRC_SUCCESS)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }
            ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oGoods.m_dwItemID, (uint)oGoods.m_wItemCount * oArg.m_wCount } }, true);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // A drop of battle/Drop.txt: its gold and items.
        private BattleDropInfo DropInfo(ushort wDropID)
        {
            DropConf oDrop = m_oTableMgr.DropTable.GetDropConf(wDropID) ?? new DropConf();
            BattleDropInfo oInfo = new BattleDropInfo { m_nGold = oDrop.m_nGold };
            oInfo.m_oItems.AddRange(oDrop.m_oVecDropsItem.Select(i => new ItemChangeInfo { m_dwItemID = i.m_dwItemID, m_wItemDelta = i.m_wItemNumRand1 }));
            return oInfo;
        }

        // A drop of battle/Drop.txt given to the account.
        private BattleDropInfo GainDrop(uint dwTcpLinkID, AccountInfo oAccount, ushort wDropID)
        {
            BattleDropInfo oInfo = DropInfo(wDropID);
            GiveDrop(dwTcpLinkID, oAccount, oInfo, 1);
            return oInfo;
        }

        // A drop's gold and items, times over, given to the account.
        private void GiveDrop(uint dwTcpLinkID, AccountInfo oAccount, BattleDropInfo oDrop, uint dwTimes)
        {
            GainGold(dwTcpLinkID, oAccount, (int)(oDrop.m_nGold * dwTimes));
            ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint>(oDrop.m_oItems.ToDictionary(i => i.m_dwItemID, i => i.m_wItemDelta * dwTimes)), true);
        }

        // Gold given to the account, told in PtcG2CNtf_GoldChange.
        private void GainGold(uint dwTcpLinkID, AccountInfo oAccount, int nGold)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            oSummary.m_qwGold += (ulong)nGold;
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_GoldChange { m_qwCurGold = oSummary.m_qwGold, m_nGoldDelta = nGold }, 0, true);
        }

        // Yuan bao given to the account, told in PtcG2CNtf_YuanBaoChange.
        private void GainYuanBao(uint dwTcpLinkID, AccountInfo oAccount, uint dwYuanBao)
        {
            YuanBao oYuanBao = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao;
            oYuanBao.m_qwSystemPresentYuanBao += dwYuanBao;
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_YuanBaoChange { m_oYuanBao = (YuanBao)oYuanBao.Clone(), m_nYuanBaoDelta = (int)dwYuanBao }, 0, true);
        }

        // Gold taken from the account, told in PtcG2CNtf_GoldChange; ECRC_NOT_ENOUGH_GOLD, and nothing taken, where it
        // holds less.
        private ECliRetCode PayGold(uint dwTcpLinkID, AccountInfo oAccount, ulong qwCost)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            if (oSummary.m_qwGold < qwCost)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            oSummary.m_qwGold -= qwCost;
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_GoldChange { m_qwCurGold = oSummary.m_qwGold, m_nGoldDelta = -(int)qwCost }, 0, true);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // The yuan bao the account holds: those given less those used.
        private ulong YuanBaoHeld(AccountInfo oAccount)
        {
            YuanBao oYuanBao = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao;
            return oYuanBao.m_qwSystemPresentYuanBao - oYuanBao.m_qwUseSystemYuanBao;
        }

        // Yuan bao taken from the account, told in PtcG2CNtf_YuanBaoChange; ECRC_NOT_ENOUGH_YUANBAO, and nothing taken,
        // where it holds less.
        private ECliRetCode PayYuanBao(uint dwTcpLinkID, AccountInfo oAccount, ulong qwCost)
        {
            YuanBao oYuanBao = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao;
            if (YuanBaoHeld(oAccount) < qwCost)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }
            oYuanBao.m_qwUseSystemYuanBao += qwCost;
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_YuanBaoChange { m_oYuanBao = (YuanBao)oYuanBao.Clone(), m_nYuanBaoDelta = -(int)qwCost }, 0, true);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // Items (id, count) added to or taken from the account's bag, told in PtcG2CNtf_ItemChange; false, and nothing
        // taken, where the bag holds fewer.
        private bool ChangeItems(uint dwTcpLinkID, AccountInfo oAccount, SortedDictionary<uint, uint> oItems, bool bAdd)
        {
            SortedDictionary<EItemType, ItemTypeDBData> oTypes = oAccount.m_oAccountMainData.m_oItemBag.m_oItemTypes;
            PtcG2CNtf_ItemChange oChange = new PtcG2CNtf_ItemChange();
            List<ItemDBData> oHeld = new List<ItemDBData>();
            foreach (KeyValuePair<uint, uint> kv in oItems)
            {
                EItemType eType = m_oTableMgr.BaseItemTable.GetItemConf(kv.Key).m_eItemType;
                if (!oTypes.ContainsKey(eType))
                {
                    oTypes[eType] = new ItemTypeDBData();
                }
                ItemDBData oItem;
                if (!oTypes[eType].m_oItems.TryGetValue(kv.Key, out oItem))
                {
                    oTypes[eType].m_oItems[kv.Key] = oItem = new ItemDBData { m_dwItemID = kv.Key };
                }
                if (!bAdd && oItem.m_dwItemNum < kv.Value)
                {
                    return false;
                }
                oHeld.Add(oItem);
                (bAdd ? oChange.m_oItemAdd : oChange.m_oItemDel).Add(new ItemChangeInfo { m_dwItemID = kv.Key, m_wItemDelta = (ushort)kv.Value });
            }
            foreach (ItemDBData oItem in oHeld)
            {
                oItem.m_dwItemNum = bAdd ? oItem.m_dwItemNum + oItems[oItem.m_dwItemID] : oItem.m_dwItemNum - oItems[oItem.m_dwItemID];
            }
            m_pNetServerProcessor.Send(dwTcpLinkID, oChange, 0, true);
            return true;
        }
    }
}
