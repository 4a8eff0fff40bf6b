/*
 * Tracks support for teams while a player watches an elite battle. The buy and info requests send
 * protocols to the server through the shared core. GetSupportDegree turns the flower and flight
 * counts held in m_pInfo into one support score, weighted by two values read once from global
 * config row 1. The buff methods then place that score against the elite buff table, which is
 * walked in ascending ID order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GameCore;

namespace GameCore
{
    public class EliteWatchingBattleMgr
    {
        public CCore m_pCore;
        public EliteWatchingBattleInfo m_pInfo;
        private UInt16 m_FlowerSupport;
        private UInt16 m_FlightSupport;

        /// <summary>
        /// The two weights are read at construction, so later changes to global config row 1 do not
        /// reach this instance.
        /// </summary>
        public EliteWatchingBattleMgr(CCore pCore)
        {
            this.m_pCore = pCore;
            this.m_pInfo = new EliteWatchingBattleInfo();
            this.m_FlowerSupport = this.m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEliteFlowerSupport;
            this.m_FlightSupport = this.m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEliteFlightSupport;
        }

        public void BuyFlower(ulong BeSupporter)
        {
            PtcC2GReq_EliteBuyFlower ptc = new PtcC2GReq_EliteBuyFlower();
            ptc.m_qwBeSupporter = BeSupporter;
            this.m_pCore.SendProtocol(ptc);
        }

        public void BuyFlight(ulong BeSupporter, uint dwCost)
        {
            PtcC2GReq_EliteBuyFlight ptc = new PtcC2GReq_EliteBuyFlight();
            ptc.m_qwBeSupporter = BeSupporter;
            ptc.m_dwCost = dwCost;
            this.m_pCore.SendProtocol(ptc);
        }

        public void GetBaoBox(uint dwSupport)
        {
            PtcC2GReq_EliteGetBaoBox ptc = new PtcC2GReq_EliteGetBaoBox();
            ptc.m_dwSupport = dwSupport;
            this.m_pCore.SendProtocol(ptc);
        }

        public void GetBattleInfo()
        {
            PtcC2GReq_WatchingBattleInfo ptc = new PtcC2GReq_WatchingBattleInfo();
            this.m_pCore.SendProtocol(ptc);
        }

        /// <summary>
        /// Sums over the team's members: flowers times the flower weight plus flights times the
        /// flight weight. Flower counts come from m_pInfo and flight counts from its rank info. An
        /// unknown team gives 0. For example, with weights 10 and 50, a member with 3 flowers and 1
        /// flight adds 80.
        /// </summary>
        public uint GetSupportDegree(uint dwTeamID)
        {
            uint dwResult = 0;
            SortedDictionary<ulong, List<ulong>> dicTeam = m_pInfo.m_oRankInfo.m_oGuildInfo;

            if (!dicTeam.ContainsKey(dwTeamID))
            {
                return dwResult;
            }

            List<ulong> listMembers = dicTeam[dwTeamID];

            foreach (var Elem in listMembers)
            {
                if (m_pInfo.m_oFlowerGot.ContainsKey(Elem))
                {
                    dwResult = dwResult + this.m_pInfo.m_oFlowerGot[Elem] * this.m_FlowerSupport;
                }

                if (m_pInfo.m_oRankInfo.m_oFlightGot.ContainsKey(Elem))
                {
                    dwResult = dwResult + this.m_pInfo.m_oRankInfo.m_oFlightGot[Elem] * this.m_FlightSupport;
                }
            }

            return dwResult;
        }

        /// <summary>
        /// Returns the first threshold in ascending buff ID order that is above the current score.
        /// It returns 0 once every threshold has been reached.
        /// </summary>
        public UInt16 GetNextSupportBuff(uint dwTeamID)
        {
            UInt16 NextSupport = 0;
            uint current = this.GetSupportDegree(dwTeamID);
            SortedDictionary<ushort, EliteBuff> EliteBuffCfg = this.m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();

            foreach (var Elem in EliteBuffCfg)
            {
                if (current < Elem.Value.m_wSupport)
                {
                    NextSupport = Elem.Value.m_wSupport;
                    break;
                }
            }

            return NextSupport;
        }

        /// <summary>
        /// Walks buffs in ID order until a threshold exceeds the score. curSupport is the progress
        /// past the previous threshold, and totalSupport is the width of that step. With thresholds
        /// 100, 300 and 600, a score of 150 gives the second buff, 50 and 200.
        /// </summary>
        public UInt16 GetCurrentSupportBuffID(uint dwTeamID, out int curSupport,out int totalSupport)
        {
            UInt16 CurSupportBuffId = 0;
            UInt16 preSupport = 0;
            curSupport = 0;
            totalSupport = 100;
            uint current = this.GetSupportDegree(dwTeamID);
            SortedDictionary<ushort, EliteBuff> EliteBuffCfg = this.m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();

            foreach (var Elem in EliteBuffCfg)
            {
                CurSupportBuffId = Elem.Value.m_wID;
                if (current < Elem.Value.m_wSupport)
                {
                    curSupport = (int) current-preSupport;
                    totalSupport = Elem.Value.m_wSupport - preSupport;
                    break;
                }
                preSupport = Elem.Value.m_wSupport ;
            }	
            // Last() throws on an empty table, so this method needs at least one buff row, unlike
            // GetMaxSupportBuffID.
            UInt16 MaxBuffID = EliteBuffCfg.Last().Value.m_wID;

            // When the result is the last buff, either because the score passed every threshold or
            // because it lies in the last step, totalSupport becomes 0.
            if (CurSupportBuffId == MaxBuffID)
            {
                totalSupport = 0;
            }
            return CurSupportBuffId;
        }

        /// <summary>
        /// Returns the ID of the last buff in ascending ID order, or 0 when the buff table is
        /// empty.
        /// </summary>
        public UInt16 GetMaxSupportBuffID()
        {
            UInt16 dwResult = 0;
            SortedDictionary<ushort, EliteBuff> EliteBuffCfg = this.m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();

            if (EliteBuffCfg.Count > 0)
            {
                dwResult = EliteBuffCfg.Last().Value.m_wID;
            }

            return dwResult;
        }
    }
}
