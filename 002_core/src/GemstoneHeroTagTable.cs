/*
 * Loads a table of tags keyed by uint hero ID from either a tab-separated text file or a binary
 * .bytes file, and caches the records in a sorted map. Load only records the file name and reader;
 * records are filled by RealLoad, either at once or on demand, which retries with a suffixed file
 * name from the table manager. When the static HasTableAbstract is set, a binary file starts with
 * an index of key, offset and size. GetGemstoneHeroTagCfg can then read single records through a
 * file stream that stays open until a full load or UnInit. CreateOctetsFile writes a loaded text
 * table out in either binary layout, and every path uses the table manager's octets stream as
 * scratch space.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class GemstoneHeroTagTable
{
    /// <summary>
    /// Cache of loaded records. Because it is sorted, CreateOctetsFile writes records and index
    /// entries in ascending key order.
    /// </summary>
    private SortedDictionary<uint, GemstoneHeroTagCfg> m_oMapCfg = new SortedDictionary<uint, GemstoneHeroTagCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set only after every record has been loaded. Single records read through the index do not
    /// set it, so a later full load still runs.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek to single records.
    /// A full binary load or UnInit closes it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private GemstoneHeroTagTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it picks the binary layout for every table instance at once; writer and reader
    /// must agree on it.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the binary index, trying the plain file name first and then the suffixed name. It
    /// records whichever name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFileName = "";
        {
            // The suffix goes before the extension. For ".bytes" files it goes before the
            // extension in front of it. With suffix "en": "hero.txt" gives "hero_en.txt",
            // "hero.txt.bytes" gives "hero_en.txt.bytes", and "hero" gives "hero_en".
            int dotPos = m_strFileName.LastIndexOf('.');
            if (dotPos >= 0)
            {
                if (m_strFileName.Substring(dotPos + 1) == "bytes")
                {
                    int secDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                    if (secDotPos >= 0)
                        dotPos = secDotPos;
                }

                strNewFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
            }
            else
            {
                strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load of every record, with the same plain-then-suffixed name fallback as
    /// _LoadTableAbstract. On success, m_strRealFileName names the file that actually loaded, and
    /// CreateOctetsFile writes next to it.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFileName = "";
        {
            int dotPos = m_strFileName.LastIndexOf('.');
            if (dotPos >= 0)
            {
                if (m_strFileName.Substring(dotPos + 1) == "bytes")
                {
                    int secDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                    if (secDotPos >= 0)
                        dotPos = secDotPos;
                }

                strNewFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
            }
            else
            {
                strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends one line to the profiling text. Total is the index entry count, and Loaded is how
    /// many records are cached so far. It writes nothing while the index has not been read, even
    /// when records were loaded without it.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return ;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }
    /// <summary>
    /// Loads all records from one file. It returns at once once a load has completed. An empty name
    /// fails, so the fallback in RealLoad can move on.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (m_bIsTabFile == false)
        {
            if (!HasTableAbstract)
            {
                // Whole-map binary layout: the file is the marshalled dictionary with no index.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: the index supplies where data begins, and everything from
                    // there to the end of the file is read as repeated (key, record) pairs.
                    if (_RealLoadTableAbstract(strFileName) == false)
                        return false;

                    COctetsStream os = m_oTableMgr.os;

                    os.Clear();
                    // The data region spans from the index's begin offset to the end of the file.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != (long)dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!os.eos())
                    {
                        uint dwValue = 0;
                        GemstoneHeroTagCfg key = new GemstoneHeroTagCfg();

                        os.UnMarshal(ref dwValue);
                        os.UnMarshal(key);
                        // A key that appears more than once keeps its first record. Records
                        // already cached by per-key reads are also kept.
                        if (m_oMapCfg.ContainsKey(dwValue) == false)
                            m_oMapCfg.Add(dwValue, key);
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full binary load no per-key reads are needed, so the indexed file stream is
            // closed here.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
        }
        else
        {
            string str = m_pFileReader.ReadFile(strFileName);
            // An empty or unreadable text file counts as a failed load, not as an empty table.
            if (str == null || str.Equals(string.Empty))
                return false;

            TxtTabFile oTabFile = new TxtTabFile(false);
            if (oTabFile.LoadContent(str) == false)
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            
            uint dwLast_HeroID = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); ++i)
            {
                string strVal;
                // The raw HeroID text tells a real value apart from an empty cell. The numeric
                // read alone would give 0 for both.
                oTabFile.GetUtf16StringWithoutEmpty(i, "HeroID", "", out strVal);

                //是否新字段数据
                uint dwThis_HeroID = 0;
                oTabFile.GetUInt32(i, "HeroID", 0, out dwThis_HeroID);
                // An empty HeroID in the first row marks the table as loaded with no records.
                if (strVal == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                GemstoneHeroTagCfg cfg = null;
                if ((strVal != "" && dwLast_HeroID != dwThis_HeroID) || i == 0)
                {
                    if (_GetGemstoneHeroTagCfg(dwThis_HeroID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwThis_HeroID);
                        return false;
                    }

                    cfg = new GemstoneHeroTagCfg();
                    cfg.m_dwHeroID = dwThis_HeroID;
                        
                    oTabFile.GetUtf16String(i, "Tag", "", out cfg.m_strTag);
                        
                    this.m_oMapCfg[cfg.m_dwHeroID] = cfg;
                }
                else
                {
                    // Continuation rows inherit the previous key, so dwLast_HeroID stays on the
                    // record being continued.
                    dwThis_HeroID = dwLast_HeroID;
                }

                cfg = _GetGemstoneHeroTagCfg(dwThis_HeroID);

                dwLast_HeroID = cfg.m_dwHeroID;
            }
            m_bRealLoad = true;
        }
        

        return true;
    }

    /// <summary>
    /// Stores the manager, reader, file name and format. With bRealLoad false nothing is read here,
    /// and records load later on first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        
        if (bRealLoad == false)
        {
            return true;
        }

        return RealLoad();
    }

    /// <summary>
    /// Converts a loaded text table into m_strRealFileName + ".bytes", overwriting any existing
    /// file. It refuses when the source is already binary.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
            return false;

        if (m_bRealLoad == false)
        {
            if (!RealLoad())
                return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            // Each record's offset is taken relative to the start of the data block, before its
            // key and record are marshalled. Size is the byte count written for that pair.
            GemstoneHeroTagTableAbstract oTableAbstract = new GemstoneHeroTagTableAbstract();
            COctetsStream os = m_oTableMgr.os;

            os.Clear();
            System.IO.FileStream file = null;
            foreach (KeyValuePair<uint, GemstoneHeroTagCfg> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oInfo.m_dwSize = (uint)(os.Size() - oInfo.m_dwOffset);
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }

            COctetsStream osTableAbstract = new COctetsStream();
            {
                // Two placeholder words are written first: the index size and the data start
                // offset. Both are patched once the index entries are known.
                uint dwZero = 0;
                osTableAbstract.Marshal(dwZero);

                {
                    uint dwPos = osTableAbstract.Size();
                    osTableAbstract.Marshal(dwZero);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osTableAbstract.Marshal(pair.Key);
                        osTableAbstract.Marshal(pair.Value.m_dwOffset);
                        osTableAbstract.Marshal(pair.Value.m_dwSize);
                    }
                    // With two entries and four-byte uints, the header is 4 + 4 + 24 = 32 bytes.
                    // Position 0 gets 28 (bytes after the first word), and position 4 gets 32
                    // (where data begins). _RealLoadTableAbstract reads exactly those 28 bytes
                    // starting at offset 4.
                    osTableAbstract.Set(dwPos - 4, osTableAbstract.Size() - dwPos);
                    osTableAbstract.Set(dwPos, osTableAbstract.Size());
                    osTableAbstract.PushBack(os.Data(), os.Size());

                    file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    file.Write(osTableAbstract.Data(), 0, (int)osTableAbstract.Size());
                    file.Flush();
                    file.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if there is one. Otherwise, without the index (or from text), it
    /// loads the whole table. With the index, it reads only this key's bytes. Unknown keys and
    /// failed reads return null.
    /// </summary>
    public GemstoneHeroTagCfg GetGemstoneHeroTagCfg(uint key)
    {
        GemstoneHeroTagCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
            return cfg;


        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad())
                    return null;
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return null;

            TableAbstractOffsetInfo oInfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue((uint)key, out oInfo) == false)
                return null;

            // The result is ignored; a failed read leaves the key out of the cache, so the lookup
            // below returns null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    private GemstoneHeroTagCfg _GetGemstoneHeroTagCfg(uint key)
    {
        GemstoneHeroTagCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) == false)
            return null;

        return cfg;
    }

    /// <summary>
    /// Returns the live cache, not a copy: changes by the caller alter what later lookups see. In
    /// indexed mode this forces a full load.
    /// </summary>
    public SortedDictionary<uint, GemstoneHeroTagCfg> GetAllGemstoneHeroTagCfg()
    {
        if (m_bRealLoad == false)
        {
            if (!RealLoad())
                return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode, counts index entries without loading any records. Otherwise it loads every
    /// record and counts the cache.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad())
                    return 0;
            }

            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;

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
    /// Reads one record from the open stream at data start plus the index offset, using the size
    /// stored in the index. The stream read back holds the key, which is unmarshalled again before
    /// the record.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        // An already cached key needs no read and counts as success.
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo) == false)
            return false;


        try
        {

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != (long)oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GemstoneHeroTagCfg value = new GemstoneHeroTagCfg();

            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }


    /// <summary>
    /// Reads the index header and keeps the file stream open for later per-key reads. Once an index
    /// is held, it returns true for any path, so the fallback name is not opened again.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

        // Text tables have no index; only binary sources are read this way.
        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
            return false;

        

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint dwPos = 0;

            GemstoneHeroTagTableAbstract oTableAbstract = new GemstoneHeroTagTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != (long)4)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwAbstractSize = 0;
            os.UnMarshal(ref dwAbstractSize);

            os.Clear();
            // The first word gives the byte length of the rest of the index: the data start offset
            // followed by the (key, offset, size) triples.
            os.Resize(dwAbstractSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwPos + 4), os.Data(), 0, (int)dwAbstractSize) != (long)dwAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref (oInfo.m_dwOffset));
                os.UnMarshal(ref (oInfo.m_dwSize));
                // Add throws on a repeated key, which the catch below turns into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oInfo);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable::_RealLoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }


    /// <summary>
    /// Releases the stream kept open for per-key reads. Setting it to null keeps a second call from
    /// closing it again.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public GemstoneHeroTagTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Index read from the head of a binary file. Offsets in the map are relative to
    /// m_dwBeginDataOffset, the absolute file position where record data starts.
    /// </summary>
    public class GemstoneHeroTagTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
