// Part of the game-server stand-in: the escort (ya biao), its robbing (jie biao) and revenge, and the summoned boss.
//   PtcC2GReq_StartYaBiao  a cart in the slot asked for, with the team, level and reward asked for, held on the account
//                          (PtcG2CAck_StartYaBiao, PtcG2CNtf_UpdateYaBiaoData); refused (m_bSuccess false) for a slot
//                          that holds one or a level and team biaoche.txt has no row for. As it starts, the settings'
//                          escort rival robs it once (its robber and the robbed share, JieBiaoBouns of the reward)
//   PtcC2GReq_NewJieBiaoTarget    the rob target: another held account's cart, else the settings' escort rival's
//                          (PtcG2CAck_NewJieBiaoTarget and the escort data, its last refresh now)
//   PtcC2GReq_SetRobTeam   the account's heroes of the team held as its rob team (the escort data)
//   PtcC2GReq_StartJieBiao the rob team fights the target's team: won when its heroes' levels add up to at least
//                          the cart team's; a win takes what the client shows (JieBiaoBouns of what is left), recorded
//                          on the cart as its robber; each counts a rob (PtcG2CNtf_StartJieBiao, the escort data);
//                          refused with no target, no rob team, no rob left (yabiao.txt VipMaxRobTimes for the VIP
//                          level) or a cart robbed CanRobTimes times
//   PtcC2GReq_StartRevenge the rob team fights the cart's robber at that index once: a win takes back what it robbed
//                          (PtcG2CAck_StartRevenge, the escort data); refused for no such robber or one fought
//   PtcC2GReq_StartSummonBossMap  a summoned boss of summon/SummonBoss.txt's row of the difficulty, held as the
//                          account's mission (PtcG2CNtf_StartSummonBossMap with its id, PtcG2CNtf_MySummonBossInfo);
//                          a difficulty with no row is refused (ECRC_TABLE_ERROR)
//   PtcC2GReq_EnterSummonBossMap  a held or invited mission's map entered with the heroes it names (as PtcC2GReq_EnterScene)
//   PtcC2GReq_GetMySummonBoss  the account's held missions, started and entered (PtcG2CNtf_GetMySummonBoss)
//   PtcC2MReq_GetMyInvite  the account's invites (PtcM2CNtf_GetMyInvite): the escort rival summons SummonBoss.txt's first
//                          boss and invites the account to it on its first ask
//   PtcC2MReq_ReadSummonBossInvite  the invite marked read, the invites told again
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The settings' escort rival: its cart is a rob target and it robs each cart started.
        private AccountInfo m_oEscortRival;
        private ulong m_qwNextBiaoCheID = 1;
        // The summoned bosses' missions.
        private Dictionary<ulong, MissionDetail> m_oMapSummonBossMission = new Dictionary<ulong, MissionDetail>();
        // The summoned bosses each account is invited to.
        private Dictionary<ulong, List<MissionDetail>> m_oMapAccountInvites = new Dictionary<ulong, List<MissionDetail>>();

        private void RegisterEscort(CServerProtocolCfgMgr oCfgMgr)
        {
            SecurityElement oRival = SecurityParser.FirstChildElement(m_oSettings, "escort");
            m_oEscortRival = SettingsAccount(oRival);
            m_oEscortRival.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe[0] = NewBiaoChe(m_oEscortRival, 0, byte.Parse(oRival.Attribute("level")), 1, m_oEscortRival.m_oAccountSummary.m_oHeroList.Keys.ToList());
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_StartYaBiao.PROTOCOL_TYPE, OnStartYaBiao);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_NewJieBiaoTarget.PROTOCOL_TYPE, OnNewJieBiaoTarget);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_SetRobTeam.PROTOCOL_TYPE, (id, p, r) => SetRobTeam(((PtcC2GReq_SetRobTeam)p).m_oRobTeam));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_StartJieBiao.PROTOCOL_TYPE, OnStartJieBiao);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_StartRevenge.PROTOCOL_TYPE, OnStartRevenge);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_StartSummonBossMap.PROTOCOL_TYPE, OnStartSummonBossMap);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterSummonBossMap.PROTOCOL_TYPE, OnEnterSummonBossMap);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_GetMySummonBoss.PROTOCOL_TYPE, OnGetMySummonBoss);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_GetMyInvite.PROTOCOL_TYPE, (id, p, r) => SendInvites(null));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_ReadSummonBossInvite.PROTOCOL_TYPE, (id, p, r) => SendInvites(((PtcC2MReq_ReadSummonBossInvite)p).m_qwMissionID));
        }

        // The account's invites, the one of the mission read marked read; the escort rival's boss the first time.
        private void SendInvites(ulong? qwReadMissionID)
        {
            List<MissionDetail> oInvites;
            SummonBossCfg oCfg = m_oTableMgr.SummonBossTable.GetAllSummonBossCfg().Values.FirstOrDefault();
            if (!m_oMapAccountInvites.TryGetValue(CurAccountID(), out oInvites))
            {
                oInvites = m_oMapAccountInvites[CurAccountID()] = new List<MissionDetail>();
                if (oCfg != null)
                {
                    oInvites.Add(NewSummonBossMission(m_oEscortRival, oCfg));
                }
            }
            oInvites.Where(o => o.m_qwMissionID == qwReadMissionID).ToList().ForEach(o => o.m_bIsRead = true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_GetMyInvite { m_oInviteMission = oInvites.Select(o => (MissionDetail)o.Clone()).ToList() }, 0, true);
        }

        // biaoche.txt's row for the cart level and its team, as the client looks it up: the heroes' levels added up and
        // divided by four, between 1 and 150.
        private BiaoCheCfg BiaoCheCfg(uint dwLevel, List<HeroInfo> oTeam)
        {
            uint dwHeroLevel = Math.Min(150u, Math.Max(1u, (uint)oTeam.Sum(h => h.m_wLevel) / 4));
            return m_oTableMgr.BiaoCheTable.GetAllBiaoCheCfg().Values.FirstOrDefault(c => c.m_dwBiaoCheLevel == dwLevel && c.m_dwHeroLevel == dwHeroLevel);
        }

        private BiaoChe NewBiaoChe(AccountInfo oOwner, byte btSlot, byte btLevel, byte btSelectGold, List<uint> oHeroes)
        {
            AccountSummaryInfo oSummary = oOwner.m_oAccountSummary.m_oAccountSummaryInfo;
            BiaoChe oCart = new BiaoChe
            {
                m_qwID = m_qwNextBiaoCheID++, m_qwOwnerID = oOwner.m_qwAccountID, m_btSlot = btSlot, m_dwStartTime = CSecTime.GetCurTime().GetTimeSec(),
                m_btBiaoCheLevel = btLevel, m_btSelectGold = btSelectGold, m_wStartLevel = oSummary.m_wLevel, m_wOwnerLevel = oSummary.m_wLevel,
                m_strOwnerName = oSummary.m_strName, m_dwOwnerHead = oSummary.m_dwHeadImageID
            };
            oCart.m_oYaBiaoTeam.m_oHeros.AddRange(oHeroes);
            oCart.m_oHuBiaoTeamInfo.AddRange(oHeroes.Select(id => (HeroInfo)oOwner.m_oAccountSummary.m_oHeroList[id].Clone()));
            return oCart;
        }

        // The robber's team on the cart, and what it took: JieBiaoBouns of the gold (or items) left on it.
        private int Rob(BiaoChe oCart, AccountInfo oRobber, List<HeroInfo> oTeam)
        {
            BiaoCheCfg oCfg = BiaoCheCfg(oCart.m_btBiaoCheLevel, oCart.m_oHuBiaoTeamInfo);
            int nLeft = (oCart.m_btSelectGold > 0 ? oCfg.m_nGoldCount : oCfg.m_nItemCount) - oCart.m_oRobbedCount.Sum(n => (int)n);
            int nTaken = (int)(nLeft * oCfg.m_fJieBiaoBouns);
            AccountSummaryInfo oSummary = oRobber.m_oAccountSummary.m_oAccountSummaryInfo;
            oCart.m_oRobber.Add(new RobberBriefInfo
            {
                m_qwAccountID = oRobber.m_qwAccountID, m_wOwnerLevel = oSummary.m_wLevel, m_strOwnerName = oSummary.m_strName, m_dwOwnerHead = oSummary.m_dwHeadImageID,
                m_oJieBiaoTeamInfo = oTeam.Select(h => (HeroInfo)h.Clone()).ToList(), m_dwJieBiaoTime = CSecTime.GetCurTime().GetTimeSec()
            });
            oCart.m_oRobbedCount.Add((uint)nTaken);
            oCart.m_btRobbedTimes++;
            return nTaken;
        }

        // A fight of two teams: the first wins when its heroes' levels add up to at least the second's.
        private static bool Fight(List<HeroInfo> oTeam, List<HeroInfo> oEnemy)
        {
            return oTeam.Count > 0 && oTeam.Sum(h => h.m_wLevel) >= oEnemy.Sum(h => h.m_wLevel);
        }

        // The account's rob team, its heroes as it holds them.
        private List<HeroInfo> RobTeam(AccountInfo oAccount)
        {
            SortedDictionary<uint, HeroInfo> oHeroes = oAccount.m_oAccountSummary.m_oHeroList;
            return oAccount.m_oAccountSummary.m_oYaBiaoData.m_oRobTeam.m_oHeros.Where(oHeroes.ContainsKey).Select(id => oHeroes[id]).ToList();
        }

        private void SendYaBiaoData(AccountInfo oAccount)
        {
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateYaBiaoData { m_oYaBiaoData = (YaBiaoData)oAccount.m_oAccountSummary.m_oYaBiaoData.Clone() }, 0, true);
        }

        // The reward a rob or revenge took, given to the account.
        private BattleDropInfo GiveEscortReward(AccountInfo oAccount, BiaoChe oCart, int nCount)
        {
            BattleDropInfo oDrop = new BattleDropInfo();
            if (oCart.m_btSelectGold > 0)
            {
                oDrop.m_nGold = nCount;
                GainGold(m_dwCurTcpLinkID, oAccount, nCount);
                return oDrop;
            }
            uint dwItemID = BiaoCheCfg(oCart.m_btBiaoCheLevel, oCart.m_oHuBiaoTeamInfo).m_dwItemID;
            oDrop.m_oItems.Add(new ItemChangeInfo { m_dwItemID = dwItemID, m_wItemDelta = (ushort)nCount });
            ChangeItems(m_dwCurTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { dwItemID, (uint)nCount } }, true);
            return oDrop;
        }

        private void OnStartYaBiao(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2GReq_StartYaBiao oReq = (PtcC2GReq_StartYaBiao)oProtocol;
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            YaBiaoData oData = oAccount.m_oAccountSummary.m_oYaBiaoData;
            PtcG2CAck_StartYaBiao oAck = new PtcG2CAck_StartYaBiao();
            List<uint> oHeroes = oReq.m_oYaBiaoTeam.m_oHeros.Where(oAccount.m_oAccountSummary.m_oHeroList.ContainsKey).ToList();
            BiaoChe oCart = NewBiaoChe(oAccount, oReq.m_btSlot, oReq.m_btBiaoCheLevel, oReq.m_btSelectGold, oHeroes);
            oAck.m_bSuccess = !oData.m_oBiaoChe.ContainsKey(oReq.m_btSlot) && oHeroes.Count > 0 && BiaoCheCfg(oCart.m_btBiaoCheLevel, oCart.m_oHuBiaoTeamInfo) != null;
            if (oAck.m_bSuccess)
            {
                Rob(oCart, m_oEscortRival, m_oEscortRival.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe[0].m_oHuBiaoTeamInfo);
                oData.m_oBiaoChe[oReq.m_btSlot] = oCart;
                oAck.m_oBiaoChe = (BiaoChe)oCart.Clone();
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            SendYaBiaoData(oAccount);
            Log("account {0} {1} a cart in slot {2}", oAccount.m_qwAccountID, oAck.m_bSuccess ? "starts" : "is refused", oReq.m_btSlot);
        }

        private void OnNewJieBiaoTarget(uint dwProtocolID, object oProtocol, object oExtra)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            YaBiaoData oData = oAccount.m_oAccountSummary.m_oYaBiaoData;
            BiaoChe oTarget = m_oMapAccountInfo.Values.Where(a => a != oAccount).SelectMany(a => a.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe.Values).FirstOrDefault()
                ?? m_oEscortRival.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe[0];
            oData.m_oJieBiaoBiaoChe = (BiaoChe)oTarget.Clone();
            oData.m_dwLastJieBiaoUpdateTime = CSecTime.GetCurTime().GetTimeSec();
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CAck_NewJieBiaoTarget { m_bSuccess = true, m_oBiaoChe = (BiaoChe)oTarget.Clone() }, 0, true);
            SendYaBiaoData(oAccount);
        }

        private void SetRobTeam(HeroTeamInfo oTeam)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            oAccount.m_oAccountSummary.m_oYaBiaoData.m_oRobTeam.m_oHeros = oTeam.m_oHeros.Where(oAccount.m_oAccountSummary.m_oHeroList.ContainsKey).ToList();
            SendYaBiaoData(oAccount);
        }

        private void OnStartJieBiao(uint dwProtocolID, object oProtocol, object oExtra)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            YaBiaoData oData = oAccount.m_oAccountSummary.m_oYaBiaoData;
            // The target as its owner holds it.
            BiaoChe oCart = m_oMapAccountInfo.Values.Append(m_oEscortRival).SelectMany(a => a.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe.Values).FirstOrDefault(c => c.m_qwID == oData.m_oJieBiaoBiaoChe.m_qwID);
            List<byte> oMaxRobTimes = m_oTableMgr.YaBiaoTable.GetYaBiaoCfg(1).m_oVipMaxRobTimes;
            byte btVipLevel = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel;
            List<HeroInfo> oTeam = RobTeam(oAccount);
            PtcG2CNtf_StartJieBiao oNtf = new PtcG2CNtf_StartJieBiao();
            oNtf.m_bSuccess = oCart != null && oTeam.Count > 0 && btVipLevel < oMaxRobTimes.Count && oData.m_btRobTimes < oMaxRobTimes[btVipLevel]
                && CSecTime.GetCurTime().GetTimeSec() - oData.m_dwLastJieBiaoUpdateTime < 600 && oCart.m_btRobbedTimes < BiaoCheCfg(oCart.m_btBiaoCheLevel, oCart.m_oHuBiaoTeamInfo).m_btCanRobTimes;
            if (oNtf.m_bSuccess)
            {
                oData.m_dwStartAddSecond = oData.m_btRobTimes++ == 0 ? CSecTime.GetCurTime().GetTimeSec() : oData.m_dwStartAddSecond;
                oNtf.m_bWin = Fight(oTeam, oCart.m_oHuBiaoTeamInfo);
                if (oNtf.m_bWin)
                {
                    oNtf.m_oDrop = GiveEscortReward(oAccount, oCart, Rob(oCart, oAccount, oTeam));
                }
                oData.m_oJieBiaoBiaoChe = new BiaoChe();
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oNtf, 0, true);
            SendYaBiaoData(oAccount);
            Log("account {0} robs: {1}", oAccount.m_qwAccountID, !oNtf.m_bSuccess ? "refused" : oNtf.m_bWin ? "won" : "lost");
        }

        private void OnStartRevenge(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2GReq_StartRevenge oReq = (PtcC2GReq_StartRevenge)oProtocol;
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            BiaoChe oCart = oAccount.m_oAccountSummary.m_oYaBiaoData.m_oBiaoChe.Values.FirstOrDefault(c => c.m_qwID == oReq.m_qwBiaoCheID);
            RobberBriefInfo oRobber = oCart != null && oReq.m_nRobberIndex >= 0 && oReq.m_nRobberIndex < oCart.m_oRobber.Count ? oCart.m_oRobber[oReq.m_nRobberIndex] : null;
            PtcG2CAck_StartRevenge oAck = new PtcG2CAck_StartRevenge { m_qwBiaoCheID = oReq.m_qwBiaoCheID, m_qwRobber = oReq.m_qwRobber };
            oAck.m_bSuccess = oRobber != null && oRobber.m_qwAccountID == oReq.m_qwRobber && oRobber.m_dwHasRevenge == 0 && oRobber.m_dwHasAttacked == 0;
            if (oAck.m_bSuccess)
            {
                oRobber.m_dwHasRevenge = 1;
                oAck.m_bWin = Fight(RobTeam(oAccount), oRobber.m_oJieBiaoTeamInfo);
                if (oAck.m_bWin)
                {
                    oAck.m_oBattleDropInfo = GiveEscortReward(oAccount, oCart, (int)oCart.m_oRobbedCount[oReq.m_nRobberIndex]);
                }
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            SendYaBiaoData(oAccount);
            Log("account {0} takes revenge: {1}", oAccount.m_qwAccountID, !oAck.m_bSuccess ? "refused" : oAck.m_bWin ? "won" : "lost");
        }

        private void OnStartSummonBossMap(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ESummonBossDifficulty eDifficulty = ((PtcC2GReq_StartSummonBossMap)oProtocol).m_eDifficulty;
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            SummonBossCfg oCfg = m_oTableMgr.SummonBossTable.GetAllSummonBossCfg().Values.FirstOrDefault(c => c.m_eDifficulty == eDifficulty);
            PtcG2CNtf_StartSummonBossMap oNtf = new PtcG2CNtf_StartSummonBossMap { m_eResult = oCfg == null ? ECliRetCode.ECRC_TABLE_ERROR : ECliRetCode.ECRC_SUCCESS };
            if (oCfg != null)
            {
                MySummonBossInfo oInfo = oAccount.m_oAccountMainData.m_oMySummonBossInfo;
                oNtf.m_qwMissionID = NewSummonBossMission(oAccount, oCfg).m_qwMissionID;
                oInfo.m_btStartSummonBossCount++;
                oInfo.m_oStartMission.Add(oNtf.m_qwMissionID);
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_MySummonBossInfo { m_oMySummonBossInfo = (MySummonBossInfo)oInfo.Clone() }, 0, true);
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oNtf, 0, true);
        }

        private void OnEnterSummonBossMap(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2GReq_EnterSummonBossMap oReq = (PtcC2GReq_EnterSummonBossMap)oProtocol;
            MySummonBossInfo oInfo = m_oMapAccountInfo[CurAccountID()].m_oAccountMainData.m_oMySummonBossInfo;
            MissionDetail oMission;
            bool bInvited = m_oMapAccountInvites.GetValueOrDefault(CurAccountID())?.Any(o => o.m_qwMissionID == oReq.m_qwMissionID) == true;
            if (!oInfo.m_oStartMission.Contains(oReq.m_qwMissionID) && !bInvited || !m_oMapSummonBossMission.TryGetValue(oReq.m_qwMissionID, out oMission))
            {
                Log("account {0}: no summoned boss {1} to enter", CurAccountID(), oReq.m_qwMissionID);
                return;
            }
            oInfo.m_btEnterSummonBossCount++;
            oInfo.m_oEnterMission.Add(oReq.m_qwMissionID);
            EnterMap(oMission.m_wMapID, oReq.m_oHeroID);
        }

        // A summoned boss of the owner's, held as a new mission.
        private MissionDetail NewSummonBossMission(AccountInfo oOwner, SummonBossCfg oCfg)
        {
            AccountSummaryInfo oSummary = oOwner.m_oAccountSummary.m_oAccountSummaryInfo;
            MissionDetail oMission = new MissionDetail { m_qwMissionID = (ulong)m_oMapSummonBossMission.Count + 1, m_qwOwnerID = oOwner.m_qwAccountID, m_strOwnerName = oSummary.m_strName,
                m_wOwnerLevel = oSummary.m_wLevel, m_wMapID = oCfg.m_wMapID, m_eDifficulty = oCfg.m_eDifficulty, m_dwStartTime = CSecTime.GetCurTime().GetTimeSec() };
            m_oMapSummonBossMission[oMission.m_qwMissionID] = oMission;
            return oMission;
        }

        private void OnGetMySummonBoss(uint dwProtocolID, object oProtocol, object oExtra)
        {
            MySummonBossInfo oInfo = m_oMapAccountInfo[CurAccountID()].m_oAccountMainData.m_oMySummonBossInfo;
            Func<List<ulong>, List<MissionDetail>> fMissions = oIDs => oIDs.Select(id => (MissionDetail)m_oMapSummonBossMission[id].Clone()).ToList();
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_GetMySummonBoss { m_oStartMission = fMissions(oInfo.m_oStartMission), m_oEnterMission = fMissions(oInfo.m_oEnterMission) }, 0, true);
        }
    }
}
