/*
 * Loads a table of CrazyOpenBoxTimeCfg records keyed by uint, from either a tab-separated text
 * file or a binary octets file, and can write the loaded table back out as a ".bytes" binary file.
 * Load stores the settings and may put off reading; RealLoad and _LoadTableAbstract first try the
 * given name, then a name with the table manager's suffix added. When the static HasTableAbstract
 * flag is set, a binary file starts with an index of key, offset and size. Records are then read
 * one at a time on demand, through a FileStream that stays open until UnInit. Every read and write
 * uses the table manager's single COctetsStream buffer, and each step clears it before use.
 */
using OBBENOR;

public class CrazyOpenBoxTimeTable
{
	/// <summary>
	/// Parsed index header. m_dwBeginDataOffset is the absolute file position where record data
	/// starts. The map gives, for each key, the record's offset from that start and its byte size.
	/// </summary>
	public class CrazyOpenBoxTimeTableAbstract
	{
		public uint m_dwBeginDataOffset = 0;
		public System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint,TableAbstractOffsetInfo>();
	};

	/// <summary>
	/// Tries the configured name first. On failure it inserts "_" plus the manager's suffix before
	/// the extension, treating a trailing ".bytes" as part of a double extension. With suffix "en",
	/// "a.txt.bytes" becomes "a_en.txt.bytes", "a.txt" becomes "a_en.txt" and "a" becomes "a_en".
	/// m_strRealFileName records the name that worked; CreateOctetsFile and per-key reads use it
	/// later.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strNewFileName = "";
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0)
		{
			if (m_strFileName.Substring(nDotPos + 1) == "bytes")
			{
				// For "a.txt.bytes" the last dot is the one before "bytes", so the search moves
				// back to the dot in "a.txt", giving the split point at index 1.
				int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nDotPos2 >= 0)
				{
					nDotPos = nDotPos2;
				}
			}
			strNewFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
		}
		else
		{
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strNewFileName))
		{
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Appends one line of load statistics. With an index, Total is the number of indexed keys and
	/// Loaded is the number of records read into memory so far. It returns early when no index has
	/// been parsed.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
			return;
		}
		sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
		return;
	}

	/// <summary>
	/// Once m_bRealLoad is set, later calls return true without reading. There are three paths: a
	/// plain binary file unmarshalled whole into the map; an indexed binary file, whose index is
	/// parsed first and whose whole data region is then read in one buffer; or a tab text file
	/// parsed row by row.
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

		if (m_bIsTabFile == false)
		{
			if (!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (_RealLoadTableAbstract(strFileName) == false)
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Records follow the header back to back, so the data region is the file
					// length minus the header size.
					uint dwFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwFileSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwFileSize) != dwFileSize)
					{
						CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Each record is a key followed by its value, in the order CreateOctetsFile
					// writes them. If a key appears twice, the first one is kept.
					while (os.eos() == false)
					{
						uint dwKey = 0;
						CrazyOpenBoxTimeCfg oValue = new CrazyOpenBoxTimeCfg();
						os.UnMarshal(ref dwKey);
						os.UnMarshal(oValue);
						if (!m_oMapCfg.ContainsKey(dwKey))
						{
							m_oMapCfg.Add(dwKey, oValue);
						};
					}
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// The stream can be closed once every record is in memory, because no per-key read
			// will need it.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		else
		{
			string strFileContent = m_pFileReader.ReadFile(strFileName);
			if (strFileContent == null || strFileContent.Equals(string.Empty))
			{
				return false;
			}
			TxtTabFile stTabFile = new TxtTabFile(false);
			if (!stTabFile.LoadContent(strFileContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			};

			uint dwPrevKey = 0;
			for (int i = 0; i < stTabFile.GetRowCount(); i++)
			{
				string readFlag = "";
				stTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out readFlag);
				uint dwKey = 0;
				stTabFile.GetUInt32(i, "ID", 0, out dwKey);
				// An empty ID on the first row counts as an empty table, and the load succeeds.
				if (readFlag == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}
				CrazyOpenBoxTimeCfg oValue = null;
				// A new record starts when the ID is non-empty and differs from the previous row's
				// ID, or on the first row. Rows with an empty ID, or the same ID as the row just
				// before, only carry the previous key forward. A repeated ID that is not adjacent
				// fails the load.
				if ((readFlag != "" && dwPrevKey != dwKey) || (i == 0))
				{
					if (_GetCrazyOpenBoxTimeCfg(dwKey) != null)
					{
						CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 2 + 1, dwKey);
						return false;
					}
					oValue = new CrazyOpenBoxTimeCfg();
					oValue.m_dwID = dwKey;

					stTabFile.GetUtf16String(i, "BeginTime", "", out oValue.m_strBeginTime);

					stTabFile.GetUtf16String(i, "EndTime", "", out oValue.m_strEndTime);

					stTabFile.GetUInt32(i, "RankUpdateTime", 0, out oValue.m_dwRankUpdateTime);

					stTabFile.GetUtf16String(i, "RankResetTime", "", out oValue.m_strRankResetTime);

					m_oMapCfg[oValue.m_dwID] = oValue;
				}
				else
				{
					dwKey = dwPrevKey;
				}
				oValue = _GetCrazyOpenBoxTimeCfg(dwKey);
				dwPrevKey = oValue.m_dwID;
			};

			m_bRealLoad = true;
			return true;
		}
	}

	/// <summary>
	/// When bRealLoad is false nothing is read here, and the accessors load on first use.
	/// bIsTabFile defaults to true.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return bRealLoad ? RealLoad() : true;
	}

	/// <summary>
	/// Works only when the source was a tab file. It writes m_strRealFileName + ".bytes", either as
	/// one marshalled map or, with HasTableAbstract, as an index header followed by the records.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}
		if (m_bRealLoad == false)
		{
			if (!RealLoad())
			{
				return false;
			}
		}
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			CrazyOpenBoxTimeTableAbstract oTableAbstract = new CrazyOpenBoxTimeTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream fs = null;
			foreach (var item in m_oMapCfg)
			{
				TableAbstractOffsetInfo oTableAbstractInfo = new TableAbstractOffsetInfo();
				// Offsets are measured from the start of the data region, and each size is the
				// bytes one key-plus-value pair took.
				oTableAbstractInfo.m_dwOffset = os.Size();
				os.Marshal(item.Key);
				os.Marshal(item.Value);
				oTableAbstractInfo.m_dwSize = os.Size() - oTableAbstractInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oTableAbstractInfo;
			}
			COctetsStream oAbstractInfo = new COctetsStream();
			// Two uint placeholders are written; the 4-byte reads in _RealLoadTableAbstract and
			// the dwSize - 4 below expect each to take 4 bytes. After the loop, the first one is
			// set to the header body length and the second to the total header size, which is
			// where data begins. For 2 keys: body = 4 + 2*12 = 28, data offset = 32.
			uint dwFileHead = 0;
			oAbstractInfo.Marshal(dwFileHead);
			uint dwSize = oAbstractInfo.Size();
			oAbstractInfo.Marshal(dwFileHead);
			foreach (var item in oTableAbstract.m_oMapKey2OffsetInfo)
			{
				oAbstractInfo.Marshal(item.Key);
				oAbstractInfo.Marshal(item.Value.m_dwOffset);
				oAbstractInfo.Marshal(item.Value.m_dwSize);
			}
			oAbstractInfo.Set(dwSize - 4, oAbstractInfo.Size() - dwSize);
			oAbstractInfo.Set(dwSize, oAbstractInfo.Size());
			// The records are placed right after the header, so an index offset plus
			// m_dwBeginDataOffset gives the record's absolute file position.
			oAbstractInfo.PushBack(os.Data(), os.Size());
			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oAbstractInfo.Data(), 0, (int)oAbstractInfo.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}

	/////////////////// Access ///////////////////
	public CrazyOpenBoxTimeCfg GetCrazyOpenBoxTimeCfg(uint key)
	{
		// Returns a cached record if one is present. Otherwise, non-indexed or tab tables get a
		// full load, while indexed binary tables load only the index and read only this key's
		// bytes. Returns null if the key is absent or loading fails.
		CrazyOpenBoxTimeCfg value = null;
		if (m_oMapCfg.TryGetValue(key, out value))
		{
			if (value != null)
			{
				return value;
			}
		}
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (m_bRealLoad == false)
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
			TableAbstractOffsetInfo oTableAbstractInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractInfo))
			{
				return null;
			}
			// The result is not checked; the lookup below returns null if the read failed.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		value = null;
		m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	private CrazyOpenBoxTimeCfg _GetCrazyOpenBoxTimeCfg(uint key)
	{
		CrazyOpenBoxTimeCfg value = null;
		if (!m_oMapCfg.TryGetValue(key, out value))
		{
			return null;
		}
		return value;
	}

	public System.Collections.Generic.SortedDictionary<uint, CrazyOpenBoxTimeCfg> GetAllCrazyOpenBoxTimeCfg()
	{
		// Forces a full load and returns the internal map itself, so any change a caller makes
		// alters the table.
		if (m_bRealLoad == false)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	public uint GetCount()
	{
		// For indexed binary tables the count comes from the index, without reading any records.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (m_bRealLoad == false)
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

	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		// Reads exactly m_dwSize bytes at m_dwBeginDataOffset plus the entry's offset, from the
		// stream that _RealLoadTableAbstract left open. The key is then read from the buffer into
		// oKey before the value.
		if (m_oTableAbstract == null)
		{
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo oTableAbstractInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractInfo))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oTableAbstractInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractInfo.m_dwSize) != oTableAbstractInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			CrazyOpenBoxTimeCfg oValue = new CrazyOpenBoxTimeCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oValue);
			m_oMapCfg.Add(oKey, oValue);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Reads a 4-byte body length, then that many bytes from position 4. The body holds the
		// data offset, then (key, offset, size) triples until the buffer ends. m_oTableAbstract is
		// assigned only after a full parse, so a failure leaves it null and a later call tries
		// again. A duplicate key makes Add throw, and the load then returns false. The file stream
		// is left open for per-key reads.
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
			CrazyOpenBoxTimeTableAbstract oTableAbstract = new CrazyOpenBoxTimeTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			dwBegin += 4;
			uint dwSize = 0;
			os.UnMarshal(ref dwSize);
			os.Clear();
			os.Resize(dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, os.Data(), 0, (int)dwSize) != dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (os.eos() == false)
			{
				uint key = 0;
				TableAbstractOffsetInfo oTableAbstractInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oTableAbstractInfo.m_dwOffset);
				os.UnMarshal(ref oTableAbstractInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oTableAbstractInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	private bool _LoadTableAbstract()
	{
		// Uses the same name fallback as RealLoad, but only for the index; m_strRealFileName then
		// names the file whose stream stays open.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strNewFileName = "";
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0)
		{
			if (m_strFileName.Substring(nDotPos + 1) == "bytes")
			{
				int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nDotPos2 >= 0)
				{
					nDotPos = nDotPos2;
				}
			}
			strNewFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
		}
		else
		{
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strNewFileName))
		{
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}

	public void UnInit()
	{
		// Releases the stream kept for per-key reads; records not yet cached can no longer be read
		// from it.
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public CrazyOpenBoxTimeTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	CTableMgr m_oTableMgr;
	string m_strFileName;
	string m_strRealFileName;
	bool m_bRealLoad = false;
	bool m_bIsTabFile;
	IFileReader m_pFileReader;
	System.IO.FileStream m_oFileStream;
	private CrazyOpenBoxTimeTableAbstract m_oTableAbstract;
	/// <summary>
	/// Holds either the whole table or, for indexed files, only the keys read so far.
	/// </summary>
	System.Collections.Generic.SortedDictionary<uint, CrazyOpenBoxTimeCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, CrazyOpenBoxTimeCfg>();
	/// <summary>
	/// Static, so all instances share it. It picks the binary layout for reading and writing, and
	/// it must match the layout the .bytes file was written with.
	/// </summary>
	static public bool HasTableAbstract = false;
};
