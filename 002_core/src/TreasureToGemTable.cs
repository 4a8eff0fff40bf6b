/*
 * Loads a table of GemstoneCfg records keyed by int, either by parsing a tab-separated text file
 * or by unmarshalling a binary .bytes file, and can write the binary form back out. When the
 * static HasTableAbstract flag is set and the table is not a tab file, the binary file starts with
 * an index mapping each key to the offset and size of its record, so single records can be read on
 * demand from a file stream that stays open until UnInit. Load only stores the reader, manager and
 * file name; RealLoad or the getters do the actual reading, trying the given name first and then a
 * name with the manager's suffix inserted. Every read and write goes through the manager's shared
 * COctetsStream buffer, which each step clears before use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

using System.Runtime.InteropServices;

public class TreasureToGemTable
{
    public class TreasureToGemTableAbstract
    {
        /// <summary>
        /// Absolute file position where record data begins; record offsets in the index are
        /// relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Index of key to record offset and size within the data block, in key order.
        /// </summary>
        public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loaded records; in index mode this fills lazily, one key at a time.
    /// </summary>
    SortedDictionary<int, GemstoneCfg> m_oMapCfg = new SortedDictionary<int, GemstoneCfg>();

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load succeeds, which makes later _RealLoad calls return true at once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened when the index is read and kept open so per-key reads can seek into it.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Null until the index is read; once set, _RealLoadTableAbstract returns true without
    /// rereading.
    /// </summary>
    private TreasureToGemTableAbstract m_oTableAbstract;

    // 用于聚合表相关功能
    public static bool HasTableAbstract = false;
    // 加载表聚合信息
    private bool _LoadTableAbstract()
    {
        // The name that succeeds becomes m_strRealFileName, which later per-key reads and
        // CreateOctetsFile use.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        // Inserts "_" plus the manager suffix before the extension, skipping one extra dot for
        // ".bytes". With suffix "tw": "gem.txt.bytes" becomes "gem_tw.txt.bytes", "gem.txt"
        // becomes "gem_tw.txt", and "gem" becomes "gem_tw".
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int newIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (newIndex >= 0)
                {
                    index = newIndex;
                }
            }

            strRealFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    // 外部可调用的 强制加载函数
    public bool RealLoad()
    {
        // Same fallback naming as _LoadTableAbstract, but loads every record.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int newIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (newIndex >= 0)
                {
                    index = newIndex;
                }
            }

            strRealFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    // 输出性能信息
    public void ProfileLoaded(StringBuilder sb)
    {
        // Prints nothing until the index is loaded, so tab files and non-index binary tables never
        // report here.
        if (null == m_oTableAbstract)
        {
            return;
        }

        if (TreasureToGemTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName
                + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count
                + " Loaded=" + m_oMapCfg.Count
                + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName
                + " Loaded=" + m_oMapCfg.Count
                + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        // After a successful load any file name returns true, so records are never read twice.
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {
            if (!TreasureToGemTable.HasTableAbstract)
            {
                // Without the index the whole file is one marshalled dictionary, as written by the
                // first branch of CreateOctetsFile.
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
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }
            else
            {
                // load from .bytes with abstract
                try
                {
                    // Reads the index, which also opens m_oFileStream, then reads every byte from
                    // the data offset to the end of the file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream osTmp = m_oTableMgr.os;
                    osTmp.Clear();
                    // Example: a 1000-byte file whose data begins at 120 gives 880 bytes to read.
                    uint tableSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    osTmp.Clear();
                    osTmp.Resize(tableSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, osTmp.Data(), 0, (int)tableSize) != tableSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TreasureToGemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is a key followed by its cfg. On a duplicate key the first copy
                    // wins, and records already fetched by per-key reads are kept.
                    while (!osTmp.eos())
                    {
                        int oKey = 0;
                        GemstoneCfg cfg = new GemstoneCfg();
                        osTmp.UnMarshal(ref oKey);
                        osTmp.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, cfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // All records are now in memory, so the stream opened for the index is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Tab path: null or empty content counts as failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null
            || strContent.Equals(String.Empty))
        {
            return false;
        }
        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        //遍历表，读入数据
        int newkey = 0;
        // A row with an ID starts a new record; a row with an empty ID adds another attribute
        // bound to the record above it.
        for (int i = 0; i < file.GetRowCount(); ++i)
        {
            string strOldKey;
            file.GetUtf16StringWithoutEmpty(i, "ID", "", out strOldKey);
            int key = 0;
            file.GetInt32(i, "ID", 0, out key);
            // empty row
            if (strOldKey == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            GemstoneCfg cfg = null;
            // This reads as (ID non-empty and differs from the previous record) or first row.
            // Example: IDs 5, "", "", 7 give record 5 with three rows and then record 7. A
            // repeated ID on the next row is read as a continuation, not a duplicate.
            if (strOldKey != "" && newkey != key || i == 0)
            {
                // Only a non-adjacent repeat of an ID reaches this check and fails the whole load.
                if (_GetGemstoneCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }
                cfg = new GemstoneCfg();
                // 基本数据
                cfg.m_nID = key;
                file.GetBoolean(i, "RealRandom", false, out cfg.m_bRealRandom);
                m_oMapCfg[cfg.m_nID] = cfg;
            }
            else
            {
                // On a continuation row the parsed key is ignored and the row joins the previous
                // record.
                key = newkey;
            }
            cfg = _GetGemstoneCfg(key);
            // 属性范围信息
            bool bHaveAttrBoundInfo = false;
            GemstoneAttrBoundCfg oGemstoneAttrBoundCfg = new GemstoneAttrBoundCfg();
            string strRealGemstoneAttrID = "";
            file.GetUtf16StringWithoutEmpty(i, "AttributeCount", "", out strRealGemstoneAttrID);
            // A bound is added only when AttributeCount is non-empty, so a record can end up with
            // no bounds.
            bHaveAttrBoundInfo = strRealGemstoneAttrID != "";
            if (bHaveAttrBoundInfo)
            {
                file.GetInt32(i, "AttributeCount", 0, out oGemstoneAttrBoundCfg.m_nAttributeCount);
                file.GetUInt32(i, "AttributeCountProb", (uint)0, out oGemstoneAttrBoundCfg.m_dwAttributeCountProb);
                file.GetUInt16(i, "TotalLevelLowerBound", (UInt16)0, out oGemstoneAttrBoundCfg.m_wTotalLevelLowerBound);
                file.GetUInt16(i, "TotalLevelUpperBound", (UInt16)0, out oGemstoneAttrBoundCfg.m_wTotalLevelUpperBound);
                file.GetUInt16(i, "AttributeLevelLowerBound", (UInt16)0, out oGemstoneAttrBoundCfg.m_wAttributeLevelLowerBound);
                file.GetUInt16(i, "AttributeLevelUpperBound", (UInt16)0, out oGemstoneAttrBoundCfg.m_wAttributeLevelUpperBound);
                cfg.m_oAttributeCfg.Add(oGemstoneAttrBoundCfg);
            }
            // Remembers the current record so the next row can tell a continuation from a new ID.
            newkey = cfg.m_nID;
        }

        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // With bRealLoad false this returns true without touching the file, and loading is
        // deferred to the getters.
        return !bRealLoad || RealLoad();
    }

    // 生成二进制文件
    public bool CreateOctetsFile()
    {
        // Only tables loaded from tab files can be converted.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // 是否开启了聚合功能
        if (!TreasureToGemTable.HasTableAbstract)
        {
            // Without the index the output is one marshalled dictionary written to
            // m_strRealFileName + ".bytes".
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
            return true;
        }

        TreasureToGemTableAbstract oTempTableAbstract = new TreasureToGemTableAbstract();
        COctetsStream osTmp = m_oTableMgr.os;
        osTmp.Clear();
        FileStream fsTmp = null;
        // Records are marshalled one after another in key order, each as a key and then its cfg.
        // Offsets are relative to the start of this data block.
        foreach (KeyValuePair<int, GemstoneCfg> it in m_oMapCfg)
        {
            TableAbstractOffsetInfo oTableOffsetInfo = new TableAbstractOffsetInfo();
            oTableOffsetInfo.m_dwOffset = osTmp.Size();

            osTmp.Marshal(it.Key);
            osTmp.Marshal(it.Value);

            oTableOffsetInfo.m_dwSize = osTmp.Size() - oTableOffsetInfo.m_dwOffset;

            oTempTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oTableOffsetInfo;
        }

        // 生成聚合表
        COctetsStream os1 = new COctetsStream();
        {
            // Header layout is: a uint giving the number of bytes after itself, a uint giving the
            // absolute data offset, then key, offset and size triples. Both uints start as
            // placeholders and are filled in below.
            uint offsetBegin = 0;
            os1.Marshal(offsetBegin);
            uint offsetHead = os1.Size();
            os1.Marshal(offsetBegin);
            // marshal table info
            foreach (KeyValuePair<int, TableAbstractOffsetInfo> it in oTempTableAbstract.m_oMapKey2OffsetInfo)
            {
                os1.Marshal(it.Key);
                os1.Marshal(it.Value.m_dwOffset);
                os1.Marshal(it.Value.m_dwSize);
            }

            // Example: for a 40-byte header, offsetHead is 4, so the first uint becomes 36 (the
            // length that _RealLoadTableAbstract reads) and the second becomes 40 (where data
            // starts).
            os1.Set(offsetHead - 4, os1.Size() - offsetHead);
            os1.Set(offsetHead, os1.Size());
            os1.PushBack(osTmp.Data(), osTmp.Size());
        }

        fsTmp = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        fsTmp.Write(os1.Data(), 0, (int)os1.Size());
        fsTmp.Flush();
        fsTmp.Close();
        return true;
    }

    public GemstoneCfg GetGemstoneCfg(int key)
    {
        GemstoneCfg cfg = null;

        // Cache hit first; a stored null is treated as a miss.
        if (m_oMapCfg.TryGetValue(key, out cfg)
           && null != cfg)
        {
            return cfg;
        }

        // 非聚合表
        if (!TreasureToGemTable.HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oStartOffsetInfo = null;
            // A key absent from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oStartOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        cfg = null;
        // Looks up again because the key may still be missing after a full load.
        m_oMapCfg.TryGetValue(key, out cfg);

        return cfg;
    }

    // 查询表格接口---单条记录
    GemstoneCfg _GetGemstoneCfg(int key)
    {
        GemstoneCfg cfg = null;

        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }

        return cfg;
    }

    // 查询表格接口---所有记录
    public SortedDictionary<int, GemstoneCfg> GetAllGemstoneCfg()
    {
        // In index mode this calls RealLoad, which reads every record.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    // 查询表格接口---记录条数
    public uint GetCount()
    {
        // In index mode the count comes from the index, without loading any records.
        if (!TreasureToGemTable.HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    
    // 从聚合表格中载入单元数据
    private bool _ReadLoadByKey(string strFilePath, int oKey)
    {
        // Needs the index loaded and m_oFileStream open, both of which _RealLoadTableAbstract
        // provides.
        if (null == m_oTableAbstract)
            return false;

        // 此记录已载入
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oStartOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oStartOffsetInfo))
            return false;

        try
        {
            COctetsStream osTmp = m_oTableMgr.os;
            osTmp.Clear();

            osTmp.Resize(oStartOffsetInfo.m_dwSize);
            // The absolute position is data start plus record offset. Example: data at 40 and a
            // record at offset 100 of size 30 reads bytes 140 to 169.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oStartOffsetInfo.m_dwOffset), osTmp.Data(), 0, (int)oStartOffsetInfo.m_dwSize) != oStartOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            int mkey = 0;
            GemstoneCfg cfg = new GemstoneCfg();
            // The key stored in the record is read and discarded; the cfg is stored under the
            // requested key.
            osTmp.UnMarshal(ref mkey);
            osTmp.UnMarshal(cfg);

            m_oMapCfg.Add(oKey, cfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    // 载入聚合数据
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is read only once; later calls with any path return true without reopening.
        if (null != m_oTableAbstract)
            return true;

        if (!TreasureToGemTable.HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
        {
            return false;
        }

        try
        {
            COctetsStream osTmp = m_oTableMgr.os;
            osTmp.Clear();

            // On success the stream stays open for later per-key reads until UnInit.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
                return false;

            uint dwBeginDataOffset = 0; // 数据开始位置

            TreasureToGemTableAbstract ta = new TreasureToGemTableAbstract();

            // 首部建立表
            osTmp.Clear();
            osTmp.Resize(4);

            // Reads the 4-byte length prefix at the start of the file.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginDataOffset, osTmp.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwNeedReadDataSize = 0;
            osTmp.UnMarshal(ref dwNeedReadDataSize);
            osTmp.Clear();
            osTmp.Resize(dwNeedReadDataSize);

            // Reads that many bytes from offset 4: the data offset, then triples until the buffer
            // ends.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeginDataOffset + 4), osTmp.Data(), 0, (int)dwNeedReadDataSize) != dwNeedReadDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            osTmp.UnMarshal(ref ta.m_dwBeginDataOffset);
            while (!osTmp.eos())
            {
                int iNewKey = 0;
                TableAbstractOffsetInfo tmpOffsetInfo = new TableAbstractOffsetInfo();
                osTmp.UnMarshal(ref iNewKey);
                osTmp.UnMarshal(ref tmpOffsetInfo.m_dwOffset);
                osTmp.UnMarshal(ref tmpOffsetInfo.m_dwSize);

                // Add throws on a duplicate key; the catch returns false and leaves
                // m_oTableAbstract null.
                ta.m_oMapKey2OffsetInfo.Add(iNewKey, tmpOffsetInfo);
            }

            m_oTableAbstract = ta;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TreasureToGemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream used for per-key reads; after this, index-mode lookups of unloaded keys
    /// cannot read the file.
    /// </summary>
    public void UnInit()
    {
        if (null != m_oFileStream)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    /// <summary>
    /// Null until the index has been loaded.
    /// </summary>
    public TreasureToGemTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
