/*
 * Loads skill-level records keyed by a uint from either a tab-separated text table or a binary
 * octets file, caches them in a sorted map, and can write the binary form back out. The static
 * HasTableAbstract flag picks the binary layout for both reading and writing: a plain marshalled
 * map, or an index header of key→(offset, size) followed by a data region, which lets single
 * records be read on demand. Load only stores settings; the first lookup or RealLoad does the
 * reading, trying the given file name and then a suffixed variant. All byte work goes through the
 * table manager's shared scratch stream, so each use clears it first.
 */
using System.Collections.Generic;
using OBBENOR;
using System.IO;
using System;
using System.Text;


public class SkillLevelTable
{
	/// <summary>
	/// In-memory form of the binary index header that allows records to be read one at a time.
	/// </summary>
	public class SkillLevelTableAbstract
	{
		/// <summary>
		/// Absolute file position where the record data region starts; record offsets are relative
		/// to it.
		/// </summary>
		public uint m_dwBeginDataOffset;
		/// <summary>
		/// Per-key position (relative to m_dwBeginDataOffset) and byte length of each marshalled
		/// key+record pair.
		/// </summary>
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint,TableAbstractOffsetInfo>();
	}
	
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private FileStream m_oFileStream;
	private SkillLevelTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so one setting governs the binary layout for every table instance, both when reading
	/// and in CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract;
	/// <summary>
	/// Records loaded so far; with an index this may hold only the keys fetched through
	/// GetSkillLevelCfg.
	/// </summary>
	private SortedDictionary<uint, SkillLevelCfg> m_oMapCfg = new SortedDictionary<uint, SkillLevelCfg>();
	
