/*----------------------------------------------------------------
// 模块名：WeaponLevelTable
// 模块描述：武器相关配置
//----------------------------------------------------------------*/

using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds the weapon level configuration as a map from a ushort level to WeaponLevelCfg. It fills
/// the map either by parsing a tab-separated text file or by reading a binary file. When the static
/// HasTableAbstract flag is set, the binary file carries a key index, so single records can be read
/// on demand instead of loading the whole table.
/// </summary>
public class WeaponLevelTable
{
	/// <summary>
	/// In-memory form of the binary index: where record data starts in the file and, for each key,
	/// the record's offset relative to that start and its byte size.
	/// </summary>
	public class WeaponLevelTableAbstract
	{
		/// <summary>
		/// Absolute file position of the first record; every offset in the map is added to it
		/// before reading.
		/// </summary>
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
	
	private CTableMgr	m_oTableMgr;
	private string 		m_strFileName;
	private string		m_strRealFileName;
	private bool 		m_bRealLoad = false;
	private bool		m_bIsTabFile;
	private IFileReader m_pFileReader;
	private FileStream	m_oFileStream;
	private WeaponLevelTableAbstract m_oTableAbstract;
	/// <summary>
	/// Process-wide switch that changes both the binary layout written by CreateOctetsFile and how
	/// every instance reads binary files, so the writer and the reader must use the same setting.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Loads only the index, trying the configured name first and then the suffixed name; the name
	/// that worked is kept as the path for later per-key reads.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// Builds the fallback name by inserting "_" and the manager's suffix before the extension,
		// looking past a trailing "bytes" extension: with suffix "en", "w.txt.bytes" becomes
		// "w_en.txt.bytes", "w.txt" becomes "w_en.txt" and "w" becomes "w_en".
		string fileName = "";
		int lastDotIndex = m_strFileName.LastIndexOf('.');
		if (lastDotIndex >= 0)
		{
			if (m_strFileName.Substring(lastDotIndex+1) == "bytes")
			{
				int index = m_strFileName.Substring(0, lastDotIndex).LastIndexOf('.');
				if (index >= 0)
				{
					lastDotIndex = index;
				}
			}
			fileName = m_strFileName.Substring(0, lastDotIndex) +"_"+ m_oTableMgr.m_strTableFileNameSuffix +m_strFileName.Substring(lastDotIndex);
		}
		else
		{
			fileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(fileName))
		{
			m_strRealFileName = fileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads the whole table with the same two-name fallback as _LoadTableAbstract;
	/// m_strRealFileName records which name succeeded and is the base name CreateOctetsFile writes
	/// to.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string fileName = "";
		int lastDotIndex = m_strFileName.LastIndexOf('.');
		if (lastDotIndex >= 0)
		{
			if (m_strFileName.Substring(lastDotIndex+1) == "bytes")
			{
				int index = m_strFileName.Substring(0, lastDotIndex).LastIndexOf('.');
				if (index >= 0)
				{
					lastDotIndex = index;
				}
			}
			fileName = m_strFileName.Substring(0, lastDotIndex) +"_"+ m_oTableMgr.m_strTableFileNameSuffix +m_strFileName.Substring(lastDotIndex);
		}
		else
		{
			fileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(fileName))
		{
			m_strRealFileName = fileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Cache of loaded records; in index mode it may hold only the keys requested so far.
	/// </summary>
	SortedDictionary<ushort, WeaponLevelCfg>	m_oMapCfg = new SortedDictionary<ushort, WeaponLevelCfg>();
	public void ProfileLoaded(StringBuilder sb)
	{
		// Prints nothing until the index has been read, so tables loaded from text or without an
		// index never appear in this report.
		if (null == m_oTableAbstract)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
			return;
		}
		sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
	}

	/// <summary>
	/// Returns true at once after any earlier success, so later calls ignore strFileName. In index
	/// mode the whole data section after the index is read and decoded in one pass.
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

		if (!m_bIsTabFile)	// 二进制载入
		{
			if (!HasTableAbstract)
			{
				// The stream belongs to the table manager and is shared, so it is cleared before
				// each use and its contents are not kept between calls.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (false == m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					// Data runs from the recorded start offset to the end of the file, with
					// records stored back to back as a key followed by its value.
					uint dwLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwLength);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwLength) != dwLength)
					{
						CLogProcessor.Instance().LOG_CRI("WeaponLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!os.eos())
					{
						ushort key1 = 0;
						WeaponLevelCfg key2 = new WeaponLevelCfg();
						os.UnMarshal(ref key1);
						os.UnMarshal(key2);
						// When a key repeats, the first record read is kept.
						if (!m_oMapCfg.ContainsKey(key1))
						{
							m_oMapCfg.Add(key1, key2);
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// Once every record is in memory, the handle opened for reading the index is closed.
			if (null != m_oFileStream)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		
		string filecontent = m_pFileReader.ReadFile(strFileName);
		if (null == filecontent || filecontent.Equals(string.Empty))
		{
			return false;
		}

		TxtTabFile TabFile = new TxtTabFile(false);
		if (!TabFile.LoadContent(filecontent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
			return false;
		}
		// Level of the previous row. A row whose Level cell is empty, or whose Level equals this
		// value, continues that level and only adds another compound item.
		ushort nAsistantKey = 0;

		/* 开始读取配置项 */
		int Row = 0;

		{
			for (Row = 0;Row < TabFile.GetRowCount();Row++)
			{
				string Temp_Key;
				TabFile.GetUtf16StringWithoutEmpty(Row,"Level", "", out Temp_Key);
				ushort key = 0;
				TabFile.GetUInt16(Row,"Level", 0, out key);
				
				// 遇到空行终止执行
				if (Temp_Key == "" && Row == 0)	// 只有第一行为空行时生效
				{
					// An empty Level in the very first row means an empty table, and it still
					// counts as a successful load.
					m_bRealLoad = true;
					return true;
				}
				
				WeaponLevelCfg Value = null;
				// Row 0 always starts a new level. For example, rows with Level 1, empty and 2
				// give level 1 the compound items of the first two rows and level 2 the item of
				// the third.
				if ((Temp_Key != "" && nAsistantKey != key) || 0 == Row)
				{
					// A level that is already present, and is not the previous row's level, fails
					// the whole load.
					if ( null != _GetWeaponLevelCfg(key) )
					{
						CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::Load, Error in line {0}, Key '{1}' already exists!", Row + 3, key);
						return false;
					}
					Value = new WeaponLevelCfg();
                    Value.m_wLevel = key;
					TabFile.GetInt32(Row,"Gold", 0, out Value.m_nGold);
					m_oMapCfg[Value.m_wLevel] = Value;
				}
				else
				{
					key = nAsistantKey;
				}
				Value = _GetWeaponLevelCfg(key);

				{
					bool hasValue = false;
					ItemChangeInfo item = new ItemChangeInfo();
					string Temp_m_dwItemID;
					// A row adds a compound item only when its CompoundItemID cell is non-empty.
					TabFile.GetUtf16StringWithoutEmpty(Row,"CompoundItemID", "", out Temp_m_dwItemID);
					hasValue = (Temp_m_dwItemID != "");
					if ( hasValue )
					{
						TabFile.GetUInt32(Row,"CompoundItemID", 0, out item.m_dwItemID);
						TabFile.GetUInt16(Row,"CompoundItemDelta", 0, out item.m_wItemDelta);
						Value.m_oCompoundItem.Add(item);
					}
				}

				nAsistantKey = Value.m_wLevel;
			}
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Only stores the settings unless bRealLoad is set; otherwise loading happens lazily on the
	/// first getter call. bIsTabFile selects text parsing over binary reading.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		return !bRealLoad || RealLoad();
	}
	/// <summary>
	/// Converts a table loaded from a text file into a binary file named m_strRealFileName plus
	/// ".bytes"; a binary source is refused.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}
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
		else
		{
			// Index mode marshals the records first, so each key's offset and size within the data
			// block are known before the header is built.
			WeaponLevelTableAbstract pAbstract = new WeaponLevelTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			foreach (KeyValuePair<ushort, WeaponLevelCfg> ele in m_oMapCfg)
			{
				TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
				info.m_dwOffset = os.Size();
				os.Marshal(ele.Key);
				os.Marshal(ele.Value);
				info.m_dwSize = os.Size() - info.m_dwOffset;
				pAbstract.m_oMapKey2OffsetInfo[ele.Key] = info;
			}
			COctetsStream os1 = new COctetsStream();
			{
				uint dwFileLength = 0;
				// Writes two uint placeholders: the header length after the first field, then the
				// absolute start of the record data.
				os1.Marshal(dwFileLength);
				{
					uint dwData = os1.Size();
					os1.Marshal(dwFileLength);
					foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> ele in pAbstract.m_oMapKey2OffsetInfo)
					{
						os1.Marshal(ele.Key);
						os1.Marshal(ele.Value.m_dwOffset);
						os1.Marshal(ele.Value.m_dwSize);
					}
					// Back-patches both placeholders, assuming a 4-byte uint. If the index entries
					// take 20 bytes, the header is 28 bytes, so offset 0 gets 24 and offset 4 gets
					// 28; _RealLoadTableAbstract reads these back as the length and the data
					// start.
					os1.Set(dwData - 4, os1.Size() - dwData);
					os1.Set(dwData, os1.Size());
					// Record data follows the header directly, matching the start offset just
					// written.
					os1.PushBack(os.Data(), os.Size());
					FileStream fsAbstract = null;
					fsAbstract = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					fsAbstract.Write(os1.Data(), 0, (int)os1.Size());
					fsAbstract.Flush();
					fsAbstract.Close();
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Returns a cached record first. In index mode it reads only the requested record from the
	/// open file; otherwise it triggers a full load. Returns null for a key not in the table or
	/// when loading fails.
	/// </summary>
	public WeaponLevelCfg GetWeaponLevelCfg(ushort key)
	{
		WeaponLevelCfg pWeaponLevelCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pWeaponLevelCfg) && null != pWeaponLevelCfg)
		{
			return pWeaponLevelCfg;
		}

		if (HasTableAbstract && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo info = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
			{
				return null;
			}
			// The result of this call is not checked; the final lookup below decides what is
			// returned.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}

		pWeaponLevelCfg = null;
		m_oMapCfg.TryGetValue(key, out pWeaponLevelCfg);
		return pWeaponLevelCfg;
	}

	private WeaponLevelCfg _GetWeaponLevelCfg(ushort key)
	{
		WeaponLevelCfg pWeaponLevelCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pWeaponLevelCfg))
		{
			return null;
		}
		return pWeaponLevelCfg;
	}

	public SortedDictionary<ushort, WeaponLevelCfg> GetAllWeaponLevelCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In index mode counts index entries without reading any record; otherwise forces a full load
	/// and returns 0 if that fails.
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
		else
		{
			if (!_LoadTableAbstract())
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
	/// Reads one record using its indexed offset and size. It needs the index and the file stream
	/// opened by _RealLoadTableAbstract.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (null == m_oTableAbstract)
		{
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo info = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(info.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			WeaponLevelCfg Value = new WeaponLevelCfg();
			// Each record stores its own key ahead of the value, so oKey is overwritten with the
			// stored key before the value is decoded.
			os.UnMarshal(ref oKey);
			os.UnMarshal(Value);
			m_oMapCfg.Add(oKey, Value);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Opens the binary file and reads a 4-byte header length, then that many bytes holding the
	/// data start followed by key, offset and size entries until the buffer ends. The file stays
	/// open for later per-key reads until UnInit.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// After the first success the index is reused, whatever path is passed.
		if (null != m_oTableAbstract)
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
			if (null == m_oFileStream)
			{
				return false;
			}
			uint dwOffset = 0;
			WeaponLevelTableAbstract TableAbstract = new WeaponLevelTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwDataLength = 0;
			os.UnMarshal(ref dwDataLength);

			os.Clear();
			os.Resize(dwDataLength);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwDataLength) != dwDataLength)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);

			while (!os.eos())
			{
				ushort key1 = 0;
				TableAbstractOffsetInfo key2 = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key1);
				os.UnMarshal(ref key2.m_dwOffset);
				os.UnMarshal(ref key2.m_dwSize);
				TableAbstract.m_oMapKey2OffsetInfo.Add(key1, key2);
			}

			m_oTableAbstract = TableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("WeaponLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases the file handle kept open for on-demand record reads, and does nothing if no file
	/// is open.
	/// </summary>
	public void UnInit()
	{
		if (null != m_oFileStream)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public WeaponLevelTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
};
