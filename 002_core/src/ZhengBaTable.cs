/*
 * Loads ZhengBaConf records keyed by ZhengBaID, either from a tab-separated text file or from a
 * binary ".bytes" file. It can also write the binary form. For binary files, the static
 * HasTableAbstract flag chooses between two layouts. One layout is a single marshaled map. The
 * other is an index of key, offset and size entries followed by the record data, which lets
 * GetZhengBaConf read one record at a time through a file stream kept open in m_oFileStream. Load
 * only stores settings unless bRealLoad is set. RealLoad and _LoadTableAbstract each try the given
 * file name first and then a name with the table manager's suffix. UnInit closes the kept stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using OBBENOR;

public class ZhengBaTable
{
    /// <summary>
    /// In-memory form of the binary index. m_dwBeginDataOffset is the byte where record data
    /// starts. Each entry's offset is measured from that point.
    /// </summary>
    public class ZhengBaTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Source of the shared COctetsStream buffer "os" and of the file-name suffix. Every load and
    /// save clears that shared buffer, so data placed in it does not survive another call.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded: either m_strFileName or its suffixed form. CreateOctetsFile
    /// appends ".bytes" to this name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// True once every record has been read. While it is true, _RealLoad returns immediately.
    /// </summary>
    private bool m_bRealLoad;
    
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;


    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later.
    /// UnInit closes it.
    /// </summary>
    private FileStream m_oFileStream;
    private ZhengBaTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Cache of loaded records. In the indexed layout it may hold only the keys requested so far.
    /// </summary>
    SortedDictionary<uint, ZhengBaConf> m_oMapCfg = new SortedDictionary<uint, ZhengBaConf>();
    
    /// <summary>
    /// Static, so it selects the binary layout for every ZhengBaTable instance, in both reading and
    /// writing.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads the binary index, trying the plain name and then the suffixed name. It records
    /// whichever name succeeded. Once the index is cached, the first attempt succeeds at once.
    /// </summary>
    bool _LoadTableAbstract()
    {
        //优先使用原始表名
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }

        string filename = "";
        // Builds the suffixed name, using S for the table manager's suffix. "zhengba.txt.bytes"
        // becomes "zhengba_S.txt.bytes", because for ".bytes" the insertion point moves back to
        // the previous dot. "zhengba.bytes" becomes "zhengba_S.bytes", and "zhengba" with no dot
        // becomes "zhengba_S".
        int iFileExtensionPos = m_strFileName.LastIndexOf('.');
        if (iFileExtensionPos >= 0)
        {
            if (m_strFileName.Substring(iFileExtensionPos + 1) == "bytes")
            {
                int newFileExtensionPos = m_strFileName.Substring(0, iFileExtensionPos).LastIndexOf('.');

                if (newFileExtensionPos >= 0)
                {
                    iFileExtensionPos = newFileExtensionPos;
                }
            }

            filename = m_strFileName.Substring(0, iFileExtensionPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFileExtensionPos);
        }
        else
        {
            filename = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(filename))
        {
            m_strRealFileName = filename;

            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Full load. It uses the same plain-then-suffixed name order and name building as
    /// _LoadTableAbstract, but calls _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }

        string filename = "";
        int iFileExtensionPos = m_strFileName.LastIndexOf('.');
        if (iFileExtensionPos >= 0)
        {
            if (m_strFileName.Substring(iFileExtensionPos + 1) == "bytes")
            {
                int newFileExtensionPos = m_strFileName.Substring(0, iFileExtensionPos).LastIndexOf('.');

                if (newFileExtensionPos >= 0)
                {
                    iFileExtensionPos = newFileExtensionPos;
                }
            }

            filename = m_strFileName.Substring(0, iFileExtensionPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFileExtensionPos);
        }
        else
        {
            filename = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(filename))
        {
            m_strRealFileName = filename;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing unless the index has been loaded. In the indexed mode it reports the index
    /// size against the number of records cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return ;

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
    /// Reads every record into m_oMapCfg. The path depends on m_bIsTabFile and then on
    /// HasTableAbstract. An empty file name or unreadable content returns false.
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
                COctetsStream oData = m_oTableMgr.os;
                oData.Clear();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oData))
                {
                    return false;
                }

                try
                {
                    // Non-indexed binary: the whole file is one marshaled map, so it is read and
                    // unmarshaled in one step.
                    oData.UnMarshal(m_oMapCfg);
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("ZhengBaTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    
                    COctetsStream oData = m_oTableMgr.os;
                    oData.Clear();

                    // Indexed binary: the data section runs from m_dwBeginDataOffset to the end of
                    // the file, so its length is the file length minus that offset.
                    uint dwBeginDataOffset = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    oData.Clear();
                    oData.Resize(dwBeginDataOffset);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oData.Data(), 0, (int)dwBeginDataOffset) != (int)dwBeginDataOffset)
                    {
                        CLogProcessor.Instance().LOG_CRI("ZhengBaTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records follow one another as a key and then a ZhengBaConf. When a key
                    // repeats, the first record wins.
                    while (!oData.eos())
                    {
                        uint dwKey = 0;
                        ZhengBaConf obj = new ZhengBaConf();

                        oData.UnMarshal(ref dwKey);
                        oData.UnMarshal(obj);

                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, obj);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
            {
                // The stream is closed once all records are in the map.
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
            return false;

        TxtTabFile csvFile = new TxtTabFile(false);
        bool bRet = csvFile.LoadContent(content);
        if (!bRet)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }


        uint dwLastIndex = 0;
        
        int iRowIndex;
        string cell;
        uint key;
        // The loop clears cell after each row. A row's ZhengBaID is read both as a string, to
        // detect blanks, and as a uint key.
        for (iRowIndex = 0; iRowIndex < csvFile.GetRowCount(); ++iRowIndex, cell = string.Empty)
        {
            csvFile.GetUtf16StringWithoutEmpty(iRowIndex, "ZhengBaID", "", out cell);

            key = 0;
            csvFile.GetUInt32(iRowIndex, "ZhengBaID", 0, out key);

            // A blank ZhengBaID in the first row counts as an empty table and a successful load.
            if (cell == "" && iRowIndex == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            //因为担心旧的CSV里面有对应的key相同的结构，所以会根据层数判断是否需要新建结构

            ZhengBaConf RecordCfg = null;

            // A new record starts when the ID is non-blank and differs from the previous row's
            // key, and the first row always starts one. Blank rows, or rows repeating the previous
            // key, are continuation rows: no fields are read from them. For example, keys 5, 5, 7
            // give two records. Keys 5, 7, 5 fail on the third row.
            if ((cell != "" && dwLastIndex != key) || iRowIndex == 0)
            {
                if (_GetZhengBaConf(key) != null)
                {
                    // The logged line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("ZhengBaTable::Load, Error in line {0}, Key '{1}' already exists!", iRowIndex + 3, key);
                    return false;
                }

                RecordCfg = new ZhengBaConf();

                RecordCfg.m_dwZhengBaID = key;
                csvFile.GetUtf16String(iRowIndex, "ZhengBaBegin", "", out RecordCfg.m_strZhengBaBegin);
                csvFile.GetUtf16String(iRowIndex, "ZhengBaEnd", "", out RecordCfg.m_strZhengBaEnd);
                csvFile.GetUtf16String(iRowIndex, "ZhengBaReset", "", out RecordCfg.m_strZhengBaReset);
                csvFile.GetUInt16(iRowIndex, "ZhengBaDayTimes", 0, out RecordCfg.m_wZhengBaDayTimes);
                csvFile.GetUInt16(iRowIndex, "BeginHour", 0, out RecordCfg.m_wBeginHour);
                csvFile.GetUInt16(iRowIndex, "EndHour", 0, out RecordCfg.m_wEndHour);
                csvFile.GetUInt32(iRowIndex, "ZhengBaUpdateTime", 0, out RecordCfg.m_dwZhengBaUpdateTime);
                csvFile.GetUInt32(iRowIndex, "BossDiedBonusItemID", 0, out RecordCfg.m_dwBossDiedBonusItemID);
                csvFile.GetUInt16(iRowIndex, "BossDiedBonusItemCount", 0, out RecordCfg.m_wBossDiedBonusItemCount);
                csvFile.GetUInt32(iRowIndex, "KillBossExtraBonus", 0, out RecordCfg.m_dwKillBossExtraBonus);
                csvFile.GetUInt32(iRowIndex, "BossBaseHP", 0, out RecordCfg.m_dwBossBaseHP);
                csvFile.GetUInt32(iRowIndex, "AttackBossBonusDropID", 0, out RecordCfg.m_dwAttackBossBonusDropID);
                csvFile.GetUInt16(iRowIndex, "HeroBuffID", 0, out RecordCfg.m_wHeroBuffID);
                csvFile.GetUInt16(iRowIndex, "HeroBuffLevel", 0, out RecordCfg.m_wHeroBuffLevel);
                csvFile.GetUInt16(iRowIndex, "BossBuffID", 0, out RecordCfg.m_wBossBuffID);
                csvFile.GetUInt16(iRowIndex, "BossBuffLevel", 0, out RecordCfg.m_wBossBuffLevel);
                csvFile.GetUInt16(iRowIndex, "BonusAttackLimit", 0, out RecordCfg.m_wBonusAttackLimit);
                csvFile.GetUInt32(iRowIndex, "BossBonusItemID", 0, out RecordCfg.m_dwBossBonusItemID);
                csvFile.GetUInt16(iRowIndex, "BossBonusItemCount", 0, out RecordCfg.m_wBossBonusItemCount);

                m_oMapCfg[RecordCfg.m_dwZhengBaID] = RecordCfg;
            }
            else
            {
                // A continuation row keeps the previous record's key, so dwLastIndex carries
                // forward unchanged.
                key = dwLastIndex;
            }

            RecordCfg = _GetZhengBaConf(key);
            dwLastIndex = RecordCfg.m_dwZhengBaID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the reader, name and format. With bRealLoad false it returns true without touching
    /// the file, and later getters load on demand.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        
        m_bIsTabFile = bIsTabFile;

        if (!bRealLoad || RealLoad())
            return true;

        return false;
    }

    /// <summary>
    /// Converts a loaded tab file into a binary file next to it. It returns false for binary
    /// sources or when loading fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream oData = m_oTableMgr.os;
            oData.Clear();

            // Non-indexed layout: the whole map is marshaled in one piece, matching the first
            // branch of _RealLoad.
            oData.Marshal(m_oMapCfg);

            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oData.Data(), 0, (int)oData.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            //先创建数据部分
            ZhengBaTableAbstract pAbstract = new ZhengBaTableAbstract();

            
            COctetsStream oData = m_oTableMgr.os;
            oData.Clear();

            FileStream stream = null;

            foreach (var item in m_oMapCfg)
            {
                TableAbstractOffsetInfo tmpAbstract = new TableAbstractOffsetInfo();

                // Each record's offset and size are measured within the data buffer, so they are
                // relative to the start of the data section.
                tmpAbstract.m_dwOffset = oData.Size();
                oData.Marshal(item.Key);
                oData.Marshal(item.Value);
                tmpAbstract.m_dwSize = oData.Size() - tmpAbstract.m_dwOffset;

                pAbstract.m_oMapKey2OffsetInfo[item.Key] = tmpAbstract;

            }


            COctetsStream oTmpTable = new COctetsStream();
            // Two uint placeholders are written. dwAbstractCount is the stream size after the
            // first one, which is the byte position where the second one starts.
            uint dwAbstractInfo = 0;
            oTmpTable.Marshal(dwAbstractInfo);
            uint dwAbstractCount = oTmpTable.Size();

            oTmpTable.Marshal(dwAbstractInfo);
            //extract and save the abstract
            foreach (var item in pAbstract.m_oMapKey2OffsetInfo)
            {
                oTmpTable.Marshal(item.Key);
                oTmpTable.Marshal(item.Value.m_dwOffset);
                oTmpTable.Marshal(item.Value.m_dwSize);
            }

            // The first field becomes the length of everything after it, and the second becomes
            // the whole header length, which is where the data begins. _RealLoadTableAbstract
            // reads them in that order. With a 4-byte uint and two index entries of 12 bytes each,
            // the header is 32 bytes, the first field is 28, and the second is 32.
            oTmpTable.Set(dwAbstractCount - 4, oTmpTable.Size() - dwAbstractCount);

            oTmpTable.Set(dwAbstractCount, oTmpTable.Size());

            //save the data
            oTmpTable.PushBack(oData.Data(), oData.Size());

            stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oTmpTable.Data(), 0, (int)oTmpTable.Size());
            stream.Flush();
            stream.Close();

            

        }
        return true;
    }

    /// <summary>
    /// 根据Key来获取整行数据
    /// </summary>
    /// <param name="key">索引节点</param>
    /// <returns>返回为null，则没有所需要的数据</returns>
    public ZhengBaConf GetZhengBaConf(uint key)
    {
        ZhengBaConf value = null;
        // A cached record is returned without any file access.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
            return value;

        // Tab files, and binary files without an index, need a full load before any single lookup.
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

            TableAbstractOffsetInfo info = null;

            // A key missing from the index returns null before any read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
                return null;

            // The result of this read is not checked. On failure the map lookup below returns
            // null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);

        return value;
    }


    /// <summary>
    /// Cache-only lookup that never triggers loading. The tab parser uses it to detect duplicate
    /// keys and to fetch the current record.
    /// </summary>
    ZhengBaConf _GetZhengBaConf(uint key)
    {
        ZhengBaConf value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
            return null;

        return value;
    }

    public SortedDictionary<uint, ZhengBaConf> GetAllZhengBaConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        // Returns the internal map instance itself, so callers see, and can change, the cache. In
        // the indexed mode the full load reads every record first.
        return m_oMapCfg;
    }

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
                return 0;

            // In the indexed mode the count comes from the index, so no records need to be read.
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Reads one record by seeking to m_dwBeginDataOffset plus the entry offset in the kept stream.
    /// It does nothing if the index is missing or the key is already cached.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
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
            COctetsStream oData = m_oTableMgr.os;
            oData.Clear();

            oData.Resize(info.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), oData.Data(), 0, (int)(info.m_dwSize)) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ZhengBaConf obj = new ZhengBaConf();

            // oKey is overwritten with the key stored in the record bytes, and that stored key is
            // the one added to the map.
            oData.UnMarshal(ref oKey);
            oData.UnMarshal(obj);

            m_oMapCfg.Add(oKey, obj);
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Runs only once, because a cached index returns true. It requires HasTableAbstract and a
    /// binary file. On success m_oFileStream stays open for later per-key reads.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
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

            COctetsStream oData = m_oTableMgr.os;
            oData.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
            {
                return false;
            }

            uint pos = 0;

            ZhengBaTableAbstract pAbstract = new ZhengBaTableAbstract();

            oData.Clear();
            oData.Resize(4);
            // The first 4 bytes give the length of the rest of the header. That many bytes are
            // then read starting at byte 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)pos, oData.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwSize = 0;
            oData.UnMarshal(ref dwSize);

            oData.Clear();
            oData.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)pos + 4, oData.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            oData.UnMarshal(ref pAbstract.m_dwBeginDataOffset);

            // After the data offset, the header body holds key, offset and size entries until it
            // ends. A repeated key makes Add throw, which the catch turns into false.
            while (!oData.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();

                oData.UnMarshal(ref key);
                oData.UnMarshal(ref info.m_dwOffset);
                oData.UnMarshal(ref info.m_dwSize);

                pAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }

            m_oTableAbstract = pAbstract;

        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept for per-key reads, through the same file reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }


    public ZhengBaTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
