/*
 * Loads a table of GodcastLevelCfg records keyed by a uint weapon ID from one of three formats: a
 * tab-separated text file, a binary file holding the whole marshalled map, or, when the static
 * HasTableAbstract is set, a binary file whose header indexes each key so records can be read one
 * at a time. Load stores the table manager, reader and file name and may load at once; otherwise
 * GetGodcastLevelCfg, GetAllGodcastLevelCfg and GetCount load on first use. Each loader tries the
 * configured name first, then a name with the manager's suffix inserted, and remembers the one
 * that worked. CreateOctetsFile turns a loaded text table into the binary form the other paths
 * read back. All binary work reuses the manager's shared os buffer and clears it before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
///  配置文件
/// </summary>
public class GodcastLevelTable
{
    private CTableMgr          m_oTableMgr = null;                     // 表管理类
    private string              m_strFileName = null;                   // 文件名
    private string              m_strRealFileName = null;               // 真正去读取的文件名（如果加载第1个文件失败，会加载第2个文件）
    private bool                m_bRealLoad = false;                    // 是否真正已经加载
    private bool                m_bIsTabFile = false;                   // 是否是tab_file文件
    private OBBENOR.IFileReader  m_pFileReader = null;                   // 文件读取
    private FileStream          m_oFileStream = null;                   // 流句柄(主要是预防加载十万以上行的表时候,文件句柄就不够用了,需要频繁的打开/关闭文件句柄)
    /// <summary>
    /// Key index read from a binary file's header; stays null in text mode or when HasTableAbstract
    /// is false.
    /// </summary>
    private GodcastLevelTableAbstract m_oTableAbstract = null;        // 表-[GodcastLevelTableAbstract]
    /// <summary>
    /// Sorted by key, so CreateOctetsFile writes records in ascending key order. In indexed mode it
    /// can hold only the keys fetched so far.
    /// </summary>
    private SortedDictionary< uint/*key*/, GodcastLevelCfg > m_oMapCfg = new SortedDictionary< uint/*key*/, GodcastLevelCfg >();
    /// <summary>
    /// Static, so one setting picks the binary layout for every table instance; the writer and
    /// reader must agree on it.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Loads only the key index, not the records, trying the main name and then the suffixed
    /// fallback name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 第一个加载的文件必须存在(否则m_strFileName就没意义了)
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 如果加载失败,加载第2个文件
        string strFileName2 = "";
        // Fallback name example: "b.txt" becomes "b_" + suffix + ".txt"; a name with no dot just
        // gets "_" + suffix appended.
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 如果是bytes文件名, 需要去掉.bytes再加上2
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                // For "b.txt.bytes" the cut moves back to the earlier dot, giving "b_" + suffix +
                // ".txt.bytes" rather than "b.txt_" + suffix + ".bytes".
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strFileName2 = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName2 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName2))
        {
            m_strRealFileName = strFileName2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load of every record. The fallback name is built the same way as in _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        // 第一个加载的文件必须存在(否则m_strFileName就没意义了)
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 如果加载失败,加载第2个文件
        string strFileName2 = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 如果是bytes文件名, 需要去掉.bytes再加上2
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strFileName2 = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName2 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName2))
        {
            m_strRealFileName = strFileName2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes one summary line. It writes nothing unless the key index has been loaded, so only
    /// indexed binary tables are reported.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null) { return; }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Returns true at once if a full load already happened. On failure m_bRealLoad stays false, so
    /// a later call tries again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if(strFileName == "")
        {
            return false;
        }
        // Binary branch; the text-table parse below is reached only when m_bIsTabFile is set.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Non-indexed layout: the whole file is one marshalled map, read into the shared
                // buffer and unmarshalled in one call.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!this._RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The records run from the index's data start offset to the end of the file,
                    // so the whole data block is read at once.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record is a key followed by its cfg, the layout CreateOctetsFile
                    // writes.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        GodcastLevelCfg oGodcastLevelCfg = new GodcastLevelCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oGodcastLevelCfg);
                        // Keys already fetched one at a time by _ReadLoadByKey keep their existing
                        // object, and repeated keys are skipped instead of throwing.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oGodcastLevelCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is closed only after every record is in memory, because per-key reads are
            // no longer needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // 读取文件
        string strContent = m_pFileReader.ReadFile(strFileName);
        // An empty or missing text file counts as a failed load.
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        OBBENOR.TxtTabFile file = new OBBENOR.TxtTabFile(false);
        if (!file.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Rows are grouped by WeaponID: a row whose WeaponID is empty or equal to the previous
        // row's adds to the previous record.
        uint WeaponID_LastValue = 0;
        for (int i = 0; i < file.GetRowCount(); i++)
        {
            string str_WeaponID_IsEmpty;
            file.GetUtf16StringWithoutEmpty(i, "WeaponID", "", out str_WeaponID_IsEmpty);
            uint WeaponID = 0;
            file.GetUInt32(i, "WeaponID", 0, out WeaponID);

            // An empty WeaponID in the first row is treated as an empty table and counts as a
            // successful load.
            if (str_WeaponID_IsEmpty == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            GodcastLevelCfg oGodcastLevelCfg = null;
            // Parsed as (non-empty and different from the last ID) or first row, so row 0 always
            // opens a new record.
            if (str_WeaponID_IsEmpty != "" && WeaponID_LastValue != WeaponID || i == 0)
            {
                // new Cfg
                if (_GetGodcastLevelCfg(WeaponID) != null)
                {
                    // A key that reappears after another key's rows is rejected. The reported line
                    // is the row index plus 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3,WeaponID);
                    return false;
                }
                oGodcastLevelCfg = new GodcastLevelCfg();
                oGodcastLevelCfg.m_dwWeaponID = WeaponID;
                m_oMapCfg[oGodcastLevelCfg.m_dwWeaponID] = oGodcastLevelCfg;
            }
            else
            {
                // 和上一行为同一个Key
                WeaponID = WeaponID_LastValue;
            }
            // Fetches the current record, either just created or carried over from the previous
            // row.
            oGodcastLevelCfg = _GetGodcastLevelCfg(WeaponID);

            // [try read] GodcastLevelCost
            bool IsHave_GodcastLevelCost = false;
            uint GodcastLevelCost_Level = 0;
            string str_GodcastLevelCost_Level;
            // A row with an empty Level column adds no cost entry but still belongs to the current
            // weapon.
            file.GetUtf16StringWithoutEmpty(i, "Level", "", out str_GodcastLevelCost_Level);
            IsHave_GodcastLevelCost = (str_GodcastLevelCost_Level != "");
            if(IsHave_GodcastLevelCost)
            {
                file.GetUInt32(i, "Level", 0, out GodcastLevelCost_Level);
                GodcastLevelCost oGodcastLevelCost = new GodcastLevelCost();
                file.GetUInt32(i, "CostGold", 0, out oGodcastLevelCost.m_dwCostGold);
                file.GetUtf16String(i, "Items", "", out oGodcastLevelCost.m_strItems);
                // Costs are keyed by level; a repeated level for the same weapon overwrites the
                // earlier entry.
                oGodcastLevelCfg.m_oGodcastLevelCost[GodcastLevelCost_Level] = oGodcastLevelCost;
                
            }

            // Remembers this row's weapon so the next row can tell whether it continues the same
            // record.
            WeaponID_LastValue = oGodcastLevelCfg.m_dwWeaponID;
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// bIsTabFile defaults to true. With bRealLoad false no file is read here, and loading waits
    /// for the first query.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Only text tables can be converted; it loads them first if needed and writes to the real name
    /// plus ".bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Non-indexed output: the whole sorted map marshalled as one block, matching what
            // _RealLoad unmarshals.
            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            // First marshals every record into the data block and records where each one sits.
            GodcastLevelTableAbstract oMapTableAbstract = new GodcastLevelTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            FileStream oFileStream = null;
            foreach (KeyValuePair< uint, GodcastLevelCfg > KeyValue in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data block, not to the start of the
                // file.
                oTableAbstractOffsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(KeyValue.Key);
                osData.Marshal(KeyValue.Value);
                // Size covers the key plus the cfg, since _ReadLoadByKey reads both back.
                oTableAbstractOffsetInfo.m_dwSize = osData.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oMapTableAbstract.m_oMapKey2OffsetInfo[KeyValue.Key] = oTableAbstractOffsetInfo;
            }

            // Create
            {
                COctetsStream os = new COctetsStream();
                {
                    // A placeholder for the header length, filled in later by os.Set once the
                    // index size is known.
                    uint dwBeginDataOffset = 0;
                    os.Marshal(dwBeginDataOffset);
                    {
                        // Position just past the first uint; the reader relies on that first field
                        // being 4 bytes, which pos - 4 also assumes.
                        uint pos = os.Size();
                        // Second placeholder, later set to the file offset where the data block
                        // begins.
                        os.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair< uint, TableAbstractOffsetInfo > Value in oMapTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(Value.Key);
                            os.Marshal(Value.Value.m_dwOffset);
                            os.Marshal(Value.Value.m_dwSize);
                        }
                        // Stores the index length after the first field at offset 0. Example with
                        // two keys and 4-byte uints: 4 + 4 + 2 × 12 = 32 bytes total, so 28 is
                        // stored here.
                        os.Set(pos - 4, os.Size() - pos);
                        // Stores the full header size (32 in the example) as the data start offset
                        // that readers add to each record offset.
                        os.Set(pos, os.Size());
                        // The data block follows the header directly, so the offsets recorded
                        // above line up with the data start offset.
                        os.PushBack(osData.Data(), osData.Size());
                        oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        oFileStream.Write(os.Data(), 0, (int)os.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if present; otherwise it loads either that one record or the whole
    /// table, then looks the key up again.
    /// </summary>
    public GodcastLevelCfg GetGodcastLevelCfg(uint key)
    {
        GodcastLevelCfg value = null;
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
        else
        {
            // Indexed binary mode: loads the index, then reads only the requested record from the
            // open stream.
            if (HasTableAbstract && !m_bIsTabFile)
            {
                if (!_LoadTableAbstract())
                {
                    return null;
                }
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
                if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
                {
                    return null;
                }
                _ReadLoadByKey(m_strRealFileName, key);
            }
            else
            {
                // Other modes load the whole table once; a key still missing after that returns
                // null.
                if (!m_bRealLoad && !RealLoad())
                {
                    return null;
                }
            }
        }
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }
    private GodcastLevelCfg _GetGodcastLevelCfg(uint key)
    {
        GodcastLevelCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Returns the live internal map, not a copy; it is null if loading fails.
    /// </summary>
    public SortedDictionary< uint, GodcastLevelCfg > GetAllGodcastLevelCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        else
        {
            return m_oMapCfg;
        }
    }

    /// <summary>
    /// In indexed binary mode it counts index entries without loading any record.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            else
            {
                return (uint)m_oMapCfg.Count;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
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
    /// Reads one record by seeking to the data start offset plus the record offset. It needs the
    /// index and the stream opened by _RealLoadTableAbstract.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            // A short read is treated as failure and nothing is added.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            GodcastLevelCfg oGodcastLevelCfg = new GodcastLevelCfg();
            // The key is read from the record itself and overwrites oKey before the Add.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oGodcastLevelCfg);
            m_oMapCfg.Add(oKey, oGodcastLevelCfg);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens the file, keeps the stream for later per-key reads, and parses the header written by
    /// CreateOctetsFile.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is loaded once; later calls return true whatever path they pass.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (!HasTableAbstract)
        {
            return false;
        }
        if (m_bIsTabFile)
        {
            return false;
        }
        if(strFilePath == "")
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
            GodcastLevelTableAbstract oMapTableAbstract = new GodcastLevelTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give LenData, the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint LenData = 0;
            os.UnMarshal(ref LenData);
            os.Clear();
            os.Resize(LenData);
            // The header body starts right after the length field at offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset+4, os.Data(), 0, (int)LenData) != LenData)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header body holds the data start offset followed by (key, offset, size) triples
            // until the buffer is used up.
            os.UnMarshal(ref oMapTableAbstract.m_dwBeginDataOffset);
            while (!os.eos()) {
                uint oKey = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                oMapTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oTableAbstractOffsetInfo);
            }
            // Assigned only after the whole header parses, so a failed parse leaves the index null
            // and allows a retry.
            m_oTableAbstract = oMapTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GodcastLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; call it when the table is no longer used.
    /// </summary>
    public void UnInit()
    {
        if (null != m_oFileStream)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public GodcastLevelTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// Parsed header of an indexed binary file. Each key maps to a record's offset and size, both
    /// relative to m_dwBeginDataOffset.
    /// </summary>
    public class GodcastLevelTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
};
