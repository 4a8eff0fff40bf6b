/*
 * Loads the ranked score-level configuration, keyed by minimum score, from either a tab-separated
 * text file or a serialized bytes file, and can write the bytes form from a loaded text table.
 * Load only stores the manager, reader and path; the actual read happens later in RealLoad, which
 * tries the given path and then a variant with the manager's suffix inserted. When the static
 * HasTableAbstract flag is set and the source is a bytes file, the file starts with an index of
 * per-key offsets. In that case the file stream stays open and GetTianTiScoreLevelCfg reads single
 * records on demand instead of the whole table. All reads share the manager's octets stream,
 * clearing it before use, and UnInit closes the stream kept open for per-key reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

//! 排名积分等级
public class TianTiScoreLevelTable
{
    /// <summary>
    /// Records keyed by MinScore, sorted so that iteration and the generated bytes file follow
    /// ascending score. In index mode it holds only the records read so far.
    /// </summary>
    private SortedDictionary<uint, TianTiScoreLevelCfg> m_oMapCfg = new SortedDictionary<uint,TianTiScoreLevelCfg>();

    private CTableMgr m_oTableMgr;

    private String m_strFileName;
    private String m_strRealFileName;
    /// <summary>
    /// Set once the whole table has been loaded, which turns _RealLoad into a no-op afterwards;
    /// per-key reads do not set it.
    /// </summary>
    private bool   m_bRealLoad;
    private bool   m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read from the file
    /// later; UnInit closes it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;

    /// <summary>
    /// Index read from the head of a bytes file; stays null until _RealLoadTableAbstract succeeds
    /// and is reused after that.
    /// </summary>
    private TianTiScoreLevelTableAbstract m_oTableAbstract;

    /// <summary>
    /// Uses the same two-path fallback as RealLoad but loads only the index, remembering which path
    /// worked so later per-key reads use that file.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strFilePath = "";
        // Inserts "_" plus the manager suffix before the extension, e.g. suffix S turns "cfg.txt"
        // into "cfg_S.txt", "cfg.txt.bytes" into "cfg_S.txt.bytes" and "cfg" into "cfg_S".
        int n = m_strFileName.LastIndexOf('.');
        if (n >= 0)
        {
            // A trailing "bytes" extension is treated as part of a double extension, so the suffix
            // goes before the inner one.
            if (m_strFileName.Substring(n + 1) == "bytes")
            {
                int m = m_strFileName.Substring(0, n).LastIndexOf('.');
                if (m >= 0)
                {
                    n = m;
                }
            }
            strFilePath = m_strFileName.Substring(0, n) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(n);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    //! 分析含有摘要信息的文件
    static public bool HasTableAbstract = false;

    /// <summary>
    /// Full load with the same path fallback as _LoadTableAbstract; on success m_strRealFileName
    /// names the file that loaded, which CreateOctetsFile later builds its output name from.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strFilePath = "";
        int n = m_strFileName.LastIndexOf('.');
        if (n >= 0)
        {
            if (m_strFileName.Substring(n + 1) == "bytes")
            {
                int m = m_strFileName.Substring(0, n).LastIndexOf('.');
                if (m >= 0)
                {
                    n = m;
                }
            }
            strFilePath = m_strFileName.Substring(0, n) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(n);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until the index has been loaded. In index mode Total is the number of keys in
    /// the index and Loaded the records read so far, showing how much of the table is in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName
                + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad == true)
            return true;

        if (strFileName == "")
            return false;

        //! 如果文件类型不是tab文件那么读取Octets文件（序列化）
        if (!m_bIsTabFile)
        {
            //! 不支持文件摘要信息
            if (!HasTableAbstract)
            {
                // Without the index the whole bytes file is one serialized map, unmarshalled
                // straight into m_oMapCfg.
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
                    CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Loading the index also opens m_oFileStream, which the read below depends on.
                    if (!this._RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    //! 只读取Table数据部分（序列化内容）
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from the offset stored in the index to end of file,
                    // e.g. a 100-byte file whose data starts at 32 gives 68 bytes.
                    uint dwTableDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwTableDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream,
                                            (int)(m_oTableAbstract.m_dwBeginDataOffset),
                                            os.Data(),
                                            0,
                                            (int)dwTableDataSize) != dwTableDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    UInt32 dwKey = 0;
                    TianTiScoreLevelCfg oCfg;
                    // The data section is back-to-back key and record pairs; if a key repeats, the
                    // first record read is kept.
                    while (!os.eos())
                    {
                        dwKey = 0;
                        oCfg = new TianTiScoreLevelCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oCfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full read the open stream is no longer needed for per-key reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        //! 读入文件
        String content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(String.Empty))
            return false;

        //! 分析tab文件
        TxtTabFile oFile = new TxtTabFile(false);
        if (!oFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwLastKey = 0;
        for (int i = 0; i < oFile.GetRowCount(); ++i)
        {
            string str;
            uint dwKey = 0;
            // MinScore is read twice: as a string to tell an empty cell from a real 0, and as a
            // number to use as the key.
            oFile.GetUtf16StringWithoutEmpty(i, "MinScore", "", out str);
            oFile.GetUInt32(i, "MinScore", 0, out dwKey);

            // An empty MinScore in the first row means the table has no records; it still counts
            // as loaded so it is not retried.
            if (str == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            TianTiScoreLevelCfg rCfg = null;
            // A row starts a new record only when MinScore is present and differs from the
            // previous record's, or on the first row. Rows with an empty MinScore or the same
            // value as the row above add nothing and their other columns are ignored, e.g.
            // MinScore 0, empty, 100 gives records 0 and 100.
            if (((str != "" && dwLastKey != dwKey) || i == 0))
            {
                if (_GetTianTiScoreLevelCfg(dwKey) != null)
                {
                    // A key already seen on an earlier, non-adjacent row fails the whole load; the
                    // reported line is the row index plus three.
                    CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                    return false;
                }

                //! 分析 TianTiScoreLevel
                rCfg = new TianTiScoreLevelCfg();
                rCfg.m_dwMinScore = dwKey;
                oFile.GetUInt32(i, "LevelName", 0, out rCfg.m_dwLevelName);
                oFile.GetUInt32(i, "LevelType", 0, out rCfg.m_dwLevelType);
                oFile.GetUtf16String(i, "LevelDesc", "", out rCfg.m_strLevelDesc);
                oFile.GetUInt32(i, "IconID", 0, out rCfg.m_dwIconID);
                oFile.GetUInt32(i, "LevelUpRewardDropID", 0, out rCfg.m_dwLevelUpRewardDropID);
                oFile.GetUInt32(i, "WinRewardDropID", 0, out rCfg.m_dwWinRewardDropID);
                oFile.GetUInt32(i, "FailRewardDropID", 0, out rCfg.m_dwFailRewardDropID);

                oFile.GetInt32(i, "DamageResist", 0, out rCfg.m_nDamageResist);
                oFile.GetInt32(i, "DamageStrike", 0, out rCfg.m_nDamageStrike);
                m_oMapCfg[rCfg.m_dwMinScore] = rCfg;
            }
            else
            {
                // A continuation row keeps the key of the record above it.
                dwKey = dwLastKey;
            }

            rCfg = _GetTianTiScoreLevelCfg(dwKey);
            // The previous record's key is carried forward for the comparison on the next row.
            dwLastKey = rCfg.m_dwMinScore;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// bIsTabFile chooses text or bytes parsing. With bRealLoad false nothing is read here and
    /// loading is deferred until first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return this.RealLoad();

        return true;
    }

    //! 只支持从txt文件读取,之后生成bytes文件
    public bool CreateOctetsFile()
    {
        // Bytes output can only be produced from a text source.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            // Output path is the file that loaded plus ".bytes", e.g. "cfg.txt" becomes
            // "cfg.txt.bytes".
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write); ;
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            TianTiScoreLevelTableAbstract oTableAbstract = new TianTiScoreLevelTableAbstract();
            COctetsStream oTableData = m_oTableMgr.os;
            oTableData.Clear();
            System.IO.FileStream fs = null;

            //! 生成文件
            foreach (KeyValuePair<uint, TianTiScoreLevelCfg> it in m_oMapCfg)
            {
                // Each record's offset and length are measured from the start of the data section,
                // not from the start of the file.
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                oTableAbstractOffsetInfo.m_dwOffset = oTableData.Size();
                oTableData.Marshal(it.Key);
                oTableData.Marshal(it.Value);
                oTableAbstractOffsetInfo.m_dwSize = oTableData.Size() - oTableAbstractOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oTableAbstractOffsetInfo;
            }

            //! 文件摘要信息
            COctetsStream oFileAbstractData = new COctetsStream();
            // Header layout is a uint index size, a uint data start offset, then key, offset and
            // size triples; the two leading values are written as zero and patched after the
            // triples.
            uint dwTableAbstractSize = 0;
            oFileAbstractData.Marshal(dwTableAbstractSize);
            uint dwIndexBegin = oFileAbstractData.Size();
            oFileAbstractData.Marshal(dwTableAbstractSize);
            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> it in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                oFileAbstractData.Marshal(it.Key);
                oFileAbstractData.Marshal(it.Value.m_dwOffset);
                oFileAbstractData.Marshal(it.Value.m_dwSize);
            }
            //! 写入大小

            oFileAbstractData.Set(dwIndexBegin - sizeof(uint), oFileAbstractData.Size() - dwIndexBegin);
            oFileAbstractData.Set(dwIndexBegin, oFileAbstractData.Size());
            //! 数据部分
            oFileAbstractData.PushBack(oTableData.Data(), oTableData.Size());

            //! 写文件
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oFileAbstractData.Data(), 0, (int)oFileAbstractData.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }


    //! 通过主键Key获取表中的记录
    public TianTiScoreLevelCfg GetTianTiScoreLevelCfg(UInt32 key)
    {
        TianTiScoreLevelCfg table = null;
        // A stored null is treated like a missing entry and falls through to loading.
        if (m_oMapCfg.TryGetValue(key, out table) && table != null)
        {
            //! 如果在内存中那么直接返回
            return table;
        }
        
        //! 检查是否需要全部加载表格数据
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                //! 程序还没加载数据, 需要进行初始化
                if (!RealLoad())
                    return null;
            }
        }
        else
        {
            //! 先记载文件摘要信息
            if (!_LoadTableAbstract())
            {
                return null;
            }
            //! 检查是否包含这个key
            TableAbstractOffsetInfo oOffsetInfo = null;
            // A key absent from the index returns null without reading the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }

            //! 从文件中读取key对应的这份table数据
            _ReadLoadByKey(m_strRealFileName, key);
        }

        table = null;
        m_oMapCfg.TryGetValue(key, out table);
        return table;
    }

    /// <summary>
    /// Plain lookup that never loads; the text parser uses it to detect duplicate keys.
    /// </summary>
    private TianTiScoreLevelCfg _GetTianTiScoreLevelCfg(uint key)
    {
        TianTiScoreLevelCfg table = null;
        if (!m_oMapCfg.TryGetValue(key, out table))
        {
            return null;
        }
        return table;
    }

    //! 获取整张表中的所有数据
    public SortedDictionary<uint, TianTiScoreLevelCfg> GetAllTianTiScoreLevelCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        // Returns the live map, so changes made by the caller change the table itself.
        return m_oMapCfg;
    }

    public UInt32 GetCount()
    {
        // In index mode the count comes from the index, so no records have to be read.
        if (!HasTableAbstract || m_bIsTabFile)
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
        get
        {
            return m_bRealLoad;
        }
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from m_dwBeginDataOffset plus the record's offset, using the size stored in
    /// the index. It needs the index, and with it m_oFileStream, to be loaded already.
    /// </summary>
    private bool _ReadLoadByKey(String strFilePath, uint oKey)
    {
        if (this.m_oTableAbstract == null)
        {
            return false;
        }
        //! 如果已经加载那么返回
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
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset),
                os.Data(), 0,
                (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TianTiScoreLevelCfg oCfg = new TianTiScoreLevelCfg();
            // Each stored record begins with its key, matching the layout CreateOctetsFile writes;
            // the key read overwrites oKey.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fails without touching the file when index mode is off, the source is a text file or the
    /// path is empty.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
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
            //! 开始加载
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            //! 打开文件流
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            //! 读取第一个uint32大小
            uint szIndexBegin = 0;
            TianTiScoreLevelTableAbstract oTableAbstract = new TianTiScoreLevelTableAbstract();
            os.Clear();
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream,
                                       (int)szIndexBegin,
                                       os.Data(), 0,
                                       sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            //! 读取摘要信息大小
            uint dwTableAbstractSize = 0;
            // The first uint gives the size of the rest of the index, used for the second read.
            os.UnMarshal(ref dwTableAbstractSize);
            //! 读取摘要信息
            os.Clear();
            os.Resize(dwTableAbstractSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
                                (int)szIndexBegin + sizeof(uint),
                                os.Data(), 0,
                                (int)dwTableAbstractSize) != dwTableAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            //! 读取数据内容
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTableAbstractOffsetInfo);
            }

            // Assigned only after the whole index parses, so a failure leaves it null and the next
            // call tries again.
            m_oTableAbstract = oTableAbstract;

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Nulls the field after closing, so a second call does nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public TianTiScoreLevelTableAbstract TableAbstract
    {
        get
        {
            return this.m_oTableAbstract;
        }
    }

    /// <summary>
    /// In-memory form of the file index: where the data section begins, plus each key's offset and
    /// size within that section.
    /// </summary>
    public class TianTiScoreLevelTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint,TableAbstractOffsetInfo>();
    }
}
