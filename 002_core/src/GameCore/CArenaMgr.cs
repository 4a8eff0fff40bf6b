/*
 * Client-side arena bookkeeping that sends arena requests to the server through the core and keeps
 * the local account copy of arena data in step with the replies. Request methods (the ones ending
 * in Req, plus the sweep call) only build a protocol message and return what SendProtocol reports.
 * The update and query methods read or overwrite the arena data held under the account's summary
 * and main data, so both halves share that state. The ranking list is held separately, set by
 * UpdateRankInfo and read sorted by GetMatchInfo.
 */
namespace GameCore
{
    using core.message;
    using System;
    using System.Collections.Generic;

    public class CArenaMgr
    {
        /// <summary>
        /// Holds the list given to UpdateRankInfo itself, not a copy, and stays null until that
        /// call, so RankInfo and GetMatchInfo depend on it having run first.
        /// </summary>
        private List<RankInfo> m_oRankInfo;
        private CCore m_pCore;
        public RankInfo EnemyInfo;
        public int MyCapacity;

        public CArenaMgr(CCore pCore)
        {
            this.m_pCore = pCore;
        }

        ~CArenaMgr()
        {
        }

        public bool BuyArenaFightTimesReq()
        {
            PtcC2GReq_PurchaseArenaFightTimes ptcG = new PtcC2GReq_PurchaseArenaFightTimes();
            return this.m_pCore.SendProtocol(ptcG, false);
        }

        public bool ResetArenaFightCDReq()
        {
            PtcC2GReq_ResetArenaFightCD ptcG = new PtcC2GReq_ResetArenaFightCD();
            return this.m_pCore.SendProtocol(ptcG, false);
        }

        public bool SetArenaTeamReq(List<uint> oArenaTeam)
        {
            PtcC2MReq_SetArenaTeam ptcM = new PtcC2MReq_SetArenaTeam();
            ptcM.m_oArenaTeam = oArenaTeam;
            return this.m_pCore.SendProtocol(ptcM, false);
        }

        public bool GetMatchInfoReq()
        {
            PtcC2MReq_GetMatchInfo ptcM = new PtcC2MReq_GetMatchInfo();
            return this.m_pCore.SendProtocol(ptcM, false);
        }

        /// <summary>
        /// Only asks the server to mark battle records read; ReadBattleInfo does the same to the
        /// local records.
        /// </summary>
        public bool ReadBattleInfoReq()
        {
            PtcC2MReq_ReadBattleInfo ptcM = new PtcC2MReq_ReadBattleInfo();
            return this.m_pCore.SendProtocol(ptcM, false);
        }

        /// <summary>
        /// Sets every cached battle record's read flag to 1, which clears the condition
        /// CanArenaBattleInfoNotice looks for.
        /// </summary>
        public void ReadBattleInfo()
        {
            List<ArenaBattleInfo> oArenaBattleInfoList = this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList;
            for (int i = 0; i < oArenaBattleInfoList.Count; i++)
            {
                oArenaBattleInfoList[i].m_btIsRead = 1;
            }
        }

        /// <summary>
        /// Keeps a reference to the caller's list; the later in-place sort in GetMatchInfo reorders
        /// that same list.
        /// </summary>
        public void UpdateRankInfo(List<RankInfo> oRankInfo)
        {
            this.m_oRankInfo = oRankInfo;
        }

        /// <summary>
        /// Replaces the whole summary arena object, so references held to the previous object no
        /// longer see updates.
        /// </summary>
        public void UpdateArenaDBData(ArenaDBData oArenaData)
        {
            this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData = oArenaData;
        }

        public void UpdateArenaTeam(List<uint> oArenaTeam)
        {
            // Stores the caller's list as the defence team; GetArenaTeam and
            // GetArenaTeamFightingGrade read it from here.
            this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros = oArenaTeam;
        }

