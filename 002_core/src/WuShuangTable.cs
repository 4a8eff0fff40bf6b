/*
 * Loads a table of WuShuangCfg records keyed by a byte ID, either by parsing a tab-separated text
 * file or by decoding a binary octets file, and can write a loaded text table out as a binary
 * file. When the static HasTableAbstract flag is set and the source is binary, the file begins
 * with an index of key, offset and size entries, so single records can be read on demand from an
 * open FileStream instead of decoding everything. Load only records the manager, reader and file
 * name. RealLoad, GetWuShuangCfg, GetAllWuShuangCfg and GetCount trigger loading lazily. Decoding
 * reuses the table manager's octets stream, clearing it before each use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using OBBENOR;

public class WuShuangTable
{
	/// <summary>
	/// Index read from the head of an indexed binary file: the absolute file offset where record
	/// data starts, and for each key the record's offset relative to that start and its length in
	/// bytes.
	/// </summary>
	public class WuShuangTableAbstract
	{
		public UInt32									m_dwBeginDataOffset;
		public SortedDictionary<byte, TableAbstractOffsetInfo>	m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
	}
	
	private CTableMgr 								m_oTableMgr;
    private String 									m_strFileName;
	private String 									m_strRealFileName;
	/// <summary>
	/// Set once a full load has succeeded; _RealLoad returns early while it is true, so later calls
	/// do not re-read the file.
	/// </summary>
	private bool									m_bRealLoad;
	/// <summary>
	/// Chooses the source format: true parses tab text, false decodes a binary octets file.
	/// </summary>
	private bool									m_bIsTabFile;
	
	private IFileReader								m_pFileReader;
	//新变量
	private FileStream 								m_oFileStream;
	/// <summary>
	/// Loaded records by ID. In indexed binary mode it fills one key at a time as GetWuShuangCfg
	/// asks for them.
	/// </summary>
	private SortedDictionary<byte, WuShuangCfg>		m_oMapCfg = new SortedDictionary<byte, WuShuangCfg>();
	private WuShuangTableAbstract							m_oTableAbstract = null;
	/// <summary>
	/// Static, so it switches every WuShuangTable instance at once between the plain binary layout,
	/// where the whole map is marshalled, and the indexed layout.
	/// </summary>
	public	static bool								HasTableAbstract = false;
	
	
	/// <summary>
	/// Tries the configured name first, then the suffixed variant built as in RealLoad. On success
	/// it remembers which name opened, so later per-key reads log that path.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFilePath = "";
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			// Example with manager suffix S: 'Foo.tab.bytes' splits before '.tab' and gives
			// 'Foo_S.tab.bytes'. 'Foo.tab' gives 'Foo_S.tab', and a name without a dot gives
			// 'Foo_S'.
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nPosExt = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPosExt >= 0)
				{
					nPos = nPosExt;
				}
			}

			strFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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
	/// 加载文件,载入磁盘解析至内存
	/// </summary>
	/// <returns>读取加载文件到内存</returns>
	public bool	RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFilePath = "";
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nPosExt = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPosExt >= 0)
				{
					nPos = nPosExt;
				}
			}

			strFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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
	/// 输出加载统计信息
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		// Prints only once an index has been read, so a table loaded without one writes nothing.
		if (m_oTableAbstract == null)
		{
			return;
		}

		if(HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}


	/// <summary>
	/// 加载文件到内存
	/// </summary>
	/// <param name="strFileName">文件名称.tab为文本文件,其他默认为二进制文件.内部是否需要解密会判断.</param>
	/// <returns>读取加载文件到内存</returns>
	public bool	_RealLoad(String strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}

		if(strFileName == "")
		{
			return false;
		}
		
		if(m_bIsTabFile == false)
		{
			if (!HasTableAbstract)
			{
				// The stream belongs to the table manager and is shared with other users, so it is
				// cleared before this file is read into it.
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
					CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Opens the file stream and reads the index; the records are then read as one
					// block from the data offset to the end of the file.
					if(!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// For a 1000-byte file whose index says data begins at 100, 900 bytes are read
					// starting at offset 100.
					UInt32 size = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(size);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), (int)0, (int)size) != size)
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					// Each stored record is a key byte followed by the cfg, as CreateOctetsFile
					// writes them. A key already present, for instance one fetched earlier by key,
					// keeps its existing entry.
					while (!(os.eos()))
					{
						Byte key = 0;
						WuShuangCfg value = new WuShuangCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(value);
						
						if(!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, value);
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("WuShuangTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			//最终一般情况下，只加载索引文件
			if(m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		else
		{
			// Text path: an unreadable or empty file counts as failure.
			string sFileContentString = m_pFileReader.ReadFile(strFileName);
			if (sFileContentString == null || sFileContentString.Equals(String.Empty))
			{
				return false;
			}
			TxtTabFile file = new TxtTabFile(false);
			
			if (file.LoadContent(sFileContentString) == false)
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			Byte lastKey = 0;
			for (Int32 i = 0; i < file.GetRowCount(); ++i)
			{
				String strID = "";
				file.GetUtf16StringWithoutEmpty(i, "ID", "", out strID);
				//必须重新定义key，因为存在key不合法时的Key值问题，如果直接定义key的话，可能会继续出现错误问题，比如精英BOSS表中的多处，如果没有第一行，第二行就无法读取
				Byte key = 0;
				file.Getbyte(i, "ID", 0, out key);
				
				//调试器停止读取
				if (strID == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}
				
				WuShuangCfg cfg = null;
				// By precedence this reads as (ID present and different from the previous key) or
				// first row. A row with an empty ID or the same ID as the row above is folded onto
				// the previous record, so only a non-adjacent repeat of an ID is reported as a
				// duplicate. Logged row numbers are the data index plus three.
				if (strID != "" && lastKey != key || i == 0)
				{
					if (_GetWuShuangCfg(key) != null)
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
						return false;
					}
					
					cfg = new WuShuangCfg();
					
					cfg.m_btID = key;
					file.GetInt32(i, "WuShuangTimes", 0, out cfg.m_nWuShuangTimes);

					//英雄一夜成名英雄类型
					String YCHGHeroTypeString;
					file.GetUtf16StringWithoutEmpty(i, "YCHGHeroType", "EHERO_TYPE_INVALIDE", out YCHGHeroTypeString);
					// An unknown or missing hero type name leaves the field at its default instead
					// of failing the row.
					try
					{
						cfg.m_eYCHGHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), YCHGHeroTypeString);
					}
					catch (Exception)
					{}

					//第四日困雾风暴英雄类型
					String DNWFHeroTypeString;
					file.GetUtf16StringWithoutEmpty(i, "DNWFHeroType", "EHERO_TYPE_INVALIDE", out DNWFHeroTypeString);
					try
					{
						cfg.m_eDNWFHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), DNWFHeroTypeString);
					}
					catch (Exception)
					{}

					//醉卧梅花英雄类型
					String ZZDMHeroTypeString;
					file.GetUtf16StringWithoutEmpty(i, "ZZDMHeroType", "EHERO_TYPE_INVALIDE", out ZZDMHeroTypeString);
					try
					{
						cfg.m_eZZDMHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), ZZDMHeroTypeString);
					}
					catch (Exception)
					{}

					//英雄一夜成名开放起始时间
					String YCHGOpenDayString;
					file.GetUtf16StringWithoutEmpty(i, "YCHGOpenDay", "", out YCHGOpenDayString);
					// List columns are split on '|'. If ToArray reports failure, the row is logged
					// and the whole load fails.
					if (!StringUtility.ToArray(YCHGOpenDayString, '|', cfg.m_oYCHGOpenDay))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'YCHGOpenDay' is error in Row {0}!", i + 3);
						return false;
					}

					//第四日困雾风暴开放起始时间
					String DNWFOpenDayString;
					file.GetUtf16StringWithoutEmpty(i, "DNWFOpenDay", "", out DNWFOpenDayString);
					if (!StringUtility.ToArray(DNWFOpenDayString, '|', cfg.m_oDNWFOpenDay))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'DNWFOpenDay' is error in Row {0}!", i + 3);
						return false;
					}
					//醉卧梅花开放起始时间
					String ZZDMOpenDayString;
					file.GetUtf16StringWithoutEmpty(i, "ZZDMOpenDay", "", out ZZDMOpenDayString);
					if (!StringUtility.ToArray(ZZDMOpenDayString, '|', cfg.m_oZZDMOpenDay))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'ZZDMOpenDay' is error in Row {0}!", i + 3);
						return false;
					}
					
					file.GetInt32(i, "LevelCount", 0, out cfg.m_nLevelCount);

					String LevelLimitString;
					file.GetUtf16StringWithoutEmpty(i, "LevelLimit", "", out LevelLimitString);
					if (!StringUtility.ToArray(LevelLimitString, '|', cfg.m_oLevelLimit))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'LevelLimit' is error in Row {0}!", i + 3);
						return false;
					}
					
					//mapid
					String YCHGMapIDString;
					file.GetUtf16StringWithoutEmpty(i, "YCHGMapID", "", out YCHGMapIDString);
					if (!StringUtility.ToArray(YCHGMapIDString, '|', cfg.m_oYCHGMapID))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'YCHGMapID' is error in Row {0}!", i + 3);
						return false;
					}

					String DNWFMapIDString;
					file.GetUtf16StringWithoutEmpty(i, "DNWFMapID", "", out DNWFMapIDString);
					if (!StringUtility.ToArray(DNWFMapIDString, '|', cfg.m_oDNWFMapID))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'DNWFMapID' is error in Row {0}!", i + 3);
						return false;
					}

					String ZZDMMapIDString;
					file.GetUtf16StringWithoutEmpty(i, "ZZDMMapID", "", out ZZDMMapIDString);
					if (!StringUtility.ToArray(ZZDMMapIDString, '|', cfg.m_oZZDMMapID))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'ZZDMMapID' is error in Row {0}!", i + 3);
						return false;
					}
										
					//扫荡参数
					String SaoDangLevelLimitString;
					file.GetUtf16StringWithoutEmpty(i, "SaoDangLevelLimit", "", out SaoDangLevelLimitString);
					if (!StringUtility.ToArray(SaoDangLevelLimitString, '|', cfg.m_oSaoDangLevelLimit))
					{
						CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'SaoDangLevelLimit' is error in Row {0}!", i + 3);
						return false;
					}

					file.GetUInt16(i, "SaoDangVip", 0, out cfg.m_wSaoDangVip);
										
					m_oMapCfg[cfg.m_btID] = cfg;
				}
				else
				{
					// Continuation row: reuse the previous key so lastKey stays on the record
					// being extended.
					key = lastKey;
				}
				
				// Looks the current record up again so lastKey follows the ID actually stored.
				cfg = _GetWuShuangCfg(key);

				lastKey = cfg.m_btID;
			}
		}
		
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// 加载文件,创建是后存在,不再加载文件.
	/// </summary>
	/// <param name="strFileName">文件名称.tab为文本文件,其他默认为二进制文件.内部是否需要解密会判断.</param>
	/// <param name="bRealLoad">是否立刻加载,默认为立刻加载.false不加载等用到的时加载.为确保性能,使用这个参数的时候,告诉开发主管或者首席.</param>
	/// <returns>读取加载文件到内存</returns>
	public bool	Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName,
		bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return !bRealLoad || RealLoad();
	}


	/// <summary>
	/// Writes the loaded text table to m_strRealFileName plus '.bytes' and refuses when the source
	/// is already binary. Plain mode marshals the whole map; indexed mode writes a header and then
	/// the records.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}
		
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}
		
		if(!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(os.Data(), 0, (int)os.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			WuShuangTableAbstract tableAbstract= new WuShuangTableAbstract();
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			FileStream oFileStream = null;
			// Records are marshalled in ascending key order into the shared stream. Each entry
			// notes where its key byte starts relative to the data block and how many bytes the
			// key and cfg took.
			foreach (var pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				offsetInfo.m_dwOffset = osData.Size();
				osData.Marshal(pair.Key);
				osData.Marshal(pair.Value);
				offsetInfo.m_dwSize = osData.Size() - offsetInfo.m_dwOffset;
				tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = offsetInfo;
			}

			{
				// A separate stream holds the header because the shared one still holds the record
				// data.
				COctetsStream os = new COctetsStream();
				// Two UInt32 placeholders are written and patched later. The first becomes the
				// byte count after itself, and the second becomes the absolute offset where data
				// begins.
				UInt32 version = 0x00000000;
				os.Marshal(version);
				UInt32 OffsetPos = os.Size();
				os.Marshal(version);
				foreach (var pair in tableAbstract.m_oMapKey2OffsetInfo)
				{
					os.Marshal(pair.Key);
					os.Marshal(pair.Value.m_dwOffset);
					os.Marshal(pair.Value.m_dwSize);
				}
				// With a header of H bytes and OffsetPos at 4, the first word becomes H - 4, which
				// is what the reader fetches after the length word. The second becomes H, which
				// matches m_dwBeginDataOffset. The record data is then appended.
				os.Set(OffsetPos - 4, os.Size() - OffsetPos);
				os.Set(OffsetPos, os.Size());
				os.PushBack(osData.Data(), osData.Size());
				oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(os.Data(), 0, (int)os.Size());
				oFileStream.Flush();
				oFileStream.Close();
			}
		}
		return true;
	}
	

	/// <summary>
	/// 按编号获取配置
	/// </summary>
	/// <returns>编号对应的配置,不存在时返回null</returns>
	/// <param name="key">编号</param>
	public WuShuangCfg GetWuShuangCfg(byte key)
	{
		WuShuangCfg cfg = null;
		if (m_oMapCfg.TryGetValue(key, out cfg))
		{
			if (cfg != null)
			{
				return cfg;
			}
		}

		if(HasTableAbstract && (m_bIsTabFile == false))
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo offsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
			{
				return null;
			}

			_ReadLoadByKey(m_strRealFileName, key);

		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}

		cfg = null;
		m_oMapCfg.TryGetValue(key, out cfg);
		return cfg;
	}

	//为方暗存取代码，在处理正常代码逻辑时临时处理了这个之情
	private WuShuangCfg _GetWuShuangCfg(byte key)
	{
		WuShuangCfg cfg = null;
		if (!m_oMapCfg.TryGetValue(key, out cfg))
		{
			return null;
		}
		return cfg;
	}

	/// <summary>
	/// 获取全部配置
	/// </summary>
	/// <returns>全部配置,加载失败时返回null</returns>
	public SortedDictionary<byte, WuShuangCfg> GetAllWuShuangCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		return m_oMapCfg;
	}


	/// <summary>
	/// 获取数量
	/// </summary>
	public UInt32 GetCount()
	{
		if (HasTableAbstract && (m_bIsTabFile == false))
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
			return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}

			return (UInt32)m_oMapCfg.Count;
		}
	}

	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	/// <summary>
	/// 获取文件名称
	/// </summary>
	public string	GetFileName()
	{
		return m_strFileName;
	}
	/// <summary>
	/// 获取文件名称
	/// </summary>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}
	
	/// <summary>
	/// Reads one record through the index: seeks to the data start plus the key's offset and reads
	/// that entry's size in bytes. The record begins with its own key byte, which is decoded into
	/// oKey before the cfg.
	/// </summary>
	private bool _ReadLoadByKey(String strFilePath, byte oKey)
	{
		if(m_oTableAbstract == null)
		{
			return false;
		}
		
		if(m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo offsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(offsetInfo.m_dwSize);
			// For data starting at 100 and an entry with offset 40 and size 30, bytes 140 to 169
			// are read.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), (int)0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("WuShuangTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			WuShuangCfg value = new WuShuangCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);
			
			m_oMapCfg.Add(oKey, value);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("WuShuangTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", (string)strFilePath, (byte)oKey);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Opens the file and reads the index once; later calls return true straight away. Runs only in
	/// indexed binary mode.
	/// </summary>
	private bool _RealLoadTableAbstract(String strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}
		
		if(HasTableAbstract == false)
		{
			return false;
		}

		if(m_bIsTabFile != false)
		{
			return false;
		}

		if(strFilePath == "")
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

			UInt32 offsetPos = 0;
			
			WuShuangTableAbstract tableAbstract = new WuShuangTableAbstract();

			os.Clear();
			// Layout: a UInt32 length L, then L bytes holding the data start offset followed by
			// key, offset and size triples until the stream is exhausted.
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)offsetPos, os.Data(), (int)0, (int)4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("WuShuangTable::_LoadTableAbstract4, Load file '{0}' fail", (string)strFilePath);
				return false;
			}

			UInt32 tmp_size = 0;
			os.UnMarshal(ref tmp_size);
				
			os.Clear();
			os.Resize(tmp_size);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)offsetPos + 4, os.Data(), (int)0, (int)tmp_size) != tmp_size)
			{
				CLogProcessor.Instance().LOG_CRI("WuShuangTable::_LoadTableAbstract5, Load file '{0}' fail", (string)strFilePath);
				return false;
			}

			os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
			while (!(os.eos()))
			{
				Byte key = 0;
				TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref value.m_dwOffset);
				os.UnMarshal(ref value.m_dwSize);
				// Add throws on a repeated key, and the catch turns that into a load failure.
				tableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
			}
			// Assigned only after the whole index has been parsed, so a partly read index is never
			// kept.
			m_oTableAbstract = tableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("WuShuangTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", (string)strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 清理创建的临时数据
	/// </summary>
	public void UnInit()
	{
		// Releases the stream opened by the index loader through the reader and clears the field.
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// Exposes the index, which stays null until an indexed binary file has been read.
	/// </summary>
	public WuShuangTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
