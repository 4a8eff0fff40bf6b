/*
 * Loads configuration entries keyed by a ushort ID, either by parsing a tab-separated text table
 * or by reading a binary octets file, and can write the binary form back out from a parsed text
 * table. In text tables, consecutive rows that share an ID form one SublimateCfg, and each row
 * with a Quality value adds one level node to it. When the static HasTableAbstract flag is set, a
 * binary file starts with an index of key, offset and size that is read first, so single entries
 * can be pulled from a kept-open FileStream on demand instead of loading everything. Load only
 * records the manager, reader, name and format; the first accessor that needs data calls RealLoad
 * or _LoadTableAbstract, and each of these tries the given file name and then a suffixed variant.
 * All reads and writes reuse the manager's shared COctetsStream, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds one table's cache of loaded entries, its optional key index and the open file stream used
/// for lazy reads; call UnInit to release the stream.
/// </summary>
public class SublimateTable
{
    /// <summary>
    /// Loads only the key index, not the entries, trying the plain file name first and then the
    /// suffixed name built as in RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // _RealLoadTableAbstract returns true at once if the index is already in memory, so
        // repeated calls cost nothing after the first success.
        if (_RealLoadTableAbstract(m_strFileName) == true)
        {
            // Records which name actually worked, so later per-key reads and CreateOctetsFile use
            // that file.
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {

            // A trailing "bytes" extension is treated as part of a double extension, so the suffix
            // goes before the earlier dot: with suffix "X", "sublimate.txt.bytes" becomes
            // "sublimate_X.txt.bytes", while "sublimate.txt" becomes "sublimate_X.txt".
            if (m_strFileName.Substring(pos+1) == "bytes")
            {
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos1 >= 0)
                {
                    pos = pos1;
                }
            }
            strFileName = m_strFileName.Substring(0, pos) + "_" 
                + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            // With no dot at all, the suffix is simply appended: "sublimate" becomes
            // "sublimate_X".
            strFileName = m_strFileName + "_" 
                + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName) == true)
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fully loads the table from the configured name, and if that fails from the suffixed name,
    /// using the same name rule as _LoadTableAbstract; returns true at once once loaded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {

            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos1 >= 0)
                {
                    pos = pos1;
                }
            }
            strFileName = m_strFileName.Substring(0, pos) + "_"
                + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName = m_strFileName + "_"
                + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName) == true)
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one profiling line giving how many entries are loaded and, in indexed mode, how many
    /// keys the index holds; nothing is written unless the index has been read.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract == true)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" 
                      + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" 
                      + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" 
                      + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Loads every entry from one named file into m_oMapCfg; the m_bRealLoad flag makes it run at
    /// most once successfully per instance.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad == true)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }

        if (m_bIsTabFile == false)
        {
            // Plain binary layout: the whole file is one marshalled map, unpacked in a single
            // call.
            if (HasTableAbstract == false)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch(Exception _er)
                {
                    CLogProcessor.Instance().LOG_CRI("SublimateTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary layout: the index header must be read first because it gives
                    // the absolute offset where entry data begins and opens m_oFileStream.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data region runs from the begin offset to the end of the file, for
                    // example a 1000-byte file with data starting at 120 gives 880 bytes to read.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, 
                        (int)m_oTableAbstract.m_dwBeginDataOffset, 
                        os.Data(), 0, (int)dwSize) != (long)dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("SublimateTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record in the data region is a key followed by its config; keys already
                    // in the map, such as ones read earlier by GetSublimateCfg, are kept and the
                    // duplicate record is skipped.
                    while (!os.eos())
                    {
                        ushort id = 0;
                        SublimateCfg cfg = new SublimateCfg();
                        os.UnMarshal(ref id);
                        os.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(id))
                        {
                            m_oMapCfg.Add(id, cfg);
                        }
                    }
                }
                catch (Exception _er)
                {
                    CLogProcessor.Instance().LOG_CRI("SublimateTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null)
            {
                // After a full load no per-key reads are needed, so the stream is closed here.
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text table path: an empty or unreadable file counts as a failed load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile sublimateTabFile = new TxtTabFile(false);
        if (sublimateTabFile.LoadContent(strContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        ushort lastID = 0;
        for (int row = 0; row < sublimateTabFile.GetRowCount(); row++)
        {
            string str;
            sublimateTabFile.GetUtf16StringWithoutEmpty(row, "ID", "", out str);
            ushort id = 0;
            sublimateTabFile.GetUInt16(row, "ID", (ushort)0, out id);
            // A first row with no ID means an empty table, which counts as loaded.
            if((str == "") && row ==0)
            {
                m_bRealLoad = true;
                return true;
            }

            SublimateCfg cfg = null;
            // A row starts a new config when it has an ID different from the previous row's; row 0
            // always starts one so that an ID of 0 is not mistaken for a continuation of the
            // initial lastID of 0. Rows with an empty ID or the same ID continue the previous
            // config.
            if ((str != ""  && lastID != id) || row == 0)
            {
                // A new ID that already exists means it appeared again after other IDs in between,
                // which fails the whole load; the reported line is row + 3.
                if (_GetSublimateCfg(id) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SublimateTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, id);
                    return false;
                }

                cfg = new SublimateCfg();
                cfg.m_wID = id;
                m_oMapCfg[cfg.m_wID] = cfg;
            }
            else
            {
                // Continuation rows attach their node to the previous config, for example rows (5,
                // A), ("", B), (7, A) give config 5 two nodes and config 7 one.
                id = lastID;
            }
            cfg = _GetSublimateCfg(id);

            bool bFound = false;
            //Nodes 需要读取配置
            SublimateLevelNode node = new SublimateLevelNode();
            {
                string Quality;
                sublimateTabFile.GetUtf16StringWithoutEmpty(row, "Quality", "", out Quality);
                // Rows without a Quality value add no node.
                bFound = (Quality != "");
                if (bFound)
                {
                    try
                    {
                        // An unparseable Quality is ignored, leaving the node's default quality,
                        // but the node is still added with its Yuanbao and HeroLevel.
                        node.m_eQuality = (EQuality)Enum.Parse(typeof(EQuality), Quality);
                    }
                    catch (Exception er)
                    {
                    }
                    sublimateTabFile.GetUInt32(row, "Yuanbao", (uint)0, out node.m_dwYuanbao);
                    sublimateTabFile.GetUInt16(row, "HeroLevel", (ushort)0, out node.m_wHeroLevel);
                    cfg.m_oNodes.Add(node);
                }


            }

            lastID = cfg.m_wID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the source settings; with bRealLoad false nothing is read until an accessor needs
    /// data. Files are treated as text tables unless bIsTabFile is false.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad == true)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes the loaded text table as a binary file named after the real file name plus ".bytes";
    /// only works when the source is a text table, and loads it first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }
        if (HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Without an index the file is the marshalled map alone, matching the plain binary
            // branch of _RealLoad.
            os.Marshal(m_oMapCfg);
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
            return true;
        }
        SublimateTableAbstract oTableAbstract = new SublimateTableAbstract();
        COctetsStream osData = m_oTableMgr.os;
        osData.Clear();

        FileStream file1 = null;
        // Each entry is marshalled as key then config into the shared stream, recording its offset
        // and size relative to the start of the data region; m_oMapCfg is sorted, so records and
        // index are in ascending key order.
        foreach (KeyValuePair<ushort, SublimateCfg> kvp in m_oMapCfg)
        {
            TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
            offsetInfo.m_dwOffset = osData.Size();
            osData.Marshal(kvp.Key);
            osData.Marshal(kvp.Value);
            offsetInfo.m_dwSize = osData.Size() - offsetInfo.m_dwOffset;
            oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = offsetInfo;
        }
        {
            // The header is built in a separate stream because the shared one still holds the
            // entry data that is appended after it.
            COctetsStream os = new COctetsStream();
            {
                {
                    uint dwData = 0;
                    // Placeholder for the header length, filled in once the index is written.
                    os.Marshal(dwData);

                    {
                        {
                            {
                                uint dwOffset = os.Size();
                                // Placeholder for the absolute data start offset; dwOffset is 4
                                // here, just past the first uint.
                                os.Marshal(dwData);
                                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kvp1 in oTableAbstract.m_oMapKey2OffsetInfo)
                                {
                                    os.Marshal(kvp1.Key);
                                    os.Marshal(kvp1.Value.m_dwOffset);
                                    os.Marshal(kvp1.Value.m_dwSize);
                                }
                                {
                                    // The first uint gets the byte count after itself, which is
                                    // what _RealLoadTableAbstract reads next, and the second gets
                                    // the full header size, which becomes m_dwBeginDataOffset;
                                    // with an index of N entries of E bytes each these are 4 + N*E
                                    // and 8 + N*E.
                                    os.Set(dwOffset - 4, (uint)(os.Size() - dwOffset));
                                    os.Set(dwOffset, os.Size());
                                    os.PushBack(osData.Data(), osData.Size());
                                    file1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                                    file1.Write(os.Data(), 0, (int)os.Size());
                                    file1.Flush();
                                    file1.Close();
                                }
                            }
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns one entry, loading on demand: from the cache if present, otherwise by a full load in
    /// non-indexed mode or by reading only this key's record in indexed mode; returns null when the
    /// key does not exist or loading fails.
    /// </summary>
    public SublimateCfg GetSublimateCfg(ushort key)
    {
        SublimateCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }

        // Text tables are always loaded in full, even when the index flag is set.
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            // Keys not in the index are rejected before any file read.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo) == false)
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);;
        return cfg;
    }

    /// <summary>
    /// Looks up the cache only, without triggering any load; the text parser uses it to detect
    /// repeated IDs.
    /// </summary>
    private SublimateCfg _GetSublimateCfg(ushort key)
    {
        SublimateCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) == false)
        {
            return null;
        }
        return cfg;
    }
    /// <summary>
    /// Forces a full load and returns the table's own map, so changes by callers affect this table;
    /// returns null if loading fails.
    /// </summary>
    public SortedDictionary<ushort, SublimateCfg> GetAllSublimateCfg()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }


    /// <summary>
    /// In indexed mode counts the keys in the index without loading any entries; otherwise loads in
    /// full and counts the map, giving 0 on failure.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from the open stream at data start plus the entry offset, for example begin
    /// 120 plus offset 40 reads from byte 160 for m_dwSize bytes.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo offsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo) == false)
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, 
                (int)(m_oTableAbstract.m_dwBeginDataOffset+offsetInfo.m_dwOffset), 
                os.Data(), 0, (int)offsetInfo.m_dwSize) != (long)offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("SublimateTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            SublimateCfg cfg = new SublimateCfg();
            // Each record repeats its key before the config, so the key is read back here to keep
            // the stream aligned.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch(Exception _er)
        {
            CLogProcessor.Instance().LOG_CRI("SublimateTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the binary file, keeps the stream for later per-key reads and parses the index header
    /// written by CreateOctetsFile.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (HasTableAbstract == false)
        {
            return false;
        }
        if (m_bIsTabFile == true)
        {
            return false;
        }
        if (strFilePath == "")
        {
            return false;
        }
        
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint offset = 0;
            SublimateTableAbstract oTableAbstract = new SublimateTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header, which is read in one
            // block starting at offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("SublimateTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwDataSize = 0;
            os.UnMarshal(ref dwDataSize);
            os.Clear();
            os.Resize(dwDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
               (int)offset + 4,
               os.Data(), 0, (int)dwDataSize) != (long)(dwDataSize))
            {
                CLogProcessor.Instance().LOG_CRI("SublimateTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // The remainder of the header is index triples of key, offset and size until the block
            // ends.
            while (os.eos() == false)
            {
                ushort wData = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref wData);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(wData, offsetInfo);
            }
            // The index is published only after the whole header parsed, so a failure leaves it
            // null and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception _er)
        {
            CLogProcessor.Instance().LOG_CRI("SublimateTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; the cached entries stay available.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public SublimateTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index for a binary file: where entry data starts in the file, and each key's offset and size
    /// relative to that start.
    /// </summary>
    public class SublimateTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };

    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Cache of every entry loaded so far, filled in full by _RealLoad or one key at a time by
    /// _ReadLoadByKey.
    /// </summary>
    private SortedDictionary<ushort, SublimateCfg> m_oMapCfg = new SortedDictionary<ushort, SublimateCfg>();
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the configured one or its suffixed variant;
    /// CreateOctetsFile derives its output name from it.
    /// </summary>
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    private SublimateTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Shared by every table instance; it selects the indexed binary layout for both reading and
    /// writing.
    /// </summary>
    public static bool HasTableAbstract = false; //no extra table file of table data
}
