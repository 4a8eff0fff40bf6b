/// <summary>
/// Loads prize configuration records, keyed by a uint tower layer, from one of three sources and
/// caches them in a sorted map. The sources are a tab-separated text file, a binary file holding
/// the whole map, or a binary file with an index header that lets single records be read on demand.
/// Load only records settings unless asked to load now; later lookups trigger the actual read.
/// Every read path tries the configured file name first, then a name with the manager's suffix
/// inserted. All parsing shares the manager's single octets stream, clearing it before each use.
/// CreateOctetsFile turns a loaded text table into the binary form.
/// </summary>
public class TowersLayerPrizeTable
{
	/// <summary>
	/// Cache of loaded records. With an index header it may hold only the keys read so far, so its
	/// count can be lower than the index count.
	/// </summary>
	private System.Collections.Generic.SortedDictionary<uint,TowersLayerPrizeCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint,TowersLayerPrizeCfg>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load finishes; it makes later RealLoad calls return at once.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Kept open after the index is read, so on-demand record reads can seek into the same file.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	/// <summary>
	/// Parsed index header; null until it has been read. Once set it is never re-read.
	/// </summary>
	TowersLayerPrizeTableAbstract m_oTableAbstract;

	/// <summary>
	/// Static, so one setting chooses index mode for every instance. It only matters for binary
	/// files.
	/// </summary>
	public static bool HasTableAbstract;

	/// <summary>
	/// Same name fallback as RealLoad, but it reads only the index header.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string strTableFileNameSuffixFileName = "";
			int pos = m_strFileName.LastIndexOf('.');
			if (pos >= 0)
			{
				if (m_strFileName.Substring(pos + 1) == "bytes")
				{
					// For "prize.txt.bytes" the suffix goes before ".txt" rather than before
					// ".bytes", giving "prize_S.txt.bytes" when the suffix is "S".
					int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
					if (pos2 >= 0)
					{
						pos = pos2;
					}
				}

				strTableFileNameSuffixFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
			}
			else
			{
				// A name with no dot simply gets the suffix appended, e.g. "prize" becomes
				// "prize_S".
				strTableFileNameSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}

