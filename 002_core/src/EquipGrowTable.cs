/*
 * Loads a table of EquipGrowCfg records keyed by ushort, from either a tab-separated text file or
 * a binary ".bytes" file, and can write the binary form back out. Load stores the reader and
 * settings, and RealLoad runs either at once or on first access. RealLoad tries the given name and
 * then a suffixed variant, and _RealLoad fills m_oMapCfg. When the static HasTableAbstract flag is
 * set and the source is binary, the file starts with a key-to-offset index. _RealLoadTableAbstract
 * reads only that index and keeps the stream open, so GetEquipGrowCfg can fetch single records
 * through _ReadLoadByKey; UnInit closes that stream.
 */
using OBBENOR;
using System.IO;

public class EquipGrowTable
{
	/// <summary>
	/// Fills m_oMapCfg from one file path, returns false on any read or parse failure, and leaves
	/// m_bRealLoad unset in that case so a later call can retry.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		// Once a load has succeeded, further calls do nothing, so every getter can call RealLoad
		// freely.
		if(m_bRealLoad){
			return true;
		}
		if(strFileName == ""){
			return false;
		}

		if(!m_bIsTabFile){
			if(!HasTableAbstract){
				// The table manager's os buffer is a shared scratch stream, so it is cleared
				// before each use and its contents do not survive between calls.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, os)){
					return false;
				}
				try{
					// Without an index, the binary file is the whole map marshalled in one piece,
					// the form written by CreateOctetsFile when HasTableAbstract is false.
					os.UnMarshal(m_oMapCfg);
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else{
				try{
					if(!_RealLoadTableAbstract(strFileName)){
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Data records start right after the index header, so everything from
					// m_dwBeginDataOffset to the end of the file is read in one block.
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataSize);
					if (m_pFileReader.ReadFile (m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data (), 0, (int)dwDataSize) != dwDataSize) {
						CLogProcessor.Instance().LOG_CRI ("EquipGrowTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Each record is a key followed by its EquipGrowCfg; if a key repeats, the
					// first copy is kept and later ones are dropped without error.
					while(!os.eos()){
						ushort oKey = 0;
						EquipGrowCfg rec = new EquipGrowCfg();
						os.UnMarshal(ref oKey);
						os.UnMarshal(rec);
						if(!m_oMapCfg.ContainsKey(oKey)){
							m_oMapCfg.Add(oKey, rec);
						}
					}
				}
				catch(System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// After a full load the stream opened for the index is no longer needed.
			if(m_oFileStream != null){
				m_oFileStream.Close();
			}
		}
		else{
			string strTabContent = m_pFileReader.ReadFile(strFileName);
			if (strTabContent == null || strTabContent.Equals(string.Empty)) {
				return false;
			}

			TxtTabFile oTabFile = new TxtTabFile(false);
			if(!oTabFile.LoadContent(strTabContent)) {
				CLogProcessor.Instance().LOG_CRI ("Load file '{0}' fail", strFileName);
				return false;
			}
			ushort nPreKey = 0;
			int line;
			for (line = 0; line < oTabFile.GetRowCount(); line++){
				string EquipQuality;
				bool ret = oTabFile.GetUtf16StringWithoutEmpty(line, "EquipQuality", "", out EquipQuality);
				ushort lEquipQuality;
				ret = oTabFile.GetUInt16(line, "EquipQuality", 0, out lEquipQuality);

				// An empty key on the first row means the table has no rows, and the load still
				// succeeds with an empty map.
				if(EquipQuality == "" && (0 == line)){
					break;// load finished
				}
				EquipGrowCfg oEquipGrowCfg = null;
				// A row starts a new record when it has a key that differs from the previous row's
				// key, and row 0 always does. Other rows, such as one with an empty key or the
				// same key again, continue the previous record and add no fields. Example: keys 1,
				// "", 2, 2 create records 1 and 2, and rows 1 and 3 are continuations.
				if((EquipQuality != "" && nPreKey != lEquipQuality) || (line == 0)){
					// A key seen again after a different key has come between is a duplicate, and
					// the whole load fails.
					if(_GetEquipGrowCfg(lEquipQuality) != null){
						CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3, lEquipQuality);
						return false;
					}
					oEquipGrowCfg = new EquipGrowCfg();

					oEquipGrowCfg.m_wEquipQuality = lEquipQuality;
					oTabFile.GetUInt32(line, "QualityExp", 0, out oEquipGrowCfg.m_dwQualityExp);
					m_oMapCfg[oEquipGrowCfg.m_wEquipQuality] = oEquipGrowCfg;
				} else {
					lEquipQuality = nPreKey;
				}

				// For continuation rows this returns the record started earlier, which keeps
				// nPreKey on that record's key.
				oEquipGrowCfg = _GetEquipGrowCfg(lEquipQuality);
				nPreKey = oEquipGrowCfg.m_wEquipQuality;
			}
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Only stores the manager, reader, file name and format. With bRealLoad false, the file is
	/// read lazily by the first getter that needs it.
	/// </summary>
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if(bRealLoad){
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Builds the binary ".bytes" file from a tab-file source, named after the file that actually
	/// loaded. It returns false when the source is not a tab file.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad ()) {
					return false;
				}
			}
			if (!EquipGrowTable.HasTableAbstract) {
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				os.Marshal(m_oMapCfg);
				FileStream stream = new FileStream(m_strRealFileName + ".bytes" ,FileMode.Create,FileAccess.Write);
				stream.Write(os.Data(), 0, (int)os.Size());
				stream.Flush();
				stream.Close();
			}else {
				EquipGrowTableAbstract oTableAbstract = new EquipGrowTableAbstract();
				COctetsStream oTableOctets = m_oTableMgr.os;
				oTableOctets.Clear();
				
				FileStream stream = null;
				
				// Each record is written as its key followed by its value into the data block. Its
				// offset, relative to the start of that block, and its byte size are remembered
				// for the index.
				foreach (var item in m_oMapCfg) {
					TableAbstractOffsetInfo offset = new TableAbstractOffsetInfo();
					offset.m_dwOffset = oTableOctets.Size();
					oTableOctets.Marshal(item.Key);
					oTableOctets.Marshal(item.Value);
					offset.m_dwSize = oTableOctets.Size() - offset.m_dwOffset;
					oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = offset;
				}
				COctetsStream os = new COctetsStream();
				{
					// The header holds a head-size field, the data-start field and then one key,
					// offset and size entry per record. Both leading fields start as placeholders
					// and are patched once the entries are written.
					uint nZero = 0;
					os.Marshal(nZero);
					uint nHeadFieldOffset = os.Size();
					os.Marshal(nZero);
					foreach (var item in oTableAbstract.m_oMapKey2OffsetInfo) {
						os.Marshal(item.Key);
						os.Marshal(item.Value.m_dwOffset);
						os.Marshal(item.Value.m_dwSize);
					}
					// The first field gets the byte count from the data-start field to the end of
					// the header, which is exactly what _RealLoadTableAbstract reads after it. The
					// data-start field gets the full header length, where the data block begins.
					os.Set( nHeadFieldOffset - 4, (os.Size() - nHeadFieldOffset));
					os.Set(nHeadFieldOffset, os.Size());
					os.PushBack(oTableOctets.Data(), oTableOctets.Size());

					stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					stream.Write(os.Data(), 0, (int)os.Size());
					stream.Flush();
					stream.Close();
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The cache is checked first. On a miss, non-index mode loads the whole table, while index
	/// mode reads the index and then only this key's record. Null comes back when the key is absent
	/// or loading fails.
	/// </summary>
	public EquipGrowCfg GetEquipGrowCfg(ushort key)
	{
		{
			EquipGrowCfg formattemp = null;
			if (m_oMapCfg.TryGetValue (key, out formattemp) && formattemp != null) {
				return formattemp;
			}
		}
		if(!HasTableAbstract || m_bIsTabFile){
			if(!m_bRealLoad)
			{
				if(!RealLoad ()){
					return null;
				}
			}
		}
		else{
			if(!_LoadTableAbstract ()){
				return null;
			}
			TableAbstractOffsetInfo oTableOffset = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableOffset)){
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		EquipGrowCfg ret= null;
		m_oMapCfg.TryGetValue (key, out ret);
		return ret;
	}

	private EquipGrowCfg _GetEquipGrowCfg(ushort key)
	{
		EquipGrowCfg ret = null;
		if(!m_oMapCfg.TryGetValue (key, out ret)){
			return null;
		}
		return ret;
	}

	/// <summary>
	/// Returns the live map rather than a copy, so changes made by callers change the table itself.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<ushort, EquipGrowCfg> GetAllEquipGrowCfg()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad ()){
				return null;
			}
		}
		return m_oMapCfg;
	}
	
	/// <summary>
	/// In index mode this counts index entries, including records not read yet, rather than records
	/// in memory.
	/// </summary>
	public uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile){
			if(!m_bRealLoad){
				if(!RealLoad ()){
					return 0;
				}
			}
			return (uint)m_oMapCfg.Count;
		}
		if(!_LoadTableAbstract()){
			return 0;
		}
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
	/// Static, so one setting selects index or plain binary format for every table of this type,
	/// both when reading and when writing.
	/// </summary>
	static public bool HasTableAbstract = false;

	/// <summary>
	/// Mirrors RealLoad's fallback naming, but reads only the index.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName)){
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strNewFileName = "";
		int nExtPos = m_strFileName.LastIndexOf ('.');
		if (nExtPos >= 0) {
			if(m_strFileName.Substring(nExtPos+1) == "bytes"){
				int nExt2Pos = m_strFileName.Substring(0, nExtPos).LastIndexOf('.');
				if(nExt2Pos >= 0){
					nExtPos = nExt2Pos;
				}
			}
			
			// Example with suffix "en": "equip.tab.bytes" becomes "equip_en.tab.bytes", because a
			// trailing "bytes" extension moves the insertion point to the previous dot.
			// "equip.txt" becomes "equip_en.txt".
			strNewFileName = m_strFileName.Substring (0, nExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring (nExtPos);
		} else {
			// A name with no dot just gets the suffix appended, for example "equip" becomes
			// "equip_en".
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoadTableAbstract(strNewFileName)){
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}
	
	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName)){
			// m_strRealFileName records which name succeeded, and CreateOctetsFile uses it to name
			// its output.
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strNewFileName = "";
		int nExtPos = m_strFileName.LastIndexOf ('.');
		if (nExtPos >= 0) {
			if(m_strFileName.Substring(nExtPos+1) == "bytes"){
				int nExt2Pos = m_strFileName.Substring(0, nExtPos).LastIndexOf('.');
				if(nExt2Pos >= 0){
					nExtPos = nExt2Pos;
				}
			}
			
			strNewFileName = m_strFileName.Substring (0, nExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring (nExtPos);
		} else {
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoad(strNewFileName)){
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Appends a line only after an index has been read. In index mode it shows both the indexed
	/// total and the records loaded so far.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null) {
			return;
		}
		if (HasTableAbstract) {
			sb.Append ("FileName=" + m_strFileName + " Total=" + 
			           m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString () + " Loaded=" + 
			           m_oMapCfg.Count.ToString () +"\n");
		} else {
			sb.Append ("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString () + "\n");
		}
	}
	
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (m_oTableAbstract == null) {
			return false;
		}
		if(m_oMapCfg.ContainsKey(oKey)){
			return true;
		}
		TableAbstractOffsetInfo oOffset = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffset)){
			return false;
		}
		
		try{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oOffset.m_dwSize);
			// The record's offset is relative to the data block, so the data start from the header
			// is added to get its file position.
			if (m_pFileReader.ReadFile (m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffset.m_dwOffset), os.Data (), 0, (int)oOffset.m_dwSize) != oOffset.m_dwSize) {
				CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			EquipGrowCfg rec = new EquipGrowCfg();
			// The stored bytes begin with the key, so reading them overwrites oKey with the key
			// saved in the file.
			os.UnMarshal(ref oKey);
			os.UnMarshal(rec);
			m_oMapCfg.Add(oKey, rec);
		}
		catch(System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Once an index is held, later calls return true whatever path is given.
		if (m_oTableAbstract != null) {
			return true;
		}
		if(!HasTableAbstract){
			return false;
		}
		if(m_bIsTabFile){
			return false;
		}
		if(strFilePath == ""){
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays open after this method so that later records can be read on demand;
			// UnInit or a full load closes it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null){
				return false;
			}
			uint dwPos = 0;
			EquipGrowTableAbstract oTableAbstract = new EquipGrowTableAbstract();
			
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile (m_oFileStream, (int)(dwPos), os.Data (), 0, 4) != 4) {
				CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			uint dwHeadSize = 0;
			// The first field gives the length of the rest of the header, which is then read in
			// one block starting just after it.
			os.UnMarshal(ref dwHeadSize);
			
			os.Clear();
			os.Resize(dwHeadSize);
			if (m_pFileReader.ReadFile (m_oFileStream, (int)(dwPos + 4), os.Data (), 0, (int)dwHeadSize) != dwHeadSize) {
				CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			
			// Index entries fill the rest of the header block. A duplicate key makes the
			// dictionary Add throw, which the catch reports as a load failure.
			while(!os.eos()){
				ushort oKey = 0;
				TableAbstractOffsetInfo oTableOffset = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref oTableOffset.m_dwOffset);
				os.UnMarshal(ref oTableOffset.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add (oKey, oTableOffset);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch(System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI ("EquipGrowTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	// if has call _RealLoadTableAbstract, Must Call UnInit to close file
	public void UnInit()
	{
		if(m_oFileStream != null){
			m_pFileReader.CloseFile (m_oFileStream);
			m_oFileStream = null;
		}
	}
	/// <summary>
	/// Null until an index has been read.
	/// </summary>
	public EquipGrowTableAbstract TableAbstract {
		get {
			return m_oTableAbstract;
		}
	}

	public class EquipGrowTableAbstract {
		public uint m_dwBeginDataOffset;
		public System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo>();
	};

	System.Collections.Generic.SortedDictionary<ushort,EquipGrowCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort,EquipGrowCfg>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;	//是否已经真实地加载文件了
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private System.IO.FileStream m_oFileStream;
	private EquipGrowTableAbstract m_oTableAbstract;
}
