/*
 * Holds a table of inheritance level configurations keyed by a 16-bit level and fills it from
 * either a tab-separated text file or a binary octets file. Load records the manager, reader and
 * file name, and it can defer parsing until a getter first needs the data. When the static
 * HasTableAbstract flag is set, a binary file starts with a key-to-offset index; single keys can
 * then be read on demand through a file stream that stays open, while GetAllInheritLevelConf still
 * reads every record. CreateOctetsFile turns a loaded text table into the matching binary layout.
 * Each load reuses the manager's shared octets stream, clearing it before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using OBBENOR;

public class InheritLevelTable {
    /// <summary>
    /// Records loaded so far, ordered by level; in indexed mode it may hold only the keys read on
    /// demand.
    /// </summary>
    private SortedDictionary<ushort, InheritLevelConf> m_oMapCfg = new SortedDictionary<ushort, InheritLevelConf>();

    private CTableMgr m_oTableMgr;

    private string m_strFileName;

    /// <summary>
    /// Path that actually loaded: either m_strFileName or its suffixed variant. CreateOctetsFile
    /// writes its output next to this path.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set once every record is in m_oMapCfg; _RealLoad returns at once after that.
    /// </summary>
    private bool m_bRealLoad = false;

    private bool m_bIsTabFile;

    private IFileReader m_pFileReader = null;

    /// <summary>
    /// Stays open after the index is read so that _ReadLoadByKey can seek into it; UnInit releases
    /// it through the reader.
    /// </summary>
    private FileStream m_oFileStream = null;

    /// <summary>
    /// Parsed binary header; null until _RealLoadTableAbstract succeeds, and never reloaded
    /// afterwards.
    /// </summary>
    private InheritLevelTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Static, so it switches every instance between the plain and the indexed binary layout.
    /// </summary>
    public static bool HasTableAbstract = false;

    public class InheritLevelTableAbstract {
        /// <summary>
        /// Absolute file position of the first record; the offsets stored per key are relative to
        /// it.
        /// </summary>
        public UInt32 m_dwBeginDataOffset = 0;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Reads only the binary index, trying the given name first and then the suffixed name, using
    /// the same rule as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract() {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        int nLastDotIndex = m_strFileName.LastIndexOf('.');
        if (nLastDotIndex >= 0)
        {
            string strExtendName = m_strFileName.Substring(nLastDotIndex + 1);
            // For a name ending in ".bytes", the suffix goes before the previous dot, so
            // "a.xml.bytes" with suffix "en" becomes "a_en.xml.bytes".
            if (strExtendName == "bytes")
            {//vbyte的xml特殊处理
                //去掉再上一个.
                int nSecondToLastDotIndex = m_strFileName.Substring(0, nLastDotIndex).LastIndexOf('.');
                if (nSecondToLastDotIndex >= 0)
                {
                    nLastDotIndex = nSecondToLastDotIndex;
                }
            }
            // "a.txt" becomes "a_en.txt", and a name with no dot becomes "a_en".
            strFilePath = m_strFileName.Substring(0, nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name first, then the manager's suffixed variant, and records whichever
    /// one succeeded in m_strRealFileName.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        int nLastDotIndex = m_strFileName.LastIndexOf('.');
        if (nLastDotIndex >= 0)
        {
            string strExtendName = m_strFileName.Substring(nLastDotIndex + 1);
            if (strExtendName == "bytes")
            {//vbyte的xml特殊处理
                //去掉再上一个.
                int nSecondToLastDotIndex = m_strFileName.Substring(0, nLastDotIndex).LastIndexOf('.');
                if (nSecondToLastDotIndex >= 0)
                {
                    nLastDotIndex = nSecondToLastDotIndex;
                }
            }
            strFilePath = m_strFileName.Substring(0, nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until an index has been read; Total is the number of keys in the index and
    /// Loaded is the number of records parsed so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb) {
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract == true) {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + this.m_oMapCfg.Count + "\n");
        }else{
            sb.Append("FileName=" + m_strFileName + " Loaded=" + this.m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Loads every record from one path. Binary input skips the TxtTabFile path below, and text
    /// input is parsed row by row.
    /// </summary>
    public bool _RealLoad(string strFileName) {
        if (m_bRealLoad) return true;
        if (strFileName == "") return false;

        if (m_bIsTabFile == false) {
            if (HasTableAbstract == false) {
                // Plain binary layout: the whole file is one marshalled map.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
		        if (m_pFileReader.ReadOctetsFile(strFileName, os) == false) {
			        return false;
		        }
                try {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("InheritLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }else {
                try {
                    // Indexed layout: the header must be parsed first to learn where the record
                    // data begins.
                    if (_RealLoadTableAbstract(strFileName) == false) return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data; it is read in one call and
                    // decoded as key/record pairs until the stream is exhausted.
                    UInt32 dwRestSize = (UInt32)(m_oFileStream.Length) - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwRestSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwRestSize) != dwRestSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("InheritLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (os.eos() == false)
                    {
                        UInt16 key = 0;
                        InheritLevelConf conf = new InheritLevelConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(conf);
                        // If a key appears twice, the first record wins and later ones are dropped
                        // without a log entry.
                        if (m_oMapCfg.ContainsKey(key) == false) {
                            m_oMapCfg.Add(key, conf);
                        }
                    }
                }
                catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }
            // Closing here ends the per-key reads, but every record is already in the map, so
            // GetInheritLevelConf finds them before it reaches _ReadLoadByKey.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        // A null or empty text file counts as a failed load, so RealLoad goes on to try the
        // suffixed name.
        string tabFileStr = m_pFileReader.ReadFile(strFileName);
        if (tabFileStr==null || tabFileStr.Equals(string.Empty))
        {
       		return false;
	    }

	    TxtTabFile tabFile = new TxtTabFile(false);
	    if (tabFile.LoadContent(tabFileStr) == false) {
		    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
		    return false;
	    }

        UInt16 key0 = 0;
        String name;
        UInt16 keytemp;
        // key0 holds the level of the previous row, so rows that follow on from a record can be
        // attributed to it.
        for (int i = 0; i < tabFile.GetRowCount(); i++)
	    {
            tabFile.GetUtf16StringWithoutEmpty(i, "Level", "", out name);
            keytemp = 0;
            tabFile.GetUInt16(i, "Level", 0, out keytemp);
            // An empty Level in the first row is treated as an empty table that still loaded
            // successfully.
            if (name == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            InheritLevelConf conf = null;
            // A new record starts on the first row, or when Level is non-empty and differs from
            // the previous row's. A row that repeats the previous level, or leaves Level empty,
            // reuses the earlier record, so only non-adjacent repeats reach the duplicate check.
            if ((name != "" && key0 != keytemp) || i == 0)
            {
                if (_GetInheritLevelConf(keytemp) != null)
                {
                    // The reported line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("InheritLevelTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), keytemp);
                    return false;
                }
                conf = new InheritLevelConf();
                conf.m_wLevel = keytemp;

                tabFile.GetUInt32(i, "HeroCost", 0, out conf.m_dwHeroCost);
                tabFile.GetUInt32(i, "SkillCost", 0, out conf.m_dwSkillCost);
                tabFile.GetUInt32(i, "EquipCost", 0, out conf.m_dwEquipCost);

                m_oMapCfg[conf.m_wLevel] = conf;
            }
            else
            {
                // For a follow-on row, the key falls back to the previous row's level.
                keytemp = key0;
            }
            // Fetches the record now in effect and carries its level forward as key0 for the next
            // row.
            conf = _GetInheritLevelConf(keytemp);
            key0 = conf.m_wLevel;
	    }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false, this only stores its arguments, and loading happens lazily on first
    /// access. bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad == false) return true;

        return RealLoad();
    }

    /// <summary>
    /// Only text tables can be converted; the table is loaded first if needed, and the output goes
    /// to the real file name plus ".bytes".
    /// </summary>
    public bool CreateOctetsFile() {
        if (m_bIsTabFile == false) return false;

        if (m_bRealLoad == false) {
            if (RealLoad() == false) {
                return false;
            }
        }

        if (HasTableAbstract == false) {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }else {
            // First marshals every record into os and records its offset and size relative to the
            // start of the record data.
            InheritLevelTableAbstract tableAbstract = new InheritLevelTableAbstract();
            COctetsStream os = m_oTableMgr.os; 
            os.Clear();
            FileStream file = null;
            foreach (var pair in m_oMapCfg){
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = offsetInfo;
            }

            {
              COctetsStream osHead = new COctetsStream();
              UInt32 zero = 0;
              // Writes two placeholders: the length of the header after the first field, then the
              // absolute position where the data begins.
              osHead.Marshal(zero);
              UInt32 pos = osHead.Size();
              osHead.Marshal(zero);
              foreach(var pair in tableAbstract.m_oMapKey2OffsetInfo)
			        {
				          osHead.Marshal(pair.Key);
				          osHead.Marshal(pair.Value.m_dwOffset);
				          osHead.Marshal(pair.Value.m_dwSize);
			        }
              // Patches both placeholders before the data is appended. With pos 4 and a 34-byte
              // header, the first field becomes 30 and the second becomes 34, which matches what
              // _RealLoadTableAbstract reads back.
              osHead.Set(pos - 4, osHead.Size() - pos);
              osHead.Set(pos, osHead.Size());
              osHead.PushBack(os.Data(), os.Size());
    			    file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
    			    file.Write(osHead.Data(), 0, (int)osHead.Size());
    			    file.Flush();
    			    file.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record at once. Otherwise it either loads the whole table, or, in indexed
    /// binary mode, reads only this key's slice and returns null if the index has no such key.
    /// </summary>
    public InheritLevelConf GetInheritLevelConf(UInt16 key) {
        InheritLevelConf record = null;
        if (this.m_oMapCfg.TryGetValue(key, out record) == true && record != null) return record;

        if (m_bIsTabFile || HasTableAbstract == false) {
            if (m_bRealLoad == false) {
                if (this.RealLoad() == false)
                {
                    return null;
                }
            }
        }else {
            if (_LoadTableAbstract() == false) return null;

            TableAbstractOffsetInfo offsetInfo = null;
            if (this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo) == false) return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }
        
        record = null;
        this.m_oMapCfg.TryGetValue(key, out record);
        return record;
    }

    /// <summary>
    /// Looks only at records already parsed, with no loading; _RealLoad uses it for duplicate
    /// checks and lookups while it builds the map.
    /// </summary>
    private InheritLevelConf _GetInheritLevelConf(UInt16 key)
    {
        InheritLevelConf value = null;
        if(!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Forces a full load even in indexed mode and returns the live dictionary rather than a copy;
    /// returns null if loading fails.
    /// </summary>
    public SortedDictionary<UInt16, InheritLevelConf> GetAllInheritLevelConf() {
        if (m_bRealLoad == false) {
            if (this.RealLoad() == false) {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the header alone, so no record is parsed; otherwise the
    /// whole table is loaded and its records counted.
    /// </summary>
    public UInt32 GetCount() {
        if (m_bIsTabFile || HasTableAbstract == false) {
            if (m_bRealLoad == false) {
                if (this.RealLoad() == false) {
                    return 0;
                }
            }
            return (UInt32)m_oMapCfg.Count;
        }else {
            if (_LoadTableAbstract() == false) return 0;

            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }
    public bool HasRealLoad {
        get { return m_bRealLoad; }
    }

    public string GetFileName() { return m_strFileName; }

    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Reads exactly one record through the open stream at begin offset plus the key's offset. It
    /// needs the index to be loaded already and returns true without reading if the key is cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey) {
        if (m_oTableAbstract == null) return false;

        if (m_oMapCfg.ContainsKey(oKey)) {
            return true;
        }

        TableAbstractOffsetInfo offsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            {
                InheritLevelConf conf = new InheritLevelConf();
                // The stored key is decoded from the slice and overwrites oKey, so it is the
                // decoded key that is added to the map.
                os.UnMarshal(ref oKey);
                os.UnMarshal(conf);
                m_oMapCfg.Add(oKey, conf);
            }
        }
        catch (Exception)
        {
           CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
           return false;
        }
        return true;
    }

    /// <summary>
    /// Succeeds only in binary mode with HasTableAbstract set. It opens the stream that later
    /// per-key reads use, and once it has succeeded, later calls return at once.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath) {
        if (m_oTableAbstract != null) return true;
        if (HasTableAbstract == false) return false;
        if (m_bIsTabFile == true) return false;

        if (strFilePath == "") return false;

        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) {
                return false;
            }

            System.UInt32 dwBeginPos = 0;
            InheritLevelTableAbstract tableAbstract = new InheritLevelTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header, which is read next,
            // starting at byte 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, os.Data(), 0, (int)4) != 4) {
                CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 size = 0;
            os.UnMarshal(ref size);
            os.Clear();
            os.Resize(size);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos + 4, os.Data(), 0, (int)size) != size) {
                CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header starts with the data begin offset, followed by key/offset/size triples
            // until the header bytes run out.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (os.eos() == false) {
                UInt16 key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }
            // Assigned only after the whole header is parsed, so a failure part way through leaves
            // no partial index.
            m_oTableAbstract = tableAbstract;
        }
        catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the stream kept open for per-key reads and clears it.
    /// </summary>
    public void UnInit() {
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Exposes the parsed index, which is null until it has been read.
    /// </summary>
    public InheritLevelTableAbstract TableAbstract {
        get { return m_oTableAbstract; }
    }
};
