/*
 * Loads "Tables/AttributeTable" into a map keyed by ID. Init must run before GetItem, and the
 * EAttribute overload looks up by the enum's integer value.
 */
using System;
using System.Collections.Generic;
namespace BRAVANIA.Data
{
    public class AttributeTable
    {
        AttributeTable() { }
        public static readonly AttributeTable Instance = new AttributeTable();

        private Dictionary<int, AttributeItem> m_kAttributeList = new Dictionary<int, AttributeItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/AttributeTable");
            if (kTab == null)
            {
                return false;
            }
            m_kAttributeList.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                AttributeItem kItem = new AttributeItem();
                kItem.ID = kTab.GetInt(i, "ID");
                kItem.Name = kTab.GetString(i, "Name");
                // These flags come from integer columns through Table.GetBool, so any nonzero cell
                // reads as true. Note that isOffensive is read from the "Type" column.
                kItem.isTenThousandPresent = kTab.GetBool(i, "UsePercent");
                kItem.isShowInAttributeWindow = kTab.GetBool(i, "IsShowInAattributeWindow");
                kItem.isOffensive = kTab.GetBool(i, "Type");
                kItem.iconName = kTab.GetString(i, "iconName");
                // Add throws on a repeated ID and the exception is swallowed, so the first row
                // with a given ID wins and later ones are dropped.
                try
                {
                    m_kAttributeList.Add(kItem.ID, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for an ID with no row, so callers must check the result before using it.
        /// </summary>
        public AttributeItem GetItem(int iID)
        {
            if (!m_kAttributeList.ContainsKey(iID))
                return null;
            AttributeItem kItem = m_kAttributeList[iID];
            return kItem;
        }

        public AttributeItem GetItem(EAttribute kAttribute)
        {
            int iID = (int)kAttribute;
            return GetItem(iID);
        }
    }
}
