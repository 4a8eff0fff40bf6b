/*
 * Loads a table of YaBiaoFightReason records keyed by a byte, either from a tab-separated text
 * file or from a binary octets file, and can write a binary file back out from a loaded text
 * table. Load stores the file reader, table manager and file name, and can load at once; if it
 * does not, the getters load on first use. The static HasTableAbstract flag picks between two
 * binary layouts. One is a single marshalled dictionary; the other has an index header of key,
 * offset and size entries, so single records can be read on demand through a file stream that
 * stays open. Each load path tries the given name first, then a name with the table manager's
 * suffix inserted. All marshalling goes through the table manager's shared stream, which is
 * cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class YaBiaoFightReasonTable {
	/// <summary>
	/// Header of the indexed binary layout. m_dwBeginDataOffset is the absolute file position where
	/// record data starts, and each entry's offset is measured from that position.
	/// </summary>
	public class YaBiaoFightReasonTableAbstract {
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Records read so far. After a full load it holds every row; in on-demand indexed mode it
	/// holds only the keys already requested.
	/// </summary>
	private SortedDictionary<byte, YaBiaoFightReason> m_oMapCfg = 
		new SortedDictionary<byte, YaBiaoFightReason>();

	private CTableMgr m_oTableMgr;

	private string m_strFileName;
	private string m_strRealFileName;

	/// <summary>
	/// Set only after a full load succeeds, and from then on _RealLoad returns true without reading
	/// anything.
	/// </summary>
	private bool m_bRealLoad;

	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;

	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it. Closed
	/// after a full binary load, and released by UnInit.
	/// </summary>
	private FileStream m_oFileStream = null;

	private YaBiaoFightReasonTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so it is shared by every table instance; it is ignored for tab files.
	/// </summary>
	public static bool HasTableAbstract=false;
	/// <summary>
	/// Reads only the index header, using the same fallback naming as RealLoad, and records in
	/// m_strRealFileName the name that worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strAnotherFileName = "";
		Int32 nExtDotPos = m_strFileName.LastIndexOf('.');
		if (nExtDotPos >= 0)
		{
			// A trailing "bytes" extension moves the split to the previous dot. With suffix "x":
			// "a.txt" becomes "a_x.txt", "a.txt.bytes" becomes "a_x.txt.bytes", "a.bytes" becomes
			// "a_x.bytes", and "a" becomes "a_x".
			if (m_strFileName.Substring(nExtDotPos + 1) == "bytes")
			{
				Int32 nLastDotPos = m_strFileName.Substring(0, nExtDotPos).LastIndexOf('.');
				if (nLastDotPos >= 0)
				{
					nExtDotPos = nLastDotPos;
				}
			}

			strAnotherFileName = m_strFileName.Substring(0, nExtDotPos) + "_" +
					m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtDotPos);
		}
		else
		{
			strAnotherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strAnotherFileName))
		{
			m_strRealFileName = strAnotherFileName;
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Full load with fallback naming. On success m_strRealFileName names the file that loaded, and
	/// CreateOctetsFile and on-demand lookups use that name.
	/// </summary>
	public bool	RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strAnotherFileName = "";
		Int32 nExtDotPos = m_strFileName.LastIndexOf('.');
		if (nExtDotPos >= 0)
		{
			if (m_strFileName.Substring(nExtDotPos + 1) == "bytes")
			{
				Int32 nLastDotPos = m_strFileName.Substring(0, nExtDotPos).LastIndexOf('.');
				if (nLastDotPos >= 0)
				{
					nExtDotPos = nLastDotPos;
				}
			}

			strAnotherFileName = m_strFileName.Substring(0, nExtDotPos) + "_" +
					m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtDotPos);
		}
		else
		{
			strAnotherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strAnotherFileName))
		{
			m_strRealFileName = strAnotherFileName;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Appends nothing until the index header has been loaded; Total is the index entry count and
	/// Loaded is the number of records cached so far.
	/// </summary>
	public void	ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null)
			return ;

		if (HasTableAbstract)
		{	
			sb.Append("FileName=" + m_strFileName +
						" Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
						" Loaded=" + m_oMapCfg.Count.ToString() +
						"\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName +
						" Loaded=" + m_oMapCfg.Count.ToString() +
						"\n");
		}
	}

	public bool	_RealLoad(string strFileName)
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
			if (!HasTableAbstract)
			{
				// Plain binary layout: the whole file is one marshalled dictionary.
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
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Indexed layout read in full. The header is loaded first because it opens
					// m_oFileStream and gives the data start. Every key/record pair after that
					// start is then decoded until the stream ends, and the first occurrence of a
					// key wins.
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// For example, a 1000-byte file whose header ends at 40 reads 960 bytes of
					// records.
					UInt32 dwReadSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwReadSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwReadSize) != dwReadSize)
					{
						CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
						byte key = 0;
						
						YaBiaoFightReason oCfg = new YaBiaoFightReason();
						os.UnMarshal(ref key);
						os.UnMarshal(oCfg);
							
						if (!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, oCfg);
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			if (m_oFileStream != null) { m_oFileStream.Close (); }
			m_bRealLoad = true;

			return true;
		}

		// Tab text path: the content is parsed by column names, and "ID" is the key column.
		string content = m_pFileReader.ReadFile(strFileName);

		if (content == null || content.Equals(string.Empty))
		{
			return false;
		}
		
		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(content))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		byte prevKey = (byte)0;
		for(int iRow = 0; iRow < oTabFile.GetRowCount(); iRow++)
		{
			string strFirstCol;
			// The ID is read twice: as a string, to detect an empty cell, and as a byte, to get
			// the key.
			oTabFile.GetUtf16StringWithoutEmpty(iRow, "ID", "", out strFirstCol);
			byte key;
			oTabFile.Getbyte(iRow, "ID", (byte)0, out key);
			// 此行无数据,忽略
			if (strFirstCol == "" && iRow == 0)
			{
				m_bRealLoad = true;
				return true;
			}

			// 如果有新的ID, 并且和上一行的数据非空，则生成之前所记的数据
			YaBiaoFightReason tmpRowCfg = null;
			// && binds tighter than ||. A row starts a new record when its ID is non-empty and
			// differs from the previous key, or when it is the first row; the first-row case
			// covers a first key of 0, which equals the initial prevKey. Other rows are
			// continuation rows and read no columns, so IDs 1, 1, 2 give records 1 and 2.
			if (strFirstCol != "" && prevKey != key || iRow == 0)
			{
				// 检查ID是否已存在
				if (_GetYaBiaoFightReason(key) != null)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::Load, Error in line {0}, Key '{1}' already exists!",
													iRow + 3, key);
					return false;
				}
				//新建配置
				tmpRowCfg = new YaBiaoFightReason();
				tmpRowCfg.m_btID = key;
									
				//开始读数据为当前块
				oTabFile.GetUInt32(iRow, "Rate", 0, out tmpRowCfg.m_dwRate);
				oTabFile.GetInt32(iRow, "MinHeroCount", 0, out tmpRowCfg.m_nMinHeroCount);
				oTabFile.GetInt32(iRow, "MaxHeroCount", 0, out tmpRowCfg.m_nMaxHeroCount);
				oTabFile.GetInt32(iRow, "MinHP", 0, out tmpRowCfg.m_nMinHP);
				oTabFile.GetInt32(iRow, "MaxHP", 0, out tmpRowCfg.m_nMaxHP);
				
				//数据加入列表
				m_oMapCfg[tmpRowCfg.m_btID] = tmpRowCfg;
			}
			else
			{
				key = prevKey;
			}
			
			// Re-fetched from the map so prevKey is correct for both new and continuation rows.
			tmpRowCfg = _GetYaBiaoFightReason(key);

			
			//更新伏笔记录的KEY
			prevKey = tmpRowCfg.m_btID;
		}

		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// Only stores its arguments unless bRealLoad is true. A later getter or CreateOctetsFile
	/// triggers the load.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader,
                              string strFileName, bool bRealLoad,
                              bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;


		if (bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Only works for tables loaded from tab files. It writes m_strRealFileName plus ".bytes" in
	/// whichever layout HasTableAbstract selects.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}

		if (!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}

		if (!HasTableAbstract)	// 非索引文件
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else	//索引文件
		{
			// The data block is marshalled first so each key's offset and size are known before
			// the header is written.
			YaBiaoFightReasonTableAbstract oTableAbstract = new YaBiaoFightReasonTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			FileStream fs = null;
			//伏笔记录数据
			foreach (KeyValuePair<byte, YaBiaoFightReason> it in m_oMapCfg)
			{
				TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data block, not to the file.
				pInfo.m_dwOffset = os.Size();
				os.Marshal(it.Key);
				os.Marshal(it.Value);
				pInfo.m_dwSize = os.Size() - pInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = pInfo;
			}

			COctetsStream osTitle = new COctetsStream();
			UInt32 nInvalidNum = 0;
			// Placeholder, later filled with the header length that follows this 4-byte field.
			osTitle.Marshal(nInvalidNum);	// 需要整个块的大小
			{
				UInt32 uOffset = osTitle.Size();
				// Placeholder, later filled with the data start offset.
				osTitle.Marshal(nInvalidNum);
				//格式为输出总长度+Index列表(key开始offset开始datasize开始)+数据
				foreach (KeyValuePair<byte, TableAbstractOffsetInfo> it in oTableAbstract.m_oMapKey2OffsetInfo)
				{
					osTitle.Marshal(it.Key);
					osTitle.Marshal(it.Value.m_dwOffset);
					osTitle.Marshal(it.Value.m_dwSize);
				}
				// Backfills both placeholders. If the index entries take N bytes, the first field
				// becomes 4 + N and the second becomes 8 + N, which is the absolute position where
				// the appended data begins.
				osTitle.Set(uOffset - 4, osTitle.Size() - uOffset);
				osTitle.Set(uOffset, osTitle.Size());

				osTitle.PushBack(os.Data(), os.Size());

				fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(osTitle.Data(), 0, (int)osTitle.Size());
				fs.Flush();
				fs.Close();
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the cached record if there is one. Otherwise it either loads the whole table, or
	/// reads the index and loads just this key, and it returns null if the key is absent or loading
	/// fails.
	/// </summary>
	public YaBiaoFightReason GetYaBiaoFightReason(byte key)
	{
		YaBiaoFightReason pRet = null;
		if (m_oMapCfg.TryGetValue(key, out pRet) &&  pRet != null)
		{
			return pRet;
		}
		
		if (!HasTableAbstract || m_bIsTabFile)	// 没有表头，按照老模式，一次全部加载（中小表可以这样）
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}
		}
		else										// 有表头信息，按需加载（大表可以这样）
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}
			
			TableAbstractOffsetInfo pTableAbstractOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pTableAbstractOffsetInfo))
			{
				return null;
			}
			// The result is not checked, because the lookup below returns null anyway if the read
			// failed.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		
		pRet = null;
		m_oMapCfg.TryGetValue(key, out pRet);
		
		return pRet;
	}
	
	private YaBiaoFightReason _GetYaBiaoFightReason(byte key)
	{
		YaBiaoFightReason pRet = null;
		if (!m_oMapCfg.TryGetValue(key, out pRet))
		{
			return null;
		}
		return pRet;
	}

	public SortedDictionary<byte, YaBiaoFightReason> GetAllYaBiaoFightReason()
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

	/// <summary>
	/// In indexed mode this counts index entries without decoding any records.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)	// 没有表头，按照老模式，一次全部加载（中小表可以这样）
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
		else										// 有表头信息，按需加载（大表可以这样）
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
	}
	
	public String GetFileName()
	{
		return m_strFileName;
	}
	
	public String GetRealFileName()
	{
		return m_strRealFileName;
	}
	
	/// <summary>
	/// Reads one record: it seeks to the data start plus the entry offset, reads the entry's size
	/// in bytes, and decodes the key and record stored there. It needs the header to have been
	/// loaded and m_oFileStream to still be open.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, byte oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}
		
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		
		TableAbstractOffsetInfo pTableAbstractOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pTableAbstractOffsetInfo))
		{
			return false;
		}
		
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			os.Resize(pTableAbstractOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)pTableAbstractOffsetInfo.m_dwSize) != pTableAbstractOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			YaBiaoFightReason oCfg = new YaBiaoFightReason();
			// The key stored in the record overwrites oKey, so the record is cached under the key
			// found in the file.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);

			m_oMapCfg.Add(oKey, oCfg);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
	
		return true;
	}
	
	/// <summary>
	/// Parses the header at most once and keeps the file open for later reads. It returns false for
	/// non-indexed or tab tables.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}
		
		if (!HasTableAbstract)	// 非索引文件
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
			
			// The first 4 bytes hold the length of the rest of the header.
			UInt32 dwReadSize = 4;
			UInt32 dwBeginReadOffset = 0;
			os.Clear();
			os.Resize(dwReadSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginReadOffset, os.Data(), 0, (int)dwReadSize) != dwReadSize)
			{
				CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}


			YaBiaoFightReasonTableAbstract oTableAbstract = new YaBiaoFightReasonTableAbstract();

			UInt32 dwSize = 0;		// 输出总长度
			os.UnMarshal(ref dwSize);

			os.Clear();
			os.Resize(dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginReadOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

			// The index entries fill the header buffer to its end. A duplicate key makes Add
			// throw, which the catch reports as a failed load.
			while (!os.eos())
			{
				byte key = 0;
				
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref offsetInfo.m_dwOffset);
				os.UnMarshal(ref offsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
			}

			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		

		return true;
	}

	/// <summary>
	/// Releases the file stream that indexed lookups keep open.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public YaBiaoFightReasonTableAbstract TableAbstract { get { return m_oTableAbstract; } }
}
