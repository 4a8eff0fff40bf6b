// Part of the game-server stand-in: the campaign's star boxes, sweep reset and team, answered from the account's held
// missions:
//   a won mission          a box of its chapter (CampaignChapter.txt's StarBaoBoxGrade rows) the chapter's stars (its
//                          missions' best grades) reach, sent once, able to open, with its StarBaoBoxDropID drop
//                          (PtcG2CNtf_AddStarBaoBoxInfo)
//   RpcC2GReq_OpenStarBaoBox      a held box able to open is opened and its drop given (ECRC_CAMPAIGN_NO_BAO_BOX for one
//                          not held, ECRC_CAMPAIGN_HAS_OPENED_BAO_BOX for one opened)
//   PtcC2GReq_ResetSaoDang a mission's battles of the day set to none, as many times a day as vip.txt's
//                          ResetSaoDangCount for the account's VIP level (else ECRC_RESET_SAO_DANG_COUNT_ERROR), told
//                          in PtcG2CNtf_ChangeCampaignMissionStatus
//   a scene entered with heroes   they are the account's team of its map type (PtcG2CNtf_UpdateHeroTeam), which the
//                          finish screen lists
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private void SendHeroTeam(ulong qwAccountID, ushort wMapID, List<uint> oVecHeroID)
        {
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(wMapID);
            if (oMapCfg == null || oVecHeroID.Count == 0)
            {
                return;
            }
            HeroTeamInfo oTeam = new HeroTeamInfo { m_oHeros = new List<uint>(oVecHeroID.Where(m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oHeroList.ContainsKey)) };
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateHeroTeam { m_eMapType = oMapCfg.m_eMapType, m_oChangedHeroTeamInfo = oTeam }, 0, true);
        }

        // The account's held star boxes of a chapter and difficulty.
        private static List<StarBaoBoxInfo> StarBoxes(AccountInfo oAccount, ushort wChapterID, ushort wDifficulty)
        {
            SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> oAll = oAccount.m_oAccountMainData.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo;
            if (!oAll.ContainsKey(wChapterID))
            {
                oAll[wChapterID] = new SortedDictionary<ushort, List<StarBaoBoxInfo>>();
            }
            if (!oAll[wChapterID].ContainsKey(wDifficulty))
            {
                oAll[wChapterID][wDifficulty] = new List<StarBaoBoxInfo>();
            }
            return oAll[wChapterID][wDifficulty];
        }

        // After an RPC: a won mission's chapter boxes its stars reach; a box opened.
        private void ChangeCampaign(uint dwTcpLinkID, AccountInfo oAccount, CData roArg, CData roRes)
        {
            switch (roArg)
            {
                case FinishSceneArg oArg when oArg.m_oFinishSceneInfo.m_bIsWin && oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_CAMPAIGN:
                    MapCfg oWon = m_oTableMgr.MapCfgTable.GetMapCfg(m_oMapAccountScene[oAccount.m_qwAccountID].m_wMapID);
                    CampaignChapter oChapter = m_oTableMgr.ChapterCfgTable.GetAllCampaignChapter().Values.FirstOrDefault(c => c.m_wChapterID == oWon.m_wChapterID && c.m_wDifficulty == oWon.m_wDifficulty);
                    if (oChapter == null)
                    {
                        break;
                    }
                    uint dwStars = 0;
                    foreach (KeyValuePair<ushort, CampaignMissionStatus> kv in oAccount.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus)
                    {
                        MapCfg oMission = m_oTableMgr.MapCfgTable.GetMapCfg(kv.Key);
                        dwStars += oMission != null && oMission.m_wChapterID == oWon.m_wChapterID && oMission.m_wDifficulty == oWon.m_wDifficulty ? kv.Value.m_dwGrade : 0;
                    }
                    List<StarBaoBoxInfo> oBoxes = StarBoxes(oAccount, oWon.m_wChapterID, oWon.m_wDifficulty);
                    foreach (KeyValuePair<uint, ushort> kv in oChapter.m_oStarBaoBoxDropInfo.Skip(oBoxes.Count).Where(b => b.Key <= dwStars))
                    {
                        StarBaoBoxInfo oBox = new StarBaoBoxInfo { m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_OPEN, m_oBattleDropInfo = DropInfo(kv.Value) };
                        oBoxes.Add(oBox);
                        m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_AddStarBaoBoxInfo { m_wChapterID = oWon.m_wChapterID, m_wDifficult = oWon.m_wDifficulty, m_oStarBaoBoxInfo = (StarBaoBoxInfo)oBox.Clone() }, 0, true);
                    }
                    break;
                case OpenStarBaoBoxArg oArg:
                    OpenStarBaoBoxRes oRes = (OpenStarBaoBoxRes)roRes;
                    List<StarBaoBoxInfo> oHeld = StarBoxes(oAccount, oArg.m_wChapterID, oArg.m_wDifficult);
                    oRes.m_eResult = oArg.m_dwIndex >= oHeld.Count ? ECliRetCode.ECRC_CAMPAIGN_NO_BAO_BOX
                        : oHeld[(int)oArg.m_dwIndex].m_eStarBaoBoxState != EStarBaoBoxState.ESBBS_CAN_OPEN ? ECliRetCode.ECRC_CAMPAIGN_HAS_OPENED_BAO_BOX : ECliRetCode.ECRC_SUCCESS;
                    if (oRes.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        break;
                    }
                    StarBaoBoxInfo oOpened = oHeld[(int)oArg.m_dwIndex];
                    oOpened.m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_OPENED;
                    GiveDrop(dwTcpLinkID, oAccount, oOpened.m_oBattleDropInfo, 1);
                    oRes.m_oBattleDropInfo = (BattleDropInfo)oOpened.m_oBattleDropInfo.Clone();
                    break;
            }
        }

        // The answers to the campaign's requests: a sweep reset, while the VIP level's resets of the day last.
        private void AnswerCampaign(uint dwTcpLinkID, AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            switch (oAnswer)
            {
                case PtcG2CAck_ResetSaoDang oAck:
                    CampaignMissionStatus oStatus;
                    VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg(oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel);
                    if (!oAccount.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.TryGetValue(oAck.m_wMapID, out oStatus)
                        || oVip == null || oStatus.m_dwResetSaoDangCount >= oVip.m_dwResetSaoDangCount)
                    {
                        oAck.m_eResult = ECliRetCode.ECRC_RESET_SAO_DANG_COUNT_ERROR;
                        break;
                    }
                    oStatus.m_dwCountToday = 0;
                    oStatus.m_dwResetSaoDangCount++;
                    m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_ChangeCampaignMissionStatus { m_wMapID = oAck.m_wMapID, m_oCampaignMissionStatus = (CampaignMissionStatus)oStatus.Clone() }, 0, true);
                    break;
            }
        }
    }
}
