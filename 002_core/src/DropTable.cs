/*
 * Loads drop configurations keyed by a ushort drop ID, either by parsing a tab-separated text
 * table or from a binary .bytes file, and can write a loaded text table out as such a binary file.
 * The public getters load lazily: with a text file, or when the static HasTableAbstract is off,
 * they trigger one full load. With a binary file and HasTableAbstract on, they first read only a
 * header (per-drop summaries plus a key-to-offset index) and then decode single records by seeking
 * into the file stream kept open. Both the full load and the header load try the given name first
 * and then the same name with the manager's suffix inserted, and they record whichever worked in
 * m_strRealFileName. All decoding goes through the manager's shared octets buffer, which each step
 * clears before use.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

//掉落页表
public class DropTable {
    /// <summary>
    /// Supplies the file name suffix and the shared octets buffer; set by Load, which must run
    /// before any other member is used.
    /// </summary>
    private CTableMgr m_oTableMgr;
    //文件名称
    private string m_strFileName;
    //传入的文件名（不包含_[渠道]这个部分）
    private string m_strRealFileName;
    //是否已经读取的标识
    private bool m_bRealLoad = false;
    //是否是原始表格文件（txt)
    private bool m_bIsTabFile = false;
    //文件结构
    private SortedDictionary<ushort, DropConf> m_oMapCfg = new SortedDictionary<ushort, DropConf>();
    //是否使用摘要信息
    public static bool HasTableAbstract = true;
    //掉落类型对应的摘要信息
    private SortedDictionary<ushort, DropAbstractConf> m_oMapAbstractCfg = new SortedDictionary<ushort, DropAbstractConf>();
    //文件按body部分写入，写入时记录每块写入的位置和长度
    public class DropTableAbstract {
        /// <summary>
        /// Absolute file position where the record data begins; each index offset is relative to
        /// it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        /// <summary>
        /// Maps each drop ID to the offset and byte length of its marshalled key-plus-DropConf
        /// record within the data region.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Stays null until a binary header has been parsed; once set, _RealLoadTableAbstract returns
    /// true without rereading, whatever path it is given.
    /// </summary>
    private DropTableAbstract m_oTableAbstract = null;
    //文件读取
    private IFileReader m_pFileReader = null;
    //文件的指针
    private FileStream m_oFileStream = null;
    //加载摘要信息
    private bool _LoadTableAbstract() {
        // The header of the exact name wins; the suffixed name is tried only if that attempt
        // fails.
        if (_RealLoadTableAbstract(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTmpFileName = "";
        //先查看原始文件是否存在，不考虑后缀，如a.txt
        int pos = m_strFileName .LastIndexOf ('.');
        if (pos>=0 ) {
            //如果是bytes,继续查找分割点
            if (m_strFileName .Substring (pos +1) == "bytes") {
                int posPart = m_strFileName.Substring (0,pos ).LastIndexOf ('.');
                if (posPart >=0 ) {
                    //.bytes之前还有分割
                    pos = posPart;
                }
            }
            // With suffix x, "drop.txt" gives "drop_x.txt"; for "drop.txt.bytes" the cut moves to
            // the earlier dot, giving "drop_x.txt.bytes", the same name CreateOctetsFile writes
            // from a loaded drop_x.txt; a bare "drop.bytes" has no earlier dot and becomes
            // "drop_x.bytes".
            strTmpFileName = m_strFileName.Substring (0,pos ) +"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring (pos);
        }else {
            // Without any dot the suffix is simply appended, so "drop" becomes "drop_x".
            strTmpFileName = m_strFileName +"_"+m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(strTmpFileName)) {
            m_strRealFileName = strTmpFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract, but for the full load; on success
    /// m_strRealFileName names the file actually read, which CreateOctetsFile later uses as its
    /// output base.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTmpFileName = "";
        //先查看原始文件是否存在，不考虑后缀，如a.txt
        int pos = m_strFileName .LastIndexOf ('.');
        if (pos>=0 ) {
            //如果是bytes,继续查找分割点
            if (m_strFileName .Substring (pos +1) == "bytes") {
                int posPart = m_strFileName.Substring (0,pos ).LastIndexOf ('.');
                if (posPart >=0 ) {
                    //.bytes之前还有分割
                    pos = posPart;
                }
            }
            strTmpFileName = m_strFileName.Substring (0,pos ) +"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring (pos);
        }else {
            strTmpFileName = m_strFileName +"_"+m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoad(strTmpFileName)) {
            m_strRealFileName = strTmpFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Prints nothing until a binary index has been read; Total is the number of indexed records
    /// and Loaded the number decoded so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb) {
        if (m_oTableAbstract == null) {
            return;
        }
        if (DropTable.HasTableAbstract) {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        } else {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    //新的读取文件，2个版本，一个是新版本，是实际的 bytes文件。另外一个兼容处理 txt
    public bool _RealLoad(string strFileName) {
        // A completed full load is never repeated; later calls return true even with another file
        // name, so RealLoad's fallback only matters when the first attempt fails.
        if (m_bRealLoad) {
            return true;
        }
        if (strFileName == "") {
            return false;
        }
        if (!m_bIsTabFile) {
            // Without the header mode the whole file is one marshalled map, decoded in a single
            // call.
            if (!HasTableAbstract) {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os)) {
                    return false;
                }
                try {
                    os.UnMarshal(m_oMapCfg);
                } catch (System.Exception) {
                    CLogProcessor.Instance().LOG_CRI("DropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

                //整理摘要信息
                foreach ( KeyValuePair<ushort , DropConf> item in m_oMapCfg){
                    DropAbstractConf raConf =new DropAbstractConf();
                    raConf .m_oVecDropsItem =item.Value.m_oVecDropsItem ;
                    m_oMapAbstractCfg[item.Key] =raConf ;
                }
            } else {
                //读取全部数据
                try {
                    // Header mode reuses the index reader to learn where the data starts and to
                    // open the stream, then decodes every record from one read instead of one seek
                    // per key.
                    if (!_RealLoadTableAbstract(strFileName)) {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Data runs from m_dwBeginDataOffset to the end of the file; a 500-byte file
                    // whose data starts at 62 gives a 438-byte read.
                    uint dwTmpLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwTmpLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)(dwTmpLen)) != dwTmpLen) {
                        CLogProcessor.Instance().LOG_CRI("DropTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are a key followed by its DropConf, back to back, until the buffer
                    // is used up.
                    while (!os.eos()) {
                        ushort DropID = 0;
                        DropConf oConf = new DropConf();
                        os.UnMarshal(ref DropID);
                        os.UnMarshal(oConf);
                        // Records already pulled in by _ReadLoadByKey are kept; on a repeated key
                        // the first one wins.
                        if (!m_oMapCfg.ContainsKey(DropID)) {
                            m_oMapCfg.Add(DropID, oConf);
                        }
                    }
                } catch (System.Exception) {
                    CLogProcessor.Instance().LOG_CRI("DropTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Once every record is in memory the stream is no longer needed for reads, so it is
            // closed.
            if (m_oFileStream != null) {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        //-----------------------------------------------下面的代码是原来读取表格文件的代码--------------------------------------------------------------
        string strTxtTabFileContent = m_pFileReader.ReadFile(strFileName);
        // A missing or empty text file counts as a failure, letting RealLoad try the suffixed
        // name.
        if (strTxtTabFileContent == null || strTxtTabFileContent.Equals(string.Empty)) {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strTxtTabFileContent)) {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // load config
        ushort LastDropID = 0;
        // Rows group by drop: a row with a DropID starts a new drop, and following rows with an
        // empty DropID add further items to it; rows (5, item 10), (blank, item 11), (6, blank)
        // give drop 5 with two items and drop 6 with none.
        for (int i = 0; i < oTabFile.GetRowCount(); ++i) {
            // new a DropConf
            string strDropIDTemp;
            oTabFile.GetUtf16StringWithoutEmpty(i, "DropID", "", out strDropIDTemp);
            ushort wDropID = 0;
            oTabFile.GetUInt16(i, "DropID", 0, out wDropID);

            // An empty DropID on the first row means the table holds no drops; the load still
            // counts as done, leaving both maps empty.
            if (strDropIDTemp == "" && i == 0) {
                m_bRealLoad = true;
                return true;
            }

            DropConf pConf = null;
            // Row 0 always opens a drop; a later non-empty DropID equal to the previous row's is
            // taken as a continuation rather than a duplicate, while a repeat further down is
            // rejected below.
            if ((strDropIDTemp != "" && LastDropID != wDropID) || i == 0) {
                // config
                if (_GetDropConf(wDropID) != null) {
                    CLogProcessor.Instance().LOG_CRI("DropTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wDropID);
                    return false;
                }
                pConf = new DropConf();
                pConf.m_wDropID = wDropID;
                oTabFile.GetInt32(i, "Gold", 0, out pConf.m_nGold);
                oTabFile.GetUInt16(i, "GoldOffset", 0, out pConf.m_wGoldOffset);
                oTabFile.GetUInt16(i, "YuanBao", 0, out pConf.m_wYuanBao);
                oTabFile.GetUInt16(i, "YuanBaoOffset", 0, out pConf.m_wYuanBaoOffset);
                oTabFile.GetUInt32(i, "Tili", 0, out pConf.m_dwTili);
                oTabFile.Getbyte(i, "LoopLowerLimit", 0, out pConf.m_btLoopLowerLimit);
                oTabFile.Getbyte(i, "LoopUpperLimit", 0, out pConf.m_btLoopUpperLimit);
                oTabFile.GetDouble(i, "LossParam", 0.0, out pConf.m_dLossParam);
                oTabFile.GetUInt32(i, "GuildContribution", 0, out pConf.m_dwGuildContribution);

                //章鱼副本掉落类型(2018-10-27)
                string strTmpRandMode;
                // An empty RandMode cell defaults to ERM_FAKE_RAND; a name that Enum.Parse rejects
                // is swallowed, leaving the DropConf's own default.
                oTabFile.GetUtf16StringWithoutEmpty(i, "RandMode", "ERM_FAKE_RAND", out strTmpRandMode);
                try {
                    pConf.m_eRandMode = (ERandMode)System.Enum.Parse(typeof(ERandMode), strTmpRandMode);
                } catch (System.Exception) {

                }
                // add to map
                m_oMapCfg[pConf.m_wDropID] = pConf;
            } else {
                // Continuation rows reuse the previous drop ID so the item lands in that drop.
                wDropID = LastDropID;
            }

            // config dropitem
            pConf = _GetDropConf(wDropID);
            bool bFillItem = false;
            DropItemConf stDropItemTmp = new DropItemConf();
            string strItemIDTemp;
            oTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", "", out strItemIDTemp);
            // A row without ItemID adds no item, so a drop's item list can stay empty.
            bFillItem = (strItemIDTemp != "");
            if (bFillItem) {
                oTabFile.GetUInt32(i, "ItemID", 0, out stDropItemTmp.m_dwItemID);
                oTabFile.GetUInt16(i, "ItemNumRand1", 0, out stDropItemTmp.m_wItemNumRand1);
                oTabFile.GetUInt16(i, "ItemNumRand2", 0, out stDropItemTmp.m_wItemNumRand2);
                oTabFile.GetUInt16(i, "ItemProb1", 0, out stDropItemTmp.m_wItemProb1);
                oTabFile.GetUInt16(i, "ItemProb2", 0, out stDropItemTmp.m_wItemProb2);
                oTabFile.Getbyte(i, "NType", 0, out stDropItemTmp.m_btNType);
                oTabFile.GetUInt16(i, "FakeK", 0, out stDropItemTmp.m_wFakeK);
                oTabFile.GetUInt16(i, "FakeRand1", 0, out stDropItemTmp.m_wFakeRand1);
                oTabFile.GetUInt16(i, "FakeRand2", 0, out stDropItemTmp.m_wFakeRand2);

                pConf.m_oVecDropsItem.Add(stDropItemTmp);
            }

            // Carries the current drop into the next row's continuation check.
            LastDropID = pConf.m_wDropID;
        }

        //摘录摘要信息
        foreach (KeyValuePair<ushort, DropConf> item in m_oMapCfg) {
            DropAbstractConf raConf = new DropAbstractConf();
            raConf.m_oVecDropsItem = item.Value.m_oVecDropsItem;
            m_oMapAbstractCfg[item.Key] = raConf;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the sources; with bRealLoad false nothing is read and true is returned,
    /// deferring the work to the first getter.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return (false == bRealLoad) || RealLoad();
    }

    public bool CreateOctetsFile() {
        //当前如果是bytes文件，就不支持创建了
        if (!m_bIsTabFile) {
            return false;
        }
        //试着去做一次真正的Load
        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return false;
            }
        }
        // The reader picks its parser from HasTableAbstract alone, so the flag in force when the
        // file is read must match the one used here.
        if (!HasTableAbstract) {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Written as the real name plus ".bytes", so drop_x.txt becomes drop_x.txt.bytes.
            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(os.Data(), 0, (int)os.Size());
            stream.Flush();
            stream.Close();
        } else {
            DropTableAbstract pTableAbstract = new DropTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            //将每条数据写入缓冲区，并记录位置和长度
            foreach (KeyValuePair<ushort, DropConf> kp in m_oMapCfg) {
                TableAbstractOffsetInfo stTmpInfo = new TableAbstractOffsetInfo();
                stTmpInfo.m_dwOffset = os.Size();
                os.Marshal(kp.Key);
                os.Marshal(kp.Value);
                stTmpInfo.m_dwSize = os.Size() - stTmpInfo.m_dwOffset;
                pTableAbstract.m_oMapKey2OffsetInfo[kp.Key] = stTmpInfo;
            }
            FileStream stream = null;
            COctetsStream osTotal = new COctetsStream();
            //写入总文件
            uint nTmp = 0;
            // Layout built below: a uint length A, the summary map (A bytes), a uint length B,
            // then B bytes holding the data start offset and the key, offset, size triples,
            // followed by the records.
            osTotal.Marshal(nTmp);
            uint nTmp1 = osTotal.Size();
            osTotal.Marshal(m_oMapAbstractCfg);   //之前读取出来的 摘要信息的总共尺寸
            // Patches the placeholder at position 0 with the summary map's length A.
            osTotal.Set(0, osTotal.Size() - nTmp1);
            nTmp = 0;
            osTotal.Marshal(nTmp);
            // nTmp1 now points at the data-start placeholder, just after the second length field.
            nTmp1 = osTotal.Size();
            osTotal.Marshal(nTmp);
            foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kp in pTableAbstract.m_oMapKey2OffsetInfo) {
                osTotal.Marshal(kp.Key);
                osTotal.Marshal(kp.Value.m_dwOffset);
                osTotal.Marshal(kp.Value.m_dwSize);
            }
            //写入总文件后退四位，写入大小，这个时候，m_dwBeginDataOffset 等于了这次写入的总文件尺寸
            osTotal.Set(nTmp1 - 4, osTotal.Size() - nTmp1);
            osTotal.Set(nTmp1, osTotal.Size());
            osTotal.PushBack(os.Data(), os.Size());
            stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(osTotal.Data(), 0, (int)osTotal.Size());
            stream.Flush();
            stream.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached config at once; otherwise text tables and the non-header mode do one full
    /// load, while header mode reads the index and decodes just this key, returning null when the
    /// key is not indexed or the load fails.
    /// </summary>
    public DropConf GetDropConf(ushort key) {

        DropConf pConf = null;
        if (m_oMapCfg.TryGetValue(key, out pConf)) {
            if (pConf != null) {
                return pConf;
            }
        }
        if (!HasTableAbstract || m_bIsTabFile) {
            //实际读取表格文件
            if (!m_bRealLoad) {
                if (!RealLoad()) {
                    return null;
                }
            }
        } else {
            //准备Load目标Key的表格
            if (!_LoadTableAbstract()) {
                return null;
            }
            TableAbstractOffsetInfo stTmpInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out stTmpInfo)) {
                return null;
            }
            // Its result is not checked; the lookup below returns null if the record could not be
            // read.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pConf = null;
        m_oMapCfg.TryGetValue(key, out pConf);
        return pConf;
    }

    //只在文件内部使用
    private DropConf _GetDropConf(ushort key) {
        DropConf pConf = null;
        if (!m_oMapCfg.TryGetValue(key, out pConf)) {
            return null;
        }

        return pConf;
    }

    /// <summary>
    /// Always forces a full load, even in header mode, so every record gets decoded.
    /// </summary>
    public SortedDictionary<ushort, DropConf> GetAllDropConf() {
        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In header mode this counts index entries, meaning every drop in the file, without decoding
    /// them; otherwise it counts loaded configs.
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

    //读取指定key
    private bool _ReadLoadByKey(string strFilePath, ushort oKey) {
        // Needs the header and open stream set up by _RealLoadTableAbstract.
        if (m_oTableAbstract == null) {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey)) {
            return true;
        }
        TableAbstractOffsetInfo stTmpInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out stTmpInfo)) {
            return false;
        }
        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(stTmpInfo.m_dwSize);
            // The record's file position is the data start plus its relative offset; with data
            // starting at 62 and an offset of 40, the read begins at byte 102.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + stTmpInfo.m_dwOffset), os.Data(), 0, (int)(stTmpInfo.m_dwSize)) != stTmpInfo.m_dwSize) {
                CLogProcessor.Instance().LOG_CRI("DropTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            DropConf oConf = new DropConf();
            // oKey is overwritten with the key stored in the record, and the config is filed under
            // that key; Add throws if it is already present, which the catch below turns into
            // false.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oConf);
            m_oMapCfg.Add(oKey, oConf);
        } catch (System.Exception) {
            CLogProcessor.Instance().LOG_CRI("DropTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath) {
        // Header state is kept once parsed; the text-table and non-header cases have no header, so
        // they fail without touching the file.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open in m_oFileStream for later per-key reads and for the bulk read
            // in _RealLoad.
            m_oFileStream = (FileStream)m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) {
                return false;
            }
            uint dwTmpLen = 0;
            uint nOffset = 0;
            //先读取前4个字节，表明摘要信息的长度
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, 0, os.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract2, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first uint is the byte length A of the summary map stored right after it.
            os.UnMarshal(ref nOffset);
            //读取摘要信息
            os.Clear();
            os.Resize(nOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, 4, os.Data(), 0, (int)nOffset) != nOffset) {
                CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract3, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(m_oMapAbstractCfg);
            // dwTmpLen is the position of the second length field, 4 + A.
            dwTmpLen = nOffset + 4;

            //解析位置信息摘要信息
            DropTableAbstract pTmpAbstract = new DropTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTmpLen, os.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint nTmp = 0;
            os.UnMarshal(ref nTmp);
            os.Clear();
            os.Resize(nTmp);
            // That section starts 4 bytes further on and holds the data start offset followed by
            // key, offset, size triples until it runs out.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTmpLen + 4, os.Data(), 0, (int)nTmp) != nTmp) {
                CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref pTmpAbstract.m_dwBeginDataOffset);
            while (!os.eos()) {
                ushort nTmpKey = 0;
                TableAbstractOffsetInfo stTmpInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref nTmpKey);
                os.UnMarshal(ref stTmpInfo.m_dwOffset);
                os.UnMarshal(ref stTmpInfo.m_dwSize);
                // Add throws on a repeated key in the index, failing the whole header load through
                // the catch.
                pTmpAbstract.m_oMapKey2OffsetInfo.Add(nTmpKey, stTmpInfo);
            }
            // Set only after every read succeeded, so a failed attempt leaves the header unset and
            // the other file name can be tried.
            m_oTableAbstract = pTmpAbstract;
        } catch (System.Exception) {
            CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// In header mode this returns the stored summaries without decoding any DropConf record.
    /// </summary>
    public SortedDictionary<ushort, DropAbstractConf> GetAllAbstractCfg() {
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
        }
        return m_oMapAbstractCfg;
    }

    public DropAbstractConf GetAbstractCfg(ushort key) {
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
        }		
		// Guards the lookup below against a missing summary map.
		if( m_oMapAbstractCfg == null)
		{
			return null;
		}
        DropAbstractConf pConf = null;
        if (m_oMapAbstractCfg.TryGetValue(key, out pConf)) {
            if (pConf != null) {
                return pConf;
            }
        }
        return null;
    }

    /// <summary>
    /// Releases the stream held open for per-key reads; call it once the table is no longer
    /// queried.
    /// </summary>
    public void UnInit() {
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Exposes the parsed index, null until a binary header has been read.
    /// </summary>
    public DropTableAbstract TableAbstract {
        get {
            return m_oTableAbstract;
        }
    }
}
