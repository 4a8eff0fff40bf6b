/*
 * Builds chapter membership and an index from item ID to the maps that may drop it, by walking
 * every map config entry in line order, and looks up map configs by ID. Init must run before the
 * drop index holds anything. Campaign maps, except the begin-map, awake and festival campaign
 * mission types, and EMT_SHEN_DIAO_MAP_COPY maps are registered with the chapter manager.
 * Campaign, EMT_WUSHUANG, EMT_ENCHOU and EMT_TAOHUA maps feed the drop index.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// 地图配置表。
    /// 该表对应的配置文件：Map.csv。
    /// </summary>
    public class MapCfgTable
    {
        #region 成员
        private CCore m_pCore;
        /// <summary>
        /// Filled only by Init, so calling Init twice appends each map ID a second time.
        /// </summary>
        private Dictionary<uint, List<ushort>> m_oMapDropItemID2MapIDs = new Dictionary<uint, List<ushort>>();
        #endregion

        #region 构造
        public MapCfgTable
        (
            CCore pCore
        )
        {
            m_pCore = pCore;
        }
        #endregion

        #region 封装
        public bool Init()
        {
            var allMap = m_pCore.TableMgr.MapCfgTable.GetAllAbstractCfgSortByLine();
            foreach (var item in allMap)
            {
                var data = item;
                if (data.m_eMapType == EMapType.EMT_CAMPAIGN)
                {
                    // These three mission types get no chapter slot, while every other campaign
                    // mission takes its position from AddMission, keyed by chapter ID and
                    // difficulty.
                    if (data.m_eCampaignMissionType != ECampaignMissionType.ECMT_BEGIN_MAP && data.m_eCampaignMissionType != ECampaignMissionType.ECMT_AWAKE && data.m_eCampaignMissionType != ECampaignMissionType.ECMT_FESTIVAL_CAMPAIGN)
                    {
                        data.IndexInChapter = m_pCore.ChapterMgr.AddMission(data.m_wChapterID, data.m_wDifficulty, data.m_wMapID);
                        // A result of -1 means the chapter and difficulty pair was rejected; Init
                        // stops at the first such map and returns false, and maps handled before
                        // it stay registered.
                        if (-1 == data.IndexInChapter)
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Init, Fail! Key:{0}, ChapterID and Difficulty is error", item.m_wMapID);
                            return false;
                        }
                    }
                    else if (data.m_eCampaignMissionType == ECampaignMissionType.ECMT_FESTIVAL_CAMPAIGN)
                    {
                        // If several festival campaign maps exist, the last one in line order is
                        // kept, since each one overwrites this field.
                        m_pCore.ChapterMgr.m_wFestivalCampaignID = data.m_wMapID;
                    }
                    // Runs for every campaign map, including the three mission types left out of
                    // chapters.
                    for (int i = 0; i < data.m_oVecMaybeDropItemID.Count; i++)
                    {
                        _AddMayBeDropItemToMap(data.m_oVecMaybeDropItemID[i], data.m_wMapID);
                    }
                }
                else if (data.m_eMapType == EMapType.EMT_SHEN_DIAO_MAP_COPY)
                {
                    // Copy maps of this type are always added to a chapter under the same failure
                    // rule but add nothing to the drop index.
                    data.IndexInChapter = m_pCore.ChapterMgr.AddMission(data.m_wChapterID, data.m_wDifficulty, data.m_wMapID);
                    if (-1 == data.IndexInChapter)
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Init, Fail! Key:{0}, ChapterID and Difficulty is error", item.m_wMapID);
                        return false;
                    }
                }
                else if (data.m_eMapType == EMapType.EMT_WUSHUANG || data.m_eMapType == EMapType.EMT_ENCHOU || data.m_eMapType == EMapType.EMT_TAOHUA)
                {
                    // These map types only feed the drop index, and any other map type is skipped
                    // entirely.
                    for (int i = 0; i < data.m_oVecMaybeDropItemID.Count; i++)
                    {
                        _AddMayBeDropItemToMap(data.m_oVecMaybeDropItemID[i], data.m_wMapID);
                    }
                }
            }
            return true;
        }

        private void _AddMayBeDropItemToMap(uint dwItemID , ushort id)
        {
            // Creates the list the first time an item is seen; for example, item 500 listed by
            // maps 3 and then 7 ends as 500 → [3, 7].
            if (!m_oMapDropItemID2MapIDs.ContainsKey(dwItemID))
            {
                m_oMapDropItemID2MapIDs[dwItemID] = new List<ushort>();
            }
            m_oMapDropItemID2MapIDs[dwItemID].Add(id);
        }

        public MapCfg GetMap(ushort id)
        {
            return m_pCore.TableMgr.MapCfgTable.GetMapCfg(id);
        }

        public string GetMapResource(ushort id)
        {
            MapCfg pMapCfg = GetMap(id);
            // Gives an empty string rather than null when no config exists for the ID.
            return (pMapCfg != null) ? pMapCfg.MapResource : String.Empty;
        }
        #endregion
    }
}
