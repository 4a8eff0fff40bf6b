/*
 * Loads a table of PK3V3Season records keyed by uint, from either a tab-separated text file or a
 * binary octets file, and can turn a loaded text table into a binary ".bytes" file. Load stores
 * the manager, reader and name and either loads at once or leaves it to the first getter call.
 * Each load first tries the given file name and then the name with "_" plus the manager's suffix
 * added. When the static HasTableAbstract is set, a binary file starts with a key-to-offset index,
 * so single records are read from a file stream that stays open until UnInit. Records read so far
 * are kept in m_oMapCfg.
 */
using System;

public class PK3V3SeasonTable
{
	/// <summary>
	/// Cache of loaded records, sorted by key; it holds either the whole table or only the keys
	/// fetched one at a time.
	/// </summary>
	private System.Collections.Generic.SortedDictionary< uint,PK3V3Season > m_oMapCfg = new System.Collections.Generic.SortedDictionary< uint,PK3V3Season >();

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once the whole table is in m_oMapCfg; _RealLoad then returns at once, so a second full
	/// load never runs.
	/// </summary>
	private bool m_bRealLoad;
	/// <summary>
	/// True reads the text tab format; false reads the binary octets format, with or without the
	/// index header.
	/// </summary>
	private bool m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek to single records
	/// later.
	/// </summary>
	private System.IO.FileStream m_oFileStream;




	/// <summary>
	/// Index header of a binary file; null until _RealLoadTableAbstract succeeds, and then reused.
	/// </summary>
	private PK3V3SeasonTableAbstract m_oTableAbstract;

