/*
 * Loads a table of PK2V2HotHeroCfg records keyed by a ushort, either by parsing a tab-separated
 * text file or by reading a binary octets file, and can write a parsed text table back out as a
 * binary ".bytes" file. Load only stores its settings and can defer reading, so the getters call
 * RealLoad on first use. When the static HasTableAbstract flag is set and the source is binary,
 * the file starts with an index that maps each key to an offset and size, and GetPK2V2HotHeroCfg
 * decodes single records on demand through a file stream that stays open. Each load tries the
 * given name first, then a variant with the manager's suffix inserted. All binary reads reuse the
 * manager's shared COctetsStream, clearing it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using Framework = OBBENOR;

//PK2V2HotHero.tab(1)

public class PK2V2HotHeroTable
{
	//key KeyID
	private SortedDictionary<UInt16, PK2V2HotHeroCfg> m_oMapCfg = new SortedDictionary<UInt16, PK2V2HotHeroCfg>();

	//From class CTable begin
	private CTableMgr m_oTableMgr;
	private System.String m_strFileName;
	private System.String m_strRealFileName;
	/// <summary>
	/// Set once the whole table is in m_oMapCfg; after that _RealLoad returns true without reading
	/// anything.
	/// </summary>
	private System.Boolean m_bRealLoad;
	private System.Boolean m_bIsTabFile;
	private Framework.IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so later per-key reads can seek into it;
	/// UnInit releases it.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	private PK2V2HotHeroTableAbstract m_oTableAbstract ;

	/// <summary>
	/// Static, so one setting applies to every instance; it selects the indexed layout for both
	/// writing and reading binary files.
	/// </summary>
	public static System.Boolean HasTableAbstract;

	public class PK2V2HotHeroTableAbstract
	{
		/// <summary>
		/// File position where record data starts; the offsets in m_oMapKey2OffsetInfo are relative
		/// to it.
		/// </summary>
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}

	//---------------------------------------------------------------------------------------------
	private Boolean _LoadTableAbstract()
	{
		// The name that works is kept in m_strRealFileName, and later per-key reads use that path.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		String strFilePath = "";
		int dotPos = m_strFileName.LastIndexOf('.');//最后一个'.'所在位置
		if (dotPos >= 0)
		{
			// For a ".bytes" name the suffix goes before the preceding extension: "a.tab.bytes"
			// with suffix "x" gives "a_x.tab.bytes", "a.txt" gives "a_x.txt", and "a" gives "a_x".
			if (m_strFileName.Substring(dotPos+1) == "bytes")
			{
				int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');//最后一个'.'所在位置
				if (dotPos2 >= 0)
				{
					dotPos = dotPos2;
				}
			}
			
			strFilePath = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);	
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
	
	public Boolean RealLoad()
	{
		// Same name fallback as _LoadTableAbstract, but it loads the whole table.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		String strFilePath = "";
		int dotPos = m_strFileName.LastIndexOf('.');//最后一个'.'所在位置
		if (dotPos >= 0)
		{
			if(m_strFileName.Substring(dotPos+1) == "bytes")
			{
				int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');//最后一个'.'所在位置
				if(dotPos2 >= 0)
				{
					dotPos = dotPos2;
				}
			}
			
			strFilePath = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);	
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
		// Nothing is reported until an index has been read. Total is the number of keys in the
		// index, and Loaded is the number of records decoded so far.
		if (null == m_oTableAbstract)
		{
			return;
		}
		
		if (HasTableAbstract)
		{
			sb.Append("FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");			
		}
		else
		{
			sb.Append("FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
		}
		
	}
	
	public Boolean _RealLoad(String strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}
		
		if (strFileName == "")
		{
			return false;
		}
		
		// Binary source: either the whole map in one stream, or an indexed file whose data region
		// is decoded in full.
		if(!m_bIsTabFile)
		{	
			if(!HasTableAbstract)
			{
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
				catch(Exception)
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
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
					
					COctetsStream osData = m_oTableMgr.os;
					osData.Clear();
					// The data region runs from the begin offset to the end of the file, and it
					// holds key and record pairs back to back.
					uint dwFileSize = (uint)(m_oFileStream.Length) - m_oTableAbstract.m_dwBeginDataOffset;
					osData.Clear();
					osData.Resize(dwFileSize);
                    if (dwFileSize != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, osData.Data(), 0, (int)dwFileSize))
					{
						Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTableRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
						return false;
					}
					
					while (!osData.eos())
					{
						UInt16 key=0;
						PK2V2HotHeroCfg value = new PK2V2HotHeroCfg();
						osData.UnMarshal (ref key);
						osData.UnMarshal (value);
						// A repeated key keeps its first record and skips the rest, whereas the
						// text path below rejects duplicates.
						if (m_oMapCfg.ContainsKey(key))
						{
							continue;
						}
						m_oMapCfg.Add(key, value);
					}
				}
				catch(Exception)
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}		
			}
			
			// With every record now in the map, the stream opened for indexed reads is no longer
			// needed.
			if(m_oFileStream != null)
			{
				m_oFileStream.Close();	
			}
			
			m_bRealLoad = true;
			return true;
		}
		
		
		// Text path: an empty or unreadable file counts as failure.
		String strLoadContent = m_pFileReader.ReadFile(strFileName);
		if (strLoadContent == null || strLoadContent.Equals (""))
		{
			return false;			
		}
		
		Framework.TxtTabFile TabFile = new Framework.TxtTabFile(false);
		if (!TabFile.LoadContent(strLoadContent))
		{
			Framework.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
			return false;
		}
		
		// Holds the previous row's key, so continuation rows can be told apart from rows that
		// start a new record.
		ushort usLastKeyID = 0;
		
		for(int iRow=0; iRow<TabFile.GetRowCount(); iRow++)
		{
			String strTempKeyID;
			TabFile.GetUtf16StringWithoutEmpty(iRow, "KeyID", "", out strTempKeyID);

			UInt16 KeyIDTemp;
			KeyIDTemp = 0 ;
			TabFile.GetUInt16(iRow, "KeyID", 0, out KeyIDTemp);

			// An empty KeyID on the first row is taken as an empty table, and loading succeeds
			// with no records.
			if (strTempKeyID == "" && iRow == 0)
			{
				m_bRealLoad = true;
				return true;
			}

			PK2V2HotHeroCfg cfg = null;
			// A record starts on the first row, or when KeyID is non-empty and differs from the
			// previous key. For KeyIDs 5, "", 7, row 0 creates 5, row 1 is treated as part of 5
			// and reads no columns, and row 2 creates 7. A key that comes back later, not on
			// adjacent rows, fails the load.
			if ((strTempKeyID != "" && usLastKeyID !=KeyIDTemp) || iRow == 0 )
			{
				if (_GetPK2V2HotHeroCfg(KeyIDTemp) != null)
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::Load, Error in line {0}, Key '{1}' already exists!", (iRow+3), KeyIDTemp);
					return false;
				}
				cfg = new PK2V2HotHeroCfg();
				cfg.m_wKeyID = KeyIDTemp;

				TabFile.GetUInt16(iRow, "SeasonID", 0, out cfg.m_wSeasonID);
				TabFile.GetUInt16(iRow, "HeroID", 0, out cfg.m_wHeroID);
				TabFile.GetUInt16(iRow, "HeroKeyID", 0, out cfg.m_wHeroKeyID);
				TabFile.GetUInt16(iRow, "HeroWeight", 0, out cfg.m_wHeroWeight);
				String strTempHeroBuffs;
				TabFile.GetUtf16StringWithoutEmpty(iRow, "HeroBuffs", "", out strTempHeroBuffs);
				// HeroBuffs is split on '|' into m_oHeroBuffs; if that conversion fails, the whole
				// load fails.
				if (!Framework.StringUtility.ToArray(strTempHeroBuffs,'|', cfg.m_oHeroBuffs))
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::Load, Column name 'HeroBuffs' is error in Row {0}!", (iRow+3));
					return false;
				}
				

				m_oMapCfg[cfg.m_wKeyID] = cfg;
			}
			else
			{
				KeyIDTemp = usLastKeyID;
			}

			// Looks the key up again so usLastKeyID follows the record the current row belongs to.
			cfg = _GetPK2V2HotHeroCfg(KeyIDTemp); 
			usLastKeyID = cfg.m_wKeyID;
		}

		m_bRealLoad = true;
		return true;
	}
	
	public Boolean Load(CTableMgr oTableMgr, Framework.IFileReader pFileReader, System.String strFileName, System.Boolean bRealLoad,System.Boolean bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		
		m_bIsTabFile = bIsTabFile;
		
		// With bRealLoad false nothing is read and the result is true; reading waits for the first
		// getter call.
		return !bRealLoad || RealLoad();
	}
	
	public Boolean CreateOctetsFile()
	{
		// Only a table loaded from text can be converted. Output goes to m_strRealFileName with
		// ".bytes" appended.
		if (!m_bIsTabFile)
		{
			return false;
		}
		
		if (!m_bRealLoad)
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
		
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();	
		}
		else
		{
			// Records are first marshalled into osData, recording for each key its start offset
			// within the data and its byte size.
			PK2V2HotHeroTableAbstract tableAbstract = new PK2V2HotHeroTableAbstract();
			
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			
			FileStream fs = null;
			
			foreach (KeyValuePair<ushort, PK2V2HotHeroCfg> i in m_oMapCfg)
			{
				TableAbstractOffsetInfo data = new TableAbstractOffsetInfo();
				data.m_dwOffset = osData.Size();
				osData.Marshal(i.Key);
				osData.Marshal(i.Value);
				data.m_dwSize = osData.Size() - data.m_dwOffset;
				tableAbstract.m_oMapKey2OffsetInfo[i.Key] = data;
			}
			
			COctetsStream os = new COctetsStream();
			
			uint dwFlag = 0;
			os.Marshal(dwFlag);
			
			// Two uint placeholders: the one at offset 0 later holds the index size, and the one
			// at dwMark (4) holds where data begins.
			uint dwMark = os.Size();
			os.Marshal(dwFlag);//占位
			
			foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> i in tableAbstract.m_oMapKey2OffsetInfo)
			{
				os.Marshal(i.Key);
				os.Marshal(i.Value.m_dwOffset);
				os.Marshal(i.Value.m_dwSize);
			}
			
			// The first uint gets Size minus 4: the begin-offset field plus the index entries,
			// which is exactly what _RealLoadTableAbstract reads after offset 4. The second gets
			// the full header length, where the data appended next starts.
			os.Set(dwMark - 4, os.Size() - dwMark);
			os.Set(dwMark, os.Size());
			
			os.PushBack(osData.Data(), osData.Size());
		
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();	
		}
		
		return true;
	}
	
	public PK2V2HotHeroCfg GetPK2V2HotHeroCfg(ushort key)
	{
		PK2V2HotHeroCfg ret = null;
		// A cached record is returned directly. An indexed binary file loads just this key.
		// Otherwise the whole table is loaded once.
		if (m_oMapCfg.TryGetValue(key, out ret) && ret != null)
		{
			return ret;
		}
		else if (HasTableAbstract && !m_bIsTabFile)
		{
			//实现部分加载；
			if (!_LoadTableAbstract())
			{
				return null;
			}
			
			TableAbstractOffsetInfo offsetInfo = null;
			
			// A key missing from the index yields null without logging.
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
			{
				return null;
			}
			if (!_ReadLoadByKey(m_strRealFileName, key))
			{
				return null;
			}
		}
		else if(!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		
		ret = null;
		m_oMapCfg.TryGetValue(key, out ret);
		return ret;
	}
	private PK2V2HotHeroCfg _GetPK2V2HotHeroCfg(ushort key)
	{
		PK2V2HotHeroCfg ret = null;
		
		if (!m_oMapCfg.TryGetValue(key, out ret))
		{
			return null;
		}
		else
		{
			return ret ;
		}
	}
	
	public SortedDictionary<ushort, PK2V2HotHeroCfg> GetAllPK2V2HotHeroCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
			
		}
		
		return m_oMapCfg;
	}
	
	public UInt32 GetCount()
	{
		// Text tables and non-indexed binaries count decoded records, loading them if needed;
		// indexed binaries count index keys without decoding any record.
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
		
		//实现部分加载；
		if (!_LoadTableAbstract())
		{
			return 0;
		}
		
		return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
	}
	
	public Boolean HasRealLoad
	{
		get{
			return m_bRealLoad;
		}
	}
	
	public String GetFileName()
	{
		return m_strFileName;
	}
	
	public String GetRealFileName()
	{
		return m_strRealFileName;
	}
	
    private Boolean _ReadLoadByKey(System.String strFilePath,ushort oKey)
    {
		// Needs the index and the open stream from _RealLoadTableAbstract; it reads
		// offsetInfo.m_dwSize bytes at begin offset plus the record offset.
		if (null == m_oTableAbstract)
		{
			return false;
		}
		
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		
		TableAbstractOffsetInfo offsetInfo = null;
		
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
		{
			return false;
		}
		
		try
		{
			COctetsStream osTemp = m_oTableMgr.os;
			osTemp.Clear();

			osTemp.Clear();
			osTemp.Resize(offsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset),
			                       osTemp.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
			{
				Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_ReadLoadByKey, Load file '{0}' fail",strFilePath);
				return false;
			}
			   
			{
				PK2V2HotHeroCfg value = new PK2V2HotHeroCfg();
				// The key stored in the record overwrites oKey, so the record is filed under the
				// key read back from the file.
				osTemp.UnMarshal (ref oKey);
				osTemp.UnMarshal (value);
				m_oMapCfg.Add(oKey, value);
			}
		}
		catch(Exception)
		{
			Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey);
			return false;
		}
		return true;
	}
	
	private Boolean _RealLoadTableAbstract(System.String strFilePath)
	{
		// Runs once per instance: after an index is loaded, any later path gets true without a
		// read.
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
				
			uint beginPos = 0;
			
			PK2V2HotHeroTableAbstract tableAbstract = new PK2V2HotHeroTableAbstract();
			{
				os.Clear();
				os.Resize(4);
				// The first 4 bytes give the size of the index that follows them.
				if (4 != m_pFileReader.ReadFile(m_oFileStream, (int)beginPos, os.Data(), 0, 4))
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);
					return false;
				}
				
				uint dwTableAbstractSize = 0;
				os.UnMarshal(ref dwTableAbstractSize);
				
				os.Clear();
				os.Resize(dwTableAbstractSize);
				if (dwTableAbstractSize != m_pFileReader.ReadFile(m_oFileStream, (int)beginPos + 4, os.Data(), 0, (int)dwTableAbstractSize))
				{
					Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
					return false;
				}
				
				// The index holds the data begin offset, then key, offset and size triples until
				// the buffer ends.
				os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
				while (!os.eos())
				{
					ushort key = 0;
					TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
					os.UnMarshal(ref key);
					os.UnMarshal(ref offsetInfo.m_dwOffset);
					os.UnMarshal(ref offsetInfo.m_dwSize);
					// A duplicate key makes Add throw, and the catch below logs and reports
					// failure.
					tableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
				}
				
				m_oTableAbstract = tableAbstract;
			}
			
		}
		catch(Exception)
		{
			Framework.CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
			return false;
		}
		
		return true;
	}
	public void UnInit()
	{
		// The field is nulled after closing, so a second call does nothing.
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	public PK2V2HotHeroTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;	
		}
	}
}
