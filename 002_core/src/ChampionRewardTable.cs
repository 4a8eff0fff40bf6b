/*
 * Holds a lazily loaded table of ChampionReward records keyed by a uint rank and caches them in a
 * sorted dictionary. The records come either from a tab-separated text file or from a binary
 * octets file. Load stores the manager, reader, file name and format; RealLoad or any getter later
 * fills the cache, trying the plain name first and then a variant carrying the manager's suffix.
 * When the static HasTableAbstract is set and the source is binary, a key-to-offset header is read
 * first, its file stream stays open, and GetChampionReward pulls single records on demand until
 * UnInit. CreateOctetsFile turns a loaded text table into a .bytes file, and methods share the
 * manager's os buffer, clearing it before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// Each instance serves one table; Load must run first, since the other methods rely on the
/// manager, reader and file name it stores.
/// </summary>
public class ChampionRewardTable
{
    private CTableMgr       m_oTableMgr  = null;               // 所属的表格管理器
    private string          m_strFileName;                     // 配置文件名(绝对路径)
    private string          m_strRealFileName;                 // 本表格在加载时，真实加载的文件名
    private bool            m_bRealLoad = false;               // 配置文件是否已经加载过了
    private bool            m_bIsTabFile;                      // 是否为 tab 文件，如果不是就是 octets 文件
    private IFileReader     m_pFileReader;                     // 用于读取配置文件用的

    private SortedDictionary<uint, ChampionReward> m_oMapCfg = new SortedDictionary<uint, ChampionReward>();  // 缓存加载后数据

    private FileStream       m_oFileStream = null;               // 当前打开的文件流
    private ChampionRewardTableAbstract m_oTableAbstract = null; // 表格摘要信息

    /// <summary>
    /// Shared by every instance: when true, binary files are read and written with a key-to-offset
    /// header in front of the records, so it must hold the same value when loading and when calling
    /// CreateOctetsFile.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Opens and parses only the header, using the same two-name search as RealLoad; on success
    /// m_strRealFileName records whichever name worked, and later per-key reads and log messages
    /// use that name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 先试 FileName
        if (this._RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 再试 FileName_Param
        string strLoadFileName = "";
        // Builds the fallback name by inserting an underscore and the manager's suffix before the
        // extension. For a name ending in .bytes the insertion point moves back to the previous
        // dot, so with suffix S, b.txt.bytes becomes b_S.txt.bytes, b.txt becomes b_S.txt, and a
        // name without any dot becomes b_S.
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos2 >= 0)
                {
                    dotPos = dotPos2;
                }
            }

            strLoadFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (this._RealLoadTableAbstract(strLoadFileName))
        {
            m_strRealFileName = strLoadFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name, then the suffixed variant derived the same way as in
    /// _LoadTableAbstract; true means the whole table is now cached.
    /// </summary>
    public bool RealLoad()
    {
        // 先试 FileName
        if (this._RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        // 再试 FileName_Param
        string strLoadFileName = "";
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos2 >= 0)
                {
                    dotPos = dotPos2;
                }
            }
            
            strLoadFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (this._RealLoad(strLoadFileName))
        {
            m_strRealFileName = strLoadFileName;
            return true;
        }

        return false;
    }

    //-------------------------------------------------------------------------
    public void ProfileLoaded(StringBuilder sb)
    {
        // Writes nothing unless the header has been loaded, so tables loaded wholesale without a
        // header never appear in the report.
        if (this.m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    //-------------------------------------------------------------------------
    // 真正的加载配置表格
    public bool _RealLoad(string strFileName)
    {
        // 已经加载过了
        if (m_bRealLoad)
        {
            return true;
        }

        // 参数检查
        if (strFileName == "")
        {
            return false;
        }

        // 开始加载
        if (!m_bIsTabFile)
        {
            // Without a header the whole file is one marshalled dictionary, unmarshalled straight
            // into the cache.
            if (!HasTableAbstract)
            {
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
                    CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::Load, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            else
            {
                try
                {
                    // With a header, the header is parsed first (which also opens m_oFileStream),
                    // then everything from m_dwBeginDataOffset to the end of the file is read in
                    // one block.
                    if (!this._RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // The data block length is the file length minus the data start offset; a
                    // 1000-byte file whose header ends at 120 yields 880 bytes read from offset
                    // 120.
                    uint dwBeignReadOffset = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwBeignReadOffset);

                    if ((long)dwBeignReadOffset != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0 ,(int)dwBeignReadOffset))
                    {
                        CLogProcessor.Instance().LOG_CRI("ChampionRewardTableRoleTable::_RealLoad, Load file '{0}' fail", new object[] { strFileName });
                        return false;
                    }

                    // Records are stored as key then value, back to back; keys already cached,
                    // such as ones fetched earlier by _ReadLoadByKey, keep their existing object.
                    while (!os.eos())
                    {
                        uint struKey = 0;
                        ChampionReward struValue = new ChampionReward();

                        os.UnMarshal(ref struKey);
                        os.UnMarshal(struValue);

                        // 加入数据
                        if (!m_oMapCfg.ContainsKey(struKey))
                        {
                            m_oMapCfg.Add(struKey, struValue);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }

            // Closed after a full binary load because every record in the file is now in the
            // cache.
            m_oFileStream?.Close();

            // 设置成已经加载过了
            m_bRealLoad = true;
        }
        else
        {
            // 加载内存中的配置文件
            string strFileContent = m_pFileReader.ReadFile(strFileName);
            // A missing or empty file counts as a failure here, unlike a file whose first row has
            // an empty Rank.
            if (strFileContent == null || strFileContent.Equals(string.Empty))
            {
                return false;
            }

            // 将配置文件解析为文本表格
            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { strFileName });
                return false;
            }

            // Tracks the rank of the previous row so that consecutive rows sharing a rank, or rows
            // with an empty Rank, fold into the record already built.
            uint dwRankLastReadValue = 0;

            // 循环读取表格内容
            for (int i = 0; i < oTabFile.GetRowCount(); i++)
            {
                string backField = "";
                oTabFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out backField);

                uint dwkey = 0;
                oTabFile.GetUInt32(i, "Rank", 0, out dwkey);

                // An empty Rank in the first row means the table has no data; it is marked loaded
                // and succeeds with an empty cache.
                if (backField == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                ChampionReward pChampionReward = null;

                // Because && binds tighter than ||, a new record starts on row 0 or when Rank is
                // non-empty and differs from the previous row's rank. For ranks 1, 1, 2 the second
                // row folds into rank 1 and its other columns are ignored; for ranks 1, 2, 1 the
                // third row hits the duplicate check and the whole load fails.
                if (backField != "" && dwRankLastReadValue != dwkey || i == 0)
                {
                    if (_GetChampionReward(dwkey) != null)
                    {
                        // The reported line is the row index plus three.
                        CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::Load, Error in line {0}, Key '{1}' already exists!", new object[] { i + 3, dwkey });
                        return false;
                    }

                    pChampionReward = new ChampionReward();
                    // 获取数据
                    pChampionReward.m_dwRank = dwkey;

                    pChampionReward.m_dwPersonalDropID = 0;
                    oTabFile.GetUInt32(i, "PersonalDropID", 0, out pChampionReward.m_dwPersonalDropID);

                    pChampionReward.m_dwServerDropID = 0;
                    oTabFile.GetUInt32(i, "ServerDropID", 0, out pChampionReward.m_dwServerDropID);

                    pChampionReward.m_dwGambleDropID = 0;
                    oTabFile.GetUInt32(i, "GambleDropID", 0, out pChampionReward.m_dwGambleDropID);

                    pChampionReward.m_strMatchName = "";
                    oTabFile.GetUtf16String(i, "MatchName", "", out pChampionReward.m_strMatchName);

                    pChampionReward.m_strClientMatchName = "";
                    oTabFile.GetUtf16String(i, "ClientMatchName", "", out pChampionReward.m_strClientMatchName);

                    this.m_oMapCfg[pChampionReward.m_dwRank] = pChampionReward;
                }
                else
                {
                    // Continuation rows reuse the previous rank so the lookup below finds the
                    // record already in the cache.
                    dwkey = dwRankLastReadValue;
                }

                pChampionReward = _GetChampionReward(dwkey);
                dwRankLastReadValue = pChampionReward.m_dwRank;
            }

            // 设置成已经加载过了
            m_bRealLoad = true;
        }

        return true;
    }

    //-------------------------------------------------------------------------
    // 加载配置表格
    // 本接口会开辟空间，并设置 FileName, pFileReader
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores settings; with bRealLoad false nothing is read until RealLoad or a getter
        // asks for data.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return this.RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Converts a tab-sourced table to a binary file named m_strRealFileName plus .bytes, so b.txt
    /// produces b.txt.bytes; it returns false for tables that are already binary and loads the text
    /// first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        // 如果我们是以 Octets 格式存储的， 那么什么都不做
        if (!m_bIsTabFile)
        {
            return false;
        }

        // 如果还没有加载，那么先加载
        if (!m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return false;
            }
        }

        // 打开文件
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // Without a header the file holds just the marshalled dictionary, the same form
            // _RealLoad unmarshals.
            os.Marshal(m_oMapCfg);

            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes",
                FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)(os.Size()));
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            ChampionRewardTableAbstract tableAbstract = new ChampionRewardTableAbstract();
            COctetsStream dataStream = m_oTableMgr.os;
            dataStream.Clear();
            FileStream fileStream = null;

            // 填充持久对象
            foreach (KeyValuePair<uint, ChampionReward> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                tableAbstractOffsetInfo.m_dwOffset = dataStream.Size();
                dataStream.Marshal(pair.Key);
                dataStream.Marshal(pair.Value);
                tableAbstractOffsetInfo.m_dwSize = dataStream.Size() - tableAbstractOffsetInfo.m_dwOffset;

                tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = tableAbstractOffsetInfo;
            }

            {
                // The output is a four-byte header length, the data start offset, then key, offset
                // and size triples, followed by the data block; _RealLoadTableAbstract reads it
                // back in that order.
                COctetsStream overStream = new COctetsStream();

                // 先写入占位内容
                {
                    UInt32 dwPlaceHolder = 0;
                    overStream.Marshal(dwPlaceHolder);

                    // 表头内容序列化
                    {
                        // 写入表头序列化数据结构
                        {
                            UInt32 dwCalculateableBeginUsePos = overStream.Size();

                            overStream.Marshal(dwPlaceHolder);
                            foreach (var pair in tableAbstract.m_oMapKey2OffsetInfo)
                            {
                                overStream.Marshal(pair.Key);

                                overStream.Marshal(pair.Value.m_dwOffset);
                                overStream.Marshal(pair.Value.m_dwSize);
                            }
                            // Both placeholders are patched once the header size is known: the
                            // first word gets the byte count after it, the second gets the total
                            // header size, which is where data begins. If the triples take E
                            // bytes, they become 4 + E and 8 + E.
                            overStream.Set(dwCalculateableBeginUsePos - 4, overStream.Size() - dwCalculateableBeginUsePos);
                            overStream.Set(dwCalculateableBeginUsePos, overStream.Size());

                            overStream.PushBack(dataStream.Data(), dataStream.Size());

                            fileStream = new FileStream(m_strRealFileName + ".bytes",
                                FileMode.Create, FileAccess.Write);
                            fileStream.Write(overStream.Data(), 0, (int)(overStream.Size()));
                            fileStream.Flush();
                            fileStream.Close();
                        }

                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record at once; otherwise it either loads the whole table or, in header
    /// mode for binary files, loads the header and reads just this key's bytes. It returns null
    /// when loading fails or the key is absent.
    /// </summary>
    public ChampionReward GetChampionReward(uint key)
    {
        ChampionReward pChampionReward = null;

        if (this.m_oMapCfg.TryGetValue(key, out pChampionReward))
        {
            if (pChampionReward != null)
            {
                return pChampionReward;
            }
        }

        // 没有加载，先加载
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo tableAbstractOffsetInfo = null;

            // Keys missing from the header return null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableAbstractOffsetInfo))
            {
                return null;
            }

            this._ReadLoadByKey(m_strRealFileName, key);
        }
        
        pChampionReward = null;
        this.m_oMapCfg.TryGetValue(key, out pChampionReward);

        return pChampionReward;
    }

    /// <summary>
    /// Looks only at the cache and never triggers loading, which the text parser relies on while it
    /// is still filling the cache.
    /// </summary>
    private ChampionReward _GetChampionReward(uint key)
    {
        ChampionReward pChampionReward = null;

        // 查询
        if (!this.m_oMapCfg.TryGetValue(key, out pChampionReward))
        {
            return null;
        }

        return pChampionReward;
    }

    /// <summary>
    /// Forces a full load and returns the live cache itself rather than a copy, so callers' changes
    /// alter the table; it returns null if loading fails.
    /// </summary>
    public SortedDictionary<uint , ChampionReward> GetAllChampionReward()
    {
        if (!m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        return this.m_oMapCfg;
    }

    /// <summary>
    /// In header mode the count comes from the header alone without reading any record; otherwise
    /// the whole table is loaded first, and 0 is returned if that fails.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // 没有加载
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!this._LoadTableAbstract())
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
            return this.m_bRealLoad;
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
    /// Reads one record at the header's offset, which is relative to m_dwBeginDataOffset, so with a
    /// data start of 120 and an offset of 40 the read begins at file position 160 and spans
    /// m_dwSize bytes. It needs the header parsed and m_oFileStream open.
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

        TableAbstractOffsetInfo tableAbstractOffsetInfo = null;

        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tableAbstractOffsetInfo))
        {
            return false;
        }
        
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Clear();
            os.Resize(tableAbstractOffsetInfo.m_dwSize);

            if ((long)tableAbstractOffsetInfo.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)tableAbstractOffsetInfo.m_dwSize))
            {
                CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_ReadLoadByKey, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }

            ChampionReward struValue = new ChampionReward();

            // The key stored in the record is read over oKey before the value, matching the
            // key-then-value order written by CreateOctetsFile.
            os.UnMarshal(ref oKey);
            os.UnMarshal(struValue);

            // 加入数据
            m_oMapCfg.Add(oKey, struValue);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[] { strFilePath, oKey });
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true at once if a header is already parsed, whichever path is passed; otherwise it
    /// requires header mode, a binary source and a non-empty path.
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
            // 开始加载
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The stream opened here stays in m_oFileStream for later per-key reads and is
            // released by UnInit or after a full load.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwBeignReadOffset = 0;

            ChampionRewardTableAbstract tableAbstract = new ChampionRewardTableAbstract();

            os.Clear();
            // The first four bytes give the length of the rest of the header, which is then read
            // from offset 4 in one piece.
            os.Resize(4);
            if ((long)4 != m_pFileReader.ReadFile(m_oFileStream, (int)dwBeignReadOffset, os.Data(), 0, 4))
            {
                CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_LoadTableAbstract4, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            uint Tsize = 0;
            os.UnMarshal(ref Tsize);

            os.Clear();
            os.Resize(Tsize);
            if ((long)Tsize != m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeignReadOffset + 4), os.Data(), 0, (int)Tsize))
            {
                CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_LoadTableAbstract5, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }

            // The buffer now holds the data start offset followed by key, offset and size triples
            // up to its end.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                uint struKey = 0;
                TableAbstractOffsetInfo struValue = new TableAbstractOffsetInfo();

                os.UnMarshal(ref struKey);
                os.UnMarshal(ref struValue.m_dwOffset);
                os.UnMarshal(ref struValue.m_dwSize);

                // 加入数据
                tableAbstract.m_oMapKey2OffsetInfo.Add(struKey, struValue);
            }
            // The header is stored only after every triple has parsed, so a failure part way
            // leaves m_oTableAbstract null and a later call tries again.
            m_oTableAbstract = tableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ChampionRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
            return false;
        }


        return true;
    }

    public void UnInit()
    {
        // Closes the stream kept open for on-demand reads through the file reader and clears the
        // field; with no stream open it does nothing.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public ChampionRewardTableAbstract TableAbstract
    {
        get { return this.m_oTableAbstract;}
    }

    /// <summary>
    /// Parsed header of a binary file: where the data block starts and, per key, the record's
    /// offset within that block and its length in bytes.
    /// </summary>
    public class ChampionRewardTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;                    // 数据起始偏移位置
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>(); // 查询 Key -> 物理信息
    }
}
