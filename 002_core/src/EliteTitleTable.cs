/*
 * Holds elite title configuration records keyed by a 16-bit ID and loads them lazily from either a
 * tab-separated text file or a binary octets file. Load only records the manager, reader and file
 * name. The first accessor that needs data calls RealLoad, which tries the given name and then a
 * suffixed variant, and keeps the one that worked in m_strRealFileName. The static
 * HasTableAbstract switch picks the binary layout: a single marshaled map, or a header index of
 * key, offset and size followed by the records. The indexed layout lets GetEliteTitleCfg read one
 * record at a time through a stream kept open until UnInit.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class EliteTitleTable
{ 
	/// <summary>
	/// In-memory form of the binary header: the file position where record data starts and, per
	/// key, its record's offset relative to that start and its byte length.
	/// </summary>
	public class EliteTitleTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
	/// <summary>
	/// Process-wide switch shared by every instance; it must match the layout the .bytes files were
	/// written with, since the readers and CreateOctetsFile all branch on it.
	/// </summary>
	public static bool HasTableAbstract = false;
	
 	
	/// <summary>
	/// Loads only the header index, trying the configured name and then the suffixed name built as
	/// in RealLoad; on success m_strRealFileName holds the name that opened.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}


		// 试试logiccimp的文件
		string strFileName = "";
		int last_index = m_strFileName.LastIndexOf('.');
		if (last_index >= 0)
		{
			if (m_strFileName.Substring(last_index + 1) == "bytes")
			{
				int temp_index = m_strFileName.Substring(0, last_index).LastIndexOf('.');
				if (temp_index >= 0)
				{
					last_index = temp_index;
				}
			}
			
			strFileName = m_strFileName.Substring(0, last_index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(last_index);
		}
		else
		{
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
	/// Loads every record, first from m_strFileName and then from the suffixed name; it returns
	/// false only when both attempts fail.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 试试logiccimp的文件
        string strFileName = "";
        // Inserts the manager's suffix before the extension and keeps a double extension ending in
        // bytes whole, e.g. with suffix S, a.txt becomes a_S.txt, a.txt.bytes becomes
        // a_S.txt.bytes, and a name with no dot becomes a_S.
        int last_index = m_strFileName.LastIndexOf('.');
        if (last_index >= 0)
        {
            if (m_strFileName.Substring(last_index + 1) == "bytes")
            {
                int temp_index = m_strFileName.Substring(0, last_index).LastIndexOf('.');
                if (temp_index >= 0)
                {
                    last_index = temp_index;
                }
            }
            
            strFileName = m_strFileName.Substring(0, last_index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(last_index);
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
	/// Writes nothing until the header index has been read; Total counts indexed keys, Loaded
	/// counts records cached so far.
	/// </summary>
	public void ProfileLoaded( StringBuilder sb )
	{
		if (m_oTableAbstract == null)
			return;

		if (HasTableAbstract)
		{
			sb.Append( "FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded="+m_oMapCfg.Count + "\n" );	
		}
		else
		{
		sb.Append( "FileName=" + m_strFileName + " Loaded="+m_oMapCfg.Count + "\n" );	
		}
	}
	
	/// <summary>
	/// Fills m_oMapCfg from one file in one of three ways: whole-map binary, indexed binary read in
	/// one pass, or tab text; once m_bRealLoad is set, later calls return true without reading.
	/// </summary>
	public bool _RealLoad( string strFileName )
	{
		if (m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;
		
		if(!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// The buffer belongs to the table manager and is reused, so it is cleared before
				// each read and its contents are not kept.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile( strFileName, os ))
				{
					return false;
				}
				
				
				try
				{
					os.UnMarshal( m_oMapCfg );
				}
				catch(Exception e)
				{
					CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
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
					os.Clear();	
					
					// Everything after the header is record data, so the bytes from
					// m_dwBeginDataOffset to the end of the file are read as one block.
					uint load_size = (uint)m_oFileStream.Length-m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize( load_size );
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)load_size) != load_size)
					{
						CLogProcessor.Instance().LOG_CRI( "EliteTitleTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName );
					    return false;
					}
					// Records sit back to back as key then config; if a key repeats, the first
					// copy wins.
					while (!os.eos())
					{
						ushort oKey = 0;
						EliteTitleCfg oCfg = new EliteTitleCfg();
						os.UnMarshal(ref oKey);
						os.UnMarshal(oCfg);
									
						if (!m_oMapCfg.ContainsKey(oKey))
							m_oMapCfg.Add(oKey, oCfg);
					}
				}
				catch(Exception e)
				{
					CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;
				}
			}	
			
			// The stream opened by the index load is closed because every record is now in memory.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
		}
		else
		{

		string content = m_pFileReader.ReadFile( strFileName );
		if (content == null || content.Equals(string.Empty))
			return false;
		
		TxtTabFile oTxtTabFile = new TxtTabFile( false );
		if(!oTxtTabFile.LoadContent( content ))
		{
        CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
        return false;
		}
		
		ushort iLastID = 0;//acquired from last row in case the current row is shared with the upper one.
		for(int i=0; i<oTxtTabFile.GetRowCount(); i++)
		{
		    string tmpstr;
		    oTxtTabFile.GetUtf16StringWithoutEmpty(i,"ID","",out tmpstr);		    
		    ushort iCurID=0;
            oTxtTabFile.GetUInt16(i,"ID",0,out iCurID);		    
            // An empty ID in the first row means the table has no records, yet it still counts as
            // loaded.
            if(tmpstr=="" && i==0)
                                    {
                                        m_bRealLoad = true;
                                        return true;
                                    }
            
		    EliteTitleCfg oEliteTitleCfg = null;
            // A new record starts when the row's ID is present and differs from the previous
            // record's ID, or on the first row; other rows continue the previous record and add
            // nothing to it here.
            if((tmpstr!="" && iLastID != iCurID) || i==0)//only ID or the new ID of the row triggers new map element...
            {
			if(_GetEliteTitleCfg( iCurID )!=null)
			{
			    // A repeated ID in a non-adjacent row fails the whole load; the reported line is
			    // the row index plus 3.
			    CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, iCurID );
			            return false;
			}
			oEliteTitleCfg = new EliteTitleCfg();
			oEliteTitleCfg.m_wID = iCurID;
			        oTxtTabFile.GetUtf16String( i, "Title", "", out oEliteTitleCfg.m_strTitle );
			m_oMapCfg[oEliteTitleCfg.m_wID] = oEliteTitleCfg;
            }
            else
                iCurID = iLastID;//keep the same with the last row.
		    oEliteTitleCfg = _GetEliteTitleCfg(iCurID);
		    iLastID = oEliteTitleCfg.m_wID;//keep for next round
		}
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false no file is touched, and the first accessor triggers RealLoad;
	/// bIsTabFile selects text parsing over binary.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
			return RealLoad();
		return true;
	}
	
	// tab 转 bytes
	public bool CreateOctetsFile()
	{		
		// Only a tab source can be converted; records are loaded first if needed, and output goes
		// to the real file name with .bytes appended.
		if (!m_bIsTabFile)
		{
			return false;
		}
		
		
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			os.Marshal( m_oMapCfg );
			

			FileStream pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			pFileStream.Write(os.Data(), 0, (int)os.Size());
			pFileStream.Flush();
			pFileStream.Close();
		}
		else
		{
			//生成文件摘要
			EliteTitleTableAbstract oEliteTitleTableTmp = new EliteTitleTableAbstract();
			// Records are marshaled first so each key's offset from the data start and its size
			// are known before the header is written; the SortedDictionary gives ascending key
			// order.
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();

			//Write Data
			FileStream pFileStream = null;
			foreach (KeyValuePair<ushort, EliteTitleCfg> item in m_oMapCfg)
			{     
				TableAbstractOffsetInfo oOffset = new TableAbstractOffsetInfo();
				oOffset.m_dwOffset = osData.Size();
				osData.Marshal(item.Key);
				osData.Marshal(item.Value);
				oOffset.m_dwSize = osData.Size() - oOffset.m_dwOffset;
		
				oEliteTitleTableTmp.m_oMapKey2OffsetInfo[item.Key] = oOffset;
			}


			{
				//write
				COctetsStream os = new COctetsStream();
				{
					// The header uses its own stream because the shared one still holds the data.
					// Two uint placeholders are filled afterwards: the first with the header
					// length after it, the second with the full header length, where data begins;
					// e.g. 20 bytes of entries give 24 and 28.
					uint begin_data_offset = 0;
					os.Marshal(begin_data_offset);
					//Write Offset
					uint temp = os.Size();
					os.Marshal(begin_data_offset);
					foreach (var item in oEliteTitleTableTmp.m_oMapKey2OffsetInfo)
					{
						os.Marshal(item.Key);
						os.Marshal(item.Value.m_dwOffset);
						os.Marshal(item.Value.m_dwSize);
					}

					os.Set(temp - 4, (uint)(os.Size() - temp));
					os.Set(temp, os.Size());
					os.PushBack(osData.Data(), osData.Size());

					pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					pFileStream.Write(os.Data(), 0, (int)os.Size());
					pFileStream.Flush();
					pFileStream.Close();
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// On a cache miss, text files and the whole-map layout load everything, while the indexed
	/// layout reads the index and then only this key's record; null when the key is absent or
	/// loading fails.
	/// </summary>
	public EliteTitleCfg GetEliteTitleCfg(ushort key)
	{
		EliteTitleCfg oCfg;
		if (m_oMapCfg.TryGetValue(key, out oCfg)
			&& oCfg != null)
		{
			return oCfg;
		}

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
			{
				return null;
			}
			
			TableAbstractOffsetInfo info;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
				return null;
			
			// The result is not checked; a failed read leaves the key uncached, so the lookup
			// below returns null.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		
		oCfg = null;
		m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;
	}
	
	/// <summary>
	/// Looks only at the cache and never triggers a load, so the tab parser can use it while the
	/// map is being filled.
	/// </summary>
	private EliteTitleCfg _GetEliteTitleCfg(ushort key)
	{
		EliteTitleCfg oCfg;
		if (!m_oMapCfg.TryGetValue(key, out oCfg))
		{
			return null;
		}
		
		return oCfg;		
		
	}
	
	/// <summary>
	/// Returns the internal map itself, so caller changes affect the table; null if loading fails.
	/// </summary>
	public SortedDictionary<ushort, EliteTitleCfg> GetAllEliteTitleCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		
		return m_oMapCfg;
	}
	
	/// <summary>
	/// In indexed binary mode the count comes from the header index without reading records;
	/// otherwise it is the size of the fully loaded map, or 0 on failure.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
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
		get {return m_bRealLoad;}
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
	/// Reads exactly the indexed size at m_dwBeginDataOffset plus the key's offset from the stream
	/// kept open by the index load; an already cached key returns true without reading.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (m_oTableAbstract == null)
			return false;

		if (m_oMapCfg.ContainsKey(oKey))
			return true;
		
		TableAbstractOffsetInfo info = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
			return false;
		
		try{
					
			COctetsStream os = m_oTableMgr.os;
			os.Clear();	
			
			os.Clear();
			os.Resize( info.m_dwSize );
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath );
				return false;
			}
			
			EliteTitleCfg oCfg = new EliteTitleCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);
			
			m_oMapCfg.Add(oKey, oCfg);
		}
		catch(Exception e)
		{
			CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey );
			return false;
		}
		return true;
	}

	private EliteTitleTableAbstract m_oTableAbstract;
	/// <summary>
	/// Reads the index once and caches it, refusing text files and whole-map mode; the stream
	/// opened here stays in m_oFileStream for later per-key reads.
	/// </summary>
	private bool _RealLoadTableAbstract( string strFilePath )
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

			// read 4 bytes info size
			uint tab_file_begin_offset = 0;
			EliteTitleTableAbstract oTableAbstract = new EliteTitleTableAbstract();
			os.Clear();
			os.Resize(4);
			// The first 4 bytes give the length of the index block that follows them.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)tab_file_begin_offset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath );
				return false;
			}
			uint info_size = 0;
			os.UnMarshal(ref info_size);


			os.Clear();
			os.Resize(info_size);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)tab_file_begin_offset + 4, os.Data(), 0, (int)info_size) != info_size)
			{
				CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath );
				return false;
			}
			// The block holds the data start offset, then key, offset and size triples until it
			// ends; a duplicate key throws from Add and fails the load.
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				ushort oKey = 0;
				TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref info.m_dwOffset);
				os.UnMarshal(ref info.m_dwSize);
				
				oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, info);
			}

			m_oTableAbstract = oTableAbstract;
		}
		catch(Exception e)
		{
			CLogProcessor.Instance().LOG_CRI( "EliteTitleTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Nulling the stream makes a second call do nothing.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	public EliteTitleTableAbstract TableAbstract
	{
		get {return m_oTableAbstract;}
	}

	private CTableMgr m_oTableMgr;
	private string m_strFileName; //source file name
	private string m_strRealFileName;//real file name
	/// <summary>
	/// Set only after a full load; per-key reads in indexed mode leave it false.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private SortedDictionary<ushort, EliteTitleCfg> m_oMapCfg = new SortedDictionary<ushort, EliteTitleCfg>();
	private FileStream m_oFileStream;
}
