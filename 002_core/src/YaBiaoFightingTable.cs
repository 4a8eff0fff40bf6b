/*
 * Holds a table of YaBiaoFightingConf records keyed by uint ID and fills it from one of three
 * sources: a tab-separated text file, a binary file holding the whole marshalled map, or, when the
 * static HasTableAbstract is set, a binary file with a key index in front so single records can be
 * read on demand. Load stores the table manager, reader and file name, and may load at once; later
 * lookups load lazily through RealLoad or, in indexed mode, through _LoadTableAbstract and
 * _ReadLoadByKey. Each load tries the given name first, then a variant carrying the manager's
 * suffix, and the name that worked becomes m_strRealFileName. CreateOctetsFile turns a loaded tab
 * table into either binary format, and UnInit closes the file stream kept open for on-demand
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Text;


//策划配置的战力范围表（策划需求 #710826）
public class YaBiaoFightingTable
{
    //表格数据
    SortedDictionary<uint, YaBiaoFightingConf> m_oMapCfg = new SortedDictionary<uint, YaBiaoFightingConf>();


    /// <summary>
    /// Supplies the shared COctetsStream buffer and the file-name suffix; every loader clears that
    /// buffer before use, so nothing carries over between calls.
    /// </summary>
    CTableMgr m_oTableMgr;
    string m_strFileName, m_strRealFileName;
    /// <summary>
    /// Set once the full table is in m_oMapCfg; _RealLoad returns early while it is true.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;

    OBBENOR.IFileReader  m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// from the data area; closed after a full indexed load and by UnInit.
    /// </summary>
    System.IO.FileStream m_oFileStream;

#region 表格内容缓存

    //表格内容缓存
    public class YaBiaoFightingTableAbstract
    {
        /// <summary>
        /// File position where the data area starts; the offsets in the index are relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        /// <summary>
        /// Maps each key to where its marshalled key and record lie in the data area and how many
        /// bytes they take.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }


    //战力范围表格缓存
    YaBiaoFightingTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it switches every instance of this table between the indexed binary format and
    /// the whole-map format.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads the index from m_strFileName or, failing that, from the suffixed name, and records
    /// which one worked.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strTableFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (index2 >= 0) index = index2;
            }
            // With suffix S, 'a.txt' becomes 'a_S.txt' and 'a.txt.bytes' becomes 'a_S.txt.bytes',
            // because a trailing .bytes moves the insert point back to the previous dot.
            strTableFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            // A name with no dot gets the suffix appended, so 'a' becomes 'a_S'.
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if(_RealLoadTableAbstract(strTableFileName)) 
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }

#endregion


#region 代码生成表格常规代码

    //加载表格数据
    public bool RealLoad()
    {
        // Same two-name fallback as _LoadTableAbstract, but loading the whole table through
        // _RealLoad.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        string strTableFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index+1) == "bytes")
            {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (index2>=0) index = index2;
            }
            strTableFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strTableFileName))
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
		// Reports nothing until an index has been loaded; Total counts indexed keys and Loaded
		// counts records already cached.
		if (m_oTableAbstract==null) return;
        if (HasTableAbstract) 
        {
		    sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else 
        {
		    sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");          
        }
    }


    public bool _RealLoad(string strFileName)
    {
		// Returns true once any earlier load succeeded, whatever file name is passed.
		if (m_bRealLoad) return true;
        if (strFileName == "") return false;

		if (!m_bIsTabFile) 
        {
            if (!HasTableAbstract) 
            {
                //加载八进制表格
                COctetsStream os = m_oTableMgr.os;
			    os.Clear();
			    // Reads the whole file into the buffer and unmarshals the full map in one step.
			    if (!m_pFileReader.ReadOctetsFile(strFileName, os)) return false;

                try
                {
				    os.UnMarshal(m_oMapCfg);
			    }
				catch (Exception) 
                {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
            }
            else 
            {
                try
                {
                    //加载信息缓存
                    if(!_RealLoadTableAbstract(strFileName)) return false;
                    COctetsStream os = m_oTableMgr.os;
			        os.Clear();

                    // Everything from the data offset to the end of the file is key/record pairs;
                    // a 100-byte file with a 32-byte header leaves 68 bytes to read.
                    uint can_read_data_size = (uint)m_oFileStream.Length-m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(can_read_data_size);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)can_read_data_size) != can_read_data_size)
                    {
					    OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
					    return false;
				    }
                    for (;true;)
                    {
                        if (os.eos()) break;

				        uint _Key = 0;
                        YaBiaoFightingConf _config = new YaBiaoFightingConf();

		                os.UnMarshal(ref _Key);
                        os.UnMarshal(_config);
				        // Records already read one by one through _ReadLoadByKey are kept as they
				        // are, and Add would throw on a repeated key.
				        if (!m_oMapCfg.ContainsKey(_Key))
				        {
					        m_oMapCfg.Add(_Key, _config);
				        }
                    }

                }
				catch (Exception) 
                {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
            }

            // The full table is now cached, so the stream held for on-demand reads is closed.
            if (m_oFileStream != null) m_oFileStream.Close();
			m_bRealLoad = true;
			
			return true;
		}

        // 加载tab表格
        string strContent = m_pFileReader.ReadFile(strFileName);
		// An unreadable or empty file counts as failure, not as an empty table.
		if (strContent == null || strContent.Equals(string.Empty)) 
        {
			return false;
		}
		
		OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
		if (!oTabFile.LoadContent(strContent))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		uint configKey = 0;
		for (int row = 0; row < oTabFile.GetRowCount(); row++)
		{
			string main_key;
			oTabFile.GetUtf16StringWithoutEmpty(row, @"ID", "", out main_key);
			uint key = 0;
			oTabFile.GetUInt32(row, @"ID", 0, out key);
			// An empty ID in the first row means the table has no data; it is marked loaded and
			// left empty.
			if (main_key == "" && row == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			
			YaBiaoFightingConf config = null;
			// A row starts a new record when its ID is non-empty and differs from the previous
			// record's ID, or when it is the first row; rows with an empty or repeated ID go to
			// the else branch and add nothing.
			if ((main_key != "" && configKey != key) || row == 0)
			{
				if (_GetYaBiaoFightingConf(key) != null)
				{
					// A key reaches this check only if it appeared on an earlier record separated
					// by another one; the whole load then fails, reporting row + 3.
					OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
					return false;
				}
				
				config = new YaBiaoFightingConf();
				config.m_dwID = key;

				oTabFile.GetUInt32(row, @"MinFightingGrade", 0, out config.m_dwMinFightingGrade);
				oTabFile.GetUInt32(row, @"MaxFightingGrade", 0, out config.m_dwMaxFightingGrade);
				oTabFile.GetUInt32(row, @"Difference", 0, out config.m_dwDifference);
				oTabFile.GetUInt32(row, @"Difference2", 0, out config.m_dwDifference2);

				m_oMapCfg[config.m_dwID] = config;
			}
			else
			{
				key = configKey;
			}
			
			// configKey keeps the last record's ID so the next row's ID can be compared with it.
			config = _GetYaBiaoFightingConf(key);
			configKey = config.m_dwID;

		}
		m_bRealLoad = true;
		return true;
    }

    //加载表格文件
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad 
            && !RealLoad())
        {
            return false;
        }
        
        return true;
    }

	//创建八进制文件（只针对tab文件有效）
	public bool CreateOctetsFile() 
	{
		// Only a tab table can be converted; it is loaded first if needed, and output goes to
		// m_strRealFileName with '.bytes' appended.
		if (!m_bIsTabFile) return false;
		if (!m_bRealLoad && !RealLoad()) 
		{
            return false;
        }

        // 将表格数据写入八进制文件
        if (!HasTableAbstract) 
        {
            // Writes the whole map as one marshalled block, the form _RealLoad reads back when
            // HasTableAbstract is false.
            COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			// 创建一个文件
			System.IO.FileStream pFileStream = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

			pFileStream.Write(os.Data(), 0, (int)os.Size());

			pFileStream.Flush();
			pFileStream.Close();

        }
        else 
        {
            //生成信息缓存结构体
            YaBiaoFightingTableAbstract oAbstract = new YaBiaoFightingTableAbstract();

			//数据区
            COctetsStream oDataSave = m_oTableMgr.os;
			oDataSave.Clear();

			System.IO.FileStream oFileStream = null;
			// SortedDictionary iterates in ascending key order, so records are laid out by key;
			// each entry's offset and size come from the buffer size before and after marshalling
			// its key and record.
			foreach(var oPair in m_oMapCfg) 
			{
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = oDataSave.Size();

                oDataSave.Marshal(oPair.Key);
                oDataSave.Marshal(oPair.Value);

                oOffsetInfo.m_dwSize = oDataSave.Size() - oOffsetInfo.m_dwOffset;
                oAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oOffsetInfo;
            }

            //文件头
			COctetsStream oDataAbstr = new COctetsStream();
			uint tmp = 0;
			
			//数据区偏移量
			oDataAbstr.Marshal(tmp);
			uint dwCurOffset = oDataAbstr.Size();

			//索引表大小
			oDataAbstr.Marshal(tmp);

			//写入信息缓存
			foreach(var oPair in oAbstract.m_oMapKey2OffsetInfo) 
			{
				oDataAbstr.Marshal(oPair.Key);
				oDataAbstr.Marshal(oPair.Value.m_dwOffset);
				oDataAbstr.Marshal(oPair.Value.m_dwSize);
			}
			// Back-fills the two placeholders: the first gets the byte count of the rest of the
			// header and the second the total header size, which the reader uses as the data
			// offset. With 4-byte uints and two keys the header is 4+4+2*12=32 bytes, so the first
			// holds 28 and the second 32; data offsets stay relative to the start of oDataSave.
			oDataAbstr.Set(dwCurOffset - 4, oDataAbstr.Size() - dwCurOffset);
			oDataAbstr.Set(dwCurOffset, oDataAbstr.Size());

			//合并头部和数据区
			oDataAbstr.PushBack(oDataSave.Data(), oDataSave.Size());
			
			//写入文件
			oFileStream = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileStream.Write(oDataAbstr.Data(), 0, (int)oDataAbstr.Size());
		
			oFileStream.Flush();
			oFileStream.Close();
            
        }
        return true;
	}

    // 查找策划配置的战力范围表（策划需求 #710826）
    public YaBiaoFightingConf GetYaBiaoFightingConf(uint key)
    {
		YaBiaoFightingConf value = null;
		// A cached record is returned without touching any file.
		if (m_oMapCfg.TryGetValue(key, out value) && value != null)
		{
			return value;
		}

        // Without an index, or for a tab file, a miss triggers a full load; in indexed mode only
        // the index and the one requested record are read.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else 
        {
            if (!_LoadTableAbstract()) return null;

            TableAbstractOffsetInfo pInfo = null;
            // Keys absent from the index return null without reading the data area.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

		value = null;
		// Still null if the key does not exist after loading.
		m_oMapCfg.TryGetValue(key, out value);
		return value;

    }

    private YaBiaoFightingConf _GetYaBiaoFightingConf(uint key)
    {
        YaBiaoFightingConf config = null;
        if (!m_oMapCfg.TryGetValue(key, out config))
        {
            return null;
        }

        return config;
    }

    // 获得策划配置的战力范围表（策划需求 #710826）
    public SortedDictionary<uint, YaBiaoFightingConf> GetAllYaBiaoFightingConf()
    {
		// Always loads every record, even in indexed mode, and returns the live map, so changes by
		// the caller alter the cache.
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		return m_oMapCfg;
    }

    public uint GetCount()
    {
        // In indexed binary mode the count comes from the index, so no records are read.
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
            if (!_LoadTableAbstract()) return 0;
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
    /// Needs the index and the open stream from _RealLoadTableAbstract; reads exactly the indexed
    /// slice and unmarshals the key stored there, then the record.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null) return false;

        if (m_oMapCfg.ContainsKey(oKey)) return true;

        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo)) 
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pInfo.m_dwSize);
            // The slice starts at data offset plus entry offset; with a data offset of 32 and an
            // entry offset of 12 it is read from file position 44.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+pInfo.m_dwOffset), os.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            YaBiaoFightingConf _config = new YaBiaoFightingConf();

            // oKey is overwritten with the key stored in the slice, and that key is the one added
            // to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(_config);
            m_oMapCfg.Add(oKey, _config);

        }
		catch (Exception) 
        {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

        return true;
    }


    /// <summary>
    /// Reads the index once; later calls return true at once, whatever path is given.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Only the indexed binary mode has an index to read.
        if (!HasTableAbstract) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == "") return false;

        try
        {
		    //加载八进制表格
		    COctetsStream os = m_oTableMgr.os;
		    os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) return false;

            uint curOffset = 0;

            YaBiaoFightingTableAbstract table = new YaBiaoFightingTableAbstract();

            //读取头部长度
		    os.Clear();
		    os.Resize(4);			
		    // The first 4 bytes hold the length of the rest of the header.
		    if (m_pFileReader.ReadFile(m_oFileStream, (int)curOffset, os.Data(), 0, 4) != 4) 
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint theadSize = 0;
            os.UnMarshal(ref theadSize);

            //读取头部
            os.Clear();
            os.Resize(theadSize);
            // The header body follows the length prefix; its first value is the data offset, and
            // the rest are key, offset and size triples up to the end of the buffer.
            if(m_pFileReader.ReadFile(m_oFileStream, (int)curOffset+4, os.Data(), 0, (int)theadSize) != theadSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            //获取数据区偏移量
		    os.UnMarshal(ref table.m_dwBeginDataOffset);

            //读取索引表
            while (!os.eos())
            {
			    uint key = 0;
			    TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
			    os.UnMarshal(ref key);
			    os.UnMarshal(ref value.m_dwOffset);
			    os.UnMarshal(ref value.m_dwSize);
			    // Add throws on a repeated key, which the catch turns into a failed load.
			    table.m_oMapKey2OffsetInfo.Add(key, value);
            }

            // Assigned only after the whole index is parsed, so a failure leaves m_oTableAbstract
            // null and the next call tries again.
            m_oTableAbstract = table;
        }
        catch (Exception) 
        {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
        return true;
    }

    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            // Closes through the reader and clears the field, so a second call does nothing.
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public YaBiaoFightingTableAbstract TableAbstract 
    {
        get { return m_oTableAbstract; }
    }
#endregion
}