			if(_RealLoadTableAbstract(strTableFileNameSuffixFileName))
			{
				m_strRealFileName = strTableFileNameSuffixFileName;
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Loads the whole table and records which file name succeeded in m_strRealFileName.
	/// CreateOctetsFile and on-demand reads use that name.
	/// </summary>
	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string strTableFileNameSuffixFileName = "";
			int pos = m_strFileName.LastIndexOf('.');
			if (pos >= 0)
			{
				if (m_strFileName.Substring(pos + 1) == "bytes")
				{
					int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
					if (pos2 >= 0)
					{
						pos = pos2;
					}
				}

				strTableFileNameSuffixFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
			}
			else
			{
				strTableFileNameSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}

			if(_RealLoad(strTableFileNameSuffixFileName))
			{
				m_strRealFileName = strTableFileNameSuffixFileName;
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Appends one line of load statistics. It adds nothing until the index header has been read.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if(m_oTableAbstract == null)
			return;

		if(HasTableAbstract)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}

	/// <summary>
	/// Fills m_oMapCfg in full from the given file and marks the table as loaded only on success. A
	/// false result leaves m_bRealLoad unset, so the caller can retry with another name.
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
			if(!HasTableAbstract)
			{
				// Without an index the file is a single marshalled map, which replaces the read in
				// one step.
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
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if(!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					COctetsStream os = m_oTableMgr.os;
					os.Clear();

					// The data section runs from the index's begin offset to the end of the file.
					uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwSize) != dwSize)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while(!os.eos())
					{
						uint oKey = 0;
						TowersLayerPrizeCfg oData = new TowersLayerPrizeCfg();
						os.UnMarshal(ref oKey);
						os.UnMarshal(oData);

						// Keys already fetched one at a time by _ReadLoadByKey are kept, not
						// replaced.
						if(!m_oMapCfg.ContainsKey(oKey))
							m_oMapCfg.Add(oKey, oData);
					}
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			if(m_oFileStream != null)
				m_oFileStream.Close();
		}
		else
		{
			string fileBuffer = m_pFileReader.ReadFile(strFileName);
			if (fileBuffer == null || fileBuffer.Equals(string.Empty))
			{
				return false;
			}
			OBBENOR.TxtTabFile oTabfile = new OBBENOR.TxtTabFile(false);
			if (!oTabfile.LoadContent(fileBuffer))
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			uint dwLastTableVersion = 0;
			// A record starts on a row whose key is non-empty and differs from the previous
			// record's key. Following rows with an empty or repeated key belong to that record,
			// and only the first row's DropID is read.
			for (int iDataLine = 0; iDataLine < oTabfile.GetRowCount(); ++iDataLine)
			{
				string strKey;
				oTabfile.GetUtf16StringWithoutEmpty(iDataLine, "TowersLayer", "", out strKey);
				uint dwKey = 0;
				oTabfile.GetUInt32(iDataLine, "TowersLayer", 0, out dwKey);

				// An empty key on the first row counts as an empty table that has loaded
				// successfully.
				if (strKey == "" && iDataLine == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				//New
				TowersLayerPrizeCfg pCfg = null;
				if( (strKey != "" && dwLastTableVersion != dwKey) || iDataLine == 0)
				{
					if (null != _GetTowersLayerPrizeCfg(dwKey))
					{
						// The reported line is the row index plus 3.
						OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", iDataLine + 3, dwKey);
						return false;
					}
					pCfg = new TowersLayerPrizeCfg();
					pCfg.m_dwTowersLayer = dwKey;
					oTabfile.GetUInt16(iDataLine, "DropID", 0, out pCfg.m_wDropID);
					m_oMapCfg[pCfg.m_dwTowersLayer] = pCfg;
				}
				else
				{
					// Continuation row: it falls back to the key of the record in progress.
					dwKey = dwLastTableVersion;
				}
				pCfg = _GetTowersLayerPrizeCfg(dwKey);

				//Record
				dwLastTableVersion = pCfg.m_dwTowersLayer;
			}
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the sources and defers reading unless bRealLoad is true. It must run before any other
	/// call, because every path uses the manager and reader set here.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return !bRealLoad || RealLoad();
	}

	/// <summary>
	/// Writes m_strRealFileName plus ".bytes" from a loaded text table. With HasTableAbstract set
	/// it writes the indexed layout; otherwise it writes a plain marshalled map.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if(!m_bRealLoad && !RealLoad())
		{
			return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Marshal(m_oMapCfg);
			System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileStream.Write(os.Data(), 0, (int)os.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			TowersLayerPrizeTableAbstract oTableAbstract = new TowersLayerPrizeTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream oFileStream = null;
			// Marshals each key and record into one buffer, noting each record's start and byte
			// length relative to the data section.
			foreach (System.Collections.Generic.KeyValuePair<uint, TowersLayerPrizeCfg> k in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(k.Key);
				os.Marshal(k.Value);
				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

				oTableAbstract.m_oMapKey2OffsetInfo[k.Key] = oOffsetInfo;
			}

			{
				// Header layout: a uint body size, then a uint data start, then one key, offset
				// and size triple per record.
				COctetsStream osTableAbstract = new COctetsStream();
				uint dwTableAbstractSize = 0;
				osTableAbstract.Marshal(dwTableAbstractSize);
				
				// This is the position of the second uint, which is 4, since the first uint is
				// later overwritten 4 bytes before it.
				uint dwBeginDataOffset = osTableAbstract.Size();
				osTableAbstract.Marshal(dwTableAbstractSize);
				
				foreach (System.Collections.Generic.KeyValuePair<uint, TableAbstractOffsetInfo> k in oTableAbstract.m_oMapKey2OffsetInfo)
				{
					osTableAbstract.Marshal(k.Key);
					osTableAbstract.Marshal(k.Value.m_dwOffset);
					osTableAbstract.Marshal(k.Value.m_dwSize);
				}

				// The body size covers the data-start uint plus all entries, e.g. 4 + 24 = 28 for
				// two 12-byte entries.
				osTableAbstract.Set(dwBeginDataOffset - 4, osTableAbstract.Size() - dwBeginDataOffset);
				// The data start is the full header length, 32 in that example, so record offsets
				// are added to it when reading.
				osTableAbstract.Set(dwBeginDataOffset, osTableAbstract.Size());
				osTableAbstract.PushBack(os.Data(), os.Size());

				oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oFileStream.Write(osTableAbstract.Data(), 0, (int)osTableAbstract.Size());
				oFileStream.Flush();
				oFileStream.Close();
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the cached record if present. Otherwise it loads the whole table, or in index mode
	/// reads just this key. The result is null when the key is absent or loading fails.
	/// </summary>
	public TowersLayerPrizeCfg GetTowersLayerPrizeCfg(uint key)
	{
		TowersLayerPrizeCfg _ret = null;
		if (m_oMapCfg.TryGetValue(key, out _ret) && _ret != null)
		{
			return _ret;
		}

		// Text files and non-indexed binaries cannot be read per key, so a miss forces a full
		// load.
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo oOffsetInfo = null;
			if(! m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
			{
				return null;
			}

			_ReadLoadByKey(m_strRealFileName, key);
		}

		_ret = null;
		m_oMapCfg.TryGetValue(key, out _ret);
		return _ret;
	}

	private TowersLayerPrizeCfg _GetTowersLayerPrizeCfg(uint key)
	{
		TowersLayerPrizeCfg _ret = null;
		if (!m_oMapCfg.TryGetValue(key, out _ret))
		{
			return null;
		}
		return _ret;
	}

	public System.Collections.Generic.SortedDictionary<uint, TowersLayerPrizeCfg> GetAllTowersLayerPrizeCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In index mode the count comes from the header, so no record data needs to be read.
	/// </summary>
	public uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
			return (uint)(m_oMapCfg.Count);
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return 0;
			}

			return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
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
	/// Reads one record by seeking to the data start plus its offset and reading exactly its stored
	/// size. It returns true without reading when the key is already cached.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if(m_oTableAbstract == null)
		{
			return false;
		}

		if(m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo oOffsetInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Resize(oOffsetInfo.m_dwSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			TowersLayerPrizeCfg oData = new TowersLayerPrizeCfg();
			// This overwrites oKey with the key stored in the record bytes, which is then used as
			// the map key.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oData);

			m_oMapCfg.Add(oKey, oData);
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reads the index header and leaves m_oFileStream open for later per-key reads. It fails for
	/// text files or when index mode is off.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}

		if(!HasTableAbstract)
		{
			return false;
		}

		if(m_bIsTabFile)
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

			{
				m_oFileStream = m_pFileReader.OpenFile(strFilePath);
				if(m_oFileStream == null)
				{
					return false;
				}
			}

			uint dwTableAbstractOffset = 0;

			TowersLayerPrizeTableAbstract oTableAbstract = new TowersLayerPrizeTableAbstract();
			{
				os.Clear();
				os.Resize(4);
				// The first 4 bytes hold the length of the rest of the header.
				if(m_pFileReader.ReadFile(m_oFileStream, (int)(dwTableAbstractOffset), os.Data(), 0, 4) != 4)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
					return false;
				}

				uint dwSize = 0;
				os.UnMarshal(ref dwSize);

				os.Clear();
				os.Resize(dwSize);
				if(m_pFileReader.ReadFile(m_oFileStream, (int)(dwTableAbstractOffset + 4), os.Data(), 0, (int)dwSize) != dwSize)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}

				// The header body starts with the data-section offset, followed by key entries
				// until the buffer ends.
				os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
				while(!os.eos())
				{
					uint oKey = 0;
					TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

					os.UnMarshal(ref oKey);
					os.UnMarshal(ref oOffsetInfo.m_dwOffset);
					os.UnMarshal(ref oOffsetInfo.m_dwSize);

					oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oOffsetInfo);
				}
			}

			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases the stream opened for index-mode reads and clears the field.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public TowersLayerPrizeTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	/// <summary>
	/// Index header read from a binary table, mapping each key to where its record lies inside the
	/// data section.
	/// </summary>
	public class TowersLayerPrizeTableAbstract
	{
		// Offset of the data section
		public uint m_dwBeginDataOffset;
		// Key, Offset
		public System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
}
