/*
 * Loads a table of ExclusiveEquipAttrCfg records keyed by a ushort number. The records come either
 * from a tab-separated text file or from a binary .bytes file, and the code can turn the text form
 * into the binary form. Load stores the manager, the reader and the file name; RealLoad, or the
 * first lookup, then fills m_oMapCfg. When HasTableAbstract is on, the binary file starts with a
 * header that maps each key to an offset and size, so GetExclusiveEquipAttrCfg can read one record
 * at a time through a file stream that stays open until UnInit. Each loading path tries the plain
 * name first, then a name carrying the manager's suffix, and stores the one that worked in
 * m_strRealFileName.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class ExclusiveEquipAttrTable
{
    /// <summary>
    /// Supplies the shared COctetsStream buffer and the suffix used to build the fallback file
    /// name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded: either m_strFileName or its suffixed variant.
    /// CreateOctetsFile writes its output next to this name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg. After that, _RealLoad returns true at once and
    /// reads nothing again.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// True selects the text parser and false selects binary reading. Load sets it.
    /// </summary>
    private bool m_bIsTabFile = true;
    /// <summary>
    /// Cache of parsed records, filled either all at once or one key at a time. Because it is
    /// sorted, CreateOctetsFile writes keys in ascending order.
    /// </summary>
    private SortedDictionary<ushort, ExclusiveEquipAttrCfg> m_oMapCfg = new SortedDictionary<ushort, ExclusiveEquipAttrCfg>();

    /// <summary>
    /// Static, so one setting covers every instance. When true, binary files carry a key-to-offset
    /// header and CreateOctetsFile writes one. When false, the binary file is only the marshalled
    /// map.
    /// </summary>
    public static bool HasTableAbstract = true;
    public class ExclusiveEquipAttrTableAbstract
    {
        /// <summary>
        /// Absolute file position where record data starts; the per-key offsets are counted from
        /// here.
        /// </summary>
        public System.UInt32 m_dwBeginDataOffset;
        /// <summary>
        /// For each key, the offset and byte size of its record inside the data region.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Kept open after the header is read so _ReadLoadByKey can read records later. It is closed by
    /// UnInit or after a full binary load.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Null until the header is parsed. Once it is set, _RealLoadTableAbstract returns true without
    /// reading anything.
    /// </summary>
    private ExclusiveEquipAttrTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Loads only the header, trying the plain name and then the suffixed name, the same way
    /// RealLoad does.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealPath = "";
        // Example with suffix "en": "equip.txt" becomes "equip_en.txt". For "equip.txt.bytes" the
        // split moves back to the earlier dot, giving "equip_en.txt.bytes". A name with no dot,
        // "equip", becomes "equip_en".
        int dots = m_strFileName.LastIndexOf('.');
        if (dots >= 0)
        {
            if (m_strFileName.Substring(dots + 1) == "bytes")
            {
                int dots1 = m_strFileName.Substring(0, dots).LastIndexOf('.');
                if (dots1 >= 0)
                {
                    dots = dots1;
                }
            }
            strRealPath = m_strFileName.Substring(0, dots) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dots);
        }
        else
        {
            strRealPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealPath))
        {
            m_strRealFileName = strRealPath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the whole table from m_strFileName, or from the suffixed variant built as in
    /// _LoadTableAbstract. The first success sets m_strRealFileName, and it returns false only when
    /// both attempts fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealPath = "";
        int dots = m_strFileName.LastIndexOf('.');
        if (dots >= 0)
        {
            if (m_strFileName.Substring(dots + 1) == "bytes")
            {
                int dots1 = m_strFileName.Substring(0, dots).LastIndexOf('.');
                if (dots1 >= 0)
                {
                    dots = dots1;
                }
            }
            strRealPath = m_strFileName.Substring(0, dots) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dots);
        }
        else
        {
            strRealPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealPath))
        {
            m_strRealFileName = strRealPath;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends a one-line load summary. It writes nothing until the header exists, so only tables
    /// opened in binary header mode report. Total is the header's key count; Loaded is how many
    /// records are cached.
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
    /// Fills m_oMapCfg from strFileName in one of three ways: a plain marshalled map, a header plus
    /// the full data region, or tab text. An empty name fails, and after one success every later
    /// call returns true.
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

        if (false == m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // 打开*.bytes文件
                COctetsStream os = m_oTableMgr.os;
                // The manager's stream is shared, so it is cleared before use and its contents
                // only last for the current call.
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
                    CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Parsing the header also opens m_oFileStream, which the read below depends
                    // on.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data. Example: a 500-byte file whose
                    // data starts at 60 gives uSize 440, read from position 60.
                    uint uSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(uSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)uSize) != uSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored as a key followed by its value, back to back, until the
                    // stream is used up. A key already present keeps its first value, whether it
                    // came from an earlier per-key read or from a repeat in the file.
                    while (!os.eos())
                    {
                        System.UInt16 key = 0;
                        ExclusiveEquipAttrCfg v = new ExclusiveEquipAttrCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(v);
                        if( !m_oMapCfg.ContainsKey( key ) )
                        {
                            m_oMapCfg.Add( key, v );
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Every record is now cached, so the stream kept for per-key reads is no longer
            // needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
        }
        else
        {
            string strTabFileContent = m_pFileReader.ReadFile(strFileName);
            // In the text path, null or empty content counts as a failed load.
            if ((strTabFileContent == null) || (strTabFileContent.Equals(string.Empty)))
            {
                return false;
            }

            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strTabFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Key of the record being built. A row with an empty number, or with the same number
            // as the row before, adds to that record instead of starting a new one.
            System.UInt16 wExclusiveEquipNumberBegViewID = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); i++)
            {
                string temp_ExclusiveEquipNumber;
                oTabFile.GetUtf16StringWithoutEmpty(i, "ExclusiveEquipNumber", "", out temp_ExclusiveEquipNumber);
                System.UInt16 wExclusiveEquipNumber = 0;
                oTabFile.GetUInt16(i, "ExclusiveEquipNumber", 0, out wExclusiveEquipNumber);
                
                // An empty number in the first row is taken as an empty table and counts as a
                // successful load.
                if (temp_ExclusiveEquipNumber == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                ExclusiveEquipAttrCfg cfg = null;
                // A new record starts on row 0, or when a non-empty number differs from the
                // previous row's. Example: numbers 5, empty, 5, 7 give record 5 with three rows
                // and record 7. A later row with 5 after 7 hits the duplicate check and fails the
                // load.
                if ((temp_ExclusiveEquipNumber != "" && wExclusiveEquipNumberBegViewID != wExclusiveEquipNumber) || i == 0)
                {
                    if (_GetExclusiveEquipAttrCfg(wExclusiveEquipNumber) != null)
                    {
                        // Row numbers in messages are reported as i + 3.
                        CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wExclusiveEquipNumber);
                        return false;
                    }
                    cfg = new ExclusiveEquipAttrCfg();
                    cfg.m_wExclusiveEquipNumber = wExclusiveEquipNumber;
                    m_oMapCfg[cfg.m_wExclusiveEquipNumber] = cfg;
                }
                else
                {
                    // Continuation row: it keeps the key of the record being built.
                    wExclusiveEquipNumber = wExclusiveEquipNumberBegViewID;
                }

                cfg = _GetExclusiveEquipAttrCfg(wExclusiveEquipNumber);

                bool hasequipitem = false;
                System.UInt16 equipnumber = 0;

                string temp_equipnumber;
                oTabFile.GetUtf16StringWithoutEmpty(i, "EquipData.first", "", out temp_equipnumber);
                // A row without EquipData.first adds no equipment entry but still keeps the
                // current record open.
                hasequipitem = temp_equipnumber != "";
                if (hasequipitem)
                {
                    oTabFile.GetUInt16(i, "EquipData.first", 0, out equipnumber);

                    ExclusiveEquipData equipdata = new ExclusiveEquipData();

                    string temp_CostItemID;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "EquipData.second.CostItemID", "", out temp_CostItemID);
                    // Parses a pipe-separated list into the array. A parse failure stops the whole
                    // load with m_bRealLoad still false.
                    if (!StringUtility.ToArray(temp_CostItemID, '|', equipdata.m_oCostItemID))
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::Load, Column name 'EquipData.second.CostItemID' is error in Row {0}!", (i + 3));
                        return false;
                    }

                    string temp_CostItemCount;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "EquipData.second.CostItemCount", "", out temp_CostItemCount);
                    if (!StringUtility.ToArray(temp_CostItemCount, '|', equipdata.m_oCostItemCount))
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::Load, Column name 'EquipData.second.CostItemCount' is error in Row {0}!", (i + 3));
                        return false;
                    }

                    string temp_CostSpecialItemCount;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "EquipData.second.CostSpecialItemCount", "", out temp_CostSpecialItemCount);
                    if (!StringUtility.ToArray(temp_CostSpecialItemCount, '|', equipdata.m_oCostSpecialItemCount))
                    {
                        CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::Load, Column name 'EquipData.second.CostSpecialItemCount' is error in Row {0}!", (i + 3));
                        return false;
                    }

                    // Each numeric column is read with 0 passed as its default value.
                    oTabFile.GetInt32(i, "EquipData.second.CostGold", 0, out equipdata.m_nCostGold);

                    oTabFile.GetInt32(i, "EquipData.second.MaxAttrMaxHP", 0, out equipdata.m_nMaxAttrMaxHP);
                    oTabFile.GetInt32(i, "EquipData.second.MaxAttrPhysicsAttack", 0, out equipdata.m_nMaxAttrPhysicsAttack);
                    oTabFile.GetInt32(i, "EquipData.second.MaxAttrMagicalAttack", 0, out equipdata.m_nMaxAttrMagicalAttack);
                    oTabFile.GetInt32(i, "EquipData.second.MaxAttrPhysicsDefence", 0, out equipdata.m_nMaxAttrPhysicsDefence);
                    oTabFile.GetInt32(i, "EquipData.second.MaxAttrMagicalDefence", 0, out equipdata.m_nMaxAttrMagicalDefence);

                    oTabFile.GetUInt32(i, "EquipData.second.AttrMaxHP", 0, out equipdata.m_dwAttrMaxHP);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrPhysicsAttack", 0, out equipdata.m_dwAttrPhysicsAttack);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMagicalAttack", 0, out equipdata.m_dwAttrMagicalAttack);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrPhysicsDefence", 0, out equipdata.m_dwAttrPhysicsDefence);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMagicalDefence", 0, out equipdata.m_dwAttrMagicalDefence);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMortalRate", 0, out equipdata.m_dwAttrMortalRate);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMortalResistRate", 0, out equipdata.m_dwAttrMortalResistRate);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMortalAmplify", 0, out equipdata.m_dwAttrMortalAmplify);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrMortalReduction", 0, out equipdata.m_dwAttrMortalReduction);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrDashRate", 0, out equipdata.m_dwAttrDashRate);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrDashReduction", 0, out equipdata.m_dwAttrDashReduction);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrDamageResist", 0, out equipdata.m_dwAttrDamageResist);
                    oTabFile.GetUInt32(i, "EquipData.second.AttrDamageStrike", 0, out equipdata.m_dwAttrDamageStrike);

                    // Stored by index, so a repeated EquipData.first inside one record overwrites
                    // the earlier entry.
                    cfg.m_oEquipData[equipnumber] = equipdata;
                }

                // Remembers this record's key for comparison with the next row.
                wExclusiveEquipNumberBegViewID = cfg.m_wExclusiveEquipNumber;
            }

            m_bRealLoad = true;
        }

        return true;
    }

    /// <summary>
    /// Must run before other members, since they use the manager, reader and name stored here. With
    /// bRealLoad the table loads now; otherwise loading waits for the first lookup, count or GetAll
    /// call.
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

    // 工具生成tab转换octets文件
    public bool CreateOctetsFile()
    {
        // Converts only a text source. The output is m_strRealFileName with ".bytes" appended, and
        // its layout follows HasTableAbstract.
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
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Each record is marshalled as key then value into the shared stream. Its offset is
            // the stream size before writing and its size is how much the stream grew, so offsets
            // are relative to the start of the data.
            ExclusiveEquipAttrTableAbstract oTableAbstract = new ExclusiveEquipAttrTableAbstract();
            COctetsStream oAbstractWalker = m_oTableMgr.os;
            oAbstractWalker.Clear();
            FileStream oOFileStream = null;
            foreach (KeyValuePair<ushort, ExclusiveEquipAttrCfg> v in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = oAbstractWalker.Size();
                oAbstractWalker.Marshal(v.Key);
                oAbstractWalker.Marshal(v.Value);
                oInfo.m_dwSize = oAbstractWalker.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[v.Key] = oInfo;
            }

            // A separate stream holds the header, because the shared stream still holds the record
            // data that is appended afterwards.
            COctetsStream os = new COctetsStream();
            {
                System.UInt32 tempTableSize = 0;
                // Two placeholder words, patched once the header length is known.
                os.Marshal(tempTableSize);

                System.UInt32 nWalkerPos = os.Size();
                os.Marshal(tempTableSize);
                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> s in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    os.Marshal(s.Key);
                    os.Marshal(s.Value.m_dwOffset);
                    os.Marshal(s.Value.m_dwSize);
                }
                // The first word becomes the header length after itself, and the second becomes
                // the absolute start of the data. Example: with E bytes of entries these are 4 + E
                // and 8 + E. _RealLoadTableAbstract reads the first word, then that many bytes
                // from position 4, and finds the data at the second word.
                os.Set(nWalkerPos - 4, os.Size() - nWalkerPos);
                os.Set(nWalkerPos, os.Size());
                os.PushBack(oAbstractWalker.Data(), oAbstractWalker.Size());

                oOFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                oOFileStream.Write(os.Data(), 0, (int)os.Size());
                oOFileStream.Flush();
                oOFileStream.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Checks the cache first. Text or headerless mode then loads the whole table, while header
    /// mode loads the header and reads only this key. Returns null if the key is absent or loading
    /// fails.
    /// </summary>
    public ExclusiveEquipAttrCfg GetExclusiveEquipAttrCfg(System.UInt16 key)
    {
        ExclusiveEquipAttrCfg v = null;

        if (m_oMapCfg.TryGetValue(key, out v))
        {
            if (v != null)
            {
                return v;
            }
        }

        // In these modes a full load is the only way to find a key, so once loaded, a miss is
        // final.
        if (!HasTableAbstract || m_bIsTabFile)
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
            //如果还没有加载
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oValue = null;
            // A key missing from the header is rejected without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oValue))
            {
                return null;
            }

            // 追加加载指定key值
            _ReadLoadByKey(m_strRealFileName, key);
        }

        v = null;
        m_oMapCfg.TryGetValue(key, out v);
        return v;
    }

    /// <summary>
    /// Cache-only lookup that never starts loading; parsing uses it to detect duplicate keys.
    /// </summary>
    private ExclusiveEquipAttrCfg _GetExclusiveEquipAttrCfg(System.UInt16 key)
    {
        ExclusiveEquipAttrCfg v = null;

        if (!m_oMapCfg.TryGetValue(key, out v))
        {
            return null;
        }

        return v;
    }

    /// <summary>
    /// Forces a full load and returns the same map instance the lookups use, so changes made by the
    /// caller affect lookups.
    /// </summary>
    public SortedDictionary<ushort, ExclusiveEquipAttrCfg> GetAllExclusiveEquipAttrCfg()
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
    /// Header mode counts header entries, which can exceed the cached records. Other modes count
    /// after a full load. Both failure and an empty table give 0.
    /// </summary>
    public System.UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (System.UInt32)m_oMapCfg.Count;
        }

        //如果还没有加载
        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (System.UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    /// <summary>
    /// True only after a full load; per-key reads do not set it.
    /// </summary>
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
    /// Reads one record at m_dwBeginDataOffset plus its offset, for its recorded size. The slice
    /// starts with the key, so the key is read again before the value. Needs the header loaded and
    /// m_oFileStream open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, System.UInt16 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Already cached, so there is nothing to read.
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
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            ExclusiveEquipAttrCfg v = new ExclusiveEquipAttrCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(v);
            m_oMapCfg.Add(oKey, v);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the header in binary header mode only. The first word gives the length L of the rest
    /// of the header. The next L bytes hold the data start, then key, offset and size triples until
    /// the buffer is used up.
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
            // Stays open in m_oFileStream for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            System.UInt32 nPos = 0;
            ExclusiveEquipAttrTableAbstract oTableAbstract = new ExclusiveEquipAttrTableAbstract();
            os.Clear();
            os.Resize(sizeof(System.UInt32));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nPos, os.Data(), 0, (int)sizeof(System.UInt32)) != sizeof(System.UInt32))
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            System.UInt32 dwBeginTableOffset = 0;
            os.UnMarshal(ref dwBeginTableOffset);
            os.Clear();
            os.Resize(dwBeginTableOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nPos + (int)sizeof(System.UInt32), os.Data(), 0, (int)dwBeginTableOffset) != dwBeginTableOffset)
            {
                CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                System.UInt16 key = 0;
                TableAbstractOffsetInfo v = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref v.m_dwOffset);
                os.UnMarshal(ref v.m_dwSize);
                // Add throws on a repeated key; the catch logs it and the header load fails.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, v);
            }
            // Assigned only after a complete parse, so a failed parse leaves the header unloaded
            // and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the per-key file stream through the reader. Cached records stay in m_oMapCfg.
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
    /// The parsed header, or null until it is loaded.
    /// </summary>
    public ExclusiveEquipAttrTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
