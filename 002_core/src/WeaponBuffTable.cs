/*
 * Loads a table of WeaponBuffCfg records keyed by uint, either from a tab-separated text file or
 * from a binary ".bytes" file, and can write that binary form back out. Text and plain binary
 * files are always read whole into m_oMapCfg, while binary files with an index header (when
 * HasTableAbstract is set) can be read one record at a time through an index of key offsets. Load
 * only records settings, and records are loaded lazily by the getters. Every path that touches
 * bytes reuses the table manager's single octets stream after clearing it, so nothing left in that
 * buffer survives from one call to the next.
 */
using System;
using System.IO;
using System.Text;

using System.Collections.Generic;

using OBBENOR;

public class WeaponBuffTable
{
	/// <summary>
	/// Supplies the shared octets buffer and the file name suffix tried as a fallback name.
	/// </summary>
	private CTableMgr					m_oTableMgr = null;
	/// <summary>
	/// File name as passed to Load. m_strRealFileName holds whichever name actually loaded and is
	/// the base for the ".bytes" output name.
	/// </summary>
	private string						m_strFileName = "";
	private string						m_strRealFileName = "";
	/// <summary>
	/// Set once every record has been read into m_oMapCfg. Once it is set, _RealLoad returns true
	/// without reading again.
	/// </summary>
	private bool						m_bRealLoad = false;
	private bool                        m_bIsTabFile = true;
	private IFileReader					m_pFileReader = null;
	/// <summary>
	/// Kept open after the index header is read so that _ReadLoadByKey can seek into the data
	/// block. UnInit releases it.
	/// </summary>
	private FileStream					m_oFileStream = null;

	/// <summary>
	/// Cache of loaded records. In indexed mode it may hold only the keys requested so far.
	/// </summary>
	private SortedDictionary<uint, WeaponBuffCfg> m_oMapCfg 
		= new SortedDictionary<uint, WeaponBuffCfg>();

	/// <summary>
	/// Index parsed from the binary header. It stays null until _RealLoadTableAbstract succeeds,
	/// and its presence marks the indexed file as opened.
	/// </summary>
	private WeaponBuffTableAbstract     m_oTableAbstract = null;
	/// <summary>
	/// Static, so the indexed binary layout is switched on or off for every table at once.
	/// </summary>
	public  static bool HasTableAbstract = false;

