/*
 * Loads hero level growth entries, each keyed by a UInt16 HeroLevel and holding NeededExp, into a
 * sorted dictionary from either a tab-separated text table or a compact binary file. Load only
 * stores the manager, reader, name and format; loading happens in RealLoad, either then or on the
 * first lookup, and it tries the given name before a name with the manager's suffix added. When
 * HasTableAbstract is set, the binary file begins with a header that maps each key to a record
 * offset and size. _RealLoadTableAbstract reads that header and keeps the file stream open so
 * GetHeroGrowCfg can read single records through _ReadLoadByKey. CreateOctetsFile turns a loaded
 * text table into either binary layout, and most reads and writes clear and reuse the manager's
 * shared stream os.
 */
using System;
using System.Collections.Generic;
using System.Text;

using OBBENOR;

/// <summary>
/// HeroGrowTableMgr: 进有修该HeroGrowTable文件时，需改动5个文件
/// 1、GameTable.cs
///		public HeroGrowTable() { get { return m_TMgr != null ? m_TMgr.HeroGrowTable() : null; }}
///	2、CTableMgr.h
///		CWHGHeroGrowTableXX *CPPHeroGrowTable();
///	3、CTableMgr.cpp
///		#include "HeroGrowTableWithUtf16Str.h"
///		int CTableMgr::_Load 添加以下内容：
///			if( m_pHeroGrowTable != NULL )
///			{
///				lp = (char*)m_pHeroGrowTable->CreateOctetsFile();
///				if( lp != NULL )
///				{
///					NGE::TlsMemMgr::Instance()->MemFree(lp); lp = NULL;
///				}
///			}
///			else
///			{
///				CLogProcessor::Instance()->LOG_CRI( "HeroGrowTable->CreateOctetsFile(), begin is error !");
///				return false;
///			}
///			CLogProcessor::Instance()->LOG_INF( "HeroGrowTable->CreateOctetsFile(), over !");
///	
///		CWHGHeroGrowTableXX* CTableMgr::CPPHeroGrowTable()
///		{
///			if( m_bForbidLoad )
///				return NULL;
///			if( m_pHeroGrowTable == NULL )
///			{
///				m_pHeroGrowTable = (CWHGHeroGrowTableXX*)NGE::TlsMemMgr::Instance()->MemAlloc( sizeof(CWHGHeroGrowTableXX));
///				new( (CTable*)m_pHeroGrowTable) CWHGHeroGrowTableXX();
///				if( !m_pHeroGrowTable->Load( this, m_pFileReader, "HeroGrowTable", false, true ) )
///					return NULL;
///			}
///			return (CWHGHeroGrowTableXX*)m_pHeroGrowTable;
///		}
///	4、CTableMgr.cpp
///		int CTableMgr::UnLoad 添加以下内容：
///			if( m_pHeroGrowTable != NULL )
///			{
///				m_pHeroGrowTable->~CWHGHeroGrowTableXX();
///				NGE::TlsMemMgr::Instance()->MemFree(m_pHeroGrowTable); m_pHeroGrowTable = NULL;
///			}
///	5、CTableMgr.h
///		public:
///			CPPTableMgr* CPPTableMgr::_Instance()
///			{
///				if (s_bInstanceDestroy)
///					return NULL;
///				if (m_pInstance == NULL)
///					m_pInstance = new CPPTableMgr;
///				return m_pInstance;
///			}
///		private:
///			CWHGHeroGrowTableXX* m_pHeroGrowTable;
/// </summary>

/// <summary>
/// HeroGrowTable, 支持一次性加载所有项，支持每次只加载一个项
/// 1、支持Key顺序搜索每一项
/// note: 支持key是int整型、uint整型、byte短整型、ushort短整型，而且的key最小值是0
/// 2、支持Key是UTF16编码字符串项的表文件， 目前暂不支持表文件中有整型数组、字符串数组项。
/// </summary>