	/// <summary>
	/// Opens and parses the index header, first under m_strFileName and then under the suffixed
	/// name, recording in m_strRealFileName the name that worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		int nPointIndex = m_strFileName.LastIndexOf('.');
		if(nPointIndex >= 0)
		{
			// A trailing ".bytes" is skipped so the suffix lands before the inner extension, e.g.
			// "Skill.txt.bytes" with suffix "en" becomes "Skill_en.txt.bytes", while "Skill.txt"
			// becomes "Skill_en.txt".
			if(m_strFileName.Substring(nPointIndex+1) == "bytes")
			{
				int nPointIndex2 = m_strFileName.Substring(0,nPointIndex).LastIndexOf('.');
				if(nPointIndex2 >= 0)
				{
					nPointIndex = nPointIndex2;
				}
			}
			
			strFileName = m_strFileName.Substring(0,nPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointIndex);
		}
		else
		{
			// A name without a dot simply gets the suffix appended, e.g. "Skill" becomes
			// "Skill_en".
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
	/// Full load with the same name fallback as _LoadTableAbstract; m_strRealFileName is later the
	/// base name for the .bytes file written by CreateOctetsFile.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		int nPointIndex = m_strFileName.LastIndexOf('.');
		if(nPointIndex >= 0)
		{
			if(m_strFileName.Substring(nPointIndex+1) == "bytes")
			{
				int nPointIndex2 = m_strFileName.Substring(0,nPointIndex).LastIndexOf('.');
				if(nPointIndex2 >= 0)
				{
					nPointIndex = nPointIndex2;
				}
			}
			
			strFileName = m_strFileName.Substring(0,nPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointIndex);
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
	
	/// <summary>
	/// Writes nothing until an index header has been loaded; with an index it reports total indexed
	/// keys against records actually loaded.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			return;
		}
		
		if (HasTableAbstract)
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
		// Once loaded, later calls return at once even with a different file name, so the fallback
		// name is never read after a successful load.
		if (m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
				
				try{
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception ex) {
					CLogProcessor.Instance().LOG_CRI("SkillLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try{
					if(!_RealLoadTableAbstract(strFileName))
				    	return false;
					
					COctetsStream os = m_oTableMgr.os;
					
					os.Clear();
					
					// The data region is everything after the header, so its size is the file
					// length minus the begin offset.
					uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
					{
						CLogProcessor.Instance().LOG_CRI("SkillLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					
					// Reads consecutive key+record pairs until the stream is exhausted.
					while(!os.eos())
					{
						uint dwKey = 0;
						SkillLevelCfg oSkillLevelCfg = new SkillLevelCfg();
						os.UnMarshal(ref dwKey);
						os.UnMarshal(oSkillLevelCfg);
						
						// Keys already present, such as ones fetched earlier by key, keep their
						// existing record.
						if (!m_oMapCfg.ContainsKey(dwKey))
							m_oMapCfg.Add(dwKey, oSkillLevelCfg);
					}
				}
				catch (Exception ex) {
					CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// The stream opened by index loading is not needed once every record is in memory.
			if (m_oFileStream != null)
				m_oFileStream.Close();
			
			m_bRealLoad = true;
			return true;
		}
		
		string fileContent = m_pFileReader.ReadFile(strFileName);
		if ((null == fileContent) || fileContent.Equals(String.Empty))
			return false;

		TxtTabFile tabFile = new TxtTabFile(false);
		if (!tabFile.LoadContent(fileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Tracks the key of the current record so rows that follow it without a new SkillLevel are
		// grouped under it.
		uint dwLastSkillLevelKey = 0;
		for (int nRowIndex = 0; nRowIndex < tabFile.GetRowCount(); ++nRowIndex)
		{
			string strIgnoreLine;
			tabFile.GetUtf16StringWithoutEmpty(nRowIndex, "SkillLevel", "", out strIgnoreLine);
			
			uint dwSkillLevel = 0;
			tabFile.GetUInt32(nRowIndex, "SkillLevel", 0, out dwSkillLevel);
			// An empty SkillLevel in the first row means an empty table, which still counts as a
			// successful load.
			if (strIgnoreLine == "" && nRowIndex == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			SkillLevelCfg oSkillLevelCfg = null;
			// A new record starts on row 0 or whenever SkillLevel is filled in and differs from
			// the previous row's key; an empty cell or a repeat of the previous key continues that
			// record.
			if ((strIgnoreLine != "" && dwLastSkillLevelKey != dwSkillLevel) || nRowIndex == 0)
			{
				if (_GetSkillLevelCfg(dwSkillLevel) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SkillLevelTable::Load, Error in line {0}, Key '{1}' already exists!", nRowIndex + 3, dwSkillLevel);
					return false;
				}
				
				oSkillLevelCfg = new SkillLevelCfg();
				oSkillLevelCfg.m_dwSkillLevel = dwSkillLevel;
				tabFile.GetInt32(nRowIndex, "CostMoney", 0, out oSkillLevelCfg.m_nCostMoney);
				
				m_oMapCfg[oSkillLevelCfg.m_dwSkillLevel] = oSkillLevelCfg;
			}
			else
			{
				// Continuation rows reuse the current record's key so the lookup below finds that
				// record.
				dwSkillLevel = dwLastSkillLevelKey;
			}
			oSkillLevelCfg = _GetSkillLevelCfg(dwSkillLevel);
			dwLastSkillLevelKey = oSkillLevelCfg.m_dwSkillLevel;
		}

		m_bRealLoad = true;
		return true;
	}
	
	/// <summary>
	/// With bRealLoad false nothing is read here and the call always succeeds; loading happens on
	/// first access.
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
	/// Converts a loaded text table to binary, writing m_strRealFileName plus ".bytes";
	/// binary-sourced tables are refused.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
			return false;
		
		if (!m_bRealLoad && !RealLoad())
			return false;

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
			SkillLevelTableAbstract oSkillLevelTableAbstract = new SkillLevelTableAbstract();
			COctetsStream os = m_oTableMgr.os;			
			os.Clear();
			FileStream fsData = null;
			// Marshals every pair into the scratch stream and records each pair's start and length
			// relative to the data region, which the index entries then carry.
			foreach (KeyValuePair<uint, SkillLevelCfg> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(pair.Key);
				os.Marshal(pair.Value);
				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
				oSkillLevelTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
			}
			
			{
				// Header layout: a uint holding the length of the rest of the index, a uint
				// holding the data start, then key, offset and size per entry.
				COctetsStream oFileOS = new COctetsStream();
				{
					uint dwTmp = 0;
					oFileOS.Marshal(dwTmp);
					uint dwMapKey2OffsetInfoSize = oFileOS.Size();
					oFileOS.Marshal(dwTmp);
					foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in oSkillLevelTableAbstract.m_oMapKey2OffsetInfo)
					{
						oFileOS.Marshal(pair.Key);
						oFileOS.Marshal(pair.Value.m_dwOffset);
						oFileOS.Marshal(pair.Value.m_dwSize);
					}
					// Back-fills the first uint with the index length after it; with 4-byte uints
					// and two keys that is 4 + 2 × 12 = 28.
					oFileOS.Set(dwMapKey2OffsetInfoSize - 4, oFileOS.Size() - dwMapKey2OffsetInfoSize);
					// Back-fills the data start with the full header size, 32 in the two-key
					// example, before the record bytes are appended.
					oFileOS.Set(dwMapKey2OffsetInfoSize, oFileOS.Size());
					oFileOS.PushBack(os.Data(), os.Size());
					
					fsData = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					fsData.Write(oFileOS.Data(), 0, (int)oFileOS.Size());
					fsData.Flush();
					fsData.Close();
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns a cached record at once; otherwise an indexed binary table reads just this key, and
	/// any other table is fully loaded before the map is checked again.
	/// </summary>
	public SkillLevelCfg GetSkillLevelCfg(uint key)
	{
		SkillLevelCfg oSkillLevelCfg = null;
		if (m_oMapCfg.TryGetValue(key, out oSkillLevelCfg) && oSkillLevelCfg != null)
			return oSkillLevelCfg;
		
		if (HasTableAbstract && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
				return null;
			
			TableAbstractOffsetInfo oOffsetInfo = null;
			// Keys absent from the index return null without touching the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
				return null;
			
			_ReadLoadByKey(m_strRealFileName, key);
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
				return null;
		}
		
		
		oSkillLevelCfg = null;
		m_oMapCfg.TryGetValue(key, out oSkillLevelCfg);
		return oSkillLevelCfg;
	}
	
	private SkillLevelCfg _GetSkillLevelCfg(uint key)
	{
		SkillLevelCfg oSkillLevelCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out oSkillLevelCfg))
			return null;
		
		return oSkillLevelCfg;
	}
	
	public SortedDictionary<uint, SkillLevelCfg> GetAllSkillLevelCfg()
	{
		if (!m_bRealLoad && !RealLoad())
			return null;
		
		return m_oMapCfg;
	}
	
	/// <summary>
	/// With an index the count comes from the header alone, so no records need to be read;
	/// otherwise the full table is loaded and counted.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract())
				return 0;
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
    /// Reads one record from the stream kept open by _RealLoadTableAbstract, seeking to the data
    /// start plus the indexed offset.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if (m_oTableAbstract == null)
			return false;
		
		if (m_oMapCfg.ContainsKey(oKey))
			return true;
		
		TableAbstractOffsetInfo oOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
		{
			return false;
		}
		
		try{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oOffsetInfo.m_dwSize);
			
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			SkillLevelCfg oSkillLevelCfg = new SkillLevelCfg();
			// The key stored in the file is read back into oKey and that value is used as the map
			// key.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oSkillLevelCfg);
			m_oMapCfg.Add(oKey, oSkillLevelCfg);
		}
		catch (Exception ex) {
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		
		return true;
    }
	
    /// <summary>
    /// Parses the index header once and keeps the file stream open for later per-key reads; it only
    /// applies to binary tables when HasTableAbstract is set.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
		if (m_oTableAbstract != null)
			return true;
		
		if (!HasTableAbstract)
			return false;
		
		if (m_bIsTabFile)
			return false;
		
		if (strFilePath == "")
			return false;

		try{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();		
			
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;
			
			const int dwFileBeginOffset = 0;
			uint dwOffset = (uint)dwFileBeginOffset;
			
			SkillLevelTableAbstract oSkillLevelTableAbstract = new SkillLevelTableAbstract();
			
			os.Clear();
			os.Resize(4);
			// The first 4 bytes give the length of the index block that follows them.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			uint dwMapKeySize = 0;
			os.UnMarshal(ref dwMapKeySize);
			
			os.Clear();
			os.Resize(dwMapKeySize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwOffset + 4), os.Data(), 0, (int)dwMapKeySize) != dwMapKeySize)
			{
				CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			// The index block begins with the data start offset, followed by entries until the
			// block ends.
			os.UnMarshal(ref oSkillLevelTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				uint dwKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dwKey);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);
				// A key repeated in the index makes Add throw, which the catch below reports as a
				// failed load.
				oSkillLevelTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
			}
			
			m_oTableAbstract = oSkillLevelTableAbstract;

		}
		catch (Exception ex) {
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Closes the file stream that index loading keeps open for per-key reads.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	
	public SkillLevelTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
