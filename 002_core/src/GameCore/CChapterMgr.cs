/*
 * Builds a difficulty-by-chapter grid from the chapter config table and links mission map IDs to
 * chapters. Init must run first. It places each chapter row at _chapters[Difficulty-1][ID-1] and
 * pads gaps with null. It rejects ID 0 and any slot filled twice, then compares each difficulty's
 * sorted chapters for gaps and for a count that matches the previous difficulty. AddMission then
 * appends maps to a chapter and records a reverse map-to-chapter lookup that refuses a map already
 * used anywhere. Init also indexes ShenDiao-type queue configs both ways against their first map,
 * and collects single-player ShenDiao campaign maps.
 */
namespace GameCore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using OBBENOR;

    public class CChapterMgr
    {
        private CCore m_pCore;
        /// <summary>
        /// The outer index is difficulty minus one and the inner index is chapter ID minus one; an
        /// inner slot can hold null where the table skips an ID.
        /// </summary>
        private List<List<CampaignChapter>> _chapters = new List<List<CampaignChapter>>();
        /// <summary>
        /// Reverse index filled by AddMission, one chapter per map, so a map ID cannot sit in two
        /// chapters or two difficulties.
        /// </summary>
        private SortedDictionary<ushort, CampaignChapter> m_oMapMapID2CampaignChapter = new SortedDictionary<ushort, CampaignChapter>();
        public ushort m_wFestivalCampaignID;
        /// <summary>
        /// Filled by Init with the map IDs of campaign maps whose mission type is the single
        /// ShenDiao copy.
        /// </summary>
        private List<ushort> m_oVecAllShenDiaoSingleMapID = new List<ushort>();
        /// <summary>
        /// Holds the first map ID of each ShenDiao-type queue config, one entry per queue, with
        /// repeats kept.
        /// </summary>
        private List<ushort> m_oVecAllShenDiaoMultiMapID = new List<ushort>();
        /// <summary>
        /// Together with the next map, forms a two-way lookup between ShenDiao queue IDs and their
        /// first map; if two queues share a map, this map keeps whichever queue was enumerated
        /// later.
        /// </summary>
        private SortedDictionary<ushort, ushort> m_oMapShenDiaoMapID2QueueCfgID = new SortedDictionary<ushort, ushort>();
        private SortedDictionary<ushort, ushort> m_oMapQueueCfgID2ShenDiaoMapID = new SortedDictionary<ushort, ushort>();

        public CChapterMgr(CCore pCore)
        {
            this.m_pCore = pCore;
            this.m_wFestivalCampaignID = 0;
        }

        /// <summary>
        /// Appends mapID to the chapter's mission list and returns its zero-based index, so a
        /// chapter that already holds two maps returns 2. Returns -1 when the chapter slot is out
        /// of range or empty, or when the map is already in any chapter.
        /// </summary>
        public int AddMission(int chapterID, int difficulty, ushort mapID)
        {
            CampaignChapter chapter = this.GetChapter(chapterID, difficulty);
            if (chapter == null)
            {
                return -1;
            }
            // Checked before adding so that the reverse index never ties one map to two chapters.
            if (this.GetChapterByMapID(mapID) != null)
            {
                return -1;
            }
            chapter.Missions.Add(mapID);
            this.m_oMapMapID2CampaignChapter[mapID] = chapter;
            return (chapter.Missions.Count - 1);
        }

        /// <summary>
        /// Both arguments are one-based, so chapterID 3 at difficulty 2 reads _chapters[1][2].
        /// Returns null when either is out of range, and also for a padded slot.
        /// </summary>
        public CampaignChapter GetChapter(int chapterID, int difficulty)
        {
            if ((difficulty <= 0) || (difficulty > this._chapters.Count))
            {
                return null;
            }
            if ((chapterID <= 0) || (chapterID > this._chapters[difficulty - 1].Count))
            {
                return null;
            }
            return this._chapters[difficulty - 1][chapterID - 1];
        }

        public CampaignChapter GetChapterByMapID(ushort wMapID)
        {
            CampaignChapter campaignChapter = null;
            if (!this.m_oMapMapID2CampaignChapter.TryGetValue(wMapID, out campaignChapter))
            {
                return null;
            }
            return campaignChapter;
        }

        /// <summary>
        /// Concatenates the chapter's missions over every difficulty in index order: difficulty 1's
        /// maps, then difficulty 2's, and so on. Difficulties without that chapter add nothing, so
        /// an unknown ID gives an empty list.
        /// </summary>
        public void GetAllMission(int wChapterID, out List<ushort> roMissions)
        {
            roMissions = new List<ushort>();
            for (int i = 0; i < this._chapters.Count; i++)
            {
                CampaignChapter chapter = this.GetChapter(wChapterID, i + 1);
                if (chapter != null)
                {
                    for (int j = 0; j < chapter.Missions.Count; j++)
                    {
                        roMissions.Add(chapter.Missions[j]);
                    }
                }
            }
        }

        /// <summary>
        /// nIndex is zero-based, matching AddMission's return value; the result is 0 for a missing
        /// chapter or an index past the end.
        /// </summary>
        public ushort GetMapID(int chapterID, int difficulty, int nIndex)
        {
            CampaignChapter chapter = this.GetChapter(chapterID, difficulty);
            if (chapter == null)
            {
                return 0;
            }
            if (chapter.Missions.Count <= nIndex)
            {
                return 0;
            }
            return chapter.Missions[nIndex];
        }

        /// <summary>
        /// Returns 0 when the queue config ID is not a ShenDiao queue.
        /// </summary>
        public ushort GetShenDiaoMapIDByQueueCfgID(ushort wQueueCfgID)
        {
            ushort num;
            if (!this.m_oMapQueueCfgID2ShenDiaoMapID.TryGetValue(wQueueCfgID, out num))
            {
                return 0;
            }
            return num;
        }

        /// <summary>
        /// Returns 0 for maps that are not the first map of a ShenDiao queue.
        /// </summary>
        public ushort GetShenDiaoQueueCfgIDByMapID(ushort wMapID)
        {
            ushort num;
            if (!this.m_oMapShenDiaoMapID2QueueCfgID.TryGetValue(wMapID, out num))
            {
                return 0;
            }
            return num;
        }

        public bool Init()
        {
            // Rows arrive in table line order, so when a slot is duplicated, the later row is the
            // one that fails.
            List<CampaignChapter> allTableCfgSortByLine = this.m_pCore.TableMgr.ChapterCfgTable.GetAllTableCfgSortByLine();
            foreach (CampaignChapter chapter in allTableCfgSortByLine)
            {
                CampaignChapter current = chapter;
                if (current.ID == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail! ChapterID:{1}, ID is error!", new object[] { this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), chapter.m_wChapterID });
                    return false;
                }
                // Grows the outer list until index Difficulty-1 exists; for example, a first row
                // of difficulty 3 creates three empty lists.
                for (int i = this._chapters.Count<List<CampaignChapter>>(); i < current.Difficulty; i++)
                {
                    this._chapters.Add(new List<CampaignChapter>());
                }
                // Pads with null until slot ID-1 exists; a row with ID 4 in an empty list adds
                // four nulls and then fills the last one.
                for (int j = this._chapters[current.Difficulty - 1].Count<CampaignChapter>(); j < current.ID; j++)
                {
                    this._chapters[current.Difficulty - 1].Add(null);
                }
                if (this._chapters[current.Difficulty - 1][current.ID - 1] != null)
                {
                    CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail! ID:{1}, ID and difficult is duplicate!", new object[] { this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), chapter.m_wChapterID });
                    return false;
                }
                this._chapters[current.Difficulty - 1][current.ID - 1] = current;
                // Mission lists start empty here and are filled afterwards through AddMission.
                current.Missions.Clear();
            }
            if (this._chapters.Count > 0)
            {
                int idx;
                int k;
                // Difficulty 1 is the reference: its non-null chapters are sorted with the chapter
                // type's own ordering before the gap check.
                List<CampaignChapter> prevChapters = new List<CampaignChapter>();
                for (idx = 0; idx < this._chapters[0].Count; idx++)
                {
                    if (this._chapters[0][idx] != null)
                    {
                        prevChapters.Add(this._chapters[0][idx]);
                    }
                }
                prevChapters.Sort();
                idx = 0;
                while (idx < (prevChapters.Count - 1))
                {
                    // Fails when the first sorted ID is not 1 or when two neighbours are not one
                    // apart. For IDs 1, 2 and 4, it fails at 4, which is the ID logged. With fewer
                    // than two chapters, the loop does not run.
                    if ((prevChapters[0].ID != 1) || ((prevChapters[idx].ID + 1) != prevChapters[idx + 1].ID))
                    {
                        CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has The same id({1}) in Difficult:{2}!", new object[] { this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), prevChapters[idx + 1].ID, 1 });
                        return false;
                    }
                    idx++;
                }
                List<CampaignChapter> curChapters = new List<CampaignChapter>();
                // Each further difficulty must hold as many non-null chapters as the previous one
                // and pass the same gap check; prevChapters then becomes this level for the next
                // round.
                for (idx = 0; idx < (this._chapters.Count - 1); idx++)
                {
                    curChapters.Clear();
                    for (k = 0; k < this._chapters[idx + 1].Count; k++)
                    {
                        if (this._chapters[idx + 1][k] != null)
                        {
                            curChapters.Add(this._chapters[idx + 1][k]);
                        }
                    }
                    curChapters.Sort();
                    if (prevChapters.Count != curChapters.Count)
                    {
                        CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has not same count chapter in the difficult1:{1} and difficult2:{2}!", new object[] { this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), idx + 1, idx + 2 });
                        return false;
                    }
                    for (k = 0; k < (curChapters.Count - 1); k++)
                    {
                        if ((curChapters[0].ID != 1) || ((curChapters[k].ID + 1) != curChapters[k + 1].ID))
                        {
                            CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has The same id({1}) in Difficult:{2}!", new object[] { this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), curChapters[k + 1].ID, idx + 2 });
                            return false;
                        }
                    }
                    prevChapters = new List<CampaignChapter>(curChapters);
                }
            }
            // Only the first map of each ShenDiao queue is indexed.
            foreach (KeyValuePair<ushort, QueueCfg> pair in this.m_pCore.TableMgr.QueueTable.GetAllQueueCfg())
            {
                if (pair.Value.m_eQueueType == EQueueType.EQT_SHEN_DIAO)
                {
                    this.m_oMapQueueCfgID2ShenDiaoMapID[pair.Key] = (ushort)pair.Value.m_oVecMapID[0];
                    this.m_oMapShenDiaoMapID2QueueCfgID[(ushort)pair.Value.m_oVecMapID[0]] = pair.Key;
                    this.m_oVecAllShenDiaoMultiMapID.Add((ushort)pair.Value.m_oVecMapID[0]);
                }
            }
            foreach (KeyValuePair<ushort, MapAbstractCfg> pair2 in this.m_pCore.TableMgr.MapCfgTable.GetAllAbstractCfg())
            {
                if ((pair2.Value.m_eMapType == EMapType.EMT_CAMPAIGN) && (pair2.Value.m_eCampaignMissionType == ECampaignMissionType.ECMT_SINGLE_SHEN_DIAO_MAP_COPY))
                {
                    this.m_oVecAllShenDiaoSingleMapID.Add(pair2.Value.m_wMapID);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes each difficulty's chapters and their mission maps to the console.
        /// </summary>
        public void Print()
        {
            Console.Write("######################Chapter Info####################\n");
            for (int i = 0; i < this._chapters.Count; i++)
            {
                Console.Write("******************difficult:{0}*****************\n", i + 1);
                for (int j = 0; j < this._chapters[i].Count; j++)
                {
                    CampaignChapter chapter = this._chapters[i][j];
                    Console.Write("ChapterID={0}, MapList=", chapter.m_wChapterID);
                    for (int k = 0; k < chapter.Missions.Count; k++)
                    {
                        Console.Write(" {0}", chapter.Missions[k]);
                    }
                    Console.Write("\n");
                }
            }
        }

        /// <summary>
        /// Counts slots in difficulty 1, including any null padding; Init compares the other
        /// difficulties' chapter counts against this level.
        /// </summary>
        public int ChapterCount
        {
            get
            {
                if (this._chapters.Count == 0)
                {
                    return 0;
                }
                return this._chapters[0].Count<CampaignChapter>();
            }
        }

        public int DifficultyCount
        {
            get
            {
                return this._chapters.Count<List<CampaignChapter>>();
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by a caller affect the
        /// manager.
        /// </summary>
        public List<ushort> VecAllShenDiaoMultiMapID
        {
            get
            {
                return this.m_oVecAllShenDiaoMultiMapID;
            }
        }

        /// <summary>
        /// Also the live list, shared with the manager.
        /// </summary>
        public List<ushort> VecAllShenDiaoSingleMapID
        {
            get
            {
                return this.m_oVecAllShenDiaoSingleMapID;
            }
        }
    }
}
