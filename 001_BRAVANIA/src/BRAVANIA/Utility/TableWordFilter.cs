using System;
using System.Collections.Generic;
using BRAVANIA.Data;

namespace BRAVANIA.Utility
{
    /// <summary>
    /// 屏蔽字过滤: the words of Tables/WordFilter (column "Word") are read on first use; each one
    /// found in a text is replaced by as many '*'.
    /// </summary>
    public class TableWordFilter
    {
        TableWordFilter() { }
        public static readonly TableWordFilter Instance = new TableWordFilter();

        private List<string> m_words = null;

        public string FilterText(string input)
        {
            if (m_words == null)
            {
                m_words = new List<string>();
                Table kTab = DataManager.Instance.ReadTable("Tables/WordFilter");
                for (int i = 0; kTab != null && i < kTab.RowCount; ++i)
                {
                    string word = kTab.GetString(i, "Word");
                    if (!string.IsNullOrEmpty(word))
                    {
                        m_words.Add(word);
                    }
                }
            }

            string result = input;
            foreach (string word in m_words)
            {
                if (result.IndexOf(word, StringComparison.Ordinal) >= 0)
                {
                    result = result.Replace(word, new string('*', word.Length));
                }
            }
            return result;
        }
    }
}
