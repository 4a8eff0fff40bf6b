/*
 * Client-side state and request helpers for the TianTi mode, following the same pattern as the 3v3
 * processor but with single-role queues. It keeps the current season pair, cached ranks and the
 * last matched self and enemy records, and turns UI actions into protocol or RPC sends through the
 * core. UpdateTianTiSeason sets the pair that GetTianTiSeasonInfo matches against the account
 * summary, and GetTianTiScoreLevelCfg leaves the points to the next tier in RemainScore.
 * GetLast10SeasonHistoryRank checks which of the last ten season IDs exist in the season table of
 * the chosen PK type.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// 天梯处理器
    /// </summary>
    public class CTianTiProcessor
    {
        private CCore m_pCore;

        /// <summary>
        /// Set only as a side effect of GetTianTiScoreLevelCfg, and only when a higher tier exists.
        /// </summary>
        private uint m_dwRemainScore = 0;
        private uint m_dwTianTiNian = 0;
        private uint m_dwTianTiSeason = 0;
        private uint m_dwAllServerRank = 0;
        private uint m_dwLocalServerRank = 0;

        /// <summary>
        /// Filled by OnQueueEnterSceneConfirm; both keep their old values when the list has no
        /// matching entries.
        /// </summary>
        public RoleQueueData MyInfo;

        public RoleQueueData EnemyInfo;

        public bool InTianTi = false;
        public bool IsTianTi = false;
        public PtcG2CNtf_TianTiSeasonResult TianTiBattleResult = new PtcG2CNtf_TianTiSeasonResult();

        public CTianTiProcessor(CCore pCore)
        {
            m_pCore = pCore;
        }

        public void UpdateTianTiSeason(uint dwTianTiNian, uint dwTianTiSeason)
        {
            m_dwTianTiNian = dwTianTiNian;
            m_dwTianTiSeason = dwTianTiSeason;
        }

        /// <summary>
        /// Same weekday and section check as the 3v3 version, with two differences: the start is
        /// exclusive, so for "10:00-12:00" exactly 10:00:00 is still closed, and the time of day
        /// comes from the single curDate read. Windows crossing midnight never match, and a section
        /// without '-' throws.
        /// </summary>
        public bool DuringOpenTime()
        {
            DateTime curDate = m_pCore.GetRoughCurrentServerDateTime();
            List<uint> weekDays = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oTianTiSeasonEveryWeekTime;
            if (!weekDays.Contains((uint)(int)curDate.DayOfWeek))
            {
                return false;
            }

            List<string> timeSections = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oTianTiSeasonEveryDayOpenTime;
            foreach (var tim in timeSections)
            {
                string[] times = tim.Split('-');

                TimeSpan startTime = TimeSpan.Parse(times[0]);
                TimeSpan endTime = TimeSpan.Parse(times[1]);
                TimeSpan curTime = curDate.TimeOfDay;
                bool start = (curTime - startTime).Ticks > 0;
                bool end = (endTime - curTime).Ticks > 0;

                if (start && end)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Null when no account entry matches the stored pair.
        /// </summary>
        public TianTiSeasonInfo GetTianTiSeasonInfo()
        {
            TianTiInfo oTianTiInfo = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oTianTiInfo;
            for (int i = 0; i < oTianTiInfo.m_oVecTianTiSeasonInfo.Count; ++i)
            {
                if (oTianTiInfo.m_oVecTianTiSeasonInfo[i].m_dwTianTiNian == m_dwTianTiNian &&
                    oTianTiInfo.m_oVecTianTiSeasonInfo[i].m_dwTianTiSeason == m_dwTianTiSeason)
                {
                    return oTianTiInfo.m_oVecTianTiSeasonInfo[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 获取天梯等级信息
        /// </summary>
        public TianTiScoreLevelCfg GetTianTiScoreLevelCfg(uint dwTianTiScore)
        {
            // Picks the last tier, in key order, whose minimum is at or below the score; e.g. with
            // minimums 0, 50, 200 and score 40 it returns the 0 tier and sets RemainScore to 10.
            // Below the first minimum a blank config is returned; at or above the top minimum the
            // top tier is returned and RemainScore keeps its old value.
            SortedDictionary<uint, TianTiScoreLevelCfg> oScoreLevels = m_pCore.TableMgr.TianTiScoreLevelTable.GetAllTianTiScoreLevelCfg();

            TianTiScoreLevelCfg oTianTiPointLevel = new TianTiScoreLevelCfg();
            
            foreach ( KeyValuePair<uint, TianTiScoreLevelCfg> item in oScoreLevels)
            {
                if (dwTianTiScore < item.Value.m_dwMinScore)
                {
                    m_dwRemainScore = item.Value.m_dwMinScore - dwTianTiScore;
                    break;
                }

                oTianTiPointLevel = item.Value;       
            }
            return oTianTiPointLevel;
        }

        /// <summary>
        /// 获取所有天梯等级升级的信息
        /// </summary>
        public SortedDictionary<uint, TianTiScoreLevelCfg> GetAllTianTiLevelupRewardCfg()
        {
            // The result is a separate dictionary from the table's own collection.
            SortedDictionary<uint, TianTiScoreLevelCfg> oTianTiLevels = m_pCore.TableMgr.TianTiScoreLevelTable.GetAllTianTiScoreLevelCfg();
            SortedDictionary<uint, TianTiScoreLevelCfg> sTianTilevels = new SortedDictionary<uint, TianTiScoreLevelCfg>();
            int nCount = 0;
            foreach (KeyValuePair<uint, TianTiScoreLevelCfg> item in oTianTiLevels)
            {
                if(nCount == 0)
                {
                    sTianTilevels.Add(item.Key, item.Value);
                }
                // The first tier is always kept; later tiers are kept only when they have a drop.
                else if (item.Value.m_dwLevelUpRewardDropID > 0)
                {
                    sTianTilevels.Add(item.Key, item.Value);
                }
                nCount++;
            }
            return sTianTilevels;
        }

        public void ReqFlushTianTiRank()
        {
            PtcC2MReq_GetTianTiRank pct = (PtcC2MReq_GetTianTiRank)m_pCore.GetSendProtocolTemplate((UInt16)EMessageProtocolCodeDef.MESSAGE_GET_TIANTI_RANK);

            m_pCore.SendProtocol(pct, false);
        }

        /// <summary>
        /// Applies as a single-role queue entry through the RPC path.
        /// </summary>
        public void ApplySingleQueue(ushort wQueueCfgID)
        {
            var arg = (QueueApplyArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_APPLY);
            arg.m_wQueueCfgID = wQueueCfgID;
            arg.m_eQueueType = EQueueType.EQT_SINGLE;
            arg.m_eQueueItemType = EQueueItemType.EQIT_ROLE;

            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_APPLY, arg);
        }

        public void ReqQueueList()
        {
            GetQueueListArg oArg = (GetQueueListArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_C2M_REQ_GET_QUEUELIST);
            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_C2M_REQ_GET_QUEUELIST, oArg);
        }

        /// <summary>
        /// Accept and reject differ only in m_bAccepted.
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
        /// Cancel sets the single queue type but no item type, unlike the apply call.
        /// </summary>
        public void CancelSingleQueue(ushort wQueueCfgID)
        {
            var arg = (QueueCancelArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_CANCEL);
            arg.m_wQueueCfgID = wQueueCfgID;
            arg.m_eQueueType = EQueueType.EQT_SINGLE;

            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_C2M_REQ_QUEUE_CANCEL, arg);
        }

        /// <summary>
        /// Requests dwCount all-server top entries starting at qwBeginAccountID; the local-server
        /// variant differs only in the RPC ID.
        /// </summary>
        public void ReqTianTiAllServerTop(ulong qwBeginAccountID, uint dwCount)
        {
            TianTiTopAccountArg arg = (TianTiTopAccountArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_TIANTI_ALLSERVER_TOP);
            arg.m_qwBeginAccountID = qwBeginAccountID;
            arg.m_dwCount = dwCount;

            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_TIANTI_ALLSERVER_TOP, arg);
        }

        public void ReqTianTiLocalServerTop(ulong qwBeginAccountID, uint dwCount)
        {
            TianTiTopAccountArg arg = (TianTiTopAccountArg)m_pCore.GetSendProtocolTemplate((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_TIANTI_LOCALSERVER_TOP);
            arg.m_qwBeginAccountID = qwBeginAccountID;
            arg.m_dwCount = dwCount;

            m_pCore.CallRpc((UInt16)ERpcFunctionType.RPC_G2C_OP_REQ_TIANTI_LOCALSERVER_TOP, arg);
        }

        /// <summary>
        /// The caller's list is attached by reference to a new protocol object.
        /// </summary>
        public void SetTianTiHeroID(List<uint> oVecTianTiHeroID)
        {
            PtcC2GReq_SetTianTiHeroID ptc = new PtcC2GReq_SetTianTiHeroID();
            ptc.m_oVecTianTiHeroID = oVecTianTiHeroID;

            m_pCore.SendProtocol(ptc, false);
        }

        /// <summary>
        /// Every entry that is not the local account overwrites EnemyInfo, so with several
        /// opponents the last one in the list wins. Neither field is cleared first.
        /// </summary>
        public void OnQueueEnterSceneConfirm(List<RoleQueueData> m_oVecRoleQueueData)
        {
            for (int idx = 0; idx < m_oVecRoleQueueData.Count; ++idx)
            {
                if (m_oVecRoleQueueData[idx].m_qwAccountID == m_pCore.Account.GetAccountID())
                {
                    MyInfo = m_oVecRoleQueueData[idx];
                }
                else
                {
                    EnemyInfo = m_oVecRoleQueueData[idx];
                }
            }
        }

        /// <summary>
        /// Casts the raw number to EPKType without checking it; a value matching no branch below
        /// yields an empty list.
        /// </summary>
        public List<uint> GetLast10SeasonHistoryRank(uint type, uint curSeasonID)
        {
            return GetLast10SeasonHistoryRank((EPKType)type, curSeasonID);
        }

        /// <summary>
        /// Collects curSeasonID, curSeasonID - 1 and so on back to nine earlier, newest first,
        /// keeping only IDs that exist in that type's season table; e.g. 12 checks 12 through 3.
        /// The subtraction is unsigned, so for curSeasonID below 9 the later IDs wrap to values
        /// near uint.MaxValue.
        /// </summary>
        private List<uint> GetLast10SeasonHistoryRank(EPKType type, uint curSeasonID)
        {
            List<uint> oHistoryList = new List<uint>();

            if (type == EPKType.PK1V1)
            {
                for (uint i = 0; i < 10; i++)
                {
                    uint id = curSeasonID - i;
                    TianTiSeason seasonTable = m_pCore.TableMgr.TianTiSeasonTable.GetTianTiSeason(id);
                    if (seasonTable != null)
                    {
                        oHistoryList.Add(id);
                    }
                }
            }
            else if (type == EPKType.PK2V2)
            {
                for (uint i = 0; i < 10; i++)
                {
                    uint id = curSeasonID - i;
                    PK2V2Season seasonTable = m_pCore.TableMgr.PK2V2SeasonTable.GetPK2V2Season(id);
                    if (seasonTable != null)
                    {
                        oHistoryList.Add(id);
                    }
                }
            }
            else if (type == EPKType.PK3V3)
            {
                for (uint i = 0; i < 10; i++)
                {
                    uint id = curSeasonID - i;
                    PK3V3Season seasonTable = m_pCore.TableMgr.PK3V3SeasonTable.GetPK3V3Season(id);
                    if (seasonTable != null)
                    {
                        oHistoryList.Add(id);
                    }
                }
            }

            return oHistoryList;
        }

        

        #region 属性集合     

        public uint RemainScore
        {
            get { return m_dwRemainScore; }
        }

        public uint TianTiNian
        {
            get { return m_dwTianTiNian; }
        }

        public uint TianTiSeason
        {
            get { return m_dwTianTiSeason; }
        }

        /// <summary>
        /// Rank caches are written only through these setters.
        /// </summary>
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
        #endregion
    }
}
