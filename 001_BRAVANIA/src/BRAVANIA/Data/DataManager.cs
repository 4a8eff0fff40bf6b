/*
 * Loads table text by name and parses it into a Table. ReadContent prefers a ".txt" file on disk
 * at the path from ResMgr.GetTablePath, falls back to a TextAsset loaded through ResMgr, and
 * returns null if neither exists.
 */
using UnityEngine;
using System;
using System.IO;

namespace BRAVANIA.Data
{
    public class DataManager
    {
        DataManager() { }

        public static readonly DataManager Instance = new DataManager();

        public string ReadContent(string name)
        {
            string path = ResMgr.Instance.GetTablePath(name, ".txt");
            if (File.Exists(path))
            {
                return File.ReadAllText(path);
            }

            TextAsset textAsset = ResMgr.Instance.Load(ResType.ResType_Table, name) as TextAsset;
            if (textAsset == null)
            {
                Logger.LogError("Read table error, no this table: " + name);
                return null;
            }

            return textAsset.text;
        }

        public Table ReadTable(string name)
        {
            string content = ReadContent(name);
            if (content == null)
            {
                return null;
            }
            // Splitting on both CR and LF with empty entries removed drops blank lines, so CRLF
            // and LF files produce the same lines.
            string[] lines = content.Split(new []{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 3)
            {
                Logger.LogError("Read table error, this table is empty: " + name);
                return null;
            }

            Table table = new Table();
            if (!table.BuildTable(lines))
            {
                return null;
            }
            return table;
        }
    }
}
