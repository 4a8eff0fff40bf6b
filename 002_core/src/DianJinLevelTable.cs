/*
 * Loads DianJinLevel records keyed by uint into a sorted dictionary, from either a tab-separated
 * text file or a binary octets file. Load only stores the settings and can leave the real read
 * until a getter first needs the data. When the static HasTableAbstract flag is set and the source
 * is binary, the file starts with an index of key, offset and size entries, and single records can
 * be read on demand from a file stream that stays open. CreateOctetsFile writes the loaded records
 * back as a ".bytes" file in the plain or indexed layout. Every read and write uses the table
 * manager's shared COctetsStream as a scratch buffer and clears it before use.
 */
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class DianJinLevelTable
{
    //************************************************************************
    // Variables
    /// <summary>
    /// Reference to the table manager object that this table belongs to
    /// </summary>
    private CTableMgr            m_oTableMgr;
    /// <summary>
    /// Name passed in as the file to load
    /// </summary>
    private string               m_strFileName;
    /// <summary>
    /// Actual name of the file loaded
    /// </summary>
    private string               m_strRealFileName;

    /// <summary>
    /// Report if the table has (has not) been really loaded yet.
    /// Using this because we use deferred loading underneath.
    /// </summary>
    private bool                 m_bRealLoad;
    /// <summary>
    /// Flags for tab file, if false this is an octets file
    /// </summary>
    private bool                 m_bIsTabFile;
    /// <summary>
    /// File loader object we provide to each table for loading the content
    /// independently of where they are loaded from.  That means the same
    /// table loader can load from a file resource, a file or a stream.
    /// </summary>
    private IFileReader          m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
    /// UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;

    /// <summary>
    /// Records loaded so far, sorted by key; in indexed mode this may hold only the keys that have
    /// been requested.
    /// </summary>
    private SortedDictionary<uint, DianJinLevel> m_oMapCfg =
        new SortedDictionary<uint, DianJinLevel>();
    /// <summary>
    /// Stays null until an index header has been parsed; its presence makes _RealLoadTableAbstract
    /// return true at once for any path.
    /// </summary>
    private DianJinLevelTableAbstract            m_oTableAbstract;
    /// <summary>
    /// 是否具有table abstract
    /// </summary>
    public static bool HasTableAbstract;
    //************************************************************************
    //************************************************************************
    //** Methods

    private bool _LoadTableAbstract()
    {
        // Try the given name first; only if that fails is a suffixed name tried.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Inserts "_" plus the manager's suffix before the extension; with suffix X, "a.txt.bytes"
        // becomes "a_X.txt.bytes", "a.txt" becomes "a_X.txt", and "a" becomes "a_X".
        string file = "";
        int offset = m_strFileName.LastIndexOf('.');
        if (offset >= 0)
        {
            // For a ".bytes" name with a second extension, the suffix goes before that inner
            // extension, matching the "<name>.bytes" files that CreateOctetsFile writes.
            if (m_strFileName.Substring(offset + 1) == "bytes")
            {
                int temp = m_strFileName.Substring(0, offset).LastIndexOf('.');
                if (temp >= 0)
                {
                    offset = temp;
                }
            }
            file = m_strFileName.Substring(0, offset) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(offset);
        }
        else
        {
            file = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(file))
        {
            m_strRealFileName = file;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Do the actual work of loading the table object
    /// </summary>
    /// <returns>true if the table loaded successfully</returns>
    public bool RealLoad()
    {
        // Same fallback naming as _LoadTableAbstract, but a full load; m_strRealFileName records
        // which name succeeded, and CreateOctetsFile uses it.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string file = "";
        int offset = m_strFileName.LastIndexOf('.');
        if (offset >= 0)
        {
            if (m_strFileName.Substring(offset + 1) == "bytes")
            {
                int temp = m_strFileName.Substring(0, offset).LastIndexOf('.');
                if (temp >= 0)
                {
                    offset = temp;
                }
            }
            file = m_strFileName.Substring(0, offset) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(offset);
        }
        else
        {
            file = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(file))
        {
            m_strRealFileName = file;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Optional profiling method that provides information about that table
    /// </summary>
    /// <param name="sb">StringBuilder object output should be written to</param>
    public void ProfileLoaded(StringBuilder sb)
    {
        // Prints nothing unless an index header has been loaded, even if records are present.
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total is the number of keys in the index and Loaded is how many of them have been
            // read into memory.
            sb.Append("FileName=" + m_strFileName + " Total=" +
                      m_oTableAbstract.m_oMapKey2OffsetInfo.Count +
                      " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" +
                      m_oMapCfg.Count + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        // Once a full load has succeeded, later calls do nothing, whatever name they pass.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }
        // Binary source: either one marshalled dictionary, or an index header followed by
        // key/record pairs.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // The whole file is a single marshalled SortedDictionary, as written by the
                    // non-indexed branch of CreateOctetsFile.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Parses the index header and opens m_oFileStream, which the next read relies
                    // on.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start offset to the end of the file is record data,
                    // so it is read in one go.
                    uint size = ((uint)m_oFileStream.Length -
                                 m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(size);

                    if (m_pFileReader.ReadFile(m_oFileStream,
                                               (int)m_oTableAbstract.m_dwBeginDataOffset,
                                               os.Data(), 0, (int)size) != size)
                    {
                        CLogProcessor.Instance().LOG_CRI("DianJinLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is stored as a key followed by the marshalled value; the loop
                    // reads until the buffer is used up.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        DianJinLevel cfg = new DianJinLevel();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(cfg);

                        // For a duplicate key the first record wins, and entries already read by
                        // key are kept.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, cfg);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once all records are in memory, but the field still refers to
            // it.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string buffer = m_pFileReader.ReadFile(strFileName);

        // if we couldn't load that file-because there was no file
        // or there was an error calling the LoadFile callback)
        // then return false
        if (buffer == null || buffer.Equals(string.Empty))
        {
            return false;
        }

        // load up a txt tab file from the data stream
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        // The TxtTabFile is given the whole text content, which was read above.
        if (oTxtTabFile.LoadContent(buffer) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // lastKey holds the key of the record that the previous row belonged to, so rows with an
        // empty key attach to it.
        uint lastKey = 0;
        int i;
        string str1 = "";
        uint key;
        for (i = 0; i < oTxtTabFile.GetRowCount(); ++i)
        {
            {
                // The key column is read twice: as text, to spot blank cells, and as a number,
                // which is 0 if it can't be read.
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "DianJinLevel", "", out str1);
                key = 0;
                oTxtTabFile.GetUInt32(i, "DianJinLevel", 0, out key);
                // if the first line is empty, the table is treated as loaded
                if (str1 == "" && i == 0)
                {
                    m_bRealLoad = true;
                    break;
                }

                // The Key
                DianJinLevel cfg = null;
                
                // A new record starts on the first row, or when the key cell is non-empty and
                // differs from the previous key; rows with keys 5, (blank), 5, 7 give records 5
                // and 7, and the second and third rows add nothing.
                if ((str1 != "" && lastKey != key) || i == 0)
                {
                    if (_GetDianJinLevel(key) != null)
                    {
                        // A key that comes back later, after other keys, is rejected and the whole
                        // load fails; the logged line number is i + 3.
                        CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                        return false;
                    }
                    cfg = new DianJinLevel();
                    cfg.m_dwDianJinLevel = key;
                    // Missing or unreadable cells default to 0.
                    oTxtTabFile.GetUInt32(i, "DianJinExp", 0, out cfg.m_dwDianJinExp);
                    oTxtTabFile.GetUInt32(i, "RewardGold", 0, out cfg.m_dwRewardGold);
                    oTxtTabFile.GetUInt32(i, "RewardTiLi", 0, out cfg.m_dwRewardTiLi);
                    m_oMapCfg[cfg.m_dwDianJinLevel] = cfg;
                }
                else
                {
                    // Continuation row: it keeps the previous record's key and creates no entry.
                    key = lastKey;
                }
                cfg = _GetDianJinLevel(key);
                lastKey = cfg.m_dwDianJinLevel;
            }
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Initialise the table, called by the owning table manager immediately after
    /// being created
    /// </summary>
    /// <param name="oTableMgr">Table manager object</param>
    /// <param name="pFileReader">File reader to use for loading content</param>
    /// <param name="strFileName">File name</param>
    /// <param name="bRealLoad">Do an immediate full load</param>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader,
                          string strFileName, bool bRealLoad,
                          bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        
        // With bRealLoad false this always succeeds; errors then only appear on first use through
        // a getter.
        return bRealLoad ? RealLoad() : true;
    }

    /// <summary>
    ///* 当table变化、更新时调用该方法产生byte data文件存盘
    /// </summary>
    public bool CreateOctetsFile()
    {
        // Only text-sourced tables can be turned into octets files.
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
            // Plain layout: the whole dictionary marshalled in one block, which the non-indexed
            // branch of _RealLoad reads back.
            os.Marshal(m_oMapCfg);

            System.IO.FileStream file = new System.IO.FileStream(m_strRealFileName +
                ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            DianJinLevelTableAbstract oTableAbstract =
                new DianJinLevelTableAbstract();  
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream file = null;
            // Records are marshalled back to back, and each one's offset and length within the
            // data block are noted for the index.
            foreach (KeyValuePair<uint, DianJinLevel> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = os.Size();
                os.Marshal(item.Key);
                os.Marshal(item.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oInfo;
            }

            {
                COctetsStream oAbstracOs = new COctetsStream();
                uint uiFileHead = 0;
                // Placeholder for the header size; it is overwritten by the Set calls below.
                oAbstracOs.Marshal(uiFileHead);

                {
                    // uiPos is the position after the first uint, taken to be 4 bytes because the
                    // reader reads sizeof(uint) and then starts at offset 4.
                    uint uiPos = oAbstracOs.Size();
                    oAbstracOs.Marshal(uiFileHead);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in
                        oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oAbstracOs.Marshal(item.Key);
                        oAbstracOs.Marshal(item.Value.m_dwOffset);
                        oAbstracOs.Marshal(item.Value.m_dwSize);
                    }
                    // Slot 0 gets the header length that follows it; with two keys that is 4 + 2 ×
                    // 12 = 28 bytes.
                    oAbstracOs.Set(uiPos - 4, oAbstracOs.Size() - uiPos);
                    // Slot 4 gets the absolute file position where record data begins, 32 in the
                    // two-key example; record offsets are relative to it.
                    oAbstracOs.Set(uiPos, oAbstracOs.Size());

                    // The record data block goes directly after the index.
                    oAbstracOs.PushBack(os.Data(), os.Size());

                    file = new System.IO.FileStream(m_strRealFileName +
                        ".bytes", System.IO.FileMode.Create,
                        System.IO.FileAccess.Write);
                    file.Write(oAbstracOs.Data(), 0, (int)oAbstracOs.Size());
                    file.Flush();
                    file.Close();
                }
            }            
        }

        return true;
    }

    public DianJinLevel GetDianJinLevel(uint key)
    {
        DianJinLevel value = null;
        // A stored null value counts as not cached and falls through to loading.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        // In non-indexed mode a miss triggers a full load; if one has already been done, the
        // answer is just the second lookup below.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // Indexed mode: load only the header, using the same suffixed-name fallback, then
            // fetch this single record.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oInfo = null;
            // Keys that are not in the index give null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }

            // The result is not checked; the dictionary lookup after it returns null if the read
            // failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    private DianJinLevel _GetDianJinLevel(uint key)
    {
        DianJinLevel value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    public SortedDictionary<uint, DianJinLevel> GetAllDianJinLevel()
    {
        // Forces a full load in every mode, which also loads all records of an indexed file.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        // The table's own dictionary is returned, so changes made by callers change the table.
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // Text or non-indexed sources count loaded records; indexed files count index entries
        // without reading any record.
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

    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Already cached keys are not read again.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The buffer is sized to exactly one record, so unmarshalling reads that key and value
            // and no more.
            os.Resize(oInfo.m_dwSize);

            // The position is absolute: the data start offset plus the record's offset within the
            // data block.
            if (m_pFileReader.ReadFile(m_oFileStream,
                                       (int)(m_oTableAbstract.m_dwBeginDataOffset +
                                             oInfo.m_dwOffset), os.Data(), 0,
                                       (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_ReadLoadByKey, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }

            DianJinLevel oValue = new DianJinLevel();
            // The key stored in the file overwrites oKey before the entry is added.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",
                                             strFilePath, oKey);
            return false;
        }

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Returns true once any header has been loaded, without checking strFilePath.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // The index format is used only when the static flag is on and the source is binary.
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

            // Opens through the file reader; the stream stays open after success for later per-key
            // reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            const uint offset = 0;
            DianJinLevelTableAbstract oTableAbstract = new DianJinLevelTableAbstract();

            os.Clear();
            // The first 4 bytes give the length of the rest of the header.
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0,
                                       sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_LoadTableAbstract4, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }

            uint uiHeadSize = 0;
            os.UnMarshal(ref uiHeadSize);
            os.Clear();
            os.Resize(uiHeadSize);
            // The header body starts at byte 4 and holds the data start offset and then
            // key/offset/size triples.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset +
                                       4, os.Data(), 0, (int)uiHeadSize) !=
                uiHeadSize)
            {
                CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_LoadTableAbstract5, Load file '{0}' fail",
                                                 strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // Repeated keys in the header would make Add throw, which the catch below turns into a
            // false result.
            while (!os.eos())
            {
                uint uiKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref uiKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(uiKey, oInfo);
            }

            // Assigned only after the header has been fully parsed, so a failed parse leaves the
            // table without an index.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",
                                             strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // Closes through the file reader and clears the field so it is not closed again.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public DianJinLevelTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// In-memory form of the file header: each key maps to its record's offset and length, and
    /// m_dwBeginDataOffset is the absolute file position where record data starts.
    /// </summary>
    public class DianJinLevelTableAbstract
    {
        public SortedDictionary<uint,
                                TableAbstractOffsetInfo> m_oMapKey2OffsetInfo =
            new SortedDictionary<uint, TableAbstractOffsetInfo>();
        public uint m_dwBeginDataOffset;
    }
}
