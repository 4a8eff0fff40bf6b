/************************************************************
生成的CS文件 以下代码不再自动生成
使用表格工具自动生成内容
非专业人士不要随意修改
使否自动生成以下代码
************************************************************/
using System;
using System.Collections.Generic;

// ********************************************** 
// CfgGuildWarWinRewardTable 表管理类定义

//********************************************** 
public class GuildWarWinRewardTable
{
    ////////////////私有成员////////////////////
    CTableMgr                                      m_oTableMgr;                // 表管理器
    /// <summary>
    /// Name passed to Load. RealLoad and _LoadTableAbstract try it as given first, then a variant
    /// with the manager's suffix inserted before the extension.
    /// </summary>
    string                                         m_strFileName;
    /// <summary>
    /// Set only after a load succeeds. CreateOctetsFile writes to this name plus ".bytes", so the
    /// generated file sits beside whichever variant was actually read.
    /// </summary>
    string                                         m_strRealFileName;          // 实际加载的文件名
    /// <summary>
    /// True once every record is in m_oMapCfg. After that, _RealLoad returns at once. Per-key reads
    /// through _ReadLoadByKey never set it.
    /// </summary>
    bool                                           m_bRealLoad;                // 
    /// <summary>
    /// Chooses the source format: true parses a tab-separated text table, false reads a marshalled
    /// binary file. Load defaults it to true.
    /// </summary>
    bool                                           m_bIsTabFile;               //
    /// <summary>
    /// All file access goes through this reader: reading whole files, opening the indexed file, and
    /// reading byte ranges from it.
    /// </summary>
    OBBENOR.IFileReader                             m_pFileReader;              //
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so later per-key reads can seek into the data
    /// block. _RealLoad closes it after a full indexed load; UnInit closes it through the reader
    /// and clears the field.
    /// </summary>
    System.IO.FileStream                           m_oFileStream;              //
    /// <summary>
    /// Records keyed by match count. The sorted map makes enumeration ascending by key, so
    /// CreateOctetsFile writes the index and data blocks in key order.
    /// </summary>
    System.Collections.Generic.SortedDictionary<uint, GuildWarWinRewardCfg>    m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, GuildWarWinRewardCfg>();
    /// <summary>
    /// Parsed index of the binary file: data-block start plus each key's offset and size. Stays
    /// null until a header load succeeds.
    /// </summary>
    GuildWarWinRewardTableAbstract                 m_oTableAbstract;           //
    /// <summary>
    /// Static, so one setting governs every instance. When true, binary files are read and written
    /// in the indexed layout that allows loading single records; when false, the whole map is
    /// marshalled as one blob.
    /// </summary>
    public static bool                             HasTableAbstract;

