/*
 * Loads "Tables/guild/GuildDynamicMsg" into a map from the string in the "Type" column to that
 * row. Init fills the map, GetItem reads it and UnInit empties it.
 */
using System;
using System.Collections.Generic;
namespace BRAVANIA.Data
{
    public class GuildDynamicMsgTable
    {
        GuildDynamicMsgTable() { }
        public static readonly GuildDynamicMsgTable Instance = new GuildDynamicMsgTable();

        private Dictionary<string, DynamicMsgItem> m_kMsgList = new Dictionary<string, DynamicMsgItem>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/guild/GuildDynamicMsg");
            if (kTab == null)
            {
                return false;
            }
            m_kMsgList.Clear();
            for (int i = 0; i < kTab.RowCount; i++)
            {
                DynamicMsgItem kItem = new DynamicMsgItem();
                kItem.Key = kTab.GetString(i, "Type");
                kItem.Desc = kTab.GetString(i, "Text");
                // A repeated key makes Add throw, and that exception is ignored, so the first row
                // for each key wins.
                try
                {
                    m_kMsgList.Add(kItem.Key, kItem);
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for a key that is not in the map.
        /// </summary>
        public DynamicMsgItem GetItem(string strKey)
        {
            if (!m_kMsgList.ContainsKey(strKey))
                return null;
            DynamicMsgItem kItem = m_kMsgList[strKey];
            return kItem;
        }

        public void UnInit()
        {
            m_kMsgList.Clear();
        }

        /// <summary>
        /// Returns the enum member's name, or its number as text when the value has no named
        /// member.
        /// </summary>
        public string ConvertGuildMsgTypeToString(EGuildMsgType kMsgType)
        {
            return kMsgType.ToString();
        }

        /// <summary>
        /// Applies the same enum-to-name conversion to construction types.
        /// </summary>
        public string ConvertGuildConstructTypeToString(EGuildConstructType kType)
        {
            return kType.ToString();
        }
    }
}
