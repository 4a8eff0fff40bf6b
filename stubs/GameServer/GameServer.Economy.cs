// Part of the game-server stand-in (CGameServer): the account's daily economy, answered from what it holds and the
// shipped tables (days counted from global.txt's EveryDayFlushTime, as the client counts them):
//   RpcC2GReq_DianJin      gold for yuan bao: refused past vip.txt's DianJinCount for the VIP level today
//                          (ECRC_DIANJIN_NOT_ENOUGH), else each one paid at systembuycost.txt's DianJinSpendYuanBao of
//                          its place in the day, for dianjincfg.txt's DianJinRate of the account's level in gold and
//                          global.txt's DianJinExp; the day's count and record told in PtcG2CNtf_AccountDianJinInfo
//   the box rush           the season crazyopenboxtime.txt's window holds now and the day's and all accounts'
//                          boxes opened (RpcC2GReq_GetCrazyOpenBoxInfo, RpcC2BReq_GetCrazyOpenBoxInfo); a box opened
//                          (RpcC2GReq_CrazyOpenBoxOpenBox) is crazyopenbox.txt's row of the count, paid in its
//                          CurrencyID (an EShopCurrencyType: gold or yuan bao) and giving its battle/Drop.txt drop;
//                          out of season ECRC_SYSTEM_NOT_OPEN, a count with no row ECRC_TABLE_ERROR; a global reward
//                          (PtcC2BReq_GetCrazyOpenBoxGlobalReward) is crazyopenboxglobalreward.txt's drop of a count the
//                          boxes of all accounts reach (else ECRC_CRAZY_OPEN_BOX_GLOBAL_COUNT_NOT_ENOUGH), once a season
//                          (ECRC_CRAZY_OPEN_BOX_HAS_GOT_REWARD)
//   PtcC2GReq_Sign         a second sign the same day refused (ECRC_TODAY_SIGNED); else the count goes up and
//                          sign.txt's row of this month and the count's day is given; PtcG2CNtf_UpdateSignInfo
//   the seven days         a day's login claim (PtcC2GReq_ActivityReceive) gives activity.txt's gold, yuan bao and
//                          items, refused for a day not reached or without a row (ECRC_FAIL), claimed before
//                          (ECRC_ALREADY_RECEIVE), or a charge claim the day's charge doesn't reach (none is ever
//                          credited: ECRC_NOT_ENOUGH_CHARGE); the day's package (PtcC2GReq_ActivityPackage) is paid at
//                          its PackagePrice in yuan bao for package.txt's gold, yuan bao and items, refused without a
//                          row (ECRC_TABLE_ERROR) or bought before (ECRC_ALREADY_BUY_THE_PACKAGE);
//                          PtcG2CNtf_UpdateActivityInfo after each
//   PtcC2GReq_DrawBoxPrize a daily task activity box of dailytaskactivity.txt the account's activity (the day's daily
//                          tasks' Activity, task.txt) reaches gives its gold, yuan bao and items once
//                          (PtcG2CNtf_UpdateBoxActivity); else ECRC_ACTIVITY_NOT_ENOUGH
//   PtcC2GReq_Lottery      the lottery.txt row of the account's level: a yuan bao draw paid at OnceYuanbaoCount
//                          (TenTimesYunabaoCount for ten; one free each FreeYuanbaoRefresh), a gold draw with
//                          GoldOnceItemID tickets from the bag (one a draw; else ECRC_LOTTERY_TICKET_NOT_EXIST), each
//                          draw its normal lib's drop (battle/Drop.txt); PtcG2CNtf_UpdateLotteryInfo with the counts
//   stamina                a time's claim (PtcC2GReq_TiliReceive) gives tili.txt's RestoreTiLi of the account's
//                          level once a day (ECRC_ALREADY_RECEIVE after; PtcG2CNtf_UpdateTimeReceive); a buy
//                          (RpcC2GReq_BuyTiLi) is paid at systembuycost.txt's TiliCost of the day's next buy in yuan bao,
//                          refused past vip.txt's BuyTiLiLimit (ECRC_BUYTILICOUNT_EXCEED); both told in
//                          PtcG2CNtf_TiLiChange; a past day's buy (PtcC2GReq_ReBuyTiLi) is refused for a day the account
//                          holds no history of (ECRC_FAIL)
//   other requests         the stamina history (PtcC2GReq_GetHistoryBuyInfo: PtcG2CNtf_HistoryBuyInfo), the
//                          national welfare (PtcC2MReq_GetNationalWelfare: PtcG2CNtf_GetNationalWelfare, refused
//                          without a NationalWelfareTable.txt row, past its people count of fund buyers (none here)
//                          or taken before), the first charge's reward (PtcC2GReq_ChargeReward: the account's charge
//                          reward, nothing while it never charged), the account's group
//                          (PtcC2MReq_GetMyCollection: PtcM2CNtf_MyCollection, the guard group it leads), a guild war hero revived outside
//                          (PtcC2GReq_ReviveGuildWarHeroOutside: PtcG2CNtf_ReviveGuildWarHeroOutside, up to
//                          GuildWarMaxReviveCount), a guild challenge's yuan bao (PtcC2GReq_AddChallengeYuanBao: paid,
//                          PtcM2CNtf_AddChallengeYuanBao), a watched match's flowers and boxes
//                          (PtcC2GReq_WatchingBattleInfo: none); a hidden VIP (PtcC2GReq_HideVip) and a god-bless item
//                          seen (PtcC2GReq_TouchGodblessItem) are held, unanswered as the client sets them itself (a
//                          revive in the guild war's or boss's map, PtcC2GReq_ReviveHero, is GameServer.Revive.cs's)
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The box rush's boxes opened by all accounts.
        private uint m_dwGlobalOpenBoxCount;
        // Per account: the day its daily counts are of (its start, see EconomyDay) and the boxes it opened that day.
        private Dictionary<ulong, uint> m_oMapEconomyDay = new Dictionary<ulong, uint>();
        private Dictionary<ulong, uint> m_oMapDailyOpenBox = new Dictionary<ulong, uint>();

        // The request protocols answered here, registered before the answers of the same name.
        private void RegisterEconomy(CServerProtocolCfgMgr oCfgMgr)
        {
            foreach (uint dwID in new uint[] { PtcC2GReq_Sign.PROTOCOL_TYPE, PtcC2GReq_ActivityReceive.PROTOCOL_TYPE, PtcC2GReq_ActivityPackage.PROTOCOL_TYPE,
                PtcC2GReq_Lottery.PROTOCOL_TYPE, PtcC2GReq_TiliReceive.PROTOCOL_TYPE, PtcC2GReq_ReBuyTiLi.PROTOCOL_TYPE, PtcC2GReq_DrawBoxPrize.PROTOCOL_TYPE,
                PtcC2BReq_GetCrazyOpenBoxGlobalReward.PROTOCOL_TYPE, PtcC2GReq_GetHistoryBuyInfo.PROTOCOL_TYPE, PtcC2MReq_GetNationalWelfare.PROTOCOL_TYPE,
                PtcC2GReq_ChargeReward.PROTOCOL_TYPE, PtcC2MReq_GetMyCollection.PROTOCOL_TYPE, PtcC2GReq_HideVip.PROTOCOL_TYPE, PtcC2GReq_TouchGodblessItem.PROTOCOL_TYPE,
                PtcC2GReq_ReviveGuildWarHeroOutside.PROTOCOL_TYPE, PtcC2GReq_AddChallengeYuanBao.PROTOCOL_TYPE, PtcC2GReq_WatchingBattleInfo.PROTOCOL_TYPE })
            {
                oCfgMgr.AddProtocolHandlerDelegate(dwID, OnEconomy);
            }
        }

        // The day now falls in, as its start (the day's flush hour, as the client's processors count it).
        private uint EconomyDay(uint dwTime)
        {
            CSecTime oDay = new CSecTime();
            oDay.SetTime(dwTime - m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wEveryDayFlushTime * 60u * 60u);
            return oDay.GetTimeModDay();
        }

        // A new day for the account: no sign, stamina buy, stamina claim or box today.
        private void PassDay(AccountInfo oAccount)
        {
            uint dwDay;
            uint dwToday = EconomyDay(CSecTime.GetCurTime().GetTimeSec());
            if (m_oMapEconomyDay.TryGetValue(oAccount.m_qwAccountID, out dwDay) && dwDay == dwToday)
            {
                return;
            }
            m_oMapEconomyDay[oAccount.m_qwAccountID] = dwToday;
            oAccount.m_oAccountMainData.m_oPlayerBasicInfo.m_btSignToday = 0;
            oAccount.m_oAccountMainData.m_oPlayerBasicInfo.m_wTodayBuyTiLiCount = 0;
            m_oMapDailyOpenBox[oAccount.m_qwAccountID] = 0;
            oAccount.m_oAccountMainData.m_btTimeReceive = 0;
            oAccount.m_oAccountMainData.m_oTaskBagDBData.m_wCurActivity = 0;
            oAccount.m_oAccountMainData.m_oTaskBagDBData.m_btBoxReceive = 0;
        }

        private void OnEconomy(uint dwProtocolID, object oProtocol, object oExtra)
        {
            AccountInfo oAccount;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                return;
            }
            uint dwLink = m_dwCurTcpLinkID;
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            PlayerBasicInfo oBasic = oAccount.m_oAccountMainData.m_oPlayerBasicInfo;
            ActivityInfo oActivity = oAccount.m_oAccountMainData.m_oActivityInfo;
            CProtocol oAnswer = null;
            PassDay(oAccount);
            switch (oProtocol)
            {
                case PtcC2GReq_Sign:
                    PtcG2CAck_Sign oSign = new PtcG2CAck_Sign();
                    if (oBasic.m_btSignToday != 0)
                    {
                        oSign.m_eErrCode = ECliRetCode.ECRC_TODAY_SIGNED;
                        oAnswer = oSign;
                        break;
                    }
                    oBasic.m_btSignToday = 1;
                    oBasic.m_wSignCount++;
                    SignConf oMonth = m_oTableMgr.SignTable.GetSignConf((ushort)DateTime.Now.Month);
                    MonthSignData oSignDay = oMonth == null ? null : oMonth.m_oSignData.Find(d => d.m_wDay == oBasic.m_wSignCount);
                    if (oSignDay != null)
                    {
                        Give(dwLink, oAccount, oSignDay.m_nGold, oSignDay.m_dwYuanBao, new List<ItemChangeInfo> { new ItemChangeInfo { m_dwItemID = oSignDay.m_dwItemID, m_wItemDelta = oSignDay.m_wItemCount } });
                    }
                    m_pNetServerProcessor.Send(dwLink, oSign, 0, true);
                    oAnswer = new PtcG2CNtf_UpdateSignInfo { m_wSignCount = oBasic.m_wSignCount, m_btTodaySign = oBasic.m_btSignToday };
                    break;
                case PtcC2GReq_ActivityReceive oReceive:
                    ActivityConf oDay = m_oTableMgr.ActivityTable.GetActivityConf(oReceive.m_wDay);
                    uint dwCharge;
                    oActivity.m_oDailyChargeYuanbao.TryGetValue(oReceive.m_wDay, out dwCharge);
                    uint dwMask = 1u << oReceive.m_wDay;
                    PtcG2CAck_ActivityReceive oReceived = new PtcG2CAck_ActivityReceive { m_wDay = oReceive.m_wDay, m_bIsCharge = oReceive.m_bIsCharge };
                    oReceived.m_eResult = oDay == null || oReceive.m_wDay < 1 || oReceive.m_wDay > oSummary.m_dwAbsoluteDayFromCreate ? ECliRetCode.ECRC_FAIL
                        : ((oReceive.m_bIsCharge ? oActivity.m_dwChargeReceive : oActivity.m_dwLoginReceive) & dwMask) != 0 ? ECliRetCode.ECRC_ALREADY_RECEIVE
                        : oReceive.m_bIsCharge && (oDay.m_dwDailyChargeCount == 0 || dwCharge < oDay.m_dwDailyChargeCount) ? ECliRetCode.ECRC_NOT_ENOUGH_CHARGE : ECliRetCode.ECRC_SUCCESS;
                    m_pNetServerProcessor.Send(dwLink, oReceived, 0, true);
                    if (oReceived.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        return;
                    }
                    if (oReceive.m_bIsCharge)
                    {
                        oActivity.m_dwChargeReceive |= dwMask;
                        Give(dwLink, oAccount, oDay.m_nChargeReceiveGold, oDay.m_dwChargeReceiveYuanBao, oDay.m_oChargeReceiveItems);
                    }
                    else
                    {
                        oActivity.m_dwLoginReceive |= dwMask;
                        Give(dwLink, oAccount, oDay.m_nLoginReceiveGold, oDay.m_dwLoginReceiveYuanBao, oDay.m_oLoginReceiveItems);
                    }
                    oAnswer = new PtcG2CNtf_UpdateActivityInfo { m_oActivityInfo = (ActivityInfo)oActivity.Clone() };
                    break;
                case PtcC2GReq_ActivityPackage oBuy:
                    ActivityConf oPackageDay = m_oTableMgr.ActivityTable.GetActivityConf(oBuy.m_wDay);
                    PackageConf oPackage = oPackageDay == null ? null : m_oTableMgr.PackageTable.GetPackageConf(oPackageDay.m_wPackageID);
                    PtcG2CAck_ActivityPackage oBought = new PtcG2CAck_ActivityPackage { m_wDay = oBuy.m_wDay };
                    oBought.m_eErrCode = oPackage == null || oBuy.m_wDay < 1 || oBuy.m_wDay > oSummary.m_dwAbsoluteDayFromCreate ? ECliRetCode.ECRC_TABLE_ERROR
                        : (oActivity.m_dwPackageReceive & (1u << oBuy.m_wDay)) != 0 ? ECliRetCode.ECRC_ALREADY_BUY_THE_PACKAGE
                        : PayYuanBao(dwLink, oAccount, oPackageDay.m_dwPackagePrice);
                    m_pNetServerProcessor.Send(dwLink, oBought, 0, true);
                    if (oBought.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
                    {
                        return;
                    }
                    oActivity.m_dwPackageReceive |= 1u << oBuy.m_wDay;
                    Give(dwLink, oAccount, oPackage.m_nGold, oPackage.m_dwYuanBao, oPackage.m_oItems);
                    oAnswer = new PtcG2CNtf_UpdateActivityInfo { m_oActivityInfo = (ActivityInfo)oActivity.Clone() };
                    break;
                case PtcC2GReq_Lottery oDraw:
                    oAnswer = Lottery(dwLink, oAccount, oDraw.m_eLotteryType);
                    break;
                case PtcC2GReq_TiliReceive oClaim:
                    TiLiTableCfg oTiLiCfg = m_oTableMgr.TiLiTable.GetTiLiTableCfg(oSummary.m_wLevel);
                    PtcG2CAck_TiliReceive oClaimed = new PtcG2CAck_TiliReceive();
                    // The times claimed today: bit m_wTimeID of the account's m_btTimeReceive, told in PtcG2CNtf_UpdateTimeReceive.
                    byte btTime = (byte)(1 << oClaim.m_wTimeID);
                    oClaimed.m_eErrCode = oTiLiCfg == null || oClaim.m_wTimeID > 7 ? ECliRetCode.ECRC_TABLE_ERROR
                        : (oAccount.m_oAccountMainData.m_btTimeReceive & btTime) != 0 ? ECliRetCode.ECRC_ALREADY_RECEIVE : ECliRetCode.ECRC_SUCCESS;
                    m_pNetServerProcessor.Send(dwLink, oClaimed, 0, true);
                    if (oClaimed.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
                    {
                        return;
                    }
                    oAccount.m_oAccountMainData.m_btTimeReceive |= btTime;
                    GainTiLi(dwLink, oAccount, oTiLiCfg.m_wRestoreTiLi);
                    oAnswer = new PtcG2CNtf_UpdateTimeReceive { m_btTimeReceive = oAccount.m_oAccountMainData.m_btTimeReceive };
                    break;
                case PtcC2GReq_ReBuyTiLi oReBuy:
                    // A past day's stamina, bought back only for a day the account's history holds.
                    oAnswer = new PtcG2CAck_ReBuyTiLi { m_eResult = oAccount.m_oAccountMainData.m_oTiLiHistoryBuyInfo.ContainsKey(oReBuy.m_dwTime) ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_FAIL };
                    break;
                case PtcC2GReq_DrawBoxPrize oBoxPrize:
                    // A daily task activity box (dailytaskactivity.txt) the account's activity reaches, once.
                    TaskBagDBData oTaskBag = oAccount.m_oAccountMainData.m_oTaskBagDBData;
                    DailyTaskActivityConf oBoxCfg = m_oTableMgr.DailyTaskActivityTable.GetDailyTaskActivityConf(oBoxPrize.m_wBoxID);
                    PtcG2CAck_DrawBoxPrize oDrawn = new PtcG2CAck_DrawBoxPrize { m_wBoxID = oBoxPrize.m_wBoxID };
                    oDrawn.m_eErrCode = oBoxCfg == null ? ECliRetCode.ECRC_TABLE_ERROR : (oTaskBag.m_btBoxReceive & (1 << oBoxPrize.m_wBoxID)) != 0 ? ECliRetCode.ECRC_ALREADY_RECEIVE
                        : oTaskBag.m_wCurActivity < oBoxCfg.m_wNeedActivity ? ECliRetCode.ECRC_ACTIVITY_NOT_ENOUGH : ECliRetCode.ECRC_SUCCESS;
                    if (oDrawn.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oTaskBag.m_btBoxReceive |= (byte)(1 << oBoxPrize.m_wBoxID);
                        Give(dwLink, oAccount, oBoxCfg.m_nGold, oBoxCfg.m_dwYuanBao, oBoxCfg.m_oLevelItems.Where(i => i.m_wPlayerLevel <= oSummary.m_wLevel).Select(i => i.m_oItems).ToList());
                        m_pNetServerProcessor.Send(dwLink, new PtcG2CNtf_UpdateBoxActivity { m_wCurActivity = oTaskBag.m_wCurActivity, m_btBoxReceive = oTaskBag.m_btBoxReceive }, 0, true);
                    }
                    oAnswer = oDrawn;
                    break;
                case PtcC2BReq_GetCrazyOpenBoxGlobalReward oGlobal:
                    // A box rush's global reward, once the boxes all accounts opened reach its count; once a season.
                    CrazyOpenBoxTimeCfg oBoxSeason = BoxRushSeason(CSecTime.GetCurTime().GetTimeSec());
                    CrazyOpenBoxGlobalRewardCfg oGlobalCfg = m_oTableMgr.CrazyOpenBoxGlobalRewardTable.GetCrazyOpenBoxGlobalRewardCfg(oGlobal.m_dwGlobalCount);
                    PtcG2CAck_GetCrazyOpenBoxGlobalReward oGot = new PtcG2CAck_GetCrazyOpenBoxGlobalReward { m_dwSeasonID = oBoxSeason == null ? 0 : oBoxSeason.m_dwID };
                    oGot.m_oHasGotOpenBoxGlobalRewardSet = BoxRushData(oAccount, oGot.m_dwSeasonID).m_oHasGotOpenBoxGlobalRewardSet;
                    oGot.m_eResult = oBoxSeason == null ? ECliRetCode.ECRC_SYSTEM_NOT_OPEN : m_dwGlobalOpenBoxCount < oGlobal.m_dwGlobalCount ? ECliRetCode.ECRC_CRAZY_OPEN_BOX_GLOBAL_COUNT_NOT_ENOUGH
                        : oGlobalCfg == null ? ECliRetCode.ECRC_TABLE_ERROR : !oGot.m_oHasGotOpenBoxGlobalRewardSet.Add(oGlobal.m_dwGlobalCount) ? ECliRetCode.ECRC_CRAZY_OPEN_BOX_HAS_GOT_REWARD : ECliRetCode.ECRC_SUCCESS;
                    if (oGot.m_eResult == ECliRetCode.ECRC_SUCCESS)
                    {
                        oGot.m_oDropInfo = GainDrop(dwLink, oAccount, (ushort)oGlobalCfg.m_nDropID);
                    }
                    oAnswer = oGot;
                    break;
                case PtcC2GReq_GetHistoryBuyInfo:
                    oAnswer = new PtcG2CNtf_HistoryBuyInfo { m_oTiLiHistoryBuyInfo = new SortedDictionary<uint, TiLiDayBuyInfo>(oAccount.m_oAccountMainData.m_oTiLiHistoryBuyInfo),
                        m_dwTiLiFirstTime = oAccount.m_oAccountMainData.m_dwTiLiFirstTime };
                    break;
                case PtcC2MReq_GetNationalWelfare oWelfare:
                    // The fund's buyers: no held account ever buys it.
                    NationalWelfareCfg oWelfareCfg = m_oTableMgr.NationalWelfareTable.GetAllNationalWelfareCfg().Values.FirstOrDefault(c => c.m_dwPeopleCount == oWelfare.m_dwPeopleCount);
                    FundInfo oFund = oAccount.m_oAccountMainData.m_oFundInfo;
                    oAnswer = new PtcG2CNtf_GetNationalWelfare { m_dwPeopleCount = oWelfare.m_dwPeopleCount, m_eResult = oWelfareCfg == null ? ECliRetCode.ECRC_FUND_NO_WELFARE_CONFIG
                        : oFund.m_oNationalWelfare.Contains(oWelfare.m_dwPeopleCount) ? ECliRetCode.ECRC_FUND_ALREADY_GET_WELFARE
                        : m_oMapAccountInfo.Values.Count(a => a.m_oAccountMainData.m_oFundInfo.m_bAlreadyBuy) < oWelfareCfg.m_dwPeopleCount ? ECliRetCode.ECRC_FUND_NOT_ENOUGH_PEOPLE : ECliRetCode.ECRC_SUCCESS };
                    break;
                case PtcC2GReq_ChargeReward:
                    // The first charge's reward: what the account's charge gave (nothing, as no charge is credited).
                    ChargeInfo oCharge = oAccount.m_oAccountSummary.m_oChargeInfo;
                    oAnswer = new PtcG2CNtf_ChargeRewardChange { m_qwFirstChargeTotalReward = oCharge.m_qwFirstChargeTotalReward, m_qwFirstChargeHasReward = oCharge.m_qwFirstChargeHasReward,
                        m_oSetFirstChargeRecord = oCharge.m_oSetFirstChargeRecord };
                    break;
                case PtcC2MReq_GetMyCollection:
                    // The guard group the account leads (GameServer.Queue.cs), else none.
                    string strGroup;
                    oAnswer = m_oMapAccountGroup.TryGetValue((oAccount.m_qwAccountID, ECollectionType.COLLECTION_DEFEND_KAIFENG), out strGroup) ? MyGroup(oAccount, strGroup) : new PtcM2CNtf_MyCollection();
                    break;
                case PtcC2GReq_ReviveGuildWarHeroOutside oRevive:
                    // A held hero revived outside the guild war's map, up to global.txt's GuildWarMaxReviveCount.
                    SortedDictionary<uint, ushort> oRevives = oAccount.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount;
                    ushort wRevived;
                    oRevives.TryGetValue(oRevive.m_dwRoleID, out wRevived);
                    if (!oAccount.m_oAccountSummary.m_oHeroList.ContainsKey(oRevive.m_dwRoleID) || wRevived >= m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwGuildWarMaxReviveCount)
                    {
                        return;
                    }
                    oRevives[oRevive.m_dwRoleID] = (ushort)(wRevived + 1);
                    oAnswer = new PtcG2CNtf_ReviveGuildWarHeroOutside { m_dwRoleID = oRevive.m_dwRoleID };
                    break;
                case PtcC2GReq_AddChallengeYuanBao oChallenge:
                    oAnswer = new PtcM2CNtf_AddChallengeYuanBao { m_eResult = PayYuanBao(dwLink, oAccount, oChallenge.m_dwYuanBao) };
                    break;
                case PtcC2GReq_WatchingBattleInfo:
                    // The watched match's flowers and boxes: none is given or bought here.
                    oAnswer = new PtcG2CNtf_UpdateWatchingBattleInfo();
                    break;
                case PtcC2GReq_HideVip oHide:
                    oSummary.m_bHideVip = oHide.m_bHideVip;
                    return;
                case PtcC2GReq_TouchGodblessItem oTouch:
                    foreach (KeyValuePair<uint, GodblessItem> kv in oAccount.m_oAccountSummary.m_oGodblessStore.Where(kv => oTouch.m_dwGUID == 0 || kv.Key == oTouch.m_dwGUID))
                    {
                        kv.Value.m_bNew = false;
                    }
                    return;
            }
            m_pNetServerProcessor.Send(dwLink, oAnswer, 0, true);
            Log("{0} answered with {1} on link {2}", ((CProtocol)oProtocol).GetName(), oAnswer.GetName(), dwLink);
        }

        // A draw of the lottery row of the account's level, paid in yuan bao or with tickets, each giving its lib's drop.
        private CProtocol Lottery(uint dwLink, AccountInfo oAccount, ELotteryType eType)
        {
            ushort wLevel = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
            LotteryConf oConf = m_oTableMgr.LotteryTable.GetAllLotteryConf().Values.FirstOrDefault(c => c.m_dwMinLevel <= wLevel && wLevel <= c.m_dwMaxLevel);
            PtcG2CAck_Lottery oAck = new PtcG2CAck_Lottery { m_eLotteryType = eType };
            bool bGold = eType == ELotteryType.ELT_USE_GOLD_ONCE || eType == ELotteryType.ELT_USE_GOLD_TEN;
            uint dwCount = eType == ELotteryType.ELT_USE_GOLD_TEN || eType == ELotteryType.ELT_USE_YUANBAO_TEN ? 10u : 1u;
            LotteryInfo oLottery = oAccount.m_oAccountMainData.m_oLottery;
            if (oConf == null || (!bGold && eType != ELotteryType.ELT_USE_YUANBAO_ONCE && eType != ELotteryType.ELT_USE_YUANBAO_TEN))
            {
                oAck.m_eErrCode = ECliRetCode.ECRC_LOTTERY_CONF_ERROR;
                return oAck;
            }
            // A single yuan bao draw is free once FreeYuanbaoRefresh has passed since the last free one (CanYuanbaoLotteryNotice).
            uint dwNow = CSecTime.GetCurTime().GetTimeSec();
            bool bFree = eType == ELotteryType.ELT_USE_YUANBAO_ONCE && dwNow >= oLottery.m_dwLastYuanbaoFreeTime + oConf.m_dwFreeYuanbaoRefresh;
            oAck.m_eErrCode = bGold ? (ChangeItems(dwLink, oAccount, new SortedDictionary<uint, uint> { { oConf.m_dwGoldOnceItemID, dwCount } }, false) ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_LOTTERY_TICKET_NOT_EXIST)
                : bFree ? ECliRetCode.ECRC_SUCCESS : PayYuanBao(dwLink, oAccount, dwCount == 1 ? oConf.m_dwOnceYuanbaoCount : oConf.m_dwTenTimesYunabaoCount);
            if (oAck.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return oAck;
            }
            BattleDropInfo oDrop = DropInfo((ushort)(bGold ? oConf.m_dwGoldNormalLibID : oConf.m_dwYuanbaoNormalLibID));
            for (uint i = 0; i < dwCount; i++)
            {
                oAck.m_oLotteryDropInfo.m_nGold += oDrop.m_nGold;
                oAck.m_oLotteryDropInfo.m_oItems.AddRange(oDrop.m_oItems);
            }
            Give(dwLink, oAccount, oAck.m_oLotteryDropInfo.m_nGold, 0, oAck.m_oLotteryDropInfo.m_oItems);
            if (bGold)
            {
                oLottery.m_dwUseGoldCount += dwCount;
            }
            else
            {
                oLottery.m_dwUseYuanbaoCount += dwCount;
                oLottery.m_dwLastYuanbaoFreeTime = bFree ? dwNow : oLottery.m_dwLastYuanbaoFreeTime;
            }
            m_pNetServerProcessor.Send(dwLink, new PtcG2CNtf_UpdateLotteryInfo { m_oLottery = (LotteryInfo)oLottery.Clone() }, 0, true);
            return oAck;
        }

        // Gold, yuan bao and items given to the account, each told to it.
        private void Give(uint dwLink, AccountInfo oAccount, int nGold, uint dwYuanBao, List<ItemChangeInfo> oItems)
        {
            if (nGold != 0)
            {
                GainGold(dwLink, oAccount, nGold);
            }
            if (dwYuanBao != 0)
            {
                GainYuanBao(dwLink, oAccount, dwYuanBao);
            }
            SortedDictionary<uint, uint> oGiven = new SortedDictionary<uint, uint>();
            foreach (ItemChangeInfo oItem in oItems.Where(i => i.m_dwItemID != 0 && i.m_wItemDelta != 0))
            {
                oGiven[oItem.m_dwItemID] = (oGiven.ContainsKey(oItem.m_dwItemID) ? oGiven[oItem.m_dwItemID] : 0) + oItem.m_wItemDelta;
            }
            if (oGiven.Count > 0)
            {
                ChangeItems(dwLink, oAccount, oGiven, true);
            }
        }

        // A daily task's activity (task.txt's Activity) added to the day's, told in PtcG2CNtf_UpdateBoxActivity.
        private void GainActivity(uint dwLink, AccountInfo oAccount, ushort wActivity)
        {
            TaskBagDBData oTaskBag = oAccount.m_oAccountMainData.m_oTaskBagDBData;
            PassDay(oAccount);
            oTaskBag.m_wCurActivity += wActivity;
            m_pNetServerProcessor.Send(dwLink, new PtcG2CNtf_UpdateBoxActivity { m_wCurActivity = oTaskBag.m_wCurActivity, m_btBoxReceive = oTaskBag.m_btBoxReceive }, 0, true);
        }

        // Stamina given to the account, told in PtcG2CNtf_TiLiChange.
        private void GainTiLi(uint dwLink, AccountInfo oAccount, int nTiLi)
        {
            TiLi oTiLi = oAccount.m_oAccountMainData.m_oPlayerBasicInfo.m_oTiLi;
            oTiLi.m_wTiLi = (ushort)(oTiLi.m_wTiLi + nTiLi);
            oTiLi.m_dwLastUpdateTime = CSecTime.GetCurTime().GetTimeSec();
            m_pNetServerProcessor.Send(dwLink, new PtcG2CNtf_TiLiChange { m_oCurTiLi = (TiLi)oTiLi.Clone(), m_nTiLiDelta = nTiLi }, 0, true);
        }

        // The box rush's season: the one whose crazyopenboxtime.txt window holds the time, else null.
        private CrazyOpenBoxTimeCfg BoxRushSeason(uint dwNow)
        {
            return m_oTableMgr.CrazyOpenBoxTimeTable.GetAllCrazyOpenBoxTimeCfg().Values.FirstOrDefault(c =>
            {
                CSecTime oBegin = new CSecTime();
                CSecTime oEnd = new CSecTime();
                return oBegin.SetTime(c.m_strBeginTime) && oEnd.SetTime(c.m_strEndTime) && oBegin.GetTimeSec() < dwNow && dwNow < oEnd.GetTimeSec();
            });
        }

        // The account's box rush data of a season (the global rewards it got), held on its summary.
        private CrazyOpenBoxData BoxRushData(AccountInfo oAccount, uint dwSeasonID)
        {
            CrazyOpenBoxData oData;
            if (!oAccount.m_oAccountSummary.m_oCrazyOpenBoxInfo.TryGetValue(dwSeasonID, out oData))
            {
                oData = new CrazyOpenBoxData();
                oAccount.m_oAccountSummary.m_oCrazyOpenBoxInfo[dwSeasonID] = oData;
            }
            return oData;
        }

        // The economy's RPCs, after the echo: dian jin, the box rush and the stamina buy.
        private void EconomyRpc(uint dwLink, AccountInfo oAccount, CData roArg, CData roRes)
        {
            uint dwNow = CSecTime.GetCurTime().GetTimeSec();
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg(oSummary.m_btVipLevel);
            PassDay(oAccount);
            CrazyOpenBoxTimeCfg oSeason = BoxRushSeason(dwNow);
            switch (roRes)
            {
                case DianJinRes oRes:
                    AccountDianJinInfo oDianJin = oAccount.m_oAccountMainData.m_oAccountDianJinInfo;
                    if (oDianJin.m_dwLastDianJinTime != 0 && EconomyDay(oDianJin.m_dwLastDianJinTime) != EconomyDay(dwNow))
                    {
                        oDianJin.m_dwDianJinCount = 0;
                        oDianJin.m_oVecDianJinInfo.Clear();
                    }
                    uint dwCount = ((DianJinArg)roArg).m_dwCount;
                    if (oVip == null || oDianJin.m_dwDianJinCount + dwCount > oVip.m_dwDianJinCount)
                    {
                        oRes.m_eResult = ECliRetCode.ECRC_DIANJIN_NOT_ENOUGH;
                        break;
                    }
                    // The price of each by its place in the day (past the table, its last row), the gold of the level's rate.
                    SortedDictionary<ushort, SystemBuyCostCfg> oCosts = m_oTableMgr.SystemBuyCostTable.GetAllSystemBuyCostCfg();
                    List<uint> oPrices = Enumerable.Range(1, (int)dwCount).Select(i => (m_oTableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)(oDianJin.m_dwDianJinCount + i)) ?? oCosts.Last().Value).m_dwDianJinSpendYuanBao).ToList();
                    DianJinCfg oRate = m_oTableMgr.DianJinCfgTable.GetAllDianJinCfg().Where(kv => kv.Key <= oSummary.m_wLevel).Select(kv => kv.Value).LastOrDefault();
                    oRes.m_eResult = oRate == null ? ECliRetCode.ECRC_TABLE_ERROR : PayYuanBao(dwLink, oAccount, (ulong)oPrices.Sum(p => p));
                    if (oRes.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        break;
                    }
                    oPrices.ForEach(p => oRes.m_oVecDianJinInfo.Add(new DianJinInfo { m_dwYuanBaoSpend = p, m_dwGoldCount = oRate.m_dwDianJinRate, m_dwBaoJiCount = 1 }));
                    oDianJin.m_oVecDianJinInfo.AddRange(oRes.m_oVecDianJinInfo.Select(i => (DianJinInfo)i.Clone()));
                    oDianJin.m_dwDianJinCount += dwCount;
                    oDianJin.m_dwDianJinExp += dwCount * m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwDianJinExp;
                    oDianJin.m_dwLastDianJinTime = dwNow;
                    GainGold(dwLink, oAccount, (int)(oRate.m_dwDianJinRate * dwCount));
                    m_pNetServerProcessor.Send(dwLink, new PtcG2CNtf_AccountDianJinInfo { m_oAccountDianJinInfo = (AccountDianJinInfo)oDianJin.Clone() }, 0, true);
                    break;
                case GetCrazyOpenBoxAccountInfoRes oRes:
                    oRes.m_eResult = oSeason == null ? ECliRetCode.ECRC_SYSTEM_NOT_OPEN : ECliRetCode.ECRC_SUCCESS;
                    oRes.m_dwSeasonID = oSeason == null ? 0 : oSeason.m_dwID;
                    oRes.m_dwDailyID = m_oMapEconomyDay[oAccount.m_qwAccountID];
                    oRes.m_dwDailyOpenBoxCount = m_oMapDailyOpenBox[oAccount.m_qwAccountID];
                    oRes.m_oHasGotOpenBoxGlobalRewardSet = BoxRushData(oAccount, oRes.m_dwSeasonID).m_oHasGotOpenBoxGlobalRewardSet;
                    break;
                case GetCrazyOpenBoxGlobalInfoRes oRes:
                    oRes.m_dwGlobalOpenBoxCount = m_dwGlobalOpenBoxCount;
                    break;
                case CrazyOpenBoxOpenBoxRes oRes:
                    uint dwBoxes = ((CrazyOpenBoxOpenBoxArg)roArg).m_dwOpenBoxCount;
                    CrazyOpenBoxCfg oBox = m_oTableMgr.CrazyOpenBoxTable.GetCrazyOpenBoxCfg(dwBoxes);
                    oRes.m_eResult = oSeason == null ? ECliRetCode.ECRC_SYSTEM_NOT_OPEN : oBox == null ? ECliRetCode.ECRC_TABLE_ERROR
                        : (EShopCurrencyType)oBox.m_dwCurrencyID == EShopCurrencyType.CURRENCYTYPE_GOLD ? PayGold(dwLink, oAccount, oBox.m_dwCurrencyCount)
                        : (EShopCurrencyType)oBox.m_dwCurrencyID == EShopCurrencyType.CURRENCYTYPE_YUANBAO ? PayYuanBao(dwLink, oAccount, oBox.m_dwCurrencyCount) : ECliRetCode.ECRC_TABLE_ERROR;
                    if (oRes.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        break;
                    }
                    oRes.m_oDropInfo = GainDrop(dwLink, oAccount, (ushort)oBox.m_dwDropID);
                    m_dwGlobalOpenBoxCount += dwBoxes;
                    m_oMapDailyOpenBox[oAccount.m_qwAccountID] += dwBoxes;
                    break;
                case BuyTiLiReqRes oRes:
                    PlayerBasicInfo oBasic = oAccount.m_oAccountMainData.m_oPlayerBasicInfo;
                    SystemBuyCostCfg oCost = m_oTableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)(oBasic.m_wTodayBuyTiLiCount + 1)) ?? m_oTableMgr.SystemBuyCostTable.GetAllSystemBuyCostCfg().Values.LastOrDefault();
                    TiLiTableCfg oTiLiCfg = m_oTableMgr.TiLiTable.GetTiLiTableCfg(oSummary.m_wLevel);
                    oRes.m_eErrCode = oVip == null || oBasic.m_wTodayBuyTiLiCount >= oVip.m_wBuyTiLiLimit ? ECliRetCode.ECRC_BUYTILICOUNT_EXCEED
                        : oCost == null || oTiLiCfg == null ? ECliRetCode.ECRC_TABLE_ERROR : PayYuanBao(dwLink, oAccount, oCost.m_dwTiliCost);
                    if (oRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oBasic.m_wTodayBuyTiLiCount++;
                        GainTiLi(dwLink, oAccount, oTiLiCfg.m_wRestoreTiLi);
                    }
                    oRes.m_wCurBuyCount = oBasic.m_wTodayBuyTiLiCount;
                    break;
            }
        }
    }
}
