/*
 * Loads "Tables/String" into a map from key to text. GetString falls back to returning the key
 * itself, so a lookup never returns null.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA.Data
{
    public class StringTable
    {
        StringTable() { }
        public static readonly StringTable Instance = new StringTable();

        Dictionary<string, string> stringDict = new Dictionary<string, string>();

        public bool Init()
        {
            Table kTab = DataManager.Instance.ReadTable("Tables/String");
            if (kTab == null)
            {
                return false;
            }

            stringDict.Clear();
            for (int i = 0; i < kTab.RowCount; ++i)
            {
                // The two-character sequence backslash-n in a cell becomes a real newline. A cell
                // that starts with a quote has every leading and trailing quote trimmed.
                string key = kTab.GetString(i, "Key").Replace("\\n", "\n");
                if (key.IndexOf("\"") == 0)
                {
                    key = key.Trim(new char[] { '"' });
                }
                string valueTemp;
                if (stringDict.TryGetValue(key, out valueTemp))
                {
                    // For a duplicate key the first row is kept, and the logged row number is i+1,
                    // the 1-based data row.
                    Logger.LogError(string.Format("Tables/String.txt:key({0}) at row({1}) already exist!", key, i+1));
                    continue;
                }
                //in csv format
                string value = kTab.GetString(i, "Value").Replace("\\n", "\n");
                if (value.IndexOf("\"") == 0)
                {
                    value = value.Trim(new char[] { '"' });
                }
                stringDict.Add(key, value);
            }
            return true;
        }

        /// <summary>
        /// Returns the key itself when the key is missing or its stored text is empty; for example,
        /// GetString("Title") with no row gives "Title".
        /// </summary>
        public string GetString(string key)
        {
            string text = key;
            if (!stringDict.TryGetValue(key, out text) || text == string.Empty)
            {
                text = key;
            }
            return text;
        }
    }
}