	/// <summary>
	/// Tries the stored name first and then the suffixed name. The name is built the same way as in
	/// RealLoad.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameWithoutExt = "";
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0) {
			// For a double extension such as "a.txt.bytes", the suffix goes before the inner
			// extension. With suffix "en" this gives "a_en.txt.bytes", while "a.txt" gives
			// "a_en.txt" and "a" gives "a_en".
			if( m_strFileName.Substring(pos+1) == "bytes" ) {
				int p = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if( p >= 0 ) {
					pos = p;
				}
			}
			strFileNameWithoutExt = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		} else {
			strFileNameWithoutExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileNameWithoutExt)) {
			m_strRealFileName = strFileNameWithoutExt;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reads the whole table. It tries the configured name and then the suffixed name, and records
	/// the one that worked in m_strRealFileName.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameWithoutExt = "";
		int pos = m_strFileName.LastIndexOf('.');
		if( pos >= 0 )
		{
			if( m_strFileName.Substring(pos+1) == "bytes" ) {
				int p = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if( p >= 0 ) {
					pos = p;
				}
			}
			strFileNameWithoutExt = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		}
		else
		{
			strFileNameWithoutExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;	
		}
		
		if( _RealLoad(strFileNameWithoutExt) )
		{
			m_strRealFileName = strFileNameWithoutExt;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Writes nothing until the index has been loaded. Total is the number of keys in the index,
	/// and Loaded is how many records have been read so far.
	/// </summary>
	public void ProfileLoaded( StringBuilder sb )
	{
		if (m_oTableAbstract == null) {
			return;
		}
		if (HasTableAbstract) {
			sb.Append("FileName=" + m_strFileName 
					+ " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
					+ " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		} else {
			sb.Append("FileName=" + m_strFileName 
					+ " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}

	public bool _RealLoad(string strFileName)
	{
		if ( m_bRealLoad )
		{
			return true;
		}
		
		if (strFileName == "") {
			return false;
		}
		
		// There are three paths: whole binary, indexed binary read in full, and tab text, which is
		// the code after this block.
		if( m_bIsTabFile == false ) {
			if (HasTableAbstract == false)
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
					CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{

					// Opens the file stream and fills m_oTableAbstract. The data block starts at
					// m_dwBeginDataOffset.
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// The data block runs from the end of the header to the end of the file.
					uint dwDataBlockSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataBlockSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)(dwDataBlockSize)) != dwDataBlockSize)
					{
						CLogProcessor.Instance().LOG_CRI("WeaponBuffTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Each entry is a key followed by its record. The loop stops when the buffer
					// is used up.
					while( !os.eos() ) {
						uint key = 0;
						WeaponBuffCfg WeaponBuffCfgVar = new WeaponBuffCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(WeaponBuffCfgVar);
						// Keys already fetched one at a time by _ReadLoadByKey are kept, and for
						// duplicate keys the first one wins.
						if( !m_oMapCfg.ContainsKey(key) ) {
							m_oMapCfg.Add(key, WeaponBuffCfgVar);
						}
						
					}
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			if( m_oFileStream != null ) {
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		// Tab path: an empty or unreadable file counts as a failure.
		string tabContent = m_pFileReader.ReadFile(strFileName);
		if (tabContent == null || tabContent.Equals(System.String.Empty))
		{
			return false;
		}

		// 读取到数据
		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if (false == oTxtTabFile.LoadContent(tabContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// curKey is the WeaponID of the record most recently started. Rows with an empty WeaponID,
		// or with the same ID as the row before, are treated as continuation rows, and no fields
		// are read from them.
		uint curKey = 0;
		for(int i=0; i<oTxtTabFile.GetRowCount(); ++i)
		{
			string s = null;
			oTxtTabFile.GetUtf16StringWithoutEmpty( i, "WeaponID", "", out s);
			uint key = 0;
			oTxtTabFile.GetUInt32( i, "WeaponID", 0, out key );
			
			// An empty WeaponID in the first row means the table is empty but loaded.
			if( s == "" && i == 0 ) {
				m_bRealLoad = true;
				return true;
			}
			
			WeaponBuffCfg WeaponBuffCfgVar = null;
			// Row 0 always starts a record, even when its ID is 0. A later row starts one only
			// when its non-empty ID differs from curKey. Because of this, repeated IDs on
			// consecutive rows don't count as duplicates, while an ID that comes back after a
			// different one does.
			if( (s != "" && curKey != key) || i == 0 )
			{
				if( _GetWeaponBuffCfg(key) != null )
				{
					// The reported line is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::Load, Error in line {0}, Key '{1}' already exists!", (i+3), key);
					return false;
				}
				WeaponBuffCfgVar = new WeaponBuffCfg();
				WeaponBuffCfgVar.m_dwWeaponID = key;
				{
					oTxtTabFile.GetUInt16( i, "BuffID", 0, out WeaponBuffCfgVar.m_wBuffID );
				}
				{
					oTxtTabFile.GetUInt16( i, "AcquiredStar", 0, out WeaponBuffCfgVar.m_wAcquiredStar );
				}
				m_oMapCfg[WeaponBuffCfgVar.m_dwWeaponID] = WeaponBuffCfgVar;
			}
			else
			{
				key = curKey;
			}
			WeaponBuffCfgVar = _GetWeaponBuffCfg(key);
			curKey = WeaponBuffCfgVar.m_dwWeaponID;
		}
		m_bRealLoad = true;
		return true;
	}
	
	/// <summary>
	/// Stores the settings. When bRealLoad is false, it returns true without touching the file.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return ( bRealLoad == false || RealLoad() );
	}

	/// <summary>
	/// Works only when the source was a tab file. It loads the data if needed and writes
	/// m_strRealFileName + ".bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(m_bIsTabFile == false)
		{
			return false;
		}
	
		if( m_bRealLoad == false)
		{
			if( RealLoad() == false ) {
				return false;
			}
		}
		
		if( HasTableAbstract == false )
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream.Write(os.Data(), 0, (int)os.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			// Indexed layout: [header length][data start][key, offset, size]... then the data
			// block. Offsets are relative to the start of the data block.
			WeaponBuffTableAbstract oWeaponBuffTableAbstract = new WeaponBuffTableAbstract();
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			FileStream fileStream = null;

			foreach (KeyValuePair<uint, WeaponBuffCfg> item in m_oMapCfg)
			{
				TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
				// The offset and size cover the marshalled key plus its record, which is the exact
				// span _ReadLoadByKey reads back.
				info.m_dwOffset = osData.Size();
				osData.Marshal(item.Key);
				osData.Marshal(item.Value);
				info.m_dwSize = osData.Size() - info.m_dwOffset;
				oWeaponBuffTableAbstract.m_oMapKey2OffsetInfo[item.Key] = info;
			}
				
			{
				COctetsStream os = new COctetsStream();
				{
					// Two zero placeholders reserve room for values that are only known once the
					// index has been written.
					uint headMagic = 0;
					os.Marshal(headMagic);
					uint bigPos = os.Size();
					os.Marshal(headMagic);
					foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in oWeaponBuffTableAbstract.m_oMapKey2OffsetInfo)
					{
						os.Marshal(item.Key);
						os.Marshal(item.Value.m_dwOffset);
						os.Marshal(item.Value.m_dwSize);
					}
					// The first field becomes the number of header bytes after it. This is the
					// count _RealLoadTableAbstract reads after its first 4 bytes. For example,
					// with two entries at 12 bytes each, the header is 4+4+24=32 bytes, and this
					// field holds 28.
					os.Set(bigPos - 4, os.Size() - bigPos);
					// The second field becomes the absolute data start, 32 in the example above.
					os.Set(bigPos, (uint)(os.Size()));
					os.PushBack(osData.Data(), osData.Size());
					
					fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					fileStream.Write(os.Data(), 0, (int)os.Size());
					fileStream.Flush();
					fileStream.Close();
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Cache hits return at once. In tab or non-indexed mode a miss loads the whole table. In
	/// indexed mode it loads only the index and the requested record.
	/// </summary>
	public WeaponBuffCfg GetWeaponBuffCfg(uint key) {
		WeaponBuffCfg val = null;
		if (m_oMapCfg.TryGetValue(key, out val) && val != null ) {
			return val;
		}
		// A null value stored under the key falls through to the load paths below.
		if( HasTableAbstract == false || m_bIsTabFile ) {
			if (m_bRealLoad == false) {
				if( RealLoad() == false ) {
					return null;
				}
			}
		} else {
			if (_LoadTableAbstract() == false) {
				return null;
			}
			TableAbstractOffsetInfo info = null;
			if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info) == false) {
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}

		val = null;
		m_oMapCfg.TryGetValue(key, out val);
		return val;
	}

	/// <summary>
	/// Only looks in the cache and never triggers loading. _RealLoad uses it to detect duplicates.
	/// </summary>
	private WeaponBuffCfg _GetWeaponBuffCfg(uint key) {
		WeaponBuffCfg val = null;
		if (m_oMapCfg.TryGetValue(key, out val) == false) {
			return null;
		}
		return val;
	}
	/// <summary>
	/// Returns the live internal map rather than a copy. In indexed mode this reads every record.
	/// </summary>
	public SortedDictionary<uint, WeaponBuffCfg> GetAllWeaponBuffCfg()
	{
		if( m_bRealLoad == false ) 
		{
			if( RealLoad() == false )
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// In indexed mode the count comes from the index, so the records themselves are not loaded.
	/// </summary>
	public uint GetCount()
	{
		if( HasTableAbstract == false || m_bIsTabFile )
		{
			if( m_bRealLoad == false )
			{
				if( RealLoad() == false )
				{
					return 0;
				}
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if (_LoadTableAbstract() == false) {
				return 0;
			}
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	public bool HasRealLoad
	{
		get {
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
	/// Reads exactly one record's bytes at the data start plus the record's offset.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if (m_oTableAbstract == null) {
			return false;
		}

		// An entry already in the cache is not read again.
		if( m_oMapCfg.ContainsKey(oKey) ) {
			return true;
		}

		TableAbstractOffsetInfo info = null;
		if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info) == false) {
			return false;
		}

		try {
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			uint dwDataBlockSize = info.m_dwSize;
			os.Resize(dwDataBlockSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)(dwDataBlockSize)) != dwDataBlockSize)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			WeaponBuffCfg WeaponBuffCfgVar = new WeaponBuffCfg();
			uint dwKeyInFile = 0;
			// The key stored in the file is read only to move past it. The record is stored under
			// the requested key.
			os.UnMarshal(ref dwKeyInFile);
			os.UnMarshal(WeaponBuffCfgVar);
			m_oMapCfg.Add(oKey, WeaponBuffCfgVar);
		} catch(Exception) {
			CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the index header and leaves the file stream open. It declines in tab mode, when
	/// indexing is disabled, or when the path is empty.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// A cached index short-circuits, so the file is opened only once.
		if (m_oTableAbstract != null ){
			return true;
		}
		if (HasTableAbstract == false) {
			return false;
		}
		if (m_bIsTabFile) {
			return false;
		}

		if (strFilePath == "") {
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
			UInt32 offset = 0;
			WeaponBuffTableAbstract tableAbstract = new WeaponBuffTableAbstract();

			{
				os.Clear();
				os.Resize(4);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(offset), os.Data(), 0, 4) != 4)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
					return false;
				}
				// The first uint gives the length of the rest of the header, which is read in a
				// single block.
				UInt32 dwFirstKeyBeginOffset = 0;
				os.UnMarshal(ref dwFirstKeyBeginOffset);
				os.Clear();
				os.Resize(dwFirstKeyBeginOffset);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(offset + 4), os.Data(), 0, (int)(dwFirstKeyBeginOffset)) != dwFirstKeyBeginOffset)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}
				// The header holds the data start followed by key, offset and size triples until
				// the buffer ends.
				os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
				while (!os.eos())
				{
					uint key = 0;
					TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
					os.UnMarshal(ref key);
					os.UnMarshal(ref info.m_dwOffset);
					os.UnMarshal(ref info.m_dwSize);
					tableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
				}
				m_oTableAbstract = tableAbstract;
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("WeaponBuffTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Closes the stream kept open for indexed reads. Later per-key reads would need a fresh index
	/// load, because m_oTableAbstract is not cleared.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null) {
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public WeaponBuffTableAbstract TableAbstract {
		get {
			return m_oTableAbstract;
		}
	}
	/// <summary>
	/// Parsed header: the data start and a map from each key to its offset and size within the data
	/// block.
	/// </summary>
	public class WeaponBuffTableAbstract
	{
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
}
