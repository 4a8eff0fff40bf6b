/*
 * Loads a table of damage-rank rewards keyed by a byte rank and serves lookups by rank. Rows come
 * from one of three sources: a tab-separated text file, a binary file holding the key list and
 * full map, or a binary file with an index header so single records can be read on demand. Load
 * records the inputs and may defer reading until the first getter calls RealLoad. CreateOctetsFile
 * converts a loaded text table into either binary form, and the static HasTableAbstract flag picks
 * which form is written and read. The indexed form keeps a FileStream open across lookups until
 * UnInit closes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using OBBENOR;

public class GuildBossRankRewardTable
{
       
    /// <summary>
    /// Keys in the order their records first appeared in the source, so callers can rebuild the row
    /// order that the sorted map loses.
    /// </summary>
    private List<byte> m_oVecKeySortByLine = new List<byte>();

    /// <summary>
    /// Loaded records by rank; in indexed mode it fills one key at a time as lookups arrive.
    /// </summary>
    private SortedDictionary<byte, GuildBossRankReward> m_oMapCfg = new SortedDictionary<byte, GuildBossRankReward>();

    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Either name may fail to load, in which case a name with the manager's suffix added is tried
    /// and the one that worked is stored here.
    /// </summary>
    private string m_strFileName; //配置表的相对文件名
    private string m_strRealFileName; //配置表的实际文件名
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    /// <summary>
    /// Open only in indexed mode; per-key reads seek into it, so it must stay open between lookups.
    /// </summary>
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    /// <summary>
    /// Null until the index header has been parsed; once set it is never re-read.
    /// </summary>
    private GuildBossRankRewardTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting governs every instance, for both reading and CreateOctetsFile output.
    /// </summary>
    public static bool HasTableAbstract = false;
    #region member methods


    /// <summary>
    /// Parsed index header: where the data region starts in the file and, for each key, the offset
    /// (relative to that start) and byte length of its record.
    /// </summary>
    public class GuildBossRankRewardTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Tries the configured name, then the suffixed name, as RealLoad does, but only parses the
    /// index header.
    /// </summary>
    private bool _LoadTableAbstract()
    {
	    if ( _RealLoadTableAbstract( m_strFileName ) )
	    {
		    m_strRealFileName = m_strFileName;
		    return true;
	    }

	    string strNewName = "";
		    int index = m_strFileName.LastIndexOf('.');
	    if ( index >= 0 )
	    {
		    if ( m_strFileName.Substring(index+1) == "bytes" )
		    {
			    // For a name ending in ".bytes", the suffix goes before the previous extension:
			    // with suffix "en", "a.txt.bytes" becomes "a_en.txt.bytes", while "a.txt" becomes
			    // "a_en.txt".
			    int tmp_index = m_strFileName.Substring( 0, index ).LastIndexOf( '.' );
			    if ( tmp_index >= 0 )
			    {
				    index = tmp_index;
			    }
		    }
		    strNewName = m_strFileName.Substring( 0, index ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( index );
	    }
	    else
	    {
		    // Names with no dot just get the suffix appended, so "a" becomes "a_en".
		    strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
	    }
	    if ( _RealLoadTableAbstract( strNewName ) )
	    {
		    m_strRealFileName = strNewName;
		    return true;
	    }
	    return false;
    }

    /// <summary>
    /// Loads the whole table, first from m_strFileName, then from the suffixed name built the same
    /// way as in _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int tmp_index = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (tmp_index >= 0)
                {
                    index = tmp_index;
                }
            }
            strNewName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strNewName))
        {
            m_strRealFileName = strNewName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing until the index header has been loaded; with the index it reports total keys
    /// against records loaded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract != null)
        {
	        if (HasTableAbstract)
            {
                sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	        }
            else
            {
                sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	        }   
        }
    }

    /// <summary>
    /// Loads every record from strFileName; it returns true at once if a full load already
    /// succeeded, so repeated calls are cheap.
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
	            // The manager's stream is reused by each read, so its contents are valid only
	            // until the next Clear.
	            COctetsStream os = m_oTableMgr.os;
	            os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    // The plain binary form is the key order list followed by the whole map,
                    // matching the non-indexed branch of CreateOctetsFile.
                    os.UnMarshal(m_oVecKeySortByLine);
                    os.UnMarshal(m_oMapCfg);
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    // Everything from the data offset to the end of the file is record data, read
                    // in one call.
                    uint size = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(size);
	                if( (uint)m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size) != size )
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are packed key then value with no separator, so they are parsed in
                    // sequence until the stream is exhausted; if a key repeats, only its first
                    // record is kept.
                    while( os.eos() != true)
                    {
                        byte btKey = 0;
                        GuildBossRankReward oCfg = new GuildBossRankReward();
                        os.UnMarshal(ref btKey);
                        os.UnMarshal(oCfg);
                        if (!m_oMapCfg.ContainsKey(btKey))
                        {
                            m_oMapCfg.Add(btKey, oCfg);
                        }
                    }
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full binary load the stream is closed, as later lookups hit the map instead
            // of the file.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string strContext = m_pFileReader.ReadFile(strFileName);
        if (strContext == null || strContext.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile pTabReader = new TxtTabFile(false);
        if (!pTabReader.LoadContent(strContext) )
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // The key of the previous row, used to tell a new record from a continuation row of the
        // same record.
        byte btPreIndexKey = 0;
        for (int i = 0; i < pTabReader.GetRowCount(); i++)
        {
	        string strKey;
	        pTabReader.GetUtf16StringWithoutEmpty(i, "DamageRank", "", out strKey );
	        byte btKey = 0;
	        pTabReader.Getbyte(i, "DamageRank", (byte)0, out btKey);

	        // An empty key in the first row marks the whole table as loaded but empty; empty keys
	        // in later rows are treated as continuation rows.
	        if( strKey == "" && i == 0) //当第一行第一个单元格忽略时,则忽略整个表;当非第一行第一个单元格忽略时,则后面连续忽略的都不管了
	        {
		        m_bRealLoad = true;
		        return true;
	        }

	        GuildBossRankReward config = null;
	        // A row starts a record when it has a non-empty key that differs from the previous
	        // row's, or when it is the first row. Keys 1,1,2 give records 1 and 2, while 1,2,1
	        // fails on the third row because key 1 already exists.
	        if( (strKey != "" && (btPreIndexKey != btKey)) || ( i == 0 ) ) //前后两行的索引不同,则认为是新记录;或是第一行
	        {
	            if ( _GetGuildBossRankReward(btKey) != null)
	            {
	                // The reported line number is the row index plus 3.
	                CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3).ToString(), btKey);
	                return false;
	            }
		        config = new GuildBossRankReward();
		        config.m_btDamageRank = btKey;
		        pTabReader.GetUInt32(i, "DropID", 0, out config.m_dwDropID );
		        m_oMapCfg[config.m_btDamageRank] = config;
		        m_oVecKeySortByLine.Add(config.m_btDamageRank);
	        }
	        else //前后两行的索引相同
	        {
		        // A continuation row adds nothing to the record; it only carries the previous key
		        // forward.
		        btKey = btPreIndexKey;
	        }
	        config = _GetGuildBossRankReward(btKey);
	        btPreIndexKey = config.m_btDamageRank;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the inputs unless bRealLoad is set; otherwise reading waits until a getter first
    /// needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)            //不是按需加载
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a ".bytes" file next to the real file name from a text table, loading it first if
    /// needed; binary sources are refused.
    /// </summary>
    public bool CreateOctetsFile()
    {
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
	        COctetsStream    os = m_oTableMgr.os;
	        os.Clear();
	        os.Marshal(m_oVecKeySortByLine);
	        os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Records are written first into a separate data buffer in key order, and each key's
            // offset and length within it are noted for the header.
            GuildBossRankRewardTableAbstract table_abstract = new GuildBossRankRewardTableAbstract();

            COctetsStream    os = m_oTableMgr.os;
	        os.Clear();

            FileStream fs = null;
	        foreach(KeyValuePair<byte, GuildBossRankReward > item in m_oMapCfg )
            {
                TableAbstractOffsetInfo abstract_info = new TableAbstractOffsetInfo();

                abstract_info.m_dwOffset = os.Size();
                os.Marshal(item.Key);
                os.Marshal(item.Value);
                abstract_info.m_dwSize = os.Size() - abstract_info.m_dwOffset;
                table_abstract.m_oMapKey2OffsetInfo[item.Key] = abstract_info;
            }
	        // Header layout: a uint with the length of the rest of the header, a uint with the
	        // data region's start, the key order list, then key, offset and length per record.
	        COctetsStream os2 = new COctetsStream();
            {
                // 存储第一个uint，值恒为0，表示新格式的数据文件
                uint value = 0;
                os2.Marshal(value);

                //将头数据的大小作为第二个uint的偏移量，此刻size正是头数据的大小
                {
                    uint header_size = os2.Size();
                    os2.Marshal(value); // 存储第二个uint，值将是真实数据区域(in byte)相对于文件的起始偏移量，作为判断此文件是否是新格式的标准
                    os2.Marshal(m_oVecKeySortByLine);
                    foreach(KeyValuePair<byte, TableAbstractOffsetInfo > item in table_abstract.m_oMapKey2OffsetInfo )
                    {
                        os2.Marshal(item.Key);
                        os2.Marshal(item.Value.m_dwOffset);
                        os2.Marshal(item.Value.m_dwSize);
                    }
                    // The first uint is patched with the header length after it and the second
                    // with the full header size. If the key list and entries took 20 bytes, the
                    // header is 28 bytes, so the first uint becomes 24 and the second 28, the
                    // offset where the data appended next begins.
                    os2.Set(header_size - sizeof(uint), os2.Size() - header_size); 
                    os2.Set(header_size, os2.Size());
                    os2.PushBack(os.Data(), os.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(os2.Data(), 0, (int)os2.Size());
                    fs.Flush();
                    fs.Close();
                }
            }

        }
        return true;
    }

    /// <summary>
    /// Returns a cached record first. In indexed binary mode a miss loads the header and reads only
    /// that key's record; in other modes a miss triggers a full load. Unknown keys return null.
    /// </summary>
    public GuildBossRankReward GetGuildBossRankReward( byte key )
    {
	    GuildBossRankReward refConfig = null;
	    if (m_oMapCfg.TryGetValue(key, out refConfig) && refConfig!= null)
	    {
		    return refConfig;
	    }

	    if ( !HasTableAbstract || m_bIsTabFile )
	    {
		    if (!m_bRealLoad)
		    {
			    if (!RealLoad())
			    {
				    return null;
			    }
		    }
	    }
	    else
	    {
		    if (!_LoadTableAbstract())
		    {
			    return null;
		    }
		    TableAbstractOffsetInfo refOffsetInfo = null;
		    if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out refOffsetInfo) )
		    {
			    return null;
		    }
		    // The read's result is not checked; the map lookup below decides what is returned.
		    _ReadLoadByKey(m_strRealFileName, key);
	    }

	    refConfig = null;
	    m_oMapCfg.TryGetValue(key, out refConfig);
	    return refConfig;
    }

    /// <summary>
    /// A lookup with no loading, used while parsing so duplicate checks see only records already
    /// added.
    /// </summary>
    private GuildBossRankReward _GetGuildBossRankReward( byte key )
    {
	    GuildBossRankReward refConfig = null;
	    if (!m_oMapCfg.TryGetValue(key, out refConfig))
	    {
		    return null;
	    }
	    return refConfig;
    }

    /// <summary>
    /// Returns the live map itself, so changes by the caller alter the table.
    /// </summary>
    public SortedDictionary<byte, GuildBossRankReward> GetAllGuildBossRankReward()
    {
        if (!m_bRealLoad)
        {
	        if (!RealLoad())
	        {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the header, without reading any record.
    /// </summary>
    public uint GetCount()
    {
        if ( !HasTableAbstract || m_bIsTabFile )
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
        else
        {
	        if (!_LoadTableAbstract())
	        {
		        return 0;
	        }
	        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    /// <summary>
    /// 获取所有行的配置条目（有序）
    /// </summary>
    /// <returns>列表</returns>
    public List<GuildBossRankReward> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        List<GuildBossRankReward> listTableCfgSortByLine = new List<GuildBossRankReward>();
        // In indexed mode RealLoad has already filled the map, so each lookup here is a cache hit.
        foreach (byte keyInLine in m_oVecKeySortByLine)
        {
            GuildBossRankReward configInLine = GetGuildBossRankReward(keyInLine);
            if (configInLine != null)
            {
                listTableCfgSortByLine.Add(configInLine);
            }
        }
        return listTableCfgSortByLine;
    }

    #endregion

    #region attri accessor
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
    /// Reads one record using its header entry; the file offset is the data start plus the entry's
    /// relative offset. Keys already in the map are not read again.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, byte oKey)
    {
	    if ( m_oTableAbstract == null)
	    {
		    return false;
	    }
	    if (m_oMapCfg.ContainsKey(oKey))
	    {
		    return true;
	    }
	    TableAbstractOffsetInfo refOffsetInfo = null;
	    if ( m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out refOffsetInfo)==false )
	    {
		    return false;
	    }

	    try
	    {
		    COctetsStream os = m_oTableMgr.os;
		    os.Clear();
		    os.Resize(refOffsetInfo.m_dwSize);
		    if( (uint)m_pFileReader.ReadFile( m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + refOffsetInfo.m_dwOffset),os.Data(), 0, (int)refOffsetInfo.m_dwSize ) != refOffsetInfo.m_dwSize )
		    {
			    CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_ReadLoadByKey, Load file '{0}' fail",  strFilePath);
			    return false;
		    }
		    GuildBossRankReward oCfg = new GuildBossRankReward();
		    // The stored key is read back from the record, overwriting oKey before it is used as
		    // the map key.
		    os.UnMarshal(ref oKey);
		    os.UnMarshal(oCfg);
		    m_oMapCfg.Add(oKey, oCfg);
	    }
	    catch(Exception)
	    {
		    CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
		    return false;
	    }
	    return true;

    }

    /// <summary>
    /// Opens the file, keeps its stream in m_oFileStream, and parses the index header; it does
    /// nothing in text mode or when indexing is off.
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
	    if( m_bIsTabFile )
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
		    uint uBegin = 0;
		    GuildBossRankRewardTableAbstract oTableAbstract = new GuildBossRankRewardTableAbstract();
		    {
			    os.Clear();
			    os.Resize(sizeof(uint));
			    // The first uint gives the length of the header that follows it, so the rest of
			    // the header is read in a second call.
			    if( (uint)m_pFileReader.ReadFile( m_oFileStream, (int)uBegin,os.Data(), 0, (int)sizeof(uint)) != sizeof(uint) )
			    {
				    CLogProcessor.Instance()
					    .LOG_CRI("GuildBossRankRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				    return false;
			    }

			    uint uFileHeaderSize = 0;
			    (os).UnMarshal(ref uFileHeaderSize);
			    os.Clear();
			    os.Resize(uFileHeaderSize);
			    if( (uint)m_pFileReader.ReadFile( m_oFileStream, (int)(uBegin + sizeof(uint)),os.Data(), 0, (int)uFileHeaderSize ) != uFileHeaderSize )
			    {
				    CLogProcessor.Instance()
					    .LOG_CRI("GuildBossRankRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				    return false;
			    }
			    os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			    os.UnMarshal(m_oVecKeySortByLine);
			    // After the data offset and the key order list, the header holds only key, offset
			    // and length triples until it ends.
			    while (os.eos() != true)
			    {
				    byte btKey = 0;
				    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				    (os).UnMarshal(ref btKey);
                    (os).UnMarshal(ref oInfo.m_dwOffset);
                    (os).UnMarshal(ref oInfo.m_dwSize);
				    oTableAbstract.m_oMapKey2OffsetInfo.Add(btKey, oInfo);
			    }
		    }

		    // Assigned only after the whole header parsed, so a failed parse leaves no partial
		    // index.
		    m_oTableAbstract = oTableAbstract;

	    }
	    catch(Exception)
	    {
		    CLogProcessor.Instance()
			    .LOG_CRI("GuildBossRankRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
		    return false;
	    }
	    return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; a later indexed lookup finds
    /// m_oTableAbstract still set but no open stream.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
	        m_pFileReader.CloseFile(m_oFileStream);
	        m_oFileStream = null;
        }
    }

    public GuildBossRankRewardTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    #endregion

    
}
