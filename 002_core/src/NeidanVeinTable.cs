/*
 * Loads a table of NeidanVeinCfg entries keyed by uint, either from a tab-separated text file or
 * from a binary file, and can write the binary form back out. Callers go through Load and then the
 * getters, which call RealLoad on first use. RealLoad and _LoadTableAbstract try the given file
 * name first, then a variant with the table manager's name suffix, and keep whichever worked in
 * m_strRealFileName. When the static HasTableAbstract is set, binary files begin with an index of
 * key, offset and size, and GetNeidanVeinCfg decodes single records on demand through the open
 * m_oFileStream. All decoding reuses the table manager's shared stream and clears it before each
 * read.
 */
using System;
using System.Collections.Generic;

using OBBENOR;


public class NeidanVeinTable
{
    /// <summary>
    /// Entries loaded so far. In indexed binary mode this may hold only the keys requested so far,
    /// so its count can be lower than the index count that ProfileLoaded reports.
    /// </summary>
    private SortedDictionary<uint, NeidanVeinCfg> m_oMapCfg = new SortedDictionary<uint, NeidanVeinCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load completes. _RealLoad then returns true at once, so a table is never
    /// read twice.
    /// </summary>
    private bool m_bRealLoad = false;
	bool m_bIsTabFile = false;
	private IFileReader m_pFileReader = null;
	/// <summary>
	/// Kept open after the index is read so _ReadLoadByKey can read records from it later; UnInit
	/// releases it.
	/// </summary>
	System.IO.FileStream m_oFileStream = null;
	
	NeidanVeinTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so it switches the binary format for every table instance at once. The writer in
	/// CreateOctetsFile and the readers must see the same value.
	/// </summary>
	public static bool HasTableAbstract = false;
	

    /// <summary>
    /// Index read from the head of an indexed binary file: where the data section starts and, for
    /// each key, the record's offset within that section and its byte length.
    /// </summary>
    public class NeidanVeinTableAbstract
    {
		public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
	
	/// <summary>
	/// Same name fallback as RealLoad, but it reads only the index. Example with suffix S:
	/// "a.txt.bytes" becomes "a_S.txt.bytes", because a trailing "bytes" extension moves the split
	/// to the previous dot; "a" with no dot becomes "a_S".
	/// </summary>
	bool _LoadTableAbstract()
	{ 
		//加载时根据后缀名判断是否是打包文件
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			// Only a final "bytes" extension is looked through. For "a.bytes", nTemp is negative,
			// so the suffix goes just before ".bytes".
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTemp >= 0)
				{
					nIndex = nTemp;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

    //不会重复加载，重复加载时会直接返回true 
    public bool RealLoad()
    {
		//加载时根据后缀名判断是否是打包文件
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		// Reached only when the plain name fails. If the suffixed name loads, it becomes the real
		// file name, which CreateOctetsFile later uses for its output path.
		string strFileName = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTemp >= 0)
				{
					nIndex = nTemp;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

    /// <summary>
    /// Writes nothing until an index has been read, and that happens only in indexed binary mode.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
		if (m_oTableAbstract == null)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count +"\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count +"\n");
		}
    }

    //实际的载入操作
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad == true)
        {
            return true;
        }

