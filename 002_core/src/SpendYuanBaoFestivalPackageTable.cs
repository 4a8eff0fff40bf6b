/*
 * Loads a keyed config table in one of three ways: by parsing a tab-separated text file, by
 * unmarshalling a whole binary octets file, or, when the static HasTableAbstract flag is set, by
 * reading a binary header that maps each key to an offset and size so records can be read one at a
 * time on demand. Load only stores the manager, reader, file name and mode, and the getters or
 * RealLoad do the actual reading. CreateOctetsFile writes a loaded text table back out in
 * whichever binary layout the flag selects. Reads go through the manager's shared octets buffer
 * os, so each step clears it first.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using OBBENOR;

public class SpendYuanBaoFestivalPackageTable
{
	/// <summary>
	/// Header data for per-key loading: where record data begins in the file, and each key's record
	/// offset and size relative to that start.
	/// </summary>
	public class SpendYuanBaoFestivalPackageTableAbstract
	{
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}

	private CTableMgr	m_oTableMgr = null;
	private string 		m_strFileName;
	private string 		m_strRealFileName;
	private bool 		m_bRealLoad = false;
	/// <summary>
	/// Keys in the order their rows appeared in the text file; the binary branches unmarshal it
	/// from the file instead. GetAllTableCfgSortByLine uses it to return records in source order
	/// rather than key order.
	/// </summary>
	private List<uint>  m_oVecKeySortByLine = new List<uint>();
	private SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> m_oMapCfg = new SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg>();
	private bool		m_bIsTabFile = false;
	private IFileReader m_pFileReader = null;

	/// <summary>
	/// Opened when the header is read and left open so _ReadLoadByKey can read single records from
	/// it later; UnInit releases it.
	/// </summary>
	private FileStream m_oFileStream = null;
	private SpendYuanBaoFestivalPackageTableAbstract m_oTableAbstract = null;

	#region 内部静态变量
	/// <summary>
	/// Static, so it applies to every instance; it chooses the per-key header layout over the
	/// whole-file layout both when reading and in CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;
	#endregion

	/// <summary>
	/// Tries the exact name first, then a name with the manager's suffix inserted. With suffix
	/// "en": "Table.txt" becomes "Table_en.txt", "Table.txt.bytes" becomes "Table_en.txt.bytes",
	/// and a name with no dot becomes "Table_en".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameNew = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if(nIndex >= 0)
		{
			// When the last extension is "bytes", step back to the earlier dot so the suffix lands
			// before the whole compound extension.
			if(m_strFileName.Substring(nIndex+1) == "bytes")
			{
				int nIndexX = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if(nIndexX >= 0)
					nIndex = nIndexX;
			}
			strFileNameNew = m_strFileName.Substring(0, nIndex) + "_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileNameNew = m_strFileName + "_"+m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strFileNameNew))
		{
			m_strRealFileName = strFileNameNew;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Uses the same fallback naming as _LoadTableAbstract but runs a full load; m_strRealFileName
	/// records which name worked and is later used for the .bytes output path and per-key reads.
	/// </summary>
	public bool	RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameNew = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if(nIndex >= 0)
		{
			if(m_strFileName.Substring(nIndex+1) == "bytes")
			{
				int nIndexX = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if(nIndexX >= 0)
					nIndex = nIndexX;
			}
			strFileNameNew = m_strFileName.Substring(0, nIndex) + "_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileNameNew = m_strFileName + "_"+m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strFileNameNew))
		{
			m_strRealFileName = strFileNameNew;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Writes nothing until a header has been read; in header mode it compares the key count in the
	/// header with the records loaded so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if(m_oTableAbstract == null)
			return;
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
	/// Returns early once loaded, so the second name attempt in RealLoad is a no-op after the first
	/// succeeds.
	/// </summary>
	public bool	_RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;
		if (strFileName == "") 
			return false;

		if(!m_bIsTabFile)
		{
			if(!HasTableAbstract)
			{
                var os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
                
				try
				{
					// The key list comes before the map, the same order CreateOctetsFile marshals
					// them in the non-header layout.
					os.UnMarshal( m_oVecKeySortByLine);
					os.UnMarshal( m_oMapCfg);
				}
				catch (System.Exception)
				{ 
					CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
                try
				{
					// Reading the header opens m_oFileStream and sets the data start; everything
					// after it is read in one go. For a 1000-byte file with data starting at 120,
					// 880 bytes are read.
					if(!_RealLoadTableAbstract(strFileName))
						return false;
					var os = m_oTableMgr.os;
					os.Clear();
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataSize);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
					{
						CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// The data region is a run of key/record pairs read until the buffer ends; a
					// key already in the map, including one loaded earlier by _ReadLoadByKey,
					// keeps its existing record.
					while (!os.eos())
					{
						uint dw1 = 0; 
		                SpendYuanBaoFestivalPackageCfg pAchieve = new SpendYuanBaoFestivalPackageCfg(); 
						os.UnMarshal(ref dw1);
						os.UnMarshal(pAchieve);
						if (!m_oMapCfg.ContainsKey(dw1))
							m_oMapCfg.Add(dw1, pAchieve);
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
				}
			}
			if(m_oFileStream!=null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
		}
		else
		{
			bool bOk;
			string strContent = m_pFileReader.ReadFile(strFileName);
			if(strContent==null||strContent.Equals(String.Empty))
				return false;

			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			bOk = oTxtTabFile.LoadContent(strContent);
			if (!bOk)
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			// A row with an empty SpendYuanBao cell continues the previous key. For a key column
			// of "5", "", "7", rows 0 and 2 create records 5 and 7, and row 1 falls back to 5. An
			// empty key on row 0 ends the load as an empty table.
			uint lastKey = 0;
			for (int i=0; i<oTxtTabFile.GetRowCount(); ++i)
			{
				string strInvalid;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "SpendYuanBao", "", out strInvalid);
				if (strInvalid == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}
				uint dwKey = 0;
				oTxtTabFile.GetUInt32(i, "SpendYuanBao", 0, out dwKey);
				SpendYuanBaoFestivalPackageCfg pCfg = null;
				// A new record starts on the first row, or when the key cell is non-empty and
				// differs from the previous key; a repeated non-empty key is treated as a
				// continuation row.
				if((strInvalid != "" && lastKey != dwKey) || i == 0)
				{
					if (_GetSpendYuanBaoFestivalPackageCfg(dwKey) != null)
					{
						CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, dwKey);
						return false;
					}

					pCfg = new SpendYuanBaoFestivalPackageCfg();
					pCfg.m_dwSpendYuanBao = dwKey;
					oTxtTabFile.GetUInt32(i, "DropID", 0, out pCfg.m_dwDropID);
					m_oMapCfg[pCfg.m_dwSpendYuanBao] = pCfg;
					m_oVecKeySortByLine.Add(pCfg.m_dwSpendYuanBao);
				}
				else
				{
					dwKey = lastKey;
				}

				// Continuation rows only look up the current record again to carry lastKey
				// forward; DropID is read from the first row of each key only.
				pCfg = _GetSpendYuanBaoFestivalPackageCfg(dwKey);
				lastKey = pCfg.m_dwSpendYuanBao;
			}
			m_bRealLoad = true;
		}

		return true;
	}
	/// <summary>
	/// With bRealLoad false no file is touched until a getter needs data; bIsTabFile defaults to
	/// the text format.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
	{
		m_oTableMgr		= oTableMgr;
		m_strFileName	= strFileName;
		m_pFileReader	= pFileReader;
		m_bIsTabFile	= bIsTabFile;

		if(bRealLoad)
			return RealLoad();
		return true;
	}

	/// <summary>
	/// Works only from a text source and writes to the resolved file name plus ".bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
			return false;
		if(!m_bRealLoad)
		{
			if(!RealLoad())
				return false;
		}
		if(!HasTableAbstract)
		{
			var os = m_oTableMgr.os;
			os.Clear();
			os.Marshal( m_oVecKeySortByLine);
			os.Marshal( m_oMapCfg);

			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			SpendYuanBaoFestivalPackageTableAbstract pAbstract = new SpendYuanBaoFestivalPackageTableAbstract();
			var os = m_oTableMgr.os;
			os.Clear();

			// Records are marshalled in ascending key order; each offset is the record's position
			// within the data region and its size is the bytes just added.
			foreach (var item in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				oInfo.m_dwOffset = os.Size();
				os.Marshal( item.Key);
				os.Marshal( item.Value);
				oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
				pAbstract.m_oMapKey2OffsetInfo[item.Key] = oInfo;
			}
			{
                // Layout: a uint header length, a uint data start, the line-order key list, then
                // key/offset/size triples, followed by the record data.
                var osHeader = new COctetsStream();
                
				{ //overField
					uint dwOverField = 0;
					osHeader.Marshal(dwOverField);
				}
				{ //Header  beginPos
					uint dwBeginPos = osHeader.Size();
					uint dwOverField = 0;
					osHeader.Marshal(dwOverField);
					osHeader.Marshal( m_oVecKeySortByLine);
					foreach (var item in pAbstract.m_oMapKey2OffsetInfo)
					{
						osHeader.Marshal(item.Key);
						osHeader.Marshal(item.Value.m_dwOffset);
						osHeader.Marshal(item.Value.m_dwSize);
					}
					// Fills the two zero placeholders. For a 64-byte header, the first field
					// becomes 60, the bytes after it, and the second becomes 64, where data
					// begins. The reader reads 4 bytes, then 60 bytes from position 4.
					osHeader.Set(dwBeginPos-4, osHeader.Size()-dwBeginPos);
					osHeader.Set(dwBeginPos, osHeader.Size());
				}
				osHeader.PushBack(os.Data(), os.Size());
				FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(osHeader.Data(), 0, (int)osHeader.Size());
				fs.Flush();
				fs.Close();
			}
		}
		return true;
	}


	/// <summary>
	/// Returns a cached record first. The whole-file modes then do one full load. Header mode reads
	/// the header and only this key's record; keys missing from the header return null without
	/// further reads.
	/// </summary>
	public SpendYuanBaoFestivalPackageCfg GetSpendYuanBaoFestivalPackageCfg(uint key)
	{
		SpendYuanBaoFestivalPackageCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{
			if(!_LoadTableAbstract())
				return null;
			TableAbstractOffsetInfo pInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
				return null;
			_ReadLoadByKey(m_strRealFileName, key);
		}
		
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}
	private SpendYuanBaoFestivalPackageCfg _GetSpendYuanBaoFestivalPackageCfg(uint key)
	{
		SpendYuanBaoFestivalPackageCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}
	/// <summary>
	/// Returns the live internal map and forces a full load first, even in header mode.
	/// </summary>
	public SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> GetAllSpendYuanBaoFestivalPackageCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		return m_oMapCfg;
	}
    /// <summary>
    /// In header mode the count comes from the header alone, without loading any records.
    /// </summary>
    public uint GetCount()
	{
        if(!HasTableAbstract || m_bIsTabFile)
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
			if(!_LoadTableAbstract())
                return 0;
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}
	/// <summary>
	/// Each key goes through GetSpendYuanBaoFestivalPackageCfg, so keys with no loadable record are
	/// left out of the result.
	/// </summary>
	public List<SpendYuanBaoFestivalPackageCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		List<SpendYuanBaoFestivalPackageCfg> v = new List<SpendYuanBaoFestivalPackageCfg>();
		foreach (var item in m_oVecKeySortByLine)
		{
			SpendYuanBaoFestivalPackageCfg pCfg = GetSpendYuanBaoFestivalPackageCfg(item);
			if(pCfg != null)
				v.Add(pCfg);
		}
		return v;
	}


	public bool HasRealLoad { get { return m_bRealLoad; } }
	public string GetFileName() { return m_strFileName; }
	public string GetRealFileName() { return m_strRealFileName; }

	/// <summary>
	/// Reads exactly the record's bytes at the data start plus its offset from the stream still
	/// open after _RealLoadTableAbstract, then unmarshals the stored key and the record.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if(m_oTableAbstract == null)
			return false;
		if(m_oMapCfg.ContainsKey(oKey))
			return true;
		TableAbstractOffsetInfo pInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
			return false;
        try
		{
			var os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pInfo.m_dwSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), os.Data(), 0, (int)(pInfo.m_dwSize)) != pInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
        	SpendYuanBaoFestivalPackageCfg pAchieve = new SpendYuanBaoFestivalPackageCfg(); 
			os.UnMarshal(ref oKey);
			os.UnMarshal(pAchieve);
			m_oMapCfg.Add(oKey, pAchieve);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Runs at most once per instance and never for text files or with the flag off.
	/// m_oTableAbstract is set only after the whole header parses, so a failure leaves it null and
	/// a later call tries again. This also fills the line-order key list.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
      		return true;
		if(!HasTableAbstract)
			return false;
		if(m_bIsTabFile)
			return false;
		if (strFilePath == "") 
			return false;

		try
		{
			var os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;
			uint dwPos = 0;
			SpendYuanBaoFestivalPackageTableAbstract pAbstract = new SpendYuanBaoFestivalPackageTableAbstract();
			os.Clear();
			os.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwHeadLen = 0;
			os.UnMarshal(ref dwHeadLen);
			os.Clear();
			os.Resize(dwHeadLen);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwPos+4, os.Data(), 0, (int)dwHeadLen) != dwHeadLen)
			{
				CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref pAbstract.m_dwBeginDataOffset);
			os.UnMarshal( m_oVecKeySortByLine);
			// The rest of the header is key/offset/size triples read until the buffer ends; a
			// duplicate key makes Add throw, and the catch below reports it as a load failure.
			while (!os.eos())
			{
				uint dw1 = 0; 
		        TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dw1);
				os.UnMarshal(ref pInfo.m_dwOffset);
				os.UnMarshal(ref pInfo.m_dwSize);
				pAbstract.m_oMapKey2OffsetInfo.Add(dw1, pInfo);
			}
			m_oTableAbstract = pAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Closes the stream through the reader and clears it.
	/// </summary>
	public void UnInit()
	{
		if(m_oFileStream!=null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	public SpendYuanBaoFestivalPackageTableAbstract TableAbstract { get { return m_oTableAbstract; } }
}
