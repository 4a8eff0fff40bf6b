/*
 * Loads the arena purchase configuration table, keyed by purchase ID, from either a tab-separated
 * text file or a binary octets file, and can write a loaded text table out as binary. Load stores
 * the settings and reads at once only when asked; otherwise the getters call RealLoad on first
 * use. RealLoad and _LoadTableAbstract try the given file name first, then a variant carrying the
 * manager's suffix. When the static HasTableAbstract flag is set and the source is binary, only an
 * index of key to offset and size is read up front, the file stream stays open, and single records
 * are read on demand into m_oMapCfg. All parsing goes through the manager's shared COctetsStream,
 * which each step clears before use.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ArenaPurchaseTable
{
	/// <summary>
	/// Index read from the head of a binary file: m_dwBeginDataOffset is the file position where
	/// record data starts, and each entry's offset is relative to that position.
	/// </summary>
	public class ArenaPurchaseTableAbstract
	{
		public uint m_dwBeginDataOffset = new uint();
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
		
		public ArenaPurchaseTableAbstract(){}
	};
	
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private System.IO.FileStream m_oFileStream;
	/// <summary>
	/// Stays null until _RealLoadTableAbstract succeeds; once set, later calls reuse it and never
	/// re-read the header.
	/// </summary>
	private ArenaPurchaseTableAbstract m_oTableAbstract;
	
	/// <summary>
	/// Tries the plain name, then the suffixed name; m_strRealFileName records which one worked so
	/// that _ReadLoadByKey and CreateOctetsFile use the same file.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		int nDotIdx = m_strFileName.LastIndexOf('.');
		if (nDotIdx >= 0)
		{
			// For a ".bytes" name the suffix goes before the previous extension. With suffix "en":
			// "Arena.txt.bytes" becomes "Arena_en.txt.bytes", "Arena.txt" becomes "Arena_en.txt",
			// and a name without a dot becomes "Arena_en".
			if (m_strFileName.Substring(nDotIdx+1) == "bytes")
			{
				int nDotIdx_ = m_strFileName.Substring(0, nDotIdx).LastIndexOf('.');
				if (nDotIdx_ >= 0)
				{
					nDotIdx = nDotIdx_;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotIdx) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIdx);
		}
		else
		{
			strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same name fallback as _LoadTableAbstract, but for a full load; once m_bRealLoad is set,
	/// _RealLoad returns true at once.
	/// </summary>
	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		int nDotIdx = m_strFileName.LastIndexOf('.');
		if (nDotIdx >= 0)
		{
			if (m_strFileName.Substring(nDotIdx+1) == "bytes")
			{
				int nDotIdx_ = m_strFileName.Substring(0, nDotIdx).LastIndexOf('.');
				if (nDotIdx_ >= 0)
				{
					nDotIdx = nDotIdx_;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotIdx) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIdx);
		}
		else
		{
			strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Writes a line only after an index has been read; otherwise it appends nothing.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if(m_oTableAbstract == null)
		{
			return;
		}
		if(HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
					  + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}
	
	public bool _RealLoad(string strFileName)
	{
		if(m_bRealLoad)
		{
			return true;
		}
		if(strFileName == "")
		{
			return false;
		}
		if(!m_bIsTabFile)
		{
			// Without an index the whole file is one marshalled map, unmarshalled straight into
			// m_oMapCfg.
			if(!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					// The data region is everything after the header, so its size is the file
					// length minus m_dwBeginDataOffset.
					uint dwTotalDataByteSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwTotalDataByteSize);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwTotalDataByteSize) != dwTotalDataByteSize)
					{
						CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while(!os.eos())
					{
						uint key = 0;
						ArenaPurchaseConf oCfg = new ArenaPurchaseConf();
						os.UnMarshal(ref key);
						os.UnMarshal(oCfg);
						// Records fetched earlier through _ReadLoadByKey are already cached;
						// skipping them keeps Add from throwing on a duplicate key.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, oCfg);
						}
					}
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// Closes the stream opened by _RealLoadTableAbstract, since every record is now in
			// memory.
			if (null != m_oFileStream)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		string str = m_pFileReader.ReadFile(strFileName);
		if (str == null || str.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(str))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Key of the previous record, so rows that repeat it or leave the key empty are folded
		// into that record instead of being reported as duplicates.
		uint dwLastReadStrKey = 0;
		for (int i = 0; i < oTabFile.GetRowCount(); ++i)
		{
			// 处理空字段的行
			string strKeyStr;
			oTabFile.GetUtf16StringWithoutEmpty(i, "PurchaseID" , "" , out strKeyStr);
			uint dwKeyNumber = 0;
			oTabFile.GetUInt32(i, "PurchaseID" , 0 , out dwKeyNumber );
			// An empty key on the first row means an empty table, which still counts as loaded.
			if(strKeyStr == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			
			ArenaPurchaseConf oArenaPurchaseConf = null;
			// A new record starts when the row has a key different from the previous row's, or on
			// the first row. Example: key cells 5, 5, empty, 7 give records 5 and 7, with rows two
			// and three merged into 5.
			if ((strKeyStr != "" && dwLastReadStrKey != dwKeyNumber) || i == 0)
			{
				// A key that reappears after a different key is a true duplicate and fails the
				// whole load.
				if (null != _GetArenaPurchaseConf(dwKeyNumber))
				{
					CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::Load, Error in line {0}, Key '{1}' already exists!", i+3,dwKeyNumber);
					return false;
				}
				
				oArenaPurchaseConf = new ArenaPurchaseConf();
				oArenaPurchaseConf.m_dwPurchaseID = dwKeyNumber; 
				oTabFile.GetUInt32(i, "DayArenaTimes" , 0 , out oArenaPurchaseConf.m_dwDayArenaTimes );
				oTabFile.GetUInt32(i, "ArenaFightTime" , 0 , out oArenaPurchaseConf.m_dwArenaFightTime );
				oTabFile.GetUInt32(i, "ArenaRevengeCost" , 0 , out oArenaPurchaseConf.m_dwArenaRevengeCost );
				m_oMapCfg[oArenaPurchaseConf.m_dwPurchaseID] = oArenaPurchaseConf;
			}
			else
			{
				// Continuation rows carry the previous key forward; no fields are read from them.
				dwKeyNumber = dwLastReadStrKey;
			}
			oArenaPurchaseConf = _GetArenaPurchaseConf(dwKeyNumber);
			dwLastReadStrKey = oArenaPurchaseConf.m_dwPurchaseID;
		}
		m_bRealLoad = true;
		return true;
	}
	
	/// <summary>
	/// With bRealLoad false, reading waits until a getter first needs data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		
		if(bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}
	
	/// <summary>
	/// Converts a loaded tab-file table to binary at m_strRealFileName plus ".bytes", in the layout
	/// that _RealLoad and _RealLoadTableAbstract read back for the current HasTableAbstract
	/// setting.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
		{
			return false;
		}
		
		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}
		
		if(!HasTableAbstract)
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
			ArenaPurchaseTableAbstract oArenaPurchaseTableAbstract = new ArenaPurchaseTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream fs = null;
			foreach(KeyValuePair<uint, ArenaPurchaseConf> item in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// The offset is taken before the key is marshalled, so each span covers key and
				// record, matching how _ReadLoadByKey unmarshals both.
				oOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(item.Key);
				os.Marshal( item.Value);
				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
				oArenaPurchaseTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oOffsetInfo;
			}
			{
				// Header: a uint giving the byte count of the rest of the header, then the data
				// start offset, then a key, offset and size triple per entry; both leading uints
				// start as zero placeholders.
				COctetsStream os_ = new COctetsStream();
				{
					uint Size_ = 0;
					os_.Marshal(Size_);
					{
						uint Begin_ = os_.Size();
						os_.Marshal(Size_);
						foreach(KeyValuePair<uint, TableAbstractOffsetInfo> item in oArenaPurchaseTableAbstract.m_oMapKey2OffsetInfo)
						{
							os_.Marshal(item.Key);
							os_.Marshal(item.Value.m_dwOffset);
							os_.Marshal(item.Value.m_dwSize);
						}
						// Patches the placeholders. Example with two entries: the header is 4 + 4
						// + 24 = 32 bytes, so position 0 gets 28 and position 4 gets 32, where
						// record data begins.
						os_.Set(Begin_ - sizeof(uint), os_.Size() - Begin_);
						os_.Set(Begin_, os_.Size());
						os_.PushBack(os.Data(), os.Size());
						fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
						fs.Write(os_.Data(), 0, (int)os_.Size());
						fs.Flush();
						fs.Close();
					}
				}
			}
		}
		return true;
	}
    
	/// <summary>
	/// Returns a cached record at once; otherwise loads the whole table or, in indexed binary mode,
	/// reads the index and then only this key's record. Returns null when the key is absent or
	/// loading fails.
	/// </summary>
	public ArenaPurchaseConf GetArenaPurchaseConf(uint key)
	{
		ArenaPurchaseConf oRet = null;
		if (this.m_oMapCfg.TryGetValue(key, out oRet) && oRet != null)
		{
			return oRet;
		}
		
		// Tab files always load in full, even with the flag set, because _RealLoadTableAbstract
		// rejects them.
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return null;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo oOffsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		oRet = null;
		m_oMapCfg.TryGetValue(key, out oRet);
		
		return oRet;
	}
	
	/// <summary>
	/// Checks the cache only, with no loading; the tab parser uses it to detect duplicates.
	/// </summary>
	private ArenaPurchaseConf _GetArenaPurchaseConf(uint key)
	{
		ArenaPurchaseConf oRet = null;
		if(!this.m_oMapCfg.TryGetValue(key, out oRet))
		{
			return null;
		}
		return oRet;
	}
	
	/// <summary>
	/// Forces a full load; the returned map is the live cache, not a copy.
	/// </summary>
	public SortedDictionary<uint, ArenaPurchaseConf> GetAllArenaPurchaseConf()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	
	/// <summary>
	/// In indexed binary mode the count comes from the index, so it includes records not read yet.
	/// </summary>
	public uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return 0;
			}
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}
	
	/// <summary>
	/// Cache of records by purchase ID; being sorted, it marshals in ascending key order.
	/// </summary>
	private SortedDictionary<uint, ArenaPurchaseConf> m_oMapCfg = new SortedDictionary<uint, ArenaPurchaseConf>();
	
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
	/// Reads one record's bytes at m_dwBeginDataOffset plus its offset, using the stream left open
	/// by _RealLoadTableAbstract, then unmarshals the stored key and the record.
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
				CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			ArenaPurchaseConf oCfg = new ArenaPurchaseConf();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);
			m_oMapCfg.Add(oKey, oCfg);
		}
		catch(System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Reads the first uint as the header length, then that many bytes from position 4: the data
	/// start offset, then key, offset and size triples until the stream ends. Leaves m_oFileStream
	/// open for later per-key reads.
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
		if(strFilePath == "")
		{
			return false;
		}
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null)
			{
				return false;
			}
			uint dwBeginPos = 0;
			ArenaPurchaseTableAbstract oArenaPurchaseTableAbstract = new ArenaPurchaseTableAbstract();
			os.Clear();
			os.Resize(sizeof(uint));
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, os.Data(), 0, sizeof(uint)) != sizeof(uint))
			{
				CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwBeginSize = 0;
			os.UnMarshal(ref dwBeginSize);
			os.Clear();
			os.Resize(dwBeginSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos + sizeof(uint), os.Data(), 0, (int)dwBeginSize) != dwBeginSize)
			{
				CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oArenaPurchaseTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				uint key = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);
				oArenaPurchaseTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
			}
			m_oTableAbstract = oArenaPurchaseTableAbstract;
		}
		catch(System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Releases the stream kept open for per-key reads and clears the field.
	/// </summary>
	public void UnInit()
	{
		if (null != m_oFileStream)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	/// <summary>
	/// Static, so it switches indexed loading for every instance at once.
	/// </summary>
	public static bool HasTableAbstract = false;
	public ArenaPurchaseTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
