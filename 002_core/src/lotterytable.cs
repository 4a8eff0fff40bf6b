/*
 * Holds lottery configuration rows keyed by a uint, loaded from a tab-separated text table or from
 * a binary ".bytes" file produced from that table. Load only records the source, and RealLoad or
 * the first lookup fills m_oMapCfg. Each loader tries the given name first, then a name with the
 * table manager's suffix inserted. When the static HasTableAbstract is set, the binary file starts
 * with an index of per-key offsets, so GetLotteryConf can decode one record at a time through the
 * open m_oFileStream instead of the whole file. CreateOctetsFile converts a loaded text table to
 * whichever binary layout HasTableAbstract selects, and all decoding goes through the table
 * manager's shared COctetsStream, which each method clears before use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class LotteryTable
{
	/// <summary>
	/// In-memory form of the binary index: for each key, where its record sits relative to
	/// m_dwBeginDataOffset, which is the absolute file position at which the record data starts.
	/// </summary>
	public class LotteryTableAbstract
	{
		/// <summary>
		/// Sorted, so the index is written and read back in ascending key order.
		/// </summary>
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
		public uint m_dwBeginDataOffset;
	}

    /// <summary>
    /// Decoded rows; filled all at once by a full load, or one key at a time by _ReadLoadByKey in
    /// indexed mode.
    /// </summary>
    private SortedDictionary<uint, LotteryConf> m_oMapCfg = new SortedDictionary<uint, LotteryConf>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; later full-load calls return immediately, so a table is not
    /// reloaded on the same instance.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// Selects the text parser in _RealLoad; when true, indexed reads are skipped even if
    /// HasTableAbstract is set.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and reused by _ReadLoadByKey for random reads, so it stays
    /// open between per-key lookups.
    /// </summary>
    private FileStream m_oFileStream;
    private LotteryTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it picks the binary layout for every table instance at once; it must match how
    /// the .bytes files were written or decoding fails.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Loads the index from the configured name, falling back to the suffixed name; on success
    /// m_strRealFileName records which one worked, so later per-key reads and CreateOctetsFile use
    /// it.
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
            string strFile = "";
            int iPos = m_strFileName.LastIndexOf('.');
            if (iPos >= 0)
            {
                // A trailing "bytes" extension is skipped so the suffix goes before the inner
                // extension: with suffix S, "lottery.txt.bytes" becomes "lottery_S.txt.bytes",
                // while "lottery.txt" becomes "lottery_S.txt".
                if (m_strFileName.Substring(iPos + 1) == "bytes")
                {
                    int iNewPos = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                    if (iNewPos >= 0)
                    {
                        iPos = iNewPos;
                    }
                }
                strFile = m_strFileName.Substring(0, iPos) + "_"+m_oTableMgr.m_strTableFileNameSuffix+ m_strFileName.Substring(iPos);
            }
            else
            {
                // With no dot at all, "lottery" becomes "lottery_S".
                strFile = m_strFileName+ "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strFile))
            {
                m_strRealFileName = strFile;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract, but for a full load of every row.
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
            string strFile = "";
            int iPos = m_strFileName.LastIndexOf('.');
            if (iPos >= 0)
            {
                if (m_strFileName.Substring(iPos + 1) == "bytes")
                {
                    int iNewPos = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                    if (iNewPos >= 0)
                    {
                        iPos = iNewPos;
                    }
                }
                strFile = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
            }
            else
            {
                strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strFile))
            {
                m_strRealFileName = strFile;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Appends one line of load statistics; in indexed mode Total is the number of keys in the
    /// index and Loaded the number decoded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        // Nothing is appended until the index has been read, whatever the mode.
        if(null == m_oTableAbstract)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName="+m_strFileName + " Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Decodes the whole table from one of three formats: a plain marshalled map, an indexed binary
    /// file, or a tab text table. Returns true without work after an earlier success.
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
                // Whole-map binary format: the file body is the marshalled SortedDictionary as
                // written by CreateOctetsFile.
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
                    CLogProcessor.Instance().LOG_CRI("LotteryTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens m_oFileStream and reads the index; the data section is everything from
                    // m_dwBeginDataOffset to the end of the file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("LotteryTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are stored back to back as key then LotteryConf, so decoding them in
                    // sequence until the stream is exhausted rebuilds the map; for a repeated key
                    // the first record is kept.
                    while (!os.eos())
                    {
                        uint id = 0;
                        LotteryConf conf = new LotteryConf();
                        os.UnMarshal(ref id);
                        os.UnMarshal(conf);
                        if (!m_oMapCfg.ContainsKey(id))
                        {
                            m_oMapCfg.Add(id, conf);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("LotteryTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load the stream is no longer needed, since every row is already in
            // m_oMapCfg.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Text table path: an unreadable or empty file counts as failure.
        string str = m_pFileReader.ReadFile(strFileName);
        if (null == str || str.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile _oTxtTabFile = new TxtTabFile(false);
        if (!_oTxtTabFile.LoadContent(str))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Key of the row group currently being read; rows whose LotteryKey is empty or equals this
        // value continue the previous entry, and no columns are read from them.
        uint nTempKey = 0;
        for (int i = 0; i < _oTxtTabFile.GetRowCount(); ++i)
        {
            string strKey = "";
            _oTxtTabFile.GetUtf16StringWithoutEmpty(i, 
                "LotteryKey", "", out strKey);

            uint key = 0;
            _oTxtTabFile.GetUInt32(i, 
                "LotteryKey", 0U, out key);

            // A first row without a key is treated as an empty table and counts as a successful
            // load with no entries.
            if (strKey == "" && i == 0)
            { // 空文件
                m_bRealLoad = true;
                return true;
            }

            LotteryConf conf = null;
            // A new entry starts on the first row or when a non-empty key differs from the
            // previous one; for example keys 5, 5, 7 give entries 5 and 7, with the second row
            // skipped.
            if (strKey != "" && nTempKey != key || 0 == i)
            {
                // A key that reappears after a different key is rejected; the logged line is the
                // row index plus 3.
                if (_GetLotteryConf(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("LotteryTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                // Each column read below is passed 0 as its default value.
                conf = new LotteryConf();
                conf.m_dwLotteryKey = key;
                _oTxtTabFile.GetUInt32(i, 
                    "MinLevel", 0U, out conf.m_dwMinLevel);
                _oTxtTabFile.GetUInt32(i, 
                    "MaxLevel", 0U, out conf.m_dwMaxLevel);
                _oTxtTabFile.GetUInt32(i, 
                    "CycleUseGold", 0U, out conf.m_dwCycleUseGold);
                _oTxtTabFile.GetUInt32(i, 
                    "CycleUseYuanbao", 0U, out conf.m_dwCycleUseYuanbao);
                _oTxtTabFile.GetUInt32(i, 
                    "LossUseGold", 0U, out conf.m_dwLossUseGold);
                _oTxtTabFile.GetUInt32(i, 
                    "LossUseYuanbao", 0U, out conf.m_dwLossUseYuanbao);
                _oTxtTabFile.GetUInt32(i, 
                    "FirstUseGoldLibID", 0U, out conf.m_dwFirstUseGoldLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "FirstUseYuanbaoLibID", 0U, out conf.m_dwFirstUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "SecondUseYuanbaoLibID", 0U, out conf.m_dwSecondUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "BeforeCycleUseYuanbaoLibID", 0U, out conf.m_dwBeforeCycleUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "CycleUseGoldLibID", 0U, out conf.m_dwCycleUseGoldLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "FirstCycleUseYuanbaoLibID", 0U, out conf.m_dwFirstCycleUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "CycleUseYuanbaoLibID", 0U, out conf.m_dwCycleUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "FirstCycleUseYuanbaoLibID2", 0U, out conf.m_dwFirstCycleUseYuanbaoLibID2);
                _oTxtTabFile.GetUInt32(i, 
                    "CycleUseYuanbaoLibID2", 0U, out conf.m_dwCycleUseYuanbaoLibID2);
                _oTxtTabFile.GetUInt32(i, 
                    "LossUseGoldLibID", 0U, out conf.m_dwLossUseGoldLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "LossUseYuanbaoLibID", 0U, out conf.m_dwLossUseYuanbaoLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "GoldNormalLibID", 0U, out conf.m_dwGoldNormalLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "YuanbaoNormalLibID", 0U, out conf.m_dwYuanbaoNormalLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "GoldOnceItemID", 0U, out conf.m_dwGoldOnceItemID);
                _oTxtTabFile.GetUInt32(i, 
                    "YuanbaoOnceItemID", 0U, out conf.m_dwYuanbaoOnceItemID);
                _oTxtTabFile.GetUInt32(i, 
                    "OnceYuanbaoCount", 0U, out conf.m_dwOnceYuanbaoCount);
                _oTxtTabFile.GetUInt32(i, 
                    "TenTimesYunabaoCount", 0U, out conf.m_dwTenTimesYunabaoCount);
                _oTxtTabFile.GetUInt32(i, 
                    "FreeGoldRefresh", 0U, out conf.m_dwFreeGoldRefresh);
                _oTxtTabFile.GetUInt32(i, 
                    "FreeYuanbaoRefresh", 0U, out conf.m_dwFreeYuanbaoRefresh);
                _oTxtTabFile.GetUInt32(i, 
                    "BonusItemID", 0U, out conf.m_dwBonusItemID);
                _oTxtTabFile.GetUInt32(i, 
                    "BonusItemCount", 0U, out conf.m_dwBonusItemCount);
                _oTxtTabFile.GetUInt32(i, 
                    "GoldShowLibID", 0U, out conf.m_dwGoldShowLibID);
                _oTxtTabFile.GetUInt32(i, 
                    "YuanbaoShowLibID", 0U, out conf.m_dwYuanbaoShowLibID);

                m_oMapCfg[conf.m_dwLotteryKey] = conf;
            }
            else
            {
                key = nTempKey;
            }
            // Re-reads the entry for the current group key so nTempKey tracks it on continuation
            // rows too.
            conf = _GetLotteryConf(key);
            nTempKey = conf.m_dwLotteryKey;
        }

        m_bRealLoad = true;

        return true;
    }
    /// <summary>
    /// Stores the sources only; with bRealLoad false the table stays unloaded until the first
    /// access that needs it.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Converts an already-parsed text table to a .bytes file named after the file that actually
    /// loaded; returns false for binary sources.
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

        // Plain layout: the whole map marshalled in one piece.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes",
                FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            // Indexed layout: first marshal every record into the shared stream, noting each
            // record's start and length relative to the data section.
            LotteryTableAbstract abstractInfo = new LotteryTableAbstract();
            COctetsStream databaseOs = m_oTableMgr.os;
            databaseOs.Clear();
            FileStream o = null;

            foreach (KeyValuePair<uint, LotteryConf> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo offset = new TableAbstractOffsetInfo();
                offset.m_dwOffset = databaseOs.Size();
                databaseOs.Marshal(item.Key);
                databaseOs.Marshal(item.Value);
                offset.m_dwSize = databaseOs.Size() - offset.m_dwOffset;
                abstractInfo.m_oMapKey2OffsetInfo[item.Key] = offset;
            }

            {
                // Header: a length slot, a data-offset slot, then one key, offset and size triple
                // per entry; the record data is appended after it.
                COctetsStream os = new COctetsStream();
                {
                    uint temp = 0;
                    os.Marshal(temp);
                    {
                        uint abstractpos = os.Size();
                        os.Marshal(temp);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in abstractInfo.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(item.Key);
                            os.Marshal(item.Value.m_dwOffset);
                            os.Marshal(item.Value.m_dwSize);
                        }
                        // Back-fills the first slot with the byte count from the data-offset slot
                        // to the end of the index, and the second with the total header size,
                        // which is where data begins. With four-byte uints and two keys, the
                        // header is 4 + 4 + 24 = 32 bytes, so the slots hold 28 and 32.
                        os.Set(abstractpos - 4, os.Size() - abstractpos);
                        os.Set(abstractpos, os.Size());
                        os.PushBack(databaseOs.Data(), databaseOs.Size());
                        o = new FileStream(m_strRealFileName + ".bytes",
                            FileMode.Create, FileAccess.Write);
                        o.Write(os.Data(), 0, (int)os.Size());
                        o.Flush();
                        o.Close();
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns a cached entry, otherwise loads either the full table or, in indexed binary mode,
    /// only this key's record; returns null when the key is absent.
    /// </summary>
    public LotteryConf GetLotteryConf(uint key)
    {
        LotteryConf conf = null;
        if (m_oMapCfg.TryGetValue(key, out conf) && null != conf)
        {
            return conf;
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
            // Keys not in the index are answered without touching the file.
            TableAbstractOffsetInfo offset = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offset))
            {
                return null;
            }
            // Its return value is ignored; the final lookup below decides the result, giving null
            // if decoding failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        conf = null;
        m_oMapCfg.TryGetValue(key, out conf);
        return conf;
    }

    /// <summary>
    /// Cache-only lookup used while parsing, so it never triggers a load.
    /// </summary>
    private LotteryConf _GetLotteryConf(uint key)
    {
        LotteryConf conf = null;
        if (!m_oMapCfg.TryGetValue(key, out conf))
        {
            return null;
        }
        return conf;
    }
    /// <summary>
    /// Forces a full load, so in indexed mode this decodes every record rather than a single key.
    /// </summary>
    public SortedDictionary<uint, LotteryConf> GetAllLotteryConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed mode the count comes from the index, so it includes rows not yet decoded.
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
    /// Decodes one record by reading at m_dwBeginDataOffset plus the key's stored offset, exactly
    /// its stored size; it needs the index and m_oFileStream set up by _RealLoadTableAbstract.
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

        TableAbstractOffsetInfo offset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offset.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset.m_dwOffset),
                os.Data(), 0, (int)offset.m_dwSize) != offset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("LotteryTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            LotteryConf conf = new LotteryConf();
            // The stored key is decoded into oKey before the conf, matching the record layout
            // written by CreateOctetsFile.
            os.UnMarshal(ref oKey);
            os.UnMarshal(conf);
            m_oMapCfg.Add(oKey, conf);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LotteryTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath  , oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the index once per instance and keeps m_oFileStream open for later per-key reads; only
    /// applies when HasTableAbstract is set and the source is binary.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }
            uint dwOffset = 0;
            LotteryTableAbstract abstractInfo = new LotteryTableAbstract();
            os.Clear();
            // The first four bytes hold the index length, which says how many bytes follow at
            // offset 4.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("LotteryTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint abstractlen = 0;
            os.UnMarshal(ref abstractlen);
            os.Clear();
            os.Resize(abstractlen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)abstractlen) != abstractlen)
            {
                CLogProcessor.Instance().LOG_CRI("LotteryTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The index starts with the data section's absolute offset, followed by key, offset
            // and size triples until the buffer is exhausted.
            os.UnMarshal(ref abstractInfo.m_dwBeginDataOffset);
            
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                // Add throws on a repeated key, which the catch below turns into a logged failure.
                abstractInfo.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }
            m_oTableAbstract = abstractInfo;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LotteryTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
       
        return true;
    }
    /// <summary>
    /// Releases the stream kept open for per-key reads, through the same file reader that opened
    /// it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public LotteryTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
