/*
 * Holds the ChampionHero records, keyed by uint, from either a tab-separated text table or a
 * binary octets file, and can turn a loaded text table into a ".bytes" file. The static
 * HasTableAbstract switch selects the binary layout for both reading and writing: one marshaled
 * map, or an index header of key/offset/size entries followed by a data area. With the index,
 * single records are read on demand from a file stream that stays open, and the whole table is
 * loaded only when asked. Load stores the settings; the getters then load on first use. When the
 * given path fails, a language-suffixed path is tried.
 */
using OBBENOR;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ChampionHero表
/// </summary>
public class ChampionHeroTable
{
    /// <summary>
    /// Cache of loaded records; with the indexed layout it may hold only the keys fetched so far.
    /// </summary>
    private SortedDictionary<uint, ChampionHero> m_oMapCfg = new SortedDictionary<uint, ChampionHero>();
    /// <summary>
    /// Supplies the shared COctetsStream buffer "os" and the language filename suffix; each use
    /// clears the buffer first, so nothing in it survives between calls.
    /// </summary>
    CTableMgr m_oTableMgr = null;
    string m_strFileName = null;
    /// <summary>
    /// The path that actually loaded, either m_strFileName or its language-suffixed form;
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    string m_strRealFileName = null;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; later _RealLoad calls then return at once.
    /// </summary>
    bool m_bRealLoad = false;
    bool m_bIsTabFile = false;                       //是否是文表记录
    IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and read by _ReadLoadByKey for per-key loads of the indexed
    /// layout.
    /// </summary>
    System.IO.FileStream m_oFileStream = null;
    ChampionHeroTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Loads only the index header, trying the plain name first and then the language-suffixed
    /// name, and records whichever succeeded in m_strRealFileName.
    /// </summary>
    bool _LoadTableAbstract()
    {
        //从文件加载
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        //如果加载不成功，则尝试加载语言版本的文件
        string strFilePath = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            //兼容bytes
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                // For "hero.txt.bytes" with suffix "en", i moves back to the dot before "txt",
                // giving "hero_en.txt.bytes"; for "hero.txt" the result is "hero_en.txt".
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            strFilePath = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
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

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but loads the full table through _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        //尝试加载文件
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        //如果加载不成功，则尝试加载语言版本的文件
        string strFilePath = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            //兼容bytes
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            strFilePath = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            // A name with no dot simply gets the suffix appended, e.g. "hero" becomes "hero_en".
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
    /// 统计资料
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        // Writes nothing until an index header has been loaded, so a table read without the
        // indexed layout reports nothing here.
        if (m_oTableAbstract == null)
        {
            return;
        }
        // Total counts the index entries and Loaded counts the records fetched so far, showing how
        // much of a lazily read table is in memory.
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName 
                + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() 
                + " Loaded=" + (m_oMapCfg.Count).ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + (m_oMapCfg.Count).ToString() + "\n");
        }
    }

    /// <summary>
    /// Loads every record from strFileName into m_oMapCfg, choosing the whole-map binary, indexed
    /// binary or text table path from m_bIsTabFile and HasTableAbstract; returns false on a missing
    /// file or parse error.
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
                //整个表加载
                COctetsStream os = m_oTableMgr.os;
                // The shared buffer may still hold data from another table, so it is emptied
                // before the file is read into it.
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e) {
                    CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else {
                try {
                    //Key对应表的加载
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the start of the data area to the end of the file is read in
                    // one block.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ChampionHeroTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while(!os.eos()) {
                        uint key = 0;
                        ChampionHero oCfg = new ChampionHero();
                        os.UnMarshal(ref key);
                        os.UnMarshal(oCfg);
                        // Each record in the data area is a key followed by its ChampionHero; when
                        // a key repeats, the first record is kept and later ones are parsed but
                        // dropped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, oCfg);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is closed only after a whole-table load; per-key reads in _ReadLoadByKey
            // read from this same stream.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text table path: an empty or unreadable file counts as failure, not as an empty table.
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        uint dwPreKey = 0;
        for (int iRow = 0; iRow < oTabFile.GetRowCount(); iRow++)
        {
            uint oKey = 0;
            string _strKey;
            oTabFile.GetUtf16StringWithoutEmpty(iRow, "ChampionID", "", out _strKey);
            oTabFile.GetUInt32(iRow, "ChampionID", 0, out oKey);
            // A blank ChampionID in the first row is taken as an empty table and still marks the
            // load done.
            if (_strKey == "" && iRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            ChampionHero oCfg = null;
            // A row starts a new record when its ChampionID is non-blank and differs from the
            // previous row's key; the first row always starts one. For keys 5, blank, 5, 7, rows 0
            // and 3 create records and rows 1 and 2 continue record 5.
            if ((_strKey != "" && dwPreKey != oKey) || iRow == 0)
            {
                if (_GetChampionHero(oKey) != null) {
                    // A key that starts a new record but is already in the map fails the whole
                    // load; the logged line is iRow + 3.
                    CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, oKey);
                    return false;
                }
                oCfg = new ChampionHero();
                oCfg.m_dwChampionID = oKey;
                string strVec;
                oTabFile.GetUtf16StringWithoutEmpty(iRow, "HeroList", "", out strVec);
                // HeroList is a '|' separated list parsed into m_oHeroList; a value that fails to
                // parse fails the load.
                if(!StringUtility.ToArray(strVec, '|', oCfg.m_oHeroList)){
                    CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::Load, Column name 'HeroList' is error in Row {0}!", iRow + 3);
                    return false;
                }
                m_oMapCfg[oCfg.m_dwChampionID ] = oCfg;
            }
            else {
                // Continuation rows add no fields; they keep the previous key so the next row
                // compares against it.
                oKey = dwPreKey;
            }
            oCfg = _GetChampionHero(oKey);
            dwPreKey = oCfg.m_dwChampionID;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Only stores the reader, name and format; with bRealLoad false, loading is left to the first
    /// getter call. bIsTabFile defaults to the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }

    /// <summary>
    /// 生成二进制文件
    /// </summary>
    public bool CreateOctetsFile()
    {
        // Only a text-table source can be converted, because the output is produced from the
        // parsed text rows.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Without the index layout the whole sorted map is marshaled in one piece, which matches
        // the whole-map read in _RealLoad.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else {
            ChampionHeroTableAbstract TableAbstract = new ChampionHeroTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            //基本部分
            foreach (KeyValuePair<uint, ChampionHero> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo;
                oInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data area, and each entry spans the key
                // plus its record, matching what _ReadLoadByKey reads back.
                oInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                TableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }
            {
                COctetsStream os1 = new COctetsStream();
                //Abstract
                //1、空的UInt32
                {
                    // Header layout: a uint with the size of the rest of the header, a uint with
                    // the data area's file offset, then one key/offset/size triple per record,
                    // then the data area.
                    uint dwTemp = 0;
                    os1.Marshal(dwTemp);
                    //2、记下当前位置
                    uint dwTemp1 = (uint)os1.Size();
                    //3、补足空的UInt32位置
                    os1.Marshal(dwTemp);

                    // Entries are written in sorted key order because the index map is a
                    // SortedDictionary.
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in TableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os1.Marshal(pair.Key);
                        os1.Marshal(pair.Value.m_dwOffset);
                        os1.Marshal(pair.Value.m_dwSize);
                    }
                    //4、将Abstract的SIZE填入
                    os1.Set(dwTemp1 - 4, (uint)os1.Size() - dwTemp1);
                    //5、基本数据区偏移地址
                    os1.Set(dwTemp1, (uint)os1.Size());
                    //6、基本数据区
                    os1.PushBack(os.Data(), (uint)os.Size());

                    // With two records and 4-byte uints, as the reader's 4-byte first read
                    // requires, the header is 4 + 4 + 2*12 = 32 bytes, so the size field holds 28
                    // and the data offset holds 32.
                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(os1.Data(), 0, (int)os1.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if present; otherwise, with the indexed binary layout, loads the
    /// index and just this key's record, and in every other case loads the whole table. Returns
    /// null when the key is absent or loading fails.
    /// </summary>
    public ChampionHero GetChampionHero(uint key)
    {
        ChampionHero oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
        }
        //没有加载整表且不是加载的文表
        if (HasTableAbstract && !m_bIsTabFile)
        {
            //先加载抽象表
            if (!_LoadTableAbstract())
            {
                return null ;
            }
            // A key missing from the index is reported as null without touching the file.
            TableAbstractOffsetInfo oInfo = null;
            //在抽象表里面搜索
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            //执行单个加载
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else {
            //需要加载整表
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        // The result of the per-key read is not checked; the final map lookup decides whether a
        // record is returned.
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    ChampionHero _GetChampionHero(uint key)
    {
        ChampionHero oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

    /// <summary>
    /// Forces a full load and returns the internal map object itself, so changes made by the caller
    /// change this table's data.
    /// </summary>
    public SortedDictionary<uint, ChampionHero> GetAllChampionHero()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// For the indexed binary layout the count comes from the index without loading any records;
    /// otherwise the whole table is loaded and counted.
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

    /// <summary>
    /// Static, so one setting applies to every instance and selects both the binary layout read and
    /// the one CreateOctetsFile writes.
    /// </summary>
    static public bool HasTableAbstract = false;

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    //加载某一个Key的记录
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the index already loaded and m_oFileStream open; GetChampionHero ensures both
        // through _LoadTableAbstract before calling.
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            // The record is read at its absolute file position, i.e. the data area's start plus
            // the entry's relative offset.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            ChampionHero oCfg = new ChampionHero();
            // The key stored in the record overwrites oKey, so the map is filled under the key
            // found in the file.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    //加载抽象表
    bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once an index is loaded, any later call returns true whatever path it is given, so the
        // name fallback applies only to the first successful load.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Only indexed binary files have a header; whole-map binaries and text tables report no
        // index.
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
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwOffset = 0;
            ChampionHeroTableAbstract TableAbstract = new ChampionHeroTableAbstract();
            //首先读取抽象表部分的大小
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the size of the header part that follows them.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);
            //读取抽象表部分
            os.Clear();
            os.Resize(dwSize);
            // The header body starts at byte 4: first the data area offset, then triples until the
            // buffer is exhausted.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                // Add throws on a repeated key, which lands in the catch below and fails the whole
                // index load.
                TableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }
            m_oTableAbstract = TableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("ChampionHeroTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    public void UnInit()
    {
        // Closes the stream left open for per-key reads; nulling it makes a second UnInit a no-op.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public ChampionHeroTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// 记录表抽象对象
    /// </summary>
    /// 
    public class ChampionHeroTableAbstract
    {
        /// <summary>
        /// Absolute file position where the data area starts, i.e. the total header length.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        /// <summary>
        /// Maps each key to its record's offset within the data area and its size in bytes,
        /// covering the key plus the record.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    };
}
