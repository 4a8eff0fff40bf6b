/*
 * Holds chapter configuration records keyed by a ushort, loaded either from a tab-separated text
 * file or from a binary octets file produced from it. Public accessors call RealLoad on demand,
 * which tries the configured file name and then a suffixed variant, and records whichever worked
 * in m_strRealFileName. For binary files the static HasTableAbstract flag selects one of two
 * layouts: a whole-file dump (key order list plus full map), or an indexed layout whose header
 * maps each key to a record offset and size. The indexed layout lets GetCampaignChapter read
 * single records through a file stream kept open until UnInit. All reading and writing reuses the
 * table manager's shared scratch stream, clearing it before each use.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// 章节对应的掉落配置表
/// </summary>
public class ChapterCfgTable {

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;

    /// <summary>
    /// Keys in the order their chapters first appear in the text file; persisted in both binary
    /// layouts so GetAllTableCfgSortByLine can return rows in file order rather than key order.
    /// </summary>
    private List<ushort> m_oVecKeySortByLine = new List<ushort>();
    /// <summary>
    /// Loaded chapters by key. In indexed mode it fills gradually as keys are requested, so it can
    /// hold fewer entries than the index.
    /// </summary>
    private SortedDictionary<ushort, CampaignChapter> m_oMapCfg = new SortedDictionary<ushort, CampaignChapter>();

    /// <summary>
    /// Set once a full load or an empty text table has been read; _RealLoad then returns true
    /// immediately, so repeated loads do nothing.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read from it later;
    /// released by UnInit.
    /// </summary>
    private FileStream m_oFileStream = null;

    public class ChapterCfgTableAbstract {
        /// <summary>
        /// Absolute file position where record data starts; index offsets are relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    private ChapterCfgTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it switches the binary format for every instance at once, for both reading and
    /// writing. It has no effect on text files.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads the binary index, first under the configured name and then under the suffixed name
    /// built as in RealLoad; succeeds at once if the index is already in memory.
    /// </summary>
    private bool _LoadTableAbstract() {
        if (_RealLoadTableAbstract(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string _strFilePath_1 = "";
        // Suffix insertion: 'chapter.txt' becomes 'chapter_S.txt' where S is the manager suffix,
        // and a name with no dot becomes 'chapter_S'. For a trailing 'bytes' extension the suffix
        // goes before the previous dot, so 'chapter.txt.bytes' becomes 'chapter_S.txt.bytes'.
        int _iIndex_1 = m_strFileName.LastIndexOf('.');
        if (_iIndex_1 >= 0) {
            if (m_strFileName.Substring(_iIndex_1+1) == "bytes") {
                int _iIndex_2 = m_strFileName.Substring(0, _iIndex_1).LastIndexOf('.');
                if (_iIndex_2 >= 0) {
                    _iIndex_1 = _iIndex_2;
                }
            }
            _strFilePath_1 = m_strFileName.Substring(0, _iIndex_1) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(_iIndex_1);
        } else {
            _strFilePath_1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(_strFilePath_1)) {
            m_strRealFileName = _strFilePath_1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the whole table, trying the configured name first and then the suffixed name derived
    /// the same way as in _LoadTableAbstract. The suffixed attempt is also made when the first one
    /// fails on a parse error, not only on a missing file.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string _strFilePath_1 = "";
        int _iIndex_1 = m_strFileName.LastIndexOf('.');
        if (_iIndex_1 >= 0) {
            if (m_strFileName.Substring(_iIndex_1+1) == "bytes") {
                int _iIndex_2 = m_strFileName.Substring(0, _iIndex_1).LastIndexOf('.');
                if (_iIndex_2 >= 0) {
                    _iIndex_1 = _iIndex_2;
                }
            }
            _strFilePath_1 = m_strFileName.Substring(0, _iIndex_1) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(_iIndex_1);
        } else {
            _strFilePath_1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(_strFilePath_1)) {
            m_strRealFileName = _strFilePath_1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line about load progress; in indexed mode Total is the number of indexed keys
    /// and Loaded how many have been read so far. Writes nothing until the binary index has been
    /// read.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb) {
        if (m_oTableAbstract == null) {
            return;
        }


        if (HasTableAbstract) {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        } else {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    public bool _RealLoad(string strFileName) {
        if (m_bRealLoad) {
            return true;
        }
        // An empty name is refused without logging.
        if (strFileName == "") {
            return false;
        }
        if (m_bIsTabFile) {
            string _str = m_pFileReader.ReadFile(strFileName);
            // Unreadable or empty content fails silently; only a parse failure is logged.
            if (_str == null || _str.Equals(string.Empty))
                return false;
            TxtTabFile _file = new TxtTabFile(false);
            if (_file.LoadContent(_str) == false) {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Key of the chapter the previous row belonged to; rows with an empty Key continue
            // that chapter.
            ushort wChapterKeyAccm = 0;
            for (int i_row = 0; i_row < _file.GetRowCount(); ++i_row) {
                string _strTmp;
                _file.GetUtf16StringWithoutEmpty(i_row, "Key", "", out _strTmp);
                ushort _wKey = 0;
                _file.GetUInt16(i_row, "Key", 0, out _wKey);
                // An empty Key in the first row means the table has no chapters, and it counts as
                // a successful, empty load.
                if(_strTmp=="" && i_row == 0)//没有找到到项
                {
                    m_bRealLoad = true;
                    return true;
                }

                CampaignChapter _oCampaignChapter = null;
                // A new chapter starts on the first row or when a non-empty Key differs from the
                // previous row's. A non-empty Key equal to the previous one is treated as a
                // continuation row. Example: keys 1, empty, 1, 2 give chapter 1 with three rows
                // and chapter 2 with one.
                if ((_strTmp != "" && wChapterKeyAccm != _wKey) || i_row == 0) {
                    CampaignChapter _oCampaignChapterTmp = _GetCampaignChapter(_wKey);
                    if (_oCampaignChapterTmp != null) {
                        // A key that reappears after another chapter in between is rejected and
                        // the whole load fails.
                        CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::Load, Error in line {0}, Key '{1}' already exists!", i_row + 3, _wKey);
                        return false;
                    }

                    _oCampaignChapter = new CampaignChapter();
                    _oCampaignChapter.m_wKey = _wKey;
                    _file.GetUInt16(i_row, "ChapterID", 0, out _oCampaignChapter.m_wChapterID);
                    _file.GetUInt16(i_row, "Difficulty", 0, out _oCampaignChapter.m_wDifficulty);
                    _file.GetUtf16String(i_row, "ChapterName", "", out _oCampaignChapter.m_strChapterName);
                    _file.GetUInt32(i_row, "RequiredLevel", 0, out _oCampaignChapter.m_dwRequiredLevel);


                    // Only the key-defining row supplies ChapterID, Difficulty, ChapterName and
                    // RequiredLevel; continuation rows contribute only star box entries.
                    m_oMapCfg[_oCampaignChapter.m_wKey] = _oCampaignChapter;
                    m_oVecKeySortByLine.Add(_oCampaignChapter.m_wKey);
                } else {
                    _wKey = wChapterKeyAccm;
                }
                _oCampaignChapter = _GetCampaignChapter(_wKey);
                bool _bChk = false;
                uint _dwTmpUintValue = 0;

                // Every row, including the first of a chapter, may add one grade-to-drop entry; a
                // later row with the same grade overwrites the earlier drop ID.
                _file.GetUtf16StringWithoutEmpty(i_row, "StarBaoBoxGrade", "", out _strTmp);
                _bChk = _strTmp != "";
                if (_bChk) {
                    _file.GetUInt32(i_row, "StarBaoBoxGrade", 0, out _dwTmpUintValue);
                    ushort _nTmpDropID = 0;
                    _file.GetUInt16(i_row, "StarBaoBoxDropID", 0, out _nTmpDropID);
                    _oCampaignChapter.m_oStarBaoBoxDropInfo[_dwTmpUintValue] = _nTmpDropID;
                }
                wChapterKeyAccm = _oCampaignChapter.m_wKey;
            }
            m_bRealLoad = true;
            return true;
        } else {
            // Indexed mode with a full load reads the index, then the entire data section from its
            // start offset to the end of the file, and decodes key and value records until the
            // stream is exhausted.
            if (HasTableAbstract) {
                try {
                    if (!_RealLoadTableAbstract(strFileName)) {
                        return false;
                    }
                    COctetsStream _oTableCfgOsTmp = m_oTableMgr.os;
                    _oTableCfgOsTmp.Clear();
                    // The data length is the file length minus the header size, for example a
                    // 1000-byte file whose data starts at 44 yields 956 bytes.
                    uint _dwLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    _oTableCfgOsTmp.Clear();
                    _oTableCfgOsTmp.Resize(_dwLength);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, _oTableCfgOsTmp.Data(), 0, (int)_dwLength) != _dwLength) {
                        CLogProcessor.Instance().LOG_CRI("ChapterCfgTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!_oTableCfgOsTmp.eos()) {
                        ushort _wKey = 0;
                        CampaignChapter _oLevelCfg = new CampaignChapter();
                        _oTableCfgOsTmp.UnMarshal(ref _wKey);
                        _oTableCfgOsTmp.UnMarshal(_oLevelCfg);
                        // Records already fetched individually by key are kept, not replaced.
                        if (!m_oMapCfg.ContainsKey(_wKey)) {
                            m_oMapCfg.Add(_wKey, _oLevelCfg);
                        }
                    }
                } catch (System.Exception) {
                    CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            } else {
                // Whole-file layout: the key order list followed by the complete map, as written
                // by CreateOctetsFile when the index is off.
                COctetsStream _oOs = m_oTableMgr.os;
                _oOs.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, _oOs)) {
                    return false;
                }
                try {
                    _oOs.UnMarshal(m_oVecKeySortByLine);
                    _oOs.UnMarshal(m_oMapCfg);
                } catch (System.Exception) {
                    CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null) {
                m_oFileStream.Close();
            }
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the source and reader; with bRealLoad false nothing is read here and the first
    /// accessor triggers the load. bIsTabFile picks text parsing over binary decoding.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return bRealLoad ? RealLoad() : true;
    }

    /// <summary>
    /// Converts a loaded text table into a binary file named after the real file name plus
    /// '.bytes', for example 'chapter_S.txt' to 'chapter_S.txt.bytes'. Refuses when the source is
    /// itself binary.
    /// </summary>
    public bool CreateOctetsFile() {
        if (!m_bIsTabFile) {
            return false;
        }
        if (!m_bRealLoad && !RealLoad()) {
            return false;
        }
        if (!HasTableAbstract) {
            COctetsStream _oOs = m_oTableMgr.os;
            _oOs.Clear();
            _oOs.Marshal(m_oVecKeySortByLine);
            _oOs.Marshal(m_oMapCfg);

            FileStream _oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            _oFileStream.Write(_oOs.Data(), 0, (int)_oOs.Size());
            _oFileStream.Flush();
            _oFileStream.Close();
        } else {
            ChapterCfgTableAbstract _oTableAbstract = new ChapterCfgTableAbstract();
            COctetsStream _oTableCfgOsTmp = m_oTableMgr.os;
            _oTableCfgOsTmp.Clear();
            FileStream _oFileStream = null;
            // Serializes each record as key then value into the shared stream, noting its offset
            // within the data section and its byte length; the map is sorted, so records and index
            // entries come out in key order.
            foreach (var item in m_oMapCfg) {
                TableAbstractOffsetInfo _oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                _oTableAbstractOffsetInfo.m_dwOffset = _oTableCfgOsTmp.Size();
                _oTableCfgOsTmp.Marshal(item.Key);
                _oTableCfgOsTmp.Marshal(item.Value);
                _oTableAbstractOffsetInfo.m_dwSize = _oTableCfgOsTmp.Size() - _oTableAbstractOffsetInfo.m_dwOffset;
                _oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = _oTableAbstractOffsetInfo;
            }

            {
                // The header goes into a separate stream because the shared one still holds the
                // record data that is appended after it.
                COctetsStream _oOtemp = new COctetsStream();
                uint _dwFirstOffset = 0;
                // Two placeholder uints: the first becomes the header length after itself, the
                // second the absolute start of the data section. _RealLoadTableAbstract reads the
                // first 4 bytes, then that many bytes, starting with the second value.
                _oOtemp.Marshal(_dwFirstOffset);
                uint _dwTmp = _oOtemp.Size();
                _oOtemp.Marshal(_dwFirstOffset);
                _oOtemp.Marshal(m_oVecKeySortByLine);

                foreach (var item1 in _oTableAbstract.m_oMapKey2OffsetInfo) {
                    _oOtemp.Marshal(item1.Key);
                    _oOtemp.Marshal(item1.Value.m_dwOffset);
                    _oOtemp.Marshal(item1.Value.m_dwSize);
                }
                // Back-patches the placeholders once the header size is known. If the header is 44
                // bytes in total, the first uint becomes 40 and the second 44, so record offsets
                // are added to 44 when reading.
                _oOtemp.Set(_dwTmp - 4, _oOtemp.Size() - _dwTmp);
                _oOtemp.Set(_dwTmp, _oOtemp.Size());
                _oOtemp.PushBack(_oTableCfgOsTmp.Data(), _oTableCfgOsTmp.Size());

                _oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                _oFileStream.Write(_oOtemp.Data(), 0, (int)_oOtemp.Size());
                _oFileStream.Flush();
                _oFileStream.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached chapter if present. Otherwise text tables and whole-file binaries are
    /// loaded completely, while indexed binaries read only the index and this key's record. Returns
    /// null for unknown keys.
    /// </summary>
    public CampaignChapter GetCampaignChapter(ushort key) {
        CampaignChapter _oCfg=null;
        if (m_oMapCfg.TryGetValue(key, out _oCfg)) {
            if (_oCfg != null)
                return _oCfg;
        }
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad && !RealLoad()) {
                return null;
            }
        } else {
            if (!_LoadTableAbstract()) {
                return null;
            }
            TableAbstractOffsetInfo _oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out _oTableAbstractOffsetInfo)) {
                return null;
            }
            // Its result is not checked; the map lookup below yields null if the record could not
            // be read.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        _oCfg = null;
        m_oMapCfg.TryGetValue(key, out _oCfg);
        return _oCfg;
    }

    private CampaignChapter _GetCampaignChapter(ushort key) {
        CampaignChapter _oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out _oCfg)) {
            return null;
        }
        return _oCfg;
    }

    /// <summary>
    /// Returns the internal map itself rather than a copy, so changes made by callers affect this
    /// table.
    /// </summary>
    public SortedDictionary<ushort, CampaignChapter> GetAllCampaignChapter() {
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the index, so no records need to be read.
    /// </summary>
    public uint GetCount() {
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad && !RealLoad()) {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract()) {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    /// <summary>
    /// Builds the list in file order from the key order list, skipping keys whose record cannot be
    /// found.
    /// </summary>
    public List<CampaignChapter> GetAllTableCfgSortByLine() {
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        List<CampaignChapter> _oCampaignChapters = new List<CampaignChapter>();
        foreach (var item in m_oVecKeySortByLine) {
            CampaignChapter _oTableChapterCfg = GetCampaignChapter(item);
            if (_oTableChapterCfg != null) {
                _oCampaignChapters.Add(_oTableChapterCfg);
            }
        }
        return _oCampaignChapters;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Reads one record from the open stream at the data start plus the record's index offset.
    /// Requires the index to be loaded, and returns true without reading if the key is already
    /// cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey) {
        if(m_oTableAbstract == null) {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey)) {
            return true;
        }
        TableAbstractOffsetInfo _oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out _oTableAbstractOffsetInfo)) {
            return false;
        }
        try {
            COctetsStream _oTableCfgOsTmp = m_oTableMgr.os;
            _oTableCfgOsTmp.Clear();
            _oTableCfgOsTmp.Resize(_oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + _oTableAbstractOffsetInfo.m_dwOffset), _oTableCfgOsTmp.Data(), 0, (int)_oTableAbstractOffsetInfo.m_dwSize) != _oTableAbstractOffsetInfo.m_dwSize) {
                CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            CampaignChapter _oCampaignChapter = new CampaignChapter();
            // The key stored in the record replaces oKey before insertion.
            _oTableCfgOsTmp.UnMarshal(ref oKey);
            _oTableCfgOsTmp.UnMarshal(_oCampaignChapter);
            m_oMapCfg.Add(oKey, _oCampaignChapter);
        } catch (System.Exception) {
            CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index header of an indexed binary: a length prefix, then the data start offset,
    /// the key order list and key, offset and size triples until the header bytes run out. Fails
    /// for text tables, when indexing is off, or on a short read.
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
            COctetsStream _oTableCfgOsTmp = m_oTableMgr.os;
            _oTableCfgOsTmp.Clear();
            // On success the stream stays open for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) {
                return false;
            }
            uint _dwFirstOffset = 0;
            ChapterCfgTableAbstract _oTableAbstract = new ChapterCfgTableAbstract();
            _oTableCfgOsTmp.Clear();
            _oTableCfgOsTmp.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)_dwFirstOffset, _oTableCfgOsTmp.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint _dwFirstOffsetData = 0;
            _oTableCfgOsTmp.UnMarshal(ref _dwFirstOffsetData);
            _oTableCfgOsTmp.Clear();
            _oTableCfgOsTmp.Resize(_dwFirstOffsetData);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)_dwFirstOffset + 4, _oTableCfgOsTmp.Data(), 0, (int)_dwFirstOffsetData) != _dwFirstOffsetData) {
                CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            _oTableCfgOsTmp.UnMarshal(ref _oTableAbstract.m_dwBeginDataOffset);
            _oTableCfgOsTmp.UnMarshal(m_oVecKeySortByLine);
            while (!_oTableCfgOsTmp.eos()) {
                ushort _wKey = 0;
                TableAbstractOffsetInfo _oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                _oTableCfgOsTmp.UnMarshal(ref _wKey);
                _oTableCfgOsTmp.UnMarshal(ref _oTableAbstractOffsetInfo.m_dwOffset);
                _oTableCfgOsTmp.UnMarshal(ref _oTableAbstractOffsetInfo.m_dwSize);
                _oTableAbstract.m_oMapKey2OffsetInfo.Add(_wKey, _oTableAbstractOffsetInfo);
            }
            // Assigned only after the whole header has decoded, so a failed parse leaves the index
            // unset and a later call tries again.
            m_oTableAbstract = _oTableAbstract;
        } catch (System.Exception) {
            CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream held for lazy reads; the field is cleared, so a second call does
    /// nothing.
    /// </summary>
    public void UnInit() {
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public ChapterCfgTableAbstract TableAbstract {
        get {
            return m_oTableAbstract;
        }
    }
}
