/*
 * Loads fashion config records, keyed by a uint FashionID, from either a tab-separated text table
 * or a binary octets file, and can write a loaded text table back out as a binary file. Load
 * records the file name, reader and source type and can defer reading; RealLoad, GetFashionCfg,
 * GetAllFashionCfg and GetCount load on first need, trying the plain name first and then a
 * suffixed variant. The static HasTableAbstract switch picks the binary layout: either one
 * marshalled map read whole, or an index header of per-key offsets and sizes followed by the
 * records. The index layout lets GetFashionCfg read one record at a time through a file stream
 * kept open between calls. Reads and writes go through the table manager's shared octets stream,
 * cleared before each use, and results collect in m_oMapCfg.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class FashionTable
{
    /// <summary>
    /// Static, so one setting covers every FashionTable; it picks the binary format for both
    /// reading and CreateOctetsFile, so it has to match how the .bytes files were written.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Loads only the binary index, using the same name fallback as RealLoad, and records which
    /// name succeeded so _ReadLoadByKey reads from the matching path.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTmpFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // For a double extension ending in bytes, the suffix goes before the earlier dot: with
            // suffix "en", "Fashion.txt.bytes" becomes "Fashion_en.txt.bytes", while "Fashion.txt"
            // becomes "Fashion_en.txt".
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strTmpFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // With no dot at all, the suffix is simply appended, so "Fashion" becomes
            // "Fashion_en".
            strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTmpFileName))
        {
            m_strRealFileName = strTmpFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same fallback naming as _LoadTableAbstract; on success m_strRealFileName
    /// names the file that loaded, and CreateOctetsFile later uses it as the output base name. Once
    /// m_bRealLoad is set, the first attempt returns true at once.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTmpFileName = "";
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
            strTmpFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strTmpFileName))
        {
            m_strRealFileName = strTmpFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line of load statistics, but writes nothing until the binary index exists, so a
    /// tab-file or whole-map table never reports. With the index, Total is the number of indexed
    /// keys and Loaded the records read so far, e.g. Total=200 Loaded=3 after three lazy lookups.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// In-memory form of the binary file's index header, filled by _RealLoadTableAbstract and built
    /// by CreateOctetsFile; each record offset is relative to m_dwBeginDataOffset, which is an
    /// absolute file position.
    /// </summary>
    public class FashionTableAbstract
    {
        // 应加载第一个Key在文件中的偏移
        public uint m_dwBeginDataOffset;
        // 存放了每个Key对应内容在文件中的偏移和大小
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loads every record from one given path and returns false on failure so the caller can try
    /// another name; the do/while(false) lets each failure break out to the final return false.
    /// Success is latched in m_bRealLoad, which makes later calls return true even for a different
    /// path.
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
            do
            {
                if (!HasTableAbstract)
                {
                    COctetsStream os = m_oTableMgr.os;
                    // The shared stream may still hold bytes from an earlier call, so it is
                    // cleared before the file is read into it.
                    os.Clear();
                    if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    {
                        break;
                    }
                    try
                    {
                        os.UnMarshal(m_oMapCfg);
                    }
                    catch (System.Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("FashionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        break;
                    }
                }
                else
                {
                    try
                    {
                        // Reuses an index already loaded by a lazy lookup; otherwise this opens
                        // the file and leaves m_oFileStream set for the data read below.
                        if (!_RealLoadTableAbstract(strFileName))
                        {
                            break;
                        }
                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();
                        // The data section runs from the begin offset to the end of the file; e.g.
                        // a 1000-byte file with begin offset 32 gives 968 bytes to decode.
                        uint dwLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                        os.Clear();
                        os.Resize(dwLength);
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwLength) != dwLength)
                        {
                            CLogProcessor.Instance().LOG_CRI("FashionTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            break;
                        }
                        // Records sit back to back as key/value pairs; a key already fetched by
                        // _ReadLoadByKey keeps its entry and the copy from the file is skipped, so
                        // Add never meets a duplicate.
                        while (!os.eos())
                        {
                            uint nKey = 0;
                            FashionCfg oValue = new FashionCfg();
                            os.UnMarshal(ref nKey);
                            os.UnMarshal(oValue);
                            if (!m_oMapCfg.ContainsKey(nKey))
                            {
                                m_oMapCfg.Add(nKey, oValue);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("FashionTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                        break;
                    }
                }
                // The whole table is now in memory, so the stream opened for the index is closed
                // here.
                if (m_oFileStream != null)
                {
                    m_oFileStream.Close();
                }
                m_bRealLoad = true;
                return true;
            } while (false);
        }
        else
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
                return false;
            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            uint nPrevKey = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); ++i)
            {
                string strValue;
                oTabFile.GetUtf16StringWithoutEmpty(i, "FashionID", "", out strValue);
                uint nCurrKey = 0;
                oTabFile.GetUInt32(i, "FashionID", 0, out nCurrKey);
                // An empty FashionID in the first row means an empty table, which still counts as
                // loaded.
                if (strValue == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }
                FashionCfg oFashionCfgEdit = null;
                // && binds tighter than ||, so a row starts a new record when its FashionID is
                // non-empty and differs from the previous row's, and the first row always starts
                // one. Other rows (empty ID, or the same ID as the row above) are continuation
                // rows that map to the previous key and add no fields.
                if (strValue != "" && nPrevKey != nCurrKey || i == 0)
                {
                    if (_GetFashionCfg(nCurrKey) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("FashionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, nCurrKey);
                        return false;
                    }
                    oFashionCfgEdit = new FashionCfg();

                    oFashionCfgEdit.m_dwFashionID = nCurrKey;

                    oTabFile.GetUInt32(i , "HeroID", 0, out oFashionCfgEdit.m_dwHeroID);

                    oTabFile.GetUInt16(i , "AttributePackageID", 0, out oFashionCfgEdit.m_wAttributePackageID);
                    oTabFile.GetUtf16String(i , "Animation", "", out oFashionCfgEdit.m_strAnimation);
                    oTabFile.GetUtf16String(i , "AnimationUI", "", out oFashionCfgEdit.m_strAnimationUI);

                    oTabFile.GetUtf16String(i , "SkinnedMesh", "", out oFashionCfgEdit.m_strSkinnedMesh);
                    oTabFile.GetUtf16String(i , "Action", "", out oFashionCfgEdit.m_strAction);
                    oTabFile.GetUtf16String(i , "Audio", "", out oFashionCfgEdit.m_strAudio);
                    oTabFile.GetUInt32(i, "IconID", 0, out oFashionCfgEdit.m_dwIconID);

                    // 插入
                    m_oMapCfg[oFashionCfgEdit.m_dwFashionID] = oFashionCfgEdit;
                }
                else
                {
                    // Continuation row: stays on the record started above.
                    nCurrKey = nPrevKey;
                }
                oFashionCfgEdit = _GetFashionCfg(nCurrKey);

                // nPrevKey holds the record that the next continuation row belongs to.
                nPrevKey = oFashionCfgEdit.m_dwFashionID;
            }
            m_bRealLoad = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the table manager, reader, file name and source type for later lazy loads; with
    /// bRealLoad false nothing is read and the result is always true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad && !RealLoad())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Converts a loaded tab table into a binary file named m_strRealFileName plus ".bytes", e.g.
    /// Fashion_en.txt gives Fashion_en.txt.bytes; a table whose source is already binary returns
    /// false. The layout written follows HasTableAbstract.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream outputFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            outputFile.Write(os.Data(), 0, (int)os.Size());
            outputFile.Flush();
            outputFile.Close();
        }
        else
        {
            FashionTableAbstract oTableAbstract = new FashionTableAbstract();
            COctetsStream oDataOs = m_oTableMgr.os;
            oDataOs.Clear();
            FileStream outputFile = null;

            // SortedDictionary iterates in ascending key order, so records are written sorted by
            // key; each offset is measured from the start of the data section, not from the start
            // of the file.
            foreach (KeyValuePair<uint, FashionCfg> value in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = oDataOs.Size();

                oDataOs.Marshal(value.Key);
                oDataOs.Marshal(value.Value);

                offsetInfo.m_dwSize = oDataOs.Size() - offsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[value.Key] = offsetInfo;
            }


            // Header layout: a uint length, a uint begin-data offset, then one (key, offset, size)
            // triple per record; both leading uints are written as zero placeholders and patched
            // once the header size is known.
            COctetsStream oTemOs2 = new COctetsStream();
            {
                uint dwBeginDataOffset = 0;
                oTemOs2.Marshal(dwBeginDataOffset);
                uint dwBeginDataPos = oTemOs2.Size();

                oTemOs2.Marshal(dwBeginDataOffset);
                foreach (KeyValuePair<uint, TableAbstractOffsetInfo> jt in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    oTemOs2.Marshal(jt.Key);
                    oTemOs2.Marshal(jt.Value.m_dwOffset);
                    oTemOs2.Marshal(jt.Value.m_dwSize);
                }

                // With two records and 4-byte uints, the header is 4 + 4 + 2*12 = 32 bytes: the
                // first uint becomes 28, the number of bytes after it that _RealLoadTableAbstract
                // reads, and the begin offset becomes 32, where the data appended next starts.
                oTemOs2.Set(dwBeginDataPos - 4, oTemOs2.Size() - dwBeginDataPos);
                oTemOs2.Set(dwBeginDataPos, oTemOs2.Size());
                oTemOs2.PushBack(oDataOs.Data(), oDataOs.Size());
                outputFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                outputFile.Write(oTemOs2.Data(), 0, (int)oTemOs2.Size());
                outputFile.Flush();
                outputFile.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns one record or null, returning a cached non-null entry first. In binary-index mode
    /// only the requested record is read from the file; otherwise the whole table is loaded once.
    /// </summary>
    public FashionCfg GetFashionCfg(uint key)
    {
        FashionCfg val = null;
        if (m_oMapCfg.TryGetValue(key, out val))
        {
            if (val != null)
            {
                return val;
            }
        }
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo val2 = null;
            // A key absent from the index returns null without reading any record.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out val2))
            {
                return null;
            }
            // A failed read leaves the map without the key, so the lookup below yields null.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        val = null;
        m_oMapCfg.TryGetValue(key, out val);
        return val;
    }

    private FashionCfg _GetFashionCfg(uint key)
    {
        FashionCfg val = null;
        if (!m_oMapCfg.TryGetValue(key, out val))
        {
            return null;
        }
        return val;
    }

    /// <summary>
    /// Forces a full load, even in binary-index mode, and returns the live map rather than a copy,
    /// or null if loading fails.
    /// </summary>
    public SortedDictionary<uint, FashionCfg> GetAllFashionCfg()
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
    /// In binary-index mode the count comes from the index without reading records; otherwise the
    /// table is fully loaded, and 0 is returned on failure.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return 0;
            }
        }
        return (uint)m_oMapCfg.Count;
    }

    public bool HasRealLoad { get {return m_bRealLoad;} }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads a single record at the absolute position m_dwBeginDataOffset + m_dwOffset with its
    /// stored size; this needs both the index and the m_oFileStream opened by
    /// _RealLoadTableAbstract.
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
        TableAbstractOffsetInfo val = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out val))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(val.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + val.m_dwOffset), os.Data(), 0, (int)val.m_dwSize) != val.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FashionTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            FashionCfg cfg = new FashionCfg();
            // Each record begins with its own key, which is read into oKey ahead of the config and
            // becomes the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FashionTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the index header once and caches it; it refuses tab sources and returns false when
    /// HasTableAbstract is off.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open after this method so per-key reads can seek into it; UnInit or
            // a full _RealLoad closes it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            int nPos = 0;
            FashionTableAbstract oTableAbstract = new FashionTableAbstract();
            os.Clear();
            os.Resize(sizeof(uint));
            // The first uint is the length of the rest of the header, which is then read starting
            // at offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, nPos, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("FashionTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwDataLength = 0;
            os.UnMarshal(ref dwDataLength);
            os.Clear();
            os.Resize(dwDataLength);
            if (m_pFileReader.ReadFile(m_oFileStream, nPos + sizeof(uint), os.Data(), 0, (int)dwDataLength) != dwDataLength)
            {
                CLogProcessor.Instance().LOG_CRI("FashionTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // After the begin offset, the rest of the header is (key, offset, size) triples up to
            // the end of the stream; a repeated key throws in Add and the load fails through the
            // catch.
            while (!os.eos())
            {
                uint nKey = 0;
                TableAbstractOffsetInfo oValue = new TableAbstractOffsetInfo();
                os.UnMarshal(ref nKey);
                os.UnMarshal(ref oValue.m_dwOffset);
                os.UnMarshal(ref oValue.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, oValue);
            }
            // Assigned only after a complete parse, so a failure leaves the index null and a later
            // call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FashionTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream held for per-key reads through the reader and clears the field.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded, plain or suffixed; used as the base name for the .bytes
    /// output and for per-key reads.
    /// </summary>
    string m_strRealFileName;
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Open handle into the binary file, set by _RealLoadTableAbstract and read from by
    /// _ReadLoadByKey and the index branch of _RealLoad.
    /// </summary>
    FileStream m_oFileStream = null;

    /// <summary>
    /// Loaded records by FashionID, filled all at once by _RealLoad or one at a time by
    /// _ReadLoadByKey.
    /// </summary>
    SortedDictionary<uint, FashionCfg> m_oMapCfg = new SortedDictionary<uint, FashionCfg>();
    public FashionTableAbstract TableAbstract { get { return m_oTableAbstract; } }
    private FashionTableAbstract m_oTableAbstract = null;
}
