/*
 * Loads a keyed table of hero configuration records, either by parsing a tab-separated text file
 * or by unmarshalling a binary octets file, and caches them in a map sorted by 16-bit key. Load
 * only stores the manager, reader and file name, so parsing can be deferred until the first
 * accessor runs. When the static HasTableAbstract flag is set, a binary file carries a header
 * index of record offsets: only that header is read, and single records are fetched through a file
 * stream held open until UnInit. CreateOctetsFile writes the parsed map back in whichever binary
 * layout the flag selects. Each loader tries the given name first, then a name with the manager's
 * suffix inserted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;


public class PK2V2HeroTable
{ 
    /// <summary>
    /// Supplies the shared octets stream and the file-name suffix; it is set in Load and must be
    /// set before any load or lookup.
    /// </summary>
    private CTableMgr m_oTableMgr;

    /// <summary>
    /// Filled either wholesale by a full load or one entry at a time by _ReadLoadByKey, so in index
    /// mode it can hold only a subset of the indexed keys.
    /// </summary>
    private SortedDictionary<UInt16, PK2V2HeroCfg> m_oMapCfg = new SortedDictionary<UInt16, PK2V2HeroCfg>();
    private string m_strFileName;
    /// <summary>
    /// Holds whichever name actually loaded, the original or the suffixed one; CreateOctetsFile
    /// builds its output name from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; from then on _RealLoad returns true at once without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;             // 是否是表格文件, 表格文件不支持_ReadLoadByKey函数

    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and read at absolute offsets by _ReadLoadByKey and the
    /// indexed full load.
    /// </summary>
    private FileStream m_oFileStream;
    private PK2V2HeroTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so every table instance shares it: false means a binary file is one marshalled map,
    /// true means a header index followed by records.
    /// </summary>
    public static bool HasTableAbstract = false;

    public class PK2V2HeroTableAbstract
    {
        public uint m_dwBeginDataOffset; // 数据起始位置(包含了表头信息)
        /// <summary>
        /// Each entry gives a record's start relative to m_dwBeginDataOffset and its byte length,
        /// exactly as CreateOctetsFile records them.
        /// </summary>
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Reads only the index header, trying the plain name and then the suffixed name, and records
    /// the name that worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 先用文件名
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = "";
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            // With suffix "sfx": "hero.txt.bytes" moves to the dot before "txt" and gives
            // "hero_sfx.txt.bytes"; "hero.txt" gives "hero_sfx.txt"; "hero" with no dot gives
            // "hero_sfx".
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int nDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (nDotPos >= 0)
                {
                    dotPos = nDotPos;
                }
            }
            strNewFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(dotPos);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // 如果原来的文件找不到，尝试添加后缀名
        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Runs the full parse with the same plain-then-suffixed name fallback as _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        // 先用文件名
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = "";
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int nDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (nDotPos >= 0)
                {
                    dotPos = nDotPos;
                }
            }
            strNewFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(dotPos);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // 如果原来的文件找不到，尝试添加后缀名
        if (_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Appends nothing until an index header has been loaded; in index mode it reports the indexed
    /// key count against the records cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Parses the whole file into m_oMapCfg, choosing the text parser or one of the two binary
    /// layouts; failures return false so RealLoad can try the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)  // strNewFileName是添加后缀名
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if (m_bIsTabFile) 
        {
            string testStr = m_pFileReader.ReadFile(strFileName);
            // A missing or empty text file fails without logging, which lets the caller fall back
            // quietly to the suffixed name.
            if (testStr == null || testStr.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile tabFile = new TxtTabFile(false);
	        if (!tabFile.LoadContent(testStr))
	        {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
	        }

            // Holds the key of the previous row, so a row without its own key can be matched to
            // the record before it.
            ushort wLastKeyID = 0;
            for (int iLine = 0; iLine < tabFile.GetRowCount(); iLine++)
            {
                string strKeyID;
                tabFile.GetUtf16StringWithoutEmpty(iLine, "KeyID", "", out strKeyID);

                ushort keyID = 0;
                tabFile.GetUInt16(iLine, "KeyID", 0, out keyID);



                // A first row with an empty KeyID marks the table as loaded with no records.
                if (strKeyID == "" && iLine == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                PK2V2HeroCfg oCfg = null;
                // A new record is built when the row has a KeyID, when its parsed key differs from
                // the previous row's, or on the first row; otherwise the row counts as part of the
                // previous record and adds nothing.
                if (strKeyID != "" || wLastKeyID != keyID || iLine == 0)
                {
                    // A duplicate key aborts the whole load; rows already added stay in the map
                    // and m_bRealLoad remains false.
                    if (_GetPK2V2HeroCfg(keyID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::Load, Error in line {0}, Key '{1}' already exists!", iLine + 3, keyID);
                        return false;
                    }

                    oCfg = new PK2V2HeroCfg();

                    oCfg.m_wKeyID = keyID;
                    tabFile.GetUInt16(iLine, "HeroID", (ushort)0, out oCfg.m_wHeroID);
                    tabFile.GetUInt16( iLine, "HeroGroup", (ushort)0, out oCfg.m_wHeroGroup );
                    tabFile.GetUInt32( iLine, "HeroWeight", (UInt32)0, out oCfg.m_dwHeroWeight );
                    tabFile.GetUInt16( iLine, "HeroLib", (UInt16)0, out oCfg.m_wHeroLib );

                    m_oMapCfg[oCfg.m_wKeyID] = oCfg;
                }
                else 
                {
                    keyID = wLastKeyID;
                }

                // Re-fetching the record, whether new or continued, makes the next row compare
                // against this row's key.
                oCfg = _GetPK2V2HeroCfg(keyID);
                wLastKeyID = oCfg.m_wKeyID;
            }
        }
        else 
        {
            // The whole-map layout is unmarshalled in one call from the manager's shared stream,
            // which is cleared first because other loads reuse it.
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                if (strFileName != "" && !m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index layout reads the header first, which opens m_oFileStream and
                    // supplies the offset where the records start.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The records run from the data offset to the end of the file; for a 1000-byte
                    // file with offset 48, 952 bytes are read.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream,
                            (int)m_oTableAbstract.m_dwBeginDataOffset,
                            os.Data(), 0,
                            (int)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PK2V2HeroTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is a key followed by its config, the same order CreateOctetsFile
                    // writes them.
                    while (!os.eos())
                    {
                        UInt16 wKeyID = 0;
                        PK2V2HeroCfg oCfg = new PK2V2HeroCfg();

                        
                        os.UnMarshal(ref wKeyID);
                        os.UnMarshal(oCfg);

                        
                            // Keys already fetched one at a time are kept, not replaced.
                            if (!m_oMapCfg.ContainsKey(wKeyID))
                            {
                                m_oMapCfg.Add(wKeyID, oCfg);
                            }
                        
                    }
                }
                catch (Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a binary full load the stream is closed, but the reference stays set.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// With bRealLoad false nothing is read here, and the first accessor call triggers the parse.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;

        m_strFileName = strFileName;

        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return (!bRealLoad || RealLoad());
    }

    public bool CreateOctetsFile()
    {
        // Only tables loaded from tab files are converted; any other table returns false.
        if (!m_bIsTabFile) // 表格文件不能转成Octets文件
        {
            return false;
        }

        // CreateOctetsFile之前真正解析出文件内容
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // CreateOctetsFile时不作判断
        if (!HasTableAbstract)
        {
            // Without the index the entire map is marshalled and written to the real file name
            // plus ".bytes".
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            PK2V2HeroTableAbstract oTableAbstract = new PK2V2HeroTableAbstract();

            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();

            FileStream fs = null;

            // 逻辑数据
            foreach (KeyValuePair<UInt16, PK2V2HeroCfg> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                oInfo.m_dwOffset = osData.Size();
                osData.Marshal(pair.Key);
                osData.Marshal(pair.Value);
                oInfo.m_dwSize = osData.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }

            // 生成最终文件内容
            COctetsStream os = new COctetsStream();

            // 文件标记总长度
            uint dwFilePos = 0;
            // Reserves the first word for the header size; a second word at dwFileInfoPos reserves
            // the data offset. If the index entries take E bytes, the header size becomes 4+E
            // (bytes after the first word) and the data offset becomes 8+E, and
            // _RealLoadTableAbstract reads them back in that order.
            os.Marshal(dwFilePos);
            // 完后再写入
            {
                // 存储标记长度位置
                uint dwFileInfoPos = os.Size();

                // 文件标记
                os.Marshal(dwFilePos);

                // oTableAbstract.m_oMapKey2OffsetInfo
                foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    // One entry per key in ascending key order: key, offset, size.
                    os.Marshal(pair.Key);
                    os.Marshal(pair.Value.m_dwOffset);
                    os.Marshal(pair.Value.m_dwSize);
                }

                // 记录表头长度
                os.Set(dwFileInfoPos - 4, os.Size() - dwFileInfoPos);

                // 记录数据开始位置
                os.Set(dwFileInfoPos, os.Size());

                // 数据内容
                os.PushBack(osData.Data(), osData.Size());


                // 写入文件
                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                // FileMode.Create replaces any existing output file.
                fs.Write(os.Data(), 0, (int)os.Size());
                fs.Flush();
                fs.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record at once; on a miss it either runs the full parse or, in index mode,
    /// reads just that key's record from the open file.
    /// </summary>
    public PK2V2HeroCfg GetPK2V2HeroCfg(UInt16 key)
    {
        PK2V2HeroCfg oCfg = null;
        // A key stored with a null value is treated as a miss.
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
        }

        // Table比较大的情况下，只查找
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // Text tables and the whole-map layout can only be searched after a full parse.
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // Index mode loads the header once, returns null for keys not in the index, and reads
            // only the requested record.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }

            // The map lookup below decides the result, so a failed record read returns null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    // 仅内部使用
    private PK2V2HeroCfg _GetPK2V2HeroCfg(UInt16 key)
    {

        // Unlike the public getter it never triggers loading; the text parser uses it for
        // duplicate and continuation checks.
        PK2V2HeroCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }

        return oCfg;
    }

    public SortedDictionary<UInt16, PK2V2HeroCfg> GetAllPK2V2HeroCfg()
    {
        // 获取所有数据的情况下，只查找自己解析的内容
        if (!m_bRealLoad && !RealLoad())
        {
            // Returns the live map, so callers share the same instance; in index mode this forces
            // a full load of every record.
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Text and whole-map tables count after a full parse; in index mode the count comes from the
    /// header without reading records.
    /// </summary>
    public uint GetCount()
    {
        // 获取所有数据的情况下，只查找自己解析的内容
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
    /// Reads one record at data offset plus record offset; with offset 48, record offset 120 and
    /// size 30, bytes 168 to 197 are read and unmarshalled.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // 如果已经解析了Key的内容，则不继续解析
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
            if (m_pFileReader.ReadFile(m_oFileStream,
                    (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset),
                    os.Data(), 0,
                    (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            PK2V2HeroCfg oCfg = new PK2V2HeroCfg();

            // The key stored at the start of the record replaces oKey before the config is read.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);

            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens the file and parses its header into the index once; later calls return true as soon as
    /// m_oTableAbstract is set.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Table比较大的情况下，打开文件Handle, 只加载文件头
        if (!HasTableAbstract)
        {
            // Without the index flag or for tab files there is no header to read.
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

            // 打开文件
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            // 前面是文件标记
            uint dwFilePos = 0;
            PK2V2HeroTableAbstract oTableAbstract = new PK2V2HeroTableAbstract();

            // 读取表头长度
            os.Clear();
            // The first four bytes hold the header size, counted from offset 4.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFilePos, os.Data(),
                    0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwHeadSize = 0;
            os.UnMarshal(ref dwHeadSize);

            // 读取表头信息
            os.Clear();
            os.Resize(dwHeadSize);
            // The header follows at offset 4; a short read fails the load.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFilePos + 4,
                    os.Data(), 0, (int)dwHeadSize) != dwHeadSize)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header begins with the absolute file offset where the records start.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                UInt16 wKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref wKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(wKey, oInfo);
            }

            // The index is assigned only after the whole header parses, so a failed attempt leaves
            // it null and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream opened for the index through the same reader that opened it, and clears
    /// the reference.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null) 
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
        
    }

    public PK2V2HeroTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

}
