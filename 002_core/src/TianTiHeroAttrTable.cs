/*
 * Loads a table of TianTiHeroAttrCfg records keyed by EMapType from one of three sources and
 * serves lookups from the in-memory SortedDictionary m_oMapCfg. Load stores the table manager,
 * file reader and file name, then either loads at once or leaves loading to the first getter that
 * needs data. The sources are a tab-separated text file parsed row by row, a binary octets file
 * holding the whole marshalled dictionary, and, when the static HasTableAbstract is set, a binary
 * file with an index header so that single records can be read on demand. Each loader tries the
 * given name first and then a variant with the manager's suffix inserted, recording the name that
 * worked in m_strRealFileName. CreateOctetsFile turns a table loaded from text into the binary
 * form, and UnInit releases the file stream that the indexed mode keeps open between reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class TianTiHeroAttrTable
{
    /// <summary>
    /// Index read from the head of an indexed binary file: where record data starts in the file,
    /// and, for each key, the offset and byte length of its record relative to that start.
    /// </summary>
    public class TianTiHeroAttrTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record byte; every offset in the map below is added
        /// to it before reading.
        /// </summary>
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<EMapType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EMapType, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Supplies the shared scratch stream os and the file name suffix; every binary read and write
    /// reuses that one stream and clears it first, so its earlier contents are never relied on.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private String m_strFileName = null;
    /// <summary>
    /// Null until a load succeeds; after that it holds the name, plain or suffixed, that actually
    /// opened.
    /// </summary>
    private String m_strRealFileName = null;
    /// <summary>
    /// Set only after a whole-table load succeeds; once set, _RealLoad returns at once, so the file
    /// is never parsed a second time.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    /// <summary>
    /// Records loaded so far. In indexed mode this can hold only the keys fetched one by one, so
    /// its Count may be below the index's entry count.
    /// </summary>
    private SortedDictionary<EMapType, TianTiHeroAttrCfg> m_oMapCfg = new SortedDictionary<EMapType, TianTiHeroAttrCfg>();
    private OBBENOR.IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for later per-key reads in indexed mode.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Null until the index header has been read; once set it is never reloaded.
    /// </summary>
    private TianTiHeroAttrTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so one switch governs every instance; it is read at each call rather than captured
    /// by Load, and selects indexed binary over whole-dictionary binary when the source is not a
    /// tab file.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the index header, trying the plain name first and then the suffixed name, built
    /// the same way as in RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strNewFileName = "";
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            // For a name ending in .bytes the suffix goes before the previous dot instead, so with
            // suffix S, Hero.txt.bytes becomes Hero_S.txt.bytes; a bare Hero.bytes has no earlier
            // dot and becomes Hero_S.bytes.
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                int nNextDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nNextDotIndex >= 0)
                {
                    nDotIndex = nNextDotIndex;
                }
            }
            // Example: Hero.tab with suffix S gives Hero_S.tab.
            strNewFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
        }
        else
        {
            // With no dot at all the suffix is appended, so Hero becomes Hero_S.
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Whole-table load with the same two-name fallback as _LoadTableAbstract; on success
    /// m_strRealFileName records the name used, which CreateOctetsFile later extends with .bytes.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strNewFileName = "";
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                int nNextDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nNextDotIndex >= 0)
                {
                    nDotIndex = nNextDotIndex;
                }
            }
            strNewFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one line describing how much of the table is in memory. It writes nothing until the
    /// index header has been read, so loads from text or plain binary never report here. With the
    /// index, Total is the index entry count and Loaded is the number of records fetched so far.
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
    /// Loads every record for one file name, choosing the source by m_bIsTabFile and
    /// HasTableAbstract. Any read or parse failure returns false and leaves m_bRealLoad false, so a
    /// later getter will call RealLoad again.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails at once.
        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Plain binary: the file holds the marshalled dictionary as one value, so a single
                // UnMarshal fills m_oMapCfg.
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
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary read in full: the header must be read first to learn the
                    // offset where record data begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Every byte after the header is record data; for a 1000-byte file whose data
                    // starts at 32, 968 bytes are read in one go.
                    UInt32 dwRead = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(dwRead);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwRead) != dwRead)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored back to back as key then value, so they are decoded in
                    // sequence until the stream is exhausted.
                    while (!os.eos())
                    {
                        // Initialised only because UnMarshal takes it by ref; the stored key
                        // replaces it.
                        EMapType k = EMapType.EMT_HOME;
                        TianTiHeroAttrCfg v = new TianTiHeroAttrCfg();
                        os.UnMarshal(ref k);
                        os.UnMarshal(v);

                        // A key already present, for example one fetched earlier by
                        // _ReadLoadByKey, keeps its existing object, so the first copy wins.
                        if (!m_oMapCfg.ContainsKey(k))
                        {
                            m_oMapCfg.Add(k, v);
                        }
                    }
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Closes the stream opened by the indexed branch once all records are in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Tab source: the text is read whole, and a missing or empty file counts as a failure.
        String strFileContext = m_pFileReader.ReadFile(strFileName);
        if (strFileContext == null || strFileContext.Equals(String.Empty))
        {
            return false;
        }

        OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
        if (!txtTabFile.LoadContent(strFileContext))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        EMapType mapType = EMapType.EMT_HOME;
        // Rows are grouped by MapType. A row opens a new record when it is the first row, or when
        // its MapType is non-empty and differs from the previous record's key; any other row is
        // skipped. With MapTypes X, X, Y the second row is ignored and two records result.
        for (int i = 0; i < txtTabFile.GetRowCount(); ++i)
        {
            String strkey;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "MapType", "", out strkey);

            EMapType key = EMapType.EMT_HOME;
            // An unparsable MapType is dropped without a message, leaving key at EMT_HOME.
            if (strkey != "")
            {
                try
                {
                    key = (EMapType)Enum.
                        Parse(typeof(EMapType), strkey);
                }
                catch (Exception)
                {
                }
            }

            // An empty MapType on the first row means the table has no data; this counts as a
            // successful load with no records.
            if (strkey == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            TianTiHeroAttrCfg pCfg = null;
            if ((strkey != "" && mapType != key) || i == 0)
            {
                // A key already in the map on a new-record row fails the whole load, though
                // records added by earlier rows stay in m_oMapCfg.
                if (_GetTianTiHeroAttrCfg(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pCfg = new TianTiHeroAttrCfg();
                pCfg.m_eMapType = key;



                // Each enum column follows one pattern: read the text with Remain given as the
                // default, parse it by member name, and on a failed parse keep the value the new
                // TianTiHeroAttrCfg already holds.
                String strLevel;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Level", "Remain", out strLevel);
                try
                {
                    pCfg.m_eLevel = (EBalanceType)Enum.Parse(typeof(EBalanceType), strLevel);
                }
                catch
                {
                }

                // Numeric columns pass 0 as their default.
                txtTabFile.GetUInt16(i, "HeroLevel", 0, out pCfg.m_wHeroLevel);


                String strKungfu;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Kungfu", "Remain", out strKungfu);
                try
                {
                    pCfg.m_eKungfu = (EBalanceType)Enum.Parse(typeof(EBalanceType), strKungfu);
                }
                catch
                {
                }

                txtTabFile.GetUInt16(i, "KungfuLevel", 0, out pCfg.m_wKungfuLevel);


                String strSkill;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Skill", "Remain", out strSkill);
                try
                {
                    pCfg.m_eSkill = (EBalanceType)Enum.Parse(typeof(EBalanceType), strSkill);
                }
                catch
                {
                }

                txtTabFile.GetUInt16(i, "SkillLevel", 0, out pCfg.m_wSkillLevel);


                String strEquipLevelBalance;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "EquipLevelBalance", "Remain", out strEquipLevelBalance);
                try
                {
                    pCfg.m_eEquipLevelBalance = (EBalanceType)Enum.Parse(typeof(EBalanceType), strEquipLevelBalance);
                }
                catch
                {
                }

                txtTabFile.GetUInt16(i, "EquipLevel", 0, out pCfg.m_wEquipLevel);


                String strMeridian;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Meridian", "Remain", out strMeridian);
                try
                {
                    pCfg.m_eMeridian = (EBalanceType)Enum.Parse(typeof(EBalanceType), strMeridian);
                }
                catch
                {
                }

                txtTabFile.GetInt32(i, "MeridianAir", 0, out pCfg.m_nMeridianAir);


                String strEnchant;
                txtTabFile.GetUtf16StringWithoutEmpty( i, "Enchant", "Remain", out strEnchant );
                try
                {
                    pCfg.m_eEnchant = (EBalanceType)Enum.Parse( typeof( EBalanceType ), strEnchant );
                }
                catch
                {
                }

                txtTabFile.GetUInt32( i, "EnchantValue", 0, out pCfg.m_dwEnchantValue );


                txtTabFile.GetUInt16(i, "HeroStarLevel", 0, out pCfg.m_wHeroStarLevel);

                
                String strEquipQuality;
                // EquipQuality is the one enum column of type EQuality, with QUALITY_NONE as its
                // default.
                txtTabFile.GetUtf16StringWithoutEmpty(i, "EquipQuality", "QUALITY_NONE", out strEquipQuality);
                try
                {
                    pCfg.m_eEquipQuality = (EQuality)Enum.Parse(typeof(EQuality), strEquipQuality);
                }
                catch
                {
                }

                
                String strSublimate;
                txtTabFile.GetUtf16StringWithoutEmpty( i, "Sublimate", "Remain", out strSublimate );
                try
                {
                    pCfg.m_eSublimate = (EBalanceType)Enum.Parse( typeof( EBalanceType ), strSublimate );
                }
                catch
                {
                }

                txtTabFile.GetUInt16(i, "SublimateLevel", 0, out pCfg.m_wSublimateLevel);
                txtTabFile.GetUInt16(i, "YokeLevel", 0, out pCfg.m_wYokeLevel);
                txtTabFile.GetUInt16(i, "FriendshipLevel", 0, out pCfg.m_wFriendshipLevel);
                txtTabFile.GetUInt32(i, "FriendshipAttrPercent", 0, out pCfg.m_dwFriendshipAttrPercent);
                txtTabFile.GetUInt32(i, "GemstoneAttrPercent", 0, out pCfg.m_dwGemstoneAttrPercent);
                txtTabFile.GetUInt32(i, "NeidanAttrPercent", 0, out pCfg.m_dwNeidanAttrPercent);
                txtTabFile.GetUInt16(i, "SuitID", 0, out pCfg.m_wSuitID);
                txtTabFile.GetUInt16(i, "AcupointLevel", 0, out pCfg.m_wAcupointLevel);



                String strStar;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Star", "Remain", out strStar);
                try
                {
                    pCfg.m_eStar = (EBalanceType)Enum.Parse(typeof(EBalanceType), strStar);
                }
                catch
                {
                }

                String strHeroAwake;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "HeroAwake", "Remain", out strHeroAwake);
                try
                {
                    pCfg.m_eHeroAwake = (EBalanceType)Enum.Parse(typeof(EBalanceType), strHeroAwake);
                }
                catch
                {
                }





                String strAwake;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Awake", "Remain", out strAwake);
                try
                {
                    pCfg.m_eAwake = (EBalanceType)Enum.Parse(typeof(EBalanceType), strAwake);
                }
                catch
                {
                }

                String strYoke;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Yoke", "Remain", out strYoke);
                try
                {
                    pCfg.m_eYoke = (EBalanceType)Enum.Parse(typeof(EBalanceType), strYoke);
                }
                catch
                {
                }

                String strFriendship;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Friendship", "Remain", out strFriendship);
                try
                {
                    pCfg.m_eFriendship = (EBalanceType)Enum.Parse(typeof(EBalanceType), strFriendship);
                }
                catch
                {
                }

                String strEquip;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Equip", "Remain", out strEquip);
                try
                {
                    pCfg.m_eEquip = (EBalanceType)Enum.Parse(typeof(EBalanceType), strEquip);
                }
                catch
                {
                }

                String strSuit;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Suit", "Remain", out strSuit);
                try
                {
                    pCfg.m_eSuit = (EBalanceType)Enum.Parse(typeof(EBalanceType), strSuit);
                }
                catch
                {
                }

                String strWeapon;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Weapon", "Remain", out strWeapon);
                try
                {
                    pCfg.m_eWeapon = (EBalanceType)Enum.Parse(typeof(EBalanceType), strWeapon);
                }
                catch
                {
                }

                String strFashion;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Fashion", "Remain", out strFashion);
                try
                {
                    pCfg.m_eFashion = (EBalanceType)Enum.Parse(typeof(EBalanceType), strFashion);
                }
                catch
                {
                }

                String strAcupoint;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Acupoint", "Remain", out strAcupoint);
                try
                {
                    pCfg.m_eAcupoint = (EBalanceType)Enum.Parse(typeof(EBalanceType), strAcupoint);
                }
                catch
                {
                }

                txtTabFile.GetUInt32(i, "GodcastAttrPercent", 0, out pCfg.m_dwGodcastAttrPercent);
                txtTabFile.GetUInt32(i, "EquipAttrPercent", 0, out pCfg.m_dwEquipAttrPercent);
                txtTabFile.GetUInt32(i, "KungfuAttrPercent", 0, out pCfg.m_dwKungfuAttrPercent);
                txtTabFile.GetUInt32(i, "ExclusiveEquipAttrPercent", 0, out pCfg.m_dwExclusiveEquipAttrPercent);
                txtTabFile.GetUInt32(i, "ExclusiveKungfuAttrPercent", 0, out pCfg.m_dwExclusiveKungfuAttrPercent);
                txtTabFile.GetUInt32(i, "SuitAttrPercent", 0, out pCfg.m_dwSuitAttrPercent);
                txtTabFile.GetUInt32(i, "EnchantAttrPercent", 0, out pCfg.m_dwEnchantAttrPercent);
                txtTabFile.GetUInt32(i, "MeridianAttrPercent", 0, out pCfg.m_dwMeridianAttrPercent);

                String strCollaterals;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Collaterals", "Remain", out strCollaterals);
                try
                {
                    pCfg.m_eCollaterals = (EBalanceType)Enum.Parse(typeof(EBalanceType), strCollaterals);
                }
                catch
                {
                }
                txtTabFile.GetUInt32(i, "CollateralsIndex", 0, out pCfg.m_dwCollateralsIndex);
                txtTabFile.GetUInt32(i, "CollateralsAttrPercent", 0, out pCfg.m_dwCollateralsAttrPercent);


                // Repeated keys were rejected above, so this assignment only ever adds.
                m_oMapCfg[pCfg.m_eMapType] = pCfg;
            }
            else
            {
                // Skipped row: the current record's key is carried forward.
                key = mapType;
            }

            // Fetches the record just stored, or the current one for a skipped row, so mapType
            // holds the latest record's key for the next row's comparison.
            pCfg = _GetTianTiHeroAttrCfg(key);
            mapType = pCfg.m_eMapType;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the loading context; with bRealLoad false nothing is read until a getter needs data.
    /// bIsTabFile defaults to true, which selects the text parser.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Writes the in-memory table, which must come from a tab source, to m_strRealFileName plus
    /// .bytes, so Hero.txt becomes Hero.txt.bytes. The layout depends on HasTableAbstract at the
    /// time of the call and has to match the setting in force when the file is later read.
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

        // Plain layout: the whole dictionary marshalled as one value, the form that _RealLoad
        // reads back with a single UnMarshal.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fsOctets = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fsOctets.Write(os.Data(), 0, (int)os.Size());
            fsOctets.Flush();
            fsOctets.Close();
        }
        else
        {
            TianTiHeroAttrTableAbstract tableAbstract = new TianTiHeroAttrTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            // SortedDictionary enumerates in key order, so records are laid out by ascending key.
            // Each entry's offset is the data size before the record is written and its size is
            // the growth, for example offset 0 with size 40, then offset 40 with size 36.
            foreach (KeyValuePair<EMapType, TianTiHeroAttrCfg> it in m_oMapCfg)
            {
                TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                tableAbstractOffsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(it.Key);
                osData.Marshal(it.Value);
                tableAbstractOffsetInfo.m_dwSize = osData.Size() - tableAbstractOffsetInfo.m_dwOffset;

                tableAbstract.m_oMapKey2OffsetInfo[it.Key] = tableAbstractOffsetInfo;
            }

            {
                COctetsStream tableAbstractOs = new COctetsStream();
                {
                    // Header layout: a UInt32 head size, a UInt32 data start, then key, offset and
                    // size for each record. The two UInt32 values are written as zero placeholders
                    // and patched once the entries are known.
                    UInt32 i = 0;
                    tableAbstractOs.Marshal(i);
                    {
                        UInt32 j = tableAbstractOs.Size();
                        tableAbstractOs.Marshal(i);
                        foreach (KeyValuePair<EMapType, TableAbstractOffsetInfo> it in tableAbstract.m_oMapKey2OffsetInfo)
                        {
                            tableAbstractOs.Marshal(it.Key);
                            tableAbstractOs.Marshal(it.Value.m_dwOffset);
                            tableAbstractOs.Marshal(it.Value.m_dwSize);
                        }
                        // The first slot receives the header length that follows it; with 24 bytes
                        // of entries that is 4 + 24 = 28, the count _RealLoadTableAbstract reads
                        // after the first UInt32.
                        tableAbstractOs.Set(j - sizeof(UInt32), tableAbstractOs.Size() - j);
                        // The second slot receives the full header length, 32 in that example,
                        // which becomes m_dwBeginDataOffset; a record at offset 40 is then read
                        // from file position 72.
                        tableAbstractOs.Set(j, tableAbstractOs.Size());
                        // Record data follows the header directly.
                        tableAbstractOs.PushBack(osData.Data(), osData.Size());

                        FileStream fsOctets = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fsOctets.Write(tableAbstractOs.Data(), 0, (int)tableAbstractOs.Size());
                        fsOctets.Flush();
                        fsOctets.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record if there is one. Otherwise a tab or plain binary source is loaded in
    /// full, while an indexed source reads the header once and then only this key's record. Null
    /// means the key is absent or loading failed.
    /// </summary>
    public TianTiHeroAttrCfg GetTianTiHeroAttrCfg(EMapType key)
    {
        TianTiHeroAttrCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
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

            TableAbstractOffsetInfo pOffsetInfo = null;
            // A key absent from the index returns null without any record read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
            {
                return null;
            }

            // Its result is not checked; the lookup below yields null if the record was not added.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);

        return pCfg;
    }

    /// <summary>
    /// Memory-only lookup with no loading, used by the text parser to detect repeated keys.
    /// </summary>
    private TianTiHeroAttrCfg _GetTianTiHeroAttrCfg(EMapType key)
    {
        TianTiHeroAttrCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }

        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the live dictionary, so changes made by the caller affect
    /// later lookups. In indexed mode the full load keeps records already fetched one by one.
    /// </summary>
    public SortedDictionary<EMapType, TianTiHeroAttrCfg> GetAllTianTiHeroAttrCfg()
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
    /// In indexed mode this counts index entries without loading any record; otherwise it counts
    /// records after a full load. A failed load also returns 0.
    /// </summary>
    public UInt32 GetCount()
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

            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }

            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from the open stream at m_dwBeginDataOffset plus the record's offset, using
    /// the size stored in the index. _RealLoadTableAbstract must have succeeded first, since it
    /// sets both the index and m_oFileStream.
    /// </summary>
    private bool _ReadLoadByKey(String strFilePath, EMapType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo pOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Clear();
            os.Resize(pOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TianTiHeroAttrCfg v = new TianTiHeroAttrCfg();
            // The record begins with its own key, which is decoded into oKey before the value, so
            // Add uses the key stored in the file; Add throws on a key already present, and the
            // catch turns that into false.
            os.UnMarshal(ref oKey);
            os.UnMarshal(v);
            m_oMapCfg.Add(oKey, v);

        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads and caches the index header, and opens the file stream kept for later per-key reads.
    /// It fails without touching the file when the index switch is off or the source is a tab file,
    /// and returns true at once when an index is already cached, whatever path is passed.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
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

            Int32 nBeginPos = 0;

            TianTiHeroAttrTableAbstract blockInfos = new TianTiHeroAttrTableAbstract();

            os.Clear();
            // Step one: the first UInt32 gives how many header bytes follow it.
            os.Resize(sizeof(UInt32));
            if (m_pFileReader.ReadFile(m_oFileStream, nBeginPos, os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 dwHeadSize = 0;
            os.UnMarshal(ref dwHeadSize);

            os.Clear();
            os.Resize(dwHeadSize);

            // Step two: those bytes start right after the first UInt32 and hold the data start
            // followed by the entries, which are decoded until the buffer ends.
            if (m_pFileReader.ReadFile(m_oFileStream, nBeginPos + sizeof(UInt32), os.Data(), 0, (int)dwHeadSize) != dwHeadSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref blockInfos.m_dwBeginDataOffset);

            while (!os.eos())
            {
                EMapType k = EMapType.EMT_HOME;
                TableAbstractOffsetInfo v = new TableAbstractOffsetInfo();
                os.UnMarshal(ref k);
                os.UnMarshal(ref v.m_dwOffset);
                os.UnMarshal(ref v.m_dwSize);

                // Add throws on a repeated key, and the catch reports that as a failed load.
                blockInfos.m_oMapKey2OffsetInfo.Add(k, v);
            }

            // Assigned only after the whole header has decoded, so a failure leaves the index null
            // and the next call tries again.
            m_oTableAbstract = blockInfos;
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads and clears the field, so a second call does
    /// nothing.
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
    /// The cached index, null until the header has been read.
    /// </summary>
    public TianTiHeroAttrTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
