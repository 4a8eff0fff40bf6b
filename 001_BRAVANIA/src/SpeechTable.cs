/*
 * Reads "Tables/Speech" as raw text, without using Table, and keeps one SpeechConfig for each data
 * line, indexed from 0 in file order. Init clears the list first, and Get returns the config at
 * index vipLevel.
 */
using System;
using System.Collections.Generic;
using BRAVANIA;
using BRAVANIA.Data;

public class SpeechConfig
{
    public List<int> CDs = new List<int>();
}


public class SpeechTable
{
    public SpeechTable()
    { }

    private static List<SpeechConfig> speechConfigs = new List<SpeechConfig>();

    public static bool Init()
    {
        speechConfigs.Clear();

        string name = "Tables/Speech";
        string s = DataManager.Instance.ReadContent(name);
        if (s == null)
        {
            return false;
        }
        string[] lines = s.Split(new [] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length <= 2)
        {
            Logger.LogError("Read table error, this table is empty: " + name);
            return false;
        }

        for (int j = 2; j < lines.Length; j++)
        {
            SpeechConfig config = new SpeechConfig();
            string[] row = lines[j].Split('\t');
            for (int k = 1; k < row.Length; k++)
            {
                config.CDs.Add(int.Parse(row[k]));
            }
            speechConfigs.Add(config);
        }      
        return true;
    }


    /// <summary>
    /// Returns null for a negative index, or for one at or past the number of data lines.
    /// </summary>
    public static SpeechConfig Get(int vipLevel)
    {
        if (vipLevel < 0 || vipLevel >= speechConfigs.Count)
        { 
            return null;
        }
        return speechConfigs[vipLevel];
    }
}
