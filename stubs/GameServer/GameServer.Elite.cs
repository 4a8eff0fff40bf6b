// Part of the game-server stand-in (CGameServer): the elite match as a player, the champion and the camp war, answered
// from the held accounts, the settings' elite match and the shipped tables.
//   after the login        the elite season: the server's start's ISO week (PtcM2CNtf_EliteMatchSeason)
//   RpcC2MReq_RegisterEliteMatch   the account signed up; ECRC_ELITE_MATCH_REGISTRATION_CLOSE where elite/elitematch.txt
//                          has no match
//   RpcC2BReq_DivisionInfo         a division of the division map: its season, its signed-up accounts (qualifiers of
//                          the first group) and the settings' match playing; another division's is empty
//   RpcC2BReq_EliteMatchStatus     round 1 of the settings' match, elitematch.txt's GameSeconds left, its players on
//                          the table's red and blue teams
//   RpcC2MReq_GetEliteMatchQualifiers  the signed-up accounts and the settings' match players
//   RpcC2BReq_AddEliteMatchPlayer  a signed-up account (else ECRC_ELITE_MATCH_PLAYER_NOT_QUALIFIED) with heroes (else
//                          ECRC_ELITE_MATCH_PLAYER_HERO_EMPTY) enters the table's map as a player of its blue team
//                          beside the settings' match players
//   PtcC2BReq_FollowMatch  the follow held, answered with the followed match's players (PtcB2CNtf_EliteMatchPlayerChanged)
//   PtcC2BReq_ParticipateChampion  the account held as a champion participant
//   the champion's fight   a participant is ready to ban and pick (PtcB2CNtf_ChampionBanPickReady) against another
//                          participant, else the settings' champion opponent; RpcC2BReq_GetBanPickStatus names the sides
//                          (the account red) and the account's ban (PtcB2CNtf_StartBanHero); RpcC2BReq_BanHero bans one
//                          of the opponent's heroes (else ECRC_CHAMPION_INVALID_HERO_COUNT, ECRC_CHAMPION_NO_HERO,
//                          ECRC_CHAMPION_ALREADY_BAN; PtcB2CNtf_HeroStatus) and starts the pick (PtcM2CNtf_StartPickHero);
//                          PtcC2MReq_PickHero picks one of the account's heroes (PtcM2CNtf_PickHero, refused the same
//                          way), the opponent its first hero not banned, and the fight (PtcB2CNtf_ChampionFightReady) is
//                          entered in global.txt's ChampionMapID, the picked hero against the opponent's; its end
//                          (PtcC2GReq_FinishArena, after which the client shows its finish itself) ends the fight
//   RpcC2BReq_GetChampionCandidate, RpcC2BReq_GetChampionHeroList, RpcC2BReq_GetEliminationInfo   the participants, their
//                          heroes, and their places (the asker alive while it participates)
//   PtcC2MReq_RegisterGuildCamp    the camp held (PtcM2CAck_RegisterGuildCamp)
//   PtcC2MReq_GetCampWarInfo       the cells, Map.txt's EMT_CAMP_WAR maps from cell 1, and the account's camp
//   PtcC2GReq_EnterCellMap the cell's map entered with the request's heroes; refused (PtcM2CAck_EnterCellMap) before a
//                          camp is chosen (ECRC_CAMP_WAR_NO_CAMP) and for no such cell (ECRC_CAMP_WAR_CREATE_SCENE_FAILED)
//   RpcC2GReq_BuyCampWarReviveTimes  paid in gold at camp/globalcamp.txt's BuyReviveCost of the next buy
//                          (ECRC_TABLE_ERROR past its rows), counted on the account
using System.Collections.Generic;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The signed-up accounts of the elite match and the champion's participants, in order; each account's camp.
        private List<ulong> m_oEliteRegisters = new List<ulong>();
        private List<ulong> m_oChampions = new List<ulong>();
        private Dictionary<ulong, ECellCamp> m_oMapAccountCamp = new Dictionary<ulong, ECellCamp>();
        // A champion participant's fight: its opponent, the opponent's hero banned and the account's hero picked.
        private class CChampionFight
        {
            public AccountInfo m_oEnemy;
            public uint m_dwBanned;
            public uint m_dwPicked;
        }
        private AccountInfo m_oChampionOpponent;
        private Dictionary<ulong, CChampionFight> m_oMapAccountChampion = new Dictionary<ulong, CChampionFight>();

        // Registered before the answers by name.
        private void RegisterElite(CServerProtocolCfgMgr oCfgMgr)
        {
            SecurityElement oOpponent = SecurityParser.FirstChildElement(SecurityParser.FirstChildElement(m_oSettings, "champion"), "opponent");
            m_oChampionOpponent = SettingsAccount(oOpponent);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_FollowMatch.PROTOCOL_TYPE, OnFollowMatch);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_ParticipateChampion.PROTOCOL_TYPE, OnParticipateChampion);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_PickHero.PROTOCOL_TYPE, OnPickChampionHero);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_RegisterGuildCamp.PROTOCOL_TYPE, OnRegisterGuildCamp);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_GetCampWarInfo.PROTOCOL_TYPE, OnGetCampWarInfo);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterCellMap.PROTOCOL_TYPE, OnEnterCellMap);
        }

        // The season whose first week is the server's start's.
        private void SendEliteSeason()
        {
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_EliteMatchSeason { m_dwSeason = EliteSeason() }, 0, true);
        }

        // A season is told as its first week (ISO year and week) times 1000 (EliteProcessor.SeasonOpenTime).
        private uint EliteSeason()
        {
            CSecTime oStart = new CSecTime();
            oStart.SetTime(m_dwStartServerTime);
            return oStart.GetISOWeekDate() / 10 * 1000;
        }

        // The settings' elite match players of a team.
        private List<ulong> ElitePlayers(uint dwTeamID)
        {
            return ElitePlayerElements().Where(o => uint.Parse(o.Attribute("team")) == dwTeamID).Select(o => ulong.Parse(o.Attribute("account"))).ToList();
        }

        private IEnumerable<SecurityElement> ElitePlayerElements()
        {
            return SecurityParser.GetAllChildElement(SecurityParser.FirstChildElement(m_oSettings, "elitematch"), "player");
        }

        private AccountSummaryInfo Summary(ulong qwAccountID)
        {
            return m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oAccountSummaryInfo;
        }

        // The elite and champion RPCs and the camp war's buy, after their echo.
        private void AnswerElite(uint dwTcpLinkID, AccountInfo oAccount, CData roArg, CData roRes)
        {
            EliteMatchCfg oElite = m_oTableMgr.EliteMatchTable.GetEliteMatchCfg(1);
            switch (roArg)
            {
                case RegisterEliteMatchArg:
                    ((RegisterEliteMatchRes)roRes).m_eResult = oElite == null ? ECliRetCode.ECRC_ELITE_MATCH_REGISTRATION_CLOSE : ECliRetCode.ECRC_SUCCESS;
                    if (oElite != null && !m_oEliteRegisters.Contains(oAccount.m_qwAccountID))
                    {
                        m_oEliteRegisters.Add(oAccount.m_qwAccountID);
                    }
                    break;
                case DivisionInfoArg oArg when oArg.m_wID == 1:
                    EliteMatchDivisionInfo oInfo = ((DivisionInfoRes)roRes).m_oinfo;
                    oInfo.m_wDivisionID = oArg.m_wID;
                    oInfo.m_dwSeason = EliteSeason();
                    oInfo.m_oQualifiers[(ushort)EEliteMatchType.Group1] = new List<ulong>(m_oEliteRegisters);
                    oInfo.m_oMatchResults.Add(new EliteMatchResult { m_eType = EEliteMatchType.Group1, m_bIsPlaying = oElite != null });
                    break;
                case EliteMatchStatusArg oArg when oArg.m_wDivision == 1 && oElite != null:
                    EliteMatchStatusRes oStatus = (EliteMatchStatusRes)roRes;
                    oStatus.m_btCurrentGameRound = 1;
                    oStatus.m_dwSecondsLeft = oElite.m_dwGameSeconds;
                    oStatus.m_oGameResults.Add(new EliteMatchGameResult { m_oRedPlayers = ElitePlayers(oElite.m_dwRedTeamID), m_oBluePlayers = ElitePlayers(oElite.m_dwBlueTeamID) });
                    break;
                case GetEliteMatchQualifiersArg:
                    GetEliteMatchQualifiersRes oQualifiers = (GetEliteMatchQualifiersRes)roRes;
                    oQualifiers.m_oRegisters = m_oEliteRegisters.Select(id => new EliteMatchRegisterInfo { m_qwAccountID = id, m_strAccountName = Summary(id).m_strName, m_dwHeadImageID = Summary(id).m_dwHeadImageID }).ToList();
                    oQualifiers.m_oQualifiers = ElitePlayerElements().Select(o => new EliteMatchQualifierInfo { m_qwAccountID = ulong.Parse(o.Attribute("account")), m_strAccountName = o.Attribute("name"), m_dwHeroID = uint.Parse(o.Attribute("hero")) }).ToList();
                    break;
                case GetChampionCandidateArg:
                    ((GetChampionCandidateRes)roRes).m_oCandidates = m_oChampions.Select(id => new ChampionCandidate { m_qwAccountID = id, m_strAccountName = Summary(id).m_strName, m_dwHeadImageID = Summary(id).m_dwHeadImageID }).ToList();
                    break;
                case GetChampionHeroListArg:
                    for (int i = 0; i < m_oChampions.Count; i++)
                    {
                        ((GetChampionHeroListRes)roRes).m_oHeroList[(uint)i + 1] = new ClientHeroList { m_qwAccountID = m_oChampions[i], m_strAccountName = Summary(m_oChampions[i]).m_strName,
                            m_oHeroList = m_oMapAccountInfo[m_oChampions[i]].m_oAccountSummary.m_oHeroList.Keys.ToList() };
                    }
                    break;
                case GetEliminationInfoArg:
                    GetEliminationInfoRes oElimination = (GetEliminationInfoRes)roRes;
                    for (int i = 0; i < m_oChampions.Count; i++)
                    {
                        oElimination.m_oEliminationList[m_oChampions[i]] = new PlayerChampionInfo { m_qwAccountID = m_oChampions[i], m_strAccountName = Summary(m_oChampions[i]).m_strName, m_oPosition = new List<uint> { (uint)i + 1 } };
                    }
                    oElimination.m_dwServerTime = CSecTime.GetCurTime().GetTimeSec();
                    oElimination.m_dwMatchCount = (uint)m_oChampions.Count;
                    oElimination.m_bIsAlive = m_oChampions.Contains(oAccount.m_qwAccountID);
                    break;
                case AddEliteMatchPlayerArg oArg:
                    ECliRetCode eAdded = !m_oEliteRegisters.Contains(oArg.m_qwAccountID) || oElite == null ? ECliRetCode.ECRC_ELITE_MATCH_PLAYER_NOT_QUALIFIED
                        : oArg.m_oHeros.Count == 0 ? ECliRetCode.ECRC_ELITE_MATCH_PLAYER_HERO_EMPTY : ECliRetCode.ECRC_SUCCESS;
                    ((AddEliteMatchPlayerRes)roRes).m_eResult = eAdded;
                    if (eAdded == ECliRetCode.ECRC_SUCCESS)
                    {
                        List<CQueueTeamInfo> oTeams = ElitePlayerElements().Select(o => new CQueueTeamInfo { m_qwAccountID = ulong.Parse(o.Attribute("account")), m_strAccountName = o.Attribute("name"), m_dwBattleTeamID = uint.Parse(o.Attribute("team")) }).ToList();
                        oTeams.Add(new CQueueTeamInfo { m_qwAccountID = oArg.m_qwAccountID, m_strAccountName = Summary(oArg.m_qwAccountID).m_strName, m_dwBattleTeamID = oElite.m_dwBlueTeamID });
                        SendEnterScene(oAccount.m_qwAccountID, oElite.m_wMapID, oArg.m_oHeros, oTeams);
                    }
                    break;
                case GetBanPickStatusArg when m_oMapAccountChampion.ContainsKey(oAccount.m_qwAccountID):
                    CChampionFight oFight = m_oMapAccountChampion[oAccount.m_qwAccountID];
                    GetBanPickStatusRes oBanPick = (GetBanPickStatusRes)roRes;
                    oBanPick.m_qwRedAccountID = oAccount.m_qwAccountID;
                    oBanPick.m_strRedAccountName = Summary(oAccount.m_qwAccountID).m_strName;
                    oBanPick.m_qwBlueAccountID = oFight.m_oEnemy.m_qwAccountID;
                    oBanPick.m_strBlueAccountName = oFight.m_oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
                    oBanPick.m_dwCurrentMatch = oBanPick.m_dwMatchCount = oBanPick.m_dwBanStage = oBanPick.m_dwBanCount = 1;
                    oBanPick.m_qwBanAccountID = oAccount.m_qwAccountID;
                    oBanPick.m_bCanEnter = true;
                    m_pNetServerProcessor.Send(dwTcpLinkID, new PtcB2CNtf_StartBanHero { m_dwBanStage = 1, m_qwBanAccountID = oAccount.m_qwAccountID, m_dwBanCount = 1 }, 0, true);
                    break;
                case BanHeroArg oArg when m_oMapAccountChampion.ContainsKey(oAccount.m_qwAccountID):
                    CChampionFight oBanFight = m_oMapAccountChampion[oAccount.m_qwAccountID];
                    ECliRetCode eBanned = oArg.m_oHeroID.Count != 1 ? ECliRetCode.ECRC_CHAMPION_INVALID_HERO_COUNT : oBanFight.m_dwBanned != 0 ? ECliRetCode.ECRC_CHAMPION_ALREADY_BAN
                        : !oBanFight.m_oEnemy.m_oAccountSummary.m_oHeroList.ContainsKey(oArg.m_oHeroID[0]) ? ECliRetCode.ECRC_CHAMPION_NO_HERO : ECliRetCode.ECRC_SUCCESS;
                    ((BanHeroRes)roRes).m_eResult = eBanned;
                    if (eBanned == ECliRetCode.ECRC_SUCCESS)
                    {
                        oBanFight.m_dwBanned = oArg.m_oHeroID[0];
                        m_pNetServerProcessor.Send(dwTcpLinkID, new PtcB2CNtf_HeroStatus { m_qwAccountID = oAccount.m_qwAccountID, m_dwHeroID = oBanFight.m_dwBanned, m_eHeroStatus = EHeroStatus.EHS_RED_BAN }, 0, true);
                        m_pNetServerProcessor.Send(dwTcpLinkID, new PtcM2CNtf_StartPickHero { m_dwPickStage = 1, m_dwPickCount = 1, m_qwPickAccountID = oAccount.m_qwAccountID }, 0, true);
                    }
                    break;
                case BuyCampWarReviveTimesArg:
                    CampBossHeroInfo oCampHeroes = oAccount.m_oAccountMainData.m_oCampBossHeroList;
                    uint dwCost;
                    GlobalCampCfg oCamp = m_oTableMgr.GlobalCampTable.GetGlobalCampCfg(1);
                    ECliRetCode eResult = oCamp == null || !oCamp.m_oBuyReviveCost.TryGetValue(oCampHeroes.m_dwBuyReviveCount + 1, out dwCost) ? ECliRetCode.ECRC_TABLE_ERROR : PayGold(dwTcpLinkID, oAccount, dwCost);
                    ((BuyCampWarReviveTimesRes)roRes).m_eResult = eResult;
                    if (eResult == ECliRetCode.ECRC_SUCCESS)
                    {
                        oCampHeroes.m_dwBuyReviveCount++;
                        oCampHeroes.m_dwReviveCount++;
                    }
                    break;
            }
        }

        // The follower is told the followed match's players (the settings' elite match in division 1).
        private void OnFollowMatch(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2BReq_FollowMatch oFollow = (PtcC2BReq_FollowMatch)oProtocol;
            PtcB2CNtf_EliteMatchPlayerChanged oChanged = new PtcB2CNtf_EliteMatchPlayerChanged { m_wDivisionID = oFollow.m_wDivisionID, m_eMatchType = oFollow.m_eMatchType, m_btGameIndex = 1 };
            if (oFollow.m_wDivisionID == 1 && oFollow.m_eMatchType == EEliteMatchType.Group1)
            {
                oChanged.m_oPlayers = ElitePlayerElements().Select(o => new EliteMatchPlayerInfo { m_qwAccountID = ulong.Parse(o.Attribute("account")), m_strName = o.Attribute("name") }).ToList();
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oChanged, 0, true);
        }

        private void OnParticipateChampion(uint dwProtocolID, object oProtocol, object oExtra)
        {
            if (!m_oChampions.Contains(CurAccountID()))
            {
                m_oChampions.Add(CurAccountID());
            }
            AccountInfo oEnemy = m_oChampions.Where(id => id != CurAccountID()).Select(id => m_oMapAccountInfo[id]).FirstOrDefault() ?? m_oChampionOpponent;
            m_oMapAccountChampion[CurAccountID()] = new CChampionFight { m_oEnemy = oEnemy };
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_ChampionBanPickReady { m_dwServerTime = CSecTime.GetCurTime().GetTimeSec() }, 0, true);
        }

        // The account's pick, then the opponent's; the fight is entered, the picked hero against the opponent's.
        private void OnPickChampionHero(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            List<uint> oPicked = ((PtcC2MReq_PickHero)oProtocol).m_oHeroID;
            CChampionFight oFight;
            if (!m_oMapAccountChampion.TryGetValue(qwAccountID, out oFight))
            {
                return;
            }
            PtcM2CNtf_PickHero oAck = new PtcM2CNtf_PickHero();
            oAck.m_eResult = oPicked.Count != 1 ? ECliRetCode.ECRC_CHAMPION_INVALID_HERO_COUNT : oFight.m_dwPicked != 0 ? ECliRetCode.ECRC_CHAMPION_ALREADY_PICK
                : !m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oHeroList.ContainsKey(oPicked[0]) ? ECliRetCode.ECRC_CHAMPION_NO_HERO : ECliRetCode.ECRC_SUCCESS;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            HeroInfo oEnemyHero = oFight.m_oEnemy.m_oAccountSummary.m_oHeroList.Values.FirstOrDefault(h => h.m_dwTemplateID != oFight.m_dwBanned);
            if (oAck.m_eResult != ECliRetCode.ECRC_SUCCESS || oEnemyHero == null)
            {
                return;
            }
            oFight.m_dwPicked = oPicked[0];
            List<uint> oRed = new List<uint> { oFight.m_dwPicked }, oBlue = new List<uint> { oEnemyHero.m_dwTemplateID };
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_HeroStatus { m_qwAccountID = qwAccountID, m_dwHeroID = oFight.m_dwPicked, m_eHeroStatus = EHeroStatus.EHS_RED_PICK, m_oRedHeroList = oRed, m_oBlueHeroList = oBlue }, 0, true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_HeroStatus { m_qwAccountID = oFight.m_oEnemy.m_qwAccountID, m_dwHeroID = oEnemyHero.m_dwTemplateID, m_eHeroStatus = EHeroStatus.EHS_BLUE_PICK, m_oRedHeroList = oRed, m_oBlueHeroList = oBlue }, 0, true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_ChampionFightReady(), 0, true);
            AccountInfo oEnemy = new AccountInfo { m_qwAccountID = oFight.m_oEnemy.m_qwAccountID };
            oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = oFight.m_oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oEnemy.m_oAccountSummary.m_oHeroList[oEnemyHero.m_dwTemplateID] = oEnemyHero;
            List<CQueueTeamInfo> oTeams = new List<CQueueTeamInfo> { new CQueueTeamInfo { m_qwAccountID = qwAccountID, m_strAccountName = Summary(qwAccountID).m_strName } };
            SendEnterScene(qwAccountID, (ushort)m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwChampionMapID, oRed, oTeams, oEnemy);
        }

        // A champion fight's end drops the account's held fight; false for a scene of another map.
        private bool FinishChampion(PtcR2CNtf_EnterScene oEnter)
        {
            if (m_oTableMgr.MapCfgTable.GetMapCfg(oEnter.m_wMapID).m_eMapType != EMapType.EMT_CHAMPION)
            {
                return false;
            }
            m_oMapAccountChampion.Remove(CurAccountID());
            return true;
        }

        private void OnRegisterGuildCamp(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ECellCamp eCamp = ((PtcC2MReq_RegisterGuildCamp)oProtocol).m_eGuildCamp;
            m_oMapAccountCamp[CurAccountID()] = eCamp;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CAck_RegisterGuildCamp { m_eGuildCamp = eCamp }, 0, true);
        }

        // The camp war's cells: the map table's EMT_CAMP_WAR maps, from cell 1.
        private SortedDictionary<ushort, CellData> CampWarCells()
        {
            SortedDictionary<ushort, CellData> oCells = new SortedDictionary<ushort, CellData>();
            foreach (MapCfg oMapCfg in m_oTableMgr.MapCfgTable.GetAllMapCfg().Values.Where(o => o.m_eMapType == EMapType.EMT_CAMP_WAR))
            {
                ushort wCellID = (ushort)(oCells.Count + 1);
                oCells[wCellID] = new CellData { m_wCellID = wCellID, m_dwMapID = oMapCfg.m_wMapID };
            }
            return oCells;
        }

        private void OnGetCampWarInfo(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ECellCamp eCamp;
            m_oMapAccountCamp.TryGetValue(CurAccountID(), out eCamp);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CAck_GetCampWarInfo { m_oCellInfo = CampWarCells(), m_eSelfCamp = eCamp }, 0, true);
        }

        private void OnEnterCellMap(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2GReq_EnterCellMap oEnter = (PtcC2GReq_EnterCellMap)oProtocol;
            CellData oCell = null;
            PtcM2CAck_EnterCellMap oAck = new PtcM2CAck_EnterCellMap { m_wCellID = oEnter.m_wCellID };
            oAck.m_eResult = !m_oMapAccountCamp.ContainsKey(CurAccountID()) ? ECliRetCode.ECRC_CAMP_WAR_NO_CAMP
                : !CampWarCells().TryGetValue(oEnter.m_wCellID, out oCell) ? ECliRetCode.ECRC_CAMP_WAR_CREATE_SCENE_FAILED : ECliRetCode.ECRC_SUCCESS;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            if (oAck.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                EnterMap((ushort)oCell.m_dwMapID, oEnter.m_oHeroID);
            }
        }
    }
}
