/*
 * Maps a head image index from "Tables/BaseHeadImage" to its icon ID and its guild icon ID. Init
 * fills the map, the two getters read it and UnInit empties it.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA.Data
{
    public class BaseHeadImageTable
    {

        /// <summary>
        /// Represents one row: Index is the lookup key, and the other two fields are the icon IDs
        /// the getters return.
        /// </summary>
        private class BaseHeadImageItem
        {
            public int Index;
            public int IconID;
            public int GuildIconID;
        }
        BaseHeadImageTable() { }
        public static readonly BaseHeadImageTable Instance = new BaseHeadImageTable();

        private Dictionary<int, BaseHeadImageItem> m_baseHeadImageList = new Dictionary<int, BaseHeadImageItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/BaseHeadImage");
            if (kTab == null)
            {
                return false;
            }
            m_baseHeadImageList.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                BaseHeadImageItem kItem = new BaseHeadImageItem();
                kItem.Index = kTab.GetInt(i, "Index");
                kItem.IconID = kTab.GetInt(i, "IconID");
                kItem.GuildIconID = kTab.GetInt(i, "GuildIconID");
                // A repeated Index makes Add throw, and that exception is ignored, so the first
                // row for each index is kept.
                try
                {
                    m_baseHeadImageList.Add(kItem.Index, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Index 0 reads the row for index 1. An index with no row returns 0 rather than throwing,
        /// so 0 means no guild icon was found.
        /// </summary>
        public int GetGuildIconID(int iID)
        {
            if (iID == 0)
            {
                iID = 1;
            }
            if (!m_baseHeadImageList.ContainsKey(iID))
                return 0;
            return m_baseHeadImageList[iID].GuildIconID;
        }

        /// <summary>
        /// Follows the same lookup rules as GetGuildIconID: 0 is mapped to 1, and 0 is returned for
        /// an unknown index.
        /// </summary>
        public int GetIconID(int iID)
        { 
            if (iID == 0)
            {
                iID = 1;
            }
            if (!m_baseHeadImageList.ContainsKey(iID))
                return 0;
            return m_baseHeadImageList[iID].IconID;
        }

        public int GetCount()
        {
            return m_baseHeadImageList.Count;
        }

        public void UnInit()
        {
            m_baseHeadImageList.Clear();
        }
    }
}
