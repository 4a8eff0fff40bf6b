/*
 * Loads a table of ClientRewards records keyed by type, either from a text table file read through
 * TxtTabFile or from a binary octets file, and can write a loaded text table back out in binary
 * form. Load records the inputs and may load at once; otherwise the getters load on demand. When
 * the static HasTableAbstract is set and the source is binary, the file starts with an index of
 * key, offset and size, the stream stays open, and GetClientRewards reads only the record it
 * needs. In every other case the whole table is read into m_oMapCfg. Every read goes through the
 * table manager's shared octets stream, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;


/*
 * 闯层配置客户端显示数据
 */
public class PK2V2LevelClientRewards
{

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once the whole table is in m_oMapCfg; after that, _RealLoad returns true at once.
	/// </summary>
	private bool   m_bRealLoad;
	private bool   m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
	/// from it; it is closed by _RealLoad after a full load or by UnInit.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	private PK2V2LevelClientRewardsAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so it selects the indexed binary layout for every instance, both when reading and in
	/// CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract=false;
	/// <summary>
	/// Loads only the index, trying the plain name first and then the suffixed name built the same
	/// way as in RealLoad; m_strRealFileName records whichever name worked.
	/// </summary>
	private bool _LoadTableAbstract() 
	{
		if( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = (System.String)m_strFileName;
			return true;
		}
//有大版本覆盖上去的时候没有patch文件image，重新加载失败；
		string sFileName = "";
		int nStart = m_strFileName.LastIndexOf('.');
		if( nStart>=0 )
		{
			// bytes前的.不计算在内
			if( m_strFileName.Substring(nStart+1) == "bytes" )
			{
				int nStart1 = m_strFileName.Substring(0,nStart).LastIndexOf('.');
				if( nStart1>=0 )
					nStart = nStart1;
			}
			sFileName = m_strFileName.Substring(0,nStart)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nStart);
		}
		else
		{
			sFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoadTableAbstract(sFileName) ) 
		{
			m_strRealFileName=(System.String)sFileName;
			return true;
		}
		return false;
	}


	/// <summary>
	/// Loads the full table from the configured name, or from the suffixed name if that fails, and
	/// remembers the name used as m_strRealFileName, which CreateOctetsFile writes next to.
	/// </summary>
	public bool RealLoad() 
	{
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = (System.String)m_strFileName;
			return true;
		}
//有大版本覆盖上去的时候没有patch文件image，重新加载失败；
		string sFileName = "";
		// The fallback name puts '_' plus the manager's suffix before the extension and treats a
		// trailing .bytes as part of a double extension: with suffix x, a.txt.bytes gives
		// a_x.txt.bytes, a.txt gives a_x.txt and a gives a_x.
		int nStart = m_strFileName.LastIndexOf('.');
		if( nStart>=0 )
		{
			// bytes前的.不计算在内
			if( m_strFileName.Substring(nStart+1) == "bytes" )
			{
				int nStart1 = m_strFileName.Substring(0,nStart).LastIndexOf('.');
				if( nStart1>=0 )
					nStart = nStart1;
			}
			sFileName = m_strFileName.Substring(0,nStart)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nStart);
		}
		else
		{
			sFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoad(sFileName))
		{
			m_strRealFileName = (System.String)sFileName;
			return true;
		}
		return false;
	}

