/*
 * Loads a daily-pay reward table from a tab-separated text file or from a binary octets file into
 * a key-sorted map of DailyPayRewardCfg records, and can write the loaded map back out as a binary
 * ".bytes" file. Load records the settings and may load at once; otherwise the getters load lazily
 * through RealLoad. When the static HasTableAbstract flag is set and the source is binary, a
 * header of key-to-offset entries is read first, the file stays open, and single records are read
 * on demand by key until UnInit closes the stream. Every read and write stages its bytes in the
 * manager's shared stream m_oTableMgr.os, clearing it before each use.
 */
using System.Collections.Generic;

public class DailyPayRewardTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded: either m_strFileName or the suffixed fallback name built in
    /// RealLoad and _LoadTableAbstract. CreateOctetsFile writes next to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns true at once, so the table is loaded
    /// at most one time.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader = null;
    private SortedDictionary<uint, DailyPayRewardCfg> m_oMapCfg = new SortedDictionary<uint, DailyPayRewardCfg>();
    /// <summary>
    /// Kept open by _RealLoadTableAbstract for later per-key reads in _ReadLoadByKey; closed by
    /// _RealLoad after a full binary load, or released by UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    private DailyPayRewardTable.DailyPayRewardTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it switches every instance between whole-file loading and header-plus-offset
    /// loading.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the header of key-to-offset entries, trying the plain file name first and then
    /// the same suffixed fallback name that RealLoad uses.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strAbstractFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                // For a doubled extension such as "a.txt.bytes", the suffix is inserted before
                // ".txt", giving "a_S.txt.bytes" where S is the manager's suffix; "a.txt" gives
                // "a_S.txt" and a name with no dot gives "a_S".
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nFindSeparatorPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nFindSeparatorPos >= 0)
                    {
                        nPos = nFindSeparatorPos;
                    }
                }
                strAbstractFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(strAbstractFileName))
            {
                m_strRealFileName = strAbstractFileName;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Full load with a fallback file name. On success m_strRealFileName records which name worked.
    /// Once loaded, later calls succeed at once because _RealLoad checks m_bRealLoad.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strAbstractFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nFindSeparatorPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nFindSeparatorPos >= 0)
                    {
                        nPos = nFindSeparatorPos;
                    }
                }
                strAbstractFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(strAbstractFileName))
            {
                m_strRealFileName = strAbstractFileName;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Appends one line of load statistics. It writes nothing unless a header has been loaded;
    /// "Total" is the number of keys in the header and "Loaded" is the number of records read so
    /// far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString()+ "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Loads every record. Binary files are either unmarshalled as one whole map or read as a run
    /// of key/record pairs after the header; tab files are parsed row by row into records with
    /// child reward items.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The manager's stream is shared, so it is cleared before the file is read into
                // it.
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
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Data runs from the header's begin offset to the end of the file; all of it
                    // is read into one buffer and then decoded as consecutive key/record pairs.
                    uint dwTableContentSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwTableContentSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwTableContentSize) != dwTableContentSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    uint Key = 0;
                    DailyPayRewardCfg rInfo;
                    while (!os.eos())
                    {
                        Key = 0;
                        rInfo = new DailyPayRewardCfg();
                        os.UnMarshal(ref Key);
                        os.UnMarshal(rInfo);

                        // If a key appears twice, the first record is kept and later ones are
                        // dropped.
                        if (!m_oMapCfg.ContainsKey(Key))
                        {
                            m_oMapCfg.Add(Key, rInfo);
                        }
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream opened for the header is closed after a full binary load, because every
            // record is now in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }
        // Tab-file path: a null or empty file gives failure, not an empty table.
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            return false;
        }

        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(content))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        uint dwLastID = 0;
        for (int row = 0; row < oTabFile.GetRowCount(); row++)
        {
            string sID;
            oTabFile.GetUtf16StringWithoutEmpty(row, "ID", "", out sID);
            uint dwID = 0;
            oTabFile.GetUInt32(row, "ID", (uint) 0, out dwID);
            // An empty ID in the first row means the table has no data; it counts as loaded with
            // no records.
            if (sID == "" && row == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            DailyPayRewardCfg stRecord = null;
            // A row starts a new record when its ID is non-empty and differs from the previous
            // row's ID, and row 0 always starts one. Other rows continue the last record. Example
            // IDs 5, empty, 5, 7: rows 1 and 2 add items to record 5, and row 3 starts record 7.
            if ((sID != "" && dwLastID != dwID) || row == 0)
            {
                if(_GetDailyPayRewardCfg(dwID) != null)
                {
                    // An ID that was already used earlier, with other IDs in between, fails the
                    // whole load. The logged line is row + 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, dwID);
                    return false;
                }

                stRecord = new DailyPayRewardCfg();
                stRecord.m_dwID = dwID;
                oTabFile.GetUtf16String(row, "BeginTime", "", out stRecord.m_strBeginTime);
                oTabFile.GetUtf16String(row, "EndTime", "", out stRecord.m_strEndTime);
                oTabFile.GetUInt32(row, "DurationTime", 0, out stRecord.m_dwDurationTime);
                oTabFile.GetUInt32(row, "OnlineTime", 0, out stRecord.m_dwOnlineTime);
                m_oMapCfg[stRecord.m_dwID] = stRecord;
            }
            else
            {
                // A continuation row takes the previous record's ID, so its item is attached to
                // that record.
                dwID = dwLastID;
            }

            stRecord = _GetDailyPayRewardCfg(dwID);
            bool bIsEmpty = false;
            DailyPayRewardItemCfg stChildRecord = new DailyPayRewardItemCfg();
            string sTempValue;
            oTabFile.GetUtf16StringWithoutEmpty(row, "MinLevel", "", out sTempValue);
            bIsEmpty = sTempValue == "";
            // A row with an empty MinLevel adds no reward item, so a record row can have no items
            // of its own.
            if (!bIsEmpty)
            {
                oTabFile.GetUInt16(row, "MinLevel", (ushort)0, out stChildRecord.m_wMinLevel);
                oTabFile.GetUInt16(row, "MaxLevel", (ushort)0, out stChildRecord.m_wMaxLevel);
                oTabFile.GetUInt32(row, "MinPastTotalPay", 0, out stChildRecord.m_dwMinPastTotalPay);
                oTabFile.GetUInt32(row, "MaxPastTotalPay", 0, out stChildRecord.m_dwMaxPastTotalPay);
                oTabFile.GetUInt32(row, "NeedPay", 0, out stChildRecord.m_dwNeedPay);
                oTabFile.GetUInt32(row, "DropID", 0, out stChildRecord.m_dwDropID);
                stRecord.m_oRewardItems.Add(stChildRecord);
            }
            dwLastID = stRecord.m_dwID;
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the manager, reader, file name and format. With bRealLoad false nothing is read yet
    /// and the call returns true; the getters load on first use.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return (!bRealLoad) || RealLoad();
    }

    /// <summary>
    /// Writes the loaded records to m_strRealFileName + ".bytes". This works only when the source
    /// is a tab file, and the table is loaded first if needed.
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
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Layout written: a uint giving the header length after its first 4 bytes, a uint
            // giving the absolute offset where record data begins, one key/offset/size entry per
            // record, and then the records. This is the layout _RealLoadTableAbstract reads.
            DailyPayRewardTable.DailyPayRewardTableAbstract rTableAbstract = new DailyPayRewardTable.DailyPayRewardTableAbstract();
            COctetsStream oContent = m_oTableMgr.os;
            oContent.Clear();
            System.IO.FileStream fs = null;

            TableAbstractOffsetInfo rInfo;
            foreach (var pair in m_oMapCfg)
            {
                rInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the record data; readers add
                // m_dwBeginDataOffset to get the file position.
                rInfo.m_dwOffset = oContent.Size();
                oContent.Marshal(pair.Key);
                oContent.Marshal(pair.Value);
                rInfo.m_dwSize = oContent.Size() - rInfo.m_dwOffset;
                rTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = rInfo;
            }

            COctetsStream oTableHeader = new COctetsStream();
            {
                uint dwZero = 0;
                oTableHeader.Marshal(dwZero);
                {
                    // Here the size is 4, so the placeholder for the data offset sits at byte 4.
                    uint dwTableHeaderCopyOrgSize = oTableHeader.Size();
                    // 写入占位
                    oTableHeader.Marshal(dwZero);

                    foreach (var pair in rTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTableHeader.Marshal(pair.Key);
                        oTableHeader.Marshal(pair.Value.m_dwOffset);
                        oTableHeader.Marshal(pair.Value.m_dwSize);
                    }

                    // 填充tableAbstract大小
                    oTableHeader.Set(dwTableHeaderCopyOrgSize - 4, oTableHeader.Size() - dwTableHeaderCopyOrgSize);

                    // 回写数据长度
                    oTableHeader.Set(dwTableHeaderCopyOrgSize, oTableHeader.Size());

                    oTableHeader.PushBack(oContent.Data(), oContent.Size());

                    // 写文件
                    fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oTableHeader.Data(), 0, (int)oTableHeader.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns a cached record if there is one. Otherwise it loads the whole table, or, in header
    /// mode for binary files, loads the header and reads just this key from the open file. Returns
    /// null for a key that is unknown or cannot be loaded.
    /// </summary>
    public DailyPayRewardCfg GetDailyPayRewardCfg(uint key)
    {
        DailyPayRewardCfg result = null;
        if (m_oMapCfg.TryGetValue(key, out result))
        {
            if (result != null)
            {
                return result;
            }
        }

        if (!HasTableAbstract || m_bIsTabFile)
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

            TableAbstractOffsetInfo rInfo = null;
            // A key missing from the header is rejected before any record bytes are read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out rInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        result = null;
        m_oMapCfg.TryGetValue(key, out result);
        return result;
    }
    /// <summary>
    /// Plain map lookup with no loading; _RealLoad uses it while parsing to detect duplicates and
    /// to find the record a continuation row belongs to.
    /// </summary>
    private DailyPayRewardCfg _GetDailyPayRewardCfg(uint key)
    {
        DailyPayRewardCfg result = null;
        if (!m_oMapCfg.TryGetValue(key, out result))
        {
            return null;
        }
        return result;
    }
    /// <summary>
    /// Forces a full load and returns the live internal map, not a copy; returns null if loading
    /// fails.
    /// </summary>
    public SortedDictionary<uint, DailyPayRewardCfg> GetAllDailyPayRewardCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In header mode the count comes from the header entries, so it can exceed the number of
    /// records read so far. Otherwise it forces a full load and counts the map.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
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
    /// Reads one record's bytes at m_dwBeginDataOffset plus the entry offset, using the stream kept
    /// open by _RealLoadTableAbstract. Returns true without reading if the key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo rInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out rInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(rInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + rInfo.m_dwOffset), os.Data(), 0, (int)rInfo.m_dwSize) != rInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            DailyPayRewardCfg oValue = new DailyPayRewardCfg();
            // The key stored in the file is decoded into oKey, and the record is cached under that
            // decoded key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);

            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads and caches the header once. It requires HasTableAbstract, a binary source and a
    /// non-empty path, and leaves the file stream open in m_oFileStream for per-key reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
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

        if (strFilePath == "")
        {
            return false;
        }

        try
        {
            COctetsStream oTmp = m_oTableMgr.os;
            oTmp.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwBegin = 0;
            DailyPayRewardTable.DailyPayRewardTableAbstract rTableAbstract = new DailyPayRewardTable.DailyPayRewardTableAbstract();
            oTmp.Clear();
            oTmp.Resize(4);
            // The first 4 bytes give the length of the rest of the header; that many bytes are
            // then read starting at offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, oTmp.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwVersion = 0;
            oTmp.UnMarshal(ref dwVersion);

            uint dwTableHeaderSizeExceptHeaderSize = dwVersion;
            uint dwTableHeaderSize = dwTableHeaderSizeExceptHeaderSize;
            oTmp.Clear();
            oTmp.Resize(dwTableHeaderSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin + 4, oTmp.Data(), 0, (int)dwTableHeaderSize) != dwTableHeaderSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first header field is the absolute file offset where record data begins.
            // Key/offset/size entries follow until the buffer ends.
            oTmp.UnMarshal(ref rTableAbstract.m_dwBeginDataOffset);

            uint nRecordKey;
            TableAbstractOffsetInfo rRecordInfo;
            while (!oTmp.eos())
            {
                nRecordKey = 0;
                rRecordInfo = new TableAbstractOffsetInfo();
                oTmp.UnMarshal(ref nRecordKey);
                oTmp.UnMarshal(ref rRecordInfo.m_dwOffset);
                oTmp.UnMarshal(ref rRecordInfo.m_dwSize);

                // Add throws on a duplicate key; the catch below turns that into a logged failure.
                rTableAbstract.m_oMapKey2OffsetInfo.Add(nRecordKey, rRecordInfo);
            }

            m_oTableAbstract = rTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Releases the file stream held for per-key reads. Call it when the table is no longer used,
    /// because header mode keeps the file open.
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
    /// Null until a header has been loaded by _RealLoadTableAbstract.
    /// </summary>
    public DailyPayRewardTable.DailyPayRewardTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// In-memory form of the binary header: where record data starts in the file, and for each key
    /// the record's offset from that start and its byte length.
    /// </summary>
    public class DailyPayRewardTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
