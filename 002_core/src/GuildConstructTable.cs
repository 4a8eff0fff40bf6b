/*
 * Loads a table that maps each EGuildConstructType to a GuildConstructConfig, reading either a
 * tab-separated text file or a binary octets file, and can write that binary file from a loaded
 * text table. Load records where to read from, and RealLoad either runs at once or is deferred
 * until a getter first needs data. When the static HasTableAbstract flag is set, the binary file
 * starts with an index of key, offset and size entries. That index lets GetGuildConstructConfig
 * read one record at a time from a file stream kept open until UnInit. Without the flag, the whole
 * map is read at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class GuildConstructTable
{
    /// <summary>
    /// Supplies the shared COctetsStream buffer `os`, which every binary read and write here clears
    /// before use, and the suffix used for the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = "";
    private SortedDictionary<EGuildConstructType, GuildConstructConfig> m_oMapCfg = new SortedDictionary<EGuildConstructType, GuildConstructConfig>();
    /// <summary>
    /// Whichever of the requested name or its suffixed variant actually loaded; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName = "";
    /// <summary>
    /// Set once every row is in m_oMapCfg; later _RealLoad calls return true at once.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = true;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Kept open after the index is read so that per-key reads can seek into it.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds; ProfileLoaded reports nothing while it is null.
    /// </summary>
    private GuildConstructTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it selects the binary layout for every table instance, both when reading and when
    /// writing.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the index, first under the requested name and then under the suffixed name, using
    /// the same name rule as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFile = "";

        {
            // The suffix goes before the last extension, or before the one ahead of ".bytes":
            // "a.txt" gives "a_S.txt", "a.txt.bytes" gives "a_S.txt.bytes" and "a" gives "a_S",
            // where S is the manager's suffix.
            int iIndex = m_strFileName.LastIndexOf('.');
            if (iIndex >= 0)
            {
                if (m_strFileName.Substring(iIndex + 1) == "bytes")
                {
                    int index = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                    if (index >= 0)
                    {
                        iIndex = index;
                    }
                }
                strFile = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
            }
            else
            {
                strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoadTableAbstract(strFile))
        {
            m_strRealFileName = strFile;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads every row, trying the requested name first and the suffixed name second;
    /// m_strRealFileName records the one that worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFile = "";

        {
            int iIndex = m_strFileName.LastIndexOf('.');
            if (iIndex >= 0)
            {
                if (m_strFileName.Substring(iIndex + 1) == "bytes")
                {
                    int index = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                    if (index >= 0)
                    {
                        iIndex = index;
                    }
                }
                strFile = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
            }
            else
            {
                strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoad(strFile))
        {
            m_strRealFileName = strFile;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds a line only after an index has been loaded; "Total" counts the index entries and
    /// "Loaded" counts the records read so far.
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
    /// In-memory form of the binary file's header: where the data starts and where each key's
    /// record lies within it.
    /// </summary>
    public class GuildConstructTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; each entry's m_dwOffset is added to it.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<EGuildConstructType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EGuildConstructType, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Fills m_oMapCfg from one file name and returns false when that file is missing, empty or
    /// unreadable, so that RealLoad can try the other name.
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
            //octets instance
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
                    // The file is just the whole map as marshaled by CreateOctetsFile when no
                    // index is used.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildConstructTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Every byte after the header is record data, so this read covers all the
                    // records back to back.
                    uint nSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(nSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nSize) != nSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildConstructTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        EGuildConstructType EGuildConstructTypeKey = EGuildConstructType.ECCT_NORMAL;
                        GuildConstructConfig VALUE = new GuildConstructConfig();
                        os.UnMarshal(ref EGuildConstructTypeKey);
                        os.UnMarshal(VALUE);
                        // If a key occurs twice, the first copy is kept and later ones are
                        // skipped.
                        if (!m_oMapCfg.ContainsKey(EGuildConstructTypeKey))
                        {
                            m_oMapCfg.Add(EGuildConstructTypeKey, VALUE);
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // This stream stays open only in the index mode, where _RealLoadTableAbstract opened
            // it.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
        {
            return false;
        }
        TxtTabFile oFile = new TxtTabFile(false);
        if (!oFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Key of the group that the previous row belonged to; it decides whether a row starts a
        // new entry.
        EGuildConstructType odKey = EGuildConstructType.ECCT_NORMAL;
        int i;
        for (i = 0; i < oFile.GetRowCount(); ++i)
        {
            string strKey;
            oFile.GetUtf16StringWithoutEmpty(i, "Type", "", out strKey);

            //get key
            EGuildConstructType eKey = EGuildConstructType.ECCT_NORMAL;
            // A name that is not a member of the enum leaves eKey at ECCT_NORMAL and no error is
            // logged.
            if (strKey != "")
            {
                try
                {
                    eKey = (EGuildConstructType)Enum.Parse(typeof(EGuildConstructType), strKey);
                }
                catch (Exception e)
                {
                }
            }

            //if empty, return
            if (strKey == "" && i == 0)
            {
                // A blank Type in the first row is taken as an empty table, and the load succeeds
                // with no entries.
                m_bRealLoad = true;
                return true;
            }

            // A new entry starts on the first row or whenever a non-blank Type differs from the
            // previous group's key. Rows with a blank or repeated Type continue that group, and
            // their columns are not read.
            GuildConstructConfig obj = null;
            //if diff or first, new obj and init the obj
            if (strKey != "" && odKey != eKey || i == 0)
            {
                if (_GetGuildConstructConfig(eKey) != null)
                {
                    // A key that comes back after another key is an error. The reported line is
                    // the row index plus 3, and rows read before it stay in the map.
                    CLogProcessor.Instance().LOG_CRI("GuildConstructTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, eKey);
                    return false;
                }

                obj = new GuildConstructConfig();
                obj.m_eType = eKey;
                // A missing or empty column leaves the field at 0.
                oFile.GetUInt32(i, "Progress", 0, out obj.m_dwProgress);
                oFile.GetUInt32(i, "GuildContribution", 0, out obj.m_dwGuildContribution);
                oFile.GetUInt32(i, "CostMoney", 0, out obj.m_dwCostMoney);
                oFile.GetUInt32(i, "CostYuanBao", 0, out obj.m_dwCostYuanBao);
                oFile.GetUInt32(i, "GuildExp", 0, out obj.m_dwGuildExp);
                m_oMapCfg[obj.m_eType] = obj;
            }
            else
            {
                // Continuation rows keep the current group's key, so the next row is compared
                // against it.
                eKey = odKey;
            }
            obj = _GetGuildConstructConfig(eKey);
            odKey = obj.m_eType;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the settings when bRealLoad is false; the first getter that needs data then
    /// calls RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (!bRealLoad)
        {
            return true;
        }
        return RealLoad();
    }

    /// <summary>
    /// Works only for tab-file tables. It writes the loaded map to m_strRealFileName plus ".bytes",
    /// in the layout that the reading paths expect for the current HasTableAbstract setting.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            System.IO.FileStream okStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            okStream.Write(os.Data(), 0, (int)os.Size());
            okStream.Flush();
            okStream.Close();
        }
        else
        {
            GuildConstructTableAbstract oTableAbstract = new GuildConstructTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream okStream = null;

            // Records are marshaled in key order into `os`; each entry's offset is measured from
            // the start of the data, not from the start of the file.
            foreach (KeyValuePair<EGuildConstructType, GuildConstructConfig> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }

            {
                // Header layout: a 4-byte length, then the data start offset, then one key, offset
                // and size entry per record. The two zero placeholders are overwritten once the
                // sizes are known.
                COctetsStream osT = new COctetsStream();
                {
                    {
                        uint nTemp = 0;
                        osT.Marshal(nTemp);
                    }
                    uint nTempH = osT.Size();
                    {
                        uint nTemp = 0;
                        osT.Marshal(nTemp);
                    }
                    foreach (KeyValuePair<EGuildConstructType, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osT.Marshal(pair.Key);
                        osT.Marshal(pair.Value.m_dwOffset);
                        osT.Marshal(pair.Value.m_dwSize);
                    }
                    // If the entries end at size 32 with nTempH at 4, the length field gets 28,
                    // the bytes read after it, and the start offset gets 32.
                    osT.Set(nTempH - 4, osT.Size() - nTempH);
                    osT.Set(nTempH, osT.Size());
                    // The record data follows straight after the header, so the stored start
                    // offset is where the data begins.
                    osT.PushBack(os.Data(), os.Size());

                    okStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    okStream.Write(osT.Data(), 0, (int)osT.Size());
                    okStream.Flush();
                    okStream.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A cached record is returned at once. Otherwise a tab file or a binary file without an index
    /// is loaded in full. With an index, only the requested key's record is read. The result is
    /// null if the key does not exist.
    /// </summary>
    public GuildConstructConfig GetGuildConstructConfig(EGuildConstructType key)
    {
        GuildConstructConfig value = null;
        if (m_oMapCfg.TryGetValue(key, out value))
        {
            if (value != null)
            {
                return value;
            }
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
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            // Its result is not checked; the lookup below simply returns null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    private GuildConstructConfig _GetGuildConstructConfig(EGuildConstructType key)
    {
        GuildConstructConfig value = null;

        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Forces a full load and returns the table's own dictionary, not a copy.
    /// </summary>
    public SortedDictionary<EGuildConstructType, GuildConstructConfig> GetAllGuildConstructConfig()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode this counts index entries, so it does not need to read any records.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record from the open stream into m_oMapCfg; returns true without reading if that
    /// key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, EGuildConstructType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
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
            os.Resize(oInfo.m_dwSize);

            // The record's file position is the data start plus its relative offset; a short read
            // is treated as failure.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            GuildConstructConfig VALUE = new GuildConstructConfig();
            // The record begins with its own key, which has to be consumed before the value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(VALUE);
            m_oMapCfg.Add(oKey, VALUE);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the binary file and parses only its header. It succeeds at once if an index is already
    /// loaded, and it fails for tab files or when HasTableAbstract is off.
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

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint offset = 0;
            GuildConstructTableAbstract oNewTableAbstract = new GuildConstructTableAbstract();

            os.Clear();
            // The first 4 bytes give the length of the rest of the header, which starts at byte 4.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 nTempH = 0;
            os.UnMarshal(ref nTempH);
            os.Clear();
            os.Resize(nTempH);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset + 4, os.Data(), 0, (int)nTempH) != nTempH)
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header is the start offset followed by entries until the buffer runs out.
            os.UnMarshal(ref oNewTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                EGuildConstructType KEY = EGuildConstructType.ECCT_NORMAL;
                TableAbstractOffsetInfo VALUE = new TableAbstractOffsetInfo();
                os.UnMarshal(ref KEY);
                os.UnMarshal(ref VALUE.m_dwOffset);
                os.UnMarshal(ref VALUE.m_dwSize);
                oNewTableAbstract.m_oMapKey2OffsetInfo.Add(KEY, VALUE);
            }
            // Stored only after the whole header parses, so a failed parse leaves m_oTableAbstract
            // null.
            m_oTableAbstract = oNewTableAbstract;
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; records already in m_oMapCfg stay
    /// available.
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
    /// Null until an index has been read.
    /// </summary>
    public GuildConstructTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
};
