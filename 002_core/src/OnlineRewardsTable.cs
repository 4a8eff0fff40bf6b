// Auto Generate, Don't Modify It!
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using OBBENOR;

/// <summary>
/// 自动生成类: OnlineRewards
/// 说明: 
/// </summary>
public class OnlineRewardsTable
{
	/// <summary>
	/// Loads a table of online-reward groups keyed by a UInt16 day, from either a tab-separated
	/// text file or a binary file, and can write the loaded data back out as a binary file. Load
	/// stores the manager, reader and file name, and RealLoad tries that name first and then a
	/// variant with "_" and the manager's suffix inserted before the extension. In binary mode with
	/// the static HasTableAbstract set, the file begins with an index of per-key offsets and sizes.
	/// GetOnlineRewardsMap then reads just the requested record through the stream kept open in
	/// m_oFileStream; without the index, the whole file is unmarshalled at once. Reads and writes
	/// reuse the manager's shared COctetsStream after clearing it, so they must not interleave with
	/// other users of that stream.
	/// </summary>
	private CTableMgr m_oTableMgr;
	// 不含路径，如"TabFile/IplimitName.bytes"返回"IplimitName.bytes"，二进制文件应以".bytes"结尾
	private string m_strFileName;
	// 真实读取文件的文件名（如果不存在TabFile/IplimitName.bytes则可能实际加载TabFile/IplimitName_HZ.bytes）
	private string m_strRealFileName;
	/// <summary>
	/// Set once the whole table has been read; _RealLoad returns true at once after that, so a
	/// later call never reloads.
	/// </summary>
	private bool m_bRealLoad = false;
	// 是否文本方式读取
	private bool m_bIsTabFile;
	// 文件读取类
	private IFileReader m_pFileReader;

	//非文本方式读取时候使用
	private FileStream m_oFileStream = null;
	/// <summary>
	/// Index read from the head of an indexed binary file; null until _RealLoadTableAbstract
	/// succeeds, and while null ProfileLoaded appends nothing.
	/// </summary>
	private OnlineRewardsTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so one setting covers every instance; it selects the indexed binary layout for both
	/// loading and CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Sorted by key, so CreateOctetsFile writes records and index entries in ascending key order.
	/// </summary>
	private SortedDictionary<UInt16, OnlineRewardsMap> m_oMapCfg = new SortedDictionary<UInt16, OnlineRewardsMap>();
	public OnlineRewardsTable()
	{
	}

