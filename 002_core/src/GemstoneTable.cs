/*
 * Loads GemstoneCfg records keyed by an int ID from either a tab-separated text table or a binary
 * octets file, and can convert the text form into binary. Load records the source and options and,
 * unless asked to load now, defers the work until a getter needs data; RealLoad and the lazy
 * getters then fill m_oMapCfg, which also serves as a cache. When the static HasTableAbstract is
 * set, binary files start with an index of key, offset and size, so GetGemstoneCfg can read one
 * record at a time through a file stream kept open until UnInit. All parsing goes through the
 * table manager's shared stream, which each step clears before use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class GemstoneTable
{
    /// <summary>
    /// Records loaded so far, ordered by ID; in lazy index mode it holds only the keys fetched so
    /// far.
    /// </summary>
    private SortedDictionary<int, GemstoneCfg> m_oMapCfg = new SortedDictionary<int, GemstoneCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the given one or the suffixed one; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once every record is in the map; after that _RealLoad returns true at once without
    /// reading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and reused by _ReadLoadByKey for per-key reads.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Index of an indexed binary file; null until read successfully, and never reread afterwards.
    /// </summary>
    private GemstoneTable.GemstoneTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Static, so it is shared by every instance; it picks the whole-map or the indexed binary
    /// format for both reading and writing, and must match how the file was written.
    /// </summary>
    public static bool HasTableAbstract;

    /// <summary>
    /// Loads the index, trying the given file name first and then the name with the manager's
    /// suffix, and remembers which one worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = "";
        // Example with suffix "en": "gem.txt" becomes "gem_en.txt", "gem.txt.bytes" becomes
        // "gem_en.txt.bytes", and "gem" becomes "gem_en".
        int indexDot = m_strFileName.LastIndexOf('.');
        if (indexDot >= 0)
        {
            // For a double extension ending in "bytes", the suffix goes before the inner extension
            // so that both extensions stay intact.
            if (m_strFileName.Substring(indexDot + 1) == "bytes")
            {
                int i = m_strFileName.Substring(0, indexDot).LastIndexOf('.');
                if (i >= 0)
                {
                    indexDot = i;
                }
            }
            strNewFileName = m_strFileName.Substring(0, indexDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(indexDot);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads every record, using the same fallback from the given name to the suffixed name as
    /// _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = "";
        int indexDot = m_strFileName.LastIndexOf('.');
        if (indexDot >= 0)
        {
            if (m_strFileName.Substring(indexDot + 1) == "bytes")
            {
                int i = m_strFileName.Substring(0, indexDot).LastIndexOf('.');
                if (i >= 0)
                {
                    indexDot = i;
                }
            }
            strNewFileName = m_strFileName.Substring(0, indexDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(indexDot);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one diagnostic line with the loaded count, and the index total in indexed mode; it
    /// writes nothing until an index has been read.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName +
                " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
                " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Reads every record from one file, parsing it as a whole-map binary file, an indexed binary
    /// file or a text table, depending on m_bIsTabFile and HasTableAbstract.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Whole-map format: the file is one marshalled SortedDictionary, as written by
                // CreateOctetsFile.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index is read first, because it gives the offset at which the record
                    // data begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from m_dwBeginDataOffset to the end of the file.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GemstoneTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Read each key and GemstoneCfg from the data portion.
                    while (!os.eos())
                    {
                        int key = 0;
                        GemstoneCfg cfg = new GemstoneCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(cfg);
                        // Keys already present, for example fetched earlier by key, keep their
                        // object and the repeated entry is skipped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Tab file processing branch
        string strContent = m_pFileReader.ReadFile(strFileName);
        // An empty or missing file counts as a failure.
        if (strContent == null || strContent.Equals(string.Empty))
            return false;
        TxtTabFile pTab = new TxtTabFile(false);
        if (!pTab.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // ID of the record that the previous row belonged to.
        int oldID = 0;
        for (int dwLine = 0; dwLine < pTab.GetRowCount(); ++dwLine)
        {
            string szID;
            pTab.GetUtf16StringWithoutEmpty(dwLine, "ID", "", out szID);
            int nID = 0;
            pTab.GetInt32(dwLine, "ID", 0, out nID);
            // A blank ID on the first row means an empty table: success with no records.
            if (szID == "" && dwLine == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            GemstoneCfg oCfg = null;
            // A row starts a new record when it has an ID that differs from the previous one, or
            // when it is the first row. The first-row test is needed because oldID starts at 0, so
            // a first-row ID of 0 would otherwise count as a continuation. Example: rows with IDs
            // 5, blank, 5, 7 put rows 0 to 2 into record 5 and row 3 into record 7; a later row
            // with 5 then fails as a duplicate.
            if (szID != "" && oldID != nID || dwLine == 0)
            {
                if (_GetGemstoneCfg(nID) != null)
                {
                    // The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("GemstoneTable::Load, Error in line {0}, Key '{1}' already exists!", dwLine + 3, nID);
                    return false;
                }
                oCfg = new GemstoneCfg();
                oCfg.m_nID = nID;
                pTab.GetBoolean(dwLine, "RealRandom", false, out oCfg.m_bRealRandom);
                m_oMapCfg[oCfg.m_nID] = oCfg;
            }
            else
            {
                // Continuation row, with a blank ID or the same ID as the previous row: it adds to
                // the previous record.
                nID = oldID;
            }
            oCfg = _GetGemstoneCfg(nID);
            bool bAdd = false;
            GemstoneAttrBoundCfg cfgAttrBound = new GemstoneAttrBoundCfg();
            {
                string szTemp;
                pTab.GetUtf16StringWithoutEmpty(dwLine, "AttributeCount", "", out szTemp);
                // A row whose AttributeCount is blank adds no bound entry, so a record can have
                // zero bounds.
                bAdd = (szTemp != "");
            }
            if (bAdd)
            {
                pTab.GetInt32(dwLine, "AttributeCount", 0, out cfgAttrBound.m_nAttributeCount);
                pTab.GetUInt32(dwLine, "AttributeCountProb", 0, out cfgAttrBound.m_dwAttributeCountProb);
                pTab.GetUInt16(dwLine, "TotalLevelLowerBound", 0, out cfgAttrBound.m_wTotalLevelLowerBound);
                pTab.GetUInt16(dwLine, "TotalLevelUpperBound", 0, out cfgAttrBound.m_wTotalLevelUpperBound);
                pTab.GetUInt16(dwLine, "AttributeLevelLowerBound", 0, out cfgAttrBound.m_wAttributeLevelLowerBound);
                pTab.GetUInt16(dwLine, "AttributeLevelUpperBound", 0, out cfgAttrBound.m_wAttributeLevelUpperBound);
                oCfg.m_oAttributeCfg.Add(cfgAttrBound);
            }
            oldID = oCfg.m_nID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, file name and format. Unless bRealLoad is set, no file is
    /// touched until a getter needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            return RealLoad();
        return true;
    }

    /// <summary>
    /// Converts a loaded text table into a ".bytes" file next to the file that actually loaded, in
    /// the format chosen by HasTableAbstract. It returns false for a binary source.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            GemstoneTable.GemstoneTableAbstract tableAbstract = new GemstoneTable.GemstoneTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fileStream = null;
            TableAbstractOffsetInfo offsetInfo;
            // Offsets are relative to the start of the data section, and each slice covers the key
            // plus its cfg, so _ReadLoadByKey can unmarshal both from one read.
            foreach (var pair in m_oMapCfg)
            {
                offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = offsetInfo;
            }
            {
                COctetsStream tempStream = new COctetsStream();
                {
                    // Header layout: a uint giving the header length after itself, a uint giving
                    // the data start offset, then key, offset and size for each entry.
                    uint pos = 0;
                    tempStream.Marshal(pos);
                    {
                        uint headerBegin = tempStream.Size();
                        tempStream.Marshal(pos);
                        foreach (var kvp in tableAbstract.m_oMapKey2OffsetInfo)
                        {
                            tempStream.Marshal(kvp.Key);
                            tempStream.Marshal(kvp.Value.m_dwOffset);
                            tempStream.Marshal(kvp.Value.m_dwSize);
                        }
                        // Both placeholders are filled in after the entries are known. With
                        // headerBegin at 4 and the entries taking E bytes, the first field becomes
                        // 4+E and the second becomes 8+E, which is where the data appended next
                        // begins.
                        tempStream.Set(headerBegin - 4, tempStream.Size() - headerBegin);
                        tempStream.Set(headerBegin, tempStream.Size());
                        tempStream.PushBack(os.Data(), os.Size());
                        fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fileStream.Write(tempStream.Data(), 0, (int)tempStream.Size());
                        fileStream.Flush();
                        fileStream.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if there is one; otherwise it loads the whole file, or in indexed
    /// binary mode only this key's slice. It returns null when the key is absent or a load fails.
    /// </summary>
    public GemstoneCfg GetGemstoneCfg(int key)
    {
        GemstoneCfg oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
            return oCfg;

        // Text tables and whole-map binaries can't be read per key, so they are loaded in full.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            // A key missing from the index returns null without any read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Map lookup only, with no loading, so the text parser can check for duplicates without
    /// starting a load.
    /// </summary>
    private GemstoneCfg _GetGemstoneCfg(int key)
    {
        GemstoneCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
            return null;
        return oCfg;
    }

    /// <summary>
    /// Returns the internal map itself, so changes made by the caller affect the table; it returns
    /// null if loading fails.
    /// </summary>
    public SortedDictionary<int, GemstoneCfg> GetAllGemstoneCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode this counts index entries without reading any record data.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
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
    /// Reads one record's slice at data start plus its offset, through the open stream, and adds it
    /// to the map.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, int oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(info.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            GemstoneCfg pCfg = new GemstoneCfg();
            // The key stored in the slice replaces oKey before the Add.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the file, keeps the stream for later per-key reads, and parses the header into the
    /// index. It returns true at once if an index is already loaded.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;
        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) return false;
            uint dwPos = 0;
            GemstoneTable.GemstoneTableAbstract oTableAbstract = new GemstoneTable.GemstoneTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The rest of the header holds the data start offset, then key, offset and size
            // entries until the header buffer ends.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                int key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }
            // Assigned only after a full parse, so a failed parse leaves it null and a later call
            // tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the per-key stream through the reader and clears it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Null until an index has been read.
    /// </summary>
    public GemstoneTable.GemstoneTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    public class GemstoneTableAbstract
    {
        /// <summary>
        /// Absolute file offset where record data starts; index offsets are relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// For each key, the offset and byte length of its key-plus-cfg slice.
        /// </summary>
        public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
    }
}