        /// <summary>
        /// True as soon as one record is unread, came from being attacked and was not won, meaning
        /// a lost defence the player has not yet seen.
        /// </summary>
        public bool CanArenaBattleInfoNotice()
        {
            List<ArenaBattleInfo> oArenaBattleInfoList = this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList;
            for (int i = 0; i < oArenaBattleInfoList.Count; i++)
            {
                if ((oArenaBattleInfoList[i].m_btIsRead == 0) && ((oArenaBattleInfoList[i].m_btBeAttacked == 1) && (oArenaBattleInfoList[i].m_btBeWinner == 0)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both the fight-times count and the last fight time come from the main-data arena object,
        /// not the summary one.
        /// </summary>
        public bool CanArenaNotice()
        {
            ArenaMainData data = this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData;
            if (data.m_dwArenaFightTimes == 0)
            {
                return false;
            }
            // The cooldown length comes from purchase config entry 1; a missing entry suppresses
            // the notice.
            ArenaPurchaseConf arenaPurchaseConf = this.m_pCore.TableMgr.ArenaPurchaseTable.GetArenaPurchaseConf(1);
            if (arenaPurchaseConf == null)
            {
                return false;
            }
            // Still cooling down: with now 1000, last fight 900 and a fight time of 300, 100 is
            // below 300, so no notice yet.
            if (this.m_pCore.GetRoughCurrentServerTime() - data.m_dwLastFightTime < arenaPurchaseConf.m_dwArenaFightTime)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds hero records in defence-team order and skips any id missing from the hero list,
        /// so the result can be shorter than the team.
        /// </summary>
        public List<HeroInfo> GetArenaTeam()
        {
            List<HeroInfo> list = new List<HeroInfo>();
            AccountSummary oAccountSummary = this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary;
            List<uint> oArenaDefenceHeros = oAccountSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < oArenaDefenceHeros.Count; i++)
            {
                if (oAccountSummary.m_oHeroList.ContainsKey(oArenaDefenceHeros[i]))
                {
                    list.Add(oAccountSummary.m_oHeroList[oArenaDefenceHeros[i]]);
                }
            }
            return list;
        }

        /// <summary>
        /// Adds each team id's fighting grade from HeroDevelop; unlike GetArenaTeam it does not
        /// check the hero list first.
        /// </summary>
        public int GetArenaTeamFightingGrade()
        {
            int num = 0;
            AccountSummary oAccountSummary = this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary;
            List<uint> oArenaDefenceHeros = oAccountSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < oArenaDefenceHeros.Count; i++)
            {
                num += this.m_pCore.GetAccount().HeroDevelop.GetHeroFightingGradeForU3D(oArenaDefenceHeros[i]);
            }
            return num;
        }

        public bool CancelShowBonusReq()
        {
            PtcC2GReq_CancelShowBonus ptcG = new PtcC2GReq_CancelShowBonus();
            return this.m_pCore.SendProtocol(ptcG, false);
        }

        /// <summary>
        /// Clears the flag locally only; the server is told separately through CancelShowBonusReq.
        /// </summary>
        public void CancelShowBonus()
        {
            this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus = 0;
        }

        public uint GetRankChanged()
        {
            return this.m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwRaiseRank;
        }

        public bool IsShowBonus()
        {
            return (this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus == 1);
        }

        /// <summary>
        /// Marks the bonus for display and stores its amount, which IsShowBonus and GetBonus then
        /// report.
        /// </summary>
        public void UpdateBonus(ulong qwBonusYuanbao)
        {
            this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus = 1;
            this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_qwBonusYuanbao = qwBonusYuanbao;
        }

        public ulong GetBonus()
        {
            return this.m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_qwBonusYuanbao;
        }

        /// <summary>
        /// Orders by ascending rank: rank 3 against rank 5 gives -1, so rank 3 comes first.
        /// </summary>
        public int Compare(RankInfo oParam1, RankInfo oParam2)
        {
            if (oParam1.m_dwRank > oParam2.m_dwRank)
            {
                return 1;
            }
            if (oParam1.m_dwRank < oParam2.m_dwRank)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sorts the stored list in place by rank and returns that same list.
        /// </summary>
        public List<RankInfo> GetMatchInfo()
        {
            this.RankInfo.Sort(new Comparison<RankInfo>(this.Compare));
            return this.RankInfo;
        }

        public List<RankInfo> RankInfo
        {
            get
            {
                return this.m_oRankInfo;
            }
        }

        /// <summary>
        /// Sends a sweep request carrying the count and map id unchanged; no local state changes.
        /// </summary>
        public bool SaoDangHuaShanLunJian(uint dwTimes, ushort wMapID)
        {
            PtcC2GReq_SaoDangHuaShanLunJian ptcG = new PtcC2GReq_SaoDangHuaShanLunJian();
            ptcG.m_dwTimes = dwTimes;
            ptcG.m_wMapID = wMapID;
            return this.m_pCore.SendProtocol(ptcG, false);
        }
    }
}
