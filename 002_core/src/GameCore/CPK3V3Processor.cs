/*
 * Client-side state and request helpers for the 3v3 mode. It keeps the current season pair, cached
 * rank numbers and the two team rosters, and turns UI actions into protocol or RPC sends through
 * the core. Season lookups read the account summary using the pair stored by UpdatePK3V3Season, so
 * that call must come first for GetPK3V3SeasonInfo to match anything. Score-tier lookups read the
 * score-level table and leave the points to the next tier in RemainScore as a side effect. When
 * the queue confirms scene entry, OnQueueEnterSceneConfirm splits the players into TeamList1 (own
 * team) and TeamList2, which IsUnitBelongToTeam and GetTeamID then read.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CPK3V3Processor
    {
        private CCore m_pCore;

        /// <summary>
        /// Set only as a side effect of GetPK3V3ScoreLevelCfg, and only when a higher tier exists;
        /// holds the points still needed to reach the next tier.
        /// </summary>
        private uint m_dwRemainScore = 0;
        /// <summary>
        /// Season pair set by UpdatePK3V3Season and matched against the account's season list; both
        /// start at 0.
        /// </summary>
        private uint m_dwPK3V3Nian = 0;
        private uint m_dwPK3V3Season = 0;
        /// <summary>
        /// Rank caches have no writer in this class other than their public setters.
        /// </summary>
        private uint m_dwAllServerRank = 0;
        private uint m_dwLocalServerRank = 0;

        public PtcG2CNtf_PK3V3SeasonResult PK3V3BattleResult = new PtcG2CNtf_PK3V3SeasonResult();

        /// <summary>
        /// Filled by OnQueueEnterSceneConfirm: TeamList1 holds the local player's team, TeamList2
        /// everyone else.
        /// </summary>
        public List<RoleQueueData> TeamList1 = new List<RoleQueueData>();
        public List<RoleQueueData> TeamList2 = new List<RoleQueueData>();

        public bool InPK3V3 = false;
        public bool IsPK3V3 = false;

        public PtcM2CNtf_MyCollection TeamInfo;

        public CPK3V3Processor(CCore pCore)
        {
            m_pCore = pCore;
        }

        public void UpdatePK3V3Season(uint dwPK3V3Nian, uint dwPK3V3Season)
        {
            m_dwPK3V3Nian = dwPK3V3Nian;
            m_dwPK3V3Season = dwPK3V3Season;
        }

        /// <summary>
        /// Open only when today's weekday, as a DayOfWeek number (Sunday = 0 through Saturday = 6),
        /// is listed in global config 1 and the current time falls in one of the daily "start-end"
        /// sections. Start is inclusive and end exclusive: for "10:00-12:00", 10:00:00 counts as
        /// open and 12:00:00 as closed. A section whose end is earlier than its start, such as one
        /// running past midnight, never matches, and a section without '-' makes times[1] throw.
        /// </summary>
        public bool DuringOpenTime()
        {
            DateTime curDate = m_pCore.GetRoughCurrentServerDateTime();
            List<uint> weekDays = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oPK3V3SeasonEveryWeekTime;
            if (!weekDays.Contains((uint)(int)curDate.DayOfWeek))
            {
                return false;
            }

            List<string> timeSections = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oPK3V3SeasonEveryDayOpenTime;
            foreach (var tim in timeSections)
            {
                string[] times = tim.Split('-');

                TimeSpan startTime = TimeSpan.Parse(times[0]);
                TimeSpan endTime = TimeSpan.Parse(times[1]);
                // The time of day is read again for each section instead of being taken from
                // curDate.
                TimeSpan curTime = m_pCore.GetRoughCurrentServerDateTime().TimeOfDay;
                bool start = (curTime - startTime).Ticks >= 0;
                bool end = (endTime - curTime).Ticks > 0;

                if (start && end)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Returns the account's entry for the stored season pair, or null when none matches, which
        /// includes the case where UpdatePK3V3Season was never called and no entry has the pair
        /// 0/0.
        /// </summary>
        public PK3V3SeasonInfo GetPK3V3SeasonInfo()
        {
            PK3V3Info pK3V3Info = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oPK3V3Info;
            for (int i = 0; i < pK3V3Info.m_oVecPK3V3SeasonInfo.Count; i++)
            {
                if (pK3V3Info.m_oVecPK3V3SeasonInfo[i].m_dwPK3V3Nian == m_dwPK3V3Nian &&
                    pK3V3Info.m_oVecPK3V3SeasonInfo[i].m_dwPK3V3Season == m_dwPK3V3Season)
                {
                    return pK3V3Info.m_oVecPK3V3SeasonInfo[i];
                }
            }
        
            return null;
        }

        /// <summary>
        /// Walks tiers in ascending key order and keeps the last tier whose minimum score is at or
        /// below the score; the early break picks the right tier only when minimums rise with the
        /// keys. Example with minimums 0, 100, 300 and score 150: the 100 tier is returned and
        /// RemainScore becomes 150. A score below the first minimum returns a blank config; a score
        /// at or above the last minimum returns the top tier and leaves RemainScore at its previous
        /// value.
        /// </summary>
        public PK3V3ScoreLevelCfg GetPK3V3ScoreLevelCfg(uint dwPK3V3Score)
        {
            SortedDictionary<uint, PK3V3ScoreLevelCfg> oScoreLevels = m_pCore.TableMgr.PK3V3ScoreLevelTable.GetAllPK3V3ScoreLevelCfg();
            // Default result when no tier's minimum has been reached.
            PK3V3ScoreLevelCfg oPK3V3PointLevel = new PK3V3ScoreLevelCfg();
            foreach (KeyValuePair<uint, PK3V3ScoreLevelCfg> item in oScoreLevels)
            {
                if (dwPK3V3Score < item.Value.m_dwMinScore)
                {
                    m_dwRemainScore = item.Value.m_dwMinScore - dwPK3V3Score;
                    break;
                }

                oPK3V3PointLevel = item.Value;
            }
            return oPK3V3PointLevel;
        }       

        /// <summary>
        /// 获取所有PK3V3等级升级的信息
        /// </summary>
        public SortedDictionary<uint, PK3V3ScoreLevelCfg> GetAllPK3V3LevelupRewardCfg()
        {
            // Results go into a separate dictionary, so this method does not modify the table's
            // collection.
            SortedDictionary<uint, PK3V3ScoreLevelCfg> oPK3V3Levels = m_pCore.TableMgr.PK3V3ScoreLevelTable.GetAllPK3V3ScoreLevelCfg();
            SortedDictionary<uint, PK3V3ScoreLevelCfg> sPK3V3levels = new SortedDictionary<uint, PK3V3ScoreLevelCfg>();
            int nCount = 0;
            foreach (KeyValuePair<uint, PK3V3ScoreLevelCfg> item in oPK3V3Levels)
            {
                if (nCount == 0)
                {
                    sPK3V3levels.Add(item.Key, item.Value);
                }
                // The first tier is always added once; later tiers are added only if they have a drop.
                else if (item.Value.m_dwLevelUpRewardDropID > 0)
                {
                    sPK3V3levels.Add(item.Key, item.Value);
                }
                nCount++;
            }
            return sPK3V3levels;
        }

        /// <summary>
        /// The send result is discarded; nothing here waits for or stores the reply.
        /// </summary>
        public void ReqFlushPK3V3Rank()
        {
            PtcC2MReq_GetPK3V3Rank oMessage = (PtcC2MReq_GetPK3V3Rank)m_pCore.GetSendProtocolTemplate((ushort)EMessageProtocolCodeDef.MESSAGE_GET_PK3V3_RANK);

            m_pCore.SendProtocol(oMessage, false);
        }

        /// <summary>
        /// Builds a fresh protocol object rather than using the core template as the other sends
        /// do; only the queue config ID is set.
        /// </summary>
        public void ApplyPK3V3Queue(ushort wQueueCfgID)
        {
            PtcC2MReq_ApplyPK3V3Queue ptc = new PtcC2MReq_ApplyPK3V3Queue();
            ptc.m_wQueueCfgID = wQueueCfgID;
            m_pCore.SendProtocol(ptc, false);
        }

        public void ReqQueueList()
        {
            GetQueueListArg oArg = (GetQueueListArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_C2M_REQ_GET_QUEUELIST);
            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_C2M_REQ_GET_QUEUELIST, oArg);
        }

        /// <summary>
        /// Accept and reject send the same confirm message and differ only in m_bAccepted; the
        /// scene ID and cross-server flag are passed back as given.
        /// </summary>
        public void AcceptEnterScene(ulong qwSceneID, bool bIsCrossServer)
        {
            PtcC2MAck_QueueEnterSceneConfirm ptc = (PtcC2MAck_QueueEnterSceneConfirm)m_pCore.GetSendProtocolTemplate((UInt16)EMessageProtocolCodeDef.MESSAGE_QUEUE_ENTER_SCENE_CONFIRM);
            ptc.m_bAccepted = true;
            ptc.m_bIsCrossServer = bIsCrossServer;
            ptc.m_qwSceneID = qwSceneID;

            m_pCore.SendProtocol(ptc, false);
        }

        public void RejectEnterScene(ulong qwSceneID, bool bIsCrossServer)
        {
            PtcC2MAck_QueueEnterSceneConfirm ptc = (PtcC2MAck_QueueEnterSceneConfirm)m_pCore.GetSendProtocolTemplate((UInt16)EMessageProtocolCodeDef.MESSAGE_QUEUE_ENTER_SCENE_CONFIRM);
            ptc.m_bAccepted = false;
            ptc.m_bIsCrossServer = bIsCrossServer;
            ptc.m_qwSceneID = qwSceneID;

            m_pCore.SendProtocol(ptc, false);
        }

        /// <summary>
        /// Cancels through the RPC path with the 3v3 queue type, unlike CancelTeamMatch, which
        /// sends a queue-cancel protocol.
        /// </summary>
        public void CancelPK3V3Queue(ushort wQueueCfgID)
        {
            QueueCancelArg oArg = (QueueCancelArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_CANCEL);
            oArg.m_wQueueCfgID = wQueueCfgID;
            oArg.m_eQueueType = EQueueType.EQT_PK3V3;
            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_CANCEL, oArg);
        }

        /// <summary>
        /// Requests dwCount entries of the all-server top list starting at qwBeginAccountID; the
        /// local-server variant below differs only in the RPC ID.
        /// </summary>
        public void ReqPK3V3AllServerTop(ulong qwBeginAccountID, uint dwCount)
        {
            PK3V3TopAccountArg oArg = (PK3V3TopAccountArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_PK3V3ALLSERVERTOP);

            oArg.m_qwBeginAccountID = qwBeginAccountID;
            oArg.m_dwCount = dwCount;
            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_PK3V3ALLSERVERTOP, oArg);
        }

        public void ReqPK3V3LocalServerTop(ulong qwBeginAccountID, uint dwCount)
        {
            PK3V3TopAccountArg oArg = (PK3V3TopAccountArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_PK3V3LOCALSERVERTOP);

            oArg.m_qwBeginAccountID = qwBeginAccountID;
            oArg.m_dwCount = dwCount;
            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_PK3V3LOCALSERVERTOP, oArg);
        }

        public uint RemainScore
        {
            get { return m_dwRemainScore; }
        }

        public uint PK3V3Nian
        {
            get { return m_dwPK3V3Nian; }
        }

        public uint PK3V3Season
        {
            get { return m_dwPK3V3Season; }
        }

        public uint AllServerRank
        {
            get { return m_dwAllServerRank; }
            set { m_dwAllServerRank = value; }
        }

        public uint LocalServerRank
        {
            get { return m_dwLocalServerRank; }
            set { m_dwLocalServerRank = value; }
        }

        /// <summary>
        /// The collection calls here each tag their argument with COLLECTION_BATTLE_FIELD and
        /// return whatever CallRpc returns.
        /// </summary>
        public bool SetPK3V3HeroID(uint heroID)
        {
            SetDefendHeroArg arg = new SetDefendHeroArg();
            arg.m_dwHeroID = heroID;
            arg.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;

            return m_pCore.CallRpc((ushort)ERpcFunctionType.RPC_C2M_SET_DEFENDHERO, arg);
        }

        public bool GetTeams()
        {
            var arg = new GetCollectionListArg();
            arg.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;

            return m_pCore.CallRpc((ushort)ERpcFunctionType.RPC_C2M_REQ_GET_COLLECTIONLIST, arg);
        }

        public bool CreateTeam(bool opened, string name)
        {
            var arg = new CreateCollectionArg();
            arg.m_bIsPublic = opened;
            arg.m_strCollectionName = name;
            arg.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;

            return m_pCore.CallRpc((ushort)ERpcFunctionType.RPC_C2M_REQ_CREATE_COLLECTION, arg);
        }

        public bool GetInviteList()
        {
            var arg = new GetInviteListArg();
            arg.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;
            arg.m_eTeamType = ETeamType.ETT_COLLECTION_TEAM;

            return m_pCore.CallRpc((ushort)ERpcFunctionType.RPC_C2M_REQ_GETINVITELIST, arg);
        }

        /// <summary>
        /// Stores the notify object by reference; TeamInfo has no other writer in this class.
        /// </summary>
        public void UpdateTeamInfo(PtcM2CNtf_MyCollection teamInfo)
        {
            TeamInfo = teamInfo;
        }

        /// <summary>
        /// Sends the queue cancel first and the stop-match request only if that send succeeded.
        /// Returns false when the first send fails, otherwise the result of the second send.
        /// </summary>
        public bool CancelTeamMatch()
        {
            PtcC2MReq_QueueCancel ptc = (PtcC2MReq_QueueCancel)m_pCore.GetSendProtocolTemplate((UInt16)EMessageProtocolCodeDef.MESSAGE_REQ_QUEUE_CANCEL);
            ptc.m_eQueueType = EQueueType.EQT_PK3V3;

            bool ret = m_pCore.SendProtocol(ptc, false);
            if (ret)
            {
                PtcC2MReq_StopKaiFengMatch ptc1 = (PtcC2MReq_StopKaiFengMatch)m_pCore.GetSendProtocolTemplate((UInt16)EMessageProtocolCodeDef.MESSAGE_REQ_STOP_KAIFENG_MATCH);
                return m_pCore.SendProtocol(ptc1, false);
            }

            return false;
        }

        /// <summary>
        /// Index 1 selects TeamList1 and any other value selects TeamList2; membership is matched
        /// by account ID only.
        /// </summary>
        public bool IsUnitBelongToTeam(int teamIndex, CUnit unit)
        {
            var teamList = teamIndex == 1 ? TeamList1 : TeamList2;
            for (int idx = 0; idx < teamList.Count; ++idx)
            {
                if (unit.AccountID == teamList[idx].m_qwAccountID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds both rosters from scratch. If the local account is absent from the list,
        /// myTeamID stays 0, so only entries with team ID 0 land in TeamList1. TeamList2 collects
        /// every other team, so it can hold more than one team ID.
        /// </summary>
        public void OnQueueEnterSceneConfirm(List<RoleQueueData> m_oVecRoleQueueData)
        {
            TeamList1.Clear();
            TeamList2.Clear();
            var myAccountID = m_pCore.Account.GetAccountID();
            int myTeamID = 0;
            // My team
            for (int idx = 0; idx < m_oVecRoleQueueData.Count; ++idx)
            {
                if (m_oVecRoleQueueData[idx].m_qwAccountID == m_pCore.Account.GetAccountID())
                {
                    myTeamID = m_oVecRoleQueueData[idx].m_wTeamID;
                    break;
                }
            }
            // This second pass needs myTeamID settled before any entry is placed.
            for (int idx = 0; idx < m_oVecRoleQueueData.Count; ++idx)
            {
                var itemData = m_oVecRoleQueueData[idx];
                if (myTeamID == itemData.m_wTeamID)
                {
                    TeamList1.Add(itemData);
                }
                else
                {
                    TeamList2.Add(itemData);
                }
            }
        }

        /// <summary>
        /// Get TeamID, 1, 2
        /// </summary>
        public ushort GetTeamID(int teamIndex)
        {
            // Reads the team ID from the first member; an empty roster returns 0, which cannot be
            // told apart from a real team ID of 0.
            var teamList = teamIndex == 1 ? TeamList1 : TeamList2;
            if (teamList.Count > 0)
            {
                return teamList[0].m_wTeamID;
            }
           return 0;
        }
    }
}
