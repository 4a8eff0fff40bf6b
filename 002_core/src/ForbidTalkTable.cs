/*
 * Loads a table of ForbidTalkCfg entries keyed by a byte VIP level, either from a tab-separated
 * text file or from a binary octets file, and can convert the text form into the binary form. Load
 * stores the manager, reader and file name and may load at once; otherwise the getters call
 * RealLoad when first needed. When the static HasTableAbstract flag is set and the source is
 * binary, the file starts with a header mapping each key to an offset and size in a data region,
 * and single entries are read on demand through a FileStream kept open until UnInit. Every read
 * goes through the manager's shared COctetsStream, which each method clears before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "TxtTabFile", Justification = "<Pending>")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.IO.StreamWriter", Justification = "<Pending>")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.IO.FileStream", Justification = "<Pending>")]
public class ForbidTalkTable
{
    /// <summary>
    /// Set by Load and used by every loading and writing method, so Load must run first; supplies
    /// the shared stream `os` and the file-name suffix used for the fallback name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Sorted by key, so marshaling and header building walk entries in ascending key order.
    /// </summary>
    private SortedDictionary<byte, ForbidTalkCfg> m_oMapCfg = new SortedDictionary<byte, ForbidTalkCfg>();
    private string m_strFileName;
    /// <summary>
    /// Whichever of the base name or the suffixed name actually loaded; CreateOctetsFile writes to
    /// this name plus ".bytes".
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Once true, _RealLoad returns at once without reading again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Static, so one setting selects the header-indexed binary layout for every instance.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Opened while parsing the header and left open so _ReadLoadByKey can read single records
    /// later.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Null until a header has been parsed; also used by ProfileLoaded and _ReadLoadByKey as the
    /// test for header mode.
    /// </summary>
    private ForbidTalkTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Tries the configured name first, then the suffixed name, and records in m_strRealFileName
    /// whichever header loaded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // For "ForbidTalk.txt.bytes" with suffix "x", the dot before "bytes" is skipped back to
        // the earlier dot, giving "ForbidTalk_x.txt.bytes"; "ForbidTalk.txt" gives
        // "ForbidTalk_x.txt".
        string strTableAbstractFile = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strTableAbstractFile = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // A name with no dot gets the suffix at the end, e.g. "ForbidTalk" becomes
            // "ForbidTalk_x".
            strTableAbstractFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTableAbstractFile))
        {
            m_strRealFileName = strTableAbstractFile;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract, but performing the full load.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strBigDataFile = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strBigDataFile = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strBigDataFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strBigDataFile))
        {
            m_strRealFileName = strBigDataFile;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one statistics line, but only after a header has been loaded; in header mode Total
    /// is the key count in the header and Loaded is how many entries are already in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null) {
            return;
        }
        if (ForbidTalkTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName
                  + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count
                  + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        // Binary source; the text branch follows after this block.
        if (!m_bIsTabFile)
        {
            // Without a header, the whole file is one marshaled dictionary.
            if (!ForbidTalkTable.HasTableAbstract)
            {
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
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header must be parsed first because it gives m_dwBeginDataOffset, where
                    // the records start.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream oOS = m_oTableMgr.os;
                    oOS.Clear();
                    // Reads everything after the header, e.g. a 1000-byte file with data beginning
                    // at 120 yields 880 bytes.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oOS.Clear();
                    oOS.Resize(dwDataSize);
                    {
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oOS.Data(), 0, (int)dwDataSize) != dwDataSize)
                        {
                            CLogProcessor.Instance().LOG_CRI("ForbidTalkTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            return false;
                        }
                    }

                    // Records are key then cfg, back to back until the end; an entry already
                    // present, for instance from an earlier per-key read, is kept and the file
                    // copy dropped.
                    while (!oOS.eos())
                    {
                        byte oKey = 0;
                        ForbidTalkCfg oTempEffect = new ForbidTalkCfg();
                        oOS.UnMarshal(ref oKey);
                        oOS.UnMarshal(oTempEffect);

                        if (!m_oMapCfg.ContainsKey(oKey))
                            m_oMapCfg.Add(oKey, oTempEffect);
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full load every entry is in memory, so per-key reads no longer need the
            // stream.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        string strData = m_pFileReader.ReadFile(strFileName);
        if (strData == null || strData.Equals(string.Empty))
        {
            return false;
        }

        // Cells are looked up by column name, so column order in the file does not matter.
        TxtTabFile oFileReader = new TxtTabFile(false);
        if (!oFileReader.LoadContent(strData))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the entry the previous row belonged to; rows with a blank VipLevel continue that
        // entry.
        byte lastRefID = 0;
        for (int r = 0; r < oFileReader.GetRowCount(); r++)
        {
            string strVipLevel;
            // VipLevel is read twice: as a string to tell a blank cell from a real 0, and as a
            // byte for the key (blank reads as 0).
            oFileReader.GetUtf16StringWithoutEmpty(r, "VipLevel", "", out strVipLevel);
            byte btVipLevel = 0;
            oFileReader.Getbyte(r, "VipLevel", 0, out btVipLevel);
            // A blank first row means an empty table; this counts as a successful load with no
            // entries.
            if (strVipLevel == "" && r == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            ForbidTalkCfg oTemp = null;
            // Since && binds before ||, a new entry starts on the first row or when the cell is
            // non-blank and differs from the previous key. Rows 5, blank, 5, 7 give entries 5 and
            // 7: the repeated 5 is adjacent, so it continues entry 5 instead of failing as a
            // duplicate.
            if (strVipLevel != "" && lastRefID != btVipLevel || r == 0)
            {
                // A key that reappears after a different key is rejected and the whole load fails,
                // leaving earlier rows in the map.
                if (_GetForbidTalkCfg(btVipLevel) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::Load, Error in line {0}, Key '{1}' already exists!", r + 3, btVipLevel);
                    return false;
                }

                oTemp = new ForbidTalkCfg();
                oTemp.m_btVipLevel = btVipLevel;

                oFileReader.Getbyte(r, "ForbidCount", 0, out oTemp.m_btForbidCount);

                m_oMapCfg[oTemp.m_btVipLevel] = oTemp;
            }
            else
            {
                // Continuation rows read no fields of their own; they only keep the current key.
                btVipLevel = lastRefID;
            }
            // This lookup cannot miss, because the key was either just added or carried over from
            // a row that added it.
            oTemp = _GetForbidTalkCfg(btVipLevel);
            lastRefID = oTemp.m_btVipLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and success is returned; loading is deferred to the
    /// first getter call.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Converts only a text source, loading it first if needed, into a binary file at the real file
    /// name plus ".bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if ((!m_bIsTabFile))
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

        if (!ForbidTalkTable.HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream bigDataWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            bigDataWriter.Write(os.Data(), 0, (int)os.Size());
            bigDataWriter.Flush();
            bigDataWriter.Close();
        }
        else
        {
            // Builds the data region first, recording each record's offset and size relative to
            // the start of that region.
            ForbidTalkTableAbstract oTableAbstract = new ForbidTalkTableAbstract();

            COctetsStream oDataOS = m_oTableMgr.os;
            oDataOS.Clear();

            FileStream bigDataWriter = null;

            foreach(var pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // First record gets offset 0 and size s0, the second offset s0, and so on.
                oOffsetInfo.m_dwOffset = oDataOS.Size();
                oDataOS.Marshal(pair.Key);
                oDataOS.Marshal(pair.Value);
                oOffsetInfo.m_dwSize = oDataOS.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
            }

            {
                // Layout written: uint header length, uint data start, then key/offset/size per
                // entry, then the data region.
                COctetsStream oTableAbstractOS = new COctetsStream();

                uint dwTableAbstractOffset = 0;
                // Placeholder for the header length, patched once the entries are written.
                oTableAbstractOS.Marshal(dwTableAbstractOffset);

                {
                    // Position after the first uint, i.e. 4, which the patching below relies on.
                    uint dwSetPos = oTableAbstractOS.Size();
                    oTableAbstractOS.Marshal(dwTableAbstractOffset);

                    foreach(var pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTableAbstractOS.Marshal(pair.Key);
                        oTableAbstractOS.Marshal(pair.Value.m_dwOffset);
                        oTableAbstractOS.Marshal(pair.Value.m_dwSize);
                    }

                    // Header length counts from the data-start field to the end of the entries,
                    // matching the reader, which reads that many bytes starting at offset 4. With
                    // N bytes of entries it is 4 + N.
                    oTableAbstractOS.Set(dwSetPos - 4, oTableAbstractOS.Size() - dwSetPos);
                    // Data start is the full header size including the length field, an absolute
                    // file offset; with N bytes of entries it is 8 + N.
                    oTableAbstractOS.Set(dwSetPos, oTableAbstractOS.Size());
                    oTableAbstractOS.PushBack(oDataOS.Data(), oDataOS.Size());

                    bigDataWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    bigDataWriter.Write(oTableAbstractOS.Data(), 0, (int)oTableAbstractOS.Size());
                    bigDataWriter.Flush();
                    bigDataWriter.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry at once; otherwise loads the whole table, or in binary header mode
    /// reads just this key's record. Returns null when the key is absent or loading fails.
    /// </summary>
    public ForbidTalkCfg GetForbidTalkCfg(byte key)
    {
        ForbidTalkCfg oTemp = null;
        if (m_oMapCfg.TryGetValue(key, out oTemp) && oTemp != null)
        {
            return oTemp;
        }

        // Text sources, and binary without header mode, are always loaded in full.
        if (!ForbidTalkTable.HasTableAbstract || m_bIsTabFile)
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
            // A key missing from the header returns null without touching the data region.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }

            // Result ignored; a failed read simply leaves the key absent, so the lookup below
            // yields null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oTemp = null;
        m_oMapCfg.TryGetValue(key, out oTemp);

        return oTemp;
    }

    /// <summary>
    /// Plain lookup with no loading, used while parsing rows to detect duplicates.
    /// </summary>
    private ForbidTalkCfg _GetForbidTalkCfg(byte key)
    {
        ForbidTalkCfg oTemp = null;
        if (!m_oMapCfg.TryGetValue(key, out oTemp))
        {
            return null;
        }

        return oTemp;
    }

    /// <summary>
    /// Forces a full load and returns the table's own dictionary, so changes by the caller alter
    /// the table.
    /// </summary>
    public SortedDictionary<byte, ForbidTalkCfg> GetAllForbidTalkCfg()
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
    /// In binary header mode the count comes from the header, without loading any entries.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!ForbidTalkTable.HasTableAbstract || m_bIsTabFile)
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
            if (!_LoadTableAbstract()) {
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
    /// Reads one record at absolute position m_dwBeginDataOffset + offset, e.g. data start 120 and
    /// offset 30 reads from byte 150.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, byte oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
            return false;

        try
        {
            COctetsStream oOS = m_oTableMgr.os;
            oOS.Clear();
            oOS.Resize(oOffsetInfo.m_dwSize);
            {
                if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), oOS.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                    return false;
                }
            }

            ForbidTalkCfg oTempEffect = new ForbidTalkCfg();
            // The record begins with its key, which overwrites the parameter before the entry is
            // added.
            oOS.UnMarshal(ref oKey);
            oOS.UnMarshal(oTempEffect);
            m_oMapCfg.Add(oKey, oTempEffect);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the header once and caches it; refused when header mode is off or the source is text.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!ForbidTalkTable.HasTableAbstract)
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream oOS = m_oTableMgr.os;
            oOS.Clear();

            // On success the stream stays open for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwTableAbstractOffset = 0;
            ForbidTalkTableAbstract oTableAbstract = new ForbidTalkTableAbstract();

            {
                oOS.Clear();
                // The first 4 bytes hold the length of the rest of the header.
                oOS.Resize(4);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTableAbstractOffset, oOS.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    {
                        return false;
                    }
                }

                UInt32 dwDataLen = 0;
                oOS.UnMarshal(ref dwDataLen);

                oOS.Clear();
                oOS.Resize(dwDataLen);
                // The rest of the header starts right after the length field, at offset 4.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwTableAbstractOffset + 4, oOS.Data(), 0, (int)dwDataLen) != dwDataLen)
                {
                    CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    {
                        return false;
                    }
                }

                oOS.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

                // Entries run to the end of the header bytes just read.
                while (!oOS.eos())
                {
                    byte oKey = 0;
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    oOS.UnMarshal(ref oKey);
                    oOS.UnMarshal(ref oOffsetInfo.m_dwOffset);
                    oOS.UnMarshal(ref oOffsetInfo.m_dwSize);
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oOffsetInfo);
                }

                m_oTableAbstract = oTableAbstract;
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the kept stream through the reader and clears the field, so a second call does
    /// nothing.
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
    /// Null until a header has been loaded.
    /// </summary>
    public ForbidTalkTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Parsed header: absolute start of the data region, and for each key its record's offset
    /// relative to that start and its size in bytes.
    /// </summary>
    public class ForbidTalkTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }
};
