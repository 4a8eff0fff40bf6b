/*
 * Loads ChampionZone records keyed by a uint champion ID, either by parsing a tab-separated text
 * table or by reading a binary octets file, and can write the binary form from a parsed text
 * table. Load stores the manager, reader and file name and may load at once; otherwise the getters
 * load on first use. The static HasTableAbstract flag picks the binary layout for all instances:
 * without it the whole map is unmarshalled in one pass, with it a header index of key, offset and
 * size triples is read first and records are fetched one at a time from a file stream kept open
 * until UnInit. All octets work reuses the manager's shared stream, clearing it before each use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class ChampionZoneTable
{
    /// <summary>
    /// Index read from the head of a binary file: where record data starts and, per key, where that
    /// key's record lies within the data.
    /// </summary>
    public  class ChampionZoneTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; each stored offset is relative to it, so a
        /// record is read at this value plus its offset.
        /// </summary>
        public uint m_dwBeginDataOffset;                                                     // 数据偏移地址
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    };

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load succeeds; once true, _RealLoad returns at once without rereading.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for per-key reads; closed by a full binary
    /// load or by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private ChampionZoneTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting applies to all tables of this type; it chooses between the plain and
    /// the indexed binary layout for both reading and writing.
    /// </summary>
    public static bool HasTableAbstract;
    /// <summary>
    /// Cache of loaded records; in indexed mode it may hold only the keys fetched so far.
    /// </summary>
    private SortedDictionary<uint, ChampionZone> m_oMapCfg = new SortedDictionary<uint, ChampionZone>();
    
    // 检查表抽象数据,是否已经加载
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            // Builds the same suffixed fallback name as RealLoad and tries it for the index.
            string strFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0) nPos = nPos2;
                }
                strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strFileName))
            {
                m_strRealFileName = strFileName;
                return true;
            }
        }

        return false;
    }

    public bool RealLoad()
    {
        // Tries the configured name, then the variant with the table manager's suffix inserted;
        // m_strRealFileName records whichever succeeded.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                // For a name ending in "bytes" the suffix goes before the preceding extension when
                // there is one.
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0) nPos = nPos2;
                }
                // For example "ChampionZone.txt.bytes" with suffix "en" gives
                // "ChampionZone_en.txt.bytes", and "ChampionZone.txt" gives "ChampionZone_en.txt".
                strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                // With no dot at all the suffix is simply appended, giving "ChampionZone_en".
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strFileName))
            {
                m_strRealFileName = strFileName;
                return true;
            }
        }

        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Reports nothing until an index has been loaded, so text tables and plain binary tables
        // never appear here.
        if (m_oTableAbstract == null) return;

        // Total counts indexed keys and Loaded counts records read so far, showing how much lazy
        // loading has fetched.
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    public bool _RealLoad(string strFileName)
    {
        // After a full load the name argument is ignored.
        if (m_bRealLoad) return true;

        if (strFileName == "") return false;

        // Binary path: both layouts end by closing any opened stream and marking the table fully
        // loaded.
        if (!m_bIsTabFile)
        {
            if(!HasTableAbstract)
            {
                // Plain layout: the whole file is one marshalled map, unmarshalled straight into
                // the cache.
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
                    CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: the header must be read first to learn where the data
                    // begins.
                    if(!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // All bytes from the data start to the end of the file are read in one call; a
                    // short read fails the load.
                    uint oSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(oSize);
                    if (((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)oSize)) != oSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ChampionZoneTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;                        
                    }
                    // Each entry is a key followed by its record, in the order CreateOctetsFile
                    // wrote them.
                    while (!os.eos())
                    {
                        uint oKey = 0u;
                        ChampionZone oTemp = new ChampionZone();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oTemp);
                        
                        // Records already fetched by key are kept, and a repeated key keeps its
                        // first record.
                        if(!m_oMapCfg.ContainsKey(oKey))
                            m_oMapCfg.Add(oKey, oTemp);
                    }
                }
                catch (System.Exception) 
                {
                    CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // In plain layout no stream was opened here, so this can be null.
            if (m_oFileStream != null)            
                m_oFileStream.Close();            
            m_bRealLoad = true;
            return true;
        }

        // Text path: an unreadable or empty file fails the load.
        string strContents = m_pFileReader.ReadFile(strFileName);
        if (strContents == null || strContents.Equals(string.Empty)) return false;

        TxtTabFile pFile = new TxtTabFile(false);
        if (!pFile.LoadContent(strContents))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // ID of the record the previous row belonged to, so following rows can continue it.
        uint prev_ChampionID = 0;
        for (int nIndex = 0; nIndex < pFile.GetRowCount(); ++nIndex)
        {
            string strChampionID;
            pFile.GetUtf16StringWithoutEmpty(nIndex, "ChampionID", "", out strChampionID);
            uint ChampionID = 0;
            pFile.GetUInt32(nIndex, "ChampionID", 0, out ChampionID);
            if (strChampionID == "")
            {
                // An empty ID in the first row means the table has no records, which counts as a
                // successful load.
                if (nIndex == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }
            }
            
            ChampionZone pInfo = null;

            // Row 0 always starts a record; later rows start one only when their ID is non-empty
            // and differs from the previous row's. For IDs 5, 5, 7, empty, 5: row 0 creates 5, row
            // 1 continues 5, row 2 creates 7, row 3 continues 7, and row 4 fails because 5 already
            // exists.
            if (strChampionID != "" && prev_ChampionID != ChampionID || nIndex == 0)
            {
                if (_GetChampionZone(ChampionID) != null)
                {
                    // A key may start only one run of rows; the logged line number is the row
                    // index plus 3.
                    CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::Load, Error in line {0}, Key '{1}' already exists!", nIndex + 3, ChampionID);
                    return false;
                }

                pInfo = new ChampionZone();

                pInfo.m_dwChampionID = ChampionID;

                string strZoneIDList;
                pFile.GetUtf16StringWithoutEmpty(nIndex, "ZoneIDList", "", out strZoneIDList);
                // ZoneIDList is split on '|' into the record's list; a failed conversion fails the
                // whole load.
                if (!StringUtility.ToArray(strZoneIDList, '|', pInfo.m_oZoneIDList))
                {
                    CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::Load, Column name 'ZoneIDList' is error in Row {0}!", nIndex + 3);
                    return false;
                }

                m_oMapCfg[pInfo.m_dwChampionID] = pInfo;
            }
            else
            {
                // Continuation rows add nothing and carry the previous ID forward.
                ChampionID = prev_ChampionID;
            }

            pInfo = _GetChampionZone(ChampionID);
            prev_ChampionID = pInfo.m_dwChampionID;
        }

        m_bRealLoad = true;
        return true;
    }

    public bool Load(
        CTableMgr oTableMgr,
        IFileReader pFileReader,
        string strFileName,
        bool bRealLoad,
        bool bIsTabFile = true
        )
    {
        // Only records the inputs; with bRealLoad false nothing is read until a getter needs data,
        // so this returns true even if the file is missing.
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
    
    public bool CreateOctetsFile()
    {
        // Only tables parsed from text can be converted, and their records are fully loaded first.
        if (!m_bIsTabFile) return false;

        if (!m_bRealLoad && !RealLoad())
            return false;
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Plain layout writes the marshalled map as is, replacing any existing file of that
            // name.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            ChampionZoneTableAbstract TableAbstract = new ChampionZoneTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            foreach (KeyValuePair<uint, ChampionZone> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo Info = new TableAbstractOffsetInfo();
                // Records go one after another into the shared stream, noting each one's start and
                // length relative to the data start.
                Info.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                Info.m_dwSize = os.Size() - Info.m_dwOffset;

                TableAbstract.m_oMapKey2OffsetInfo[pair.Key] = Info;
            }

            {
                // The header is built in a separate stream because the shared one already holds
                // the data.
                COctetsStream tempOS = new COctetsStream();
                {
                    // Two placeholders, the header length and the data start, are patched once the
                    // index triples are written.
                    uint oValue = 0;
                    tempOS.Marshal(oValue);
                    {
                        uint oFirst = tempOS.Size();
                        tempOS.Marshal(oValue);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in TableAbstract.m_oMapKey2OffsetInfo)
                        {
                            tempOS.Marshal(pair.Key);
                            tempOS.Marshal(pair.Value.m_dwOffset);
                            tempOS.Marshal(pair.Value.m_dwSize);
                        }
                        // Assuming each uint marshals to 4 bytes, as the reader's 4-byte first
                        // read requires: with two keys the triples take 24 bytes and the header
                        // totals 32, so the first value becomes 28 and the data start 32.
                        tempOS.Set(oFirst - 4, tempOS.Size() - oFirst);
                        tempOS.Set(oFirst, tempOS.Size());
                        // The data follows the header directly, which is why the data start equals
                        // the header size.
                        tempOS.PushBack(os.Data(), os.Size());
                        FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fileStream.Write(tempOS.Data(), 0, (int)tempOS.Size());
                        fileStream.Flush();
                        fileStream.Close();
                    }
                }
            }
        }

        return true;
    }

    public  ChampionZone GetChampionZone(uint key)
    {
        ChampionZone pTemp = null;
        // A cache hit returns without touching any file.
        if (m_oMapCfg.TryGetValue(key, out pTemp) && pTemp != null)
            return pTemp;

        // Text tables and plain binary files can only be loaded whole.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if(!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            // Indexed layout: loads the index once, rejects keys it lacks, then reads just this
            // key's record.
            if(!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo Info = null;
            if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out Info))
                return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }

        // A failed read leaves the key absent, so null is returned.
        pTemp = null;
        m_oMapCfg.TryGetValue(key, out pTemp);
        return pTemp;
    }

    /// <summary>
    /// Cache-only lookup with no loading; used while parsing to detect repeated keys.
    /// </summary>
    private ChampionZone _GetChampionZone(uint key)
    {
        ChampionZone pTemp = null;
        if(!m_oMapCfg.TryGetValue(key, out pTemp))
            return null;

        return pTemp;
    }

    public SortedDictionary<uint, ChampionZone> GetAllChampionZone()
    {
        // Forces a full load and returns the cache itself, not a copy, so changes by callers
        // affect later lookups.
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // Indexed binary tables are counted from the index without reading any record; other modes
        // load everything first.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if(!_LoadTableAbstract())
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

    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Reads one record at the data start plus its indexed offset, exactly its indexed size
        // long.
        if (m_oTableAbstract == null)
            return false;

        // Cached keys are not reread, which also keeps Add below from meeting a duplicate.
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo Info = null;
        if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out Info))
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(Info.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + Info.m_dwOffset), os.Data(), 0, (int)Info.m_dwSize) != Info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            ChampionZone oTemp = new ChampionZone();
            // The stored key is read only to move past it; the record is cached under the
            // requested key.
            uint dwSave = oKey;
            os.UnMarshal(ref dwSave);
            os.UnMarshal(oTemp);
            m_oMapCfg.Add(oKey, oTemp);
        }
        catch (System.Exception) 
        {
            CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is loaded once per instance; later calls succeed whatever name they pass.
        if (m_oTableAbstract != null)
            return true;

        // Only indexed binary tables have an index.
        if (!HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "") return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // On success the stream stays open for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint dwOffset = 0;
            ChampionZoneTableAbstract TableAbstract = new ChampionZoneTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The header then holds the data start followed by key, offset and size triples until
            // its end.
            os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint oKey = 0;
                TableAbstractOffsetInfo Info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref Info.m_dwOffset);
                os.UnMarshal(ref Info.m_dwSize);
                // Add throws on a repeated key, which the catch turns into a failed load.
                TableAbstract.m_oMapKey2OffsetInfo.Add(oKey, Info);
            }
            // Assigned only after the whole header parsed, so a failure leaves no partial index.
            m_oTableAbstract = TableAbstract;
        }
        catch (System.Exception) 
        {
            CLogProcessor.Instance().LOG_CRI("ChampionZoneTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    public void UnInit()
    {
        // Closes the stream kept for per-key reads through the same reader that opened it; the
        // index and cache stay.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Loaded index, or null until one has been read.
    /// </summary>
    public ChampionZoneTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
