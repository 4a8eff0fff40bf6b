/*
 * Loads suit configuration records keyed by a 16-bit suit ID, either by parsing a tab-separated
 * text table or by reading a binary octets file, and can write a parsed text table back out as
 * that binary file. Load stores the source settings and either loads at once or leaves loading to
 * the first accessor, which then calls RealLoad. When the static HasTableAbstract flag is set,
 * binary files begin with an index of key to offset and size, so GetSuitCfg can read single
 * records on demand through a FileStream that stays open until UnInit. Reads and writes here share
 * the manager's COctetsStream buffer, clearing it before each use.
 */
using System;
using System.Collections.Generic;

public class SuitTable
{


    /// <summary>
    /// Supplies the shared scratch stream and the file name suffix used for the second load
    /// attempt.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;
    /// <summary>
    /// Whichever of the plain or suffixed name actually loaded; CreateOctetsFile appends ".bytes"
    /// to it.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad returns true at once after that, so later calls do
    /// no new reading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private OBBENOR.IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept for later per-key reads by _ReadLoadByKey.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    private SuitTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so one setting covers every SuitTable: it picks between the indexed binary layout
    /// and the plain marshalled map, for both reading and writing.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Sorted by key, so enumeration in CreateOctetsFile writes records and index entries in
    /// ascending key order.
    /// </summary>
    private SortedDictionary<ushort, SuitCfg> m_oMapCfg = new SortedDictionary<ushort, SuitCfg>();

