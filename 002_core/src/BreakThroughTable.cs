/*
 * Loads a table of per-hero breakthrough settings keyed by hero id, either by parsing a
 * tab-separated text file or by unmarshalling a binary file, and can write a parsed text table
 * back out as that binary file. Text loads and plain binary loads fill the sorted map at once.
 * When the static HasTableAbstract flag is set and the source is binary, only a header index of
 * key, offset and size is read first, and each entry is read from the still-open file stream on
 * its first lookup. Both load paths try the given file name first, then a variant carrying the
 * manager's file name suffix, and remember whichever succeeded as the real file name. Binary work
 * reuses the manager's shared octets stream, clearing it before each use, and UnInit closes the
 * stream kept open for on-demand reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using OBBENOR;

public class BreakThroughTable
{
    /// <summary>
    /// Only records where to read from. With bRealLoad false nothing is read until a getter needs
    /// data, so a true return then says nothing about whether the file exists.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            if (!RealLoad())
                return false;
        }
        return true;
    }
    /// <summary>
    /// Tries the configured name first and falls back to the suffixed variant only when that load
    /// fails.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // Example with suffix "en": "Break.txt" becomes "Break_en.txt"; "Break.txt.bytes" becomes
        // "Break_en.txt.bytes" because the suffix goes before the dot that precedes "bytes";
        // "Break" with no dot becomes "Break_en".
        string strOptFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                //如果是.bytes文件
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos1 >= 0)
                {
                    pos = pos1;
                }
            }
            strOptFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strOptFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strOptFileName))
        {
            m_strRealFileName = strOptFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Does nothing until the index header has been read. It reports the index's key count against
    /// the entries actually cached, which shows how many records have been fetched so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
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
    /// Once m_bRealLoad is set, every later call returns true at once. A table therefore loads at
    /// most once, and the suffixed retry in RealLoad never runs after a success.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;
        if (m_bIsTabFile)
        {
            string txtContent = m_pFileReader.ReadFile(strFileName);
            // An empty or unreadable file fails without a log, letting RealLoad fall back to the
            // suffixed name.
            if (txtContent == null || txtContent.Equals(string.Empty))
                return false;
            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(txtContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Rows with a blank HeroID continue the hero above them, so the last hero id seen is
            // carried from row to row.
            uint dwLastHeroId = 0;
            for (int i = 0; i < pTabFile.GetRowCount(); ++i)
            {
                string matrixString;
                pTabFile.GetUtf16StringWithoutEmpty(i, "HeroID", "", out matrixString);
                uint dwHeroId = 0;
                pTabFile.GetUInt32(i, "HeroID", 0, out dwHeroId);
                // A blank HeroID in the first row is taken as an empty table, which is marked
                // loaded with no entries.
                if (matrixString == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }
                BreakThroughCfg breakThroughCfg = null;
                // && binds tighter than ||, so a new entry starts on the first row, or when HeroID
                // is filled in and differs from the previous row's. Example: HeroID cells 5,
                // blank, 5, 7 give entry 5 for rows 0 to 2 and entry 7 for row 3. A repeated id is
                // only a duplicate when another hero lies between the two rows.
                if (matrixString != "" && dwLastHeroId != dwHeroId || i == 0)
                {
                    if (_GetBreakThroughCfg(dwHeroId) != null)
                    {
                        // The reported line is the zero-based data row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("BreakThroughTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwHeroId);
                        return false;
                    }
                    breakThroughCfg = new BreakThroughCfg();
                    breakThroughCfg.m_dwHeroID = dwHeroId;
                    pTabFile.GetUInt16(i, "BuffID", 0, out breakThroughCfg.m_wBuffID);
                    m_oMapCfg[breakThroughCfg.m_dwHeroID] = breakThroughCfg;
                }
                else
                {
                    // Continuation rows take the previous hero's id, so their holes are added to
                    // that entry.
                    dwHeroId = dwLastHeroId;
                } 
                // Both branches re-read the entry by id. It is non-null here because the id was
                // either just inserted or carried from a row that inserted it.
                breakThroughCfg = _GetBreakThroughCfg(dwHeroId);//这个其实可以通过HeroID函数传入下去的 但是这样不同意 还是重新取比较好
                bool bIsNewLayer = false;
                HoleCfg tempHole = new HoleCfg();
                string str;
                pTabFile.GetUtf16StringWithoutEmpty(i, "Layer", "", out str);
                // Only rows with a Layer cell add a hole. A row without one can still open a new
                // hero entry but adds no hole to it.
                bIsNewLayer = (str != "");
                if (bIsNewLayer)
                {
                    pTabFile.Getbyte(i, "Layer", 0, out tempHole.m_btLayer);
                    pTabFile.Getbyte(i, "Hole", 0, out tempHole.m_btHole);
                    pTabFile.GetUInt32(i, "FrameCount", (uint)0, out tempHole.m_dwFrameCount);
                    pTabFile.GetUInt32(i, "CommonCount", (uint)0, out tempHole.m_dwCommonCount);
                    pTabFile.GetUInt32(i, "Gold", 0, out tempHole.m_dwGold);
                    pTabFile.GetUInt32(i, "AttrPacketID", 0, out tempHole.m_dwAttrPacketID);  
                    pTabFile.GetUInt32(i, "Award", (uint)0, out tempHole.m_dwAward);
                    breakThroughCfg.m_oHoles.Add(tempHole);

                }
                dwLastHeroId = breakThroughCfg.m_dwHeroID;
            }
            m_bRealLoad = true;
        }
        else
        {
            // Binary mode decodes through the manager's shared stream, so whatever it held before
            // is discarded here.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            if (HasTableAbstract)
            {
                try
                {
                    // Reading the header also opens m_oFileStream, which the data read below uses.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start to the end of the file is read in one block,
                    // covering the records of all keys.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("BreakThroughTableRoleTable::_RealLoad, Load file '{0}' fail",
                                                         strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint key = 0;
                        BreakThroughCfg pEntry = new BreakThroughCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(pEntry);
                        // Keys already fetched one by one through GetBreakThroughCfg keep their
                        // cached entry, and the record from the file is dropped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, pEntry);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Without an index the file holds just the marshalled map, decoded in one call.
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("BreakThroughTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Closes the stream that the header read opened, since the full map is now in memory.
            if (m_oFileStream != null)
                m_oFileStream.Close();

            m_bRealLoad = true;
        }
        return true;
    }
    /// <summary>
    /// Converts a loaded text table to binary, written at the real file name plus ".bytes". It
    /// returns false for tables that were loaded from binary. The layout follows HasTableAbstract
    /// at the time of writing, and reading the file back needs the same setting, since the two
    /// branches decode different layouts.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad)
        {
            if (!RealLoad())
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
            BreakThroughTableAbstract pTableAbstract = new BreakThroughTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Each record is the key followed by the entry. Its offset counts from the start of
            // the data block, not from the start of the file. The map iterates in key order, so
            // records are sorted by key.
            foreach (KeyValuePair<uint, BreakThroughCfg> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = os.Size();
                os.Marshal(kv.Key);
                os.Marshal(kv.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;
                pTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = info;
            }
            {
                COctetsStream offsetstream = new COctetsStream();
                {
                    // Header layout: a length field, the data start offset, then one key, offset
                    // and size triple per entry, followed by the data block. Both leading fields
                    // are written as zero and patched once the header size is known.
                    UInt32 dwBeginDataOffset = 0;
                    offsetstream.Marshal(dwBeginDataOffset);
                    {
                        UInt32 i = offsetstream.Size();
                        offsetstream.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kv in pTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            offsetstream.Marshal(kv.Key);
                            offsetstream.Marshal(kv.Value.m_dwOffset);
                            offsetstream.Marshal(kv.Value.m_dwSize);
                        }
                        // Worked example with four-byte uints and two entries: i is 4, and the
                        // triples end the header at 4 + 4 + 24 = 32. The length field gets 28 and
                        // the data start gets 32. The reader reads 4 bytes, then 28 more from
                        // position 4, and finds the data at 32.
                        offsetstream.Set(i - 4, offsetstream.Size() - i);
                        offsetstream.Set(i, offsetstream.Size());
                        offsetstream.PushBack(os.Data(), os.Size());

                        FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(offsetstream.Data(), 0, (int)offsetstream.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Cached entries return at once. Otherwise, text or non-indexed tables load completely, while
    /// indexed binary tables read the header and then only this key's record. A key missing from
    /// the index returns null without reading any record.
    /// </summary>
    public BreakThroughCfg GetBreakThroughCfg(uint key)
    {
        BreakThroughCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            // A null value stored in the map is not returned here but falls through to the loading
            // steps.
            if (pCfg != null)
                return pCfg;
        }
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo offset = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offset))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }
    /// <summary>
    /// Looks only at the cache and never loads, so the text parser can test for duplicate ids while
    /// it is still filling the map.
    /// </summary>
    private BreakThroughCfg _GetBreakThroughCfg(uint key)
    {
        BreakThroughCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
            return null;
        return pCfg;
    }
    /// <summary>
    /// Sorted by hero id, which also sets the record order of the binary file written by
    /// CreateOctetsFile.
    /// </summary>
    private SortedDictionary<uint, BreakThroughCfg> m_oMapCfg = new SortedDictionary<uint, BreakThroughCfg>();
    /// <summary>
    /// Forces a full load, even for indexed tables, and returns the live map itself, so callers
    /// that change it change the table.
    /// </summary>
    public SortedDictionary<uint, BreakThroughCfg> GetAllBreakThroughCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// Indexed binary tables count keys from the header without loading any entry; other tables are
    /// loaded in full first.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    /// <summary>
    /// Uses the same name fallback as RealLoad, but reads only the header. The file stream it opens
    /// stays open for per-key reads.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strOptFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                //如果是.bytes文件
                int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos1 >= 0)
                {
                    pos = pos1;
                }
            }
            strOptFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strOptFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strOptFileName))
        {
            m_strRealFileName = strOptFileName;
            return true;
        }
        return false;
    }
    public bool HasRealLoad
    {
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
    /// <summary>
    /// Returns true without reading when the key is already cached, which keeps the Add below from
    /// meeting an existing key.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo offset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offset.m_dwSize);
            // The record lies at the data start plus its offset taken from the index.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset.m_dwOffset), os.Data(), 0, (int)offset.m_dwSize) != offset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_ReadLoadByKey, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }
            BreakThroughCfg pEntry = new BreakThroughCfg();
            // The stored record begins with its key, so oKey is overwritten by the key read back
            // before the entry is added.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pEntry);
            m_oMapCfg.Add(oKey, pEntry);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns true at once if an index already exists, so only the first successful file is used.
    /// It fails without reading when the static flag is off or the table is a text file.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;
        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // After success the opened stream is kept in m_oFileStream, so later record reads
            // reuse it instead of reopening the file.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            uint dwFileBeginPos = 0;
            BreakThroughTableAbstract pTableAbstract = new BreakThroughTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileBeginPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_LoadTableAbstract4, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }
            UInt32 dwOffsetDataLength = 0;
            // The first four bytes give the length of the rest of the header. That part is then
            // read from position 4 and decoded until the buffer ends: the data start first, then
            // key, offset and size triples.
            os.UnMarshal(ref dwOffsetDataLength);
            os.Clear();
            os.Resize(dwOffsetDataLength);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileBeginPos + 4, os.Data(), 0, (int)dwOffsetDataLength) != dwOffsetDataLength)
            {
                CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_LoadTableAbstract5, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                pTableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }
            m_oTableAbstract = pTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("BreakThroughTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the stream kept open for per-key reads; the loaded map and index stay in place.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public BreakThroughTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// Index read from a binary file's header: for each key, where its record sits relative to the
    /// data start and how many bytes it takes.
    /// </summary>
    public class BreakThroughTableAbstract
    {
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
        public uint m_dwBeginDataOffset;
    }
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    private BreakThroughTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting governs every BreakThroughTable instance, both when reading and when
    /// writing binary files.
    /// </summary>
    public static bool HasTableAbstract = false;
}
