/*
 * Client-side campaign logic. It answers UI queries about chapters, missions, grades and star
 * boxes from CampaignMissionInfo and the tables reached through CCore, and it sends start, finish,
 * sweep, reset and box requests to the server. Per-mission status entries are the shared record.
 * _UpdateChapterInfo folds them into a per-difficulty map of current chapter and index, which
 * CanEnterMission and the progress getters read. GetCampaignMissionStatus also zeroes daily
 * counters when the day key moves. Server replies return through the On* methods, which update
 * local state, refresh notices and post messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class CampaignProcessor
    {
        #region Constructor and deconstructor

        /// <summary>
        /// The field initializer for m_oMapCurChapterInfo runs before this body, so the map exists
        /// when _UpdateChapterInfo fills it from the status entries passed in.
        /// </summary>
        public CampaignProcessor(CCore pCore, CampaignMissionInfo oCampaignMissionInfo)
        {
            m_pCore = pCore;
            m_oCampaignMissionInfo = oCampaignMissionInfo;
            _UpdateChapterInfo();
        }

        #endregion

        #region Method

        /// <summary>
        /// TotalRewardCount is the sum of m_dwGrade over the chapter's accomplished missions. For
        /// example, missions graded 3 and 2 plus one unaccomplished mission give 5. Statuses are
        /// read through GetCampaignMissionStatus, so the daily rollover may run for each mission.
        /// </summary>
        public CampaignChapterBriefInfo GetChapter(int chapterID, int difficulty)
        {
            CampaignChapter pCampaignChapter = m_pCore.ChapterMgr.GetChapter(chapterID, difficulty);

            CampaignChapterBriefInfo oCampaignChapterBriefInfo = new CampaignChapterBriefInfo();
            oCampaignChapterBriefInfo.ChapterName = pCampaignChapter.ChapterName;
            oCampaignChapterBriefInfo.TotalRewardCount = 0;

            for (int i = 0; i < pCampaignChapter.Missions.Count; ++i)
            {
                ushort wMissionID = pCampaignChapter.Missions[i];

                CampaignMissionStatus oCampaignMissionStatus = GetCampaignMissionStatus(wMissionID);
                if (oCampaignMissionStatus != null && oCampaignMissionStatus.m_btAccomplished != 0)
                {
                    oCampaignChapterBriefInfo.TotalRewardCount += oCampaignMissionStatus.m_dwGrade;
                }
            }

            return oCampaignChapterBriefInfo;
        }

        public CampaignMissionBriefInfo GetMissionInfo(ushort mapID)
        {
            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(mapID);

            CampaignMissionBriefInfo oCampaignMissionBriefInfo = new CampaignMissionBriefInfo();
            oCampaignMissionBriefInfo.MissionID = pMapCfg.ID;
            oCampaignMissionBriefInfo.MissionName = pMapCfg.MapName;
            oCampaignMissionBriefInfo.MissionType = pMapCfg.CampaignMissionType;
            oCampaignMissionBriefInfo.IndexInChapter = pMapCfg.IndexInChapter;
            oCampaignMissionBriefInfo.Desc = pMapCfg.Desc;
            oCampaignMissionBriefInfo.EnemeyRoleIDList = pMapCfg.EnemeyRoleIDList;
            oCampaignMissionBriefInfo.DailyLimitCount = pMapCfg.DailyLimitCount;
            oCampaignMissionBriefInfo.MaybeDropItemList = new List<DropItemConf>();
            // A nonzero main drop ID takes priority, and otherwise the first-pass drop ID is used.
            // Either way, GetMaybeDropItemIDList caps the list at 5 entries.
            if (pMapCfg.m_wMainDropID > 0)
            {
                GetMaybeDropItemIDList(pMapCfg.m_wMainDropID, ref oCampaignMissionBriefInfo.MaybeDropItemList);
            }
            else
            {
                GetMaybeDropItemIDList(pMapCfg.m_wFirstPassDropID, ref oCampaignMissionBriefInfo.MaybeDropItemList);
            }
            // Reads the status dictionary directly rather than through GetCampaignMissionStatus,
            // so HasEnterCount is the stored count without the day rollover.
            if (!m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.ContainsKey(pMapCfg.ID))
            {
                oCampaignMissionBriefInfo.Accomplished = false;
                oCampaignMissionBriefInfo.Grade = 0;
                oCampaignMissionBriefInfo.HasEnterCount = 0;
            }
            else
            {
                CampaignMissionStatus oCampaignMissionStatus = m_oCampaignMissionInfo.m_oMapCampaignMissionStatus[pMapCfg.ID];
                oCampaignMissionBriefInfo.Accomplished = !(oCampaignMissionStatus.m_btAccomplished == 0);
                oCampaignMissionBriefInfo.Grade = oCampaignMissionStatus.m_dwGrade;
                // The cast to ushort keeps only the low 16 bits of the count.
                oCampaignMissionBriefInfo.HasEnterCount = (ushort)oCampaignMissionStatus.m_dwCountToday;
            }

            return oCampaignMissionBriefInfo;
        }

        /// <summary>
        /// Returns null only when the chapter is missing. Missions without a MapCfg are skipped, so
        /// the list can be shorter than the chapter's Missions and keeps their order. Each entry is
        /// filled the same way as in GetMissionInfo.
        /// </summary>
        public List<CampaignMissionBriefInfo> GetMissionsInChapter(int chapterID, int difficulty)
        {
            CampaignChapter pCampaignChapter = m_pCore.ChapterMgr.GetChapter(chapterID, difficulty);
            if (pCampaignChapter == null)
            {
                return null;
            }

            List<CampaignMissionBriefInfo> missionList = new List<CampaignMissionBriefInfo>();
            for (int i = 0; i < pCampaignChapter.Missions.Count; ++i)
            {
                ushort wMissionID = pCampaignChapter.Missions[i];
                CampaignMissionBriefInfo oCampaignMissionBriefInfo = new CampaignMissionBriefInfo();
                MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(wMissionID);
                if (pMapCfg != null)
                {
                    oCampaignMissionBriefInfo.MissionID = pMapCfg.ID;
                    oCampaignMissionBriefInfo.MissionName = pMapCfg.MapName;
                    oCampaignMissionBriefInfo.MissionType = pMapCfg.CampaignMissionType;
                    oCampaignMissionBriefInfo.IndexInChapter = pMapCfg.IndexInChapter;
                    oCampaignMissionBriefInfo.Desc = pMapCfg.Desc;
                    oCampaignMissionBriefInfo.EnemeyRoleIDList = pMapCfg.EnemeyRoleIDList;
                    oCampaignMissionBriefInfo.DailyLimitCount = pMapCfg.DailyLimitCount;
                    oCampaignMissionBriefInfo.MaybeDropItemList = new List<DropItemConf>();
                    if (pMapCfg.m_wMainDropID > 0)
                    {
                        GetMaybeDropItemIDList(pMapCfg.m_wMainDropID, ref oCampaignMissionBriefInfo.MaybeDropItemList);
                    }
                    else
                    {
                        GetMaybeDropItemIDList(pMapCfg.m_wFirstPassDropID, ref oCampaignMissionBriefInfo.MaybeDropItemList);
                    }

                    if (!m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.ContainsKey(pMapCfg.ID))
                    {
                        oCampaignMissionBriefInfo.Accomplished = false;
                        oCampaignMissionBriefInfo.Grade = 0;
                        oCampaignMissionBriefInfo.HasEnterCount = 0;
                    }
                    else
                    {
                        CampaignMissionStatus oCampaignMissionStatus = m_oCampaignMissionInfo.m_oMapCampaignMissionStatus[pMapCfg.ID];
                        oCampaignMissionBriefInfo.Accomplished = !(oCampaignMissionStatus.m_btAccomplished == 0);
                        oCampaignMissionBriefInfo.Grade = oCampaignMissionStatus.m_dwGrade;
                        oCampaignMissionBriefInfo.HasEnterCount = (ushort)oCampaignMissionStatus.m_dwCountToday;
                    }

                    missionList.Add(oCampaignMissionBriefInfo);
                }
            }

            return missionList;
        }

        /// <summary>
        /// Only sends the request, and no local counter changes here. Any new count arrives later
        /// with a status update from the server.
        /// </summary>
        public void ResetSaoDangCount(ushort wMapID)
        {
            PtcC2GReq_ResetSaoDang oPtc = new PtcC2GReq_ResetSaoDang();
            oPtc.m_wMapID = wMapID;
            m_pCore.SendProtocol(oPtc, false);
        }

        /// <summary>
        /// The reset allowance comes from the VIP table row for the account's VIP level, or is 0
        /// when that level has no row.
        /// </summary>
        public uint GetMaxResetSaoDangCount()
        {
            VipTableCfg pVipTableCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(m_pCore.Account.GetVipLevel());
            if (pVipTableCfg == null)
            {
                return 0;
            }

            return pVipTableCfg.m_dwResetSaoDangCount;
        }

        /// <summary>
        /// Appends to the caller's list and stops once it holds 5 entries, counting any it held on
        /// entry. For example, an empty list and a drop with 7 items gets the first 5, while a list
        /// already holding 3 gets 2 more. A missing drop config leaves the list unchanged.
        /// </summary>
        public void GetMaybeDropItemIDList(ushort wDropID, ref List<DropItemConf> oMaybeDropItemIDList)
        {
            DropConf pDropConf = m_pCore.TableMgr.DropTable.GetDropConf(wDropID);
            if (pDropConf == null)
            {
                return;
            }

            for (int i = 0; i < pDropConf.m_oVecDropsItem.Count; ++i)
            {
                DropItemConf pDropItemConf = pDropConf.m_oVecDropsItem[i];
                // The check comes before the add, so the list never grows past 5.
                if (oMaybeDropItemIDList.Count >= 5)
                {
                    return;
                }
                oMaybeDropItemIDList.Add(pDropItemConf);
            }
        }

        /// <summary>
        /// Writes progress for each difficulty from 1 to DifficultyCount, then every stored mission
        /// status, to the console.
        /// </summary>
        public void Print()
        {
            System.Console.Write("######################Campaign Info####################\n");
            ushort wDifficut = 0;
            for (wDifficut = 1; wDifficut <= m_pCore.ChapterMgr.DifficultyCount; ++wDifficut)
            {
                System.Console.Write("Difficult={0}, CurChapterID={1}, CurrentIndexInChapter={2}\n",
                    wDifficut, GetCurChapterID(wDifficut), GetCurrentIndexInChapter(wDifficut));
            }

            foreach (KeyValuePair<ushort, CampaignMissionStatus> p in m_oCampaignMissionInfo.m_oMapCampaignMissionStatus)
            {
                System.Console.Write("MapID={0}, Accomplished={1}, Grade={2}, CountToday={3}, ResetSaoDangCount:{4}\n"
                    , p.Key, p.Value.m_btAccomplished, p.Value.m_dwGrade, p.Value.m_dwCountToday, p.Value.m_dwResetSaoDangCount);
            }
        }

        /// <summary>
        /// The checks run in this order: prerequisites, then a team of 1 to 4 hero IDs, then the
        /// progress, difficulty and daily-limit rules in CanEnterMission. The IDs are not checked
        /// against owned heroes here; StartMission filters them.
        /// </summary>
        public bool CanStartMission(ushort wMapID, List<uint> heroTeam)
        {
            if (!MissionHasPermission(wMapID))
            {
                return false;
            }

            if (heroTeam == null)
            {
                return false;
            }

            if ((heroTeam.Count > 4) || (heroTeam.Count < 1))
            {
                return false;
            }

            if (!CanEnterMission(wMapID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only campaign and ShenDiao copy maps can be entered. The remaining checks come from
        /// derived progress and the mission's own status.
        /// </summary>
        public bool CanEnterMission(ushort wMapID)
        {
            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(wMapID);
            if ((pMapCfg == null) || (pMapCfg.MapType != EMapType.EMT_CAMPAIGN && pMapCfg.MapType != EMapType.EMT_SHEN_DIAO_MAP_COPY))
            {
                return false;
            }

            // When no progress exists for this difficulty, the chapter and index gate is skipped.
            // Otherwise a map is open if its chapter is before the current one, or in the same
            // chapter at an index up to the current one. For example, with current chapter 3 at
            // index 2, chapter 3 index 2 passes, index 3 fails, and any mission in chapter 2
            // passes.
            CCurChapterInfo pCurChapterInfo = null;
            m_oMapCurChapterInfo.TryGetValue(pMapCfg.Difficulty, out pCurChapterInfo);
            if (pCurChapterInfo != null)
            {
                if (pMapCfg.ChapterID > pCurChapterInfo.m_wCurChapterID)
                {
                    return false;
                }
                if (pMapCfg.ChapterID == pCurChapterInfo.m_wCurChapterID && pMapCfg.IndexInChapter > pCurChapterInfo.m_wCurrentIndexInChapter)
                {
                    return false;
                }
            }

            // Campaign missions above difficulty 1, except single ShenDiao copies, need their
            // chapter passed on the difficulty below. Progress there must have moved beyond it, so
            // chapter 3 on difficulty 2 needs current chapter 4 or more on difficulty 1.
            if (pMapCfg.MapType == EMapType.EMT_CAMPAIGN && pMapCfg.m_eCampaignMissionType != ECampaignMissionType.ECMT_SINGLE_SHEN_DIAO_MAP_COPY
                && pMapCfg.m_wDifficulty > 1)
            {
                CCurChapterInfo pPreChapterInfo = null;
                if (!m_oMapCurChapterInfo.TryGetValue((ushort)(pMapCfg.Difficulty - 1), out pPreChapterInfo))
                {
                    return false;
                }
                if (pPreChapterInfo == null)
                {
                    return false;
                }

                // The ushort is promoted to int before subtracting, so a current chapter of 0
                // gives -1 instead of wrapping.
                if (pPreChapterInfo.m_wCurChapterID - 1 < pMapCfg.m_wChapterID)
                {
                    return false;
                }
            }


            // A mission with no status entry passes. An accomplished mission is refused once
            // today's count reaches DailyLimitCount.
            CampaignMissionStatus oCampaignMissionStatus = GetCampaignMissionStatus(wMapID);
            if (oCampaignMissionStatus != null)
            {
                if (oCampaignMissionStatus.m_btAccomplished != 0)
                {
                    if (oCampaignMissionStatus.m_dwCountToday >= pMapCfg.DailyLimitCount)
                    {
                        return false;
                    }
                }

                // A minor mission with any status entry is refused, accomplished or not.
                if (pMapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_MINOR)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the live stored object, or null when the map has no entry. The day key is the
        /// current second shifted back by the global flush hour, then passed through GetTimeModDay.
        /// When the key differs from m_dwDayTime, the object is updated in place, and both the
        /// reset count and today's count drop to 0. Every reader going through here can therefore
        /// reset counters.
        /// </summary>
        public CampaignMissionStatus GetCampaignMissionStatus(ushort wMapID)
        {
            CampaignMissionStatus pCampaignMissionStatus;
            if (!m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.TryGetValue(wMapID, out pCampaignMissionStatus))
            {
                return null;
            }

            CSecTime currentTime = CSecTime.GetCurTime();
            CSecTime newTime = new CSecTime();
            // With m_wEveryDayFlushTime at 5, the current time is moved back 5 * 60 * 60 = 18000
            // seconds before GetTimeModDay, so the day key changes 5 hours later than it would
            // unshifted.
            newTime.SetTime(currentTime.GetTimeSec() - m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEveryDayFlushTime * 60u * 60u);
            newTime.SetTime(newTime.GetTimeModDay());
            if (newTime.GetTimeSec() != pCampaignMissionStatus.m_dwDayTime)
            {
                pCampaignMissionStatus.m_dwDayTime = newTime.GetTimeSec();
                pCampaignMissionStatus.m_dwResetSaoDangCount = 0;
                pCampaignMissionStatus.m_dwCountToday = 0;
            }

            return pCampaignMissionStatus;
        }

        public uint GetGrade(ushort wMapID)
        {
            CampaignMissionStatus pCampaignMissionStatus = GetCampaignMissionStatus(wMapID);
            if (pCampaignMissionStatus == null)
            {
                return 0;
            }

            return pCampaignMissionStatus.m_dwGrade;
        }

        /** Has a mission been finished?
        */
        public bool HasAccomplished(ushort wMapID)
        {
            // Skipping the daily rollover has no effect here, because that rollover only touches
            // the counters and m_dwDayTime.
            CampaignMissionStatus pCampaignMissionStatus;
            return m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.TryGetValue(wMapID, out pCampaignMissionStatus)
                && pCampaignMissionStatus != null && pCampaignMissionStatus.m_btAccomplished != 0;
        }

        /** Has a campaign chapter been finished, so that the upper level chapter can be opend.
        */
        public bool ChapterHasAccomplished(int chapterID, int difficulty)
        {
            List<CampaignMissionBriefInfo> pMissionList = GetMissionsInChapter(chapterID, difficulty);
            if (pMissionList == null)
            {
                // A chapter the ChapterMgr cannot find counts as accomplished, so
                // MissionHasPermission passes a map whose prerequisite chapter is not configured.
                // A chapter with no listed missions also passes.
                return true;
            }

            for (int i = 0; i < pMissionList.Count; i++)
            {
                if (!pMissionList[i].Accomplished)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the prerequisite level of the chapter's first mission that has a MapCfg, or 0 when
        /// the chapter or its missions are missing.
        /// </summary>
        public ushort GetPrerequisiteLevel(int chapterID, int difficulty)
        {
            List<CampaignMissionBriefInfo> pMissionList = GetMissionsInChapter(chapterID, difficulty);
            if (pMissionList == null)
            {
                return 0;
            }

            if (pMissionList.Count == 0)
            {
                return 0;
            }

            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap((ushort)pMissionList[0].MissionID);
            if (pMapCfg == null)
            {
                return 0;
            }

            return pMapCfg.m_wPrerequisiteLevel;
        }

        /// <summary>
        /// All three gates must pass: account level, ShenLevel, and every mission of the
        /// prerequisite chapter accomplished at the configured difficulty.
        /// </summary>
        public bool MissionHasPermission(ushort mapID)
        {
            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(mapID);
            if (pMapCfg == null)
            {
                return false;
            }

            if (m_pCore.Account.GetLevel() < pMapCfg.m_wPrerequisiteLevel)
            {
                return false;
            }

            if (m_pCore.Account.GetShenLevel() < pMapCfg.m_wShenLevel)
            {
                return false;
            }

            if (!ChapterHasAccomplished(pMapCfg.m_wPrerequisiteChapterID, pMapCfg.m_wPrerequisiteChapterDifficulty))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A chapter is judged by its first listed mission only. A missing or empty chapter has no
        /// permission.
        /// </summary>
        public bool ChapterHasPermission(int chapterID, int difficulty)
        {
            List<CampaignMissionBriefInfo> pMissionList = GetMissionsInChapter(chapterID, difficulty);
            if (pMissionList == null)
            {
                return false;
            }

            if (pMissionList.Count == 0)
            {
                return false;
            }

            return MissionHasPermission((ushort)pMissionList[0].MissionID);
        }

        /// <summary>
        /// Rebuilds the per-difficulty progress from scratch. Every status entry counts as
        /// progress, whether or not m_btAccomplished is set. Entries for chapters before the
        /// current one change nothing, so mostly the last chapter matters.
        /// </summary>
        public void _UpdateChapterInfo()
        {
            m_oMapCurChapterInfo.Clear();
            foreach (KeyValuePair<ushort, CampaignMissionStatus> kvp in m_oCampaignMissionInfo.m_oMapCampaignMissionStatus)
            {
                ushort wMapID = kvp.Key;
                CampaignChapter pCampaignChapter = m_pCore.ChapterMgr.GetChapterByMapID(wMapID);
                if (pCampaignChapter == null)
                {
                    continue;
                }
                MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(wMapID);
                if (pMapCfg == null || pMapCfg == null)
                {
                    continue;
                }
                if (pMapCfg.MapType != EMapType.EMT_CAMPAIGN && pMapCfg.MapType != EMapType.EMT_SHEN_DIAO_MAP_COPY)
                {
                    continue;
                }

                // Progress entries are created on first use for each difficulty that has at least
                // one qualifying status.
                if (!m_oMapCurChapterInfo.ContainsKey(pMapCfg.Difficulty))
                {
                    m_oMapCurChapterInfo[pMapCfg.Difficulty] = new CCurChapterInfo();
                }
                CCurChapterInfo pCurChapterInfo = m_oMapCurChapterInfo[pMapCfg.Difficulty];

                // A later chapter jumps progress to that chapter's start before the same-chapter
                // step below raises the index.
                if (pCampaignChapter.ID > pCurChapterInfo.m_wCurChapterID)
                {
                    pCurChapterInfo.m_wCurChapterID = (ushort)pCampaignChapter.ID;
                    pCurChapterInfo.m_wCurrentIndexInChapter = 0;
                }
                // The index becomes one past the highest index seen. When it reaches the chapter's
                // MissionCount, progress moves to the next chapter at index 0. For example, in a
                // 4-mission chapter, a status at index 3 makes the index 4, which moves progress
                // to the next chapter.
                if (pCampaignChapter.ID == pCurChapterInfo.m_wCurChapterID)
                {
                    if (pMapCfg.IndexInChapter >= pCurChapterInfo.m_wCurrentIndexInChapter)
                    {
                        pCurChapterInfo.m_wCurrentIndexInChapter = (ushort)(pMapCfg.IndexInChapter + 1);
                    }
                    if (pCurChapterInfo.m_wCurrentIndexInChapter >= pCampaignChapter.MissionCount)
                    {
                        ++pCurChapterInfo.m_wCurChapterID;
                        pCurChapterInfo.m_wCurrentIndexInChapter = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Permission is not rechecked here; callers use CanStartMission for that. Heroes the
        /// account does not own are dropped before entering, and the result is whatever EnterScene
        /// returns.
        /// </summary>
        public bool StartMission(ushort wMapID, List<uint> heroTeam)
        {
            List<uint> oVecHeroID = new List<uint>();
            {
                int i;
                for (i = 0; i < heroTeam.Count; ++i)
                {
                    if (m_pCore.GetAccount().GetSingleHero(heroTeam[i]) != null)
                    {
                        oVecHeroID.Add(heroTeam[i]);
                    }
                }
            }
            EnterSceneInfo oEnterSceneInfo = new EnterSceneInfo();
            oEnterSceneInfo.m_oVecHeroID = oVecHeroID;
            if (!m_pCore.EnterScene(wMapID, oEnterSceneInfo))
            {
                return false;
            }
            return true;
        }

        public List<RewardStarState> GetRewardStarState()
        {
            if (m_pCore.Scene == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
            {
                return null;
            }
            // Star state is only read inside a campaign scene, and comes from the room scene
            // controller.
            CRoomSceneController controller = m_pCore.Scene.SceneController as CRoomSceneController;
            return controller.VecRewardStarState;
        }

        /// <summary>
        /// Returns 0 when the current scene is not a campaign map. FinishMission reads a 0 as a
        /// loss.
        /// </summary>
        public uint GetRewardStar()
        {
            if (m_pCore.Scene == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
            {
                return 0;
            }
            CRoomSceneController controller = m_pCore.Scene.SceneController as CRoomSceneController;
            return controller.GetRewardStar();
        }

        /// <summary>
        /// Only sends the finish call, and the outcome comes back through the RPC reply. The return
        /// value reflects whether CallRpc succeeded.
        /// </summary>
        public bool FinishMission()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
            {
                return false;
            }

            FinishSceneArg oArg = new FinishSceneArg();
            oArg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            oArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_CAMPAIGN;
            // A mission counts as won exactly when it earned at least one star.
            oArg.m_oFinishSceneInfo.m_bIsWin = oArg.m_oFinishSceneInfo.m_dwGrade != 0;
            oArg.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();
            if (!m_pCore.CallRpc((ushort)EGameRPCType.EGT_FINISH_SCENE, oArg, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// After storing the status, progress must be rebuilt before the three gate box notices are
        /// refreshed, so that they see the new state.
        /// </summary>
        public void OnChangeCampaignMissionStatus(ushort wMapID, CampaignMissionStatus oCampaignMissionStatus)
        {
            m_pCore.Account.AccountInfo.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus[wMapID] = oCampaignMissionStatus;
            _UpdateChapterInfo();

            m_pCore.NoticeProcessor.UpdateGateBoxNotice();
            m_pCore.NoticeProcessor.UpdateEliteGateBoxNotice();
            m_pCore.NoticeProcessor.UpdateShenDiaoGateBoxNotice();
        }

        /// <summary>
        /// With no progress for the difficulty, the player is treated as being at chapter 1;
        /// GetCurrentIndexInChapter returns 0 in the same case.
        /// </summary>
        public int GetCurChapterID(ushort wDifficult)
        {
            CCurChapterInfo pCurChapterInfo = null;
            if (!m_oMapCurChapterInfo.TryGetValue(wDifficult, out pCurChapterInfo))
            {
                return 1;
            }
            return pCurChapterInfo.m_wCurChapterID;
        }

        /// <summary>
        /// Fails only when the requested count exceeds the remaining daily runs from
        /// GetMaxSaoDangCount. It returns true once the call is issued, whatever CallRpc reports,
        /// and the outcome arrives through OnSaoDangResult.
        /// </summary>
        public bool SaoDang(ushort wMapID, uint dwCount = 1)
        {
            if (GetMaxSaoDangCount(wMapID) < dwCount)
            {
                return false;
            }

            SaoDangArg oArg = new SaoDangArg();
            oArg.m_wMapID = wMapID;
            oArg.m_dwCount = dwCount;
            m_pCore.CallRpc((ushort)EGameRPCType.EGT_SAO_DANG, oArg, false);
            return true;
        }

        /// <summary>
        /// Forwards the server's sweep result to listeners as a message, and changes no local
        /// state.
        /// </summary>
        public void OnSaoDangResult(SaoDangRes oSaoDangRes)
        {
            SaoDangResultMessage oMsg = new SaoDangResultMessage(oSaoDangRes);
            m_pCore.MessageDispatcher.PostMessage(oMsg);
        }

        /// <summary>
        /// Only campaign maps can be swept. The remaining count is the daily limit minus today's
        /// count after the daily rollover.
        /// </summary>
        public uint GetMaxSaoDangCount(ushort wMapID)
        {
            MapCfg pMapCfg = m_pCore.MapTableMgr.GetMap(wMapID);
            if (pMapCfg == null || pMapCfg.MapType != EMapType.EMT_CAMPAIGN)
            {
                return 0;
            }

            uint dwCount = 0;
            uint dwCountToday = 0;
            CampaignMissionStatus pCampaignMissionStatus = GetCampaignMissionStatus(wMapID);
            if (pCampaignMissionStatus != null)
            {
                dwCountToday = pCampaignMissionStatus.m_dwCountToday;
            }

            // For example, a limit of 10 with 3 runs today leaves 7, and a map with no status
            // leaves the full 10.
            dwCount = pMapCfg.DailyLimitCount - dwCountToday;

            return dwCount;
        }

        /// <summary>
        /// The ticket item ID comes from global config row 1, and the result is how many of that
        /// item the bag holds.
        /// </summary>
        public uint GetSaoDangTicket()
        {
            uint dwItemID = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwSaoDangTicket;

            return m_pCore.Account.ItemBag.GetItemCount(dwItemID);
        }

        public int GetCurrentIndexInChapter(ushort wDifficult)
        {
            CCurChapterInfo pCurChapterInfo = null;
            if (!m_oMapCurChapterInfo.TryGetValue(wDifficult, out pCurChapterInfo))
            {
                return 0;
            }

            return pCurChapterInfo.m_wCurrentIndexInChapter;
        }

        /// <summary>
        /// GetAllMission is given the chapter ID only, so missions are filtered to this difficulty
        /// and minor missions are excluded. For example, three remaining missions graded 3, 2 and 0
        /// give 5.
        /// </summary>
        public uint GetChapterGrade(ushort wChapterID, ushort wDifficult)
        {
            List<ushort> vecMissions;
            m_pCore.ChapterMgr.GetAllMission(wChapterID, out vecMissions);

            int i = 0;
            uint dwGrade = 0;
            for (i = 0; i < vecMissions.Count; ++i)
            {
                MapCfg pCfg = m_pCore.MapTableMgr.GetMap(vecMissions[i]);
                if (pCfg != null && pCfg.Difficulty == wDifficult && pCfg.CampaignMissionType != ECampaignMissionType.ECMT_MINOR)
                {
                    CampaignMissionStatus oStatus = GetCampaignMissionStatus(vecMissions[i]);
                    if (oStatus != null)
                    {
                        dwGrade += oStatus.m_dwGrade;
                    }
                }
            }

            return dwGrade;
        }

        /// <summary>
        /// Uses the same filter as GetChapterGrade but counts 3 per mission, so three qualifying
        /// missions give a maximum of 9.
        /// </summary>
        public uint GetMaxChapterGrade(ushort wChapterID, ushort wDifficult)
        {
            List<ushort> vecMissions;
            m_pCore.ChapterMgr.GetAllMission(wChapterID, out vecMissions);

            int i = 0;
            uint dwGrade = 0;
            for (i = 0; i < vecMissions.Count; ++i)
            {
                MapCfg pCfg = m_pCore.MapTableMgr.GetMap(vecMissions[i]);
                if (pCfg != null && pCfg.Difficulty == wDifficult && pCfg.CampaignMissionType != ECampaignMissionType.ECMT_MINOR)
                {
                    dwGrade += 3;
                }
            }
            return dwGrade;
        }

        /// <summary>
        /// Returns the key at position dwIdx in the chapter's box table, in enumeration order. For
        /// example, with keys 10, 20 and 30, index 1 gives 20, and an index past the end gives the
        /// last key, 30. An empty table or a missing chapter gives 0.
        /// </summary>
        public uint GetBaoBoxGrade(uint dwChapterID, uint dwIdx)
        {
            CampaignChapter pChapter = m_pCore.TableMgr.ChapterCfgTable.GetCampaignChapter((ushort)dwChapterID);
            if (pChapter == null)
            {
                return 0;
            }

            int i = 0;
            uint dwGrade = 0;
            foreach (KeyValuePair<uint, ushort> p in pChapter.m_oStarBaoBoxDropInfo)
            {
                dwGrade = p.Key;
                if (i == dwIdx)
                {
                    break;
                }
                ++i;
            }

            return dwGrade;
        }

        /// <summary>
        /// Finds the first configured chapter matching both ID and difficulty, then picks the key
        /// by position as the other overload does. No match gives 0.
        /// </summary>
        public uint GetBaoBoxGrade(ushort dwChapterID, ushort dwDifficulty,  uint dwIdx)
        {
            uint dwGrade = 0;

            SortedDictionary<ushort, CampaignChapter> oAllChapter = m_pCore.TableMgr.ChapterCfgTable.GetAllCampaignChapter();
            foreach (KeyValuePair<ushort, CampaignChapter> p in oAllChapter)
            {
                if (p.Value.m_wChapterID == dwChapterID && p.Value.m_wDifficulty == dwDifficulty)
                {
                    int i = 0;
                    foreach (KeyValuePair<uint, ushort> pBox in p.Value.m_oStarBaoBoxDropInfo)
                    {
                        dwGrade = pBox.Key;
                        if (i == dwIdx)
                        {
                            break;
                        }
                        ++i;
                    }
                    break;
                }
            }

            return dwGrade;
        }

        /// <summary>
        /// Returns the first key above dwGrade in enumeration order, or the last key when none is
        /// higher. For example, with keys 10, 20 and 30, grade 5 gives 10, grade 20 gives 30, and
        /// grade 30 gives 30.
        /// </summary>
        public uint GetNextBaoBoxGrade(ushort wChapterID, uint dwGrade)
        {
            CampaignChapter pChapter = m_pCore.TableMgr.ChapterCfgTable.GetCampaignChapter(wChapterID);
            if (pChapter == null)
            {
                return 0;
            }

            uint dwRes = 0;
            foreach (KeyValuePair<uint, ushort> p in pChapter.m_oStarBaoBoxDropInfo)
            {
                dwRes = p.Key;
                if (p.Key > dwGrade)
                {
                    break;
                }
            }

            return dwRes;
        }

        /// <summary>
        /// Creates the chapter and difficulty levels on first use, then appends. The box's position
        /// in the list is the index that OpenStarBaoBox and OnOpenStarBaoBox use, and a repeated
        /// add becomes another entry.
        /// </summary>
        public void OnAddStarBaoBoxInfo(ushort wChapterID, ushort wDifficult, StarBaoBoxInfo oStarBaoBoxInfo)
        {
            if(!m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.ContainsKey(wChapterID))
            {
                m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.Add(wChapterID, new SortedDictionary<ushort, List<StarBaoBoxInfo>>());
            }
            if(!m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID].ContainsKey(wDifficult))
            {
                m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID].Add(wDifficult, new List<StarBaoBoxInfo>());
            }
            m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID][wDifficult].Add(oStarBaoBoxInfo);
        }

        /// <summary>
        /// Returns the stored list itself, so changes made through it alter the campaign data. Null
        /// means no boxes are recorded for that chapter and difficulty.
        /// </summary>
        public List<StarBaoBoxInfo> GetStarBaoBoxInfo(ushort wChapterID, ushort wDifficult)
        {
            SortedDictionary<ushort, List<StarBaoBoxInfo>> oDifficultSIInfo = null;
            if (!m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.TryGetValue(wChapterID, out oDifficultSIInfo))
            {
                return null;
            }

            List<StarBaoBoxInfo> oSIInfo = null;
            if (!oDifficultSIInfo.TryGetValue(wDifficult, out oSIInfo))
            {
                return null;
            }

            return oSIInfo;
        }

        /// <summary>
        /// Returns the position of the first box that can be opened, or -1 when there is none or no
        /// list exists.
        /// </summary>
        public int GetCurStarBaoBoxIndex(ushort wChapterID, ushort wDifficult)
        {
            List<StarBaoBoxInfo> oSIInfo = GetStarBaoBoxInfo(wChapterID, wDifficult);
            if (oSIInfo == null)
            {
                return -1;
            }

            int i = 0;
            for (i = 0; i < oSIInfo.Count; ++i)
            {
                if (oSIInfo[i].m_eStarBaoBoxState == EStarBaoBoxState.ESBBS_CAN_OPEN)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// True when any chapter has an openable box at this difficulty.
        /// </summary>
        public bool CanBaoBoxNotice(ushort wDifficulty)
        {
            foreach (KeyValuePair<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> p in m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo)
            {
                foreach (KeyValuePair<ushort, List<StarBaoBoxInfo>> p1 in p.Value)
                {
                    if (p1.Key == wDifficulty)
                    {
                        for (int i = 0; i < p1.Value.Count; ++i)
                        {
                            if (p1.Value[i].m_eStarBaoBoxState == EStarBaoBoxState.ESBBS_CAN_OPEN)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the box locally before sending. Its state stays unchanged until OnOpenStarBaoBox
        /// handles the reply, and the return value is whether CallRpc succeeded.
        /// </summary>
        public bool OpenStarBaoBox(ushort wChapterID, ushort wDifficult, int dwIndex)
        {
            List<StarBaoBoxInfo> oSIInfo = GetStarBaoBoxInfo(wChapterID, wDifficult);
            if (oSIInfo == null)
            {
                return false;
            }

            if (dwIndex >= oSIInfo.Count)
            {
                return false;
            }

            if (oSIInfo[dwIndex].m_eStarBaoBoxState != EStarBaoBoxState.ESBBS_CAN_OPEN)
            {
                return false;
            }

            OpenStarBaoBoxArg oArg = new OpenStarBaoBoxArg();
            oArg.m_dwIndex = (uint)dwIndex;
            oArg.m_wChapterID = wChapterID;
            oArg.m_wDifficult = wDifficult;
            return m_pCore.CallRpc((ushort)EGameRPCType.EGT_OPEN_STAR_BAO_BOX, oArg, false);
        }

        /// <summary>
        /// Marks the box opened only when the server reports success and the index is still in
        /// range. Notices and the message go out for every reply, failed ones included.
        /// </summary>
        public void OnOpenStarBaoBox(ushort wChapterID, ushort wDifficult, uint dwIndex, OpenStarBaoBoxRes oOpenStarBaoBoxRes)
        {
            if (oOpenStarBaoBoxRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                List<StarBaoBoxInfo> oSIInfo = GetStarBaoBoxInfo(wChapterID, wDifficult);
                if (oSIInfo != null && dwIndex < oSIInfo.Count)
                {
                    oSIInfo[(int)dwIndex].m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_OPENED;
                }
            }

            m_pCore.NoticeProcessor.UpdateGateBoxNotice();
            m_pCore.NoticeProcessor.UpdateEliteGateBoxNotice();
            m_pCore.NoticeProcessor.UpdateShenDiaoGateBoxNotice();

            OpenStarBaoBoxMessage oMsg = new OpenStarBaoBoxMessage(wChapterID, dwIndex, oOpenStarBaoBoxRes);
            m_pCore.MessageDispatcher.PostMessage(oMsg);
        }

        /// <summary>
        /// Only sends the purchase request, and any change to the counts arrives later from the
        /// server.
        /// </summary>
        public void BuyFestivalCampaign()
        {
            PtcC2GReq_BuyFestivalCampaign oPtc = new PtcC2GReq_BuyFestivalCampaign();
            m_pCore.SendProtocol(oPtc, false);
        }

        /// <summary>
        /// The festival mission's reset count, after daily rollover, selects the cost from the
        /// global price list, clamped to the last entry. For example, with prices 10, 20 and 50,
        /// count 1 costs 20 and count 5 costs 50. Without a status the cost is 0.
        /// </summary>
        public uint GetFestivalCampaignYuanBaoCurCost()
        {
            ushort wCampaignID = m_pCore.ChapterMgr.m_wFestivalCampaignID;
            CampaignMissionStatus pStatus = GetCampaignMissionStatus(wCampaignID);
            if (pStatus == null)
            {
                return 0;
            }
            uint dwCount = pStatus.m_dwResetSaoDangCount;

            List<uint> oYuanBaoCountList = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oFestivalCampaignYuanBaoCount;
            if (dwCount >= oYuanBaoCountList.LongCount())
            {
                dwCount = (uint)(oYuanBaoCountList.Count() - 1);
            }

            return oYuanBaoCountList[(int)dwCount];
        }

        public ushort GetFestivalCampaignID()
        {
            return m_pCore.ChapterMgr.m_wFestivalCampaignID;
        }

        public int GetFestivalCampaignDailyLimit()
        {
            ushort wCampaignID = m_pCore.ChapterMgr.m_wFestivalCampaignID;
            return m_pCore.MapTableMgr.GetMap(wCampaignID).DailyLimitCount;
        }

        public uint GetFestivalCampaignResetCount()
        {
            ushort wCampaignID = m_pCore.ChapterMgr.m_wFestivalCampaignID;
            CampaignMissionStatus pStatus = GetCampaignMissionStatus(wCampaignID);
            if (pStatus == null)
            {
                return 0;
            }
            return pStatus.m_dwResetSaoDangCount;
        }

        /// <summary>
        /// The stamina cost is the map's enter cost plus its finish cost.
        /// </summary>
        public uint GetFestivalCampaignTiLiCost()
        {
            ushort wCampaignID = m_pCore.ChapterMgr.m_wFestivalCampaignID;
            return m_pCore.MapTableMgr.GetMap(wCampaignID).EnterTiLiCost + m_pCore.MapTableMgr.GetMap(wCampaignID).FinishTiLiCost;
        }

        /// <summary>
        /// Goes through GetCampaignMissionStatus, so the count is zeroed first when the day key has
        /// moved.
        /// </summary>
        public uint GetFestivalCampaignCountToday()
        {
            ushort wCampaignID = m_pCore.ChapterMgr.m_wFestivalCampaignID;
            CampaignMissionStatus pStatus = GetCampaignMissionStatus(wCampaignID);
            if (pStatus == null)
            {
                return 0;
            }
            return pStatus.m_dwCountToday;
        }
        #endregion

        #region Property

        /// <summary>
        /// Exposes the object given to the constructor, the one all reads here use.
        /// </summary>
        public CampaignMissionInfo CampaignMissionInfo
        {
            get { return m_oCampaignMissionInfo; }
        }

        
        #endregion

        #region Field
        CCore m_pCore;
        CampaignMissionInfo m_oCampaignMissionInfo;

        /// <summary>
        /// Per-difficulty current chapter and index, derived from the status entries.
        /// _UpdateChapterInfo rebuilds it, and it is read by CanEnterMission, GetCurChapterID,
        /// GetCurrentIndexInChapter and Print.
        /// </summary>
        private SortedDictionary<ushort, CCurChapterInfo> m_oMapCurChapterInfo = new SortedDictionary<ushort, CCurChapterInfo>();

        #endregion
    }
}
