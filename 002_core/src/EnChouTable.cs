/*
 * Loads a byte-keyed table of EnChouCfg records from either a tab-separated text file or a binary
 * octets file, and can write a loaded text table back out as binary. Load stores the manager,
 * reader and name; RealLoad, run at once or on first use, tries the given name and then the name
 * with the manager's suffix inserted. The static HasTableAbstract picks one of two binary layouts:
 * a single marshalled map, or an index header followed by per-key records that GetEnChouCfg reads
 * on demand through the kept-open m_oFileStream. Every read and write path clears and reuses the
 * manager's shared COctetsStream, and UnInit closes the file stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// HasTableAbstract is static, so the binary layout choice is shared by every instance of this
/// table, while m_bIsTabFile is per instance.
/// </summary>
public class EnChouTable
{
	/// <summary>
	/// Index read from the binary header: m_dwBeginDataOffset is where the record block starts in
	/// the file, and each entry's offset is relative to that start, so a record sits at
	/// m_dwBeginDataOffset + m_dwOffset and spans m_dwSize bytes.
	/// </summary>
	public class EnChouTableAbstract
	{
		// 数据部分的起始偏移
		public UInt32 m_dwBeginDataOffset;
		// key到TableAbstractOffsetInfo的映射
		public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo
			= new SortedDictionary<byte, TableAbstractOffsetInfo>();
	}
	
	// byte 到 EnChouCfg 的映射
	private SortedDictionary<byte, EnChouCfg> m_oMapCfg = new SortedDictionary<byte, EnChouCfg>();

	// 表管理类引用
	private CTableMgr m_oTableMgr;
	// 文件名
	private string m_strFileName;
	// 真实文件名
	private string m_strRealFileName;
	// 是否已经读表成功
	private bool m_bRealLoad = false;
	// 是不是Tab文件
	private bool m_bIsTabFile;
	// 文件读取接口引用
	private IFileReader m_pFileReader;
	// 文件串
	private FileStream m_oFileStream;
	// tableAbstract
	private EnChouTableAbstract m_oTableAbstract = null;
	// 是否有TableAbstract
	public static bool HasTableAbstract = false;
	
	// 只加载tableAbstract
	private bool _LoadTableAbstract()
	{
		// Same name fallback as RealLoad, but only reads the index; once m_oTableAbstract is set
		// the inner call returns true immediately, so repeated calls from GetEnChouCfg and
		// GetCount do no file work.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 尝试读取带后缀的
		string  strFileNameWithSuffix = "";
		int nPointPos = m_strFileName.LastIndexOf('.');
		if (nPointPos >= 0)
		{
			// A trailing ".bytes" is skipped so the suffix goes before the inner extension; with
			// suffix "xx", "A/b.c.bytes" becomes "A/b_xx.c.bytes", "A/b.c" becomes "A/b_xx.c" and
			// "A/b" becomes "A/b_xx".
			if (m_strFileName.Substring(nPointPos+1) == "bytes")
			{
				int nPointPos2 = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
				if (nPointPos2 >= 0)
				{
					nPointPos = nPointPos2;
				}
			}
			
			// "A/b.c" ---> "A/b_aaaa.c"
			strFileNameWithSuffix = m_strFileName.Substring(0, nPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointPos);	
		}
		else
		{
			strFileNameWithSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileNameWithSuffix))
		{
			m_strRealFileName = strFileNameWithSuffix;
			return true;
		}

		return false;
	}
	
	// 读取表格存储
	public bool RealLoad()
	{
		// m_strRealFileName records whichever name loaded, and CreateOctetsFile later writes next
		// to that name.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		// 尝试读取带后缀的
		string  strFileNameWithSuffix = "";
		int nPointPos = m_strFileName.LastIndexOf('.');
		if (nPointPos >= 0)
		{
			if (m_strFileName.Substring(nPointPos+1) == "bytes")
			{
				int nPointPos2 = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
				if (nPointPos2 >= 0)
				{
					nPointPos = nPointPos2;
				}
			}
			
			// "A/b.c" ---> "A/b_aaaa.c"
			strFileNameWithSuffix = m_strFileName.Substring(0, nPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointPos);	
		}
		else
		{
			strFileNameWithSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strFileNameWithSuffix))
		{
			m_strRealFileName = strFileNameWithSuffix;
			return true;
		}
		
		
		return false;
	}

	/// <summary>
	/// With an index, Total is the number of keys in the file and Loaded is how many records have
	/// been read lazily so far; without one only the loaded count is shown.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null)
			return;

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
	/// Once m_bRealLoad is set, any later call returns true whatever name is passed, so the
	/// suffixed retry in RealLoad never reloads.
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
				// Whole-map layout: the file is one marshalled SortedDictionary, unmarshalled
				// straight into m_oMapCfg.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
			
				// 读取八位组文件
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
			
				// 放入UnMarshal用的八位组流中进行解马
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Index layout: reading the header is what opens m_oFileStream, which the bulk
					// read below needs.
					if (!_RealLoadTableAbstract(strFileName))
						return false;
					
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					
					// Everything after the index is record data; for a 1000-byte file whose data
					// starts at 120, 880 bytes are read from offset 120.
					UInt32 dwDataStep = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

					os.Clear();
					os.Resize(dwDataStep);

					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataStep) != dwDataStep)
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					// The data block is key then record, repeated to the end of the stream;
					// records already cached by GetEnChouCfg keep their existing entry.
					while (!os.eos())
					{
						byte btKey = 0;
						EnChouCfg oCfg = new EnChouCfg();
						os.UnMarshal(ref btKey);
						os.UnMarshal(oCfg);
						if (!m_oMapCfg.ContainsKey(btKey))
							m_oMapCfg.Add(btKey, oCfg);					
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
				
			}

			// 关闭文件
			if (m_oFileStream != null)
				m_oFileStream.Close();
			
			// Only reached when every record unmarshalled; any failure above returns false with
			// the flag still clear so a later call retries.
			m_bRealLoad = true;			
			return true;
		}
		else
		{
			// Null or empty content fails quietly, letting RealLoad fall through to the suffixed
			// name.
			string strFileContent = m_pFileReader.ReadFile(strFileName);
			if (strFileContent == null || strFileContent.Equals(string.Empty))
			{
				return false;
			}
			
			TxtTabFile txtTabFile = new TxtTabFile(false);
			if (!txtTabFile.LoadContent(strFileContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			
			// key holds the ID of the record the previous row belonged to.
			byte key = 0;
			for (int i=0; i<txtTabFile.GetRowCount(); i++)
			{
				string strTemp;	
				txtTabFile.GetUtf16StringWithoutEmpty(i, "ID", "",  out strTemp);
				byte tableKey = 0;
				txtTabFile.Getbyte(i, "ID", 0, out tableKey);

				// 结束了
				if (strTemp == "" && i==0)
				{
					m_bRealLoad = true;			
					return true;		
				}

				EnChouCfg pEnChouCfg = null;
				// Reads as (ID non-empty and different from the previous record's) or first row.
				// IDs 1, empty, 2 give records 1 and 2, with the empty row joining record 1 and
				// contributing no fields; an ID seen earlier but not on the row before hits the
				// duplicate check below and fails the load.
				if (strTemp != "" && key != tableKey || i == 0)
				{
					// 看看是否已经有了
					if (_GetEnChouCfg(tableKey) != null)
					{
						// Error rows are reported as i+3, not the zero-based loop index.
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, tableKey);
						return false;
					}
				
					// 增加新的
					pEnChouCfg = new EnChouCfg();
					pEnChouCfg.m_btID = tableKey;
				
					txtTabFile.GetInt32(i, "EnChouTimes", 0, out pEnChouCfg.m_nEnChouTimes);
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "ChangeTypeYuanBaoCost", "", out strTemp);
					// Each list column is split on '|'; one bad cell aborts the whole load with
					// m_bRealLoad left false.
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oChangeTypeYuanBaoCost))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'ChangeTypeYuanBaoCost' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "WeekOpenType", "", out strTemp);
					if (!StringUtility.ToArray<EEnChouType>(strTemp, '|', pEnChouCfg.m_oWeekOpenType))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'WeekOpenType' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetInt32(i, "LevelCount", 0, out pEnChouCfg.m_nLevelCount);
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "LevelLimit", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oLevelLimit))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'LevelLimit' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "YYLMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oYYLMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'YYLMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "CMMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oCMMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'CMMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "DNMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oDNMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'DNMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "THDMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oTHDMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'THDMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "SZZTMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oSZZTMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'SZZTMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "BWZQMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oBWZQMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'BWZQMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "NZQTMapID", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oNZQTMapID))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'NZQTMapID' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "HeroSelectTips", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oHeroSelectTips))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'HeroSelectTips' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "SaoDangLevelLimit", "", out strTemp);
					if (!StringUtility.ToArray(strTemp, '|', pEnChouCfg.m_oSaoDangLevelLimit))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'SaoDangLevelLimit' is error in Row {0}!", i+3);
						return false;
					}
					
					txtTabFile.GetUInt16(i, "SaoDangVip", 0, out pEnChouCfg.m_wSaoDangVip);
					
					txtTabFile.GetUtf16StringWithoutEmpty(i, "FirstOpenType", "", out strTemp);
					if (!StringUtility.ToArray<EEnChouType>(strTemp, '|', pEnChouCfg.m_oFirstOpenType))
					{
						CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'FirstOpenType' is error in Row {0}!", i+3);
						return false;
					}
					
					m_oMapCfg[pEnChouCfg.m_btID] = pEnChouCfg;
				}
				else
					tableKey = key;

				// For a continuation row tableKey was reset to key, so this fetches the same
				// record and key is unchanged; for a new row it advances key to the new ID.
				pEnChouCfg = _GetEnChouCfg(tableKey);

				key = pEnChouCfg.m_btID;
			}
			
			m_bRealLoad = true;			
			return true;
		}
	}

	// 加载
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// With bRealLoad false nothing is read here; the first GetEnChouCfg, GetAllEnChouCfg or
		// GetCount call triggers loading.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		
		// 读取表格存表的数据
		return bRealLoad ? RealLoad() : true;
	}
	
	// 创建IDTable的二进制文件
	public bool CreateOctetsFile()
	{
		// 如果不是txt类型的，不去创建（文件本身就是二进制）
		if (!m_bIsTabFile)
			return false;
		
		// 先真正加载表
		if (!m_bRealLoad && !RealLoad())
			return false;
		
		// 得到内存池
		if (!HasTableAbstract)
		{
			// Binary output is written to the resolved name plus ".bytes", so "A/b_xx.c" produces
			// "A/b_xx.c.bytes".
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
		
			// 存储表格的内容
			os.Marshal(m_oMapCfg);
		
			// 创建文件设置为二进制存储
			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

			// 写表格的内存
			fileStream.Write(os.Data(), 0, (int)os.Size());

			// 刷新
			fileStream.Flush();

			// 关闭
			fileStream.Close();
		}
		else
		{
			// Records are first marshalled back to back into os, noting each one's offset and
			// size, then an index built from those notes is placed in front of them.
			EnChouTableAbstract _oTableDataAbstract = new EnChouTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			// 文件句柄
			FileStream fileStream = null;

			// 存每条数据
			foreach (KeyValuePair<byte, EnChouCfg> pair in m_oMapCfg)
			{
				// 记录偏移
				TableAbstractOffsetInfo oTableAbstractData = new TableAbstractOffsetInfo();
				// os was cleared above, so offsets count from the start of the record block,
				// matching how _ReadLoadByKey adds m_dwBeginDataOffset.
				oTableAbstractData.m_dwOffset = os.Size();

				os.Marshal(pair.Key);
				os.Marshal(pair.Value);

				oTableAbstractData.m_dwSize = (os.Size() - oTableAbstractData.m_dwOffset);
				// 记录id到oTableAbstractData的映射
				_oTableDataAbstract.m_oMapKey2OffsetInfo[pair.Key] = oTableAbstractData;
			}

			{
				// 这步存tableAbstract部分
				COctetsStream tmp_os = new COctetsStream();

				// 数据部分起始偏移占位
				UInt32 tmp_UInt32_PlaceHolder = 0;
				// The header becomes [index size][data start][key, offset, size per entry]: the
				// first placeholder is later set to the byte count after itself, the second to the
				// full header length. With N entries of E bytes each, index size is 4 + N·E and
				// data start is 8 + N·E, which _RealLoadTableAbstract reads back in that order.
				tmp_os.Marshal(tmp_UInt32_PlaceHolder);

				// 记录tableAbstract部分写前位置
				UInt32 tme_BeforeTableAbstractPos = tmp_os.Size();

				// 在tableAbstract部分写个开头占位值
				tmp_os.Marshal(tmp_UInt32_PlaceHolder);

				// 遍历数据部分的映射偏移并存入数据的key，以及存放入数据的偏移、大小到tableAbstract部分
				foreach (KeyValuePair<byte, TableAbstractOffsetInfo> poit2offset in _oTableDataAbstract.m_oMapKey2OffsetInfo)
				{
					tmp_os.Marshal(poit2offset.Key);
					tmp_os.Marshal(poit2offset.Value.m_dwOffset);
					tmp_os.Marshal(poit2offset.Value.m_dwSize);
				}

				// 修正整体大小
				tmp_os.Set(tme_BeforeTableAbstractPos - 4, tmp_os.Size() - tme_BeforeTableAbstractPos);

				// 修正tableAbstract部分写前位置
				tmp_os.Set(tme_BeforeTableAbstractPos, tmp_os.Size());

				// 合并数据流和位置流
				tmp_os.PushBack(os.Data(), os.Size());

				// 创建文件设置为二进制存储
				fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

				// 写表格的内存
				fileStream.Write(tmp_os.Data(), 0, (int)tmp_os.Size());

				// 刷新
				fileStream.Flush();

				// 关闭
				fileStream.Close();
			}
		}

		return true;
	}
	
	// 根据Key得到策划算法中新抽卡活动配置
	public EnChouCfg GetEnChouCfg(byte key)
	{
		// Cached records are returned without any file access.
		EnChouCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg))
		{
			if (pCfg != null)
				return pCfg;
		}
		
		// Index mode reads only the requested record; a key absent from the index returns null
		// without touching the data block.
		if (HasTableAbstract && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo outInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out outInfo))
				return null;

			// The result is not checked here; if the read fails the lookup below finds nothing and
			// null is returned.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		else
		{
			// 如果没有真正加载，则真正加载表
			if (!m_bRealLoad && !RealLoad())
				return null;
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// Looks only at what is already in the map and never triggers loading, so the text parser can
	/// use it to detect repeated IDs mid-load.
	/// </summary>
	private EnChouCfg _GetEnChouCfg(byte key)
	{
		EnChouCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}

		return pCfg;
	}

	// 得到表格中所有的数据
	public SortedDictionary<byte, EnChouCfg> GetAllEnChouCfg()
	{
		// 如果没有真正加载，则真正加载表
		if (!m_bRealLoad && !RealLoad())
			return null;
		
		// Returns the live map rather than a copy; in index mode RealLoad reads every record
		// first.
		return m_oMapCfg;
	}
	
	// 得到表格中有多少条数据
	public UInt32 GetCount()
	{
		// Index mode counts keys from the header alone, without reading any records.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			// 如果没有真正加载，则真正加载表
			if (!m_bRealLoad && !RealLoad())
				return 0;
		
			return (UInt32)m_oMapCfg.Count;
		}

		if (!_LoadTableAbstract())
			return 0;

		return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}
	
	// 是否已经读取
	public bool  HasRealLoad
	{
		get { return m_bRealLoad; }
	}
	
	
	// 得到文件名
	public string	GetFileName()
	{
		return m_strFileName;
	}

	public string	GetRealFileName()
	{
		return m_strRealFileName;
	}
	
	/// <summary>
	/// Needs the index and the open m_oFileStream from _RealLoadTableAbstract; callers reach it
	/// only after _LoadTableAbstract succeeds.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, byte oKey)
	{
		if(m_oTableAbstract == null)
			return false;

		if (m_oMapCfg.ContainsKey(oKey))
			return true;
		
		TableAbstractOffsetInfo outInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out outInfo))
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(outInfo.m_dwSize);

			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + outInfo.m_dwOffset), os.Data(), 0, 
				(int)outInfo.m_dwSize) != outInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("EnChouTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			EnChouCfg key = new EnChouCfg();
			// The record bytes begin with their own key, which overwrites oKey, so the map entry
			// uses the key stored in the file.
			os.UnMarshal(ref oKey);
			os.UnMarshal(key);

			m_oMapCfg.Add(oKey, key);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EnChouTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true at once when the index is cached, and false for text files or when
	/// HasTableAbstract is off, so only binary index files are opened here.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
			return true;

		if (!HasTableAbstract)
			return false;
		
		if (m_bIsTabFile)
			return false;
		
		if (strFilePath == "")
			return false;
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			// The stream stays open in m_oFileStream after this method for later per-key reads,
			// until _RealLoad or UnInit closes it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null)
				return false;

			UInt32 dwBeginOffet = 0;
			EnChouTableAbstract _oTableAbstract = new EnChouTableAbstract();

			os.Clear();
			os.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffet, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("EnChouTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			UInt32 dwTableAbstractSize = 0;
			// The first 4 bytes give the length of the rest of the index, which is then read from
			// offset 4.
			os.UnMarshal(ref dwTableAbstractSize);
			os.Clear();
			os.Resize(dwTableAbstractSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffet + 4, os.Data(), 0, (int)dwTableAbstractSize) != dwTableAbstractSize)
			{
				CLogProcessor.Instance().LOG_CRI("EnChouTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			// The index starts with the data-block offset, followed by key, offset, size entries
			// until the buffer ends.
			os.UnMarshal(ref _oTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				byte oKey = 0;
				TableAbstractOffsetInfo outInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref outInfo.m_dwOffset);
				os.UnMarshal(ref outInfo.m_dwSize);
				_oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, outInfo);
			}
			// Assigned only after the whole index parses, so a failure leaves m_oTableAbstract
			// null and the next call tries again.
			m_oTableAbstract = _oTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EnChouTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			// Closes through the reader that opened the stream and clears the field, so a later
			// UnInit does nothing.
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// Null until an index header has been read, in text mode, or when HasTableAbstract is off.
	/// </summary>
	public EnChouTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
}
