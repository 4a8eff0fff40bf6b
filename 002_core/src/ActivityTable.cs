/*
 * Loads a table of ActivityConf records keyed by a ushort day-of-login value, either from a
 * tab-separated text file or from a binary octets file, and can write a loaded table back out in
 * binary form. Text loading turns rows into records and folds continuation rows into the previous
 * record's item lists. Binary loading either unmarshals the whole map at once or, when
 * HasTableAbstract is set, reads an index of key offsets and sizes and then pulls single records
 * from a file kept open. Load must run first to set the manager, reader and file name. The
 * manager's shared octets stream serves as scratch space for every read and write, so each use
 * clears it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class ActivityTable
{
	/// <summary>
	/// Records in memory, keyed by day-of-login. Sorted order makes CreateOctetsFile write records
	/// and index entries in ascending key order. In indexed mode it fills one key at a time.
	/// </summary>
	private SortedDictionary<ushort, ActivityConf> m_oMapCfg = new SortedDictionary<ushort, ActivityConf>();

	/// <summary>
	/// 加载针对大量数据的抽象表数据
	/// </summary>
	private bool _LoadTableAbstract()
	{
		// Tries the configured name first, then a name with the manager's suffix. Whichever
		// succeeds becomes m_strRealFileName, which later per-key reads and CreateOctetsFile use.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFilePath = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			// The suffix goes before the last extension, skipping a trailing "bytes". With suffix
			// "en": "act.txt.bytes" becomes "act_en.txt.bytes", "act.txt" becomes "act_en.txt",
			// and "act" becomes "act_en".
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTempIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTempIndex >= 0)
				{
					nIndex = nTempIndex;
				}
			}
			strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load has succeeded. From then on _RealLoad returns immediately, and
	/// accessors stop triggering loads.
	/// </summary>
	private bool m_bRealLoad;
	/// <summary>
	/// True for a tab-separated text source, false for a binary octets source.
	/// </summary>
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so that indexed mode can seek to single
	/// records. UnInit releases it.
	/// </summary>
	private FileStream m_oFileStream;
	private ActivityTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so one setting chooses the plain or the indexed binary format for every instance.
	/// </summary>
	public static bool HasTableAbstract;

	public bool RealLoad()
	{
		// Uses the same two-name fallback as _LoadTableAbstract, here for a full load.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFilePath = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTempIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTempIndex >= 0)
				{
					nIndex = nTempIndex;
				}
			}
			strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
	public void ProfileLoaded(StringBuilder sb)
	{
		// Appends nothing until an index has been loaded. Total is the number of indexed keys, and
		// Loaded is how many records are in memory.
		if (m_oTableAbstract == null)
		{
			return;
		}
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
	/// Full load of one candidate file. A failure returns false and leaves m_bRealLoad unset, so
	/// RealLoad can try the suffixed name next.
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

		if (!m_bIsTabFile)//是bytes的话:
		{
			if (!HasTableAbstract)
			{
				// Plain binary format: the whole file is the marshalled map.
				COctetsStream Stream = m_oTableMgr.os;
				Stream.Clear();

				if (!m_pFileReader.ReadOctetsFile(strFileName, Stream))//读这个文件。
				{
					return false;
				}
				try
				{
					Stream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Indexed format: reads the index first for the data start offset. Then it
					// reads every byte from there to the end of the file and decodes key/record
					// pairs until the stream is exhausted.
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Data size is the file length minus the data start. A 1000-byte file with
					// data starting at 38 reads 962 bytes.
					uint dataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dataSize) != dataSize)
					{
						CLogProcessor.Instance().LOG_CRI("ActivityTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
						ushort key = 0;
						ActivityConf Data = new ActivityConf();
						os.UnMarshal(ref key);
						os.UnMarshal(Data);
						// Keys already fetched one at a time through GetActivityConf keep their
						// existing objects, so repeated keys are skipped rather than thrown.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, Data);
						}
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// After a full load every record is in memory, so the file held open for per-key reads
			// is closed.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}

		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile objTabFile = new TxtTabFile(false);

		if (!objTabFile.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Key of the record that the previous row belonged to. Continuation rows attach to it.
		ushort usPreDayOfLogin = 0;
		for (int i = 0; i < objTabFile.GetRowCount(); i++)
		{
			string strDayOfLogin;
			objTabFile.GetUtf16StringWithoutEmpty(i, "DayOfLogin", "", out strDayOfLogin);
			ushort wDayOfLogin = 0;
			objTabFile.GetUInt16(i, "DayOfLogin", 0, out wDayOfLogin);
			// A blank DayOfLogin in the first row means an empty table, which counts as a
			// successful load.
			if (strDayOfLogin == "")
			{
				if (i == 0)
				{
					m_bRealLoad = true;
					return true;
				}
			}
			ActivityConf oCfg = null;
			// A row starts a new record when its DayOfLogin is filled in and differs from the
			// previous record's key, or when it is the first row. For days 1, blank, 1, 2, the
			// first three rows feed record 1 and the fourth starts record 2.
			if ((strDayOfLogin != "" && usPreDayOfLogin != wDayOfLogin) || i == 0)
			{
				if (_GetActivityConf(wDayOfLogin) != null)
				{
					// A key that reappears after another key fails the whole load. For days 1, 2,
					// 1, the load fails at the third row.
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wDayOfLogin);
					return false;
				}
				oCfg = new ActivityConf();
				oCfg.m_wDayOfLogin = wDayOfLogin;
				objTabFile.GetInt32(i, "LoginReceiveGold", 0, out oCfg.m_nLoginReceiveGold);
				objTabFile.GetUInt32(i, "LoginReceiveYuanBao", 0, out oCfg.m_dwLoginReceiveYuanBao);
				objTabFile.GetUInt32(i, "ChargeCount", 0, out oCfg.m_dwChargeCount);
				objTabFile.GetUInt32(i, "DailyChargeCount", 0, out oCfg.m_dwDailyChargeCount);
				objTabFile.GetInt32(i, "ChargeReceiveGold", 0, out oCfg.m_nChargeReceiveGold);
				objTabFile.GetUInt32(i, "ChargeReceiveYuanBao", 0, out oCfg.m_dwChargeReceiveYuanBao);
				objTabFile.GetUtf16String(i, "TaskTheme1", "", out oCfg.m_strTaskTheme1);
				string strTheme1TaskID;
				objTabFile.GetUtf16StringWithoutEmpty(i, "Theme1TaskID", "", out strTheme1TaskID);
				// The cell is split on '|' into the record's list. Any row whose list fails to
				// convert aborts the entire load.
				if (!StringUtility.ToArray(strTheme1TaskID, '|', oCfg.m_oTheme1TaskID))
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'Theme1TaskID' is error in Row {0}!", i + 3);
					return false;
				}
				objTabFile.GetUtf16String(i, "TaskTheme2", "", out oCfg.m_strTaskTheme2);
				string strTheme2TaskID;
				objTabFile.GetUtf16StringWithoutEmpty(i, "Theme2TaskID", "", out strTheme2TaskID);
				if (!StringUtility.ToArray(strTheme2TaskID, '|', oCfg.m_oTheme2TaskID))
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'Theme2TaskID' is error in Row {0}!", i + 3);
					return false;
				}
				objTabFile.GetUInt16(i, "PackageID", 0, out oCfg.m_wPackageID);
				objTabFile.GetUInt32(i, "PackagePrice", 0, out oCfg.m_dwPackagePrice);
				string strLevelTaskID;
				objTabFile.GetUtf16StringWithoutEmpty(i, "LevelTaskID", "", out strLevelTaskID);
				if (!StringUtility.ToArray(strLevelTaskID, '|', oCfg.m_oLevelTaskID))
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'LevelTaskID' is error in Row {0}!", i + 3);
					return false;
				}
				string strFightingGradeTaskID;
				objTabFile.GetUtf16StringWithoutEmpty(i, "FightingGradeTaskID", "", out strFightingGradeTaskID);
				if (!StringUtility.ToArray(strFightingGradeTaskID, '|', oCfg.m_oFightingGradeTaskID))
				{
					CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'FightingGradeTaskID' is error in Row {0}!", i + 3);
					return false;
				}
				m_oMapCfg[oCfg.m_wDayOfLogin] = oCfg;
			}
			else
			{
				// A continuation row keeps the previous record's key and ignores whatever
				// DayOfLogin it parsed.
				wDayOfLogin = usPreDayOfLogin;
			}
			// Fetches the record this row's item columns belong to, whether the row just created
			// it or continues it.
			oCfg = _GetActivityConf(wDayOfLogin);

			bool bExist = false;

			{
				ItemChangeInfo info = new ItemChangeInfo();
				string str;
				objTabFile.GetUtf16StringWithoutEmpty(i, "LoginReceiveItemID", "", out str);
				// An item is added only when its ID cell is filled in, so each row adds at most
				// one login item and one charge item.
				bExist = (str != "");
				if (bExist)
				{
					objTabFile.GetUInt32(i, "LoginReceiveItemID", 0, out info.m_dwItemID);
					objTabFile.GetUInt16(i, "LoginReceiveItemDelta", 0, out info.m_wItemDelta);
					oCfg.m_oLoginReceiveItems.Add(info);
				}
			}
			{
				ItemChangeInfo info = new ItemChangeInfo();
				string str;
				objTabFile.GetUtf16StringWithoutEmpty(i, "ChargeReceiveItemID", "", out str);
				bExist = (str != "");
				if (bExist)
				{
					objTabFile.GetUInt32(i, "ChargeReceiveItemID", 0, out info.m_dwItemID);
					objTabFile.GetUInt16(i, "ChargeReceiveItemDelta", 0, out info.m_wItemDelta);
					oCfg.m_oChargeReceiveItems.Add(info);
				}
			}
			// Remembers this row's record key so the next row can tell whether it continues that
			// record.
			usPreDayOfLogin = oCfg.m_wDayOfLogin;
		}

		m_bRealLoad = true;
		return true;
	}
	/// <summary>
	/// Stores the dependencies. With bRealLoad false, nothing is read until an accessor needs data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Converts a text table into a binary file named after the real file name plus ".bytes".
	/// Binary sources return false.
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

			FileStream outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			outFile.Write(os.Data(), 0, (int)os.Size());
			outFile.Flush();
			outFile.Close();
		}
		else
		{
			// Indexed format: first marshals all records into one data block, noting each record's
			// offset and length within that block.
			ActivityTableAbstract oTableAbstract = new ActivityTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			FileStream outFile = null;

			foreach (var it in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				oInfo.m_dwOffset = os.Size();
				os.Marshal(it.Key);
				os.Marshal(it.Value);
				oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oInfo;
			}

			{
				// The header is a uint index length, a uint data start offset, then one
				// key/offset/size entry per record, followed by the data block.
				COctetsStream os2 = new COctetsStream();
				{
					uint dwTemp = 0;
					os2.Marshal(dwTemp);
					{
						uint dwBeginOffset2 = os2.Size();
						os2.Marshal(dwTemp);

						foreach (var it in oTableAbstract.m_oMapKey2OffsetInfo)
						{
							os2.Marshal(it.Key);
							os2.Marshal(it.Value.m_dwOffset);
							os2.Marshal(it.Value.m_dwSize);
						}

						// Patches the two placeholders. The first gets the byte count after
						// itself, which _RealLoadTableAbstract reads as the index length. The
						// second gets the total header size, which is where the data block begins.
						// With 30 bytes of entries, the values are 34 and 38.
						os2.Set(dwBeginOffset2 - 4, os2.Size() - dwBeginOffset2);
						os2.Set(dwBeginOffset2, os2.Size());
						os2.PushBack(os.Data(), os.Size());

						outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
						outFile.Write(os2.Data(), 0, (int)os2.Size());
						outFile.Flush();
						outFile.Close();
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Returns a cached record if present. Otherwise text and plain-binary modes do a full load,
	/// while indexed mode loads the index and reads only this key. Returns null when the key is
	/// absent.
	/// </summary>
	public ActivityConf GetActivityConf(ushort key)
	{
		ActivityConf oCfg = null;
		if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
		{
			return oCfg;
		}
		if (!HasTableAbstract || m_bIsTabFile)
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

			TableAbstractOffsetInfo oInfo = null;
			// A key missing from the index is rejected here without any file read.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
			{
				return null;
			}

			// The return value is not checked; the map lookup below decides the result.
			_ReadLoadByKey(m_strRealFileName, key);
		}

		oCfg = null;
		m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;

	}
	/// <summary>
	/// Plain map lookup that never triggers a load. Parsing uses it to detect duplicates and to
	/// find the current record.
	/// </summary>
	private ActivityConf _GetActivityConf(ushort key)
	{
		ActivityConf oCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out oCfg))
		{
			return null;
		}
		return oCfg;
	}
	/// <summary>
	/// Forces a full load, which in indexed mode reads every record. Returns the live internal map.
	/// </summary>
	public SortedDictionary<ushort, ActivityConf> GetAllActivityConf()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// In indexed mode this counts index entries without reading any records.
	/// </summary>
	public uint GetCount()
	{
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
	/// Reads one record at the data start plus the entry's offset, exactly the entry's size. With
	/// data at 38 and offset 20, it reads from byte 58.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}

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
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("ActivityTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			ActivityConf Data = new ActivityConf();
			// Each record begins with its own key, as CreateOctetsFile wrote it, so the key is
			// read again before the record body.
			os.UnMarshal(ref oKey);
			os.UnMarshal(Data);
			m_oMapCfg.Add(oKey, Data);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ActivityTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Parses the index only once. Returns false in text mode or when HasTableAbstract is off. The
	/// file stream stays open for later per-key reads.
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
			COctetsStream Stream = m_oTableMgr.os;
			Stream.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}

			uint dwTableAbstractBeginOffset = 0;
			uint dwTableAbstractSize = 0;
			ActivityTableAbstract TableAbstract = new ActivityTableAbstract();
			Stream.Clear();
			Stream.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTableAbstractBeginOffset, Stream.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("ActivityTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			// The first four bytes give the index length that follows them. The index starts with
			// the data start offset and then holds key/offset/size triples until the buffer ends.
			Stream.UnMarshal(ref dwTableAbstractSize);
			Stream.Clear();
			Stream.Resize(dwTableAbstractSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTableAbstractBeginOffset + 4, Stream.Data(), 0, (int)dwTableAbstractSize) != dwTableAbstractSize)
			{
				CLogProcessor.Instance().LOG_CRI("ActivityTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			Stream.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
			while (!Stream.eos())
			{
				ushort key = 0;
				TableAbstractOffsetInfo Offset = new TableAbstractOffsetInfo();
				Stream.UnMarshal(ref key);
				Stream.UnMarshal(ref Offset.m_dwOffset);
				Stream.UnMarshal(ref Offset.m_dwSize);
				TableAbstract.m_oMapKey2OffsetInfo.Add(key, Offset);
			}

			m_oTableAbstract = TableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ActivityTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	public void UnInit()
	{
		// Releases the file held open for indexed reads.
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public ActivityTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

    /// <summary>
    /// Parsed index of an indexed binary file.
    /// </summary>
    public class ActivityTableAbstract
	{
		/// <summary>
		/// Absolute file position where the record data begins. Entry offsets are relative to it.
		/// </summary>
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
}
