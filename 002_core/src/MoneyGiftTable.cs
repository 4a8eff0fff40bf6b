/*
 * Loads gift configurations keyed by a ushort ID, either from a tab-separated text file or from a
 * binary octets file, and can write the binary form back out. Load only records the manager,
 * reader and file name, and parsing happens in RealLoad, either at once or on the first lookup.
 * When HasTableAbstract is set and the source is binary, the file starts with an index of
 * key-to-offset entries, and GetMoneyGiftCfg reads single records from a FileStream kept open
 * instead of loading the whole table. Every read and write path reuses the manager's shared stream
 * m_oTableMgr.os as scratch space, so its contents never survive between calls. UnInit closes the
 * stream left open for keyed reads.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class MoneyGiftTable
{
	/// <summary>
	/// Index read from the head of a binary file: where the record data begins, and each key's
	/// record offset and size relative to that point.
	/// </summary>
	public class MoneyGiftTableAbstract
	{
		/// <summary>
		/// Absolute file offset of the first record, which is also the total byte length of the
		/// index header.
		/// </summary>
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Static, so one setting covers every table instance; it selects the indexed binary layout for
	/// both writing and reading.
	/// </summary>
	public static bool HasTableAbstract = false;

	private CTableMgr		m_oTableMgr;
	private string 			m_strFileName;
	private string			m_strRealFileName;
	/// <summary>
	/// Set after a full load succeeds, making later _RealLoad calls return at once; keyed reads of
	/// single records never set it.
	/// </summary>
	private bool			m_bRealLoad;
	private bool			m_bIsTabFile;
	private IFileReader		m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read further records
	/// later.
	/// </summary>
	private FileStream		m_oFileStream = null;
	private MoneyGiftTableAbstract	m_oTableAbstract = null;
	private SortedDictionary<ushort, MoneyGiftCfg>	m_oMapCfg = new SortedDictionary<ushort, MoneyGiftCfg>();

	/// <summary>
	/// Tries the given name first, then a name with the manager's suffix; m_strRealFileName records
	/// whichever one worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		} 

		String oFilePath = "";
		// With suffix "en": "gift.txt.bytes" becomes "gift_en.txt.bytes" because the dot before
		// "bytes" is skipped; "gift.txt" becomes "gift_en.txt"; "gift" becomes "gift_en".
		int nLastIndexOfDot = m_strFileName.LastIndexOf('.');
		if(nLastIndexOfDot >= 0) {
			if(m_strFileName.Substring(nLastIndexOfDot+1) == "bytes") {
				int i = m_strFileName.Substring(0, nLastIndexOfDot).LastIndexOf('.');
				if(i >= 0) {
					nLastIndexOfDot = i;
				}
			}
			oFilePath= m_strFileName.Substring(0, nLastIndexOfDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndexOfDot);
		}
		else {
			oFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(oFilePath)) {
			m_strRealFileName = oFilePath;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same fallback naming as _LoadTableAbstract; the file name that works is kept for
	/// CreateOctetsFile and for keyed reads.
	/// </summary>
	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		} 

		String oFilePath = "";
		int nLastIndexOfDot = m_strFileName.LastIndexOf('.');
		if(nLastIndexOfDot >= 0) {
			if(m_strFileName.Substring(nLastIndexOfDot+1) == "bytes") {
				int i = m_strFileName.Substring(0, nLastIndexOfDot).LastIndexOf('.');
				if(i >= 0) {
					nLastIndexOfDot = i;
				}
			}
			oFilePath= m_strFileName.Substring(0, nLastIndexOfDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndexOfDot);
		}
		else {
			oFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(oFilePath)) {
			m_strRealFileName = oFilePath;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Writes nothing until the index is loaded, so tab tables and non-indexed binary tables add no
	/// line.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if(m_oTableAbstract == null) {
			return;
		}
		if(HasTableAbstract) {
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}	
		else {
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}

	public bool _RealLoad(string strFileName)
	{
		if(m_bRealLoad) {
			return true;
		}

		if(strFileName == "") {
			return false;
		}

		if(m_bIsTabFile) {
			string strContent = m_pFileReader.ReadFile(strFileName);
			if(strContent == null || strContent.Equals(string.Empty))
			{
				return false;
			}
		
			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			if(!oTxtTabFile.LoadContent(strContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[1] { strFileName });
				return false;
			}
		
			// ID of the config built by the previous row; a row whose ID cell is empty or repeats
			// this ID continues that config instead of starting a new one.
			ushort curid = 0;

			for(int i=0; i<oTxtTabFile.GetRowCount(); i++) {
				string __strID;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out __strID);
				UInt16 __ID = 0;		
				oTxtTabFile.GetUInt16(i, "ID", 0, out __ID);

				// An empty ID on the first row counts as an empty table and succeeds.
				if(__strID == "" && i==0) {
					m_bRealLoad = true;
					return true;
				}
			
				MoneyGiftCfg next_cfg = null;

				// IDs 5, empty, 5, 7, 5 on rows 0 to 4: row 0 creates 5, rows 1 and 2 continue it,
				// row 3 creates 7, and row 4 fails because 5 already exists, reported as row 7
				// (i+3).
				if((__strID != "" && (curid != __ID)) || i==0) {
					if (_GetMoneyGiftCfg(__ID) != null)
					{
						CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, __ID);
						return false;
					}
			
					next_cfg= new MoneyGiftCfg();
					next_cfg.m_wID = __ID;

					oTxtTabFile.GetUtf16String(i, "Icon", "", out next_cfg.m_strIcon);
					oTxtTabFile.GetUtf16String(i, "Name", "", out next_cfg.m_strName);
					oTxtTabFile.GetUInt32(i, "DropID", 0, out next_cfg.m_dwDropID);
					oTxtTabFile.GetUInt32(i, "PriceFen", 0, out next_cfg.m_dwPriceFen);
					oTxtTabFile.Getbyte(i, "DayRefresh", 0, out next_cfg.m_btDayRefresh);
					oTxtTabFile.GetUInt16(i, "BuyCount", 0, out next_cfg.m_wBuyCount);
					string strOpenTime;
					oTxtTabFile.GetUtf16StringWithoutEmpty(i, "OpenTime", "", out strOpenTime);
					// A bad time list aborts the load, but configs added on earlier rows stay in
					// m_oMapCfg while m_bRealLoad stays false.
					if(!StringUtility.ToArray(strOpenTime, '|', next_cfg.m_oOpenTime)) {
						CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::Load, Column name 'OpenTime' is error in Row {0}!", i+3);
						return false;
					}
					string strCloseTime;
					oTxtTabFile.GetUtf16StringWithoutEmpty(i, "CloseTime", "", out strCloseTime);
					if(!StringUtility.ToArray(strCloseTime, '|', next_cfg.m_oCloseTime)) {
						CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::Load, Column name 'CloseTime' is error in Row {0}!", i+3);
						return false;
					}
					oTxtTabFile.GetUInt16(i, "Level", 0, out next_cfg.m_wLevel);

					m_oMapCfg[next_cfg.m_wID] = next_cfg;
				}
				else {
					__ID = curid;
				}
			
				// Both branches end here so curid follows the config the current row belongs to.
				next_cfg = _GetMoneyGiftCfg(__ID);
				curid = next_cfg.m_wID;
			}		
		}
		else {
			// Without an index the whole dictionary is unmarshalled in one call.
			if(!HasTableAbstract) {
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, os)) {
					return false;
				}
			
				try {
					os.UnMarshal(m_oMapCfg);
				}
				catch(Exception) {
					CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::Load, Load file '{0}' fail, UnMarshal Error", new object[1] { strFileName });
					return false;
				}	
			}
			else {
				// Indexed full load: reads the index, then everything from the data start to the
				// end of the file, and decodes key-and-config pairs until the stream is exhausted.
				try {
					if(!_RealLoadTableAbstract(strFileName)) {
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// A 128-byte file whose data begins at offset 28 gives 100 bytes of records.
					uint dwDataBufLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataBufLen);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataBufLen) != dwDataBufLen) {
						CLogProcessor.Instance().LOG_CRI("MoneyGiftTableRoleTable::_RealLoad, Load file '{0}' fail", new object[1] {strFileName});
						return false;
					}
					while(!os.eos()) {
						ushort wMoneyGift = 0;
						MoneyGiftCfg cfg = new MoneyGiftCfg();
						os.UnMarshal(ref wMoneyGift);
						os.UnMarshal(cfg);
						// Records already fetched by a keyed read are kept, not replaced.
						if(!m_oMapCfg.ContainsKey(wMoneyGift)) {
							m_oMapCfg.Add(wMoneyGift, cfg);
						}
					}
				}
				catch(Exception) {
					CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[1] {strFileName});
					return false;
				}
			}

			if(m_oFileStream != null) {
				m_oFileStream.Close();
			}
		}

		m_bRealLoad = true;
		
		return true;
	}

	/// <summary>
	/// With bRealLoad false, parsing is deferred until the first lookup, GetAllMoneyGiftCfg or
	/// GetCount call.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if(bRealLoad) {
			return RealLoad();
		}

		return true;
	}

	/// <summary>
	/// Converts only from a tab source, loading it first if needed, and writes the result next to
	/// the real file name with ".bytes" appended.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile) {
			return false;
		}

		if(!m_bRealLoad && !RealLoad())
			return false;

		if(!HasTableAbstract) {
			COctetsStream oOs = m_oTableMgr.os;
			oOs.Clear();
			oOs.Marshal(m_oMapCfg);

			FileStream F_bytes = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, System.IO.FileAccess.Write);
			F_bytes.Write(oOs.Data(), 0, (int)oOs.Size());
			F_bytes.Flush();
			F_bytes.Close();
		}
		else {
			MoneyGiftTableAbstract oTableAbstract = new MoneyGiftTableAbstract();
			COctetsStream oData = m_oTableMgr.os;
			oData.Clear();
			FileStream f_bytes = null;

			// SortedDictionary yields keys in ascending order; each record holds its key followed
			// by its config, and its offset is measured from the start of the record data.
			foreach(KeyValuePair<ushort, MoneyGiftCfg> pair in m_oMapCfg) {
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = oData.Size();
				oData.Marshal(pair.Key);
				oData.Marshal(pair.Value);
				oOffsetInfo.m_dwSize = oData.Size() - oOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
			}

			// Header layout: a uint with the length of the rest of the header, a uint with the
			// data start offset, then key, offset and size for each record.
			COctetsStream oAbstractData = new COctetsStream();
			{
				uint dwZero = 0;
				oAbstractData.Marshal(dwZero);
				uint nPos2 = oAbstractData.Size();
				oAbstractData.Marshal(dwZero);
				foreach(KeyValuePair<ushort, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo) {
					oAbstractData.Marshal(pair.Key);
					oAbstractData.Marshal(pair.Value.m_dwOffset);
					oAbstractData.Marshal(pair.Value.m_dwSize);
				}
				// If the entries take 20 bytes, the size is 28 here, so the first word becomes 24
				// and the second 28, the file offset where the records begin.
				oAbstractData.Set(nPos2-4, oAbstractData.Size()-nPos2);
				oAbstractData.Set(nPos2, oAbstractData.Size());
				oAbstractData.PushBack(oData.Data(), oData.Size());	

				f_bytes = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, System.IO.FileAccess.Write);
				f_bytes.Write(oAbstractData.Data(), 0, (int)oAbstractData.Size());
				f_bytes.Flush();
				f_bytes.Close();
			}			
		}

		return true;
	}

	/// <summary>
	/// Checks the cache first; on a miss it runs a full load for tab or non-indexed tables, or
	/// reads only this key's record from an indexed file. It returns null when the key exists
	/// nowhere.
	/// </summary>
	public MoneyGiftCfg GetMoneyGiftCfg(ushort key)
	{
		MoneyGiftCfg mod;
		if(m_oMapCfg.TryGetValue(key, out mod)) {
			if(mod != null) {
				return mod;
			}
		}

		if(!HasTableAbstract || m_bIsTabFile) {
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return null;
				}
			}
		}
		else {
			if(!_LoadTableAbstract()) {
				return null;
			}
			TableAbstractOffsetInfo offsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo)) {
				return null;
			}
			// The result is ignored; the cache lookup below decides what is returned.
			_ReadLoadByKey(m_strRealFileName, key);
		}

		mod = null;
		m_oMapCfg.TryGetValue(key, out mod);

		return mod;
	}

	/// <summary>
	/// Reads the cache only and never triggers loading, so the parser can use it during a load to
	/// find duplicate IDs.
	/// </summary>
	private MoneyGiftCfg _GetMoneyGiftCfg(ushort key)
	{
		MoneyGiftCfg mod;
		if(!m_oMapCfg.TryGetValue(key, out mod))
		{
			return null;
		}
		
		return mod;
	}

	/// <summary>
	/// Forces a full load and returns the internal dictionary itself, so callers that change it
	/// change the table.
	/// </summary>
	public SortedDictionary<ushort, MoneyGiftCfg> GetAllMoneyGiftCfg()
	{
		if(!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode this counts index entries without decoding any records.
	/// </summary>
	public uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile) {
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}

			return (uint)m_oMapCfg.Count;
		}
		if(!_LoadTableAbstract()) {
			return 0;
		}
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

	public bool HasRealLoad {
		get{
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
	/// Reads size bytes at the data start plus the record offset; the record carries its own key,
	/// which overwrites oKey before the config is added.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey) {
		if(m_oTableAbstract == null) {
			return false;
		}

		if(m_oMapCfg.ContainsKey(oKey)) {
			return true;
		}

		TableAbstractOffsetInfo oOffsetInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo)) {
			return false;
		}

		try {
			COctetsStream oOs = m_oTableMgr.os;
			oOs.Clear();
			oOs.Resize(oOffsetInfo.m_dwSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset+(int)oOffsetInfo.m_dwOffset, oOs.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize) {
				CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_ReadLoadByKey, Load file '{0}' fail", new object[1] {strFilePath});
				return false;
			}

			MoneyGiftCfg oVal = new MoneyGiftCfg();
			oOs.UnMarshal(ref oKey);
			oOs.UnMarshal(oVal);
			m_oMapCfg.Add(oKey, oVal);
		}
		catch(Exception) {
			CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[2] {strFilePath, oKey});
			return false;
		}
		return true;
	}

	/// <summary>
	/// Cached after the first success; it applies only to binary files when HasTableAbstract is
	/// set, and it leaves the file open in m_oFileStream.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath) {
		if(m_oTableAbstract != null) {
			return true;
		}
		if(!HasTableAbstract) {
			return false;
		}
		if(m_bIsTabFile)
		{
			return false;
		}
		if(strFilePath == "")  {
			return false;
		}
		try {
			COctetsStream oAbstractData = m_oTableMgr.os;
			oAbstractData.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null) {
				return false;
			}

			uint dwBeginPos = 0;
			MoneyGiftTableAbstract oTableAbstract = new MoneyGiftTableAbstract();
			oAbstractData.Clear();
			oAbstractData.Resize(4);
			// The first 4 bytes give the length of the rest of the header, which is read next
			// starting at offset 4.
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, oAbstractData.Data(), 0, 4) != 4) {
				CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_LoadTableAbstract4, Load file '{0}' fail", new object[1] {strFilePath});
				return false;
			}
			
			uint bufferLen = 0;
			oAbstractData.UnMarshal(ref bufferLen);
			oAbstractData.Clear();
			oAbstractData.Resize(bufferLen);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos+4, oAbstractData.Data(), 0, (int)bufferLen) != bufferLen) {
				CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_LoadTableAbstract5, Load file '{0}' fail", new object[1] {strFilePath});
				return false;
			}
			
			oAbstractData.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while(!oAbstractData.eos()) {
				ushort oKey = 0;
				TableAbstractOffsetInfo oVal = new TableAbstractOffsetInfo();
				oAbstractData.UnMarshal(ref oKey);
				oAbstractData.UnMarshal(ref oVal.m_dwOffset);
				oAbstractData.UnMarshal(ref oVal.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oVal);
			}

			m_oTableAbstract = oTableAbstract;
		}
		catch(Exception) {
			CLogProcessor.Instance().LOG_CRI("MoneyGiftTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[1] {strFilePath});
				return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream kept open for keyed reads; later keyed reads have no stream to read
	/// from.
	/// </summary>
	public void UnInit() {
		if(m_oFileStream != null) {
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public MoneyGiftTableAbstract TableAbstract
	{
		get {
			return m_oTableAbstract;
		}
	}
}
