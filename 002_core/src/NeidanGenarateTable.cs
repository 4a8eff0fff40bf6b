/*
 * Holds a keyed configuration table that maps a uint key to a NeidanGenarateCfg, and fills it
 * lazily from one of three sources. Load only records the reader, the table manager and the file
 * name. RealLoad, called directly or through the getters, parses either a tab-separated text file
 * or a binary file, trying the plain name first and then a suffixed variant. When the static
 * HasTableAbstract switch is on and the file is binary, the getters instead read a header index of
 * per-key offsets and pull single records on demand from a file stream kept open until UnInit.
 * CreateOctetsFile turns a parsed text table into the matching ".bytes" file in either binary
 * layout, and every read or write reuses the table manager's single octets stream, clearing it
 * first.
 */
using System.Collections.Generic;
using System;
using System.Text;
using OBBENOR;

public class NeidanGenarateTable
{

	/// <summary>
	/// Supplies the shared octets stream and the suffix used to build the fallback file name.
	/// </summary>
	private CTableMgr m_oTableMgr;
	/// <summary>
	/// Loaded records keyed by ID; the sorted order makes CreateOctetsFile write keys in ascending
	/// order. In indexed mode it holds only the records fetched so far.
	/// </summary>
	private SortedDictionary<uint, NeidanGenarateCfg> m_oMapCfg = new SortedDictionary<uint, NeidanGenarateCfg>();
	private string m_strFileName;
	/// <summary>
	/// The name that actually loaded, either m_strFileName or its suffixed variant;
	/// CreateOctetsFile appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds, after which _RealLoad returns true at once.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
	/// from it.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	private NeidanGenarateTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Static, so it selects the binary layout for every instance at once; it has to match the
	/// layout the binary file was written with.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Loads only the header index, trying the configured name and then the same suffixed name that
	/// RealLoad builds.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract (m_strFileName)) {
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}
		string strNeedFileName = "";
		int nIndexDot = this.m_strFileName.LastIndexOf('.');
		if (nIndexDot >= 0)
		{
			if (this.m_strFileName.Substring(nIndexDot + 1) == "bytes")
			{
				int postIDot = this.m_strFileName.Substring(0, nIndexDot).LastIndexOf('.');
				if (postIDot >= 0)
				{
					nIndexDot = postIDot;
				}
			}

			strNeedFileName = this.m_strFileName.Substring(0, nIndexDot) + 
				"_" + m_oTableMgr.m_strTableFileNameSuffix + 
				this.m_strFileName.Substring(nIndexDot);
		}
		else 
		{
			strNeedFileName = this.m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract (strNeedFileName)) {
			this.m_strRealFileName = strNeedFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full-load entry point; returns false only if neither the plain name nor the suffixed name
	/// can be parsed.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad (m_strFileName)) {
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}
		string strNeedFileName = "";
		// Inserts "_" plus the suffix before the extension, stepping past a trailing "bytes"
		// extension to the dot before it. With suffix "en": "a.txt.bytes" gives "a_en.txt.bytes",
		// "a.txt" gives "a_en.txt", "a.bytes" gives "a_en.bytes", and "a" gives "a_en".
		int nIndexDot = this.m_strFileName.LastIndexOf('.');
		if (nIndexDot >= 0)
		{
			if (this.m_strFileName.Substring(nIndexDot + 1) == "bytes")
			{
				int postIDot = this.m_strFileName.Substring(0, nIndexDot).LastIndexOf('.');
				if (postIDot >= 0)
				{
					nIndexDot = postIDot;
				}
			}

			strNeedFileName = this.m_strFileName.Substring(0, nIndexDot) + 
				"_" + m_oTableMgr.m_strTableFileNameSuffix + 
				this.m_strFileName.Substring(nIndexDot);
		}
		else 
		{
			strNeedFileName = this.m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad (strNeedFileName)) {
			this.m_strRealFileName = strNeedFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Appends a one-line load summary to sb, but only once the header index exists; with the
	/// switch on it compares the index's key count with the records fetched so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null) {
			return;		
		}
		if (NeidanGenarateTable.HasTableAbstract) {
			sb.Append("FileName=" + m_strFileName + 
				" Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + 
				" Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");		
		} else {
			sb.Append("FileName=" + m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
		}
	}

	/// <summary>
	/// Parses the whole table from strFileName into m_oMapCfg. Failures are reported by returning
	/// false rather than throwing, which lets RealLoad go on to the suffixed name.
	/// </summary>
	public bool _RealLoad(string strFileName)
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
			// Plain binary layout: the file is one marshalled map, decoded in a single call.
			if (!NeidanGenarateTable.HasTableAbstract)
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
					CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Indexed binary layout: read the index first, then everything from the data
					// offset to the end of the file, decoding key and record pairs in sequence.
					if (!this._RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();

					// The data length is the file length minus the absolute start of the data
					// block; for example, a 100-byte file with a 32-byte header leaves 68 bytes of
					// records.
					UInt32 nDataLen = (UInt32)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nDataLen);
					UInt32 nRealReadSize = (UInt32)this.m_pFileReader.ReadFile(this.m_oFileStream, 
						(int)this.m_oTableAbstract.m_dwBeginDataOffset, 
						os.Data(), 0, (int)nDataLen);
					if (nRealReadSize != nDataLen) {
						CLogProcessor.Instance().LOG_CRI("NeidanGenarateTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
					    UInt32 key = 0;
						NeidanGenarateCfg cfg = new NeidanGenarateCfg();
						os.UnMarshal (ref key);
						os.UnMarshal (cfg);
						// On a repeated key the first record wins and later ones are dropped.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add (key, cfg);
						}
					}
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			// The stream opened for the index is closed once every record is in memory.
			if (m_oFileStream != null) {
				m_oFileStream.Close ();
			}
			m_bRealLoad = true;
			return true;
		}

		string strText = m_pFileReader.ReadFile(strFileName);
		if (strText == null || strText.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile pTabFile = new TxtTabFile(false);
		if (!pTabFile.LoadContent(strText))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		UInt32 dwOldId = 0;
		// Each row either starts a new record, when its NeidanID is non-empty and differs from the
		// previous row's, or continues the previous record and only adds an item. For example,
		// rows with IDs 5, empty, 5, 7 give record 5 with up to three items, plus record 7.
		for (int i = 0; i < pTabFile.GetRowCount(); i++)
		{
			string strNeidanID;
			pTabFile.GetUtf16StringWithoutEmpty(i, "NeidanID", "", out strNeidanID);
			UInt32 dwNeidanID = 0;
			pTabFile.GetUInt32(i, "NeidanID", 0, out dwNeidanID);
			// An empty ID on the first row means the table holds no data, which counts as a
			// successful empty load.
			if (strNeidanID == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			NeidanGenarateCfg pCfg = null;
			// Read as (non-empty and different from the previous ID) or first row, since && binds
			// tighter than ||.
			if (strNeidanID != "" && dwOldId != dwNeidanID || i == 0)
			{
				// 检查主键是否唯一
				if (null != _GetNeidanGenarateCfg(dwNeidanID))
				{
					CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwNeidanID);
					return false;
				}
				pCfg = new NeidanGenarateCfg();
				pCfg.m_dwNeidanID = dwNeidanID;
				pTabFile.GetInt32(i, "Gold", 0, out pCfg.m_nGold);
				pTabFile.GetUInt32(i, "Yuanbao", 0, out pCfg.m_dwYuanbao);
				m_oMapCfg[pCfg.m_dwNeidanID] = pCfg;
			}
			else
			{
				// Continuation row: it reuses the previous record's ID so its item is attached
				// there.
				dwNeidanID = dwOldId;
			}

			pCfg = _GetNeidanGenarateCfg(dwNeidanID);

			bool bHasValue = false;
			ItemChangeInfo pValuePropItemsCfg = new ItemChangeInfo();
			// The item columns are optional, and a row with an empty Items.ItemID adds no item.
			string strItemID = "";
			pTabFile.GetUtf16StringWithoutEmpty(i, "Items.ItemID", "", out strItemID);
			bHasValue = (strItemID != "");
			if (bHasValue)
			{
				pTabFile.GetUInt32(i, "Items.ItemID", 0, out pValuePropItemsCfg.m_dwItemID);
				pTabFile.GetUInt16(i, "Items.ItemDelta", 0, out pValuePropItemsCfg.m_wItemDelta);
				pCfg.m_oItems.Add(pValuePropItemsCfg);
			}

			dwOldId = pCfg.m_dwNeidanID;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the inputs for lazy loading; when bRealLoad is false nothing is read and the call
	/// returns true.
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
	/// Works only for text tables, loading them first if needed, and writes the loaded name plus
	/// ".bytes". Exceptions from file creation or writing are not caught here.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}
		// Plain layout: the whole map is marshalled in one go, matching the plain binary branch of
		// _RealLoad.
		if (!NeidanGenarateTable.HasTableAbstract) {
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		
		} else {
			NeidanGenarateTableAbstract pAbstract = new NeidanGenarateTableAbstract();
		
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			//List 的内容写入文件
			System.IO.FileStream fs = null;
			// Offsets are relative to the start of the data block because os starts empty, and
			// each size covers both the key and its cfg.
			foreach(var p in m_oMapCfg)
			{
				TableAbstractOffsetInfo pOffset = new TableAbstractOffsetInfo();
				pOffset.m_dwOffset = os.Size();
				os.Marshal(p.Key);
				os.Marshal(p.Value);
				pOffset.m_dwSize = os.Size() - pOffset.m_dwOffset;
				pAbstract.m_oMapKey2OffsetInfo[p.Key] = pOffset;
			}
			// 写 TableAbstract
			COctetsStream osAbstract = new COctetsStream();
			{
				// Two placeholder uints come first and are patched later: the header byte count
				// and the data start offset.
				UInt32 dwTmpUInt32 = 0;
				osAbstract.Marshal(dwTmpUInt32);
				UInt32 dwSizeAfterDword = osAbstract.Size();
				osAbstract.Marshal(dwTmpUInt32);
				foreach(var p in pAbstract.m_oMapKey2OffsetInfo)
				{
					osAbstract.Marshal(p.Key);
					osAbstract.Marshal(p.Value.m_dwOffset);
					osAbstract.Marshal(p.Value.m_dwSize);
				}
				// The first uint becomes the byte count after itself. With two keys, each index
				// entry is three uints, so the header is 4+4+24 = 32 bytes and this value is 28.
				osAbstract.Set(dwSizeAfterDword - 4, (osAbstract.Size() - dwSizeAfterDword));
				//m_dwBeginDataOffset
				osAbstract.Set(dwSizeAfterDword, osAbstract.Size());
				osAbstract.PushBack(os.Data(), os.Size());

				fs = new System.IO.FileStream (this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
				fs.Flush();
				fs.Close();
			}
		}
		
		return true;
	}

	/// <summary>
	/// Returns the cached record if present. Otherwise text and plain binary tables are fully
	/// loaded, while indexed binary tables load only the index and this key's bytes; the result is
	/// null when the key is absent or loading fails.
	/// </summary>
	public NeidanGenarateCfg GetNeidanGenarateCfg(UInt32 key)
	{
		NeidanGenarateCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}


		if (!NeidanGenarateTable.HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}		
		} 
		else 
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}	
			TableAbstractOffsetInfo pOffset = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffset))
			{
				return null;
			}
			_ReadLoadByKey(this.m_strRealFileName, key);
		}


		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}
	
	/// <summary>
	/// Cache-only lookup that never loads; text parsing uses it to detect duplicate keys and to
	/// find the current record.
	/// </summary>
	private NeidanGenarateCfg _GetNeidanGenarateCfg(UInt32 key)
	{
		NeidanGenarateCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// Forces a full load in every mode, then returns the internal map itself, so changes made by
	/// callers change the table.
	/// </summary>
	public SortedDictionary<UInt32, NeidanGenarateCfg>  GetAllNeidanGenarateCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode the count comes from the header index, without loading any record.
	/// </summary>
	public UInt32 GetCount()
	{
		if (!NeidanGenarateTable.HasTableAbstract  || m_bIsTabFile) 
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
			return (UInt32)(m_oMapCfg.Count);		
		}
		if (!_LoadTableAbstract()) 
		{
			return 0;
		}
		return (UInt32)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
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
	/// Reads one record at its absolute position, the data start plus its offset, from the open
	/// stream. The index must already be loaded, and a key that is already cached returns true
	/// without reading. Unmarshalling the key overwrites oKey with the stored key before the record
	/// is added.
	/// </summary>
	bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
	{
		if (m_oTableAbstract == null) {
			return false;
		}

		if (m_oMapCfg.ContainsKey (oKey)) {
			return true;
		}

		TableAbstractOffsetInfo pOffset = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue (oKey,out pOffset)) {
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;	
			os.Clear();
			os.Resize(pOffset.m_dwSize);
			UInt32 nRealReadSize = (UInt32)this.m_pFileReader.ReadFile(this.m_oFileStream, 
				(int)(this.m_oTableAbstract.m_dwBeginDataOffset + pOffset.m_dwOffset), 
				os.Data(), 0, (int)pOffset.m_dwSize);
			if (nRealReadSize != pOffset.m_dwSize) {
				CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			NeidanGenarateCfg cfg = new NeidanGenarateCfg();

			os.UnMarshal (ref oKey);
			os.UnMarshal (cfg);
			m_oMapCfg.Add(oKey, cfg);
		} 
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	bool _RealLoadTableAbstract(string strFilePath)
	{
		/**
		 * 每个键对应的 Cfg 在数据块中的偏移与长度 
		 * 偏移量是以 Cfg数据开始处为 0， 
		 * uint size
		 * uint m_dwBeginDataOffset
		 * case
		 * {
		 * uint key;
		 * uint offset;
		 * uint length;
		 * }
		 */

		if (m_oTableAbstract != null) {
			return true;
		}
		// These guards keep the indexed path off for text tables and whenever the global switch is
		// off.
		if (!NeidanGenarateTable.HasTableAbstract) {
			return false;
		}

		if (m_bIsTabFile) {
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
			// The stream is stored in a field and left open on success, for later per-key reads.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}
			
			UInt32 dwBegin = 0;
			NeidanGenarateTableAbstract pAbstract = new NeidanGenarateTableAbstract();
			
			os.Clear();
			os.Resize(4);
			// The first uint gives the number of header bytes after it, and those bytes are then
			// read from file position 4.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			UInt32 size = 0;
			os.UnMarshal(ref size);
			
			os.Clear();
			os.Resize(size);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin + 4, os.Data(), 0, (int)size) != size)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref pAbstract.m_dwBeginDataOffset);
			// Each remaining entry is a key, an offset and a size; a duplicate key makes Add
			// throw, and the catch then fails the whole index load.
			while (!os.eos())
			{
				UInt32 key = 0;
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref pOffsetInfo.m_dwOffset);
				os.UnMarshal(ref pOffsetInfo.m_dwSize);
				pAbstract.m_oMapKey2OffsetInfo.Add(key, pOffsetInfo);
			}

			m_oTableAbstract = pAbstract;
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}


		return true;
	}

	/// <summary>
	/// Releases the stream kept open for per-key reads; records already cached stay in the map.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null) {
			m_pFileReader.CloseFile (m_oFileStream);		
			m_oFileStream = null;
		}
	}

	public NeidanGenarateTableAbstract TableAbstract {
		get {
			return m_oTableAbstract;		
		}	
	}


	/// <summary>
	/// Header index of the indexed binary layout.
	/// </summary>
	public class NeidanGenarateTableAbstract
	{
		/// <summary>
		/// Absolute file position where the record data block starts; each per-key offset is added
		/// to it.
		/// </summary>
		public UInt32 m_dwBeginDataOffset = 0;
		public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
}
