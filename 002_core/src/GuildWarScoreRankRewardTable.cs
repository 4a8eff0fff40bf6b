/*
 * Loads a rank-keyed table of reward drop IDs into a sorted dictionary, either by parsing a
 * tab-separated text file or by reading a binary file that CreateOctetsFile writes from the parsed
 * text. Load stores the manager, reader and file name and may defer reading, while the lookup
 * methods load on first use. When the static HasTableAbstract is set, binary files start with an
 * index of record offsets, so lookups read only that index and then fetch single records through a
 * file stream that stays open. Every load step reuses the manager's shared byte stream and clears
 * it first, so its contents never survive from one call to the next.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using OBBENOR;

public class GuildWarScoreRankRewardTable
{
    public GuildWarScoreRankRewardTable() {
    }

    /// <summary>
    /// Reads only the lazy-mode index, trying the configured name first and then the suffixed
    /// fallback built the same way as in RealLoad; the name that worked is kept for later per-key
    /// reads.
    /// </summary>
    private bool _LoadTableAbstract() {
        if (_RealLoadTableAbstract(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // The fallback inserts "_" plus the manager's suffix before the extension; when the
        // extension is "bytes" and an earlier dot exists, it goes before that dot instead. With
        // suffix S, "a.txt.bytes" becomes "a_S.txt.bytes", "a.bytes" becomes "a_S.bytes" and "a"
        // becomes "a_S".
        string strOtherFileName = "";
        int nExtPos = m_strFileName.LastIndexOf('.');
        if (nExtPos >= 0) {
            if (m_strFileName.Substring(nExtPos + 1) == "bytes") {
                int nExtPos2 = m_strFileName.Substring(0, nExtPos).LastIndexOf('.');
                if (nExtPos2 >= 0) {
                    nExtPos = nExtPos2;
                }
            }
            strOtherFileName = m_strFileName.Substring(0, nExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtPos);
        } else {
            strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strOtherFileName)) {
            m_strRealFileName = strOtherFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load entry point: tries the configured name, then the suffixed fallback, and records
    /// the name that succeeded in m_strRealFileName, which CreateOctetsFile uses as the base of its
    /// output path.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Same fallback naming as in _LoadTableAbstract.
        string strOtherFileName = "";
        int nExtPos = m_strFileName.LastIndexOf('.');
        if (nExtPos >= 0) {
            if (m_strFileName.Substring(nExtPos + 1) == "bytes") {
                int nExtPos2 = m_strFileName.Substring(0, nExtPos).LastIndexOf('.');
                if (nExtPos2 >= 0) {
                    nExtPos = nExtPos2;
                }
            }
            strOtherFileName = m_strFileName.Substring(0, nExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtPos);
        } else {
            strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strOtherFileName)) {
            m_strRealFileName = strOtherFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until the lazy-mode index has been read; Total counts index entries, while
    /// Loaded counts records actually parsed so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb) {
        if (null==m_oTableAbstract) {
            return;
        }

        if (HasTableAbstract) {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        } else {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Fills m_oMapCfg from strFileName in one of three ways chosen by m_bIsTabFile and
    /// HasTableAbstract. After any earlier success it returns true at once, so the fallback attempt
    /// in RealLoad never reloads.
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
                // Plain binary layout: the whole file is one marshalled dictionary.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os)) {
                    return false;
                }
                try {
                    os.UnMarshal(m_oMapCfg);
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            } else {
                try {
                    // Indexed layout: reading the index also opens m_oFileStream, and records
                    // start at m_dwBeginDataOffset, so everything from there to the end of the
                    // file is read in one go.
                    if (!_RealLoadTableAbstract(strFileName)) {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize) {
                        CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos()) {
                        uint oKey = 0;
                        GuildWarScoreRankRewardCfg oValue = new GuildWarScoreRankRewardCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oValue);

                        // Records already fetched one at a time by _ReadLoadByKey keep their
                        // existing objects, and a key repeated in the file is ignored rather than
                        // failing the load.
                        if (!m_oMapCfg.ContainsKey(oKey)) {
                            m_oMapCfg.Add(oKey, oValue);
                        }
                    }
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The per-key stream is closed once every record is in memory.
            if (m_oFileStream != null) {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: an unreadable or empty file is a failure, but a file whose first data row has
        // an empty Rank counts as a successfully loaded empty table.
        string strTextContent = m_pFileReader.ReadFile(strFileName);
        if ((strTextContent == null) || strTextContent.Equals(string.Empty)) {
            return false;
        }

        TxtTabFile oTab = new TxtTabFile(false);
        if (!oTab.LoadContent(strTextContent)) {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rank of the entry that the previous row belonged to.
        uint nRank= 0;
        for (int row = 0; row < oTab.GetRowCount(); ++row) {
            string rowstr;
            oTab.GetUtf16StringWithoutEmpty(row, "Rank", "", out rowstr);

            uint __nRank = 0;
            oTab.GetUInt32(row, "Rank", 0, out __nRank);

            if (rowstr == "" && row == 0) {
                m_bRealLoad = true;
                return true;
            }

            GuildWarScoreRankRewardCfg pItem = null;
            if ((rowstr != "" && nRank != __nRank) || row==0) {
                if (null != _GetGuildWarScoreRankRewardCfg(__nRank)) {
                    CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", row+3, __nRank);
                    return false;
                }

                pItem = new GuildWarScoreRankRewardCfg();
                pItem.m_dwRank = __nRank;
                oTab.GetUInt32(row, "DropID0", 0, out pItem.m_dwDropID0);
                oTab.GetUInt32(row, "DropID1", 0, out pItem.m_dwDropID1);
                oTab.GetUInt32(row, "DropID2", 0, out pItem.m_dwDropID2);
                oTab.GetUInt32(row, "DropID3", 0, out pItem.m_dwDropID3);
                oTab.GetUInt32(row, "DropID4", 0, out pItem.m_dwDropID4);
                m_oMapCfg[pItem.m_dwRank] = pItem;
            } else {
                __nRank = nRank;
            }

            // Either branch leaves this key in the map, so pItem is non-null here and nRank
            // carries the current entry on to the next row.
            pItem = _GetGuildWarScoreRankRewardCfg(__nRank);
            nRank = pItem.m_dwRank;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores collaborators and the file name; with bRealLoad false nothing is read and the table
    /// loads on first access. bIsTabFile picks text parsing or binary reading for every later load.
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
    /// Converts a loaded text table into a binary file named m_strRealFileName plus ".bytes", and
    /// refuses when the source is already binary. The layout follows HasTableAbstract and matches
    /// what _RealLoad and _RealLoadTableAbstract read back.
    /// </summary>
    public bool CreateOctetsFile() {
        if (!m_bIsTabFile) {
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

            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        } else {
            GuildWarScoreRankRewardTableAbstract pTableAbstract = new GuildWarScoreRankRewardTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            {
                FileStream oFileStream = null;
                // Records go into the shared stream first, each as key then value; offsets are
                // relative to the start of this data block, not the file.
                foreach (KeyValuePair<uint, GuildWarScoreRankRewardCfg> Key in m_oMapCfg) {
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

                    oOffsetInfo.m_dwOffset = osData.Size();
                    osData.Marshal(Key.Key);
                    osData.Marshal(Key.Value);
                    oOffsetInfo.m_dwSize = osData.Size() - oOffsetInfo.m_dwOffset;

                    pTableAbstract.m_oMapKey2OffsetInfo[Key.Key] = oOffsetInfo;
                }

                // The header needs its own stream because osData occupies the manager's shared
                // one.
                COctetsStream os = new COctetsStream();
                {
                    // First uint is a placeholder for the index length.
                    uint dwCount = 0;
                    os.Marshal(dwCount);
                    {
                        // dwBASize marks the second placeholder, which will hold the absolute
                        // start of the record data.
                        uint dwBASize = os.Size();
                        os.Marshal(dwCount);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in pTableAbstract.m_oMapKey2OffsetInfo) {
                            os.Marshal(pair.Key);
                            os.Marshal(pair.Value.m_dwOffset);
                            os.Marshal(pair.Value.m_dwSize);
                        }
                        // Back-fills both placeholders: the first with the bytes following it, the
                        // second with the full header size, where the data block begins. With two
                        // records and 4-byte uints, the header is 4 + 4 + 2*12 = 32 bytes, so the
                        // file starts with 28 and then 32.
                        os.Set(dwBASize - 4, (uint)(os.Size() - dwBASize));
                        os.Set(dwBASize, os.Size());
                        os.PushBack(osData.Data(), osData.Size());

                        oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        oFileStream.Write(os.Data(), 0, (int)os.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached entry when present. Otherwise text files and full-load mode load the
    /// whole table once, while lazy binary mode reads the index and then only this record. Returns
    /// null when the key is absent or loading fails.
    /// </summary>
    public GuildWarScoreRankRewardCfg GetGuildWarScoreRankRewardCfg(uint key) {
        GuildWarScoreRankRewardCfg pCfgRet = null;
        if (m_oMapCfg.TryGetValue(key, out pCfgRet)) {
            if (pCfgRet != null) {
                return pCfgRet;
            }
        }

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

            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo)) {
                return null;
            }
            // 读取Value
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfgRet = null;
        m_oMapCfg.TryGetValue(key, out pCfgRet);
        return pCfgRet;
    }

    /// <summary>
    /// Map lookup with no loading; the text parser uses it to detect duplicate ranks.
    /// </summary>
    private GuildWarScoreRankRewardCfg _GetGuildWarScoreRankRewardCfg(uint key) {
        GuildWarScoreRankRewardCfg pCfgRet = null;
        if (!m_oMapCfg.TryGetValue(key, out  pCfgRet)) {
            return null;
        }
        return pCfgRet;
    }

    /// <summary>
    /// Forces a full load even in lazy mode and returns the internal dictionary itself, so changes
    /// made by callers alter the table.
    /// </summary>
    public SortedDictionary<uint, GuildWarScoreRankRewardCfg> GetAllGuildWarScoreRankRewardCfg() {
        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In lazy binary mode the count comes from the index alone, so no records are read; otherwise
    /// a full load is forced.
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
    /// Reads one record from the still-open m_oFileStream at the data start plus the index offset,
    /// for the indexed size. oKey is overwritten by the key stored in the record; if that key is
    /// already mapped, Add throws and the call logs and returns false.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey) {
        if (null == m_oTableAbstract) {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey)) {
            return true; 
        }

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo)) {
            return false;
        }

        try {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize) {
                CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            {
                GuildWarScoreRankRewardCfg oValue = new GuildWarScoreRankRewardCfg();
                os.UnMarshal(ref oKey);
                os.UnMarshal(oValue);

                m_oMapCfg.Add(oKey, oValue);
            }
        } catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the index at the front of a lazy binary file: a uint giving the index length, then
    /// that many bytes holding the absolute data start followed by key, offset and size triples
    /// until the buffer ends. The opened stream stays in m_oFileStream for per-key reads, and once
    /// m_oTableAbstract is set later calls return at once.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath) {
        if (null != m_oTableAbstract) {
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

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream) {
                return false;
            }

            uint dwTotal = 0;
            GuildWarScoreRankRewardTableAbstract pTableAbstract = new GuildWarScoreRankRewardTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTotal, os.Data(), 0, 4) != 4) {
                CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTotal + 4, os.Data(), 0, (int)dwSize) != dwSize) {
                CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os.eos()) {
                uint dwKey = 0;
                TableAbstractOffsetInfo oValue = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref oValue.m_dwOffset);
                os.UnMarshal(ref oValue.m_dwSize);
                pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oValue);
            }

            m_oTableAbstract = pTableAbstract;
        } catch (Exception) {
            CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream opened by _RealLoadTableAbstract through the same reader that opened it.
    /// </summary>
    public void UnInit() {
        if (m_oFileStream != null) {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public GuildWarScoreRankRewardTableAbstract TableAbstract {
        get {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index of a lazy binary file: m_dwBeginDataOffset is the absolute file position of the first
    /// record, and each key maps to that record's offset from there and its byte length.
    /// </summary>
    public class GuildWarScoreRankRewardTableAbstract {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;
    /// <summary>
    /// Whichever of the configured or suffixed names loaded successfully.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Set after a full load, which makes _RealLoad return at once on later calls.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened only in lazy binary mode, when the index is read.
    /// </summary>
    private FileStream m_oFileStream = null;
    private GuildWarScoreRankRewardTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Keys are ranks; the sorted order also fixes the record order in the written binary file.
    /// </summary>
    private SortedDictionary<uint, GuildWarScoreRankRewardCfg> m_oMapCfg = new SortedDictionary<uint, GuildWarScoreRankRewardCfg>();
    // true: Lazy load table,
    // false: Load at once
    public static bool HasTableAbstract = false;
}
