/*
 * Loads a table of FestivalPackageCfg records, keyed by ushort, from a tab-separated text file or
 * from a binary octets file, and can write a loaded text table back out as binary. Load records
 * the file name, reader and format, and either loads at once or leaves loading to the first
 * GetCount, GetFestivalPackageCfg or GetAllFestivalPackageCfg call. When the static
 * HasTableAbstract flag is on and the file is binary, a header index of key offsets is read first
 * and kept with an open file stream, so single records can be read on demand. Every read and write
 * borrows the table manager's shared COctetsStream, so each use clears it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// Each instance owns one dictionary of records; the HasTableAbstract switch below is static and so
/// applies to every instance at once.
/// </summary>
public class FestivalPackageTable
{
    public bool HasRealLoad
    { //是否表数据已经加载过
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Holds the name that actually loaded, which may be the suffixed variant built by RealLoad or
    /// _LoadTableAbstract; CreateOctetsFile writes next to this name.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Fills m_oMapCfg from one candidate file name and returns false on any read or parse failure,
    /// leaving m_bRealLoad unset so a later call can try again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) // 已经加载
            return true;
        if (strFileName == "")
            return false;
        // 如果是二进制格式的table文件
        if (!m_bIsTabFile)
        {
            // Without the index, the whole binary file is one marshalled dictionary that is
            // unmarshalled straight into m_oMapCfg.
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else // 带摘要的加载方式
            {
                try
                {
                    // This opens m_oFileStream and reads the index, or reuses the index if it is
                    // already cached.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data offset to the end of the file is the run of key and
                    // record pairs written by CreateOctetsFile.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("FestivalPackageTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        ushort key = 0;
                        FestivalPackageCfg pCfg = new FestivalPackageCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(pCfg);
                        // Keys already fetched one at a time by _ReadLoadByKey are kept, and the
                        // copies read here are dropped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, pCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        //加载txt格式的table文件
        String content = m_pFileReader.ReadFile(strFileName);
        // An unreadable or empty text file counts as a failed load, so RealLoad goes on to try the
        // suffixed name.
        if (content == null || content.Equals(string.Empty))
            return false;
        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Rows with an empty ID, or the same ID as the row above, are continuation rows: they
        // create no entry and only carry lastKey forward.
        ushort lastKey = 0;
        for (int i = 0; i < file.GetRowCount(); ++i)
        {
            string line;
            // The ID is read twice, as a string to tell an empty cell apart and as a number for
            // the key, which falls back to 0.
            file.GetUtf16StringWithoutEmpty(i, "ID", "", out line);
            ushort strKey;
            strKey = 0;
            file.GetUInt16(i, "ID", 0, out strKey);
            // An empty ID in the first row means an empty table, which still counts as a
            // successful load.
            if (line == "" && i == 0) // 首行为空
            {
                m_bRealLoad = true;
                return true;
            }
            FestivalPackageCfg pCfg = null;
            // Row 0 always starts an entry, so a first row reaches the duplicate check even if its
            // ID matches the initial lastKey of 0.
            if ((line != "" && lastKey != strKey) || i == 0) // 新的表格编号
            {
                if (_GetFestivalPackageCfg(strKey) != null)
                {
                    // Only a repeated ID that is not adjacent is an error: IDs 5,5 give one entry
                    // and the second row is skipped, while IDs 5,6,5 fail the whole load here.
                    CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, strKey);
                    return false;
                }
                pCfg = new FestivalPackageCfg();
                pCfg.m_wID = strKey; //读配置文件，填出表数据相应的表项
                file.GetUInt16(i, "DropID", 0, out pCfg.m_wDropID);
                file.GetUInt32(i, "CurPrice", 0, out pCfg.m_dwCurPrice);
                file.GetUInt32(i, "OriginalPrice", 0, out pCfg.m_dwOriginalPrice);
                file.GetUInt16(i, "DayBuyCount", 0, out pCfg.m_wDayBuyCount);
                file.GetBoolean(i, "Show", false, out pCfg.m_bShow);
                file.GetUInt16(i, "LimitLevel", 0, out pCfg.m_wLimitLevel);

                m_oMapCfg[pCfg.m_wID] = pCfg;
            }
            else
                strKey = lastKey;
            // On a continuation row strKey was set to lastKey, so this finds the entry the row
            // belongs to.
            pCfg = _GetFestivalPackageCfg(strKey);
            lastKey = pCfg.m_wID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; the first accessor that needs data calls
    /// RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (!bRealLoad)
            return true;
        if (!RealLoad())
            return false;
        return true;
    }

    /// <summary>
    /// Tries the given name first, then a variant with "_" and the manager's table suffix inserted
    /// before the extension.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // The variant is built from the last dot, or from the dot before a trailing ".bytes":
        // "a.txt" gives "a_S.txt", "a.txt.bytes" gives "a_S.txt.bytes", and "a" gives "a_S", where
        // S is m_strTableFileNameSuffix.
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                // 说明是bytes文件，需要再向前寻找下一个.
                int nNewIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nNewIndex >= 0)
                    nIndex = nNewIndex;
            }

            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one line about the load state to sb, and writes nothing until an index has been
    /// read.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }

    /// <summary>
    /// In indexed binary mode the count is the number of index entries, so no records are loaded;
    /// otherwise a full load is forced first and 0 is returned if it fails.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile) // 不带摘要的加载方式
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    /// <summary>
    /// Returns a cached record at once; otherwise it either forces a full load or, in indexed
    /// binary mode, reads just this key from the open file, and it returns null when the key is
    /// absent or loading fails.
    /// </summary>
    public FestivalPackageCfg GetFestivalPackageCfg(ushort key)
    {
        FestivalPackageCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
                return pCfg;
        }

        if (!HasTableAbstract || m_bIsTabFile) // 不带摘要的加载方式
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo pOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
                return null;
            // Its result is not checked; the final lookup returns null if this read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Looks only in the dictionary and never triggers loading, so _RealLoad can use it while it is
    /// still filling the map.
    /// </summary>
    private FestivalPackageCfg _GetFestivalPackageCfg(ushort key)
    {
        FestivalPackageCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
            return null;
        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the internal dictionary itself, so changes made by callers
    /// change this table.
    /// </summary>
    public SortedDictionary<ushort, FestivalPackageCfg> GetAllFestivalPackageCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Reads one record using the index offset and size and the stream left open by
    /// _RealLoadTableAbstract, and returns true at once if the key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo pOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pOffsetInfo.m_dwSize);
            // Index offsets count from the start of the data section, so the file position is
            // m_dwBeginDataOffset plus the entry's offset.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            FestivalPackageCfg pCfg = new FestivalPackageCfg();
            // The key stored in the record overwrites oKey, and that stored key is the one added
            // to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the header index once and caches it, and leaves m_oFileStream open for later per-key
    /// reads until UnInit.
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
            // A null stream means the file is missing, so _LoadTableAbstract moves on to the
            // suffixed name.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;//文件不存在
            uint dwReadOffset = 0;
            FestivalPackageTableAbstract pTableAbstractInfo = new FestivalPackageTableAbstract();
            os.Clear();
            // The first 4 bytes of the file give the length of the rest of the header that follows
            // them.
            os.Resize(4); // 全部大小
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwAbstractTotalSize = 0;
            os.UnMarshal(ref dwAbstractTotalSize);
            os.Clear();
            os.Resize(dwAbstractTotalSize); // 摘要大小
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadOffset + 4, os.Data(), 0, (int)dwAbstractTotalSize) != dwAbstractTotalSize)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The header begins with the absolute offset of the data section, followed by key,
            // offset and size entries until the header runs out.
            os.UnMarshal(ref pTableAbstractInfo.m_dwBeginDataOffset);
            while (!os.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);
                pTableAbstractInfo.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
            }
            m_oTableAbstract = pTableAbstractInfo;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the same two-name fallback as RealLoad, but for the index alone, and records which name
    /// worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                // 说明是bytes文件，需要再向前寻找下一个.
                int nNewIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nNewIndex >= 0)
                    nIndex = nNewIndex;
            }
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only a loaded text table can be converted; it is written to m_strRealFileName plus ".bytes"
    /// in the layout the binary load paths read.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad) // 没有加载
        {
            if (!RealLoad()) // 自动加载
                return false;
        }
        // With the index switched off, the file is just the whole dictionary marshalled in one
        // piece.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
            return true;
        }
        FestivalPackageTable.FestivalPackageTableAbstract pTableAbstractInfo = new FestivalPackageTableAbstract();
        COctetsStream os2 = m_oTableMgr.os;
        os2.Clear();
        FileStream oFileStream2 = null;

        foreach (KeyValuePair<ushort, FestivalPackageCfg> pair in m_oMapCfg)
        {
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
            // Each record's offset is its position within the data block alone, before any header
            // is put in front of it.
            oTableAbstractOffsetInfo.m_dwOffset = os2.Size();
            os2.Marshal(pair.Key);
            os2.Marshal(pair.Value);
            oTableAbstractOffsetInfo.m_dwSize = os2.Size() - oTableAbstractOffsetInfo.m_dwOffset;
            pTableAbstractInfo.m_oMapKey2OffsetInfo[pair.Key] = oTableAbstractOffsetInfo;
        }

        {
            COctetsStream osAbstract = new COctetsStream();
            uint dwLengthInfo = 0;
            // Two uint placeholders are reserved and filled once the header length is known.
            osAbstract.Marshal(dwLengthInfo);
            {
                uint dwStartBeginDataOffset = osAbstract.Size();
                osAbstract.Marshal(dwLengthInfo);
                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> pair in pTableAbstractInfo.m_oMapKey2OffsetInfo)
                {
                    osAbstract.Marshal(pair.Key);
                    osAbstract.Marshal(pair.Value.m_dwOffset);
                    osAbstract.Marshal(pair.Value.m_dwSize);
                }
                // With 4-byte length fields, as the loader reads, entries taking E bytes give a
                // first field of 4+E, the header length after that field, and a second field of
                // 8+E, which is where the record data begins.
                osAbstract.Set(dwStartBeginDataOffset - 4, osAbstract.Size() - dwStartBeginDataOffset);
                osAbstract.Set(dwStartBeginDataOffset, osAbstract.Size());
                osAbstract.PushBack(os2.Data(), os2.Size());
                oFileStream2 = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                oFileStream2.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                oFileStream2.Flush();
                oFileStream2.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Closes the stream kept open for per-key reads; call it when the table is no longer used.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public FestivalPackageTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Supplies the shared octets stream; it must be set by Load before any loading or
    /// CreateOctetsFile.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private SortedDictionary<ushort, FestivalPackageCfg> m_oMapCfg = new SortedDictionary<ushort, FestivalPackageCfg>();// 表数据结构
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;//文件读取操作接口
    /// <summary>
    /// Opened by _RealLoadTableAbstract and closed by UnInit or at the end of a full indexed load.
    /// </summary>
    private FileStream m_oFileStream;
    private FestivalPackageTableAbstract m_oTableAbstract; // 摘要信息
    //是否启用带摘要表格加载机制
    public static bool HasTableAbstract = false;
    
    /// <summary>
    /// The in-memory form of the binary header, built by _RealLoadTableAbstract when loading and by
    /// CreateOctetsFile when writing.
    /// </summary>
    public class FestivalPackageTableAbstract
    {
        /// <summary>
        /// The absolute file position where the records start, which is also the total length of
        /// the header.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>(); // 表项偏移信息
    }
}
