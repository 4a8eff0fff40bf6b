/*
 * Loads a table of GambleCfg records keyed by MatchCount, either from a tab-separated text file or
 * from a binary octets file, and can write a loaded text table back out as binary. Load only
 * records the file and reader; RealLoad, GetGambleCfg, GetAllGambleCfg and GetCount load on
 * demand, trying the given name first and then a local variant carrying the manager's suffix. When
 * the static HasTableAbstract flag is set, binary files begin with a key-to-offset index, so a
 * lookup can read a single record through a file stream that stays open until UnInit. Every decode
 * and encode goes through the manager's shared stream m_oTableMgr.os, which each step clears
 * before use.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using OBBENOR;

public class GambleTable
{
	#region Private Methods

	/// <summary>
	/// Uses the same fallback naming as RealLoad but loads only the index. On success
	/// m_strRealFileName records which name worked, so later per-key reads and CreateOctetsFile use
	/// that file.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 加载服务器文件失败后转为加载本地文件
		string strLocalName = "";
		int iSuffixDot = m_strFileName.LastIndexOf('.');

		if(iSuffixDot >= 0)
		{
			// For a double extension ending in bytes, the suffix goes before the inner extension.
			// With suffix "cn", "gamble.txt.bytes" becomes "gamble_cn.txt.bytes", "gamble.txt"
			// becomes "gamble_cn.txt" and "gamble" becomes "gamble_cn".
			if (m_strFileName.Substring(iSuffixDot + 1) == "bytes")
			{
				int iPrevDot = m_strFileName.Substring(0, iSuffixDot).LastIndexOf ('.');

				if (iPrevDot >= 0)
					iSuffixDot = iPrevDot;
			}

			strLocalName = m_strFileName.Substring(0, iSuffixDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iSuffixDot);
		}
		else
		{
			strLocalName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if( _RealLoadTableAbstract(strLocalName) )
		{
			m_strRealFileName = strLocalName;
			return true;
		}

		return false;
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Performs the full load, trying m_strFileName and then the suffixed local name. It returns
	/// false only when both fail.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		// 加载服务器文件失败后转为加载本地文件
		string strLocalName = "";
		int iSuffixDot = m_strFileName.LastIndexOf('.');
		
		if(iSuffixDot >= 0)
		{
			if (m_strFileName.Substring(iSuffixDot + 1) == "bytes")
			{
				int iPrevDot = m_strFileName.Substring(0, iSuffixDot).LastIndexOf ('.');

				if (iPrevDot >= 0)
					iSuffixDot = iPrevDot;
			}

			strLocalName = m_strFileName.Substring(0, iSuffixDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iSuffixDot);
		}
		else
		{
			strLocalName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if( _RealLoad(strLocalName) )
		{
			m_strRealFileName = strLocalName;
			return true;
		}
		
		return false;
	}

	public void ProfileLoaded(StringBuilder sb)
	{
		if(m_oTableAbstract == null) { return;}
		// Total is the index entry count and Loaded is the number of records decoded so far. The
		// two differ while records are being read lazily by key.
		if(HasTableAbstract == true)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}

	/// <summary>
	/// Returns true immediately once a load has succeeded, so repeated calls are cheap. Callers
	/// normally go through RealLoad, which chooses the file name.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if(m_bRealLoad) { return true;}
		if(strFileName == "") { return false;}
		
		if(!m_bIsTabFile)
		{
			// Without an index, the whole file is one marshalled map that decodes straight into
			// m_oMapCfg.
			if(HasTableAbstract == false)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if( !m_pFileReader.ReadOctetsFile(strFileName, os) )
				{
					return false;
				}

				try
				{
					os.UnMarshal(m_oMapCfg);	
				}
				catch(Exception) 
				{
					CLogProcessor.Instance().LOG_CRI(
						"GambleTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);

					return false;
				}
			}
			else
			{
				try
				{
					if(_RealLoadTableAbstract(strFileName)  == false)
					{
						return false;
					}

					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// The data section runs from m_dwBeginDataOffset to the end of the file and
					// holds back-to-back key/value pairs. It is therefore decoded sequentially
					// rather than through the index.
					uint iBuffSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(iBuffSize);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, ( int )iBuffSize) != ( int )iBuffSize)
					{
						CLogProcessor.Instance().LOG_CRI("GambleTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
	
						return false;
					}

					while(!os.eos())
					{
						uint dwKey = 0;
						GambleCfg oValue = new GambleCfg();
						os.UnMarshal(ref dwKey);
						os.UnMarshal(oValue);
						// The first occurrence of a key wins, and records already loaded by key
						// are kept rather than replaced.
						if(!m_oMapCfg.ContainsKey(dwKey))
						{
							m_oMapCfg.Add(dwKey, oValue);
						}
					}
				}
			   	catch(Exception) 
				{
					CLogProcessor.Instance().LOG_CRI(
						"GambleTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);

			   		return false;
			   	}
			}
			
			// Closes the stream opened for the index, since no per-key reads are needed after a
			// full load.
			if(m_oFileStream != null)
				m_oFileStream.Close();
			
			m_bRealLoad = true;
			return true;
		}

		// On the text path, consecutive rows sharing one MatchCount form one record. Only the row
		// that starts a record supplies YuanBao and DropID.
		string strContent = m_pFileReader.ReadFile(strFileName);
		if(strContent == null || strContent.Equals(string.Empty))
		{
			return false;
		}
		
		TxtTabFile oTabFile = new TxtTabFile(false);

		if(!oTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		uint dwLastKey = 0;
		int i = 0;
		string strAlias = "";
		uint dwKeyValue = 0;
		for(i = 0; i < oTabFile.GetRowCount(); i++)
		{
			oTabFile.GetUtf16StringWithoutEmpty(i, @"MatchCount", @"", out strAlias);
			dwKeyValue = 0;
			oTabFile.GetUInt32(i, @"MatchCount", 0, out dwKeyValue);
			
			// An empty MatchCount on the first row is accepted as an empty table, not reported as
			// an error.
			if(strAlias == "" && i == 0)				// 第一行必须是完整的数据
			{
				m_bRealLoad = true;	
				return true;
			}
			
			GambleCfg pGambleCfg = null;
			// A new record starts on row 0, or when MatchCount is filled and differs from the
			// previous key. An empty cell or a repeat of the previous key continues the current
			// record, so keys 5, (empty), 5, 7 give records 5 and 7.
			if((strAlias != "" && dwLastKey != dwKeyValue) || i == 0)
			{
				if(_GetGambleCfg(dwKeyValue) != null)
				{
					CLogProcessor.Instance().LOG_CRI("GambleTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), dwKeyValue);
					return false;
				}
				
				pGambleCfg = new GambleCfg();
				pGambleCfg.m_dwMatchCount = dwKeyValue;


				oTabFile.GetUInt32(i, @"YuanBao", 0, out pGambleCfg.m_dwYuanBao);



				oTabFile.GetUInt32(i, @"DropID", 0, out pGambleCfg.m_dwDropID);

			

				m_oMapCfg[pGambleCfg.m_dwMatchCount] = pGambleCfg;
			}
			else
			{
				dwKeyValue = dwLastKey;
			}
			// Re-reads the record from the map so that dwLastKey tracks the record this row
			// belongs to.
			pGambleCfg = _GetGambleCfg(dwKeyValue);
			dwLastKey = pGambleCfg.m_dwMatchCount;
		}
		
		m_bRealLoad = true;
		return true;
	}
	#endregion

	#region Public Methods
		
	/// <summary>
	/// Stores the source and reader. With bRealLoad false, nothing is read until first access;
	/// bIsTabFile selects the text parser instead of the binary one.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		return (!bRealLoad || RealLoad());
	}

	#endregion

	/// <summary>
	/// Converts a loaded text table to binary and writes it next to the file that actually loaded,
	/// with .bytes appended. The layout written must match HasTableAbstract at read time.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(m_bIsTabFile == false) { return false;}
		if(!m_bRealLoad && !RealLoad()) { return false;}
		
		if(HasTableAbstract == false)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			FileStream fs = new FileStream(m_strRealFileName + ".bytes",FileMode.Create,FileAccess.Write);
			fs.Write( os.Data(), 0, (int)os.Size() );   
			fs.Flush();   
			fs.Close();
		}
		else
		{
			GambleTableAbstract oTableAbstarct = new GambleTableAbstract();
			COctetsStream oDataStream = m_oTableMgr.os;
			oDataStream.Clear();
			FileStream fs = null;
			foreach(var item in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data section, not the start of the
				// file.
				oOffsetInfo.m_dwOffset = oDataStream.Size();
				oDataStream.Marshal(item.Key);
				oDataStream.Marshal(item.Value);
				oOffsetInfo.m_dwSize = oDataStream.Size() - oOffsetInfo.m_dwOffset;
				oTableAbstarct.m_oMapKey2OffsetInfo[item.Key] = oOffsetInfo;
			}
			{
				COctetsStream oIndexStream = new COctetsStream();
				{
					// The header holds the index length, then the data begin offset, then
					// key/offset/size triples. The two placeholders are patched once the header
					// size is known.
					uint dwBeginDataOffset = 0;
					oIndexStream.Marshal(dwBeginDataOffset);
					uint bodyBeginIndex = oIndexStream.Size();
					oIndexStream.Marshal(dwBeginDataOffset);
					foreach(var item in oTableAbstarct.m_oMapKey2OffsetInfo)
					{
						oIndexStream.Marshal(item.Key);
						oIndexStream.Marshal(item.Value.m_dwOffset);
						oIndexStream.Marshal(item.Value.m_dwSize);
					}
					// Worked example for two keys with 4-byte uints: the header totals 4 + 4 +
					// 2*12 = 32 bytes. The first field gets 28, which is the byte count
					// _RealLoadTableAbstract reads after it, and the data begin offset is 32.
					oIndexStream.Set( bodyBeginIndex-4, oIndexStream.Size()-bodyBeginIndex);
					oIndexStream.Set( bodyBeginIndex, oIndexStream.Size() );
			        oIndexStream.PushBack(oDataStream.Data(), oDataStream.Size());
			       	fs = new FileStream(m_strRealFileName + ".bytes",FileMode.Create,FileAccess.Write);
					fs.Write( oIndexStream.Data(), 0, (int)oIndexStream.Size() );   
					fs.Flush();   
					fs.Close(); 
				}
			}
		}	
		return true;
	}
	
	#region Public Methods - 数据访问接口

	/// <summary>
	/// Checks the cache first. On a miss, text or unindexed tables load completely, while indexed
	/// binary tables load only the index and then the one record; unknown keys return null.
	/// </summary>
	public GambleCfg GetGambleCfg(uint key)
	{
		GambleCfg pGambleCfg = null;
		if(m_oMapCfg.TryGetValue(key, out pGambleCfg) && pGambleCfg != null)
		{
			return pGambleCfg;
		}

		if((HasTableAbstract == false) || m_bIsTabFile )
		{
			if(!m_bRealLoad && !RealLoad()) { return null;}
		}
		else
		{
			if(_LoadTableAbstract() == false) { return null;}
			TableAbstractOffsetInfo oOffsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}

		pGambleCfg = null;
		m_oMapCfg.TryGetValue(key, out pGambleCfg);
		return pGambleCfg;
	}

	GambleCfg _GetGambleCfg(uint key)
	{
		GambleCfg pGambleCfg = null;
		if(!m_oMapCfg.TryGetValue(key, out pGambleCfg))
		{
			return null;
		}
		
		return pGambleCfg;
	}


	
	/// <summary>
	/// Returns the internal map itself, so any change a caller makes affects later lookups.
	/// </summary>
	public SortedDictionary<uint, GambleCfg> GetAllGambleCfg()

	{

		if(!m_bRealLoad && !RealLoad()) { return null;}

		return m_oMapCfg;

	}

	/// <summary>
	/// For indexed binary tables, counts index entries without decoding any records.
	/// </summary>
	public uint GetCount()

	{
		if((HasTableAbstract == false) || m_bIsTabFile )
		{
			if(!m_bRealLoad && !RealLoad()) { return 0; }
			return ( uint )m_oMapCfg.Count;
		}
		else
		{
			if(_LoadTableAbstract() == false) {return 0;}
			return ( uint )m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}	
	}

	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
	}

	public string GetFileName(){ return m_strFileName;}

	public string GetRealFileName() { return m_strRealFileName; }
	#endregion

	#region Private Methods

	/// <summary>
	/// Needs m_oFileStream still open from _RealLoadTableAbstract. It reads exactly one record's
	/// bytes at the data begin offset plus the record offset, and strFilePath is used only in log
	/// messages.
	/// </summary>
	bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
        if (m_oTableAbstract == null) { return false; }
		if(m_oMapCfg.ContainsKey(oKey)) { return true;}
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
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, ( int )oOffsetInfo.m_dwSize) != ( int )oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("GambleTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
	
				return false;
			}
			GambleCfg oValue = new GambleCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oValue);
			m_oMapCfg.Add(oKey, oValue);
		}
	   	catch(Exception) 
		{
			CLogProcessor.Instance().LOG_CRI(
				"GambleTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);

	   		return false;
	   	}
		return true;
	}
	#endregion
	#region TableAbstract
	/// <summary>
	/// In-memory form of the binary index: where the data section starts, and each key's offset and
	/// size within it.
	/// </summary>
	public class GambleTableAbstract
	{
		public  uint m_dwBeginDataOffset;    //第一个偏移量
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Parses the index once and caches it, keeping the opened stream in m_oFileStream for later
	/// per-key reads. It first reads 4 bytes giving the length of the rest of the header, then
	/// reads that header.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)


	{

		if(m_oTableAbstract != null) {return true;}
		// Applies only to binary files, and only when the static flag is set.
		if(HasTableAbstract == false) {return false;}
		if(m_bIsTabFile == true) {return false;}
		if(strFilePath == "") { return false;}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null) { return false;}
			uint BeginOffset = 0;
			GambleTableAbstract oTableAbstract = new GambleTableAbstract();
			os.Clear();
			os.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)BeginOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("GambleTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
	
				return false;
			}
			uint dwDataLenOffset = 0;
			os.UnMarshal(ref dwDataLenOffset);
			os.Clear();
			os.Resize(dwDataLenOffset);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)BeginOffset+4, os.Data(), 0, ( int )dwDataLenOffset) != ( int )dwDataLenOffset)
			{
				CLogProcessor.Instance().LOG_CRI("GambleTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
	
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				uint dwKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dwKey);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);
				
				// Add throws on a duplicate key, and the catch turns that into a failed load.
				oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
	   	catch(Exception) 
		{
			CLogProcessor.Instance().LOG_CRI(
				"GambleTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);

	   		return false;
	   	}
		return true;
	}

	/// <summary>
	/// Releases the stream kept open for per-key reads. Call it once the table will no longer be
	/// queried.
	/// </summary>
	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}		
	}
	
	#endregion TableAbstract

	#region Properties
	public GambleTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
	#endregion

	#region Private Fields
	/// <summary>
	/// Cache of decoded records sorted by MatchCount, filled either all at once or one key at a
	/// time.
	/// </summary>
	SortedDictionary<uint, GambleCfg> m_oMapCfg = new SortedDictionary<uint, GambleCfg>();
	CTableMgr m_oTableMgr = null;
	string m_strFileName = null;      // 加载文件名
	string m_strRealFileName = null;  // 加载字节文件名
	bool m_bRealLoad = false;
	bool m_bIsTabFile = false;
	IFileReader m_pFileReader = null;
	FileStream m_oFileStream = null;
	GambleTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Shared by every GambleTable instance, and must be set the same way when binary files are
	/// written and when they are read.
	/// </summary>
	public static bool HasTableAbstract;
	#endregion
}
