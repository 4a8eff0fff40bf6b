/*
 * Loads DianJin config records, keyed by logic level, from a tab-separated text table or from a
 * binary .bytes file, and can write the binary form from the text one. Load only stores the reader
 * and file name; the file is read by RealLoad, or on demand by the lookup and count methods. The
 * static HasTableAbstract picks the binary layout: a single marshalled map, or an offset index
 * followed by records. The index lets GetDianJinCfg read one record through a file stream held
 * open until a full load or UnInit. Reads try the given name first, then a name carrying the table
 * manager's suffix. All parsing goes through the table manager's shared octets stream, which is
 * cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public partial class DianJinCfgTable {
    /// <summary>
    /// Tries the name given to Load first, then the same name with "_" plus the table manager's
    /// suffix inserted before the extension; for a .bytes name it goes before the inner extension.
    /// Example with suffix Android: aaa.bbb.bytes becomes aaa_Android.bbb.bytes, aaa.bytes becomes
    /// aaa_Android.bytes, and aaa becomes aaa_Android. The name that loads is kept in
    /// m_strRealFileName, and CreateOctetsFile writes its output beside that file.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {           // 用户指定文件名
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0) {
            if (m_strFileName.Substring(index + 1) == "bytes") {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.'); // aaa.bbb.bytes
                if (index2 >= 0) {
                    index = index2;
                }
            }
            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        } else {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName)) {	// aaa_Android.bbb
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Static, so one switch picks the binary layout for every table instance: false means the
    /// .bytes file is one marshalled map, true means it starts with an offset index.
    /// </summary>
    public static bool HasTableAbstract = false; // 表是否存在TABLE ABSTRACT

    /// <summary>
    /// Uses the same name fallback as RealLoad, but reads only the index and leaves records to be
    /// read one key at a time.
    /// </summary>
    private bool _LoadTableAbstract() {
        if (_RealLoadTableAbstract(m_strFileName)) {           // 用户指定文件名
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0) {
            if (m_strFileName.Substring(index + 1) == "bytes") {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.'); // aaa.bbb.bytes
                if (index2 >= 0) {
                    index = index2;
                }
            }
            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        } else {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName)) {	// aaa_Android.bbb
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends a report line only once an index has been read; Total counts indexed keys, and
    /// Loaded counts records already in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb) {
        if (m_oTableAbstract == null) {
            return;
        }

        if (HasTableAbstract) {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        } else {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Returns true at once after any successful load, whatever name is passed, so the fallback in
    /// RealLoad never reads twice.
    /// </summary>
    public bool _RealLoad(string strFileName) {
        if (m_bRealLoad) {
            return true;
        }

        if (strFileName == "") {
            return false;
        }

        if (!m_bIsTabFile) {
            if (!HasTableAbstract) {
                // Whole-map layout: the file is read into the shared stream and unmarshalled into
                // the map in one step.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                if (!m_pFileReader.ReadOctetsFile(strFileName, os)) {
                    return false;
                }

                try {
                    os.UnMarshal(m_oMapCfg);
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: loading the index opens m_oFileStream and gives the data
                    // start, and everything from there to the end of the file is parsed as key,
                    // record pairs.
                    if (!_RealLoadTableAbstract(strFileName)) {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    uint size = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(size);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size) != size) {
                        CLogProcessor.Instance().LOG_CRI("DianJinCfgTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!os.eos()) {
                        uint key = 0;
                        DianJinCfg cfg = new DianJinCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(cfg);
                        // Records already read one at a time by _ReadLoadByKey are kept, so a full
                        // load after single lookups does not throw on their keys.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // All records are now in memory, so the stream kept open for per-key reads is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Table.txt
        string pContent = m_pFileReader.ReadFile(strFileName);
        // An empty or unreadable text file counts as a failed load, so RealLoad can go on to try
        // the suffixed name.
        if (pContent == null || pContent.Equals(string.Empty)) {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(pContent)) {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows that do not start a new key belong to the record above them, so the last key seen
        // is carried from row to row.
        uint dwLastKeyValue = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); ++i) {
            string curKeyValue;
            oTabFile.GetUtf16StringWithoutEmpty(i, "DianJinLogicLevel", "", out curKeyValue);

            uint curKey = 0;
            oTabFile.GetUInt32(i, "DianJinLogicLevel", 0, out curKey);

            if (curKeyValue == "" && i == 0) // 第一行Key允许为空，因为要留作INDEX列用
            {
                // The map stays empty but is marked loaded, so later calls do not read the file
                // again.
                m_bRealLoad = true;
                return true;
            }

            DianJinCfg cfg = null;
            // && binds before ||, so a row starts a record on row 0, or when its key cell is
            // non-empty and differs from the previous row's key. Example: keys 5, empty, 5, 7 give
            // records 5 and 7, with rows 2 and 3 adding nothing; keys 5, 7, 5 fail on the third
            // row as a duplicate.
            if (curKeyValue != "" && dwLastKeyValue != curKey || i == 0) {
                if (_GetDianJinCfg(curKey) != null) // 是否已经存在该KEY
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, curKey);
                    return false;
                }

                cfg = new DianJinCfg();
                cfg.m_dwDianJinLogicLevel = curKey;
                // Only the row that starts a key supplies DianJinRate; continuation rows are not
                // read for it.
                oTabFile.GetUInt32(i, "DianJinRate", 0, out cfg.m_dwDianJinRate);
                m_oMapCfg[cfg.m_dwDianJinLogicLevel] = cfg;
            } else {
                curKey = dwLastKeyValue; // 该行Key数据为空，使用上一行的Key数据
            }

            cfg = _GetDianJinCfg(curKey);
            dwLastKeyValue = cfg.m_dwDianJinLogicLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only records its inputs unless bRealLoad is set; otherwise the file is read on first use.
    /// Passing false for bIsTabFile selects the binary .bytes readers.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad) {
            return RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Writes m_strRealFileName plus ".bytes", so a table read from aaa.txt produces aaa.txt.bytes,
    /// in whichever layout HasTableAbstract selects.
    /// </summary>
    public bool CreateOctetsFile() {
        if (!m_bIsTabFile) { // 只能对Text创建二进制
            return false;
        }

        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return false;
            }
        }

        if (!HasTableAbstract) {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            FileStream pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile.Write(os.Data(), 0, (int)os.Size());
            pFile.Flush();
            pFile.Close();
        } else {
            // 创建表摘要文件
            DianJinCfgTableAbstract pTableAbstract = new DianJinCfgTableAbstract();

            // 再创建数据部分
            COctetsStream oTmpOctets = m_oTableMgr.os;
            // Records are first marshalled back to back into the shared stream, noting each one's
            // offset from the start of data and its byte length.
            oTmpOctets.Clear();
            {
                FileStream pFile = null;
                COctetsStream os = new COctetsStream();
                foreach (KeyValuePair<uint/* DianJinLogicLevel */, DianJinCfg> it in m_oMapCfg) {
                    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                    oInfo.m_dwOffset = oTmpOctets.Size();
                    oTmpOctets.Marshal(it.Key);
                    oTmpOctets.Marshal(it.Value);
                    oInfo.m_dwSize = oTmpOctets.Size() - oInfo.m_dwOffset;
                    pTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oInfo;
                }
                {
                    pTableAbstract.m_dwBeginDataOffset = 0;
                    // Placeholder for the header length; the next field is a placeholder for the
                    // data start.
                    os.Marshal(pTableAbstract.m_dwBeginDataOffset);
                    {
                        uint dwRealBeginDataOffset = os.Size();
                        os.Marshal(pTableAbstract.m_dwBeginDataOffset);
                        foreach (KeyValuePair<uint/* DianJinLogicLevel */, TableAbstractOffsetInfo> it in pTableAbstract.m_oMapKey2OffsetInfo) {
                            os.Marshal(it.Key);
                            os.Marshal(it.Value.m_dwOffset);
                            os.Marshal(it.Value.m_dwSize);
                        }
                        // Backfills the length of everything after the length field, which is the
                        // data start field plus all index entries; the -4 relies on a uint taking
                        // four bytes, matching the four-byte read in _RealLoadTableAbstract.
                        os.Set(dwRealBeginDataOffset - 4, os.Size() - dwRealBeginDataOffset);
                        // The data start is an absolute file offset. Example with two index
                        // entries of three four-byte fields: header length 4 + 24 = 28, data start
                        // 4 + 28 = 32.
                        pTableAbstract.m_dwBeginDataOffset = os.Size();
                        os.Set(dwRealBeginDataOffset, pTableAbstract.m_dwBeginDataOffset);
                        // Record bytes follow the header, so index offsets are relative to the
                        // data start.
                        os.PushBack(oTmpOctets.Data(), oTmpOctets.Size());
                        pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        pFile.Write(os.Data(), 0, (int)os.Size());
                        pFile.Flush();
                        pFile.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A cached record is returned without I/O. Otherwise, text files and the whole-map layout load
    /// every record, while the indexed layout reads only the index and this key's bytes. A key that
    /// is not in the table gives null.
    /// </summary>
    public DianJinCfg GetDianJinCfg(uint key) {
        DianJinCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null) {
            return cfg;
        }


        // Load实际数据
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad) {
                if (!RealLoad()) {
                    return null;
                }
            }
        } else {
            if (!_LoadTableAbstract()) {
                return null;
            }
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo)) {
                return null;
            }
            // The return value is not checked; the lookup below gives null if the record was not
            // read.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    private DianJinCfg _GetDianJinCfg(uint key) {
        DianJinCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg)) {
            return null;
        }

        return cfg;
    }

    /// <summary>
    /// Forces a full load, even in the indexed layout, and returns the table's own map, so any
    /// change the caller makes alters the cached records.
    /// </summary>
    public SortedDictionary<uint /* DianJinLogicLevel */, DianJinCfg> GetAllDianJinCfg() {
        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In the indexed layout the count comes from the index, so no records are read.
    /// </summary>
    public uint GetCount() {
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad) {
                if (!RealLoad()) {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        } else {
            if (!_LoadTableAbstract()) {
                return 0;
            }

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad {
        get {
            return m_bRealLoad;
        }
    }

    public string GetFileName() {
        return m_strFileName;
    }

    public string GetRealFileName() {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record through the stream opened by _RealLoadTableAbstract; strFilePath is used
    /// only in log messages.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey) {
        if (null == m_oTableAbstract) {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey)) {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo)) {
            return false;
        }

        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oInfo.m_dwSize);
            // Reads from the data start plus the entry's offset, for the entry's size, so exactly
            // one key, record pair is read.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize) {
                CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            DianJinCfg cfg = new DianJinCfg();

            // Each stored record begins with its key, which must be consumed before the record;
            // this replaces oKey with the stored value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        } catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs HasTableAbstract to be set and a binary table; after the first success it returns true
    /// without reading again.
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

        try {
            // 先读表摘要
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The stream stays open after this method so _ReadLoadByKey can read from it later.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) {
                return false;
            }

            uint dwFileOffset = 0;
            DianJinCfgTableAbstract pTableAbstract = new DianJinCfgTableAbstract();

            os.Clear();
            os.Resize(4);
            // File layout: a four-byte header length, then that many bytes holding the data start
            // and key, offset, size entries until the header ends, then the records.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset, os.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwSize = 0;
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset + 4, os.Data(), 0, (int)dwSize) != dwSize) {
                CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os.eos()) {
                uint key = 0;
                TableAbstractOffsetInfo tai = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref tai.m_dwOffset);
                os.UnMarshal(ref tai.m_dwSize);
                // Dictionary.Add throws on a repeated key, and the catch below turns that into a
                // failed load.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(key, tai);
            }
            // Assigned only after the whole header has been parsed, so a failed read leaves the
            // index null and a later call tries again.
            m_oTableAbstract = pTableAbstract;
        } catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes through the file reader and clears the field, so a second call does nothing.
    /// </summary>
    public void UnInit() {
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Null until an index has been read.
    /// </summary>
    public DianJinCfgTableAbstract TableAbstract {
        get {
            return m_oTableAbstract;
        }
    }
}