		if (strFileName == "")
		{
			return false;
		}
		// Binary path. Without an index the whole file decodes straight into the map. With one,
		// the index is read first, then every record from the data offset to the end of the file
		// is decoded in turn.
		if (!m_bIsTabFile)
        {
			if (!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os; os.Clear();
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
					CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}else
			{
				try{ 
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();

					// Data size is the file length minus the data offset recorded in the index, so
					// everything after the header is read in one call. A short read counts as
					// failure.
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
					{
						CLogProcessor.Instance().LOG_CRI("NeidanVeinTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while(!os.eos())
					{
						uint key = 0;
						NeidanVeinCfg oValue = new NeidanVeinCfg();
						os.UnMarshal(ref key); os.UnMarshal(oValue);
						// Keys already present, such as records fetched earlier by
						// GetNeidanVeinCfg, are kept rather than replaced, so Add never throws on
						// them.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, oValue);
						}
					}
				}	
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}  
			}
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
        }
		else
        {
			string strFileCont = m_pFileReader.ReadFile(strFileName);

            if (strFileCont == null || strFileCont.Equals(string.Empty))
            {
                return false;
            }

			TxtTabFile pTabFile = new TxtTabFile(false);
			if (!pTabFile.LoadContent(strFileCont))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			// Tracks the entry the previous row filled, so one entry can span several rows.
			uint lastKey = 0;
            for (int i = 0; i < pTabFile.GetRowCount(); ++i)
            {
                string strReadKey;//先读取用户配置的表项关键字，用作打表的判断
                pTabFile.GetUtf16StringWithoutEmpty(i, "VeinID", "", out strReadKey);
                uint key = 0;//读入正式表的关键字读取
                pTabFile.GetUInt32(i, "VeinID", 0, out key);
                // An empty key in the first row marks the table as loaded but empty, and the
                // method returns success.
                if (strReadKey == "" && i == 0)//如果发现第一个字符串关键字VeinID为空则表示这张表不存在
                {
                    m_bRealLoad = true;
                    return true;
                }

                NeidanVeinCfg value = null;
                //当发现关键字不为空的时候，检测载入ID构建本地缓存，如果发现关键字为空则执行置换操作
                if ((strReadKey != "" && lastKey != key) || i == 0)
                {
                    if (_GetNeidanVeinCfg(key) != null)//如果读入了重复的ID，那么也就相当于打表落空，反馈错误
                    {
                        // The line number reported is the row index plus three.
                        CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                        return false;
                    }
                    value = new NeidanVeinCfg();//否则直接构建本地缓存
                    value.m_dwVeinID = key;
                    m_oMapCfg[value.m_dwVeinID] = value;
                }
                else//来到这里代表关键字置空，这时将key赋值给lastKey，进行字段的置换操作
                {
                    key = lastKey;
                }

                //直接取当前关键字，来到这里证明是正确读入，此时用lastKey直接进行字段置换操作
                value = _GetNeidanVeinCfg(key);

                bool bHasValue = false;

                // A row adds an AttrOnce pair only if its key cell is non-empty. An unrecognized
                // attribute name is swallowed by the empty catch, so its value is stored under
                // ATTR_LEVEL. A later row naming the same attribute overwrites the earlier value.
                EAttribute AttrOnceKey = EAttribute.ATTR_LEVEL; pTabFile.GetUtf16StringWithoutEmpty(i, "AttrOnce.first", "", out strReadKey); bHasValue = (strReadKey != "");
                if (bHasValue)
                {
                    if (strReadKey == "")
                    {
                        strReadKey = "EAttribute.ATTR_LEVEL";
                    }
                    try
                    {
                        AttrOnceKey = (EAttribute)Enum.Parse(typeof(EAttribute), strReadKey);
                    }
                    catch (System.Exception)
                    {
                    }
                    uint AttrOnceValue = 0; pTabFile.GetUInt32(i, "AttrOnce.second", 0, out AttrOnceValue);
                    value.m_oAttrOnce[AttrOnceKey] = AttrOnceValue;
                }

                // Each non-empty CurrentVeinCfg.first cell adds or replaces one NeidanVeinValueCfg
                // in the entry's map, keyed by that cell's number. Missing sub-columns default to
                // zero.
                uint CurrentVeinCfgKey = 0; pTabFile.GetUtf16StringWithoutEmpty(i, "CurrentVeinCfg.first", "", out strReadKey); bHasValue = (strReadKey != "");
                if (bHasValue)
                {
                    pTabFile.GetUInt32(i, "CurrentVeinCfg.first", 0, out CurrentVeinCfgKey);
                    NeidanVeinValueCfg CurrentVeinCfgValue = new NeidanVeinValueCfg();
                    pTabFile.GetUInt32(i, "CurrentVeinCfg.second.NextVeinValue", 0, out CurrentVeinCfgValue.m_dwNextVeinValue);
                    pTabFile.GetUInt32(i, "CurrentVeinCfg.second.AttrMulti", 0, out CurrentVeinCfgValue.m_dwAttrMulti);
                    pTabFile.GetUInt32(i, "CurrentVeinCfg.second.ItemID", 0, out CurrentVeinCfgValue.m_dwItemID);
                    pTabFile.GetUInt16(i, "CurrentVeinCfg.second.ItemCount", 0, out CurrentVeinCfgValue.m_wItemCount);
                    pTabFile.GetInt32(i, "CurrentVeinCfg.second.Gold", 0, out CurrentVeinCfgValue.m_nGold);
                    pTabFile.GetUInt32(i, "CurrentVeinCfg.second.Yuanbao", 0, out CurrentVeinCfgValue.m_dwYuanbao);
                    value.m_oCurrentVeinCfg[CurrentVeinCfgKey] = CurrentVeinCfgValue;
                }
                lastKey = value.m_dwVeinID;
	        }
        }
        m_bRealLoad = true;
        return true;
    }

    //加载NeidanVeinTable.txt表到map中
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

        // Deferred mode only stores the arguments; the first getter call then runs RealLoad.
        if (bRealLoad != true)
        {
            return true;
        }

        return RealLoad();
    }

    //生成二进制文件
    public bool CreateOctetsFile()
    {
		// Output can only be built from a tab file, so a binary source returns false.
		if (!m_bIsTabFile)
		{
			return false;
		}

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

		// The plain format writes the whole map as one marshalled blob to the real file name plus
		// ".bytes".
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os; os.Clear();
			os.Marshal(m_oMapCfg);
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			NeidanVeinTableAbstract oTableAbstract = new NeidanVeinTableAbstract();
			COctetsStream osdb = m_oTableMgr.os; osdb.Clear();
			System.IO.FileStream fs = null;

			// Records are marshalled into the shared stream first, noting each one's start and
			// byte length. Their offsets are therefore relative to the data section, not to the
			// file.
			foreach(KeyValuePair<uint, NeidanVeinCfg> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				oInfo.m_dwOffset = osdb.Size();
				osdb.Marshal(pair.Key);
				osdb.Marshal(pair.Value);
				oInfo.m_dwSize = osdb.Size() - oInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
			}
			{
				COctetsStream os = new COctetsStream(); 
				{
					// Header layout is a size field, then the data offset field, then key, offset
					// and size for each entry. Both leading fields are written as zero
					// placeholders and patched once the entries are in.
					uint dwBegin = 0; os.Marshal(dwBegin);
					{
						uint dwMarshalBegin = os.Size(); os.Marshal(dwBegin);
						foreach(KeyValuePair<uint, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
						{
							os.Marshal(pair.Key);
							os.Marshal(pair.Value.m_dwOffset);
							os.Marshal(pair.Value.m_dwSize);
						}
						// The first field receives the byte count after it, which
						// _RealLoadTableAbstract reads as the index size. The second receives the
						// full header length, where the data begins. Example, if each uint takes
						// four bytes: two entries give a 32-byte header, so the fields become 28
						// and 32.
						os.Set(dwMarshalBegin - 4, os.Size() - dwMarshalBegin);
						os.Set(dwMarshalBegin, os.Size());
						// The header sits in a fresh stream because osdb, the manager's shared
						// stream, still holds the records that are appended here.
						os.PushBack(osdb.Data(), osdb.Size());
						fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
						fs.Write(os.Data(), 0, (int)os.Size());
						fs.Flush();
						fs.Close();
					}	
				}	
			}	
		}	
        return true;
    }

    //查找NeidanVeinTable.txt表中NeidanVeinID的数据. 
    public NeidanVeinCfg GetNeidanVeinCfg(uint key)
    {
        NeidanVeinCfg value = null;
        // A cached non-null entry is returned without touching the file.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
		
		// Text tables and plain binary files load fully on the first miss. Indexed binary files
		// load the index, then read only the requested record.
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
			TableAbstractOffsetInfo	oInfo = null;
			// A key absent from the index returns null without reading any record.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		// This final lookup serves both branches. It returns null if a full load lacked the key or
		// the single-record read failed.
		value = null; m_oMapCfg.TryGetValue(key, out value);
        return value;
	}
    /// <summary>
    /// Unlike the public getter, this only consults the map and never triggers loading. _RealLoad
    /// uses it to detect duplicate keys partway through a load.
    /// </summary>
    private NeidanVeinCfg _GetNeidanVeinCfg(uint key)
    {
        NeidanVeinCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
	}

    //获取NeidanVeinTable中所有的数据
    public SortedDictionary<uint, NeidanVeinCfg> GetAllNeidanVeinCfg()
    {
        // In indexed binary mode this decodes the whole data section, not just the index.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
	}
    //获取NeidanVeinTable数据条数
    public uint GetCount()
    {
		// Indexed mode counts index entries, so no record needs decoding.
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

    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }  
	/// <summary>
	/// Reads one record at the data offset plus the record offset and decodes its key and value.
	/// The key read from the record replaces oKey before insertion.
	/// </summary>
	bool _ReadLoadByKey(string strFilePath, uint oKey)
	{ 
		if (m_oTableAbstract == null)
		{
			return false;
		}
		// An entry already cached counts as success without a read.
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo	oInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
		{
			return false;
		}

		try{ 
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			os.Resize(oInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			{
				NeidanVeinCfg value = new NeidanVeinCfg();
				os.UnMarshal(ref oKey); os.UnMarshal(value);
				m_oMapCfg.Add(oKey, value);
			}
		}	
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}  
		return true;
	}
    /// <summary>
    /// Reads the index once and keeps the stream open. It returns false without touching disk when
    /// indexing is off or the source is a tab file, which lets the caller fall back to the suffixed
    /// name.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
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
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}

			uint dwBegin = 0;
			NeidanVeinTableAbstract oTableAbstract = new NeidanVeinTableAbstract();

			os.Clear();
			// The first four bytes hold the index length, read first so the buffer can be sized.
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			{
				uint dwAbstractSize = 0; os.UnMarshal(ref dwAbstractSize);
				os.Clear();
				os.Resize(dwAbstractSize);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin + 4, os.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)
				{
					CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}
				// The index body starts with the data offset; the remaining bytes are parsed as
				// key, offset and size triples until the stream ends.
				os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

				while(!os.eos())
				{
					uint key = 0;
					TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
					os.UnMarshal(ref key);os.UnMarshal(ref oInfo.m_dwOffset);os.UnMarshal(ref oInfo.m_dwSize);
					// Add throws on a duplicate key. The catch turns that into a logged failure
					// and leaves m_oTableAbstract null.
					oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oInfo);
				}
				// Stored only after the whole index has parsed, so a partial index is never
				// cached.
				m_oTableAbstract = oTableAbstract;
			}
		}	
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("NeidanVeinTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}  
		return true;
	}
	/// <summary>
	/// Releases the stream kept open for on-demand reads; the loaded entries and index stay in
	/// memory.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
			return;
		}
	}
	/// <summary>
	/// Null until an index has been read from an indexed binary file.
	/// </summary>
	public NeidanVeinTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}	
	}
}