    /// <summary>
    /// Loads only the binary index, trying the configured name first and then the suffixed name,
    /// built the same way as in RealLoad.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String realFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            string strSuffix = m_strFileName.Substring(index + 1);
            if ("bytes" == strSuffix)
            {
                int nextIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (nextIndex >= 0)
                {
                    index = nextIndex;
                }
            }
            realFileName = m_strFileName.Substring(0, index) +
                "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(index);
        }
        else
        {
            realFileName = m_strFileName +
                "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(realFileName))
        {
            m_strRealFileName = realFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the configured name, then a name with "_" plus the manager's suffix inserted before
    /// the extension. With suffix "en": "suit.txt" becomes "suit_en.txt", "suit.txt.bytes" skips
    /// back past the "bytes" extension to become "suit_en.txt.bytes", and "suit" becomes "suit_en".
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String realFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            string strSuffix = m_strFileName.Substring(index + 1);
            // A ".bytes" ending is treated as a second extension, so the suffix goes before the
            // inner one when there is one.
            if ("bytes" == strSuffix)
            {
                int nextIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (nextIndex >= 0)
                {
                    index = nextIndex;
                }
            }
            realFileName = m_strFileName.Substring(0, index) +
                "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(index);
        }
        else
        {
            realFileName = m_strFileName +
                "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(realFileName))
        {
            m_strRealFileName = realFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends a one-line load summary; without a loaded index nothing is written.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (null == m_oTableAbstract)
        {
            return;
        }
        // In indexed mode, Total is the number of keys in the index and Loaded is how many records
        // are cached so far.
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName +
            " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
            + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName +
            " Loaded=" + m_oMapCfg.Count.ToString()
            + "\n");
        }
    }

    /// <summary>
    /// Reads the whole table from one file into m_oMapCfg, choosing text parsing or binary reading
    /// by m_bIsTabFile; returns false on an empty name, a read failure or a parse error.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if ("" == strFileName)
        {
            return false;
        }
        if (false == m_bIsTabFile)
        {
            // Binary without an index: the file body is one marshalled map, unpacked in a single
            // call.
            if (false == HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary: the header is read first to learn where record data begins,
                    // then every record after it is read.
                    if (false == _RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data block runs from the begin offset to the end of the file, so its
                    // length is the file length minus that offset.
                    UInt32 dwLoadDatasLength = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwLoadDatasLength);
                    if ((Int64)dwLoadDatasLength != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwLoadDatasLength))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        ushort wKey = 0;
                        SuitCfg oData = new SuitCfg();
                        os.UnMarshal(ref wKey);
                        os.UnMarshal(oData);
                        // On a repeated key the first record read is kept and later ones are
                        // skipped.
                        if (!m_oMapCfg.ContainsKey(wKey))
                        {
                            m_oMapCfg.Add(wKey, oData);
                        }
                    }
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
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
        else
        {
            // Text path: the file is read as one string and parsed as tab-separated rows with
            // named columns.
            string strFile = m_pFileReader.ReadFile(strFileName);
            if (null == strFile || strFile.Equals(string.Empty))
            {
                return false;
            }
            OBBENOR.TxtTabFile oFile = new OBBENOR.TxtTabFile( false);
            if (false == oFile.LoadContent(strFile))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Tracks the key of the previous record so rows that continue a record can be told
            // apart from rows that start one.
            UInt16 prevKey = 0;

            for (int row = 0; row < oFile.GetRowCount(); row++)
            {
                String strTemp;
                oFile.GetUtf16StringWithoutEmpty(row, "SuitID", "", out strTemp);
                UInt16 currentKey = 0;
                oFile.GetUInt16(row, "SuitID", (UInt16)0, out currentKey);
                // A first row with an empty SuitID is accepted as a valid table without data.
                if (strTemp == "" && row == 0)
                {
                    //读入一个没有数据的正确表格
                    m_bRealLoad = true;
                    return true;
                }
                SuitCfg currentValue = null;
                // A row starts a new record when its SuitID text is non-empty and differs from the
                // previous key, or when it is the first row; other rows count as continuations and
                // add nothing.
                if ((strTemp != "" && prevKey != currentKey) || row == 0)
                {
                    // A key already present that is not the previous row's key is a duplicate; the
                    // error reports row plus 3 as the line.
                    currentValue = _GetSuitCfg(currentKey);
                    if (null != currentValue)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::Load, Error in line {0}, Key '{1}' already exists!",
                            row + 3, currentKey);
                        return false;
                    }
                    currentValue = new SuitCfg();
                    currentValue.m_wSuitID = currentKey;
                    oFile.GetUInt16(row, "KungfuLevel", (UInt16)0, out currentValue.m_wKungfuLevel);
                    oFile.GetUInt16(row, "EquipQuality", (UInt16)0, out currentValue.m_wEquipQuality);
                    oFile.GetUInt16(row, "MeridiansLevel", (UInt16)0, out currentValue.m_wMeridiansLevel);
                    oFile.GetUInt16(row, "EnchantLevel", (UInt16)0, out currentValue.m_wEnchantLevel);
                    oFile.GetUInt16(row, "EquipLevel", (UInt16)0, out currentValue.m_wEquipLevel);
                    oFile.GetUInt16(row, "SkillLevel", (UInt16)0, out currentValue.m_wSkillLevel);
                    oFile.GetUInt16(row, "SkillCount", (UInt16)0, out currentValue.m_wSkillCount);
                    oFile.GetUInt32(row, "ExclusiveEquipHP", 0, out currentValue.m_dwExclusiveEquipHP);
                    oFile.GetUInt16(row, "AwakeSkillLevel", (UInt16)0, out currentValue.m_wAwakeSkillLevel);
                    oFile.GetUInt16(row, "AwakeSkillCount", (UInt16)0, out currentValue.m_wAwakeSkillCount);
                    // A row with no SuitID text parses as key 0 through the default passed to
                    // GetUInt16.
                    m_oMapCfg[currentValue.m_wSuitID] = currentValue;
                }
                else
                {
                    // Continuation rows keep the previous record's key so the next row compares
                    // against it.
                    currentKey = prevKey;
                }
                currentValue = _GetSuitCfg(currentKey);
                prevKey = currentValue.m_wSuitID;
            }

            m_bRealLoad = true;
            return true;

        }
    }
    /// <summary>
    /// Stores the reader, the file name and the format; when bRealLoad is false nothing is read
    /// here and loading waits for the first accessor. bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr,OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return (false == bRealLoad || true == RealLoad());
    }

    /// <summary>
    /// Writes the loaded text table to m_strRealFileName plus ".bytes" in the layout
    /// HasTableAbstract selects; returns false for binary sources, which have nothing to convert.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (false == m_bIsTabFile)
        {
            return false;
        }
        if (false == m_bRealLoad && false == RealLoad())
        {
            return false;
        }
        if (false == HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create,System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // First marshals every key and record into the shared stream, noting where each starts
            // relative to the data block and how many bytes it took.
            SuitTableAbstract oAbstract = new SuitTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<ushort, SuitCfg> kvPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvPair.Key);
                os.Marshal(kvPair.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oAbstract.m_oMapKey2OffsetInfo[kvPair.Key] = oOffsetInfo;
            }

            {
                // The header is built as: a UInt32 header length, a UInt32 data start offset, then
                // key, offset and size per record; the two leading fields are written as 0 and
                // filled in once the size is known.
                COctetsStream osAbstract = new COctetsStream();
                {
                    UInt32 dwBeginDataOffset = 0;
                    osAbstract.Marshal(dwBeginDataOffset);
                    {
                        uint beginOffset = osAbstract.Size();
                        osAbstract.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kvOffsetInfo in oAbstract.m_oMapKey2OffsetInfo)
                        {
                            osAbstract.Marshal(kvOffsetInfo.Key);
                            osAbstract.Marshal(kvOffsetInfo.Value.m_dwOffset);
                            osAbstract.Marshal(kvOffsetInfo.Value.m_dwSize);
                        }
                        // If the index entries take 20 bytes, the first field becomes 24 (the data
                        // start field plus entries) and the data start becomes 28, the whole
                        // header size; this matches what _RealLoadTableAbstract reads back.
                        osAbstract.Set(beginOffset - 4, osAbstract.Size() - beginOffset);
                        osAbstract.Set(beginOffset, osAbstract.Size());
                        // Record data follows directly after the header, so stored record offsets
                        // are relative to the data start.
                        osAbstract.PushBack(os.Data(), os.Size());

                        fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record when there is one. In indexed binary mode a missing key is read
    /// alone from the file after the index is loaded; otherwise the whole table is loaded. Returns
    /// null when loading fails or the key is absent.
    /// </summary>
    public SuitCfg GetSuitCfg(UInt16 key)
    {
        SuitCfg oReturn = null;
        if (m_oMapCfg.TryGetValue(key, out oReturn) && null != oReturn)
        {
            return oReturn;
        }
        if (true == HasTableAbstract && false == m_bIsTabFile)
        {
            if (false == _LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oAbstractData = null;
            if (false == m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oAbstractData))
            {
                return null;
            }
            // The result is not checked here; the lookup below yields null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (false == m_bRealLoad && false == RealLoad())
            {
                return null;
            }
        }
        oReturn = null;
        m_oMapCfg.TryGetValue(key, out oReturn);
        return oReturn;
    }

    /// <summary>
    /// Looks only in the cache and never loads; used while parsing the text table.
    /// </summary>
    SuitCfg _GetSuitCfg(UInt16 key)
    {
        SuitCfg oReturn = null;
        if (false == m_oMapCfg.TryGetValue(key, out oReturn))
        {
            return null;
        }
        return oReturn;
    }

    /// <summary>
    /// Forces a full load and hands back the live map, not a copy.
    /// </summary>
    public SortedDictionary<UInt16, SuitCfg> GetAllSuitCfg()
    {
        if (false == m_bRealLoad && false == RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index, so no records need to be read;
    /// otherwise the whole table is loaded and counted.
    /// </summary>
    public UInt32 GetCount()
    {
        if (false == HasTableAbstract || true == m_bIsTabFile)
        {
            if (false == m_bRealLoad && false == RealLoad())
            {
                return 0;
            }
            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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

    /// <summary>
    /// Reads one record by seeking to the data start plus the record's offset and reading exactly
    /// its stored size; a short read or an unmarshal error logs and returns false.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }
        if (true == m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oOffsetInfo = null;
        if (false == m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize((uint)oOffsetInfo.m_dwSize);
            if ((Int64)oOffsetInfo.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            SuitCfg oData = new SuitCfg();
            // Each stored record begins with its key, so the key is unmarshalled again before the
            // record body.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oData);
            m_oMapCfg.Add(oKey, oData);
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the file, keeps the stream in m_oFileStream and parses the index; once an index is
    /// loaded later calls return true without reading again, whatever name they pass.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
        {
            return true;
        }
        if (false == HasTableAbstract)
        {
            return false;
        }
        if (true == m_bIsTabFile)
        {
            return false;
        }
        if ("" == strFilePath)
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
            UInt32 dwOffset = 0;
            SuitTableAbstract oTableAbstract = new SuitTableAbstract();
            os.Clear();
            os.Resize(sizeof(UInt32));
            // The first four bytes give the length of the header that follows, which holds the
            // data start offset and the index entries.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            {
                UInt32 dwBeginDataOffsetAbsDataLength = 0;
                os.UnMarshal(ref dwBeginDataOffsetAbsDataLength);
                os.Clear();
                os.Resize(dwBeginDataOffsetAbsDataLength);
                if ((Int64)dwBeginDataOffsetAbsDataLength != m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + sizeof(UInt32), os.Data(), 0, (int)dwBeginDataOffsetAbsDataLength))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }
                os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                // Index entries are read until the header bytes run out; a repeated key makes Add
                // throw, which the catch below logs as a failure.
                while (!os.eos())
                {
                    ushort wKey = 0;
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref wKey);
                    os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                    os.UnMarshal(ref oOffsetInfo.m_dwSize);
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(wKey, oOffsetInfo);
                }
            }
            // Assigned only after the whole header parses, so a failed read leaves no partial
            // index behind.
            this.m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream kept open for per-key reads through the file reader and clears the field.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public SuitTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Header index of an indexed binary file: where record data starts, and each key's offset from
    /// there and byte size.
    /// </summary>
    public class SuitTableAbstract
    {
        public UInt32 m_dwBeginDataOffset = 0;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }

}
