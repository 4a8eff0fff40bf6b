/*
 * Loads a table of KungfuGrowExtraCfg records keyed by a 16-bit suit number, either by parsing a
 * tab-separated text file or by unmarshalling a binary octets file, and can write the binary form
 * back out. Load records where to read from and either loads at once or leaves loading to the
 * first getter call. When the static HasTableAbstract is set and the source is binary, the file
 * begins with an index of key, offset and size, so GetKungfuGrowExtraCfg reads single records on
 * demand through a file stream kept open until UnInit. Every read and write goes through the
 * manager's shared COctetsStream, which each step clears before use.
 */
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class KungfuGrowExtraTable
{
    /// <summary>
    /// Index of the binary form: m_dwBeginDataOffset is the file position where record data starts,
    /// and each key maps to its record's offset, counted from that start, and its byte size.
    /// </summary>
    public class KungfuGrowExtraTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Loaded records; after a full load it holds the whole table, in indexed mode it fills one key
    /// at a time.
    /// </summary>
    private SortedDictionary<ushort, KungfuGrowExtraCfg> m_oMapCfg = new SortedDictionary<ushort, KungfuGrowExtraCfg>();

    private CTableMgr m_oTableMgr;
    private string    m_strFileName;
    // 实际加载路径
    private string    m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns true at once, so later calls never
    /// reload or reparse.
    /// </summary>
    private bool      m_bRealLoad = false;
    /// <summary>
    /// True means the source is parsed as tab text, false means it is read as a binary octets file.
    /// </summary>
    private bool      m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read records from it
    /// later; UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Null until an index is read successfully; once set it is never read again, so
    /// _RealLoadTableAbstract returns true for any path afterwards.
    /// </summary>
    private KungfuGrowExtraTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so switching it changes index mode for every table instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;
    // 将查找内存中的,内存中没有的话进行查找
    private bool _LoadTableAbstract()
    {
        // 先尝试不合表文件的
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // Fallback name inserts "_" and the manager's suffix before the extension, e.g. with
        // suffix S: "tbl.txt" gives "tbl_S.txt", "tbl" gives "tbl_S".
        System.String strFileNameExp = "";
        System.Int32 oPos = m_strFileName.LastIndexOf('.');
        if (oPos >= 0)
        {
            // For a name ending in .bytes the suffix goes before the previous extension, so
            // "tbl.txt.bytes" gives "tbl_S.txt.bytes"; "tbl.bytes" has no earlier dot and gives
            // "tbl_S.bytes".
            if (m_strFileName.Substring(oPos + 1) == "bytes")
            {
                System.Int32 buttomPos = m_strFileName.Substring(0, oPos).LastIndexOf('.');
                if (buttomPos >= 0)
                {
                    oPos = buttomPos;
                }
            }
            strFileNameExp = m_strFileName.Substring(0, oPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(oPos);
        }
        else
        {
            strFileNameExp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileNameExp))
        {
            m_strRealFileName= strFileNameExp;
            return true;
        }
        // Both names failed; m_strRealFileName keeps whatever it held before.
        return false;
    }

    /// <summary>
    /// Same two-name fallback as the index loader but for a full load; the name that works is kept
    /// in m_strRealFileName, which CreateOctetsFile uses to name its output.
    /// </summary>
    public bool RealLoad()
    {
        // 先尝试不合表文件的
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        System.String strFileNameExp = "";
        System.Int32 oPos = m_strFileName.LastIndexOf('.');
        if (oPos >= 0)
        {
            if (m_strFileName.Substring(oPos + 1) == "bytes")
            {
                System.Int32 buttomPos = m_strFileName.Substring(0, oPos).LastIndexOf('.');
                if (buttomPos >= 0)
                {
                    oPos = buttomPos;
                }
            }
            strFileNameExp = m_strFileName.Substring(0, oPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(oPos);
        }
        else
        {
            strFileNameExp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if(_RealLoad(strFileNameExp))
        {
            m_strRealFileName = strFileNameExp;
            return true;
        }
        return false;
    }
    // 统计成功load的数量，
    public void ProfileLoaded(StringBuilder sb)
    {
        // Writes nothing until an index has been read, since m_oTableAbstract is set only by
        // _RealLoadTableAbstract.
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            // Total counts index entries and Loaded counts records read so far, showing how many
            // keys were pulled on demand.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded="+m_oMapCfg.Count+"\n");
        }
    }

    /// <summary>
    /// Loads the whole table from one path: binary without index unmarshals the entire map, binary
    /// with index reads every record after the index, tab text is parsed row by row.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if(strFileName == "")
            return false;
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream output = m_oTableMgr.os;
                output.Clear();
                // A read failure returns false without logging, so RealLoad can go on to the
                // suffixed name.
                if (!m_pFileReader.ReadOctetsFile(strFileName, output))
                {
                    return false;
                }
                try
                {
                    output.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (false == _RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream output = m_oTableMgr.os;
                    output.Clear();
                    // Record data runs from the index end to the file end, e.g. a 100-byte file
                    // whose data starts at 28 holds 72 bytes of records.
                    System.UInt32 ibuff = ((System.UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    output.Clear();
                    output.Resize(ibuff);
                    if (m_pFileReader.ReadFile(m_oFileStream, (System.Int32)m_oTableAbstract.m_dwBeginDataOffset, output.Data(), 0, (System.Int32)ibuff) != ibuff)
                    {
                        CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    System.UInt16 oKey;
                    KungfuGrowExtraCfg oT;
                    // 一个一个读取到缓冲区
                    while (!output.eos())
                    {
                        // Each record is a key followed by a cfg; reading stops when the stream is
                        // exhausted.
                        oKey = 0;
                        oT = new KungfuGrowExtraCfg();
                        output.UnMarshal(ref oKey);
                        output.UnMarshal(oT);
                        // On a repeated key the first record is kept and later ones are dropped.
                        if (!m_oMapCfg.ContainsKey(oKey))
                            m_oMapCfg.Add(oKey, oT);
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load every record is in the map, so the stream is no longer needed for
            // per-key reads.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }
        // Tab-text path; an empty or null read counts as failure so RealLoad tries the suffixed
        // name.
        System.String strContent = m_pFileReader.ReadFile(strFileName);
        if(strContent == null || strContent.Equals(System.String.Empty))
        {
            return false;
        }
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if(!oTxtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        System.UInt16 oPreKey = 0;
        System.String strTmp;
        for (System.Int32 i = 0; i < oTxtTabFile.GetRowCount(); ++i)
        {
            // The string form tells an empty SuitNumber cell apart from an explicit 0, which
            // GetUInt16 alone cannot.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "SuitNumber", "", out strTmp);
            System.UInt16 oKey = 0;
            oTxtTabFile.GetUInt16(i, "SuitNumber", 0, out oKey);
            // An empty SuitNumber on the first row is treated as an empty table and counts as a
            // successful load.
            if (strTmp == "" && (i == 0))
            {
                m_bRealLoad = true;
                return true;
            }
            KungfuGrowExtraCfg oKungfuGrowExtraCfg = (KungfuGrowExtraCfg)null;
            // A new suit starts on row 0 or when SuitNumber is filled and differs from the
            // previous row's; e.g. SuitNumber 5, empty, 5, 7 with KungfuLevel 1, 2, 3, 1 gives
            // suit 5 levels 1 to 3 and suit 7 level 1.
            if ((strTmp != "" && oPreKey != oKey) || (i == 0))
            {
                if (_GetKungfuGrowExtraCfg(oKey) != null)
                {
                    // A key that reappears after another suit is an error, and loading stops with
                    // false; the reported line is i+3.
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, oKey);
                    return false;
                }

                oKungfuGrowExtraCfg = new KungfuGrowExtraCfg();
                oKungfuGrowExtraCfg.m_wSuitNumber = oKey;
                m_oMapCfg[oKungfuGrowExtraCfg.m_wSuitNumber] = oKungfuGrowExtraCfg;
            }
            else
            {
                // Continuation row: its level data joins the previous row's suit.
                oKey = oPreKey;
            }

            oKungfuGrowExtraCfg = _GetKungfuGrowExtraCfg(oKey);
            bool bItem2ColValueIsValidate = false;
            System.UInt16 oKungfuLevel = 0;
            string szKungfuLevel;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "KungfuLevel", "", out szKungfuLevel);
            // A row without KungfuLevel adds no level data but still carries the suit forward for
            // following rows.
            bItem2ColValueIsValidate = szKungfuLevel != "";
            if (bItem2ColValueIsValidate)
            {
                oTxtTabFile.GetUInt16(i, "KungfuLevel", 0, out oKungfuLevel);
                KungfuGrowExtraData oItem = new KungfuGrowExtraData();

                oTxtTabFile.GetUInt32(i, "AttrMaxHP", 0, out oItem.m_dwAttrMaxHP);
                oTxtTabFile.GetUInt32(i, "AttrPhysicsAttack", 0, out oItem.m_dwAttrPhysicsAttack);
                oTxtTabFile.GetUInt32(i, "AttrMagicalAttack", 0, out oItem.m_dwAttrMagicalAttack);
                oTxtTabFile.GetUInt32(i, "AttrPhysicsDefence", 0, out oItem.m_dwAttrPhysicsDefence);
                oTxtTabFile.GetUInt32(i, "AttrMagicalDefence", 0, out oItem.m_dwAttrMagicalDefence);
                oTxtTabFile.GetUInt32(i, "AttrMaxHPPercent", 0, out oItem.m_dwAttrMaxHPPercent);
                oTxtTabFile.GetUtf16String(i, "SuitName", "", out oItem.m_strSuitName);
                oTxtTabFile.GetUInt32(i, "SuitAttrMaxHP", 0, out oItem.m_dwSuitAttrMaxHP);
                oTxtTabFile.GetUInt32(i, "SuitAttrPhysicsAttack", 0, out oItem.m_dwSuitAttrPhysicsAttack);
                oTxtTabFile.GetUInt32(i, "SuitAttrMagicalAttack", 0, out oItem.m_dwSuitAttrMagicalAttack);
                oTxtTabFile.GetUInt32(i, "SuitAttrPhysicsDefence", 0, out oItem.m_dwSuitAttrPhysicsDefence);
                oTxtTabFile.GetUInt32(i, "SuitAttrMagicalDefence", 0, out oItem.m_dwSuitAttrMagicalDefence);
                oTxtTabFile.GetUInt32(i, "SuitAttrMortalRate", 0, out oItem.m_dwSuitAttrMortalRate);
                oTxtTabFile.GetUInt32(i, "SuitAttrMortalResistRate", 0, out oItem.m_dwSuitAttrMortalResistRate);
                oTxtTabFile.GetUInt32(i, "SuitAttrMortalAmplify", 0, out oItem.m_dwSuitAttrMortalAmplify);
                oTxtTabFile.GetUInt32(i, "SuitAttrMortalReduction", 0, out oItem.m_dwSuitAttrMortalReduction);
                oTxtTabFile.GetUInt32(i, "SuitAttrDashRate", 0, out oItem.m_dwSuitAttrDashRate);
                oTxtTabFile.GetUInt32(i, "SuitAttrDashReduction", 0, out oItem.m_dwSuitAttrDashReduction);
                oTxtTabFile.GetUInt32(i, "SuitAttrDamageResist", 0, out oItem.m_dwSuitAttrDamageResist);
                oTxtTabFile.GetUInt32(i, "SuitAttrDamageStrike", 0, out oItem.m_dwSuitAttrDamageStrike);
                // A repeated level within one suit overwrites the earlier row's data.
                oKungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oKungfuLevel] = oItem;
            }
            oPreKey = oKungfuGrowExtraCfg.m_wSuitNumber;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the sources for later lazy loads; with bRealLoad false nothing is read and the result
    /// is always true.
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
    /// Converts a loaded tab table into the binary form; a binary source is refused, and the table
    /// is loaded first if needed.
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
        // Without index mode the whole map is marshalled as one block, matching the whole-map
        // UnMarshal in _RealLoad.
        if (!HasTableAbstract)
        {
            COctetsStream output = m_oTableMgr.os;
            output.Clear();
            output.Marshal(m_oMapCfg);

            // The output name appends ".bytes" to the resolved name, so "tbl.txt" writes
            // "tbl.txt.bytes".
            System.IO.FileStream oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFile.Write(output.Data(), 0, (System.Int32)output.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            KungfuGrowExtraTableAbstract oTableAbstract = new KungfuGrowExtraTableAbstract();
            COctetsStream oBuffData = m_oTableMgr.os;        // 文件数据缓冲
            oBuffData.Clear();
            System.IO.FileStream oFile = null;
            // SortedDictionary yields keys in ascending order, so records are laid out by key.
            foreach (KeyValuePair<System.UInt16, KungfuGrowExtraCfg> oKeyOffsetInfo in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are taken within the data buffer alone, so they are relative to the data
                // start, not to the file.
                oOffsetInfo.m_dwOffset = oBuffData.Size();
                oBuffData.Marshal(oKeyOffsetInfo.Key);
                oBuffData.Marshal(oKeyOffsetInfo.Value);
                oOffsetInfo.m_dwSize = oBuffData.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oKeyOffsetInfo.Key] = oOffsetInfo;
            }

            COctetsStream oAbstractData = new COctetsStream();
            {
                // Header layout: a uint holding the length of what follows it, a uint holding the
                // data start offset, then key, offset and size per entry.
                System.UInt32 iSize = (System.UInt32)0;
                oAbstractData.Marshal(iSize);
                System.UInt32 oPos = oAbstractData.Size();
                oAbstractData.Marshal(iSize);
                foreach (KeyValuePair<System.UInt16, TableAbstractOffsetInfo> oInfo in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    oAbstractData.Marshal(oInfo.Key);
                    oAbstractData.Marshal(oInfo.Value.m_dwOffset);
                    oAbstractData.Marshal(oInfo.Value.m_dwSize);
                }
                // Patches both placeholders; if each entry takes 10 bytes, two entries make a
                // 28-byte header, the first field gets 24, which the reader reads after it, and
                // the second gets 28, where records begin.
                oAbstractData.Set(oPos - 4, oAbstractData.Size() - oPos);
                oAbstractData.Set(oPos, oAbstractData.Size());


                // Records follow the header directly, so the reader adds m_dwBeginDataOffset to
                // each stored offset.
                oAbstractData.PushBack(oBuffData.Data(), oBuffData.Size());

                oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFile.Write(oAbstractData.Data(), 0, (System.Int32)oAbstractData.Size());
                oFile.Flush();
                oFile.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached record, otherwise loads it: fully for tab sources or without index mode,
    /// by single-key read in indexed binary mode; null if loading fails or the key is absent.
    /// </summary>
    public KungfuGrowExtraCfg GetKungfuGrowExtraCfg(System.UInt16 key)
    {
        KungfuGrowExtraCfg oKungfuGrowExtraCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oKungfuGrowExtraCfg))
        {
            // A null value stored under the key falls through to the load path.
            if (oKungfuGrowExtraCfg != null)
                return oKungfuGrowExtraCfg;
        }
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
            if (!_LoadTableAbstract())
            {
                return null;
            }
            // 尝试按照key从文件中读取
            TableAbstractOffsetInfo oOffsetInfo = null;
            // A key absent from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
            // The read result is not checked; the final lookup returns null if the record could
            // not be read.
            _ReadLoadByKey(m_strRealFileName,key);
        }

        m_oMapCfg.TryGetValue(key,out oKungfuGrowExtraCfg);
		return oKungfuGrowExtraCfg;
	}

    /// <summary>
    /// Plain map lookup with no loading; used while parsing to detect duplicate suits.
    /// </summary>
    private KungfuGrowExtraCfg _GetKungfuGrowExtraCfg(System.UInt16 key)
    {
        KungfuGrowExtraCfg oKungfuGrowExtraCfg = null;
        if(!m_oMapCfg.TryGetValue(key,out oKungfuGrowExtraCfg))
        {
            return null;
        }
        return oKungfuGrowExtraCfg;
    }

    /// <summary>
    /// Calls RealLoad even in indexed mode, which reads every record; returns null if loading
    /// fails.
    /// </summary>
    public SortedDictionary<System.UInt16, KungfuGrowExtraCfg> GetAllKungfuGrowExtraCfg()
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
    /// In indexed binary mode the count comes from the index, so no records need to be read.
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
            return (System.UInt32)(m_oMapCfg.Count);
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (System.UInt32)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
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
    /// Reads one record using the index's offset and size and the stream opened by
    /// _RealLoadTableAbstract; true if the key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, System.UInt16 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream output = m_oTableMgr.os;
            output.Clear();
            output.Resize(oOffsetInfo.m_dwSize);
            // Reads exactly the record's bytes at data start plus offset; a short read logs and
            // returns false.
            if (m_pFileReader.ReadFile(m_oFileStream, (System.Int32)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), output.Data(), 0, (System.Int32)(oOffsetInfo.m_dwSize)) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            KungfuGrowExtraCfg oT = new KungfuGrowExtraCfg();
            // 一个一个读取到缓冲区
            output.UnMarshal(ref oKey);
            output.UnMarshal(oT);
            m_oMapCfg.Add(oKey, oT);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The only place m_oTableAbstract is set; it succeeds only in index mode with a binary source
    /// and a non-empty path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // 不支持合表的话直接返回
        if (!HasTableAbstract)
        {
            return false;
        }
        // 如果是Tab文件的话直接返回
        if (m_bIsTabFile)
        {
            return false;
        }
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream IObuffData = m_oTableMgr.os;        // 文件数据缓冲
            IObuffData.Clear();
            // The stream stays open on success for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            System.UInt32 oPos = (System.UInt32)0;
            KungfuGrowExtraTableAbstract oTableAbstract = new KungfuGrowExtraTableAbstract();
            IObuffData.Clear();
            IObuffData.Resize(4);
            // The first 4 bytes give the length of the rest of the index.
            if (m_pFileReader.ReadFile(m_oFileStream, (System.Int32)oPos,
                IObuffData.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            System.UInt32 ibuff = 0;
            IObuffData.UnMarshal(ref ibuff);
            IObuffData.Clear();
            IObuffData.Resize(ibuff);
            if (m_pFileReader.ReadFile(m_oFileStream, (System.Int32)(oPos + 4),
                IObuffData.Data(), 0, (System.Int32)ibuff) != ibuff)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first value after the length is where record data begins.
            IObuffData.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            System.UInt16 oKey;
            TableAbstractOffsetInfo oInfo;
            // 一个一个读取到缓冲区
            while (!IObuffData.eos())
            {
                oKey = 0;
                oInfo = new TableAbstractOffsetInfo();
                IObuffData.UnMarshal(ref oKey);
                IObuffData.UnMarshal(ref oInfo.m_dwOffset);
                IObuffData.UnMarshal(ref oInfo.m_dwSize);
                // Add throws on a repeated key; the catch below turns that into a logged false.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; safe to call when no stream is held.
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
    public KungfuGrowExtraTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