/// <summary>
/// Appends one line of load statistics, but only once an index has been loaded; Total is the number
/// of indexed keys and Loaded is the number of records now cached.
/// </summary>
public void ProfileLoaded(System.Text.StringBuilder sb) 
{
	if(null == m_oTableAbstract)
		return;
    if(HasTableAbstract)
    {
		sb.Append("FileName=" + m_strFileName + 
			" Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
			" Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}
	else
	{
		sb.Append("FileName=" + m_strFileName + 
			" Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}
}

	/// <summary>
	/// Does the actual full load of one named file, using the text, plain binary or indexed binary
	/// path according to the flags.
	/// </summary>
	public bool _RealLoad( string strFileName ) 
	{
		if (m_bRealLoad)
			return true;

		if( "" == strFileName)
			return false;

		if(!m_bIsTabFile)
		{
			if(!HasTableAbstract)
			{
				// Non-indexed binary: the whole file is one marshalled map.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if( !m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
				try
				{
					os.UnMarshal(m_oMapCfg);
				} 
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if(!_RealLoadTableAbstract(strFileName))
						return false;
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// The data section runs from the index's begin offset to the end of the file,
					// with each record stored as its key followed by its config, back to back.
					uint dwLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwLen);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,os.Data(),0,(int)dwLen) != dwLen)
					{
						CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewardsRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
						return false;
					}
					while(!os.eos())
					{
						uint dwKey = 0;
						ClientRewards pCfg = new ClientRewards();
						os.UnMarshal(ref dwKey);
						os.UnMarshal(pCfg);
						// On a repeated key the first record stays and later ones are dropped.
						if (!m_oMapCfg.ContainsKey(dwKey))
							m_oMapCfg.Add(dwKey,pCfg);
					}
				} 
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			// The stream is no longer needed once every record is cached.
			if( m_oFileStream!=null)
				m_oFileStream.Close();
			m_bRealLoad = true;
		}
		else
		{
			string strContent = m_pFileReader.ReadFile(strFileName);
			if (null == strContent || strContent.Equals(string.Empty))
				return false;

			TxtTabFile pReader = new TxtTabFile(false);
			if( !pReader.LoadContent(strContent) ) 
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
				return false;
			}
			uint dwPrevtype = 0;
			for(int i=0; i<pReader.GetRowCount(); ++i ) 
			{
				string strtype;
				pReader.GetUtf16StringWithoutEmpty(i, "type", "", out strtype);
				uint dwtype = 0;
				pReader.GetUInt32(i, "type", 0, out dwtype);
				// An empty type in the first row means an empty table, which still counts as
				// loaded.
				if (strtype==""&&i==0)
				{
					m_bRealLoad = true;
					return true;
				}

				ClientRewards pCfg = null;
				// && binds tighter than ||, so a row starts a new record when it is the first row
				// or has a non-empty type that differs from the previous row. Rows with an empty
				// or repeated type go to the else branch and belong to the record above. A type
				// reused on rows that are not adjacent is reported as a duplicate.
				if (strtype!="" && dwPrevtype!=dwtype || i==0)
				{
					if (null!=_GetClientRewards(dwtype))
					{
						// Row numbers in messages are i+3, so data row 0 is reported as row 3.
						CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::Load, Error in line {0}, Key '{1}' already exists!", i+3, dwtype );
						return false;
					}
					pCfg = new ClientRewards();
					pCfg.m_dwtype= dwtype;

					string allTitles;
					pReader.GetUtf16StringWithoutEmpty(i, "allTitles", "", out allTitles);
					// Both list columns are split on '|' into the record's lists; a parse failure
					// aborts the whole load.
					if (!StringUtility.ToArray(allTitles, '|', pCfg.m_oallTitles))
					{
						CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::Load, Column name 'allTitles' is error in Row {0}!", i+3 );
						return false;
					}

					string allDropIDs;
					pReader.GetUtf16StringWithoutEmpty(i, "allDropIDs", "", out allDropIDs);
					if (!StringUtility.ToArray(allDropIDs, '|', pCfg.m_oallDropIDs))
					{
						CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::Load, Column name 'allDropIDs' is error in Row {0}!", i+3 );
						return false;
					}

					m_oMapCfg[pCfg.m_dwtype] = pCfg;
				}
				else
				{
					dwtype = dwPrevtype;
				}
				// Re-read from the map so that dwPrevtype always holds the type of the record the
				// current row belongs to.
				pCfg = _GetClientRewards(dwtype);
				dwPrevtype = pCfg.m_dwtype;
			}

			m_bRealLoad = true;
		}
		return true;
	}

	/// <summary>
	/// Stores the inputs; with bRealLoad false nothing is read until a getter needs data.
	/// bIsTabFile defaults to the text format.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true ) 
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return (bRealLoad ? RealLoad() : true);
	}
	/// <summary>
	/// Converts a loaded text table into a binary file named m_strRealFileName with .bytes
	/// appended; it refuses binary sources.
	/// </summary>
	public bool CreateOctetsFile() 
	{
		if(!m_bIsTabFile)
			return false;

		if (!m_bRealLoad && !RealLoad())
			return false;
		if(!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			// 保存文件
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else{
			// This local shadows the field, so the index built here is only written to the file
			// and the instance's own index is left unchanged.
			PK2V2LevelClientRewardsAbstract m_oTableAbstract = new PK2V2LevelClientRewardsAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream fs = null;
			foreach( var itInfo in m_oMapCfg )
			{
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data section, not to the start of the
				// file.
				pOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(itInfo.Key);
				os.Marshal(itInfo.Value);
				pOffsetInfo.m_dwSize = os.Size()-pOffsetInfo.m_dwOffset;
				m_oTableAbstract.m_oMapKey2OffsetInfo[itInfo.Key] = pOffsetInfo;
			}
			{
				//保存头文件
				COctetsStream osHead = new COctetsStream();
				{
					uint dwBeginPos=0;
					osHead.Marshal(dwBeginPos);//4
					{
						uint Pos = osHead.Size();
						osHead.Marshal(dwBeginPos);//头4
						foreach(var itInfo in m_oTableAbstract.m_oMapKey2OffsetInfo)
						{
							osHead.Marshal(itInfo.Key);//4
							osHead.Marshal(itInfo.Value.m_dwOffset);//4
							osHead.Marshal(itInfo.Value.m_dwSize);//4
						}
						// Header layout: a uint giving the length of what follows, a uint giving
						// the begin-data offset, then key, offset and size for each record. With
						// two records the header is 4+4+24=32 bytes, the first field becomes 28
						// and the second 32, so data starts at byte 32. _RealLoadTableAbstract
						// reads these fields back in the same order.
						osHead.Set(Pos-4,osHead.Size()-Pos);
						osHead.Set(Pos,osHead.Size());
						osHead.PushBack(os.Data(),os.Size());
						fs = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
						fs.Write(osHead.Data(), 0, (int)osHead.Size());
						fs.Flush();
						fs.Close();
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the cached record if there is one. Otherwise a full-load mode loads the whole table,
	/// while indexed mode loads the index and reads only this key. Returns null when the key is in
	/// neither the table nor the index.
	/// </summary>
	public ClientRewards GetClientRewards(uint key) 
	{
		ClientRewards pCfg=null;
		if(m_oMapCfg.TryGetValue(key,out pCfg))
		{
			if(null!=pCfg)
				return pCfg;
		}
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return null;
		}
		else
		{
			if(!_LoadTableAbstract())
				return null;
			TableAbstractOffsetInfo pOffsetInfo=null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out pOffsetInfo))
				return null;
			_ReadLoadByKey(m_strRealFileName,key);
		}
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// Cache-only lookup with no loading, used while parsing to detect duplicates and find the
	/// current record.
	/// </summary>
	private ClientRewards _GetClientRewards(uint key) 
	{
		ClientRewards pCfg=null;
		if(!m_oMapCfg.TryGetValue(key,out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// Forces a full load, even in indexed mode, and returns the live internal map itself, so
	/// changes the caller makes affect later lookups.
	/// </summary>
	public SortedDictionary<uint, ClientRewards> GetAllClientRewards() 
	{
		if(!m_bRealLoad && !RealLoad())
			return null;
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed mode the count comes from the index alone, without reading any record.
	/// </summary>
	public uint GetCount() 
	{
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if(!_LoadTableAbstract())
				return 0;
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}

	}


	public bool HasRealLoad{
		get{ return m_bRealLoad; }
	}

	public string GetFileName() 
	{ 
		return (string)m_strFileName;
	}

	public string GetRealFileName() 
	{ 
		return (string)m_strRealFileName;
	}

	private SortedDictionary<uint, ClientRewards> m_oMapCfg = new SortedDictionary<uint, ClientRewards>();




	/// <summary>
	/// Reads one record through the open stream at the data start plus its index offset; the key
	/// stored in the record overwrites oKey before the record is added.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath,uint oKey)
	{
		if(null == m_oTableAbstract)
			return false;
		if(m_oMapCfg.ContainsKey(oKey))
			return true;
		TableAbstractOffsetInfo pOffsetInfo=null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out pOffsetInfo))
		{
			return false;
		}
		try
		{
			COctetsStream os=m_oTableMgr.os;
			os.Clear();
			os.Resize(pOffsetInfo.m_dwSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+pOffsetInfo.m_dwOffset),os.Data(),0,(int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_ReadLoadByKey, Load file '{0}' fail",strFilePath );
				return false;
			}
			ClientRewards pCfg = new ClientRewards();
			os.UnMarshal(ref oKey);
			os.UnMarshal(pCfg);
			m_oMapCfg.Add(oKey,pCfg);
		} 
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the cached index if there is one. Otherwise it opens the file, reads a 4-byte header
	/// length, then reads that many bytes from offset 4, which hold the begin-data offset and the
	/// key, offset and size triples. A repeated key in the index throws from Add and is reported as
	/// a failure.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(null!=m_oTableAbstract)
			return true;
		if(!HasTableAbstract)
			return false;
		if(m_bIsTabFile)
			return false;
		if("" == strFilePath)
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			// 开始加载流文件
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (null == m_oFileStream)
				return false;
			
			uint dwLen=4,dwOffset=0;
			PK2V2LevelClientRewardsAbstract pTableAbstract = new PK2V2LevelClientRewardsAbstract();
			os.Clear();
			os.Resize(dwLen);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset,os.Data(),0,(int)dwLen) != dwLen)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);
				return false;
			}
			dwLen=0;
			os.UnMarshal(ref dwLen);
			os.Clear();
			os.Resize(dwLen);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset+4,os.Data(),0,(int)dwLen) != dwLen)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
				return false;
			}
			os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				uint dwKey=0;
				TableAbstractOffsetInfo OffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dwKey);
				os.UnMarshal(ref OffsetInfo.m_dwOffset);
				os.UnMarshal(ref OffsetInfo.m_dwSize);
				pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey,OffsetInfo);
			}
			m_oTableAbstract= pTableAbstract;
		} 
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases the stream kept open for indexed reads; call it when finished with the table.
	/// </summary>
	public void UnInit() 
	{
		if( m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public PK2V2LevelClientRewardsAbstract TableAbstract
	{
		get{ 
			return m_oTableAbstract;		
		}
	}

	/// <summary>
	/// Index of the binary layout: where the data section begins and where each key's record lies
	/// within it.
	/// </summary>
	public class PK2V2LevelClientRewardsAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
}