	/// <summary>
	/// 读取TableAbstract，文件名剪掉后缀加"_"+m_oTableMgr.m_strTableFileNameSuffix后再加原后缀
	/// </summary>
	/// <returns>是否成功</returns>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		// Builds the fallback name: "a.txt" becomes "a_XX.txt" for suffix XX, "a.txt.bytes"
		// becomes "a_XX.txt.bytes" because the search steps back past "bytes", and a name without
		// a dot just gets "_XX" appended.
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex2 >= 0)
				{
					nIndex = nIndex2;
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

	/// <summary>
	/// Same two-name fallback as _LoadTableAbstract, but loads the full table; the name that worked
	/// is kept as the real file name used by CreateOctetsFile.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex2 >= 0)
				{
					nIndex = nIndex2;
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

	public void ProfileLoaded(StringBuilder sb)
	{
		//由于分开载入，因此显示已载入key数量
		if (null == m_oTableAbstract) return;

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
	/// Three paths: binary without index, binary with index, or text; each sets m_bRealLoad only on
	/// success.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad) return true;
		if (strFileName == "") return false;

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				// The file holds one marshalled dictionary, the same form CreateOctetsFile writes
				// when HasTableAbstract is false.
				if (!m_pFileReader.ReadOctetsFile(strFileName, os)) return false;
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (!_RealLoadTableAbstract(strFileName)) return false;

					COctetsStream os = m_oTableMgr.os;

					os.Clear();
					// The data section runs from the begin offset to the end of the file; for a
					// 1000-byte file with offset 40, 960 bytes are read.
					UInt32 dwBeginDataOffset = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwBeginDataOffset);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,
						os.Data(), 0, (int)dwBeginDataOffset) != dwBeginDataOffset)
					{
						CLogProcessor.Instance().LOG_CRI("OnlineRewardsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!os.eos())
					{
						UInt16 key = new UInt16();
						OnlineRewardsMap cfg = new OnlineRewardsMap();
						os.UnMarshal(ref key);
						os.UnMarshal(cfg);
						// Entries already fetched one by one through _ReadLoadByKey are kept, not
						// replaced.
						if (!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, cfg);
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			//关闭文件
			if (null != m_oFileStream) m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}

		// 获得文件内容
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (null == strContent || strContent.Equals(string.Empty))
			return false;

		TxtTabFile tabFile = new TxtTabFile(false);
		if (!tabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Day of the previous row; rows whose Day is blank or repeats it add rewards to that same
		// group.
		UInt16 wLastOnlineRewards = 0;
		for (int i = 0; i < tabFile.GetRowCount(); i++)
		{
			string strDay;
			tabFile.GetUtf16StringWithoutEmpty(i, "Day", "", out strDay);
			UInt16 key = 0;
			tabFile.GetUInt16(i, "Day", 0, out key);
			// A blank Day on the first row means an empty table, which still counts as a
			// successful load.
			if (strDay == "" && 0 == i) // 空行
			{
				m_bRealLoad = true;
				return true;
			}
			OnlineRewardsMap Cfg = null;
			// A new group starts on the first row or when Day is non-blank and differs from the
			// previous row. For Days 1, blank, 1, 2, rows 0–2 go to day 1 and row 3 starts day 2;
			// for 1, 2, 1 the third row finds day 1 already present and loading fails.
			if ((strDay != "" && wLastOnlineRewards != key) || 0 == i)
			{
				if (null != _GetOnlineRewardsMap(key))
				{
					CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
					return false;
				}
				Cfg = new OnlineRewardsMap();
				Cfg.m_wDay = key;
				m_oMapCfg[Cfg.m_wDay] = Cfg;
			}
			else
			{
				key = wLastOnlineRewards;
			}

			Cfg = _GetOnlineRewardsMap(key);
			Boolean bIsOk = false;
			OnlineRewardsCfg Table = new OnlineRewardsCfg();

			string strTemp;
			tabFile.GetUtf16StringWithoutEmpty(i, "Minute", "", out strTemp);
			// A row with a blank Minute adds no reward entry but still keeps its group as the
			// previous day.
			bIsOk = (strTemp != "");
			if (bIsOk)
			{
				tabFile.GetUInt16(i, "Minute", 0, out Table.m_wMinute);
				tabFile.GetUInt32(i, "Gold", 0, out Table.m_dwGold);
				tabFile.GetUInt32(i, "YuanBao", 0, out Table.m_dwYuanBao);
				tabFile.GetUInt32(i, "ItemID", 0, out Table.m_dwItemID);
				tabFile.GetUInt16(i, "ItemCount", 0, out Table.m_wItemCount);
				Cfg.m_oOnlineRewardsCfg.Add(Table);
			}
			wLastOnlineRewards = Cfg.m_wDay;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// 读取表
	/// </summary>
	/// <param name="strFileName">目标文件路径</param>
	/// <returns>是否成功</returns>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		// With bRealLoad false nothing is read here and true is returned; the getters load on
		// first use.
		return (!bRealLoad || RealLoad());
	}

	/// <summary>
	/// 创建二进制文件
	/// </summary>
	/// <returns>是否成功</returns>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{//表格本身是二进制表格，不需要创建
			return false;
		}
		if (!m_bRealLoad)
		{
			if (!RealLoad()) return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			// The output name is the real file name plus ".bytes", so a name already ending in
			// ".bytes" gets the suffix twice.
			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream.Write(os.Data(), 0, (int)os.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			OnlineRewardsTableAbstract os1 = new OnlineRewardsTableAbstract();
			COctetsStream os2 = m_oTableMgr.os;
			os2.Clear();
			FileStream fileStream = null;
			foreach (KeyValuePair<UInt16, OnlineRewardsMap> kvp in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets count from the start of the data section, and each record holds its key
				// followed by its map.
				oOffsetInfo.m_dwOffset = os2.Size();
				os2.Marshal(kvp.Key);
				os2.Marshal(kvp.Value);
				oOffsetInfo.m_dwSize = os2.Size() - oOffsetInfo.m_dwOffset;
				os1.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;
			}
			{
				COctetsStream file = new COctetsStream();
				UInt32 dwBeginDataOffset = 0;
				// Layout: a UInt32 header length, a UInt32 data begin offset, then key, offset and
				// size for each entry, then the records; _RealLoadTableAbstract reads it in this
				// order.
				file.Marshal(dwBeginDataOffset);
				{
					UInt32 posBeginOffset = file.Size();
					file.Marshal(dwBeginDataOffset);
					foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> kvp in os1.m_oMapKey2OffsetInfo)
					{
						file.Marshal(kvp.Key);
						file.Marshal(kvp.Value.m_dwOffset);
						file.Marshal(kvp.Value.m_dwSize);
					}
					// Both slots are filled in once the index size is known: if the index ends at
					// byte N, the first slot gets N-4 (header bytes after it) and the second gets
					// N, where the records begin.
					file.Set(posBeginOffset - 4, file.Size() - posBeginOffset);
					file.Set(posBeginOffset, file.Size());
					file.PushBack(os2.Data(), os2.Size());

					fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					fileStream.Write(file.Data(), 0, (int)file.Size());
					fileStream.Flush();
					fileStream.Close();
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns a cached entry first; otherwise loads either the whole table or just this key, and
	/// returns null when the key is absent or loading fails.
	/// </summary>
	public OnlineRewardsMap GetOnlineRewardsMap(UInt16 key)
	{
		OnlineRewardsMap Cfg = null;
		if (m_oMapCfg.TryGetValue(key, out Cfg) && null != Cfg)
		{
			return Cfg;
		}

		// Text files and unindexed binary files can only be loaded whole.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract()) return null;
			TableAbstractOffsetInfo oOffsetInfo;
			// A key missing from the index gives null without touching the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo)) return null;
			_ReadLoadByKey(m_strRealFileName, key);
		}
		Cfg = null;
		m_oMapCfg.TryGetValue(key, out Cfg);
		return Cfg;
	}

	/// <summary>
	/// Looks only at entries already in memory and never triggers a load; the text loader uses it
	/// for duplicate checks.
	/// </summary>
	private OnlineRewardsMap _GetOnlineRewardsMap(UInt16 key)
	{
		OnlineRewardsMap Cfg = null;
		if (!m_oMapCfg.TryGetValue(key, out Cfg))
		{
			return null;
		}
		return Cfg;
	}

	/// <summary>
	/// In indexed mode this still reads the whole data section through RealLoad.
	/// </summary>
	public SortedDictionary<UInt16, OnlineRewardsMap> GetAllOnlineRewardsMap()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad()) return null;
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed mode the count comes from the index, so no records are read.
	/// </summary>
	public UInt32 GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return 0;
			}
			return (UInt32)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract()) return 0;
			return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	/// <summary>
	/// 是否已经真实加载
	/// </summary>
	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
	}

	/// <summary>
	/// 获得表格的源文件名
	/// </summary>
	/// <returns></returns>
	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// 获得表格的真正加载的文件名
	/// </summary>
	/// <returns></returns>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Reads one record at begin offset plus record offset through the stream opened by
	/// _RealLoadTableAbstract. The key stored in the record is unmarshalled over oKey before it is
	/// added.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
	{
		if (null == m_oTableAbstract) return false;

		if (m_oMapCfg.ContainsKey(oKey)) return true;

		TableAbstractOffsetInfo oOffsetInfo;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo)) return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;

			os.Clear();
			os.Resize(oOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset),
				os.Data(), 0, (int)(oOffsetInfo.m_dwSize)) != oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			OnlineRewardsMap cfg = new OnlineRewardsMap();

			os.UnMarshal(ref oKey);
			os.UnMarshal(cfg);

			m_oMapCfg.Add(oKey, cfg);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 真实读取TableAbstract
	/// </summary>
	/// <param name="strFilePath">目标文件路径</param>
	/// <returns>是否成功</returns>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Once an index is loaded, later calls return true whatever path they pass.
		if (null != m_oTableAbstract) return true;
		// Only indexed binary tables have an index, so text mode or an unset flag makes this fail
		// and callers fall back or return null.
		if (!HasTableAbstract) return false;
		if (m_bIsTabFile) return false;
		if (strFilePath == "") return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays open after this returns so per-key reads can reuse it; UnInit
			// closes it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (null == m_oFileStream) return false;

			UInt32 dwTempOffset = 0;
			OnlineRewardsTableAbstract TableAbstract = new OnlineRewardsTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTempOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			UInt32 dwSize = 0;
			// The first four bytes give the length of the rest of the header: the begin offset
			// plus all index entries.
			os.UnMarshal(ref dwSize);
			os.Clear();
			os.Resize(dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTempOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				UInt16 sKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref sKey);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);
				TableAbstract.m_oMapKey2OffsetInfo.Add(sKey, oOffsetInfo);
			}

			m_oTableAbstract = TableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// In-memory form of the binary header: where records start and each key's record position and
	/// length.
	/// </summary>
	public class OnlineRewardsTableAbstract
	{
		public UInt32 m_dwBeginDataOffset;
		public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Closes the stream kept for per-key reads; after this, per-key loading of records not yet
	/// cached cannot read the file.
	/// </summary>
	public void UnInit()
	{
		if (null != m_oFileStream)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public OnlineRewardsTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
}
