// Part of the game-server stand-in: the queues (tian ti, 3v3, the guard group), the guard groups and 3v3 teams, and the
// shen diao's map copy teams, held for each account. One matcher serves every queue of Tables/queue/QueueConfig.txt:
//   RpcC2MReq_QueueApply (tian ti), PtcC2MReq_ApplyPK3V3Queue (3v3), RpcC2MReq_DefendKaiFengMatch (the guard group)
//                          a queue row of the type asked for (else ECRC_QUEUE_CANNOT_FIND_QUEUE; the guard group's match
//                          without a group ECRC_QUEUE_NO_GROUP) is matched at once with one opponent: another held
//                          account, else the settings' queue opponent; PtcM2CReq_QueueEnterSceneConfirm (queue id: the
//                          queue type << 16 | the row) lists the account (team 1) and the opponent (team 2; the guard
//                          group lists its own members only)
//   PtcC2MAck_QueueEnterSceneConfirm, PtcC2MReq_GroupChallengeReady   the match's accept (or the group's ready) enters
//                          the row's map with the account's heroes: a fight against the opponent's heroes, the guard
//                          group's map as a room of its waves; a reject drops the match, as does a QueueCancel (289, 275)
//                          before it. The client fights the map as an arena's (tian ti's by the auto-play state the
//                          account holds) or a room's and ends it itself: its PtcC2GReq_FinishArena moves no arena rank
//   PtcC2BReq_ApplyPK2V2Queue   a 2v2 row (else ECRC_QUEUE_CANNOT_FIND_QUEUE) is matched the same way: its pick
//                          (PtcB2CNtf_ReadyPick2V2Hero, the account blue, the opponent red, both's heroes to pick from;
//                          PtcB2CNtf_StartPick2V2Hero, the account's turn; PtcC2BReq_GetPick2V2HeroStatus sends it again);
//                          RpcC2BReq_Pick2V2Hero picks the hero at its position for the account and the opponent picks
//                          the next one left (PtcB2CNtf_PK2V2HeroStatus each, then PtcB2CNtf_PK2V2FightReady); the
//                          team's ready (PtcC2BReq_TeamReady) enters the row's map, the picked hero against the opponent's;
//                          RpcC2BReq_Select2V2Hero tells the account's selection (PtcB2CNtf_Select2V2Hero) and
//                          PtcC2BReq_Deselect2V2Hero drops it (PtcB2CNtf_Deselect2v2Hero)
//   RpcC2MReq_CreateGroup, RpcC2MReq_CreateCollection   the group (3v3 team) made, led by the account, told in
//                          PtcM2CNtf_MyCollection; RpcC2MReq_GetMyGroup answers with it (ECRC_GUILD_NOT_IN_GROUP if none)
//   shen diao              PtcC2GReq_CreateMapCopyTeam makes the account's team for the row; PtcC2BReq_FindMapCopyTeam
//                          lists the opponent's team of the row, which PtcC2GReq_JoinMapCopyTeam joins (each told in
//                          PtcM2CNtf_TeamFullData); PtcC2BReq_StartMapCopyTeam enters the team's row's map with the
//                          heroes PtcC2GReq_TeamMapCopyHero chose (else the account's)
using System.Collections.Generic;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // A match offered: the queue row, the scene the confirm named and the opponent.
        private class CQueueMatch
        {
            public QueueCfg m_oQueueCfg;
            public ulong m_qwSceneID;
            public AccountInfo m_oEnemy;
            // A 2v2's pick, and the account's picked heroes.
            public PtcB2CNtf_ReadyPick2V2Hero m_oPick;
            public List<uint> m_oHeroes;
        }

        private Dictionary<ulong, CQueueMatch> m_oMapAccountMatch = new Dictionary<ulong, CQueueMatch>();
        // The groups (guard groups, 3v3 teams) each account made, by type: their names.
        private Dictionary<(ulong, ECollectionType), string> m_oMapAccountGroup = new Dictionary<(ulong, ECollectionType), string>();
        // The map copy team each account is in, and the heroes it chose.
        private Dictionary<ulong, TeamData> m_oMapAccountTeam = new Dictionary<ulong, TeamData>();
        private Dictionary<ulong, List<uint>> m_oMapAccountTeamHeroes = new Dictionary<ulong, List<uint>>();
        private AccountInfo m_oQueueOpponent;

        private void RegisterQueueHandlers(CServerProtocolCfgMgr oCfgMgr)
        {
            SecurityElement oOpponent = SecurityParser.FirstChildElement(SecurityParser.FirstChildElement(m_oSettings, "queue"), "opponent");
            m_oQueueOpponent = SettingsAccount(oOpponent);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MAck_QueueEnterSceneConfirm.PROTOCOL_TYPE, (id, p, r) => ConfirmMatch(((PtcC2MAck_QueueEnterSceneConfirm)p).m_bAccepted));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_QueueCancel.PROTOCOL_TYPE, (id, p, r) => AnswerQueue((CData)p, null));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_GroupChallengeReady.PROTOCOL_TYPE, (id, p, r) => ConfirmMatch(((PtcC2MReq_GroupChallengeReady)p).m_bIsReady));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_TeamReady.PROTOCOL_TYPE, (id, p, r) => ConfirmMatch(((PtcC2BReq_TeamReady)p).m_bReady));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_Deselect2V2Hero.PROTOCOL_TYPE, (id, p, r) => m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_Deselect2v2Hero { m_qwAccountID = CurAccountID() }, 0, true));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_GetPick2V2HeroStatus.PROTOCOL_TYPE, (id, p, r) => SendPick(m_oMapAccountMatch.GetValueOrDefault(CurAccountID())));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_JoinMapCopyTeam.PROTOCOL_TYPE, (id, p, r) => JoinMapCopyTeam(OpponentTeam(((PtcC2GReq_JoinMapCopyTeam)p).m_wQueueCfgID)));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_TeamMapCopyHero.PROTOCOL_TYPE, (id, p, r) => m_oMapAccountTeamHeroes[CurAccountID()] = ((PtcC2GReq_TeamMapCopyHero)p).m_oVecHeroID);
        }

        // A request of a queue, group or team (an RPC's argument and result, or a request protocol and its answer).
        private void AnswerQueue(CData oRequest, CData oAnswer)
        {
            ulong qwAccountID = CurAccountID();
            AccountInfo oAccount = m_oMapAccountInfo[qwAccountID];
            string strGroup;
            bool bGroup = m_oMapAccountGroup.TryGetValue((qwAccountID, ECollectionType.COLLECTION_DEFEND_KAIFENG), out strGroup);
            switch (oRequest)
            {
                case QueueApplyArg oArg:
                    ((QueueApplyRes)oAnswer).m_eErrorCode = OfferMatch(qwAccountID, m_oTableMgr.QueueTable.GetQueueCfg(oArg.m_wQueueCfgID), oArg.m_eQueueType);
                    break;
                case PtcC2MReq_ApplyPK3V3Queue oReq:
                    ((PtcM2CAck_ApplyPK3V3Queue)oAnswer).m_eCliRetCode = OfferMatch(qwAccountID, m_oTableMgr.QueueTable.GetQueueCfg(oReq.m_wQueueCfgID), EQueueType.EQT_PK3V3);
                    break;
                case QueueCancelArg:
                case PtcC2MReq_QueueCancel:
                    m_oMapAccountMatch.Remove(qwAccountID);
                    break;
                case PtcC2BReq_ApplyPK2V2Queue oReq:
                    ((PtcB2CAck_ApplyPK2V2Queue)oAnswer).m_eCliRetCode = OfferMatch(qwAccountID, m_oTableMgr.QueueTable.GetQueueCfg(oReq.m_wQueueCfgID), EQueueType.EQT_PK2V2);
                    break;
                case Pick2V2HeroArg oArg:
                    PickHero(qwAccountID, oArg.m_nPosition);
                    break;
                case Select2V2HeroArg oArg:
                    m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_Select2V2Hero { m_qwAccountID = qwAccountID, m_nPosition = oArg.m_nPosition }, 0, true);
                    break;
                case DefendKaiFengMatchArg:
                    ((DefendKaiFengMatchRes)oAnswer).m_eResult = bGroup ? OfferMatch(qwAccountID, QueueOfType(EQueueType.EQT_GUILD_TEAM), EQueueType.EQT_GUILD_TEAM) : ECliRetCode.ECRC_QUEUE_NO_GROUP;
                    break;
                case CreateGroupArg oArg:
                    MakeGroup(oAccount, ECollectionType.COLLECTION_DEFEND_KAIFENG, oArg.m_strGroupName);
                    break;
                case CreateCollectionArg oArg:
                    MakeGroup(oAccount, oArg.m_eCollectionType, oArg.m_strCollectionName);
                    break;
                case GetMyGroupArg:
                    GetMyGroupRes oRes = (GetMyGroupRes)oAnswer;
                    oRes.m_eResult = bGroup ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_GUILD_NOT_IN_GROUP;
                    if (bGroup)
                    {
                        oRes.m_strGroupName = strGroup;
                        oRes.m_qwLeaderID = qwAccountID;
                        AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
                        oRes.m_oMemberList.Add(new GroupMemberDetail { m_qwAccountID = qwAccountID, m_strAccountName = oSummary.m_strName, m_wLevel = oSummary.m_wLevel });
                    }
                    break;
                case PtcC2GReq_CreateMapCopyTeam oReq:
                    JoinMapCopyTeam(new TeamData { m_dwTeamID = (uint)qwAccountID, m_qwTeamLeaderID = qwAccountID, m_oTeamSetting = new TeamSetting { m_wQueueCfgID = oReq.m_wQueueCfgID } });
                    break;
                case PtcC2BReq_FindMapCopyTeam oReq:
                    ((PtcB2CAck_FindMapCopyTeam)oAnswer).m_oVecTeamData.Add(OpponentTeam(oReq.m_wQueueCfgID));
                    break;
                case PtcC2BReq_StartMapCopyTeam:
                    TeamData oTeam;
                    if (m_oMapAccountTeam.TryGetValue(qwAccountID, out oTeam))
                    {
                        List<uint> oHeroes;
                        m_oMapAccountTeamHeroes.TryGetValue(qwAccountID, out oHeroes);
                        EnterMap((ushort)m_oTableMgr.QueueTable.GetQueueCfg(oTeam.m_oTeamSetting.m_wQueueCfgID).m_oVecMapID[0], oHeroes ?? oAccount.m_oAccountSummary.m_oHeroList.Keys.ToList());
                    }
                    break;
            }
        }

        // The queue table's (first) row of the type.
        private QueueCfg QueueOfType(EQueueType eType)
        {
            return m_oTableMgr.QueueTable.GetAllQueueCfg().Values.FirstOrDefault(c => c.m_eQueueType == eType);
        }

        // The match of a queue row: the account and its opponent, offered in PtcM2CReq_QueueEnterSceneConfirm.
        private ECliRetCode OfferMatch(ulong qwAccountID, QueueCfg oQueueCfg, EQueueType eType)
        {
            if (oQueueCfg == null || oQueueCfg.m_eQueueType != eType)
            {
                return ECliRetCode.ECRC_QUEUE_CANNOT_FIND_QUEUE;
            }
            CQueueMatch oMatch = new CQueueMatch { m_oQueueCfg = oQueueCfg, m_qwSceneID = m_qwNextSceneID++ };
            oMatch.m_oEnemy = m_oMapAccountInfo.Values.FirstOrDefault(a => a.m_qwAccountID != qwAccountID) ?? m_oQueueOpponent;
            m_oMapAccountMatch[qwAccountID] = oMatch;
            if (eType == EQueueType.EQT_PK2V2)
            {
                StartPick(m_oMapAccountInfo[qwAccountID], oMatch);
                return ECliRetCode.ECRC_SUCCESS;
            }
            PtcM2CReq_QueueEnterSceneConfirm oPtc = new PtcM2CReq_QueueEnterSceneConfirm { m_dwQueueID = (uint)eType << 16 | oQueueCfg.m_wQueueCfgID, m_qwSceneID = oMatch.m_qwSceneID };
            oPtc.m_oVecRoleQueueData.Add(RoleQueue(m_oMapAccountInfo[qwAccountID], 1));
            if (eType != EQueueType.EQT_GUILD_TEAM)
            {
                oPtc.m_oVecRoleQueueData.Add(RoleQueue(oMatch.m_oEnemy, 2));
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oPtc, 0, true);
            Log("account {0} matched in queue {1} with {2}", qwAccountID, oQueueCfg.m_wQueueCfgID, oMatch.m_oEnemy.m_qwAccountID);
            return ECliRetCode.ECRC_SUCCESS;
        }

        private static RoleQueueData RoleQueue(AccountInfo oAccount, ushort wTeamID)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            RoleQueueData oData = new RoleQueueData { m_wZoneID = oSummary.m_wSrcZoneID, m_qwAccountID = oAccount.m_qwAccountID, m_strName = oSummary.m_strName, m_wLevel = oSummary.m_wLevel, m_wTeamID = wTeamID };
            oData.m_oVecHeroQueueData.AddRange(oAccount.m_oAccountSummary.m_oHeroList.Values.Select(h => new HeroQueueData { m_dwHeroID = h.m_dwTemplateID, m_dwStarLevel = h.m_wStarLevel, m_wKungfuLevel = h.m_wKungfuLevel, m_wLevel = h.m_wLevel }));
            return oData;
        }

        // The offered match accepted (entered) or rejected (dropped).
        private void ConfirmMatch(bool bAccepted)
        {
            ulong qwAccountID = CurAccountID();
            CQueueMatch oMatch;
            if (!m_oMapAccountMatch.TryGetValue(qwAccountID, out oMatch))
            {
                return;
            }
            m_oMapAccountMatch.Remove(qwAccountID);
            if (!bAccepted)
            {
                return;
            }
            ushort wMapID = (ushort)oMatch.m_oQueueCfg.m_oVecMapID[0];
            List<uint> oHeroes = oMatch.m_oHeroes ?? m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oHeroList.Keys.Take(4).ToList();
            if (m_oTableMgr.MapLogicCfgTable.GetMapLogicCfg(m_oTableMgr.MapCfgTable.GetMapCfg(wMapID).m_eMapType).m_bIsArenaScene)
            {
                SendEnterScene(qwAccountID, wMapID, oHeroes, new List<CQueueTeamInfo>(), oMatch.m_oEnemy);
            }
            else
            {
                EnterMap(wMapID, oHeroes);
            }
        }

        // A 2v2's pick: the account blue, the opponent red, both's heroes to pick from; the account picks first.
        private void StartPick(AccountInfo oAccount, CQueueMatch oMatch)
        {
            PtcB2CNtf_ReadyPick2V2Hero oPick = oMatch.m_oPick = new PtcB2CNtf_ReadyPick2V2Hero { m_dwMatchID = (uint)oMatch.m_qwSceneID, m_dwPickStage = 1, m_dwServerTime = CSecTime.GetCurTime().GetTimeSec() };
            oPick.m_qwBlueAccountID1 = oAccount.m_qwAccountID;
            oPick.m_strBlueAccountName1 = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oPick.m_qwRedAccountID1 = oMatch.m_oEnemy.m_qwAccountID;
            oPick.m_strRedAccountName1 = oMatch.m_oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oPick.m_oHeroStatus.AddRange(oAccount.m_oAccountSummary.m_oHeroList.Keys.Concat(oMatch.m_oEnemy.m_oAccountSummary.m_oHeroList.Keys).Distinct().Select(id => new PK2V2Hero { m_dwHeroID = id }));
            oPick.m_oStartPickAccountID.Add(oAccount.m_qwAccountID);
            SendPick(oMatch);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_StartPick2V2Hero { m_dwPickStage = 1, m_oPickAccountID = new List<ulong> { oAccount.m_qwAccountID }, m_dwServerTime = oPick.m_dwServerTime }, 0, true);
        }

        private void SendPick(CQueueMatch oMatch)
        {
            if (oMatch != null && oMatch.m_oPick != null)
            {
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oMatch.m_oPick.Clone() as PtcB2CNtf_ReadyPick2V2Hero, 0, true);
            }
        }

        // The account's pick of the hero at the position (one not picked), then the opponent's of the next one left; the
        // fight is ready.
        private void PickHero(ulong qwAccountID, int nPosition)
        {
            CQueueMatch oMatch = m_oMapAccountMatch.GetValueOrDefault(qwAccountID);
            List<PK2V2Hero> oHeroes = oMatch?.m_oPick?.m_oHeroStatus;
            if (oHeroes == null || nPosition < 0 || nPosition >= oHeroes.Count || oHeroes[nPosition].m_eHeroStatus != E2V2HeroStatus.EVHS_NORMAL)
            {
                return;
            }
            int nEnemyPosition = oHeroes.FindIndex(h => h.m_eHeroStatus == E2V2HeroStatus.EVHS_NORMAL && h != oHeroes[nPosition]);
            foreach ((int nPicked, E2V2HeroStatus eStatus, ulong qwPicker) in new[] { (nPosition, E2V2HeroStatus.EVHS_BLUE1_PICK, qwAccountID), (nEnemyPosition, E2V2HeroStatus.EVHS_RED1_PICK, oMatch.m_oEnemy.m_qwAccountID) })
            {
                oHeroes[nPicked].m_eHeroStatus = eStatus;
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_PK2V2HeroStatus { m_qwAccountID = qwPicker, m_dwHeroID = oHeroes[nPicked].m_dwHeroID, m_eHeroStatus = eStatus, m_nPosition = nPicked }, 0, true);
            }
            oMatch.m_oHeroes = new List<uint> { oHeroes[nPosition].m_dwHeroID };
            HeroInfo oEnemyHero = new HeroInfo { m_dwTemplateID = oHeroes[nEnemyPosition].m_dwHeroID, m_wLevel = 1, m_wStarLevel = 1, m_wKungfuLevel = (ushort)EQuality.QUALITY_WHITE };
            oEnemyHero.m_oSkillLevel.Add(new SkillInfo { m_wSkillGroupID = 1, m_wSkillLevel = 1 });
            AccountInfo oEnemy = new AccountInfo { m_qwAccountID = oMatch.m_oEnemy.m_qwAccountID };
            oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = oMatch.m_oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oEnemy.m_oAccountSummary.m_oHeroList[oEnemyHero.m_dwTemplateID] = oEnemyHero;
            oMatch.m_oEnemy = oEnemy;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcB2CNtf_PK2V2FightReady { m_dwServerTime = CSecTime.GetCurTime().GetTimeSec() }, 0, true);
        }

        // A group led by the account, its only member (PtcM2CNtf_MyCollection).
        private void MakeGroup(AccountInfo oAccount, ECollectionType eType, string strName)
        {
            m_oMapAccountGroup[(oAccount.m_qwAccountID, eType)] = strName;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, MyGroup(oAccount, strName), 0, true);
        }

        private static PtcM2CNtf_MyCollection MyGroup(AccountInfo oAccount, string strName)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            PtcM2CNtf_MyCollection oPtc = new PtcM2CNtf_MyCollection { m_qwLeaderID = oAccount.m_qwAccountID, m_strCollectionName = strName };
            oPtc.m_oMembers.Add(new CollectionClientMember { m_qwAccountID = oAccount.m_qwAccountID, m_strAccountName = oSummary.m_strName, m_wLevel = oSummary.m_wLevel });
            return oPtc;
        }

        // The opponent's map copy team of a queue row, led by it.
        private TeamData OpponentTeam(ushort wQueueCfgID)
        {
            TeamData oTeam = new TeamData { m_dwTeamID = (uint)m_oQueueOpponent.m_qwAccountID, m_qwTeamLeaderID = m_oQueueOpponent.m_qwAccountID, m_oTeamSetting = new TeamSetting { m_wQueueCfgID = wQueueCfgID } };
            oTeam.m_strTeamName = m_oQueueOpponent.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oTeam.m_oAllMemberInfo.Add(TeamMember(m_oQueueOpponent));
            oTeam.m_oTeamLeaderMemberData = oTeam.m_oAllMemberInfo[0];
            return oTeam;
        }

        // The account joins the map copy team (told in PtcM2CNtf_TeamFullData).
        private void JoinMapCopyTeam(TeamData oTeam)
        {
            ulong qwAccountID = CurAccountID();
            oTeam.m_oAllMemberInfo.Add(TeamMember(m_oMapAccountInfo[qwAccountID]));
            foreach (TeamMemberData oMember in oTeam.m_oAllMemberInfo)
            {
                oTeam.m_oTeamSetting.m_oMapAccountTeamSetting[oMember.m_qwRoleID] = new AccountTeamSetting { m_wMaxQueueCfgID = oTeam.m_oTeamSetting.m_wQueueCfgID };
            }
            m_oMapAccountTeam[qwAccountID] = oTeam;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamFullData { m_oTeamData = oTeam, m_eTeamType = ETeamType.ETT_MAP_COPY_TEAM, m_bHasTeam = true }, 0, true);
        }
    }
}
