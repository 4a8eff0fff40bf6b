/*
 * Loads a table of PK2V2BaoBox records, keyed by ushort, from a tab-separated text file or from a
 * binary ".bytes" file, and can write the text form back out as either binary layout. Load records
 * the file settings and can load at once; RealLoad, GetPK2V2BaoBox, GetAllPK2V2BaoBox and GetCount
 * otherwise load on first use. When the static HasTableAbstract is set, binary files start with an
 * index of key to offset and size. In that mode a single record is read from an open file stream
 * only when it is asked for. Every step reuses the one COctetsStream owned by the CTableMgr,
 * clearing it first, so its contents only last for a single call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class PK2V2BaoBoxTable
{
    /// <summary>
    /// In-memory form of a binary file's index: where the record data starts in the file, and each
    /// key's slice of that data.
    /// </summary>
    public class PK2V2BaoBoxTableAbstract
    {
        /// <summary>
        /// Absolute file offset at which the record data starts; each entry's m_dwOffset is added
        /// to it when reading.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Offsets stored here are relative to m_dwBeginDataOffset, not to the start of the file.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Records loaded so far; in index mode this can hold only the keys that were asked for.
    /// </summary>
    SortedDictionary<ushort, PK2V2BaoBox> m_oMapCfg = new SortedDictionary<ushort, PK2V2BaoBox>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load has finished; every full-load entry point checks it first, so a table
    /// is parsed only once.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True means the source is tab-separated text, which disables the index path and makes
    /// CreateOctetsFile available.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for later per-key reads until UnInit closes
    /// it.
    /// </summary>
    private FileStream m_oFileStream;
    private PK2V2BaoBoxTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it switches the binary layout and the lookup path for every table of this type at
    /// once.
    /// </summary>
    public static bool HasTableAbstract = false; // 是否有坐标文件，有坐标文件则具备以下特点：1、只有当读取某行数据时才会真正的buff一份这一行数据出来 2、游戏服务器只会载入坐标文件，具体数据在client

    /// <summary>
    /// Tries the index of the plain file name first, then of the name with the region suffix, and
    /// records whichever worked as m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName)) {
            this.m_strRealFileName = m_strFileName;
            return true;
        }
        string tAbstractName = "";
        // 加入地区依赖
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0) {
            // A ".bytes" extension is skipped over, so the suffix goes before the earlier
            // extension instead.
            if (m_strFileName.Substring(index + 1) == "bytes") {
                int notBytesIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (notBytesIndex >= 0) {
                    index = notBytesIndex;
                }
            }
            // E.g. "box.txt.bytes" with suffix "tw" becomes "box_tw.txt.bytes", and "box.bytes"
            // becomes "box_tw.bytes".
            tAbstractName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        } else {
            // With no dot at all, "box" becomes "box_tw".
            tAbstractName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(tAbstractName)) {
            this.m_strRealFileName = tAbstractName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same fallback as _LoadTableAbstract: the plain name first, then the
    /// region-suffixed name built the same way; the name that loaded is stored as
    /// m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName)) {
            this.m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0) {
            if (m_strFileName.Substring(index + 1) == "bytes") {
                int notBytesIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (notBytesIndex >= 0) {
                    index = notBytesIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        } else {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName)) {
            this.m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Writes nothing until an index has been loaded, so plain binary and text tables are never
        // reported.
        if (m_oTableAbstract == null) {
            return;
        }
        if (HasTableAbstract) {
            // Total is the number of keys in the index and Loaded is the number of records read so
            // far, which shows how much the lazy path has pulled in.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        } else {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Public, so it can be called with an exact file name, skipping the suffix fallback of
    /// RealLoad.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // 已加载
        if (m_bRealLoad) {
            return true;
        }
        // 传入文件名不正确 
        if (strFileName == "") {
            return false;
        }
        if (!m_bIsTabFile) {
            // 不是坐标文件则可能有两种情况 1、它本身就是一首文件 2、文件名ends with "bytes"（客户端的情况）
            if (!HasTableAbstract) {
                // Plain binary layout: the whole file is the marshaled dictionary, read in one go.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                // 从文件中读取出来
                if (!m_pFileReader.ReadOctetsFile(strFileName, os)) {
                    return false;
                }
                // 解序列化
                try {
                    os.UnMarshal(m_oMapCfg);
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            } else {
                // 坐标文件则只加载坐标文件，真正的数据文件在CTableBuffer中访问时才真正的载入
                try {
                    // Index layout: the index is loaded first so that m_dwBeginDataOffset and the
                    // open stream are known.
                    if (!_RealLoadTableAbstract(strFileName)) {
                        return false;
                    }

                    // 生成一份临时的数据缓存出来
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the start of the data to the end of the file is a run of key
                    // and record pairs.
                    uint nSize = (uint)this.m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(nSize);
                    if (m_pFileReader.ReadFile(this.m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, 
                        os.Data(), 0, (int)nSize) != nSize) {
                        CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    ushort key = 0;
                    PK2V2BaoBox pk2baobox = new PK2V2BaoBox();
                    // Reads pairs until the buffer is used up; a truncated pair throws, and the
                    // catch below turns that into a failed load.
                    while (!os.eos()) {
                        key = 0;
                        pk2baobox = new PK2V2BaoBox();
                        os.UnMarshal(ref key);
                        os.UnMarshal(pk2baobox);
                        // If a key appears twice, the first record is kept and later ones are
                        // skipped.
                        if (!m_oMapCfg.ContainsKey(key)) {
                            m_oMapCfg.Add(key, pk2baobox);
                        }
                    }
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened for the index is closed here once the data is fully in memory.
            if (m_oFileStream != null) {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // 加载txt文件
        string strLine = m_pFileReader.ReadFile(strFileName);
        if (strLine == null || strLine.Equals(string.Empty)) {
            return false;
        }
        TxtTabFile oReader = new TxtTabFile(false);

        if (!oReader.LoadContent(strLine)) {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        ushort tKeyID = 0;
        // Rows go by the KeyID column; a row whose KeyID is empty or equal to the previous row's
        // key is treated as a continuation of that record and none of its fields are read.
        for (int i = 0; i < oReader.GetRowCount(); i++) {
            string strTest = null;
            oReader.GetUtf16StringWithoutEmpty(i, "KeyID", "", out strTest);
            ushort oKeyID = 0;
            oReader.GetUInt16(i, "KeyID", 0, out oKeyID);
            // An empty KeyID on the first row means an empty table, which still counts as loaded.
            if (strTest == "" && i == 0) {
                m_bRealLoad = true;
                return true;
            }
            PK2V2BaoBox oPK2V2BaoBox = null;
            // Parsed as (KeyID not empty and different from the previous key) or first row. E.g.
            // KeyIDs 5, "", 5, 7 give records 5 and 7, and the second 5 is a continuation; a later
            // non-adjacent 5 is a duplicate.
            if (strTest != "" && tKeyID != oKeyID || i == 0) {
                if (_GetPK2V2BaoBox(oKeyID) != null) {
                    // Duplicate keys fail the whole load; the reported line is the row index plus
                    // 3.
                    CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, oKeyID);
                    return false;
                }
                oPK2V2BaoBox = new PK2V2BaoBox();
                oPK2V2BaoBox.m_wKeyID = oKeyID;
                oReader.GetUInt32(i, "DropID", 0, out oPK2V2BaoBox.m_dwDropID);
                oReader.GetUtf16String(i, "desc", "", out oPK2V2BaoBox.m_strdesc);
                m_oMapCfg[oPK2V2BaoBox.m_wKeyID] = oPK2V2BaoBox;
            } else {
                // Continuation rows reuse the previous key so that tKeyID stays unchanged below.
                oKeyID = tKeyID;
            }
            oPK2V2BaoBox = _GetPK2V2BaoBox(oKeyID);
            tKeyID = oPK2V2BaoBox.m_wKeyID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the settings used by every later lazy load; with bRealLoad false nothing is read yet
    /// and the call always succeeds.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;

        if (bRealLoad) {
            return RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Converts a loaded text table into a binary file named after m_strRealFileName plus ".bytes",
    /// in the layout HasTableAbstract selects.
    /// </summary>
    public bool CreateOctetsFile()
    {
        // 没有进行真正的加载
        if (!this.m_bIsTabFile) {
            return false;
        }
        if (!m_bRealLoad && !RealLoad()) {
            return false;
        }
        if (!HasTableAbstract) {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Plain layout: the whole marshaled dictionary is the file, which is what the plain
            // branch of _RealLoad reads back.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        } else {
            //创建大地图的坐标文件
            PK2V2BaoBoxTableAbstract tAb = new PK2V2BaoBoxTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            TableAbstractOffsetInfo tOffsetInfo = null;
            // First builds the data section: each key followed by its record, noting where each
            // pair starts and how long it is.
            foreach (var kv in m_oMapCfg) {
                tOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data section, matching how
                // _ReadLoadByKey adds m_dwBeginDataOffset.
                tOffsetInfo.m_dwOffset = (uint)os.Size();
                os.Marshal(kv.Key);
                os.Marshal(kv.Value);
                tOffsetInfo.m_dwSize = (uint)os.Size() - tOffsetInfo.m_dwOffset;
                tAb.m_oMapKey2OffsetInfo[kv.Key] = tOffsetInfo;
            }
            {
                COctetsStream tTableOs = new COctetsStream();
                {
                    uint hFlag = 0;
                    // 数据文件开始地址占位，方便写入
                    tTableOs.Marshal(hFlag);
                    {
                        // Header layout: index size, then data start, then entries of key, offset
                        // and size, then the data. keySet marks the data-start field.
                        uint keySet = (uint)tTableOs.Size();
                        tTableOs.Marshal(hFlag);
                        foreach (var kv in tAb.m_oMapKey2OffsetInfo) {
                            tTableOs.Marshal(kv.Key);
                            tTableOs.Marshal(kv.Value.m_dwOffset);
                            tTableOs.Marshal(kv.Value.m_dwSize);
                        }
                        // Fills the first field with the index length counted from after that
                        // field, i.e. the data-start field plus all entries; with E bytes of
                        // entries it is 4 + E, which is what _RealLoadTableAbstract reads next.
                        tTableOs.Set(keySet - 4, (uint)tTableOs.Size() - keySet);
                        // 把数据文件开始地址写入
                        tTableOs.Set(keySet, (uint)tTableOs.Size());
                        // Appends the data section built earlier, so the stored offsets line up
                        // with the value just written.
                        tTableOs.PushBack(os.Data(), (uint)os.Size());
                        FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fileStream.Write(tTableOs.Data(), 0, (int)tTableOs.Size());
                        fileStream.Flush();
                        fileStream.Close();
                    }
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// A record that is already cached is returned at once, with no file access.
    /// </summary>
    public PK2V2BaoBox GetPK2V2BaoBox(ushort key)
    {
        PK2V2BaoBox oPK2V2BaoBox = null;
        if (m_oMapCfg.TryGetValue(key, out oPK2V2BaoBox)) {
            if (oPK2V2BaoBox != null) {
                return oPK2V2BaoBox;
            }
        }
        // Text tables and plain binary tables can only be loaded whole.
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad && !RealLoad()) {
                return null;
            }
        } else {
            // Index mode: only the index and the one requested record are read, never the whole
            // file.
            if (!_LoadTableAbstract()) {
                return null;
            }
            // 坐标中可能没有key的情况，直接返回null
            TableAbstractOffsetInfo oAbstractInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oAbstractInfo)) {
                return null;
            }
            // Its result is not checked; a failed read just leaves the key missing, so the lookup
            // below returns null.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oPK2V2BaoBox = null;
        m_oMapCfg.TryGetValue(key, out oPK2V2BaoBox);
        return oPK2V2BaoBox;
    }

    private PK2V2BaoBox _GetPK2V2BaoBox(ushort key)
    {
        PK2V2BaoBox oPK2V2BaoBox = null;
        if (!m_oMapCfg.TryGetValue(key, out oPK2V2BaoBox)) {
            return null;
        }
        return oPK2V2BaoBox;
    }

    public SortedDictionary<ushort, PK2V2BaoBox> GetAllPK2V2BaoBox()
    {
        // In index mode this reads every record from the data section, not only the cached ones.
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // Same split as GetPK2V2BaoBox: the count comes from the loaded records, or else from the
        // index without reading any records.
        if (!HasTableAbstract || m_bIsTabFile) {
            if (!m_bRealLoad && !RealLoad()) {
                return 0;
            }
            return (uint)(m_oMapCfg.Count);
        } else {
            if (!_LoadTableAbstract()) {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get {
            return this.m_bRealLoad;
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

    //**************************************************
    // 坐标功能

    // 从坐标文件中载入数据
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        // Needs the index and its open stream from _RealLoadTableAbstract.
        if (m_oTableAbstract == null) {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey)) {
            return true;
        }

        TableAbstractOffsetInfo oAbstractInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oAbstractInfo)) {
            return false;
        }
        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The buffer is sized to exactly one key and record pair, as recorded in the index.
            os.Resize(oAbstractInfo.m_dwSize);
            // The absolute position is the start of the data plus the entry's relative offset.
            if (m_pFileReader.ReadFile(this.m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset
                + oAbstractInfo.m_dwOffset), os.Data(), 0, (int)oAbstractInfo.m_dwSize) != oAbstractInfo.m_dwSize) {
                CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            PK2V2BaoBox cfg = new PK2V2BaoBox();
            // The key is read back from the file, overwriting oKey, so the cached record goes
            // under the key stored in the data.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        } catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
       
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 坐标已经加载
        if (m_oTableAbstract != null) {
            return true;
        }
        // 不需要坐标
        if (!HasTableAbstract) {
            return false;
        }
        // 文件类型不对
        if (m_bIsTabFile) {
            return false;
        }
        // 传入文件名不正确
        if (strFilePath == "") {
            return false;
        }
        /*
        打开文件
        获得坐标文件的起始位置
        载入开垦文件的坐标数据
         */
        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open after this returns, because per-key reads need it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null) {
                return false;
            }
            //读取文件的指定数据段，前4个字节是数据段的开始位置，接下来4个字节是段的长度
            uint nFileOffset = 0;
            PK2V2BaoBoxTableAbstract ab = new PK2V2BaoBoxTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(this.m_oFileStream, (int)nFileOffset, os.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            // 取出索引文件开始位置
            uint nIndexSize = 0;
            // The first 4 bytes give the index length, which is then read from offset 4 onward.
            os.UnMarshal(ref nIndexSize);
            os.Clear();
            os.Resize(nIndexSize);
            if (m_pFileReader.ReadFile(this.m_oFileStream, (int)nFileOffset + 4, os.Data(), 0, (int)nIndexSize) != nIndexSize) {
                CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index starts with the absolute data offset, followed by entries until the buffer
            // ends; a duplicate key makes Add throw and fails the load.
            os.UnMarshal(ref ab.m_dwBeginDataOffset);
            while (!os.eos()) {
                ushort baoboxKey = 0;
                TableAbstractOffsetInfo toffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref baoboxKey);
                os.UnMarshal(ref toffsetInfo.m_dwOffset);
                os.UnMarshal(ref toffsetInfo.m_dwSize);
                ab.m_oMapKey2OffsetInfo.Add(baoboxKey, toffsetInfo);
            }
            this.m_oTableAbstract = ab;
        } catch(Exception) {
            CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    // 非编辑器的情况下大量数据不打开，直接把文件流句柄关闭
    public void UnInit()
    {
        // Clears the field so later calls see no open stream.
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(this.m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Exposes the loaded index, which stays null until _RealLoadTableAbstract succeeds.
    /// </summary>
    public PK2V2BaoBoxTableAbstract TableAbstract
    {
        get {
            return this.m_oTableAbstract;
        }
    }
}
