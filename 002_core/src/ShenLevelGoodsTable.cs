/*
 * Loads a table of LevelGoodsCfg records keyed by a ushort level from a tab-separated text file or
 * a binary octets file, and can write a text-loaded table back out as binary. Load only stores the
 * manager, reader and name; the actual read is deferred until RealLoad or a getter needs data.
 * Each load first tries the given name, then the name with the manager's suffix inserted. When the
 * static HasTableAbstract is set, the binary file begins with a key-to-offset index, so single
 * records can be read on demand from a file stream that stays open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class ShenLevelGoodsTable
{
    private CTableMgr  m_oTableMgr;
    /// <summary>
    /// Holds every record loaded so far, ordered by level, so CreateOctetsFile writes records in
    /// ascending key order.
    /// </summary>
    private SortedDictionary<ushort , LevelGoodsCfg> m_oMapCfg = new SortedDictionary<ushort , LevelGoodsCfg> ();
	private string     m_strFileName;
	/// <summary>
	/// The name that actually loaded, either the plain name or the suffixed one; CreateOctetsFile
	/// appends ".bytes" to it.
	/// </summary>
	private string     m_strRealFileName;
	/// <summary>
	/// Once true, _RealLoad returns true at once for any file name, so the whole table is never
	/// read twice.
	/// </summary>
	private bool       m_bRealLoad;
	private bool       m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;

    //////////////////////////////////////////////////////得到tableAbstract的手写部分//////////////////////////
	private FileStream m_oFileStream;
	private ShenLevelGoodsTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so it picks the binary layout for every instance at once, for both reading and
	/// CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;
    
    /// <summary>
    /// Same name fallback as RealLoad, but it only reads the index, not the records.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string st = "";
		int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0) {
			if (m_strFileName.Substring(iPos+1) == "bytes")
            {
				int iPos2 = m_strFileName.Substring(0,iPos).LastIndexOf('.');
                if (iPos2 >= 0) {
					iPos = iPos2;
                }
            }
			st = m_strFileName.Substring(0,iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +  m_strFileName.Substring(iPos);
        }
        else {
			st = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(st)) {
			m_strRealFileName = st;
			return true;
		}
        return false;
    }

    /// <summary>
    /// Name fallback, for example with suffix "x": "a.txt.bytes" becomes "a_x.txt.bytes" (a
    /// trailing "bytes" extension steps back one more dot), "a.txt" becomes "a_x.txt", and "a"
    /// becomes "a_x".
    /// </summary>
    public bool RealLoad()
    {
		if (_RealLoad(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}

		string st = "";
		int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0) {
			if (m_strFileName.Substring(iPos+1) == "bytes")
            {
				int iPos2 = m_strFileName.Substring(0,iPos).LastIndexOf('.');
                if (iPos2 >= 0) {
					iPos = iPos2;
                }
            }
			st = m_strFileName.Substring(0,iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +  m_strFileName.Substring(iPos);
        }
        else {
			st = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(st)) {
			m_strRealFileName = st;
			return true;
		}
        return false;
    }

    /// <summary>
    /// Reports nothing until an index has been read; in index mode Total counts indexed keys and
    /// Loaded counts records read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
		if (m_oTableAbstract == null) {
			return;
		}

		if (HasTableAbstract) {
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " " + "Loaded=" + m_oMapCfg.Count +  "\n");
		}
		else {
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
		}
    }  

	/// <summary>
	/// Returns true with an empty table when the first row has no Level; binary data goes through
	/// the manager's shared stream, which is cleared first.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad) {
			return true;
		}
		
		if (strFileName == "") {
			return false;
		}
		
		if (!m_bIsTabFile)
        {
			if (!HasTableAbstract) {
				// The shared stream is cleared and refilled here, so its earlier contents are gone
				// after this call.
				COctetsStream oos = m_oTableMgr.os;
				oos.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oos))  {
					return false;
				}
				
				try
				{
					oos.UnMarshal(m_oMapCfg);
				}
				catch (Exception e)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			else {
				//加载手写的索引数据
				try
				{
					if (!_RealLoadTableAbstract(strFileName)) {
						return false;
					}

					COctetsStream oos = m_oTableMgr.os;
					oos.Clear();

					// Record data runs from the index's begin offset to the end of the file and is
					// read in one block.
					uint SizeToLoad =(uint) m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					oos.Clear();
					oos.Resize(SizeToLoad);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oos.Data(), 0, (int)SizeToLoad) != SizeToLoad)
                    {
						OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTableRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
                        return false;
                    }
					
					while(!oos.eos()) {
						ushort key = 0;
						LevelGoodsCfg value = new LevelGoodsCfg();
						oos.UnMarshal(ref key);
						oos.UnMarshal(value);
						// Keys that were already read lazily through _ReadLoadByKey keep their
						// existing object, and a repeated key in the data keeps its first record.
						if (!m_oMapCfg.ContainsKey(key)) {
							m_oMapCfg.Add(key, value);
						}
					}
				}
				catch (Exception e)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			
			if (m_oFileStream != null) {
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
        }
        
		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			return false;
		}

		OBBENOR.TxtTabFile TabFile = new OBBENOR.TxtTabFile(false);
		if (!TabFile.LoadContent(strFileContent))
		{
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
			return false;
		}

        // Rows that repeat the previous row's Level, or leave it empty, count as continuation rows
        // of the same record and read no fields.
        ushort LastKey = 0;

		for (int i = 0; i < TabFile.GetRowCount(); ++i)
		{
			string sKeyStr;
			TabFile.GetUtf16StringWithoutEmpty(i, "Level", "", out sKeyStr);
			ushort Key = 0;
			TabFile.GetUInt16(i, "Level", 0, out Key);
			if( "" == sKeyStr && 0 == i) {
				m_bRealLoad = true;
				return true;
			}

			LevelGoodsCfg cfg = null;

            // A new record starts at row 0 or at a non-empty Level that differs from the row
            // before; the same key appearing again after another key is reported as a duplicate
            // and fails the load.
            if ((sKeyStr != "" && LastKey != Key) || 0 == i) {
				if (null != _GetLevelGoodsCfg(Key))	{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::Load, Error in line {0}, Key '{1}' already exists!",i + 3,Key);
					return false;
				}
				cfg = new LevelGoodsCfg();
				cfg.m_wLevel = Key;
				TabFile.GetUInt32(i, "DropID", 0, out cfg.m_dwDropID);
				TabFile.GetUInt32(i, "Price", 0, out cfg.m_dwPrice);
				TabFile.GetUInt32(i, "LimitedMinutes", 0, out cfg.m_dwLimitedMinutes);
				m_oMapCfg[cfg.m_wLevel] = cfg;
			}
            else
                Key = LastKey;
			
			cfg = _GetLevelGoodsCfg(Key);
			LastKey = cfg.m_wLevel;
		}

		m_bRealLoad = true;
		return true;
	}

    /// <summary>
    /// With bRealLoad false this only stores its arguments and returns true; the file is read later
    /// by the first getter that needs it.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr  = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Only a table loaded from a tab file can be written; it is loaded first if needed.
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

		if (!HasTableAbstract) {
			COctetsStream oos = m_oTableMgr.os;
			oos.Clear();
			oos.Marshal(m_oMapCfg);
			FileStream oFile = new FileStream(m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);
			oFile.Write(oos.Data(), 0, (int)oos.Size());
			oFile.Flush();
			oFile.Close();
		}
		else {
			// Index layout: a uint holding the byte count of the rest of the index, a uint holding
			// the offset where record data starts, one (key, offset, size) entry per record, then
			// the records themselves.
			ShenLevelGoodsTableAbstract Abstract = new ShenLevelGoodsTableAbstract();

			COctetsStream oos = m_oTableMgr.os;
			oos.Clear();
			//2, 用一个文件把所有的存储起来
			FileStream oFile = null;
			{
				foreach(KeyValuePair<ushort,LevelGoodsCfg> it in m_oMapCfg)
				{
					TableAbstractOffsetInfo OffsetInfo = new TableAbstractOffsetInfo();
					// Offsets are relative to the start of the record data, not to the start of
					// the file.
					OffsetInfo.m_dwOffset = oos.Size();
					oos.Marshal(it.Key);
					oos.Marshal(it.Value);
					OffsetInfo.m_dwSize = (oos.Size() - OffsetInfo.m_dwOffset);
					Abstract.m_oMapKey2OffsetInfo[it.Key] = OffsetInfo;
				}
			}

			{
				COctetsStream ostAbstractData = new COctetsStream();
				{
					uint PlaceHolder = 0;
					//这占位子 以后一起合并为一个OctetsStream来组织
					ostAbstractData.Marshal(PlaceHolder);
					{
						// PlaceHolder2 marks the second uint, and PlaceHolder2-4 marks the first.
						uint PlaceHolder2 = ostAbstractData.Size();

						ostAbstractData.Marshal(PlaceHolder);

						foreach(KeyValuePair<ushort, TableAbstractOffsetInfo> it in Abstract.m_oMapKey2OffsetInfo)
						{				
							ostAbstractData.Marshal(it.Key);
							ostAbstractData.Marshal(it.Value.m_dwOffset);
							ostAbstractData.Marshal(it.Value.m_dwSize);
						}

						// If the index entries take N bytes, the first uint becomes 4+N and the
						// second becomes 8+N; 8+N is the header's full length and therefore where
						// the records begin.
						ostAbstractData.Set(PlaceHolder2-4, (System.UInt32)(ostAbstractData.Size() - PlaceHolder2) );
						ostAbstractData.Set(PlaceHolder2, (System.UInt32)(ostAbstractData.Size() ));

						ostAbstractData.PushBack(oos.Data(), oos.Size());

						oFile = new FileStream(m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);
						oFile.Write(ostAbstractData.Data(), 0, (int)ostAbstractData.Size());
						oFile.Flush();
						oFile.Close();
					}
				}
			}
		}
        return true;
    }

    /// <summary>
    /// A cached hit returns at once; otherwise it loads the whole table, or in index mode reads
    /// just this key's record, and returns null when the key is absent.
    /// </summary>
    public LevelGoodsCfg GetLevelGoodsCfg(ushort key)
    {
        LevelGoodsCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
        {
            return cfg;
        }

		if (!HasTableAbstract || m_bIsTabFile) {
			if (!m_bRealLoad && !RealLoad()) {
				return null;
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return null;
			}
			
			TableAbstractOffsetInfo OffsetInfo = null;

			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out OffsetInfo)) {
				return null;
			}
			// Reads the record into m_oMapCfg; the map lookup below picks it up.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    /// <summary>
    /// Looks only at records already in memory and never triggers a load; used while parsing the
    /// tab file.
    /// </summary>
    private LevelGoodsCfg _GetLevelGoodsCfg(ushort key)
    {
        LevelGoodsCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }

        return cfg;
    }

    /// <summary>
    /// Returns the live map, not a copy; in index mode a full load is needed first to fill it.
    /// </summary>
    public SortedDictionary<ushort, LevelGoodsCfg> GetAllLevelGoodsCfg()
    {
		if (!m_bRealLoad && !RealLoad()) {
			return null;
		}
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode the count comes from the index, so no record has to be loaded.
    /// </summary>
    public uint GetCount()
    {
		if (!HasTableAbstract || m_bIsTabFile) {
			if (!m_bRealLoad && !RealLoad()) {
				return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else {
			if (!_LoadTableAbstract()) {
				return 0;
			}
			
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
    }

    public bool HasRealLoad
    {
        get { return this.m_bRealLoad; }
    }

	public string GetFileName() {
		return m_strFileName;
    }

	public string GetRealFileName() {
		return m_strRealFileName;
    }

	/// <summary>
	/// Each record is stored as its key followed by its value, so the key is read back before the
	/// value.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey) {
		if (m_oTableAbstract == null) {
			return false;
		}
		
		if (m_oMapCfg.ContainsKey(oKey)) {
			return true;
		}
		
		TableAbstractOffsetInfo OffsetInfo = null;
		
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out OffsetInfo)) {
        	return false;
        }
		
		try
		{
			COctetsStream oos = m_oTableMgr.os;
			oos.Clear();

			oos.Resize(OffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + OffsetInfo.m_dwOffset), oos.Data(), 0, (int)OffsetInfo.m_dwSize) != OffsetInfo.m_dwSize) {
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_ReadLoadByKey, Load file '{0}' fail",strFilePath);
				return false;
			}
			
			LevelGoodsCfg v = new LevelGoodsCfg();
			// This overwrites oKey with the key stored in the file, which is the key used by the
			// Add below.
			oos.UnMarshal(ref oKey);
			oos.UnMarshal(v);
			
			m_oMapCfg.Add(oKey, v);
        }
		catch (Exception e)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the first uint N, then the next N bytes, which hold the begin-data offset followed by
	/// (key, offset, size) entries until the stream ends.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath) {
		if (m_oTableAbstract != null) {
			return true;
		}
		
		if (!HasTableAbstract) {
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
			COctetsStream oos = m_oTableMgr.os;
			oos.Clear();

			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			// When the open fails, m_oTableAbstract stays null, so a later call tries again.
			if (m_oFileStream == null) {
				return false;
			}

			uint iBeginOffset = 0;
			ShenLevelGoodsTableAbstract Abstract = new ShenLevelGoodsTableAbstract();

			oos.Clear();
			oos.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)iBeginOffset, oos.Data(), 0, 4) != 4) {
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);
				return false;
			}
			
			uint Size = 0;
			oos.UnMarshal(ref Size);

			oos.Clear();
			oos.Resize(Size);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)iBeginOffset + 4, oos.Data(), 0, (int)Size) != Size) {
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
				return false;
			}
			oos.UnMarshal(ref Abstract.m_dwBeginDataOffset);

			while(!oos.eos ()) {
				ushort key = new ushort();
				TableAbstractOffsetInfo OffsetInfo = new TableAbstractOffsetInfo();
				oos.UnMarshal(ref key);
				oos.UnMarshal(ref OffsetInfo.m_dwOffset);
				oos.UnMarshal(ref OffsetInfo.m_dwSize);

				Abstract.m_oMapKey2OffsetInfo.Add(key, OffsetInfo);
			}
			m_oTableAbstract = Abstract;
        }
		catch (Exception e)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Releases the stream kept open for lazy reads; loaded records stay in the map.
	/// </summary>
	public void UnInit() {
		if (m_oFileStream != null) {
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public ShenLevelGoodsTableAbstract TableAbstract
	{
		get { return this.m_oTableAbstract; }
	}


    /// <summary>
    /// In-memory form of the binary index: where record data starts in the file, and each key's
    /// offset and size within that data.
    /// </summary>
    public class ShenLevelGoodsTableAbstract
    {
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort , TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort , TableAbstractOffsetInfo> ();
    }
}
