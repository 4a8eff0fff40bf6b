/*
 * Loads a table of TimeReceiveCfg records keyed by ushort, either from a tab-separated text file
 * or from a binary octets file, and can write the binary form from the text form. For binary files
 * with the static HasTableAbstract flag set, a header mapping each key to an offset and size is
 * read first, and single records are then read on demand through a FileStream kept open for that
 * purpose. In every other case the whole file is parsed into m_oMapCfg at once. Load only records
 * the manager, reader and file name; RealLoad or the first getter call does the actual work. Each
 * load tries the plain file name first and then the suffixed one, and every read and write reuses
 * the manager's shared stream m_oTableMgr.os after clearing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class TimeReceiveTable
{
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed form. CreateOctetsFile
    /// writes to this name plus ".bytes".
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg. After that, _RealLoad returns true at once, and
    /// the getters skip loading.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open, so that _ReadLoadByKey can seek into the
    /// data section for each key.
    /// </summary>
    private FileStream m_oFileStream;
    private TimeReceiveTableAbstract m_oTableAbstract;
    /// <summary>
    /// A sorted map, so CreateOctetsFile writes both the records and the header entries in
    /// ascending key order.
    /// </summary>
    private SortedDictionary<ushort, TimeReceiveCfg> m_oMapCfg = new SortedDictionary<ushort, TimeReceiveCfg>();

    /// <summary>
    /// Static, so it switches header-based lazy loading on or off for every instance at once. It
    /// has no effect on tab files.
    /// </summary>
    public static bool HasTableAbstract;

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public TimeReceiveTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Inserts "_" plus the manager's suffix before the extension. A trailing ".bytes" is skipped
    /// over so the inner extension is used. With suffix "en": "time.txt" becomes "time_en.txt",
    /// "time.tab.bytes" becomes "time_en.tab.bytes", "time.bytes" becomes "time_en.bytes", and
    /// "time" becomes "time_en".
    /// </summary>
    private string _GetSuffixedFileName()
    {
        int dotIndex = m_strFileName.LastIndexOf('.');
        if (dotIndex < 0)
        {
            return m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (m_strFileName.Substring(dotIndex + 1) == "bytes")
        {
            int innerDotIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
            if (innerDotIndex >= 0)
            {
                dotIndex = innerDotIndex;
            }
        }
        return m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
    }

    /// <summary>
    /// Loads only the header, trying the plain name and then the suffixed name. If the header is
    /// already cached, the first call returns true and m_strRealFileName is set to the plain name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string suffixedFileName = _GetSuffixedFileName();
        if (_RealLoadTableAbstract(suffixedFileName))
        {
            m_strRealFileName = suffixedFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same fallback order as _LoadTableAbstract, but it loads the full table.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string suffixedFileName = _GetSuffixedFileName();
        if (_RealLoad(suffixedFileName))
        {
            m_strRealFileName = suffixedFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// With the header enabled, Total is the key count from the header and Loaded is how many
    /// records have been read into memory so far. Nothing is written until a header exists.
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
            return;
        }
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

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
        // Binary file. Either unmarshal the whole map in one go, or read it through the header
        // layout.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream stream = m_oTableMgr.os;
                stream.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, stream))
                {
                    return false;
                }
                try
                {
                    // With no header, the file body is exactly the marshaled SortedDictionary that
                    // CreateOctetsFile writes.
                    stream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::Load, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream stream = m_oTableMgr.os;
                    stream.Clear();
                    // Everything from the data offset to the end of the file is record data,
                    // stored as consecutive key and config pairs.
                    uint dataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    stream.Clear();
                    stream.Resize(dataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, stream.Data(), 0, (int)dataSize) != dataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TimeReceiveTableRoleTable::_RealLoad, Load file '{0}' fail", new object[] { strFileName });
                        return false;
                    }
                    IOctetsStream reader = stream;
                    while (!stream.eos())
                    {
                        ushort key = 0;
                        TimeReceiveCfg cfg = new TimeReceiveCfg();
                        reader.UnMarshal(ref key);
                        reader.UnMarshal(cfg);
                        // Keys already fetched one at a time by _ReadLoadByKey keep their existing
                        // object, so references handed out earlier stay valid.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            // The file is closed after a full binary load, because no further per-key reads are
            // needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { strFileName });
            return false;
        }
        ushort lastTimeID = 0;
        // Each row whose TimeID differs from the previous row starts a record. A row with an empty
        // TimeID, or with the same TimeID as the row before, starts no record and is skipped.
        for (int row = 0; row < tabFile.GetRowCount(); row++)
        {
            string strTimeID;
            tabFile.GetUtf16StringWithoutEmpty(row, "TimeID", "", out strTimeID);
            ushort timeID = 0;
            tabFile.GetUInt16(row, "TimeID", 0, out timeID);
            // An empty TimeID in the first row counts as an empty table, and the load succeeds.
            if (strTimeID == "" && row == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            // Row 0 always creates a record, even when its TimeID parses as 0 and so equals the
            // initial lastTimeID.
            if ((strTimeID != "" && lastTimeID != timeID) || row == 0)
            {
                if (_GetTimeReceiveCfg(timeID) != null)
                {
                    // The reported line is row + 3. The same ID appearing again after a different
                    // ID is rejected as a duplicate.
                    CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::Load, Error in line {0}, Key '{1}' already exists!", new object[] { row + 3, timeID });
                    return false;
                }
                TimeReceiveCfg cfg = new TimeReceiveCfg();
                cfg.m_wTimeID = timeID;
                tabFile.GetUInt16(row, "HourBegin", 0, out cfg.m_wHourBegin);
                tabFile.GetUInt16(row, "HourEnd", 0, out cfg.m_wHourEnd);
                tabFile.GetUInt32(row, "Tili", 0u, out cfg.m_dwTili);
                tabFile.GetUInt16(row, "ExtraYuanBaoProb", 0, out cfg.m_wExtraYuanBaoProb);
                tabFile.GetUInt32(row, "MinYuanBaoCount", 0u, out cfg.m_dwMinYuanBaoCount);
                tabFile.GetUInt32(row, "MaxYuanBaoCount", 0u, out cfg.m_dwMaxYuanBaoCount);
                m_oMapCfg[cfg.m_wTimeID] = cfg;
            }
            else
            {
                timeID = lastTimeID;
            }
            // This record always exists at this point: row 0 created one, and later rows either
            // created one or reused lastTimeID.
            lastTimeID = _GetTimeReceiveCfg(timeID).m_wTimeID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// When bRealLoad is false nothing is read and the call returns true. Loading then happens
    /// lazily on the first getter call.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Works only from a tab source. It writes m_strRealFileName + ".bytes" in whichever binary
    /// layout HasTableAbstract currently selects.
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
            COctetsStream stream = m_oTableMgr.os;
            stream.Clear();
            stream.Marshal(m_oMapCfg);
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(stream.Data(), 0, (int)stream.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            TimeReceiveTableAbstract tableAbstract = new TimeReceiveTableAbstract();
            COctetsStream dataStream = m_oTableMgr.os;
            dataStream.Clear();
            IOctetsStream dataWriter = dataStream;
            foreach (KeyValuePair<ushort, TimeReceiveCfg> entry in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data section, not the file. The reader
                // adds m_dwBeginDataOffset to them.
                offsetInfo.m_dwOffset = dataStream.Size();
                dataWriter.Marshal(entry.Key);
                dataWriter.Marshal(entry.Value);
                offsetInfo.m_dwSize = dataStream.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[entry.Key] = offsetInfo;
            }

            COctetsStream headerStream = new COctetsStream();
            IOctetsStream headerWriter = headerStream;
            // The header starts with two uint placeholders that are filled in after the entries
            // are written: the header length, followed by the data start offset.
            uint placeholder = 0u;
            headerWriter.Marshal(placeholder);
            uint headerStart = headerStream.Size();
            headerWriter.Marshal(placeholder);
            foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> entry in tableAbstract.m_oMapKey2OffsetInfo)
            {
                headerWriter.Marshal(entry.Key);
                headerWriter.Marshal(entry.Value.m_dwOffset);
                headerWriter.Marshal(entry.Value.m_dwSize);
            }
            // Slot 0 receives the byte count after the first uint, which is the amount
            // _RealLoadTableAbstract reads after its initial 4 bytes. Slot 4 receives the full
            // header length, which is where the data begins. For N entries of E bytes each, these
            // are 4 + N·E and 8 + N·E.
            headerStream.Set(headerStart - 4u, headerStream.Size() - headerStart);
            headerStream.Set(headerStart, headerStream.Size());
            headerStream.PushBack(dataStream.Data(), dataStream.Size());
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(headerStream.Data(), 0, (int)headerStream.Size());
            file.Flush();
            file.Close();
        }
        return true;
    }

    /// <summary>
    /// Cached entries are returned directly. Otherwise a tab file, or a binary file with headers
    /// disabled, is fully loaded. With headers enabled, only the header and the one requested
    /// record are read. Returns null if the key is absent.
    /// </summary>
    public TimeReceiveCfg GetTimeReceiveCfg(ushort key)
    {
        TimeReceiveCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
        {
            return cfg;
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
            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    /// <summary>
    /// Looks only at what is already in memory and never triggers a load. _RealLoad uses it for its
    /// duplicate check.
    /// </summary>
    private TimeReceiveCfg _GetTimeReceiveCfg(ushort key)
    {
        TimeReceiveCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }
        return cfg;
    }

    /// <summary>
    /// Returns the live internal map, not a copy. With the header enabled, this forces a full load
    /// of every record.
    /// </summary>
    public SortedDictionary<ushort, TimeReceiveCfg> GetAllTimeReceiveCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// With the header enabled, the count comes from the header, so it can exceed the number of
    /// records loaded so far.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0u;
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
        {
            return 0u;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads the single record whose location the header gives. Requires _RealLoadTableAbstract to
    /// have succeeded, so that m_oFileStream is open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream stream = m_oTableMgr.os;
            stream.Clear();
            stream.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), stream.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_ReadLoadByKey, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            TimeReceiveCfg cfg = new TimeReceiveCfg();
            IOctetsStream reader = stream;
            // The record begins with its own key, so oKey is read again from the data before the
            // config.
            reader.UnMarshal(ref oKey);
            reader.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[] { strFilePath, oKey });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the header once and caches it in m_oTableAbstract. It returns false for tab files,
    /// when the header is disabled, or for an empty name. The opened file stays in m_oFileStream
    /// for later per-key reads.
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
            COctetsStream stream = m_oTableMgr.os;
            stream.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint fileOffset = 0u;
            TimeReceiveTableAbstract tableAbstract = new TimeReceiveTableAbstract();
            stream.Clear();
            stream.Resize(4u);
            // The first 4 bytes hold the length of the rest of the header, starting at file offset
            // 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)fileOffset, stream.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_LoadTableAbstract4, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            IOctetsStream reader = stream;
            uint headerSize = 0u;
            reader.UnMarshal(ref headerSize);
            stream.Clear();
            stream.Resize(headerSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)fileOffset + 4, stream.Data(), 0, (int)headerSize) != headerSize)
            {
                CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_LoadTableAbstract5, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            // The header body begins with the absolute file offset of the data section, followed
            // by key, offset and size triples until the stream ends.
            reader.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!stream.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                reader.UnMarshal(ref key);
                reader.UnMarshal(ref offsetInfo.m_dwOffset);
                reader.UnMarshal(ref offsetInfo.m_dwSize);
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }
            m_oTableAbstract = tableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream held for per-key reads, through the same reader that opened it.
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
    /// The in-memory header: where the data section begins, and for each key, the position and
    /// length of its record inside that section.
    /// </summary>
    public class TimeReceiveTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }
}
