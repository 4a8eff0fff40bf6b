/*
 * Holds a table of InheritQualityConf records keyed by a 16-bit quality value and loads it either
 * from a tab-separated text file or from a binary file produced by CreateOctetsFile. Load only
 * stores the sources, so records are read on first access unless an immediate load is requested.
 * In binary form, the static HasTableAbstract flag picks one of two layouts: a single marshalled
 * map, or a header index of key to offset and size followed by the records, which lets
 * GetInheritQualityConf read one record at a time through a file stream kept open until UnInit.
 * Every read and write goes through the table manager's shared octets stream, which each step
 * clears before use.
 */
using System.Collections.Generic;
using System.IO;

public class InheritQualityTable
{
    /// <summary>
    /// Records loaded so far; in index mode this can hold only the keys fetched one by one.
    /// </summary>
    private SortedDictionary<ushort, InheritQualityConf> m_oMapCfg = new SortedDictionary<ushort,InheritQualityConf>();

    private CTableMgr          m_oTableMgr;
    private string             m_strFileName;
    private string             m_strRealFileName;
    /// <summary>
    /// Set once every record is in m_oMapCfg, so later full loads return at once.
    /// </summary>
    private bool               m_bRealLoad;

    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for per-key reads of the index layout.
    /// </summary>
    private FileStream m_oFileStream = null;
    
