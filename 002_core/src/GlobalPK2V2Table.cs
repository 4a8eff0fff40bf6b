/*
 * Loads a table of GlobalPK2V2Cfg records keyed by uint ID from one of three sources: a
 * tab-separated text file it parses, a binary .bytes file holding the whole marshalled map, or,
 * when the static HasTableAbstract flag is set for a binary file, an indexed file whose header is
 * read first so single records can be fetched on demand. Load only stores the manager, file
 * reader, name and format. Records are read later by RealLoad or lazily by the getters. Each file
 * name is tried as given and then with the manager's suffix inserted, and the name that worked is
 * remembered for CreateOctetsFile, which turns a parsed text table into either binary layout.
 * Scratch bytes pass through the manager's shared os stream, which each step clears before use,
 * and indexed mode keeps a file stream open until UnInit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using OBBENOR;

public class GlobalPK2V2Table
{
    /// <summary>
    /// Supplies the file-name suffix and the shared scratch stream os; it is set by Load, so every
    /// loading method needs Load to have run first.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    /// <summary>
    /// Whichever of the plain or suffixed names actually loaded; CreateOctetsFile writes its output
    /// next to this name.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// True once the whole table is in m_oMapCfg; after that _RealLoad returns true at once without
    /// reading anything.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// Selects the text parser in _RealLoad; when false the binary paths are used and the index may
    /// be read.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept for the per-key reads in _ReadLoadByKey; UnInit
    /// closes it.
    /// </summary>
    private FileStream m_oFileStream;

    /// <summary>
    /// Loaded records, sorted by key. During indexed lookups it holds only the keys fetched so far,
    /// so its Count can be below the index total.
    /// </summary>
    private SortedDictionary<uint, GlobalPK2V2Cfg> m_oMapCfg = new SortedDictionary<uint, GlobalPK2V2Cfg>();

    /// <summary>
    /// Loads only the index, trying the plain name first and then the suffixed name, and records
    /// which one succeeded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            //跳过可能的bytes
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos1 >= 0)
                {
                    pos = pos1;
                }
            }

            // Inserts _suffix before the extension. With suffix S, "t.txt" gives "t_S.txt", and
            // "t.txt.bytes" gives "t_S.txt.bytes" because a trailing bytes extension moves the cut
            // to the dot before it.
            strRealFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table under the given name, falling back to the suffixed name; on success
    /// m_strRealFileName records which one worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if(pos >= 0)
        {
            //跳过可能的bytes
            if(m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if(pos1 >= 0)
                {
                    pos = pos1;
                }
            }

            // Same naming rule as _LoadTableAbstract; a name with no dot at all just gets _suffix
            // appended.
            strRealFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if(_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one summary line, and nothing at all for tables whose index was never loaded. Total
    /// counts index entries and Loaded counts records cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (GlobalPK2V2Table.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Fills m_oMapCfg from one file in the format chosen at Load. It returns false on an empty
    /// name, an unreadable file or bad data, leaving m_bRealLoad false so a later call reads again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;
        
        if(!m_bIsTabFile)
        {
            // Plain binary layout: the whole file is one marshalled map.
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
                    CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Indexed binary layout: the index gives where the data section starts, and the
                // rest of the file is read as key-then-record pairs until the stream ends.
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    //数据区标志+内容数据区
                    uint nDataLen = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    // Data runs from m_dwBeginDataOffset to the end of the file; with a 32-byte
                    // header and a 1000-byte file, 968 bytes are read.
                    os.Clear();
                    os.Resize(nDataLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nDataLen) != nDataLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalPK2V2TableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint nKey = 0;
                        GlobalPK2V2Cfg oCfg = new GlobalPK2V2Cfg();
                        os.UnMarshal(ref nKey);
                        os.UnMarshal(oCfg);
                        // When a key appears twice, the first record read is kept.
                        if (!m_oMapCfg.ContainsKey(nKey))
                            m_oMapCfg.Add(nKey, oCfg);
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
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

        // Text path: a missing or empty file counts as a failure, not as an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
            return false;

        TxtTabFile txtTabFile = new TxtTabFile(true);
        if (!txtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows form groups. A row with a new ID starts a record, and following rows with an empty
        // or identical ID belong to the same record and only add FailDecreaseScoreValue rate
        // entries.
        uint dwLastUniqueKey = 0;
        for (int i = 0; i < txtTabFile.GetRowCount(); ++i)
        {
            
            string str;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out str);
            uint dwColumnKey;
            dwColumnKey = 0;
            txtTabFile.GetUInt32(i, "ID", 0, out dwColumnKey);
            // An empty ID on the first row means the table has no records, and this counts as a
            // successful load.
            if (str == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            // i == 0 is tested on its own because dwLastUniqueKey starts at 0, so a first row with
            // ID 0 would otherwise be taken as a continuation row.
            GlobalPK2V2Cfg pCfg = null;

            //不同
            if ((str != "" && dwLastUniqueKey != dwColumnKey) || i == 0)
            {
                // A new ID that already appeared in an earlier, non-adjacent group fails the whole
                // load; the reported row number is i + 3.
                if (_GetGlobalPK2V2Cfg(dwColumnKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwColumnKey);
                    return false;
                }

                pCfg = new GlobalPK2V2Cfg();
                pCfg.m_dwID = dwColumnKey;
                txtTabFile.GetFloat(i, "WinFactor", (float)0, out pCfg.m_fWinFactor);
                txtTabFile.GetUInt32(i, "WinThreshold", 0, out pCfg.m_dwWinThreshold);
                txtTabFile.GetFloat(i, "WinStreakFactor", (float)0, out pCfg.m_fWinStreakFactor);
                txtTabFile.GetUInt32(i, "WinStreakThreshold", 0, out pCfg.m_dwWinStreakThreshold);
                txtTabFile.GetFloat(i, "LoseStreakFactor", (float)0, out pCfg.m_fLoseStreakFactor);
                txtTabFile.GetUInt32(i, "LoseStreakThreshold", 0, out pCfg.m_dwLoseStreakThreshold);
                txtTabFile.GetFloat(i, "TolerateFactor1", (float)0, out pCfg.m_fTolerateFactor1);
                txtTabFile.GetFloat(i, "TolerateFactor2", (float)0, out pCfg.m_fTolerateFactor2);
                txtTabFile.GetFloat(i, "TolerateFactor3", (float)0, out pCfg.m_fTolerateFactor3);
                txtTabFile.GetFloat(i, "TolerateFactor4", (float)0, out pCfg.m_fTolerateFactor4);
                txtTabFile.GetUInt32(i, "InitMatchScore", 0, out pCfg.m_dwInitMatchScore);
                txtTabFile.GetUInt32(i, "BattleDelta", 0, out pCfg.m_dwBattleDelta);
                txtTabFile.GetUInt32(i, "BattleFirstDelta", 0, out pCfg.m_dwBattleFirstDelta);
                txtTabFile.GetUInt32(i, "BattleIntervalTime", 0, out pCfg.m_dwBattleIntervalTime);
                txtTabFile.GetUInt32(i, "MaxMatchSingleTime", 0, out pCfg.m_dwMaxMatchSingleTime);
                txtTabFile.GetUInt32(i, "MaxMatchDoubleTime", 0, out pCfg.m_dwMaxMatchDoubleTime);
                txtTabFile.GetUInt32(i, "QueueMatchedAckTime", 0, out pCfg.m_dwQueueMatchedAckTime);

                string strEveryDayOpenTime;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "EveryDayOpenTime", "", out strEveryDayOpenTime);
                // EveryDayOpenTime is split on '|' into m_oEveryDayOpenTime, and a failed
                // conversion aborts the load.
                if (StringUtility.ToArray(strEveryDayOpenTime, '|', pCfg.m_oEveryDayOpenTime) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::Load, Column name 'EveryDayOpenTime' is error in Row {0}!", i + 3);
                    return false;
                }
                txtTabFile.GetUInt32(i, "MaxDaiBiCountToday", 0, out pCfg.m_dwMaxDaiBiCountToday);
                txtTabFile.GetInt32(i, "WinScoreDivXiShu", 0, out pCfg.m_nWinScoreDivXiShu);
                txtTabFile.GetInt32(i, "WinScoreAddXiShu", 0, out pCfg.m_nWinScoreAddXiShu);
                txtTabFile.GetInt32(i, "MinWinScore", 0, out pCfg.m_nMinWinScore);
                txtTabFile.GetInt32(i, "MaxWinScore", 0, out pCfg.m_nMaxWinScore);
                txtTabFile.GetUInt32(i, "InitScore", 0, out pCfg.m_dwInitScore);
                txtTabFile.GetUInt32(i, "LevelLimit", 0, out pCfg.m_dwLevelLimit);
                txtTabFile.GetUInt32(i, "RankRewardPlayerCount", 0, out pCfg.m_dwRankRewardPlayerCount);
                txtTabFile.GetUInt32(i, "MaxTolerateNum", 0, out pCfg.m_dwMaxTolerateNum);
                txtTabFile.GetUInt32(i, "PK2V2MapID", 0, out pCfg.m_dwPK2V2MapID);
                txtTabFile.GetUInt32(i, "BuffNpcID", 0, out pCfg.m_dwBuffNpcID);
                txtTabFile.GetFloat(i, "BuffNpcPos.X", (float)0, out pCfg.m_oBuffNpcPos.m_fX);
                txtTabFile.GetFloat(i, "BuffNpcPos.Y", (float)0, out pCfg.m_oBuffNpcPos.m_fY);
                txtTabFile.GetFloat(i, "BuffNpcPos.Z", (float)0, out pCfg.m_oBuffNpcPos.m_fZ);
                txtTabFile.GetFloat(i, "TwoTeamFactor", (float)0, out pCfg.m_fTwoTeamFactor);

                m_oMapCfg[pCfg.m_dwID] = pCfg;
            }
            else
                dwColumnKey = dwLastUniqueKey;

            // Continuation rows reach this point with dwColumnKey already set to the previous
            // record's ID.
            pCfg = _GetGlobalPK2V2Cfg(dwColumnKey);
            bool bExistColumn = false;
            uint dwTempKey = 0;

            string strTempKey;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "FailDecreaseScoreValue", "", out strTempKey);
            bExistColumn = (strTempKey!="");
            // Rows with ID 5, value 10 and rate 0.1, followed by a row with an empty ID, value 20
            // and rate 0.2, give record 5 the map {10: 0.1, 20: 0.2}. A repeated value overwrites
            // its earlier rate.
            if (bExistColumn)
            {
                txtTabFile.GetUInt32(i, "FailDecreaseScoreValue", 0, out dwTempKey);
                double dValue = 0;
                txtTabFile.GetDouble(i, "FailDecreaseScoreRate", 0, out dValue);
                pCfg.m_oFailDecreaseScoreRate[dwTempKey] = dValue;
            }
            // Remembered so that the next row can tell whether it continues this record.
            dwLastUniqueKey = pCfg.m_dwID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the collaborators and the format. With bRealLoad false nothing is read and true is
    /// returned, so file errors surface only on first access.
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
    /// Converts a loaded text table into a binary file named m_strRealFileName plus ".bytes";
    /// tables loaded from binary return false. The layout written depends on HasTableAbstract at
    /// the time of the call.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad)
            if (!RealLoad())
                return false;

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Plain layout: the whole map in one block, which the plain branch of _RealLoad reads
            // back.
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            GlobalPK2V2TableAbstract oTableAbstract = new GlobalPK2V2TableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            // Records are marshalled in ascending key order. Each index entry stores the record's
            // offset relative to the data start and its byte length.
            foreach (KeyValuePair<uint, GlobalPK2V2Cfg> oKvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                tableAbstractOffsetInfo.m_dwOffset = (uint)os.Size();
                os.Marshal(oKvp.Key);
                os.Marshal(oKvp.Value);
                tableAbstractOffsetInfo.m_dwSize = (uint)os.Size() - tableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oKvp.Key] = tableAbstractOffsetInfo;
            }

            {
                COctetsStream osDataAfter = new COctetsStream();

                {
                    //数据预留区
                    uint nDataReservBegin = 0;
                    // Header layout: a uint holding the header length after itself, a uint
                    // data-start offset, then key, offset and size for each record.
                    osDataAfter.Marshal(nDataReservBegin);
                }
                {
                    //结构抽象数据区
                    uint nPos1 = (uint)osDataAfter.Size();
                    uint nTemp = 0;
                    osDataAfter.Marshal(nTemp);

                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> oKvp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osDataAfter.Marshal(oKvp.Key);
                        osDataAfter.Marshal(oKvp.Value.m_dwOffset);
                        osDataAfter.Marshal(oKvp.Value.m_dwSize);
                    }
                    // Back-fills both placeholders. With two records the header is 4 + 4 + 24 = 32
                    // bytes, so the first uint becomes 28 and the data-start offset becomes 32,
                    // and _RealLoadTableAbstract reads them back the same way.
                    osDataAfter.Set(nPos1 - 4, (uint)osDataAfter.Size() - nPos1);
                    osDataAfter.Set(nPos1, (uint)osDataAfter.Size());
                }
                // Record data follows the header, so a stored offset plus the data-start offset
                // gives the record's file position.
                osDataAfter.PushBack(os.Data(), os.Size());
                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(osDataAfter.Data(), 0, (int)osDataAfter.Size());
                fs.Flush();
                fs.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the cached record or loads it. Text and plain binary tables load whole, while
    /// indexed binary tables read just this key. It returns null when the key is absent or loading
    /// fails.
    /// </summary>
    public GlobalPK2V2Cfg GetGlobalPK2V2Cfg(uint key)
    {
        GlobalPK2V2Cfg pCfg = null;

        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
            return pCfg;

        //未加载
        if (!(HasTableAbstract && !m_bIsTabFile))
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            // Indexed mode: a key missing from the index returns null without reading record data.
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo tableAbstracOffsetInfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableAbstracOffsetInfo) == false)
                return null;
            else
                _ReadLoadByKey(m_strRealFileName, key);
        }

        // The result is always read back from the cache, whichever path ran above.
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    private GlobalPK2V2Cfg _GetGlobalPK2V2Cfg(uint key)
    {
        GlobalPK2V2Cfg pCfg = null;

        if (!m_oMapCfg.TryGetValue(key, out pCfg))
            return null;

        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the live map rather than a copy; in indexed mode this reads
    /// the whole data section.
    /// </summary>
    public SortedDictionary<uint, GlobalPK2V2Cfg> GetAllGlobalPK2V2Cfg()
    {
        if (!m_bRealLoad)
            if (!RealLoad())
                return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// Indexed binary tables answer from the index without reading records, and other tables load
    /// fully first. A result of 0 means either an empty table or a failed load.
    /// </summary>
    public uint GetCount()
    {
        //未加载
        if (!(HasTableAbstract && !m_bIsTabFile))
        {
            if (!m_bRealLoad)
                if (!RealLoad())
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
    /// Reads one record at its indexed position: the file offset is m_dwBeginDataOffset plus the
    /// entry offset, and the length is the entry size. It needs the index and the open stream set
    /// up by _RealLoadTableAbstract.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo tableAbstracOffsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tableAbstracOffsetInfo) == false)
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(tableAbstracOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tableAbstracOffsetInfo.m_dwOffset), os.Data(), 0, (int)tableAbstracOffsetInfo.m_dwSize) != tableAbstracOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GlobalPK2V2Cfg oCfg = new GlobalPK2V2Cfg();
            // Each record block begins with its key, as CreateOctetsFile wrote it, so the key is
            // read before the record.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            //只读取单个数据，所以这里判断为空
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Static, so one setting governs every instance. It picks the binary layout, so it must be set
    /// before any loading.
    /// </summary>
    public static bool HasTableAbstract;
    /// <summary>
    /// Parses the index at the start of the file and caches it in m_oTableAbstract. It returns
    /// false for text tables, when the flag is off, or on any read or parse error. The opened
    /// stream stays in m_oFileStream for later per-key reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
        {
            return false;
        }

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            //是原始的带TableAbstract的版本，直接加载抽象信息
            GlobalPK2V2TableAbstract oTableAbstract = new GlobalPK2V2TableAbstract();

            //预留区
            uint nDataDefineBegin = 0;
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nDataDefineBegin, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint nDefineLen = 0;
            os.UnMarshal(ref nDefineLen);
            os.Clear();
            os.Resize(nDefineLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nDataDefineBegin + 4, os.Data(), 0, (int)nDefineLen) != nDefineLen)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // After the data-start offset, key, offset and size triples run to the end of the
            // header block. A repeated key makes Add throw, which lands in the catch and fails the
            // load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint nKey = 0;
                TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref nKey);
                os.UnMarshal(ref tableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref tableAbstractOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, tableAbstractOffsetInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept for per-key reads; because the field is cleared afterwards, a
    /// second call does nothing.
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
    /// In-memory index: m_dwBeginDataOffset is the absolute file position of the data section, and
    /// each entry's offset is relative to it.
    /// </summary>
    public class GlobalPK2V2TableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Null until an index is loaded; once set, it is reused and the index is not read again.
    /// </summary>
    private GlobalPK2V2TableAbstract m_oTableAbstract;
    public GlobalPK2V2TableAbstract TableAbstract
    {
        get { return this.m_oTableAbstract; }
    }
};
