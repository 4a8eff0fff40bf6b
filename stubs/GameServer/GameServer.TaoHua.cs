// Part of the game-server stand-in: tao hua (TaoHuaProcessor), the account's TaoHuaData held for it:
//   PtcC2GReq_EnterTaoHua    PtcG2CAck_EnterTaoHua with the account's data; an account with no enemies gets ten: the
//                          arena's other entrants in turn, each with its arena team (its defence team, else its first
//                          four heroes)
//   PtcC2GReq_EnterScene     of an EMT_TAOHUA map (taohua.txt's MapID): entered against the enemy at the request's index
//                          (m_nTaoHuaIndex) with its team; a beaten enemy or one the data doesn't hold is not entered
//   RpcC2GReq_FinishScene    of EMT_TAOHUA (won or lost, reported once): the heroes' and the enemy's HP and SP kept, a win
//                          beats the enemy and counts (played, best played, a week's pass at all ten), and
//                          PtcG2CNtf_UpdateTaoHuaData sends the data
//   PtcC2GReq_OpenHighTaoHua taohua.txt's OpenHighLevelCost paid in gold, once (else refused)
//   PtcC2GReq_RequestRefreshTaohua  new enemies, nothing played, while the refreshes of the day are fewer than the client's
//                          limit (two from global.txt's TaoHuaRefreshVip VIP level, else one)
//   PtcC2GReq_CheckBaoBox, PtcC2GReq_CheckBigBaoBox  a box the client can pick (taohua.txt's DropAfterLevel and
//                          BigDropAfterLevel, reached by the enemies beaten) is recorded as picked and gives the drops
//                          (battle/Drop.txt) of taohuadrop.txt's rows of its drop level and the account's level, else refused
//   PtcC2GReq_SaoDangTaoHua  after a week's pass (a new account holds the settings'), beats the enemies left (else
//                          ECRC_SAODANG_NEED_PASS)
// Each change is answered with its ack and PtcG2CNtf_UpdateTaoHuaData.
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The enemy index each account fights, until its result comes.
        private Dictionary<ulong, int> m_oMapAccountTaoHuaIndex = new Dictionary<ulong, int>();

        private void RegisterTaoHuaHandlers(CServerProtocolCfgMgr oCfgMgr)
        {
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterTaoHua.PROTOCOL_TYPE, (id, p, r) => AnswerTaoHua(new PtcG2CAck_EnterTaoHua { m_bSuccess = true, m_oTaoHuaData = TaoHuaDataOf(CurAccountID()) }));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_OpenHighTaoHua.PROTOCOL_TYPE, (id, p, r) => AnswerTaoHua(new PtcG2CAck_OpenHighTaoHua { m_bSuccess = OpenHighTaoHua() }));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_RequestRefreshTaohua.PROTOCOL_TYPE, (id, p, r) => AnswerTaoHua(new PtcG2CAck_RequestRefreshTaohua { m_bSuccess = RefreshTaoHua() }));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_CheckBaoBox.PROTOCOL_TYPE, (id, p, r) =>
            {
                BattleDropInfo oDrop = PickTaoHuaBox(((PtcC2GReq_CheckBaoBox)p).m_btBaoBoxIndex, false);
                AnswerTaoHua(new PtcG2CAck_CheckBaoBox { m_bSuccess = oDrop != null, m_oBattleDropInfo = oDrop ?? new BattleDropInfo() });
            });
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_CheckBigBaoBox.PROTOCOL_TYPE, (id, p, r) =>
            {
                BattleDropInfo oDrop = PickTaoHuaBox(((PtcC2GReq_CheckBigBaoBox)p).m_btBaoBoxIndex, true);
                AnswerTaoHua(new PtcG2CAck_CheckBigBaoBox { m_bSuccess = oDrop != null, m_oBattleDropInfo = oDrop ?? new BattleDropInfo() });
            });
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_SaoDangTaoHua.PROTOCOL_TYPE, (id, p, r) => AnswerTaoHua(new PtcG2CAck_SaoDangTaoHua { m_eResult = SaoDangTaoHua() }));
        }

        // The ack, then the account's data.
        private void AnswerTaoHua(CProtocol oAck)
        {
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateTaoHuaData { m_oTaoHuaData = TaoHuaDataOf(CurAccountID()) }, 0, true);
            Log("{0} to account {1}", oAck.GetName(), CurAccountID());
        }

        // A copy of the account's data, its enemies drawn if it has none.
        private TaoHuaData TaoHuaDataOf(ulong qwAccountID)
        {
            TaoHuaData oData = m_oMapAccountInfo[qwAccountID].m_oAccountMainData.m_oTaoHuaData;
            if (oData.m_oEnemys.Count == 0)
            {
                DrawTaoHuaEnemies(qwAccountID, oData);
            }
            return (TaoHuaData)oData.Clone();
        }

        // Ten enemies: the arena's other entrants in turn, with their arena teams.
        private void DrawTaoHuaEnemies(ulong qwAccountID, TaoHuaData oData)
        {
            List<AccountInfo> oOthers = ArenaEntrants().Where(a => a.m_qwAccountID != qwAccountID).ToList();
            oData.m_oEnemys.Clear();
            for (int i = 0; i < 10 && oOthers.Count > 0; i++)
            {
                AccountInfo oOther = oOthers[i % oOthers.Count];
                AccountSummaryInfo oSummary = oOther.m_oAccountSummary.m_oAccountSummaryInfo;
                TaoHuaEnemyInfo oEnemy = new TaoHuaEnemyInfo { m_qwAccountID = oOther.m_qwAccountID, m_strName = oSummary.m_strName, m_wLevel = oSummary.m_wLevel, m_nIndex = i, m_nBaoBoxIndex = i };
                oEnemy.m_oTeam.AddRange(ArenaTeam(oOther).Select(h => (HeroInfo)h.Clone()));
                oData.m_oEnemys.Add(oEnemy);
            }
        }

        // The enemy at the request's index, not yet beaten, with its team.
        private void EnterTaoHuaMap(MapCfg oMapCfg, EnterSceneInfo oInfo)
        {
            ulong qwAccountID = CurAccountID();
            TaoHuaData oData = m_oMapAccountInfo[qwAccountID].m_oAccountMainData.m_oTaoHuaData;
            TaoHuaEnemyInfo oEnemy = oData.m_oEnemys.ElementAtOrDefault(oInfo.m_nTaoHuaIndex);
            if (oEnemy == null || oEnemy.m_bBeated)
            {
                Log("account {0}: no tao hua enemy {1} to fight", qwAccountID, oInfo.m_nTaoHuaIndex);
                return;
            }
            AccountInfo oSide = new AccountInfo { m_qwAccountID = oEnemy.m_qwAccountID };
            oSide.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = oEnemy.m_strName;
            oEnemy.m_oTeam.ForEach(h => oSide.m_oAccountSummary.m_oHeroList[h.m_dwTemplateID] = h);
            m_oMapAccountTaoHuaIndex[qwAccountID] = oInfo.m_nTaoHuaIndex;
            SendEnterScene(qwAccountID, oMapCfg.m_wMapID, oInfo.m_oVecHeroID, new List<CQueueTeamInfo>(), oSide);
        }

        // A fight's result (the client reports it twice: once from the scene, once from the finish screen).
        private void FinishTaoHua(uint dwTcpLinkID, AccountInfo oAccount, FinishSceneInfo oInfo)
        {
            int nIndex;
            if (!m_oMapAccountTaoHuaIndex.TryGetValue(oAccount.m_qwAccountID, out nIndex))
            {
                return;
            }
            m_oMapAccountTaoHuaIndex.Remove(oAccount.m_qwAccountID);
            TaoHuaData oData = oAccount.m_oAccountMainData.m_oTaoHuaData;
            TaoHuaEnemyInfo oEnemy = oData.m_oEnemys[nIndex];
            foreach (KeyValuePair<uint, float> kv in oInfo.m_oHpInfo)
            {
                oData.m_oHpInfo[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<uint, float> kv in oInfo.m_oSpInfo)
            {
                oData.m_oSpInfo[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<uint, int> kv in oInfo.m_oUnitSP)
            {
                oData.m_oUnitSP[kv.Key] = kv.Value;
            }
            oEnemy.m_oHpInfo = new SortedDictionary<uint, float>(oInfo.m_oEnemyHpInfo);
            oEnemy.m_oSpInfo = new SortedDictionary<uint, float>(oInfo.m_oEnemySpInfo);
            oEnemy.m_oUnitSP = new SortedDictionary<uint, int>(oInfo.m_oEnemyUnitSP);
            if (oInfo.m_bIsWin)
            {
                oEnemy.m_bBeated = true;
                oData.m_dwPlayedCount++;
                oData.m_dwMaxPlayedCount = Math.Max(oData.m_dwMaxPlayedCount, oData.m_dwPlayedCount);
                oData.m_dwWeekPassTimes += oData.m_dwPlayedCount == 10 ? 1u : 0u;
            }
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateTaoHuaData { m_oTaoHuaData = (TaoHuaData)oData.Clone() }, 0, true);
            Log("account {0} {1} tao hua enemy {2}: {3} played", oAccount.m_qwAccountID, oInfo.m_bIsWin ? "beats" : "loses to", nIndex, oData.m_dwPlayedCount);
        }

        private bool OpenHighTaoHua()
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            TaoHuaData oData = oAccount.m_oAccountMainData.m_oTaoHuaData;
            if (oData.m_btOpenHigh != 0 || PayGold(m_dwCurTcpLinkID, oAccount, (ulong)m_oTableMgr.TaoHuaTable.GetTaoHua(1).m_nOpenHighLevelCost) != ECliRetCode.ECRC_SUCCESS)
            {
                return false;
            }
            oData.m_btOpenHigh = 1;
            return true;
        }

        // As TaoHuaProcessor.GetMaxCanRefreshTimes: two refreshes from global.txt's TaoHuaRefreshVip VIP level, else one.
        private bool RefreshTaoHua()
        {
            ulong qwAccountID = CurAccountID();
            AccountInfo oAccount = m_oMapAccountInfo[qwAccountID];
            TaoHuaData oData = oAccount.m_oAccountMainData.m_oTaoHuaData;
            uint dwMax = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel >= m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwTaoHuaRefreshVip ? 2u : 1u;
            if (oData.m_dwRefreshTimes >= dwMax)
            {
                return false;
            }
            oData.m_dwRefreshTimes++;
            oData.m_dwPlayedCount = 0;
            oData.m_oHpInfo.Clear();
            oData.m_oSpInfo.Clear();
            oData.m_oUnitSP.Clear();
            oData.m_oBoxInfo.Clear();
            oData.m_oBigBoxInfo.Clear();
            DrawTaoHuaEnemies(qwAccountID, oData);
            return true;
        }

        // As TaoHuaProcessor.IsThisBaoBoxCanPick and IsThisBigBaoBoxCanPick; a box picked gives the drops of its level's
        // taohuadrop.txt rows for the account's level, as InitBigBaoBoxCfgs reads them (null: refused).
        private BattleDropInfo PickTaoHuaBox(byte btIndex, bool bBig)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            TaoHuaData oData = oAccount.m_oAccountMainData.m_oTaoHuaData;
            TaoHua oCfg = m_oTableMgr.TaoHuaTable.GetTaoHua(1);
            List<int> oAfterLevel = bBig ? oCfg.m_oBigDropAfterLevel : oCfg.m_oDropAfterLevel;
            SortedDictionary<byte, byte> oPicked = bBig ? oData.m_oBigBoxInfo : oData.m_oBoxInfo;
            bool bReached = bBig ? oData.m_dwPlayedCount > btIndex : oData.m_oEnemys.Any(e => e.m_bBeated && e.m_nBaoBoxIndex == btIndex);
            if (btIndex >= oAfterLevel.Count || oAfterLevel[btIndex] == 0 || !bReached || oPicked.ContainsKey(btIndex))
            {
                return null;
            }
            oPicked[btIndex] = 1;
            ushort wLevel = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
            BattleDropInfo oInfo = new BattleDropInfo();
            foreach (TaoHuaDrop oRow in m_oTableMgr.TaoHuaDropTable.GetAllTaoHuaDrop().Values.Where(d => d.m_nDropLevel == oAfterLevel[btIndex] && d.m_wMinLevel <= wLevel && d.m_wMaxLevel >= wLevel))
            {
                foreach (ushort wDropID in oRow.m_oDropBagID)
                {
                    BattleDropInfo oDrop = GainDrop(m_dwCurTcpLinkID, oAccount, wDropID);
                    oInfo.m_nGold += oDrop.m_nGold;
                    oInfo.m_oItems.AddRange(oDrop.m_oItems);
                }
            }
            return oInfo;
        }

        private ECliRetCode SaoDangTaoHua()
        {
            TaoHuaData oData = m_oMapAccountInfo[CurAccountID()].m_oAccountMainData.m_oTaoHuaData;
            if (oData.m_dwWeekPassTimes < 1 || oData.m_dwPlayedCount >= 10)
            {
                return ECliRetCode.ECRC_SAODANG_NEED_PASS;
            }
            oData.m_oEnemys.ForEach(e => e.m_bBeated = true);
            oData.m_dwPlayedCount = 10;
            return ECliRetCode.ECRC_SUCCESS;
        }
    }
}