    /// <summary>
    /// Loads the index from the configured name, falling back to the name with the table manager's
    /// suffix, and records which name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        // The suffix goes before the last extension, or before the one ahead of a trailing
        // "bytes". For example, with suffix S, "a.txt" gives "a_S.txt", "a.txt.bytes" gives
        // "a_S.txt.bytes" and "a" gives "a_S".
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos1 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if(iPos1 >= 0) {
                    iPos = iPos1;
                }
            }
            strRealFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but for loading the full table.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos1 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iPos1 >= 0)
                {
                    iPos = iPos1;
                }
            }
            strRealFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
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
    /// Appends a one-line load summary, but only once the index has been read; with the index it
    /// also reports how many keys the file holds.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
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
    /// Loads every record from one file name in the format chosen by m_bIsTabFile and
    /// HasTableAbstract; returns false on an empty name, a missing file or bad data.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (this.m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {
            if (HasTableAbstract == false)
            {
                // Single-map layout: the whole file is one marshalled SortedDictionary.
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
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the index first, which also opens m_oFileStream and gives the offset
                    // where the records begin.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Everything from the data offset to the end of the file is the record block;
                    // it is read in one call and must arrive whole.
                    uint dwSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != (int)dwSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record is a key followed by its config. A key already present, such as
                    // one fetched earlier by key or repeated in the file, keeps its existing
                    // entry.
                    while (!os.eos())
                    {
                        ushort uwKey = 0;
                        InheritQualityConf config = new InheritQualityConf();
                        os.UnMarshal(ref uwKey);
                        os.UnMarshal(config);

                        if (!m_oMapCfg.ContainsKey(uwKey))
                        {
                            m_oMapCfg.Add(uwKey, config);
                        }
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once all records are in memory, since no per-key read is needed
            // after that.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            this.m_bRealLoad = true;
            return true;
        }

        // Tab-file path: an empty or unreadable file counts as a failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows run in groups: a row starts a new record when its Quality cell is non-empty and
        // differs from the previous key, or when it is the first row. Other rows are continuation
        // rows and add nothing. For example, Quality values 5, empty, 5, 7 give record 5 from the
        // first row and record 7 from the last.
        ushort wLastKey = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            string strfirstStr;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "Quality", "", out strfirstStr);
            ushort wKey = 0;
            oTxtTabFile.GetUInt16(i, "Quality", 0, out wKey);

            // An empty Quality cell in the first row means the table has no records, which still
            // counts as loaded.
            if ("" == strfirstStr && 0 == i)
            {
                this.m_bRealLoad = true;
                return true;
            }

            InheritQualityConf pConfig = null;
            if ((strfirstStr != "" && wLastKey != wKey) || 0 == i)
            {
                // A key that reappears after a different key is rejected. The logged line number
                // is the row index plus three.
                if (null != _GetInheritQualityConf(wKey))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, wKey);
                    return false;
                }

                pConfig = new InheritQualityConf();
                pConfig.m_wQuality = wKey;
                oTxtTabFile.GetUInt32(i, "KungfuCost", 0, out pConfig.m_dwKungfuCost);
                oTxtTabFile.GetUInt32(i, "EquipCost", 0, out pConfig.m_dwEquipCost);
                oTxtTabFile.GetUInt32(i, "MeridianCost", 0, out pConfig.m_dwMeridianCost);
                oTxtTabFile.GetUInt32(i, "EnchantCost", 0, out pConfig.m_dwEnchantCost);
 
                // Cells missing from the row default to zero cost.
                this.m_oMapCfg[pConfig.m_wQuality] = pConfig;
            }
            else
            {
                // Continuation rows inherit the current group's key, so the lookup below always
                // finds a record.
                wKey = wLastKey;
            }
            pConfig = _GetInheritQualityConf(wKey);
            wLastKey = pConfig.m_wQuality;
        }
        this.m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Must run before any other call, since it sets the manager, reader, file name and format used
    /// by the rest. With bRealLoad false, nothing is read until the first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts a loaded tab file into binary form, written next to the real file name with
    /// ".bytes" appended. The layout follows HasTableAbstract at call time.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!this.m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (HasTableAbstract == false)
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
            // Records are marshalled into the shared stream first, so each one's offset and size
            // within the record block are known before the header is built.
            InheritQualityTableAbstract pTableAbstract = new InheritQualityTableAbstract();
            COctetsStream argOs = m_oTableMgr.os;
            argOs.Clear();

            FileStream fs = null;
            {
                COctetsStream os = new COctetsStream();
                {
                    // The header starts with two uint placeholders: the header length after the
                    // first uint, then the offset where the records begin.
                    uint dwValue = 0;
                    os.Marshal(dwValue);

                    uint dwCurPos = os.Size();
                    os.Marshal(dwValue);
                    foreach (KeyValuePair<ushort, InheritQualityConf> kvPair in m_oMapCfg)
                    {
                        TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                        info.m_dwOffset = argOs.Size();
                        argOs.Marshal(kvPair.Key);
                        argOs.Marshal(kvPair.Value);
                        // Size is the byte span of key plus config. For example, a record
                        // marshalled from offset 40 to 58 gets size 18.
                        info.m_dwSize = argOs.Size() - info.m_dwOffset;

                        pTableAbstract.m_oMapKey2OffsetInfo[kvPair.Key] = info;
                    }

                    // Index entries are written in ascending key order as key, offset and size.
                    foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kvPair in pTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os.Marshal(kvPair.Key);
                        os.Marshal(kvPair.Value.m_dwOffset);
                        os.Marshal(kvPair.Value.m_dwSize);
                    }
                    // Fills the first placeholder with the header length counted from just after
                    // itself, which is what _RealLoadTableAbstract reads back as the header size.
                    os.Set(dwCurPos - sizeof(uint), os.Size() - dwCurPos);
                    // The data offset is the full header length, so record offsets stay relative
                    // to the start of the record block.
                    os.Set(dwCurPos, os.Size());

                    os.PushBack(argOs.Data(), argOs.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(os.Data(), 0, (int)os.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }

    //* 获取内容
    //@param key 主键
    //@return 记录配置对应key的指针
    //@retval 记录配置对应key的指针
    //@retval NULL 没有对应的记录
    public InheritQualityConf GetInheritQualityConf(ushort key)
    {
        // A cached record is returned without touching any file.
        InheritQualityConf oInheritQualityConf = null;
        if (m_oMapCfg.TryGetValue(key, out oInheritQualityConf) && null != oInheritQualityConf)
        {
            return oInheritQualityConf;
        }

        // Without the index layout, a miss triggers one full load. After that, a key that is still
        // missing returns null.
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Index layout: load the index, reject keys it does not list, then read only that
            // record.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }
        oInheritQualityConf = null;
        m_oMapCfg.TryGetValue(key, out oInheritQualityConf);
        return oInheritQualityConf;
    }

    /// <summary>
    /// Cache-only lookup used while parsing, so it never starts a load.
    /// </summary>
    private InheritQualityConf _GetInheritQualityConf(ushort key)
    {
        InheritQualityConf oInheritQualityConf = null;
        if (!m_oMapCfg.TryGetValue(key, out oInheritQualityConf))
        {
            return null;
        }
        return oInheritQualityConf;
    }

    //* 获取总内容
    //@return 返回总内容的Map
    public SortedDictionary<ushort, InheritQualityConf> GetAllInheritQualityConf()
    {
        // Forces a full load and returns the live map, so changes made by the caller affect this
        // table.
        if (!this.m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode the count comes from the index, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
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
        return this.m_strFileName;
    }

    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// Reads one record at the index offset plus the data offset. A key already cached is treated
    /// as success without reading.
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

        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(info.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != (int)info.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            InheritQualityConf config = new InheritQualityConf();
            // The key stored in the record is read back and used as the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(config);
            m_oMapCfg.Add(oKey, config);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the header written by CreateOctetsFile: a uint length, then the data offset and key,
    /// offset, size entries up to that length. Once parsed, the index is reused for any later path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Only binary files in the index layout have a header to parse.
        if (HasTableAbstract == false)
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
            // The stream stays open after this method returns, for later record reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwOffset = 0;
            InheritQualityTableAbstract pTableAbstract = new InheritQualityTableAbstract();
            os.Clear();
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwValue = 0;
            // The first uint gives how many header bytes follow it.
            os.UnMarshal(ref dwValue);
            os.Clear();
            os.Resize(dwValue);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + sizeof(uint), os.Data(), 0, (int)dwValue) != (int)dwValue)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                ushort uwKey = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref uwKey);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);

                // A duplicate key in the header makes Add throw, which fails the whole index load.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(uwKey, info);
            }
            m_oTableAbstract = pTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads.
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
    /// Parsed header: where the record block begins and where each key's record sits within it.
    /// </summary>
    public class InheritQualityTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    public InheritQualityTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    private InheritQualityTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so the choice of binary layout is shared by every instance and applies to both
    /// reading and writing.
    /// </summary>
    public static bool HasTableAbstract = false;

};