public class HeroGrowTable {

	/// <summary>
	/// Supplies the shared stream os and the file name suffix used for the fallback name.
	/// </summary>
	private CTableMgr m_oTableMgr = null;				// 表文件管理器
	private string m_strFileName;						// 表文件原始文件名
	/// <summary>
	/// The name that actually loaded; CreateOctetsFile writes its output to this name plus
	/// ".bytes".
	/// </summary>
	private string m_strRealFileName;					// 表文件真实文件名
	/// <summary>
	/// Set only by a full load, and _RealLoad returns at once while it is true, so the file is
	/// parsed a single time.
	/// </summary>
	private bool m_bRealLoad = false;					// 是否已经加载
	/// <summary>
	/// True selects text parsing. All abstract paths refuse to run while it is true.
	/// </summary>
	private bool m_bIsTabFile;							// 为false的话，表示该文件是由工具生成的中间紧凑格式表文件
	// For table abstract
	public static bool HasTableAbstract;				// HeroGrowTableAbstract
	private OBBENOR.IFileReader m_pFileReader = null;	// 表文件读取类
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can read individual
	/// records later.
	/// </summary>
	private System.IO.FileStream m_oFileStream = null;
	/// <summary>
	/// Sorted by key, so CreateOctetsFile writes records in ascending key order.
	/// </summary>
	private SortedDictionary<UInt16, HeroGrowCfg> m_oMapCfg = new SortedDictionary<UInt16, HeroGrowCfg>();
	/// <summary>
	/// 整体表结构摘要类
	/// </summary>
	public class HeroGrowTableAbstract
	{
		/// <summary>
		/// An absolute file position. The record offsets in m_oMapKey2OffsetInfo are relative to
		/// it.
		/// </summary>
		public UInt32 m_dwBeginDataOffset = 0;															// 表数据块在文件中的开始地址
		public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16,TableAbstractOffsetInfo>();	// Key-项内的数据起始地址
	}
	/// <summary>
	/// Stays null until a header has been fully parsed; once it is non-null, _RealLoadTableAbstract
	/// returns true without reading.
	/// </summary>
	private HeroGrowTableAbstract m_oTableAbstract = null;
	///加载并读取整体表结构摘要类
	private bool _LoadTableAbstract()
	{
		if( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFilePathWithNoExt = "";
		// Builds the fallback name by inserting "_" and the suffix before the extension, and
		// treats "x.y.bytes" as a double extension. Example with suffix "S": "Hero.txt.bytes"
		// gives "Hero_S.txt.bytes", and "Hero" gives "Hero_S".
		int dotPos = m_strFileName.LastIndexOf('.');
		if( dotPos >= 0 && m_strFileName.Substring(dotPos + 1).Equals("bytes") )
		{
			int prevDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
			if( prevDotPos >= 0 )
				dotPos = prevDotPos;
		}
		if( dotPos >= 0 )
			strFilePathWithNoExt = m_strFileName.Substring( 0, dotPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( dotPos );
		else
			strFilePathWithNoExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		if( _RealLoadTableAbstract( strFilePathWithNoExt ) )
		{
			m_strRealFileName = strFilePathWithNoExt;
			return true;
		}
		return false;
	}

	/// <summary>
	/// It will be called when call RealLoad()
	/// </summary>
	/// <returns></returns>
	public bool RealLoad()
	{
		// Uses the same two-name fallback as _LoadTableAbstract. If the table is already loaded,
		// the first call succeeds at once and m_strRealFileName is reset to the original name.
		if( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFilePathWithNoExt = "";
		int dotPos = m_strFileName.LastIndexOf('.');
		if( dotPos >= 0 && m_strFileName.Substring(dotPos + 1).Equals("bytes") )
		{
			int prevDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
			if( prevDotPos >= 0 )
				dotPos = prevDotPos;
		}
		if( dotPos >= 0 )
			strFilePathWithNoExt = m_strFileName.Substring( 0, dotPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( dotPos );
		else
			strFilePathWithNoExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		if( _RealLoad(strFilePathWithNoExt) )
		{
			m_strRealFileName = strFilePathWithNoExt;
			return true;
		}
		return false;
	}

	/// <summary>
	/// For log
	/// </summary>
	/// <param name="sb"></param>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		// Appends nothing until a header has been read, so a table loaded without the abstract
		// adds no line.
		if( this.m_oTableAbstract == null )
			return;
		if( HasTableAbstract )
			sb.Append( "FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n" );
		else
			sb.Append( "FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n" );
	}

	public bool _RealLoad(string strFileName)
	{
		if( this.m_bRealLoad )
			return true;
		if(strFileName == "" )
			return false;
		// Text path: each row is read by column name, and only HeroLevel and NeededExp are used.
		if( m_bIsTabFile )
		{
			string TabFileContent = m_pFileReader.ReadFile( strFileName );
			// Missing or empty content returns false so that RealLoad can try the suffixed name.
			if (TabFileContent == null || TabFileContent.Equals(string.Empty))
			{
				return false;
			}
			TxtTabFile oTabFile = new TxtTabFile(false);	// 表文件资源管理对象
			if( !oTabFile.LoadContent( TabFileContent ) )
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			// A row starts a new entry only when its HeroLevel is non-empty and differs from the
			// previous row's key, or when it is the first row. Any other row continues the
			// previous entry and adds nothing. Keys 1,1,2 load two entries; keys 1,2,1 fail on the
			// third row as a duplicate.
			ushort wLastkey = 0;
			int iLine = 0;
			string strData = "";
			ushort wKey = 0;
			HeroGrowCfg cfg = null;
			for( iLine = 0; iLine < oTabFile.GetRowCount(); ++iLine )
			{
				oTabFile.GetUtf16StringWithoutEmpty(iLine, "HeroLevel", "", out strData);
				wKey = 0;
				oTabFile.GetUInt16(iLine, "HeroLevel", 0, out wKey);
				// An empty key on the first row counts as an empty table, and it loads
				// successfully.
				if( strData == "" && iLine == 0 )
				{
					this.m_bRealLoad = true;
					return true;
				}
				cfg = null;
				if( (strData != "" && wLastkey != wKey) || iLine == 0 )
				{
					if( this._GetHeroGrowCfg(wKey) != null )
					{
						CLogProcessor.Instance().LOG_CRI("HeroGrowTable::Load, Error in line {0}, Key '{1}' already exists!", iLine + 3, wKey);
						return false;
					}
					cfg = new HeroGrowCfg();
					cfg.m_wHeroLevel = wKey;
					oTabFile.GetUInt32(iLine, "NeededExp", 0, out cfg.m_dwNeededExp);
					m_oMapCfg[cfg.m_wHeroLevel] = cfg;
				}
				else
				{
					wKey = wLastkey;
				}
				cfg = this._GetHeroGrowCfg( wKey );
				wLastkey = cfg.m_wHeroLevel;
			}
			this.m_bRealLoad = true;
		}
		else
		{
			// Binary file without a header: the whole file is one marshalled dictionary.
			if( !HasTableAbstract )
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if( !m_pFileReader.ReadOctetsFile(strFileName, os) )
					return false;
				try{ os.UnMarshal(m_oMapCfg); }
				catch(System.Exception){
					CLogProcessor.Instance().LOG_CRI("HeroGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
				if (this.m_oFileStream != null)
				{
					this.m_oFileStream.Close();
				}
				this.m_bRealLoad = true;
				return true;
			}

			try{
				// Binary file with a header: the header read opens m_oFileStream, then everything
				// from the data offset to the end of the file is read in one piece and decoded
				// record by record. Example: a file of 100 bytes with data offset 28 reads 72
				// bytes.
				if( !_RealLoadTableAbstract(strFileName) )
					return false;
				COctetsStream os_1 = m_oTableMgr.os;
				os_1.Clear();
				UInt32 dwReadSize = 0;
				dwReadSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
				os_1.Clear();	// 清除原始数据
				os_1.Resize(dwReadSize);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,  os_1.Data(), 0, (int)dwReadSize) != dwReadSize) 
				{
					CLogProcessor.Instance().LOG_CRI("HeroGrowTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
					return false;
				}
				while( !os_1.eos() )
				{
					UInt16 oRealKey = 0;
					HeroGrowCfg oValueData = new HeroGrowCfg();
					os_1.UnMarshal(ref oRealKey);
					os_1.UnMarshal(oValueData);
					// Keys already fetched one at a time are kept as they are, not replaced.
					if( !m_oMapCfg.ContainsKey(oRealKey) )
						m_oMapCfg.Add(oRealKey, oValueData);
				}
			}catch(System.Exception){
				CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
				return false;
			}
			// Every record is now in memory, so per-key reads no longer need the stream.
			if (this.m_oFileStream != null)
			{
				this.m_oFileStream.Close();
			}
			this.m_bRealLoad = true;
		}
		return true;
	}

	/// <summary>
	/// 加载表文件，如果表文件过大，那么可以不选在加载，可以以后再加载。
	/// </summary>
	/// <param name="oTableMgr">表文件加载管理器</param>
	/// <param name="pFileReader">表文件加载类</param>
	/// <param name="strFileName">表文件名字</param>
	/// <param name="bRealLoad">是否加载表项</param>
	/// <param name="bIsTabFile">是否是Tabl格式的文件</param>
	/// <returns></returns>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Nothing is read unless bRealLoad is true; otherwise the first GetHeroGrowCfg,
		// GetAllHeroGrowCfg or GetCount call triggers the load.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return bRealLoad ? RealLoad() : true;
	}

	/// <summary>
	/// 如果文件是表文件，那么可以根据当前的表项生成中间紧凑格式的表文件
	/// </summary>
	/// <returns>成功true, 失败false</returns>
	public bool CreateOctetsFile()
	{
		// Only a text table can be converted, and its entries must be loaded first.
		if( !m_bIsTabFile )
			return false;
		if( !m_bRealLoad )
		{
			if( !RealLoad() )
				return false;
		}
		if( !HasTableAbstract )
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal( m_oMapCfg );
			// Plain layout: one marshalled dictionary, which the no-header branch of _RealLoad
			// reads back.
			System.IO.FileStream oFileStream = new System.IO.FileStream( m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
			oFileStream.Write( os.Data(), 0, (int)os.Size() );
			oFileStream.Flush(); oFileStream.Close();
		}
		else
		{
			// Marshals each key and value pair into osAllData and records its start offset and
			// byte length within that block. The first record gets offset 0 and the next starts
			// where the first ended.
			HeroGrowTableAbstract oThisTableAbstract = new HeroGrowTableAbstract();
			COctetsStream osAllData = m_oTableMgr.os;
			osAllData.Clear();
			System.IO.FileStream oFileStream = null;
			TableAbstractOffsetInfo oOffsetInfo = null;
			foreach(var val in m_oMapCfg)
			{
				oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = osAllData.Size();
				osAllData.Marshal(val.Key);
				osAllData.Marshal(val.Value);
				oOffsetInfo.m_dwSize = osAllData.Size() - oOffsetInfo.m_dwOffset;
				oThisTableAbstract.m_oMapKey2OffsetInfo[val.Key] = oOffsetInfo;
			}

			// Write the abstract data firstly
			{
				// Layout: a UInt32 header length, a UInt32 absolute data offset, one key, offset
				// and size triple per entry, then the data block. Both UInt32 fields are written
				// as zeros first and patched with Set once the header size is known.
				COctetsStream os = new COctetsStream();

				UInt32 uiDataBeginOffset = 0;
				os.Marshal(uiDataBeginOffset);

				{
					UInt32 dwBeginPos = os.Size();
					os.Marshal(uiDataBeginOffset);
					foreach(var val in oThisTableAbstract.m_oMapKey2OffsetInfo)
					{
						os.Marshal(val.Key);
						os.Marshal(val.Value.m_dwOffset);
						os.Marshal(val.Value.m_dwSize);
					}
					// With n triples of e bytes each, the header length is 4 + n*e (the data
					// offset field plus the triples), and the data begins at 8 + n*e.
					// _RealLoadTableAbstract reads the file back in this order.
					os.Set(dwBeginPos - 4u, os.Size() - dwBeginPos);	// Fill the data header length
					os.Set(dwBeginPos, os.Size());						// Fill the data begin offset
					os.PushBack(osAllData.Data(), osAllData.Size());	// Append the other data
					oFileStream = new System.IO.FileStream( m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
					oFileStream.Write( os.Data(), 0, (int)os.Size() );
					oFileStream.Flush(); oFileStream.Close();
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 根据Key返回结果，如果结果不存在，那么返回Null
	/// </summary>
	/// <param name="key">lookup key</param>
	/// <returns></returns>
	public HeroGrowCfg GetHeroGrowCfg(UInt16 key)
	{
		HeroGrowCfg oValue = null;
		// On a miss with a binary header table, only the requested record is read. Any other table
		// is fully loaded instead.
		if( !m_oMapCfg.TryGetValue(key, out oValue) || oValue == null )
		{
			if( HasTableAbstract && !m_bIsTabFile )
			{
				if( !_LoadTableAbstract() )
					return null;
				TableAbstractOffsetInfo oOffsetInfo = null;
				// A key missing from the header returns null without reading the record area.
				if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo) )
					return null;	// Not Exists
				// Try to load this data
				this._ReadLoadByKey( m_strRealFileName, key );
			}
			else
			{
				if( !m_bRealLoad )
				{
					if( !RealLoad() )
						return null;
				}
			}
		}
		// Looks up again after the load attempt, returning null if the loaded data still lacks the
		// key.
		m_oMapCfg.TryGetValue(key, out oValue);
		return oValue;
	}

	/// <summary>
	/// 使用指定的Key，只获取当前已经记载的项，从此除不会再加载
	/// </summary>
	/// <param name="key">不同类型表文件的Key</param>
	/// <returns>不同类型表文件的ValueType引用或null</returns>
	private HeroGrowCfg _GetHeroGrowCfg(UInt16 key)
	{
		HeroGrowCfg oValue = null;
		// Never triggers loading. Text parsing uses it to detect duplicate keys.
		if( !m_oMapCfg.TryGetValue(key, out oValue) )
			return null;
		return oValue;
	}

	/// <summary>
	/// 获取表文件中的所有数据，如果没有加载则先加载，如果加载失败返回null
	/// </summary>
	/// <returns>加载后表文件的所有项引用或null</returns>
	public SortedDictionary<UInt16, HeroGrowCfg> GetAllHeroGrowCfg()
	{
		// 不支持Abstract
		if( !m_bRealLoad )
		{
			// Always loads the full table, even when a header exists, and returns the internal
			// dictionary itself, so changes made by the caller affect later lookups.
			if( !RealLoad() )
				return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// 获取表文件中的项个数
	/// </summary>
	/// <returns></returns>
	public UInt32 GetCount()
	{
		// With a header, the count comes from the header alone, without loading any records.
		if( HasTableAbstract && !m_bIsTabFile )
		{
			if( !_LoadTableAbstract() )
				return 0;
			return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
		else
		{
			if( !m_bRealLoad )
			{
				if( !RealLoad() )
					return 0;
			}
			return (UInt32)m_oMapCfg.Count;
		}
	}

	/// <summary>
	/// 判断是否加载
	/// </summary>
	/// <returns></returns>
	public bool HasRealLoad
	{
		get
		{
			// Reflects only full loads; records fetched one at a time leave it false.
			return m_bRealLoad;
		}
	}

	/// <summary>
	/// 返回表文件名字
	/// </summary>
	/// <returns></returns>
	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// 返回表文件的真实文件名字
	/// </summary>
	/// <returns></returns>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// 只加载一项
	/// </summary>
	/// <param name="strFilePath">文件真实名字</param>
	/// <param name="oKey">要加载的项的Key</param>
	/// <returns></returns>
	private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
	{
		// Needs the header, whose load also opened m_oFileStream.
		if( m_oTableAbstract == null )
			return false;
		if( m_oMapCfg.ContainsKey(oKey) )
			return true;
		TableAbstractOffsetInfo oOffsetInfo = null;
		if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo) )
			return false;	// Not Exists

		try {
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oOffsetInfo.m_dwSize);
			// The read position is the data offset plus the record offset. Example: data offset 28
			// and record offset 10 read the record's bytes starting at 38.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset),  os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize) 
			{
				CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			HeroGrowCfg oValueData = new HeroGrowCfg();
			// Each record starts with its own key. The value read overwrites oKey and becomes the
			// dictionary key.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oValueData);
			m_oMapCfg.Add(oKey, oValueData);
		} catch(System.Exception) {
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 加载整体表结构摘要类
	/// </summary>
	/// <param name="strFilePath">文件真实名字</param>
	/// <returns></returns>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The header is parsed at most once; the stream opened here stays available for later
		// per-key reads.
		if( this.m_oTableAbstract != null )
			return true;
		if( !HasTableAbstract )
			return false;
		if( m_bIsTabFile )
			return false;
		if(strFilePath == "" )
			return false;

		try {
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile( strFilePath );
			if( m_oFileStream == null )
			{
				return false;
			}
			// 读取摘要前的数据大小UInt32
			UInt32 dwReadBeginPos = 0;
			HeroGrowTableAbstract oThisTableAbstract = new HeroGrowTableAbstract();
			os.Clear();
			os.Resize(4);
			// The first 4 bytes hold the length of the header that follows.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadBeginPos,  os.Data(), 0, 4) != 4) 
			{
				CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			UInt32 dwAbstractDataSize = 0;
			os.UnMarshal( ref dwAbstractDataSize );	// 读取别摘要数据的大小
			os.Clear();
			os.Resize(dwAbstractDataSize);
			// The header body starts right after that length field, at byte 4.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadBeginPos + 4,  os.Data(), 0, (int)dwAbstractDataSize) != dwAbstractDataSize) 
			{
				CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			// The first field is the absolute data offset. Key, offset and size triples follow
			// until the header bytes run out.
			os.UnMarshal( ref oThisTableAbstract.m_dwBeginDataOffset );	// 读取表数据起始位置
			while( !os.eos() )
			{
				UInt16 oKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal( ref oKey );
				os.UnMarshal( ref oOffsetInfo.m_dwOffset );
				os.UnMarshal( ref oOffsetInfo.m_dwSize );
				// Add throws on a duplicate key, and the catch below turns that into a failed
				// load.
				oThisTableAbstract.m_oMapKey2OffsetInfo.Add( oKey, oOffsetInfo );
			}
			// Assigned only after the whole header has parsed, so a partly read header is never
			// used.
			m_oTableAbstract = oThisTableAbstract;	// 加载成功
		} catch(System.Exception) {
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 释放所有的资源，主要是指可能加载的当前表文件
	/// </summary>
	public void UnInit()
	{
		if( this.m_oFileStream != null )
		{
			// Closes through the reader that opened the stream and drops the reference.
			m_pFileReader.CloseFile(m_oFileStream);	// 关闭文件
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// 整体表结构摘要类引用
	/// </summary>
	public HeroGrowTableAbstract TableAbstract
	{
		// Null until a header has been loaded.
		get { return m_oTableAbstract; }
	}
}
