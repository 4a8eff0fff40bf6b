/*
 * Loads GlobalCampCfg records keyed by uint into a sorted map, from either a tab-separated text
 * table or a binary octets file, and can turn a loaded text table into that binary file. Loading
 * is lazy: Load only stores the manager, reader and file name, and the getters call RealLoad on
 * first need. RealLoad tries the given name first and then a suffixed variant. When the static
 * HasTableAbstract flag is set and the table is binary, the file begins with a key index.
 * GetGlobalCampCfg and GetCount then read only the index and single records, through a file stream
 * that stays open until UnInit. Binary work goes through the table manager's shared octets stream,
 * which each method clears before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;


public class GlobalCampTable
{
    /// <summary>
    /// Supplies the shared octets stream and the file name suffix used for the fallback path.
    /// </summary>
    CTableMgr m_oTableMgr;

    string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; per-key reads in index mode leave it false.
    /// </summary>
    bool m_bRealLoad;
    /// <summary>
    /// True selects text parsing, false selects binary decoding; the index format is only used when
    /// this is false.
    /// </summary>
    bool m_bIsTabFile;

    IFileReader m_pFileReader;

    /// <summary>
    /// Holds every record loaded so far; being sorted, it makes CreateOctetsFile write records in
    /// ascending key order.
    /// </summary>
    SortedDictionary<uint, GlobalCampCfg> m_oMapCfg = new SortedDictionary<uint, GlobalCampCfg>();

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for per-key reads; released in UnInit.
    /// </summary>
    FileStream m_oFileStream;
    /// <summary>
    /// Index read from the binary file header; once set it is never replaced, so later index loads
    /// return at once.
    /// </summary>
    GlobalCampTableAbstract m_oTableAbstract;

    // 是否有 TableAbstract 文件
    public static bool HasTableAbstract = false;

    /// <summary>
    /// 按key读取, 只有Key在m_oTableAbstract中存在才真实读取文件, 并且添加到CacheMap中
    /// </summary>
    public class GlobalCampTableAbstract
    {
        // 数据起始文件偏移
        public uint m_dwBeginDataOffset;
        // TableAbstract的key对应数据的位置
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Uses the same name fallback as RealLoad but only reads the index; succeeds at once if an
    /// index is already held.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 先强制用原文件名读取
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strPath = "";
        // Inserts "_" plus the suffix before the extension, or before the inner extension when the
        // last one is "bytes". With suffix "xx", "camp.txt.bytes" becomes "camp_xx.txt.bytes",
        // "camp.bytes" becomes "camp_xx.bytes" and "camp" becomes "camp_xx".
        int nDot = m_strFileName.LastIndexOf('.');
        if (nDot >= 0)
        {
            if (m_strFileName.Substring(nDot + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nDot).LastIndexOf('.');
                if (n >= 0)
                    nDot = n;
            }
            strPath = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
        }
        else
        {
            strPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strPath))
        {
            m_strRealFileName = strPath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 真正加载, 可多次调用
    /// </summary>
    public bool RealLoad()
    {
        // 先强制用原文件名读取
        if (_RealLoad(m_strFileName))
        {
            // Recording which name loaded lets CreateOctetsFile write its output beside the file
            // that was really read.
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strPath = "";
        // Builds the same fallback name as _LoadTableAbstract.
        int nDot = m_strFileName.LastIndexOf('.');
        if (nDot >= 0)
        {
            if (m_strFileName.Substring(nDot + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nDot).LastIndexOf('.');
                if (n >= 0)
                    nDot = n;
            }
            strPath = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
        }
        else
        {
            strPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // Tried only after the plain name failed; if this also fails the table stays unloaded and
        // false is returned.
        if (_RealLoad(strPath))
        {
            m_strRealFileName = strPath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing until an index has been read. Total counts index keys and Loaded counts
    /// records cached so far, e.g. Total=10 Loaded=3 after three single-key lookups.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else 
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Loads the whole table from one file name. It returns true at once when already loaded, so
    /// repeated calls do not read again.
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
                // Plain binary format: the whole file is one marshaled map, decoded straight into
                // m_oMapCfg.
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
                    CLogProcessor.Instance().LOG_CRI("GlobalCampTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Index format: the index must be read first, because that opens m_oFileStream
                    // and supplies where the record data begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    // 取出整个buffer
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Everything after m_dwBeginDataOffset is record data, e.g. a 100-byte file
                    // whose data starts at 32 gives a 68-byte read.
                    uint end = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(end);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)end) != end)
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalCampTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored back to back as key then config, so decoding runs until
                    // the stream is exhausted.
                    while (!os.eos())
                    {
                        uint key = 0;
                        // 反串行化一行数据
                        GlobalCampCfg p = new GlobalCampCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(p);
                        // Keys already cached by earlier per-key reads are kept, so a full load
                        // after GetGlobalCampCfg calls neither throws nor replaces those objects.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, p);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed after the full read, since every record is now cached.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

        }
        else
        {
            // Text format: an empty or unreadable file counts as failure.
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
            {
                return false;
            }
            TxtTabFile pTabFile = new TxtTabFile(true);
            if (!(pTabFile.LoadContent(strContent)))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            {
                {
                    // Key of the previous row's record, so that continuation rows attach to it.
                    uint dwLastKey = 0;
                    for (int i = 0; i < pTabFile.GetRowCount(); i++)
                    {						
                        string chTemp;
                        // ID
                        pTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out chTemp);
                        uint key = 0;
                        pTabFile.GetUInt32(i,"ID",0,out key);
                        // An empty ID on the first row means an empty table, which counts as
                        // loaded.
                        if (chTemp == "" && i == 0)
                        {
                            m_bRealLoad = true;
                            return true;
                        }

                        GlobalCampCfg ptItemData = null;
                        // 当row为新的项时
                        if (((chTemp != "") && (dwLastKey != key)) || i == 0)
                        {
                            if (_GetGlobalCampCfg(key) != null)
                            {
                                CLogProcessor.Instance().LOG_CRI("GlobalCampTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                                return false;
                            }

                            ptItemData = new GlobalCampCfg();
                            ptItemData.m_dwID = key;
                            
                            // DailyFreeReviveTimes
                            pTabFile.GetUInt32(i, "DailyFreeReviveTimes", 0, out ptItemData.m_dwDailyFreeReviveTimes);
                            // CampWarAccountCount
                            pTabFile.GetUInt32(i, "CampWarAccountCount", 0, out ptItemData.m_dwCampWarAccountCount);
                            // CampWarLastTime
                            pTabFile.GetUInt32(i, "CampWarLastTime", 0, out ptItemData.m_dwCampWarLastTime);
                            // WinDropID
                            pTabFile.GetUInt32(i, "WinDropID", 0, out ptItemData.m_dwWinDropID);
                            // LoseDropID
                            pTabFile.GetUInt32(i, "LoseDropID", 0, out ptItemData.m_dwLoseDropID);
                            // InnBuffID
                            pTabFile.GetUInt32(i, "InnBuffID", 0, out ptItemData.m_dwInnBuffID);
                            // ArsenalBuffID
                            pTabFile.GetUInt32(i, "ArsenalBuffID", 0, out ptItemData.m_dwArsenalBuffID);
                            // MaxCampGap
                            pTabFile.GetUInt16(i, "MaxCampGap", 0, out ptItemData.m_wMaxCampGap);
                            // MaxScoreGap
                            pTabFile.GetUInt32(i, "MaxScoreGap", 0, out ptItemData.m_dwMaxScoreGap);
                            // BalanceBuffID
                            pTabFile.GetUInt32(i, "BalanceBuffID", 0, out ptItemData.m_dwBalanceBuffID);
                            // OccupyPostBuffID
                            pTabFile.GetUInt32(i, "OccupyPostBuffID", 0, out ptItemData.m_dwOccupyPostBuffID);

                            m_oMapCfg[ptItemData.m_dwID] = ptItemData;
                        }
                        else
                        {
                            // Continuation row: its extra columns go to the previous record.
                            key = dwLastKey;
                        }
						

                        // Fetched from the map so that new and continuation rows both add to the
                        // same object.
                        ptItemData = _GetGlobalCampCfg(key);
                        bool IsHaveBuyReviveCost = false;
                        uint first = 0;
                        string strFirst;
                        pTabFile.GetUtf16StringWithoutEmpty(i, "BuyReviveCost.first", "", out strFirst);
                        // Each row of a record may add one BuyReviveCost entry. Rows with an empty
                        // first column add nothing, and a repeated first value overwrites the
                        // earlier second.
                        IsHaveBuyReviveCost = strFirst != "";
                        if(IsHaveBuyReviveCost)
                        {
                            //BuyReviveCost.first
                            pTabFile.GetUInt32(i, "BuyReviveCost.first", 0, out first);
                            //BuyReviveCost.second
                            uint second = 0;
                            pTabFile.GetUInt32(i, "BuyReviveCost.second", 0, out second);
                            ptItemData.m_oBuyReviveCost[first] = second;
                        }

                        dwLastKey = ptItemData.m_dwID;
                    }
                }
            }
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the sources only. With bRealLoad false nothing is read until RealLoad or a getter
    /// needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (!bRealLoad)
            return true;

        return RealLoad();
    }
    
	/// <summary>
	/// Converts a loaded text table into a binary file named after the real file name plus
	/// ".bytes", in the layout chosen by HasTableAbstract. Binary-mode tables return false.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if ( !m_bIsTabFile )
			return false;

        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            FileStream oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(os.Data(), 0, (int)os.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            GlobalCampTableAbstract oTableAbstract = new GlobalCampTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream oFile = null;
            {
                // Each record is marshaled as key then config. Its offset is relative to the start
                // of the record data, and its size covers both parts.
                foreach (KeyValuePair<uint, GlobalCampCfg> p in m_oMapCfg)
                {
                    TableAbstractOffsetInfo tableOffsetInfo = new TableAbstractOffsetInfo();
                    tableOffsetInfo.m_dwOffset = os.Size();
                    os.Marshal(p.Key);
                    os.Marshal(p.Value);
                    tableOffsetInfo.m_dwSize = os.Size() - tableOffsetInfo.m_dwOffset;
                    oTableAbstract.m_oMapKey2OffsetInfo[p.Key] = tableOffsetInfo;
                }
            }

            {
                COctetsStream os2 = new COctetsStream();
                {
                    uint dwBeginDataOffset = 0;
                    // Layout: a uint holding the index length, then the data start offset, then
                    // key, offset and size triples, then the record data. Both leading values are
                    // placeholders here.
                    os2.Marshal(dwBeginDataOffset);
                    {
                        uint dwBeginIndexDataOffset = os2.Size();
                        os2.Marshal(dwBeginDataOffset);

                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> p in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os2.Marshal(p.Key);
                            os2.Marshal(p.Value.m_dwOffset);
                            os2.Marshal(p.Value.m_dwSize);
                        }

                        // The placeholders are filled once the index is complete: the first with
                        // the index length, the second with the total header size. A header of 32
                        // bytes stores 28 and 32, and _RealLoadTableAbstract then reads 28 bytes
                        // starting at 4.
                        os2.Set(dwBeginIndexDataOffset - 4, os2.Size() - dwBeginIndexDataOffset);
                        os2.Set(dwBeginIndexDataOffset, os2.Size());
                        // Record data follows the header, so readers add the header size to each
                        // stored offset.
                        os2.PushBack(os.Data(), os.Size());

                        oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        oFile.Write(os2.Data(), 0, (int)os2.Size());
                        oFile.Flush();
                        oFile.Close();
                    }
                }
            }
        }
        return true;
	}

    /// <summary>
    /// Map lookup with no loading; the text parser uses it to detect duplicate keys.
    /// </summary>
    private GlobalCampCfg _GetGlobalCampCfg(uint key)
    {
        GlobalCampCfg ptItemData = null;
        if (!m_oMapCfg.TryGetValue(key, out ptItemData))
        {
            return null;
        }
        return ptItemData;
    }
    // 按key读取, 只有Key在m_oTableAbstract中存在才真实读取文件, 并且添加到CacheMap中
    public GlobalCampCfg GetGlobalCampCfg(uint key)
    {
        GlobalCampCfg ptItemData = null;
        // A cached record is returned without touching the file.
        if (m_oMapCfg.TryGetValue(key, out ptItemData) && ptItemData != null)
        {
            return ptItemData;
        }

        // In binary index mode only the index and this one record are read; a key missing from the
        // index returns null with no data read.
        if (HasTableAbstract && !m_bIsTabFile)
        {
            // 看下是否需要载入TableAbstract, 并且判断是否存在这些key
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            // 读取相应位置的buffer
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            // 真实Load检查
            if (!m_bRealLoad)
            {
                // In other modes the whole table is loaded on the first miss.
                if (!RealLoad())
                    return null;
            }
        }

        ptItemData = null;
        // Reading the map again gives null when the single-record read or the full load did not
        // produce this key.
        m_oMapCfg.TryGetValue(key, out ptItemData);
        return ptItemData;
    }
    /// <summary>
    /// Returns the internal map itself, not a copy; in index mode this forces a full load of every
    /// record.
    /// </summary>
    public SortedDictionary<uint, GlobalCampCfg> GetAllGlobalCampCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In binary index mode the count comes from the index without loading records; otherwise the
    /// table is fully loaded first. Returns 0 on any load failure.
    /// </summary>
    public uint GetCount()
    {
        if ( !HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return 0;
            }
            return (uint)m_oMapCfg.Count;
        }

        if ( !_LoadTableAbstract() )
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public GlobalCampTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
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
    /// Reads one record's bytes at m_dwBeginDataOffset plus its index offset, using the stream left
    /// open by the index load. With data start 32, offset 24 and size 40 it reads bytes 56 to 95.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }

        try
        {
            // 取出buffer
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + (uint)offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GlobalCampCfg p = new GlobalCampCfg();
            // The key decoded from the record replaces oKey; Add throws if that key is already
            // cached, and the catch logs this as a failure.
            os.UnMarshal(ref oKey);
            os.UnMarshal(p);
            m_oMapCfg.Add(oKey, p);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
    
        return true;
    }

    /// <summary>
    /// Opens the binary file, reads the index header and keeps the stream open. Returns false in
    /// text mode or when HasTableAbstract is off.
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
            // 取出buffer
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint start = 0;
            GlobalCampTableAbstract oTableAbstract = new GlobalCampTableAbstract();

            os.Clear();
            // The first uint is the index length, e.g. 28; that many bytes from offset 4 hold the
            // data start and the triples.
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)start, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint len = 0;
            os.UnMarshal(ref len);

            os.Clear();
            os.Resize(len);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)start + sizeof(uint), os.Data(), 0, (int)len) != len)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // Triples fill the rest of the index block; Add throws on a duplicate key, which is
            // caught and logged.
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }

            // Assigned only after the whole index decodes, so a failed read leaves no partial
            // index, although the opened stream remains in m_oFileStream.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalCampTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream held for per-key reads. A second call does nothing, since the field is
    /// cleared.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
}
