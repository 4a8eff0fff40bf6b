/*
 * Loads "Tables/QualityTable" into a map keyed by the "Quality" column. GetItem reads it by ID or
 * by EQuality, whose integer value serves as the key.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA.Data
{
    public class QualityTable
    {
        QualityTable() { }
        public static readonly QualityTable Instance = new QualityTable();

        private Dictionary<int, QualityItem> m_kQualityList = new Dictionary<int, QualityItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/QualityTable");
            if (kTab == null)
            {
                return false;
            }
            m_kQualityList.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                QualityItem kItem = new QualityItem();
                kItem.ID = kTab.GetInt(i, "Quality");
                kItem.Color = kTab.GetString(i, "Color");
                kItem.Level = kTab.GetInt(i, "Level");
                // A repeated quality ID makes Add throw, and that exception is ignored, so the
                // first row for each ID is kept.
                try
                {
                    m_kQualityList.Add(kItem.ID, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// ID 0 reads as 1. The indexer is used directly, so an ID with no row throws
        /// KeyNotFoundException instead of returning null.
        /// </summary>
        public QualityItem GetItem(int iID)
        {
            if (iID == 0)
            {
                iID = 1;
            }
            QualityItem kItem = m_kQualityList[iID];
            return kItem;
        }

        public QualityItem GetItem(EQuality kAttribute)
        {
            int iID = (int)kAttribute;
            return GetItem(iID);
        }
    }
}
