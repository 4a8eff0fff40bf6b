/*
 * Loads MapLogicCfg records keyed by EMapType into a sorted dictionary, either by parsing a
 * tab-separated text table or by unmarshalling a binary octets file, and can write that binary
 * file from the parsed text. The static HasTableAbstract switch picks the binary layout: one
 * marshalled dictionary, or an index header of key, offset and size entries followed by the
 * records. The indexed layout lets GetMapLogicCfg read one record at a time through the file
 * stream that the index read leaves open. Load only stores its arguments unless asked to load at
 * once, and the getters load lazily on first use. Each read and write clears the table manager's
 * shared octets stream first, so nothing here relies on its contents between calls.
 */
using OBBENOR;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MapLogicCfgTable {
    /// <summary>
    /// Index read from the head of a binary file: where the record data starts and, for each key,
    /// the record's offset from that start and its byte size.
    /// </summary>
    public class MapLogicCfgTableAbstract {
        /// <summary>
        /// Absolute file position of the first record byte; equals the total header length written
        /// by CreateOctetsFile.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<EMapType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EMapType, TableAbstractOffsetInfo>();
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns true without reading again.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Selects the text-table path; when false the file is read as binary octets.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by the index read and kept open for later per-key reads; closed after a full binary
    /// load or by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private MapLogicCfgTableAbstract m_oTableAbstract;
    /// <summary>
    /// Loaded records. In index mode keys are added one at a time, so this may hold only part of
    /// the table.
    /// </summary>
    private SortedDictionary<EMapType, MapLogicCfg> m_oMapCfg = new SortedDictionary<EMapType, MapLogicCfg>();
	
	/// <summary>
	/// Shared by all instances; selects the indexed binary layout both for reading and for
	/// CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;
	/// <summary>
	/// Reads the binary index, trying the configured file name first and then the suffixed variant
	/// built the same way as in RealLoad. The name that worked is kept for later per-key reads.
	/// </summary>
	private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            // For a name ending in ".bytes" the suffix goes before the earlier extension: with
            // suffix "s", "map.txt.bytes" becomes "map_s.txt.bytes", while "map.bytes" becomes
            // "map_s.bytes" because there is no second dot.
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos2 >= 0)
                {
                    dotPos = dotPos2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            // Without any dot the suffix is appended, so "map" becomes "map_s".
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same fallback: the configured name, then the suffixed name.
    /// m_strRealFileName records which one loaded, and CreateOctetsFile names its output after it.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";        
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if( m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if( dotPos2 >= 0 )
                {
                    dotPos = dotPos2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        { 
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends a one-line summary. Nothing is written until an index has been read; in index mode
    /// the line shows how many of the indexed keys are loaded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb) {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if( HasTableAbstract )
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

	/// <summary>
	/// Loads every record from the given file. Returns true at once if already loaded and false for
	/// an empty name; a failed read or unmarshal returns false and leaves m_bRealLoad unset.
	/// </summary>
	public bool _RealLoad( string strFileName) {
        if (m_bRealLoad) {
            return true;
        }
        if (strFileName == "") {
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
                    CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: the index must be read first to learn where the data starts;
                    // if it was read earlier, that index and its open stream are reused.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start to the end of the file is read at once. For
                    // example, a 1000-byte file whose data starts at 40 gives a 960-byte buffer.
                    uint dwOctetsDataSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwOctetsDataSize);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwOctetsDataSize) != dwOctetsDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("MapLogicCfgTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records lie back to back as key then value. A key already present, such as
                    // one fetched earlier by a per-key read, keeps its existing object.
                    while (!os.eos())
                    {
                        EMapType oKey = EMapType.EMT_HOME;
                        MapLogicCfg C = new MapLogicCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(C);

                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, C);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Closes the stream left open by the index read, if there is one.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: an empty or unreadable file counts as failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty)) {
            return false;
        }
        
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent)) {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record that the previous row belonged to.
        EMapType eLastMapType = EMapType.EMT_HOME;
        for (int k = 0; k < oTxtTabFile.GetRowCount(); k++)
        {
            string strMapType;
            oTxtTabFile.GetUtf16StringWithoutEmpty(k, "MapType", "", out strMapType);
            EMapType eMapType = EMapType.EMT_HOME;
            // A MapType that does not parse is silently ignored, and the row is treated as
            // EMT_HOME.
            if (strMapType != "") {
                try {
                    eMapType = (EMapType)Enum.Parse(typeof(EMapType), strMapType);
                } catch (Exception) {
                }
            }
            // An empty MapType on the first row ends loading with success and no records.
            if (strMapType == "" && k == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            MapLogicCfg C = null;
            // A row starts a new record when its MapType is set and differs from the previous
            // row's, or when it is the first row. Other rows are continuations of the last record
            // and add no fields. For MapType rows X, empty, Y, rows 0 and 2 create records and row
            // 1 joins X.
            if ((strMapType != "" && eLastMapType != eMapType) || k == 0)
            {
                if (_GetMapLogicCfg(eMapType) != null)
                {
                    // A key repeated on a non-consecutive row fails the whole load; the logged
                    // line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::Load, Error in line {0}, Key '{1}' already exists!", k + 3, eMapType);
                    return false;
                }

                C = new MapLogicCfg();
                C.m_eMapType = eMapType;
                oTxtTabFile.GetBoolean(k, "IsOnLineScene", false, out C.m_bIsOnLineScene);
                oTxtTabFile.GetBoolean(k, "IsRoomScene", false, out C.m_bIsRoomScene);
                oTxtTabFile.GetBoolean(k, "IsArenaScene", false, out C.m_bIsArenaScene);
                oTxtTabFile.GetBoolean(k, "ResetAiState", false, out C.m_bResetAiState);
                oTxtTabFile.GetBoolean(k, "CreateLocalHero", false, out C.m_bCreateLocalHero);
                oTxtTabFile.GetBoolean(k, "CreateMultiLocalHero", false, out C.m_bCreateMultiLocalHero);
                oTxtTabFile.GetBoolean(k, "ResetSpAfterEnterScene", false, out C.m_bResetSpAfterEnterScene);
                oTxtTabFile.GetBoolean(k, "SetLocalFactionID", false, out C.m_bSetLocalFactionID);
                oTxtTabFile.GetBoolean(k, "ChangeHeroOnDeadClient", false, out C.m_bChangeHeroOnDeadClient);
                oTxtTabFile.GetBoolean(k, "ChangeHeroOnDeadServer", false, out C.m_bChangeHeroOnDeadServer);
                oTxtTabFile.GetBoolean(k, "NoHitBack", false, out C.m_bNoHitBack);
                oTxtTabFile.GetBoolean(k, "SyncAiState", false, out C.m_bSyncAiState);
                oTxtTabFile.GetBoolean(k, "SyncSelfPosition", false, out C.m_bSyncSelfPosition);				
                oTxtTabFile.GetBoolean(k, "UpdateUnitAccountName", false, out C.m_bUpdateUnitAccountName);
                oTxtTabFile.GetBoolean(k, "ChangeHeroByLowHp", false, out C.m_bChangeHeroByLowHp);
                oTxtTabFile.GetBoolean(k, "ChangeHeroByType", false, out C.m_bChangeHeroByType);
                oTxtTabFile.GetBoolean(k, "NotAllowedAutoAttackAi", false, out C.m_bNotAllowedAutoAttackAi);

                oTxtTabFile.GetBoolean(k, "UploadMyPos", false, out C.m_bUploadMyPos);
                oTxtTabFile.GetBoolean(k, "NotGetRegionPos", false, out C.m_bNotGetRegionPos);
                oTxtTabFile.GetBoolean(k, "CanRevive", false, out C.m_bCanRevive);
                oTxtTabFile.GetBoolean(k, "ReviveAtBirthPos", false, out C.m_bReviveAtBirthPos);
                oTxtTabFile.GetUInt32(k, "CountDownTime", 0, out C.m_dwCountDownTime);
                oTxtTabFile.GetBoolean(k, "DamageRankBtn", false, out C.m_bDamageRankBtn);
				
                m_oMapCfg[C.m_eMapType] = C;
            }
            else
            {
                eMapType = eLastMapType;
            }

            // Both branches leave the current key in the dictionary, so C is not null here, and
            // its key becomes the previous key for the next row.
            C = _GetMapLogicCfg(eMapType);
            eLastMapType = C.m_eMapType;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the table manager, reader and file settings. With bRealLoad false nothing is read,
    /// and the first getter call loads lazily. The other members use these fields, so this must run
    /// first.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true ) {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Writes the loaded text table as a binary file named after the real file name plus ".bytes".
    /// Only tables loaded from text can be written, and they are fully loaded first if needed.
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
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            MapLogicCfgTableAbstract TableAbstract = new MapLogicCfgTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            FileStream fs = null;
            // Records go into the shared stream back to back. Each index entry stores its record's
            // offset from the data start and its length, key included.
            foreach (KeyValuePair<EMapType, MapLogicCfg> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo OffsetInfo = new TableAbstractOffsetInfo();
                OffsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(item.Key);
                osData.Marshal(item.Value);
                OffsetInfo.m_dwSize = osData.Size() - OffsetInfo.m_dwOffset;
                TableAbstract.m_oMapKey2OffsetInfo[item.Key] = OffsetInfo;
            }
            {
                COctetsStream osAbstract = new COctetsStream();
                uint dwOctetsDataPacketSize = 0;
                // Placeholder for the length of the header that follows this first uint; patched
                // below.
                osAbstract.Marshal(dwOctetsDataPacketSize);
                {
                    {
                        uint dwAbstractPos = osAbstract.Size();
                        // Second placeholder, later set to the data start offset.
                        osAbstract.Marshal(dwOctetsDataPacketSize);
                        foreach (KeyValuePair<EMapType, TableAbstractOffsetInfo> item in TableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osAbstract.Marshal(item.Key);
                            osAbstract.Marshal(item.Value.m_dwOffset);
                            osAbstract.Marshal(item.Value.m_dwSize);
                        }
                        // The written layout is [header length][data start][key, offset, size per
                        // entry][records]. With n entries of E bytes each, the first uint becomes
                        // 4 + nE, the count the reader fetches after the first 4 bytes. The second
                        // becomes 8 + nE, the absolute start of the records.
                        osAbstract.Set(dwAbstractPos - 4, osAbstract.Size() - dwAbstractPos);

                        osAbstract.Set(dwAbstractPos, osAbstract.Size());
                        osAbstract.PushBack(osData.Data(), osData.Size());

                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the record for a key and loads on a miss. Text tables and the plain binary layout
    /// load everything, while the indexed layout reads the index and then only this key's record.
    /// Returns null when loading fails or the key is unknown.
    /// </summary>
    public MapLogicCfg GetMapLogicCfg(EMapType key) {
        MapLogicCfg oMapLogicCfg = null;

        if (m_oMapCfg.TryGetValue(key, out oMapLogicCfg) && oMapLogicCfg!=null )	{
            return oMapLogicCfg;
        }

        if (!HasTableAbstract || m_bIsTabFile)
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
            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }

            // The result is not checked; the final lookup below yields null if this read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oMapLogicCfg = null;
        m_oMapCfg.TryGetValue(key, out oMapLogicCfg);
        return oMapLogicCfg;
	}

    /// <summary>
    /// Cache-only lookup that never triggers loading; the text parser uses it to detect repeated
    /// keys.
    /// </summary>
    private MapLogicCfg _GetMapLogicCfg(EMapType key)
    {
        MapLogicCfg oMapLogicCfg = null;

        if (!m_oMapCfg.TryGetValue(key, out oMapLogicCfg))
        {
            return null;
        }

        return oMapLogicCfg;
    }

    /// <summary>
    /// Returns the live dictionary after a full load, or null if that load fails. In index mode
    /// this reads every record.
    /// </summary>
    public SortedDictionary<EMapType, MapLogicCfg> GetAllMapLogicCfg() {
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        return m_oMapCfg;
    }
	
	/// <summary>
	/// In index mode the count comes from the index, so no record has to be read.
	/// </summary>
	public uint GetCount() {
		if (!HasTableAbstract || m_bIsTabFile) {
			if (!m_bRealLoad && !RealLoad())
			{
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
	
	public bool HasRealLoad {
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
	
	// 加载指定的key，如果已经加载了，直接返回
    private bool _ReadLoadByKey(string strFilePath, EMapType oKey)
    {
        // Per-key reads need the index and the stream it opened.
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if( m_oMapCfg.ContainsKey(oKey) )
        {
            return true;
        }

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            // Reads only this record, at the data start plus its stored offset.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            {
                MapLogicCfg C = new MapLogicCfg();
                // Overwrites oKey with the key stored in the record. Add throws if that key is
                // already present, and the catch reports it as a failure.
                os.UnMarshal(ref oKey);
                os.UnMarshal(C);
                m_oMapCfg.Add(oKey, C);
            }

        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads and keeps the index of an indexed binary file, reusing it once read. Returns false
    /// when the indexed layout is off, the table is a text file, or the path is empty.
    /// </summary>
    private bool _RealLoadTableAbstract( string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!HasTableAbstract)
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
            // The stream stays open after success so that _ReadLoadByKey and _RealLoad can read
            // from it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwFilePos = 0;

            MapLogicCfgTableAbstract TableAbstract = new MapLogicCfgTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFilePos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwOctetsDataPacketSize = 0;
            os.UnMarshal(ref dwOctetsDataPacketSize);
            os.Clear();
            os.Resize(dwOctetsDataPacketSize);
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwFilePos + 4, os.Data(), 0, (int)dwOctetsDataPacketSize) != dwOctetsDataPacketSize)
            {
                CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header body holds the data start offset, then entries until the header buffer is
            // used up. A duplicate key makes Add throw, and the load fails.
            os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                EMapType oKey = EMapType.EMT_HOME;
                TableAbstractOffsetInfo OffsetInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref oKey);
                os.UnMarshal(ref OffsetInfo.m_dwOffset);
                os.UnMarshal(ref OffsetInfo.m_dwSize);
                TableAbstract.m_oMapKey2OffsetInfo.Add(oKey, OffsetInfo);
            }
            // Assigned only after the whole index has parsed, so a failed read leaves no index and
            // a later call tries again.
            m_oTableAbstract = TableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept for per-key reads, through the file reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Null until the index has been read.
    /// </summary>
    public MapLogicCfgTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
	
}
