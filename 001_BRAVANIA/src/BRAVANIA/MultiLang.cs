/*
 * Static lookups into the StringTable singleton; GetTextF uses the looked-up string as a composite
 * format for args.
 */
using System;
using BRAVANIA.Data;

namespace BRAVANIA
{
    public class MultiLang
    {
        public static string GetText(string key)
        {
            return StringTable.Instance.GetString(key);
        }

        public static string GetTextF(string key, params object[] args)
        {
            return String.Format(StringTable.Instance.GetString(key), args);
        }
    }
}
