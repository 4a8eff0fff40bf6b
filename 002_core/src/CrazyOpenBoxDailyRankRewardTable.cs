/*
 * Holds rank-keyed reward rows (Rank and DropID) in a sorted map and fills it from one of three
 * sources: a tab-separated text file, a binary dump of the whole map, or an indexed binary file
 * whose header maps each key to a byte range so single rows can be read on demand. Load only
 * records the manager, reader and file name; RealLoad, or the first getter that needs data, does
 * the parsing, trying the given name first and then a variant with the manager's suffix inserted.
 * CreateOctetsFile turns a table loaded from text into one of the binary forms, chosen by the
 * static HasTableAbstract flag that every instance shares. Reads and writes reuse the manager's os
 * stream, clearing it first, and indexed mode keeps m_oFileStream open for lazy lookups until
 * UnInit.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class CrazyOpenBoxDailyRankRewardTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Keyed by Rank; SortedDictionary iterates in ascending key order, so files written by
    /// CreateOctetsFile list records in that order.
    /// </summary>
    private SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg> m_oMapCfg = new SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg>();
    /// <summary>
    /// Set once the whole table has been parsed; after that _RealLoad returns true without reading
    /// again. Lazy per-key loads in indexed mode never set it.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Open handle to the indexed binary file, kept between calls so _ReadLoadByKey can read
    /// records from it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    CrazyOpenBoxDailyRankRewardTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it switches the binary format for every instance: true selects the indexed file
    /// with a header, false the plain whole-map dump.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Loads only the header of the indexed file, trying the plain name and then the suffixed name
    /// built the same way as in RealLoad; on success m_strRealFileName records which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string tableAbstractFile = "";
        int nEndSuffixStart = m_strFileName.LastIndexOf('.');
        if (nEndSuffixStart >= 0)
        {
            string strEndSuffix = m_strFileName.Substring(nEndSuffixStart + 1);
            if (strEndSuffix == "bytes")
            {
                int nStart = m_strFileName.Substring(0, nEndSuffixStart).LastIndexOf('.');
                if (nStart >= 0)
                {
                    nEndSuffixStart = nStart;
                }
            }
            tableAbstractFile = m_strFileName.Substring(0, nEndSuffixStart) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nEndSuffixStart);
        }
        else
        {
            tableAbstractFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(tableAbstractFile))
        {
            m_strRealFileName = tableAbstractFile;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Parses the whole table, trying the given file name first and then the suffixed variant;
    /// m_strRealFileName keeps whichever succeeded, and CreateOctetsFile later writes its output
    /// next to it.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strRealFileName = "";
        // Inserts the manager's suffix before the extension. With suffix "en", "Reward.txt"
        // becomes "Reward_en.txt"; for a ".bytes" file the inner extension is kept too, so
        // "Reward.txt.bytes" becomes "Reward_en.txt.bytes"; a name without a dot just gets "_en"
        // appended.
        int nEndSuffixStart = m_strFileName.LastIndexOf('.');
        if (nEndSuffixStart >= 0)
        {
            string strEndSuffix = m_strFileName.Substring(nEndSuffixStart + 1);
            if (strEndSuffix == "bytes")
            {
                int nStart = m_strFileName.Substring(0, nEndSuffixStart).LastIndexOf('.');
                if (nStart >= 0)
                {
                    nEndSuffixStart = nStart;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nEndSuffixStart) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nEndSuffixStart);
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
    /// Appends one line of load statistics, but stays silent until the indexed header has been
    /// loaded, so text and plain binary modes write nothing. Total is the key count in the header,
    /// Loaded the number of rows cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Parses one named file in full. It returns false without logging when the file can't be read,
    /// so RealLoad can fall through to the next name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Plain binary: the file is one marshalled map, read into the shared stream and
                // unmarshalled in a single step.
                COctetsStream tos = m_oTableMgr.os;
                tos.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, tos))
                {
                    return false;
                }
                try
                {
                    tos.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary: the header says where record data starts; everything from
                    // there to the end of the file is read and decoded as consecutive key/value
                    // pairs.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream tos = m_oTableMgr.os;
                    tos.Clear();
                    // Data size is the file length minus the header length; for example, a
                    // 100-byte file with a 32-byte header leaves 68 bytes of records.
                    uint nBufferSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    tos.Clear();
                    tos.Resize(nBufferSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, tos.Data(), 0, (int)nBufferSize) != nBufferSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!tos.eos())
                    {
                        uint nKey = 0;
                        CrazyOpenBoxDailyRankRewardCfg oValue = new CrazyOpenBoxDailyRankRewardCfg();
                        tos.UnMarshal(ref nKey);
                        tos.UnMarshal(oValue);
                        // The first record for a key wins; a repeat, or a key already cached by a
                        // lazy lookup, is skipped.
                        if (!m_oMapCfg.ContainsKey(nKey))
                        {
                            m_oMapCfg.Add(nKey, oValue);
                        }
                    }
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text path: the whole file is read as a string, and missing or empty content counts as
        // failure so that the suffixed name can be tried.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }
        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strFileContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        uint dwLastKey = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); i++)
        {
            string strKeyMark;
            oTabFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out strKeyMark);
            uint dwKey = 0;
            oTabFile.GetUInt32(i, "Rank", 0, out dwKey);
            // An empty Rank in the first row is taken as an empty table, and the table counts as
            // loaded.
            if (strKeyMark == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            CrazyOpenBoxDailyRankRewardCfg oCrazyOpenBoxDailyRankRewardCfg = null;
            // && binds tighter than ||, so a new row starts when Rank is non-empty and differs
            // from the previous key, or on the first row. Rows with an empty or repeated Rank are
            // folded into the previous row and add nothing, since DropID is read only from a
            // starting row.
            if (strKeyMark != "" && dwLastKey != dwKey || i == 0)
            {
                if (_GetCrazyOpenBoxDailyRankRewardCfg(dwKey) != null)
                {
                    // A Rank seen earlier but not on the previous row is a duplicate and fails the
                    // whole load; the logged line number is the row index plus 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                    return false;
                }
                oCrazyOpenBoxDailyRankRewardCfg = new CrazyOpenBoxDailyRankRewardCfg();
                oCrazyOpenBoxDailyRankRewardCfg.m_dwRank = dwKey;
                oTabFile.GetInt32(i, "DropID", 0, out oCrazyOpenBoxDailyRankRewardCfg.m_nDropID);
                m_oMapCfg[oCrazyOpenBoxDailyRankRewardCfg.m_dwRank] = oCrazyOpenBoxDailyRankRewardCfg;
            }
            else
            {
                // Continuation row: it stays attached to the previous key.
                dwKey = dwLastKey;
            }
            oCrazyOpenBoxDailyRankRewardCfg = _GetCrazyOpenBoxDailyRankRewardCfg(dwKey);
            dwLastKey = oCrazyOpenBoxDailyRankRewardCfg.m_dwRank;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Only stores its inputs. With bRealLoad false the table stays empty until a getter triggers
    /// loading.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad ? RealLoad() : true;
    }
    /// <summary>
    /// Converts a table loaded from tab text into binary and refuses when the instance was set up
    /// for binary input. Output goes to m_strRealFileName plus ".bytes", overwriting any existing
    /// file.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            COctetsStream tos = m_oTableMgr.os;
            tos.Clear();
            tos.Marshal(m_oMapCfg);
            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(tos.Data(), 0, (int)tos.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            // Indexed form: records are first marshalled back to back, and each key's offset and
            // size within that data block are noted.
            CrazyOpenBoxDailyRankRewardTableAbstract oTableAbstract = new CrazyOpenBoxDailyRankRewardTableAbstract();
            COctetsStream oOctetsStream = m_oTableMgr.os;
            oOctetsStream.Clear();
            System.IO.FileStream oFileStream = null;
            foreach (KeyValuePair<uint, CrazyOpenBoxDailyRankRewardCfg> element in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = oOctetsStream.Size();
                oOctetsStream.Marshal(element.Key);
                oOctetsStream.Marshal(element.Value);
                oOffsetInfo.m_dwSize = oOctetsStream.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[element.Key] = oOffsetInfo;
            }
            // Header layout: a uint with the size of the rest of the header, a uint with the
            // absolute offset where data begins, then key, offset and size for each record.
            COctetsStream oHeaderMos = new COctetsStream();
            uint nTemp = 0;
            oHeaderMos.Marshal(nTemp);
            uint nBeginDataOffsetMarkPos = oHeaderMos.Size();
            oHeaderMos.Marshal(nTemp);
            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> element in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                oHeaderMos.Marshal(element.Key);
                oHeaderMos.Marshal(element.Value.m_dwOffset);
                oHeaderMos.Marshal(element.Value.m_dwSize);
            }
            // Both leading uints are patched once the header length is known: the first slot gets
            // the header length minus 4 and the second the full header length, so a 32-byte header
            // stores 28 and 32. This matches _RealLoadTableAbstract, which reads 4 bytes and then
            // 28 more.
            oHeaderMos.Set(nBeginDataOffsetMarkPos - 4, oHeaderMos.Size() - nBeginDataOffsetMarkPos);
            oHeaderMos.Set(nBeginDataOffsetMarkPos, oHeaderMos.Size());
            oHeaderMos.PushBack(oOctetsStream.Data(), oOctetsStream.Size());
            oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(oHeaderMos.Data(), 0, (int)oHeaderMos.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        return true;
    }
    /// <summary>
    /// Returns the cached row when present. Otherwise it loads the whole table, or in indexed
    /// binary mode reads just this key's record from disk. Returns null for an unknown key or a
    /// failed load.
    /// </summary>
    public CrazyOpenBoxDailyRankRewardCfg GetCrazyOpenBoxDailyRankRewardCfg(uint key)
    {
        CrazyOpenBoxDailyRankRewardCfg oCrazyOpenBoxDailyRankRewardCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCrazyOpenBoxDailyRankRewardCfg))
        {
            if (oCrazyOpenBoxDailyRankRewardCfg != null)
            {
                return oCrazyOpenBoxDailyRankRewardCfg;
            }
        }
        // Text files and plain binary have no index, so a miss triggers a full load once; after
        // that, misses stay misses.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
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
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oCrazyOpenBoxDailyRankRewardCfg = null;
        m_oMapCfg.TryGetValue(key, out oCrazyOpenBoxDailyRankRewardCfg);
        return oCrazyOpenBoxDailyRankRewardCfg;
    }
    private CrazyOpenBoxDailyRankRewardCfg _GetCrazyOpenBoxDailyRankRewardCfg(uint key)
    {
        CrazyOpenBoxDailyRankRewardCfg oCrazyOpenBoxDailyRankRewardCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCrazyOpenBoxDailyRankRewardCfg))
        {
            return null;
        }
        return oCrazyOpenBoxDailyRankRewardCfg;
    }
    /// <summary>
    /// Forces a full load. In indexed mode this reads every record, not only those already looked
    /// up.
    /// </summary>
    public SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg> GetAllCrazyOpenBoxDailyRankRewardCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed mode the count comes from the header, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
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
    /// Reads one record of m_dwSize bytes at m_dwBeginDataOffset plus the key's offset, through the
    /// handle opened by _RealLoadTableAbstract. The record begins with its own key, which
    /// overwrites oKey before the value is decoded and cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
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
            COctetsStream tos = m_oTableMgr.os;
            tos.Clear();
            tos.Resize(oOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oOffsetInfo.m_dwOffset, tos.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            CrazyOpenBoxDailyRankRewardCfg oValue = new CrazyOpenBoxDailyRankRewardCfg();
            tos.UnMarshal(ref oKey);
            tos.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the indexed file, keeps the handle in m_oFileStream and decodes the header into the
    /// key-to-offset map. It does nothing once a header is loaded, and fails for text input or when
    /// the indexed format is off.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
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
            COctetsStream oBufferStream = m_oTableMgr.os;
            oBufferStream.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwOffsetBeginDataOffset = 0;
            CrazyOpenBoxDailyRankRewardTableAbstract oTableAbstract = new CrazyOpenBoxDailyRankRewardTableAbstract();
            oBufferStream.Clear();
            // The first 4 bytes give the size of the rest of the header, which is then read in one
            // go starting at offset 4.
            oBufferStream.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetBeginDataOffset, oBufferStream.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwDataSize = 0;
            oBufferStream.UnMarshal(ref dwDataSize);
            oBufferStream.Clear();
            oBufferStream.Resize(dwDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetBeginDataOffset + 4, oBufferStream.Data(), 0, (int)dwDataSize) != dwDataSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // After the data start offset, the header holds key, offset and size triples until its
            // end.
            oBufferStream.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!oBufferStream.eos())
            {
                uint nKey = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oBufferStream.UnMarshal(ref nKey);
                oBufferStream.UnMarshal(ref oOffsetInfo.m_dwOffset);
                oBufferStream.UnMarshal(ref oOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, oOffsetInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the file handle kept for lazy lookups; cached rows remain in the map.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public CrazyOpenBoxDailyRankRewardTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// Header of the indexed file: where record data begins and, for each key, the record's offset
    /// relative to that point and its length.
    /// </summary>
    public class CrazyOpenBoxDailyRankRewardTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

}
