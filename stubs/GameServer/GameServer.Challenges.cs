// Part of the game-server stand-in: the zheng ba, wu shuang and en chou past one challenge, answered from what the
// account holds and the shipped tables.
//   PtcC2MReq_GetZhengBaInfo      the boss: the zheng ba map's name, global.txt's ZhengBaDefaultHeroID heroes at the Role
//                          table's HP, its HP zhengba.txt's BossBaseHP times zhengbaboss.txt's LifeCoef of boss 1, less
//                          the held accounts' damage of the day, and
//                          the asker's places by the day's best and whole damage
//   PtcC2GReq_BuyZhengBaTimes     a challenge bought, up to vip.txt's BuyZhengbaTimesLimit of the account's VIP level
//                          (else ECRC_ZHENGBA_BUY_NO_TIMES), paid in yuan bao at common/systembuycost.txt's ZhengBaCost
//                          of the buys made (PtcG2CNtf_UpdateZhengBaDayBuyTimes)
//   PtcC2GReq_ZhengBaSaoDang      a challenge of the day swept for the day's best damage, the settings' drops given;
//                          none left: ECRC_ZHENGBA_DAY_NO_TIMES (as a zheng ba entered with none left, GameServer.Scene.cs)
//   RpcC2GReq_FinishScene  a wu shuang or en chou challenge (sent by PveFinishUI on a win) counts on the day, and its
//                          type's last level and the level's best stars are set; a won en chou level can be swept
//                          (PtcG2CNtf_UpdateWuShuangInfo, PtcG2CNtf_UpdateEnChouInfo)
//   PtcC2GReq_SaoDangWuShuang, PtcC2GReq_SaoDangEnChou   a level swept as many times as the day has left
//                          (ECRC_MISSION_DAY_COUNT_ERROR), a wu shuang one won with three stars
//                          (ECRC_SAODANG_NEED_SAN_XING), an en chou one won (ECRC_SAODANG_NEED_PASS); each time counted
//                          and the settings' drops given
//   PtcC2GReq_ChangeEnChouType    paid in yuan bao at enchou.txt's ChangeTypeYuanBaoCost of the changes made (the last
//                          past them), today's type is the next one (PtcG2CNtf_UpdateEnChouInfo)
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The answers of the zheng ba, the wu shuang and en chou sweeps and the en chou type change.
        private void AnswerChallenge(AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            ZhengBaData oZhengBa = oAccount.m_oAccountSummary.m_oZhengBaData;
            EnChouInfo oEnChou = oAccount.m_oAccountMainData.m_oEnChouInfo;
            switch (oAnswer)
            {
                case PtcM2CAck_GetZhengBaInfo oInfo:
                    ZhengBaInfo(oAccount, oInfo.m_oZhengBaInfo);
                    break;
                case PtcG2CAck_BuyZhengBaTimes oAck:
                    VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg(oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel);
                    SystemBuyCostCfg oCost = m_oTableMgr.SystemBuyCostTable.GetSystemBuyCostCfg(oZhengBa.m_wBuyCount);
                    oAck.m_eErrorCode = oVip == null || oCost == null || oZhengBa.m_wBuyCount >= oVip.m_wBuyZhengbaTimesLimit ? ECliRetCode.ECRC_ZHENGBA_BUY_NO_TIMES
                        : PayYuanBao(m_dwCurTcpLinkID, oAccount, oCost.m_dwZhengBaCost);
                    if (oAck.m_eErrorCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oZhengBa.m_wBuyCount++;
                        oZhengBa.m_wRemainTimes++;
                        m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateZhengBaDayBuyTimes { m_wRemainTimes = oZhengBa.m_wRemainTimes, m_wBuyCount = oZhengBa.m_wBuyCount }, 0, true);
                    }
                    break;
                case PtcG2CAck_ZhengBaSaoDang oAck when oZhengBa.m_wRemainTimes == 0:
                    oAck.m_eErrCode = ECliRetCode.ECRC_ZHENGBA_DAY_NO_TIMES;
                    break;
                case PtcG2CAck_ZhengBaSaoDang oAck:
                    oAck.m_dwDamage = oZhengBa.m_dwDayMaxDamage;
                    oAck.m_oDropInfo = GainChallengeDrops(oAccount, 1);
                    oZhengBa.m_wRemainTimes--;
                    oZhengBa.m_dwDayAllDamage += oAck.m_dwDamage;
                    m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_UpdateZhengBaData { m_dwDayAllDamage = oZhengBa.m_dwDayAllDamage, m_dwDayMaxDamage = oZhengBa.m_dwDayMaxDamage }, 0, true);
                    m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateZhengBaDayBuyTimes { m_wRemainTimes = oZhengBa.m_wRemainTimes, m_wBuyCount = oZhengBa.m_wBuyCount }, 0, true);
                    break;
                case PtcG2CAck_SaoDangWuShuang oAck:
                    PtcC2GReq_SaoDangWuShuang oWuShuangReq = (PtcC2GReq_SaoDangWuShuang)oRequest;
                    WuShuangInfo oWuShuang = oAccount.m_oAccountMainData.m_oWuShuangInfo;
                    int nStar;
                    WuShuangStars(oWuShuang, oWuShuangReq.m_eWuShuangType).TryGetValue(oWuShuangReq.m_nLevel, out nStar);
                    oAck.m_oSaoDangRes.m_eResult = WuShuangCount(oWuShuang, oWuShuangReq.m_eWuShuangType) + oWuShuangReq.m_nTimes > m_oTableMgr.WuShuangTable.GetWuShuangCfg(1).m_nWuShuangTimes
                        ? ECliRetCode.ECRC_MISSION_DAY_COUNT_ERROR : nStar < 3 ? ECliRetCode.ECRC_SAODANG_NEED_SAN_XING : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_oSaoDangRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
                    {
                        SweepChallenge(oAccount, oAck.m_oSaoDangRes, oWuShuangReq.m_nTimes);
                        PlayWuShuang(oWuShuang, oWuShuangReq.m_eWuShuangType, oWuShuangReq.m_nTimes);
                        m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateWuShuangInfo { m_oWuShuangInfo = (WuShuangInfo)oWuShuang.Clone() }, 0, true);
                    }
                    break;
                case PtcG2CAck_SaoDangEnChou oAck:
                    PtcC2GReq_SaoDangEnChou oEnChouReq = (PtcC2GReq_SaoDangEnChou)oRequest;
                    ulong qwCanSaoDang;
                    oEnChou.m_oCanSaoDang.TryGetValue((byte)oEnChouReq.m_eEnChouType, out qwCanSaoDang);
                    oAck.m_oSaoDangRes.m_eResult = oEnChouReq.m_eEnChouType != oEnChou.m_eTypeToday || oEnChou.m_nPlayedCount + oEnChouReq.m_nTimes > m_oTableMgr.EnChouTable.GetEnChouCfg(1).m_nEnChouTimes
                        ? ECliRetCode.ECRC_MISSION_DAY_COUNT_ERROR : (qwCanSaoDang & (1ul << oEnChouReq.m_nLevel)) == 0 ? ECliRetCode.ECRC_SAODANG_NEED_PASS : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_oSaoDangRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
                    {
                        SweepChallenge(oAccount, oAck.m_oSaoDangRes, oEnChouReq.m_nTimes);
                        oEnChou.m_nPlayedCount += oEnChouReq.m_nTimes;
                        m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateEnChouInfo { m_oEnChouInfo = (EnChouInfo)oEnChou.Clone() }, 0, true);
                    }
                    break;
                case PtcG2CAck_ChangeEnChouType oAck:
                    List<uint> oChangeCost = m_oTableMgr.EnChouTable.GetEnChouCfg(1).m_oChangeTypeYuanBaoCost;
                    oAck.m_bSuccess = oChangeCost.Count > 0 && PayYuanBao(m_dwCurTcpLinkID, oAccount, oChangeCost[Math.Min((int)oEnChou.m_dwChangeTypeTimes, oChangeCost.Count - 1)]) == ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_bSuccess)
                    {
                        oEnChou.m_dwChangeTypeTimes++;
                        oEnChou.m_eTypeToday = (EEnChouType)(((int)oEnChou.m_eTypeToday + 1) % (int)EEnChouType.EECT_COUNT);
                        m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateEnChouInfo { m_oEnChouInfo = (EnChouInfo)oEnChou.Clone() }, 0, true);
                    }
                    oAck.m_eEnChouType = oEnChou.m_eTypeToday;
                    break;
            }
        }

        // A finished wu shuang or en chou challenge (PveFinishUI's, on a win): counted on the day, its type's last level
        // and the level's best stars set (an en chou level then can be swept).
        private void FinishChallenge(uint dwTcpLinkID, AccountInfo oAccount, CData roArg)
        {
            FinishSceneArg oArg = roArg as FinishSceneArg;
            if (oArg == null || !m_oMapAccountScene.ContainsKey(oAccount.m_qwAccountID))
            {
                return;
            }
            ushort wMapID = m_oMapAccountScene[oAccount.m_qwAccountID].m_wMapID;
            int nStar = (int)oArg.m_oFinishSceneInfo.m_dwGrade;
            if (oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_WUSHUANG)
            {
                // The type whose wushuang.txt maps hold the scene's map, the level its place in them.
                WuShuangCfg oCfg = m_oTableMgr.WuShuangTable.GetWuShuangCfg(1);
                WuShuangInfo oPlayed = oAccount.m_oAccountMainData.m_oWuShuangInfo;
                List<ushort>[] aMaps = { oCfg.m_oYCHGMapID, oCfg.m_oDNWFMapID, oCfg.m_oZZDMMapID };
                EWuShuangType[] aTypes = { EWuShuangType.EWST_YCHG, EWuShuangType.EWST_DNWF, EWuShuangType.EWST_ZZDM };
                for (int i = 0; i < aMaps.Length; i++)
                {
                    int nLevel = aMaps[i].IndexOf(wMapID);
                    if (nLevel < 0)
                    {
                        continue;
                    }
                    PlayWuShuang(oPlayed, aTypes[i], 1);
                    SortedDictionary<int, int> oStars = WuShuangStars(oPlayed, aTypes[i]);
                    int nBest;
                    oStars.TryGetValue(nLevel, out nBest);
                    oStars[nLevel] = Math.Max(nBest, nStar);
                    oPlayed.m_nYCHGLevel = aTypes[i] == EWuShuangType.EWST_YCHG ? nLevel : oPlayed.m_nYCHGLevel;
                    oPlayed.m_nDNWFLevel = aTypes[i] == EWuShuangType.EWST_DNWF ? nLevel : oPlayed.m_nDNWFLevel;
                    oPlayed.m_nZZDMLevel = aTypes[i] == EWuShuangType.EWST_ZZDM ? nLevel : oPlayed.m_nZZDMLevel;
                }
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateWuShuangInfo { m_oWuShuangInfo = (WuShuangInfo)oPlayed.Clone() }, 0, true);
            }
            else if (oArg.m_oFinishSceneInfo.m_eMapType == EMapType.EMT_ENCHOU)
            {
                // Today's type; the level the scene's map's place in enchou.txt's maps of that type.
                EnChouInfo oEnChou = oAccount.m_oAccountMainData.m_oEnChouInfo;
                EnChouCfg oCfg = m_oTableMgr.EnChouTable.GetEnChouCfg(1);
                List<ushort>[] aMaps = { oCfg.m_oYYLMapID, oCfg.m_oCMMapID, oCfg.m_oDNMapID, oCfg.m_oTHDMapID, oCfg.m_oSZZTMapID, oCfg.m_oBWZQMapID, oCfg.m_oNZQTMapID };
                byte btType = (byte)oEnChou.m_eTypeToday;
                int nLevel = aMaps[btType].IndexOf(wMapID);
                oEnChou.m_nPlayedCount++;
                if (nLevel >= 0)
                {
                    uint dwBest;
                    oEnChou.m_oMaxStar.TryGetValue(wMapID, out dwBest);
                    oEnChou.m_oMaxStar[wMapID] = Math.Max(dwBest, (uint)nStar);
                    oEnChou.m_oLastLevel[btType] = nLevel;
                    ulong qwCanSaoDang;
                    oEnChou.m_oCanSaoDang.TryGetValue(btType, out qwCanSaoDang);
                    oEnChou.m_oCanSaoDang[btType] = qwCanSaoDang | (1ul << nLevel);
                }
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateEnChouInfo { m_oEnChouInfo = (EnChouInfo)oEnChou.Clone() }, 0, true);
            }
        }

        // The zheng ba's boss as the info answer tells it.
        private void ZhengBaInfo(AccountInfo oAccount, ZhengBaInfo oInfo)
        {
            GlobalCfg oGlobal = m_oTableMgr.GlobalTable.GetGlobalCfg(1);
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(oGlobal.m_wZhengbaMap);
            oInfo.m_oBossInfo.m_strBossName = oMapCfg == null ? "" : oMapCfg.m_strMapName;
            oInfo.m_oBossInfo.m_wBossLevel = 1;
            foreach (uint dwHeroID in oGlobal.m_oZhengBaDefaultHeroID)
            {
                RoleTableCfg oRole = m_oTableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
                oInfo.m_oHeroIDs.Add(dwHeroID);
                oInfo.m_oHeroMaxHP.Add(oRole == null ? 0 : (uint)oRole.m_nHP);
                oInfo.m_oLevels.Add(1);
                oInfo.m_oStarLevels.Add(1);
                oInfo.m_oFashionIDs.Add(0);
                oInfo.m_oWeapons.Add(new SimpleWeaponInfo());
                oInfo.m_oIsAwakes.Add(false);
            }
            List<ZhengBaData> oDays = m_oMapAccountInfo.Values.Select(a => a.m_oAccountSummary.m_oZhengBaData).ToList();
            ZhengBaData oData = oAccount.m_oAccountSummary.m_oZhengBaData;
            long lDamage = oDays.Sum(d => d.m_dwDayAllDamage);
            ZhengBaBossCfg oBoss = m_oTableMgr.ZhengBaBossTable.GetZhengBaBossCfg(1);
            oInfo.m_dwCurBoss = 1;
            oInfo.m_dwBossMaxHP = m_oTableMgr.ZhengBaTable.GetZhengBaConf(1).m_dwBossBaseHP * (oBoss == null ? 1u : oBoss.m_wLifeCoef);
            oInfo.m_dwBossCurHP = (uint)Math.Max(0, oInfo.m_dwBossMaxHP - lDamage);
            oInfo.m_dwMaxDamageRank = (uint)oDays.Count(d => d.m_dwDayMaxDamage > oData.m_dwDayMaxDamage) + 1;
            oInfo.m_dwAllDamageRank = (uint)oDays.Count(d => d.m_dwDayAllDamage > oData.m_dwDayAllDamage) + 1;
        }

        // The settings' drops of a swept challenge, times over, given to the account.
        private BattleDropInfo GainChallengeDrops(AccountInfo oAccount, int nTimes)
        {
            BattleDropInfo oDrops = SettingsDrops();
            GiveDrop(m_dwCurTcpLinkID, oAccount, oDrops, (uint)nTimes);
            return oDrops;
        }

        // A sweep's battles, each with the settings' drops and no account experience.
        private void SweepChallenge(AccountInfo oAccount, SaoDangRes oRes, int nTimes)
        {
            GainChallengeDrops(oAccount, nTimes);
            for (int i = 0; i < nTimes; i++)
            {
                oRes.m_oVecAccountExp.Add(0);
                oRes.m_oVecBattleDropInfo.Add(SettingsDrops());
            }
        }

        private static int WuShuangCount(WuShuangInfo oInfo, EWuShuangType eType)
        {
            return eType == EWuShuangType.EWST_YCHG ? oInfo.m_nYCHGCount : eType == EWuShuangType.EWST_DNWF ? oInfo.m_nDNWFCount : oInfo.m_nZZDMCount;
        }

        private static void PlayWuShuang(WuShuangInfo oInfo, EWuShuangType eType, int nTimes)
        {
            oInfo.m_nYCHGCount += eType == EWuShuangType.EWST_YCHG ? nTimes : 0;
            oInfo.m_nDNWFCount += eType == EWuShuangType.EWST_DNWF ? nTimes : 0;
            oInfo.m_nZZDMCount += eType == EWuShuangType.EWST_ZZDM ? nTimes : 0;
        }

        private static SortedDictionary<int, int> WuShuangStars(WuShuangInfo oInfo, EWuShuangType eType)
        {
            return eType == EWuShuangType.EWST_YCHG ? oInfo.m_oYCHGMaxStar : eType == EWuShuangType.EWST_DNWF ? oInfo.m_oDNWFMaxStar : oInfo.m_oZZDMMaxStar;
        }
    }
}
