/*
 * Loads "Tables/IconTable" into a map from icon ID to its atlas and name. Init fills the map,
 * GetIcon reads it and UnInit empties it.
 */
using System;
using System.Collections.Generic;
namespace BRAVANIA.Data
{
    public class IconTable
    {
        IconTable() { }
        public static readonly IconTable Instance = new IconTable();

        private Dictionary<int, IconItem> m_kIconList = new Dictionary<int, IconItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/IconTable");
            if (kTab == null)
            {
                return false;
            }
            m_kIconList.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                IconItem kItem = new IconItem();
                kItem.ID = kTab.GetInt(i, "ID");
                kItem.Atlas = kTab.GetString(i, "Atlas");
                kItem.Name = kTab.GetString(i, "Name");
                // A repeated ID makes Add throw, and that exception is ignored, so the first row
                // for each ID is kept.
                try
                {
                    m_kIconList.Add(kItem.ID, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// ID 0 reads as 1, so an icon ID of zero shows the entry for ID 1. An ID with no row
        /// returns null.
        /// </summary>
        public IconItem GetIcon(int iID)
        {
            if (iID == 0)
            {
                iID = 1;
            }
            if (!m_kIconList.ContainsKey(iID))
                return null;
            IconItem kItem = m_kIconList[iID];
            return kItem;
        }

        public void UnInit()
        {
            m_kIconList.Clear();
        }

        
    }
}