	/// <summary>
	/// Same name fallback as RealLoad, but it only reads the index header. It fails for tab files
	/// or when HasTableAbstract is off.
	/// </summary>
	private bool _LoadTableAbstract() // return false is error
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}       
		
		string strFileName = "";
		int idx = m_strFileName.LastIndexOf('.');
		if (idx >= 0)
		{
			// For a name like "a.txt.bytes" the suffix goes before the inner extension, giving
			// "a_" + suffix + ".txt.bytes"; "a.txt" gives "a_" + suffix + ".txt", and a name with
			// no dot gets "_" + suffix at the end.
			if (m_strFileName.Substring(idx+1) == "bytes")
			{
				int idxRes = m_strFileName.Substring(0, idx).LastIndexOf('.');
				if (idxRes >= 0)
					idx = idxRes;
			}
			strFileName = m_strFileName.Substring(0, idx) + "_"
				+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
		}
		else
		{
			strFileName = m_strFileName + "_"
				+ m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads the whole table from the given name, or from the suffixed name if that fails.
	/// m_strRealFileName records which one worked, and CreateOctetsFile names its output after it.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		int idx = m_strFileName.LastIndexOf('.');
		if (idx >= 0)
		{
			if (m_strFileName.Substring(idx+1) == "bytes")
			{
				int idxRes = m_strFileName.Substring(0, idx).LastIndexOf('.');
				if (idxRes >= 0)
					idx = idxRes;
			}

			strFileName = m_strFileName.Substring(0, idx) + "_"
				+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
		}
		else
		{
			strFileName = m_strFileName + "_"
				+ m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes nothing until an index header has been loaded; with the index it reports the indexed
	/// key count next to the number of records read so far.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (null == m_oTableAbstract)
			return;

		if (PK3V3SeasonTable.HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName
				+ " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
				+ " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName
				+ " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
			
		}
	}

	/// <summary>
	/// Loads every record into m_oMapCfg from the format chosen by m_bIsTabFile and
	/// HasTableAbstract. It returns false on a read or parse failure, and logs the failure in most
	/// cases.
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
				// The manager's shared stream is cleared before each use, so nothing in it carries
				// over between calls.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch(System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;                    
					COctetsStream os = m_oTableMgr.os;
					// The record area runs from the begin offset given by the header to the end of
					// the file, so the whole area is read in one call.
					uint size = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(size);
					if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size) != size)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTableRoleTable::_RealLoad, Load file '{0}' fail",
							strFileName);
						return false;
					}
					// Records are read as key/value pairs until the stream ends; if a key appears
					// twice, the first value is kept.
					while (!os.eos())
					{
						uint key = 0;
						PK3V3Season value = new PK3V3Season();
						os.UnMarshal(ref key);
						os.UnMarshal(value);
						if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, value);
					}
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
			}

			// After a full load the per-key stream is no longer needed, so it is closed here.
			if (m_oFileStream != null)
				m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}

		// An empty or unreadable text file counts as a failed load, and the suffixed name is tried
		// next.
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (null == strContent || strContent.Equals(string.Empty))
			return false;

		OBBENOR.TxtTabFile file = new OBBENOR.TxtTabFile(false);
		if (!file.LoadContent(strContent))
			{OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName); return false;}

		// Rows that share a SeasonID belong to one record. The first row creates the record, and
		// later rows with an empty or unchanged SeasonID only add entries to its two drop maps.
		UInt32 SeasonID_Last = 0;
		for (int i = 0; i < file.GetRowCount(); i++)
		{
			string strSeasonID_Temp;
			file.GetUtf16StringWithoutEmpty(i, "SeasonID", "", out strSeasonID_Temp);
			UInt32 nSeasonID_Temp = 0;
			file.GetUInt32(i, "SeasonID", 0, out nSeasonID_Temp);

			// 判断是否是最后的空白行
			if (strSeasonID_Temp == "" && 0 == i)
			{
				// An empty SeasonID in the first row means the table has no records; this is a
				// successful load of an empty table.
				m_bRealLoad = true;
				return true;
				
			}

			// 判断新key处理
			PK3V3Season p = null;
			{
				// && binds tighter than ||, so a new record starts on row 0 or on a row whose
				// SeasonID is present and differs from the previous one. For example, IDs "5", "",
				// "5", "7" give two records, 5 from rows 0 to 2 and 7 from row 3.
				if (strSeasonID_Temp != "" && SeasonID_Last != nSeasonID_Temp || 0 == i)
				{
					if (null != _GetPK3V3Season(nSeasonID_Temp))
					{
						// A SeasonID that comes back after other IDs is rejected here; the line
						// number reported is the row index plus three.
						OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, nSeasonID_Temp);
						return false;
					}

					// 新key处理
					p = new PK3V3Season();
					p.m_dwSeasonID = nSeasonID_Temp;

					file.GetUtf16String(i, "SeasonName", "", out p.m_strSeasonName);
					file.GetUInt32(i, "StartMonth", 0, out p.m_dwStartMonth);
					file.GetUInt32(i, "StartDay", 0, out p.m_dwStartDay);
					file.GetUInt32(i, "EndMonth", 0, out p.m_dwEndMonth);
					file.GetUInt32(i, "EndDay", 0, out p.m_dwEndDay);
				
					m_oMapCfg[p.m_dwSeasonID] = p;
					
				}
				else
				{
					// 普通非第一行
					nSeasonID_Temp = SeasonID_Last;
				
				}
			}

			// 对非最后一个空白行的每一行都要做的处理
			 p = _GetPK3V3Season(nSeasonID_Temp);
			
				
				// 处理列表型的
		
				bool bNotEmpty;
				{
					UInt32 key1;
					// Each drop-map pair is read only when its ".first" cell is not empty; if the
					// same key appears again for a record, the later value replaces the earlier
					// one.
					string strKey1; bNotEmpty = false; file.GetUtf16StringWithoutEmpty(i, "MapLocalServerSeasonRewardDropID.first", "", out strKey1); bNotEmpty = strKey1 != "";
					if (bNotEmpty)
					{
						file.GetUInt32(i, "MapLocalServerSeasonRewardDropID.first", 0, out key1);
						UInt32 value;
						file.GetUInt32(i, "MapLocalServerSeasonRewardDropID.second", 0, out value);
						p.m_oMapLocalServerSeasonRewardDropID[key1] = value;
					}
					UInt32 key1_1;
					string strKey1_1; bNotEmpty = false; file.GetUtf16StringWithoutEmpty(i, "MapAllServerSeasonRewardDropID.first", "", out strKey1_1); bNotEmpty = strKey1_1 != "";
					if (bNotEmpty)
					{
						file.GetUInt32(i, "MapAllServerSeasonRewardDropID.first", 0, out key1_1);
						UInt32 value1_1;
						file.GetUInt32(i, "MapAllServerSeasonRewardDropID.second", 0, out value1_1);
						p.m_oMapAllServerSeasonRewardDropID[key1_1] = value1_1;
					}
				}
		
			// Remembers which record the following rows continue.
			SeasonID_Last = p.m_dwSeasonID;
		}
		m_bRealLoad = true;
		return true;
		
	}
	/// <summary>
	/// With bRealLoad false nothing is read here; the getters load on first use. bIsTabFile chooses
	/// the source format.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
			return RealLoad();
		return true;
	}

	/// <summary>
	/// Works only for tab sources, loading first if needed, and writes to m_strRealFileName +
	/// ".bytes". The layout depends on HasTableAbstract, so the reader must run with the same
	/// setting.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
			return false;
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			System.IO.FileStream f = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			f.Write(os.Data(), 0, (int)os.Size());
			f.Flush();
			f.Close();
		}
		else
		{
			// Each key/value pair is marshalled into os, and its start and length are recorded
			// relative to the start of the record area.
			PK3V3SeasonTableAbstract t = new PK3V3SeasonTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream f = null;
			
			foreach (var it in m_oMapCfg)
			{				
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				offsetInfo.m_dwOffset = os.Size();
				os.Marshal(it.Key);
				os.Marshal(it.Value);
				offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
				t.m_oMapKey2OffsetInfo[it.Key] = offsetInfo;
			}

			{
				/*
				 *		4+ >4 字节: 字节数+提取的文件开始的数据偏移
				 *		12*size: size个(key-4字节, 目标在buffer中的offset-4字节, 数据大小-4字节)
				 *		size个正文数据
				 */
				COctetsStream osTemp = new COctetsStream();
				{
					// Two placeholders are written first and then one entry per key. The first
					// word is filled with the header length after itself, and the second with the
					// total header length, which is the begin data offset. For two keys that is 4
					// + 4 + 2 × 12 = 32 bytes, so the values are 28 and 32.
					UInt32 _tag = 0;
					osTemp.Marshal(_tag);
					{
						UInt32 pos1 = osTemp.Size();
						osTemp.Marshal(_tag);
						foreach (var it in t.m_oMapKey2OffsetInfo)
						{
							osTemp.Marshal(it.Key);
							osTemp.Marshal(it.Value.m_dwOffset);
							osTemp.Marshal(it.Value.m_dwSize);
						}
						osTemp.Set(pos1 - 4, osTemp.Size() - pos1);
						osTemp.Set(pos1, osTemp.Size());

						// The record area is appended after the header, so the index offsets plus
						// the begin offset give positions in the file.
						osTemp.PushBack(os.Data(), os.Size());

						f = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
						f.Write(osTemp.Data(), 0, (int)osTemp.Size());
						f.Flush();
						f.Close();
					}

				}
			}
			
			
		}
		return true;
	}

	/// <summary>
	/// Returns the cached record if there is one. Otherwise, with an index on a binary file it
	/// reads only this key's bytes; in every other case it loads the whole table. It returns null
	/// when the key is not found.
	/// </summary>
	public PK3V3Season GetPK3V3Season(uint key)
	{
		PK3V3Season val = null;
		if (m_oMapCfg.TryGetValue(key, out val) && null != val)
			return val;
		
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
				return null;
			TableAbstractOffsetInfo offsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
				return null;
			_ReadLoadByKey(m_strRealFileName, key);		
		}

		val = null;
		m_oMapCfg.TryGetValue(key, out val);
		return val;		
	}

	/// <summary>
	/// A cache lookup that never loads anything, so the tab parser can use it while it is loading
	/// without calling RealLoad again.
	/// </summary>
	private PK3V3Season _GetPK3V3Season(uint key)
	{
		PK3V3Season val = null;
		if (!m_oMapCfg.TryGetValue(key, out val))
			return null;
		return val;		
	}

	/// <summary>
	/// Returns the cache itself rather than a copy, so changes made by callers affect later
	/// lookups.
	/// </summary>
	public System.Collections.Generic.SortedDictionary< uint,PK3V3Season > GetAllPK3V3Season()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		return m_oMapCfg;
	}


	/// <summary>
	/// With an index on a binary file the count comes from the header alone, without reading any
	/// records.
	/// </summary>
	public uint GetCount()
	{
		if (!PK3V3SeasonTable.HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract())
				return 0;
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	public bool HasRealLoad{get{return m_bRealLoad;}}

	public string GetFileName()
	{
		return m_strFileName;
	}

	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	
	/// <summary>
	/// Reads one record from the open stream at begin offset plus the record's offset. The key
	/// stored in the record overwrites oKey before the record is added to the cache.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if (null == m_oTableAbstract)
			return false;
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		
		TableAbstractOffsetInfo offset = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset))
			return false;
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(offset.m_dwSize);
			if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset.m_dwOffset), os.Data(), 0, (int)offset.m_dwSize) != offset.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_ReadLoadByKey, Load file '{0}' fail",
					strFilePath);
				return false;
			}
			
			PK3V3Season value = new PK3V3Season();
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);
			m_oMapCfg.Add(oKey, value);
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Opens the file and reads a four-byte header length, then that many bytes: first the begin
	/// data offset, then 12-byte key, offset and size entries until the block ends.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (null != m_oTableAbstract)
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
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;
			UInt32 offset = 0;
			PK3V3SeasonTableAbstract p = new PK3V3SeasonTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_LoadTableAbstract4, Load file '{0}' fail",
					strFilePath);
				return false;
			}
			
			UInt32 size1 = 0;
			os.UnMarshal(ref size1);
			os.Clear();
			os.Resize(size1);
			if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)offset + 4, os.Data(), 0, (int)size1) != size1)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_LoadTableAbstract5, Load file '{0}' fail",
					strFilePath);
				return false;
			}
			os.UnMarshal(ref p.m_dwBeginDataOffset);			
			

			while(!os.eos())
			{
				UInt32 key = 0;
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref offsetInfo.m_dwOffset);
				os.UnMarshal(ref offsetInfo.m_dwSize);
				p.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
			}

			m_oTableAbstract = p;
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Closes the stream kept for per-key reads. This call must come after the last lookup of
	/// records that have not been loaded yet.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public PK3V3SeasonTableAbstract TableAbstract{get{return m_oTableAbstract;}}

	/// <summary>
	/// The in-memory form of the binary index header: where the record area starts and where each
	/// key's bytes lie within it.
	/// </summary>
	public class PK3V3SeasonTableAbstract
	{
		public System.UInt32 m_dwBeginDataOffset;
		public System.Collections.Generic.SortedDictionary< uint, TableAbstractOffsetInfo > m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary< uint, TableAbstractOffsetInfo >();
	};

	/// <summary>
	/// A static setting shared by every instance. It chooses the indexed binary format for reading,
	/// writing and counting.
	/// </summary>
	public static bool HasTableAbstract = false;





}