    //********************************************** 
    // 读取抽象表
    //********************************************** 
    private bool _LoadTableAbstract()
    {

        // The exact name is tried first. The suffixed name below is tried only if that fails, so a
        // plain file wins when both exist.
        if (_RealLoadTableAbstract(m_strFileName))
        {

            m_strRealFileName                           = m_strFileName;
            return true;
        }


        string strFilePath                                  = "";
        // Builds the suffixed name from the last dot. For suffix "ios": "Guild.txt" becomes
        // "Guild_ios.txt", and "Guild" with no dot becomes "Guild_ios".
        int iIndex                                          = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {

            // For a ".bytes" file the suffix goes before the previous extension instead.
            // "Guild.txt.bytes" with suffix "ios" becomes "Guild_ios.txt.bytes", because the
            // search moves back to the earlier dot.
            if (m_strFileName.Substring(iIndex + 1)         =="bytes")
            {

                int iIndex1                                 = m_strFileName.Substring(0,iIndex).LastIndexOf('.');
                if (iIndex1 >= 0)
                    iIndex                                  = iIndex1;
            }

            // Substring(iIndex) keeps the dot, so the extension chain after the insertion point is
            // carried over unchanged.
            strFilePath                                     = m_strFileName.Substring(0,iIndex) + "_"+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {

            strFilePath                                     = m_strFileName + "_"+ m_oTableMgr.m_strTableFileNameSuffix;            
        }

        // 可能是加了平台的后缀或方案的后缀
        if (_RealLoadTableAbstract(strFilePath))
        {

            m_strRealFileName                               = strFilePath;
            return true;
        }

        // Both names failed, so m_strRealFileName is left untouched and callers get false.
        return  false;
    }

    //********************************************** 
    // 载入
    //********************************************** 
    public bool RealLoad()
    {

        // Same two-step name fallback as _LoadTableAbstract, but _RealLoad loads every record
        // instead of only the index.
        if (_RealLoad(m_strFileName))
        {

            m_strRealFileName                           = m_strFileName;
            return true;
        }
        

        string strFilePath                        = "";
        int iIndex                                = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {

            if (m_strFileName.Substring(iIndex + 1)=="bytes")
            {

                int iIndex1                       = m_strFileName.Substring(0,iIndex).LastIndexOf('.');
                if (iIndex1 >= 0)
                    iIndex                      = iIndex1;
            }

            // Example: "Reward.bytes" has no earlier dot, so iIndex stays on ".bytes" and the
            // result is "Reward_ios.bytes" for suffix "ios".
            strFilePath                         = m_strFileName.Substring(0,iIndex) + "_"+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {

            strFilePath                         = m_strFileName + "_"+ m_oTableMgr.m_strTableFileNameSuffix;            
        }

        // 可能是加了平台的后缀或方案的后缀
        if (_RealLoad(strFilePath))
        {

            m_strRealFileName                   = strFilePath;
            return true;
        }

        return  false;
    }

    //********************************************** 
    //
    //********************************************** 
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {

        // Writes nothing unless an index has been loaded, so tab-file tables and tables not yet
        // opened in indexed mode add no line.
        if (m_oTableAbstract != null)
        {

            if (HasTableAbstract)
            {

                // Total is the number of keys in the file index and Loaded is how many records are
                // cached so far. For example, Total=40 Loaded=3 after three lookups by key.
                sb.Append(string.Format("FileName={0} Total={1} Loaded={2}\n",m_strFileName,m_oTableAbstract.m_oMapKey2OffsetInfo.Count,m_oMapCfg.Count)); 
            }
            else
            {

                sb.Append(string.Format("FileName={0} Loaded={1}\n",m_strFileName,m_oMapCfg.Count)); 
            }
        }
    }

    //********************************************** 
    // 载入
    //********************************************** 
    public bool _RealLoad(string strFileName)
    {

        // Once all records are loaded, any later call, whatever the name, reports success without
        // touching the disk.
        if (m_bRealLoad)
        {

            return true;
        }

        if ("" == strFileName)
        {

            return false;
        }

        // Binary path. Both layouts below end by closing the stream and marking the table fully
        // loaded.
        if (!m_bIsTabFile)
        {

            if (!HasTableAbstract)
            {

                // 分段加载   当规则没有改变的时候AllInOne表格优先从预处理阶段生成的预处理文件读取
                COctetsStream os                                = m_oTableMgr.os;
                // The stream belongs to the table manager and is reused as scratch space, so it is
                // cleared before every read and its earlier contents are lost.
                os.Clear();
                
                // 从文件读出来的优先
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {

                    return false;
                }
                
                try
                {

                    // In the non-indexed layout the whole file is one marshalled map, so a single
                    // UnMarshal fills m_oMapCfg.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {

                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
                    return false;
                }
            }
            else
            {

                try
                {

                    // 读取表头              
                    if (!_RealLoadTableAbstract(strFileName))
                    {

                        return false;
                    }
                    
                    // 分段加载   当规则没有改变的时候AllInOne表格优先从预处理阶段生成的预处理文件读取
                    COctetsStream os                                = m_oTableMgr.os;
                    os.Clear();
                    
                    // 再加载文件后面的内容
                    uint dwBufferLen                                = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    
                    // 读取数据块
                    os.Clear();
                    os.Resize(dwBufferLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwBufferLen) != dwBufferLen)
                    {

                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTableRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
                        return false;
                    }                                   
                    
                    // The data block is a plain run of key and record pairs, consumed until the
                    // stream is exhausted.
                    while (!os.eos())
                    {

                        uint dwKey                              = 0;
                        GuildWarWinRewardCfg                    v                   = new GuildWarWinRewardCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(v);
                        // Records already cached by an earlier per-key read are kept; the copy
                        // read here is dropped.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {

                            m_oMapCfg.Add(dwKey,v);
                        }
                    }
                }
                catch (System.Exception)
                {

                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
            {

                m_oFileStream.Close();
            }
            m_bRealLoad                                             = true;
            return true;
        }

        // Text path: the whole file is read as a string. A null or empty result means failure,
        // with nothing logged.
        string strContent                     = m_pFileReader.ReadFile(strFileName);
        if (null == strContent || strContent.Equals(string.Empty))
        {

            return  false;
        }

        OBBENOR.TxtTabFile txtTabFile        = new OBBENOR.TxtTabFile(false);
        if (!txtTabFile.LoadContent(strContent))
        {

            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // 读取每行
        uint dwCurrentRowKey            = 0;
        // Consecutive rows make up one record. A row with a new MatchCount starts a record; a row
        // with a blank MatchCount adds its item to the current record. Rows 1(item A), blank(item
        // B), 2(item C) give key 1 with A and B, and key 2 with C.
        for (int i = 0; i < txtTabFile.GetRowCount(); i++)
        {

            string                                 szValue;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "MatchCount", "", out szValue);
                
            uint val                        = 0;
            txtTabFile.GetUInt32(i, "MatchCount", 0, out val);
            // A blank MatchCount in the first row means the table holds no data rows, and loading
            // still succeeds with an empty map.
            if (szValue == "" && i == 0)
                break;
            GuildWarWinRewardCfg info       = null;

            // A row starts a new record if it has a non-blank key that differs from the previous
            // row's key. A repeated key in the very next row is merged into the same record rather
            // than rejected.
            if ((szValue != "" && dwCurrentRowKey != val) || i == 0)
            {

                // A key that reappears after a different key is a duplicate, and the whole load
                // fails. The logged line is the row index plus 3.
                if(_GetGuildWarWinRewardCfg(val) != null)
                {

                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::Load, Error in line {0}, Key '{1}' already exists!",(i + 3),val);
                    return false;
                }

                info = new GuildWarWinRewardCfg();
                info.m_dwMatchCount = val;
                txtTabFile.GetUInt32(i, "Gold", 0, out info.m_dwGold);
                txtTabFile.GetUInt32(i, "YuanBao", 0, out info.m_dwYuanBao);
                // Gold and YuanBao are read only from the row that starts a record; on
                // continuation rows those columns are ignored.
                m_oMapCfg[info.m_dwMatchCount]                  = info;
            }
            else
            {

                // Continuation row: val still holds whatever GetUInt32 returned for the blank
                // cell, so it is replaced with the current record's key before the lookup.
                val                                         = dwCurrentRowKey;
            }
            info                                            = _GetGuildWarWinRewardCfg(val);

            // 读取子列 ItemID(uint32)    ItemCount         
            bool bFindSubKey                                = false;
            uint dwSubKey                                   = 0;
            {
                string                                 szSubValue;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", "", out szSubValue);
                // The item columns are optional on every row. A blank ItemID adds nothing, so a
                // record can have no items.
                bFindSubKey = szSubValue != "";
            }
            if (bFindSubKey)
            {
                {
                    txtTabFile.GetUInt32(i, "ItemID", 0, out dwSubKey);
                }
                {

                    System.UInt16 wCount;
                    txtTabFile.GetUInt16(i, "ItemCount", 0, out wCount);
                    
                    // Items are keyed by ItemID. A later row with the same ItemID in one record
                    // overwrites the earlier count.
                    info.m_oItems[dwSubKey]             = wCount;
                }
            }

            // Remembers this row's record so the next row can tell whether it continues it.
            dwCurrentRowKey                                 = info.m_dwMatchCount;
        }

        m_bRealLoad                                         = true;
        return true;
    }

    //********************************************** 
    //
    //********************************************** 
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {

        // Stores the settings that every later lazy load depends on. Without bRealLoad nothing is
        // read here; the first lookup or count triggers loading.
        m_oTableMgr                             = oTableMgr;
        m_strFileName                           = strFileName;
        m_pFileReader                           = pFileReader;
        m_bIsTabFile                            = bIsTabFile;
        if (bRealLoad)
        {

            if (!RealLoad())
            {

                return  false;
            }
        }

        return  true;
    }

    //*********************************************
    // 表格式转换
    //******************************************
    public bool CreateOctetsFile()
    {

        {
            // Conversion only runs from the text table; a binary source returns false.
            if (!m_bIsTabFile)
            {

                return  false;
            }
        }
        // Makes sure the text table has been parsed, because the output is produced entirely from
        // m_oMapCfg.
        if (!m_bRealLoad)
        {

            if (!RealLoad())
            {

                return  false;
            }
        }
        // The output layout follows the static HasTableAbstract flag, so the file must be read
        // later with the same flag value.
        if (!HasTableAbstract)
        {

            {

                COctetsStream os                        = m_oTableMgr.os;
                os.Clear();

                os.Marshal(m_oMapCfg);
                // FileMode.Create overwrites any existing file of that name.
                System.IO.FileStream pStream            = new System.IO.FileStream((m_strRealFileName + ".bytes"), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pStream.Write(os.Data(), 0, (int)os.Size());
                pStream.Flush();
                pStream.Close();
            }
        }
        else
        {

            {
                GuildWarWinRewardTableAbstract oTableAbstract     = new GuildWarWinRewardTableAbstract();
                {

                    COctetsStream osData                            = m_oTableMgr.os;
                    osData.Clear();
                    System.IO.FileStream pStream            = null;
                    // The data block is built first. Each offset is relative to the start of the
                    // data block, and each size covers the marshalled key plus the record.
                    foreach (KeyValuePair<uint,GuildWarWinRewardCfg> kv in m_oMapCfg)
                    {

                        TableAbstractOffsetInfo voffset         = new TableAbstractOffsetInfo();
                        voffset.m_dwOffset                      = osData.Size();
                        osData.Marshal(kv.Key);
                        osData.Marshal(kv.Value);
                        voffset.m_dwSize                        = osData.Size() - voffset.m_dwOffset;
                        oTableAbstract.m_oMapKey2OffsetInfo[kv.Key]    = voffset;
                    }                   
                    {

                        COctetsStream os                        = new COctetsStream();
                        {
                            // The header starts with two placeholder words: a header length and
                            // the data-block start. The first is read back as dwSize, the second
                            // as m_dwBeginDataOffset.
                            uint dwTagKey                               = 0;
                            os.Marshal(dwTagKey);
                            {

                                uint dwPos                              = os.Size();
                                os.Marshal(dwTagKey);
                                // 索引块
                                foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                                {
                                    // Each index entry is key, offset, size, in the order the
                                    // reader in _RealLoadTableAbstract expects.
                                    os.Marshal(kv.Key);
                                    os.Marshal(kv.Value.m_dwOffset);
                                    os.Marshal(kv.Value.m_dwSize);
                                }
                                // Patches the placeholders. Assuming 4-byte uints, as the reader's
                                // 4-byte read does, two keys give a header of 4+4+24=32 bytes: the
                                // first word becomes 28 (the bytes after it) and the second
                                // becomes 32, where the data block begins.
                                os.Set(dwPos - 4, os.Size() - dwPos);
                                os.Set(dwPos , os.Size());

                                // 数据块
                                os.PushBack(osData.Data(), osData.Size());
                                pStream                                 = new System.IO.FileStream((m_strRealFileName + ".bytes"), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                pStream.Write(os.Data(), 0, (int)os.Size());
                                pStream.Flush();
                                pStream.Close();
                            }
                        }
                    }                   
                }               
            }
        }
        return  true;
    }

    //********************************************** 
    // 获取某条物品的配置
    //********************************************** 
    public GuildWarWinRewardCfg GetGuildWarWinRewardCfg(uint key)
    {

        // 如果已经加载过了
        GuildWarWinRewardCfg info                             = null;
        // A cached record is returned without touching files, whichever load mode is active.
        if (m_oMapCfg.TryGetValue(key,out info))
        {

            if (info != null)
            {

                return info;
            }
        }

        // Tab tables and non-indexed binary tables can only be loaded whole, so a miss triggers a
        // full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {

            // 读取整个文件
            if (!m_bRealLoad)
            {

                if (!RealLoad())
                {

                    return  null;
                }
            }
        }
        else
        {

            if (!_LoadTableAbstract())
            {

                return null;
            }

            // 从文件中查找
            TableAbstractOffsetInfo oInfo                       = null;
            // Keys absent from the file index return null at once, with no file read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out oInfo))
            {

                return null;
            }
            
            // The read result is ignored; the map lookup below decides what the caller gets.
            _ReadLoadByKey(m_strRealFileName,key);
        }
        
        info                                                = null;
        // Null here means the key does not exist or could not be read.
        m_oMapCfg.TryGetValue(key,out info);
        return info;

    }

    //********************************************** 
    // 获取某条物品的配置
    //********************************************** 
    private GuildWarWinRewardCfg _GetGuildWarWinRewardCfg(uint key)
    {

        GuildWarWinRewardCfg info                             = null;
        // Lookup in the cache only, with no loading. The text parser relies on this while it is
        // still filling the map.
        if (!m_oMapCfg.TryGetValue(key,out info))
        {

            return null;
        }

        return info;
    }

    //********************************************** 
    // 获取所有配置
    //********************************************** 
    public SortedDictionary<uint, GuildWarWinRewardCfg> GetAllGuildWarWinRewardCfg()
    {

        // Always loads every record, even in indexed mode, so the returned map is complete. It is
        // the live internal map, not a copy.
        if (!m_bRealLoad)
        {

            if (!RealLoad())
            {

                return  null;
            }
        }

        return  m_oMapCfg;
    }

    //********************************************** 
    // 获取总数
    //********************************************** 
    public uint GetCount()
    {

        // Counting needs the records themselves unless an index is available.
        if (!HasTableAbstract || m_bIsTabFile)
        {

            if (!m_bRealLoad)
            {

                if (!RealLoad())
                {

                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {

            return 0;
        }

        // In indexed mode the count comes from the index, so no records need to be loaded.
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    //********************************************** 
    // 是否已经被载入
    //********************************************** 
    public bool HasRealLoad
    {

        get         
        {

            // False after a lazy load of only some keys, even if records are cached.
            return m_bRealLoad;
        }
    }

    //********************************************** 
    // 获取表格名称
    //********************************************** 
    public string GetFileName()
    {

        return m_strFileName;
    }
    
    //********************************************** 
    // 获取文件名
    //********************************************** 
    public string GetRealFileName()
    {

        return m_strRealFileName;
    }

    //********************************************** 
    // 读表格抽象
    //********************************************** 
    private bool _ReadLoadByKey(string strFilePath,uint oKey)
    {

        if (m_oTableAbstract == null)
        {

            return false;
        }
        // Already cached: report success without reading.
        if (m_oMapCfg.ContainsKey(oKey))
        {

            return  true;
        }

        // 从文件中查找
        TableAbstractOffsetInfo oInfo                       = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out oInfo))
        {

            return false;
        }

        try
        {

            // 分段加载   当规则没有改变的时候AllInOne表格优先从预处理阶段生成的预处理文件读取
            COctetsStream os                                = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            // The record sits at the data-block start plus its offset. With data starting at 32
            // and an entry offset of 12, it reads m_dwSize bytes from byte 44.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {

                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_ReadLoadByKey, Load file '{0}' fail",strFilePath);
                return false;
            }                   
            
            GuildWarWinRewardCfg v                              = new GuildWarWinRewardCfg();
            // Each stored record begins with its own key, which is read back into oKey before the
            // value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(v);
            m_oMapCfg.Add(oKey,v);
        }
        catch (System.Exception)
        {

            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey);
            return false;
        }       
        
        return  true;
    }

    //********************************************** 
    // 表格抽象
    //********************************************** 
    public class GuildWarWinRewardTableAbstract
    {

        /// <summary>
        /// Absolute file position where the data block starts; entry offsets are added to it.
        /// </summary>
        public uint                                     m_dwBeginDataOffset;
        /// <summary>
        /// Key to byte range within the data block, filled from the header entries.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    

    //********************************************** 
    // 表格抽象
    //********************************************** 
    private bool _RealLoadTableAbstract(string strFilePath)
    {

        // The index is loaded at most once per instance; later calls reuse it whatever path they
        // are given.
        if (m_oTableAbstract != null)
        {

            return true;
        }

        if (!HasTableAbstract)
        {

            return false;
        }

        // Text tables never have an index, regardless of the static flag.
        if (m_bIsTabFile)
        {

            return false;
        }
        
        if (strFilePath == "")
        {

            return  false;
        }

        try
        {

            // 分段加载   当规则没有改变的时候AllInOne表格优先从预处理阶段生成的预处理文件读取
            COctetsStream os                                = m_oTableMgr.os;
            os.Clear();
            // The stream opened here stays open after this method returns, for later ranged reads.
            m_oFileStream                                   = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {

                return false;
            }
            {

                uint dwPos                                      = 0;
                
                // 再加载表头    索引数目(uint32) =>    数据在文件中的偏移位置和大小( uint32， uint32 )            
                {

                    GuildWarWinRewardTableAbstract       oTableAbstract    = new GuildWarWinRewardTableAbstract();               
                    os.Clear();
                    os.Resize(4);
                    // The first 4 bytes give the length of the rest of the header.
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwPos), os.Data(), 0, (int)4) != 4)
                    {

                        
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);
                        return false;
                    }                   
                    
                    uint dwSize                                     = 0;
                    os.UnMarshal(ref dwSize);
                    os.Clear();
                    os.Resize(dwSize);
                    // Reads the rest of the header, which begins immediately after those 4 bytes.
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwSize) != dwSize)
                    {

                        
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
                        return false;
                    }
                    
                    os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                    while (!os.eos())
                    {

                        uint dwKey                                  = 0;
                        TableAbstractOffsetInfo voffset             = new TableAbstractOffsetInfo();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(ref voffset.m_dwOffset);
                        os.UnMarshal(ref voffset.m_dwSize);
                        // Add throws on a repeated key. The catch below turns that into a logged
                        // failure with no index kept.
                        oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey,voffset);
                    }
                    // Assigned only after the whole header parses, so a failed read leaves
                    // m_oTableAbstract null and a later call tries again.
                    m_oTableAbstract                            = oTableAbstract;
                }
            }
        }
        catch (System.Exception)
        {

            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
            return false;
        }       
        
        return  true;
    }

    //********************************************** 
    // 反初始化
    //********************************************** 
    public void UnInit()
    {

        if (m_oFileStream != null)
        {

            // The stream is closed through the reader and the field cleared, so a second call does
            // nothing.
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream                                   = null;
        }
    }

    //********************************************** 
    //
    //********************************************** 
    public GuildWarWinRewardTableAbstract TableAbstract
    {

        get         
        {

            // Null until an indexed binary header has been loaded.
            return  m_oTableAbstract;
        }
    }
}
