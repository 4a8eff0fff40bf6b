/*
 * Loads shop goods records keyed by a UInt16 goods ID, either from a tab-separated text table or
 * from a binary octets file, and can write the binary form back out. Text tables and binary files
 * without an index are read whole into m_oMapCfg, with a summary map of shop type, item ID and
 * fixed position built beside it. When the static HasTableAbstract flag is set, a binary file
 * carries a header holding that summary map and a key-to-offset index. Lookups then read the
 * header once and fetch single records on demand from the stream it leaves open, until UnInit
 * closes it. Every read and write reuses the table manager's shared COctetsStream and clears it
 * first, so nothing in it survives between calls. Load only records the settings; the first getter
 * that needs data triggers the real load, and a name that fails to load is retried with the
 * manager's file name suffix inserted.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ShopGoodsTable
{

    /// <summary>
    /// Static, so it switches every ShopGoodsTable between the indexed binary layout and the plain
    /// whole-map layout at once; CreateOctetsFile and the readers must see the same value, since
    /// the two file layouts differ.
    /// </summary>
    public static bool HasTableAbstract = true;
    /// <summary>
    /// Header index of an indexed binary file: m_dwBeginDataOffset is where the record data starts
    /// in the file, and each key maps to its record's offset and size measured from that start.
    /// </summary>
    public class ShopGoodsTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }

    protected CTableMgr m_oTableMgr;
    protected string m_strFileName;
    /// <summary>
    /// Path that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// writes next to this name.
    /// </summary>
    protected string m_strRealFileName;
    /// <summary>
    /// Set once all records are in m_oMapCfg; after that _RealLoad returns true at once without
    /// touching any file.
    /// </summary>
    protected bool m_bRealLoad = false;
    protected bool m_bIsTabFile;
    protected IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// from it later.
    /// </summary>
    protected System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Non-null only after a header was fully parsed; it also serves as the already-loaded guard in
    /// _RealLoadTableAbstract.
    /// </summary>
    protected ShopGoodsTableAbstract m_oTableAbstract = null;

    protected SortedDictionary<UInt16, SShopGoodsConf> m_oMapCfg = new SortedDictionary<UInt16, SShopGoodsConf>();
    /// <summary>
    /// Light per-key summary, filled from the full records after a whole load, or read directly
    /// from the binary header in indexed mode without loading any record.
    /// </summary>
    protected SortedDictionary<UInt16, SShopGoodsAbstractConf> m_oMapAbstractCfg = new SortedDictionary<UInt16, SShopGoodsAbstractConf>();

    /// <summary>
    /// Tries the configured name first, then the suffixed name built exactly as in RealLoad, and
    /// records whichever one succeeded in m_strRealFileName.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        {
            string strFilePath = "";
            int nSubIndex = m_strFileName.LastIndexOf('.');
            if (nSubIndex >= 0)
            {
                if (m_strFileName.Substring(nSubIndex + 1) == "bytes")
                {
                    int nSubIndex2 = m_strFileName.Substring(0, nSubIndex).LastIndexOf('.');
                    if (nSubIndex2 >= 0)
                    {
                        nSubIndex = nSubIndex2;
                    }
                }
                strFilePath = m_strFileName.Substring(0, nSubIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSubIndex);
            }
            else
            {
                strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(strFilePath))
            {
                m_strRealFileName = strFilePath;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Public entry for a full load with the same two-name fallback as _LoadTableAbstract; returns
    /// false only when neither name loads.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        {
            string strFilePath = "";
            // Inserts '_' plus the suffix before the extension, and a trailing 'bytes' extension
            // moves the split back one more dot. With suffix S: 'Goods.txt' becomes 'Goods_S.txt',
            // 'Goods.txt.bytes' becomes 'Goods_S.txt.bytes', and 'Goods' becomes 'Goods_S'.
            int nSubIndex = m_strFileName.LastIndexOf('.');
            if (nSubIndex >= 0)
            {
                if (m_strFileName.Substring(nSubIndex + 1) == "bytes")
                {
                    int nSubIndex2 = m_strFileName.Substring(0, nSubIndex).LastIndexOf('.');
                    if (nSubIndex2 >= 0)
                    {
                        nSubIndex = nSubIndex2;
                    }
                }
                strFilePath = m_strFileName.Substring(0, nSubIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSubIndex);
            }
            else
            {
                strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(strFilePath))
            {
                m_strRealFileName = strFilePath;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appends one diagnostic line, but only once the binary header has been read, so tables loaded
    /// from text or without an index write nothing. Total is the number of keys in the index,
    /// Loaded the number of records read so far; the else branch runs only if the static flag was
    /// cleared after a header was read.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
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
    /// Reads every record of one file into m_oMapCfg; the branch taken depends on m_bIsTabFile and,
    /// for binary files, on HasTableAbstract. An empty name fails without any I/O.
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
            COctetsStream os;
            if (!HasTableAbstract)
            {
                // Plain binary layout: the whole file is one marshalled map, read in a single
                // UnMarshal, after which the summary map is derived from it.
                os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<UInt16, SShopGoodsConf> kv in m_oMapCfg)
                {
                    SShopGoodsAbstractConf cfgAbstract = new SShopGoodsAbstractConf();
                    cfgAbstract.m_wShopTypeID = kv.Value.m_wShopTypeID;
                    cfgAbstract.m_dwItemID = kv.Value.m_dwItemID;
                    cfgAbstract.m_btFixPosition = kv.Value.m_btFixPosition;
                    m_oMapAbstractCfg[kv.Key] = cfgAbstract;
                }
            }
            else
            {
                try
                {
                    // Reads the header first, a no-op if already read, to learn where record data
                    // begins and to open m_oFileStream.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data start to the end of the file is the record section,
                    // written as key/record pairs back to back; for a 1000-byte file with data
                    // starting at 240, this reads 760 bytes.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ShopGoodsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        UInt16 key = 0;
                        SShopGoodsConf value = new SShopGoodsConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Records already pulled in one at a time by _ReadLoadByKey are kept
                        // rather than replaced, and Add would throw on them.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Once every record is in memory, the stream is no longer needed for reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        else
        {
            // Text path: ReadFile returns the whole file content as a string, and null or empty
            // content counts as failure.
            String strFileFullName = m_pFileReader.ReadFile(strFileName);
            if (strFileFullName == null || strFileFullName.Equals(String.Empty))
            {
                return false;
            }
            else
            {
                TxtTabFile tabFile = new TxtTabFile(false);
                if (tabFile.LoadContent(strFileFullName) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                    return false;
                }
                else
                {
                    // Rows are grouped: a row with a new GoodsID starts a record, and following
                    // rows with an empty or repeated GoodsID only add attached goods to it.
                    UInt16 wLastKey = 0;

                    for (int i = 0; i < tabFile.GetRowCount(); i++)
                    {
                        string strItem_GoodsID;
                        tabFile.GetUtf16StringWithoutEmpty(i, "GoodsID", "", out strItem_GoodsID);
                        UInt16 Item_GoodsID = 0;
                        tabFile.GetUInt16(i, "GoodsID", 0, out Item_GoodsID);
                        // An empty GoodsID in the first row means an empty table, which loads
                        // successfully with no records.
                        if (strItem_GoodsID == "" && i == 0)
                        {
                            m_bRealLoad = true;
                            return true;
                        }
                        SShopGoodsConf cfg = null;
                        // Parsed as (non-empty && differs from previous) || first row. Example
                        // with GoodsID values 5, empty, 5, 7: row 0 creates 5, rows 1 and 2 extend
                        // 5, and row 3 creates 7. A non-empty ID seen earlier but not on the row
                        // directly before is a duplicate and fails the load.
                        if (strItem_GoodsID != "" && wLastKey != Item_GoodsID || i == 0)
                        {
                            if (_GetSShopGoodsConf(Item_GoodsID) != null)
                            {
                                // Row numbers in the log are reported as i + 3.
                                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, Item_GoodsID);
                                return false;
                            }
                            cfg = new SShopGoodsConf();
                            cfg.m_wGoodsID = Item_GoodsID;
                            tabFile.GetUInt16(i, "ShopTypeID", 0, out cfg.m_wShopTypeID);
                            tabFile.GetUInt16(i, "Level", 0, out cfg.m_wLevel);
                            tabFile.GetUInt32(i, "ItemID", 0, out cfg.m_dwItemID);
                            tabFile.GetUInt16(i, "ItemCount", 0, out cfg.m_wItemCount);
                            tabFile.GetUInt16(i, "BuyCount", 0, out cfg.m_wBuyCount);
                            string strItem_m_eGoodsType;
                            tabFile.GetUtf16StringWithoutEmpty(i, "GoodsType", "GOODSTYPE_NONE", out strItem_m_eGoodsType);
                            // An unparsable enum name is ignored, and the field keeps whatever
                            // value the new SShopGoodsConf holds.
                            try
                            {
                                cfg.m_eGoodsType = (EGoodsType)System.Enum.Parse(typeof(EGoodsType), strItem_m_eGoodsType);
                            }
                            catch (System.Exception)
                            {
                            }
                            tabFile.GetUInt16(i, "Weight", 0, out cfg.m_wWeight);
                            string strItem_m_eShopCurrencyType;
                            tabFile.GetUtf16StringWithoutEmpty(i, "ShopCurrencyType", "CURRENCYTYPE_NONE", out strItem_m_eShopCurrencyType);
                            try
                            {
                                cfg.m_eShopCurrencyType = (EShopCurrencyType)System.Enum.Parse(typeof(EShopCurrencyType), strItem_m_eShopCurrencyType);
                            }
                            catch (System.Exception)
                            {
                            }
                            string strItem_m_oCurrencyCost;
                            tabFile.GetUtf16StringWithoutEmpty(i, "CurrencyCost", "", out strItem_m_oCurrencyCost);
                            // Splits on '|' into the record's list; a malformed value aborts the
                            // whole load.
                            if (!StringUtility.ToArray(strItem_m_oCurrencyCost, '|', cfg.m_oCurrencyCost))
                            {
                                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'CurrencyCost' is error in Row {0}!", i + 3);
                                return false;
                            }
                            string strItem_m_oOriginalCurrencyCost;
                            tabFile.GetUtf16StringWithoutEmpty(i, "OriginalCurrencyCost", "", out strItem_m_oOriginalCurrencyCost);
                            if (!StringUtility.ToArray(strItem_m_oOriginalCurrencyCost, '|', cfg.m_oOriginalCurrencyCost))
                            {
                                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'OriginalCurrencyCost' is error in Row {0}!", i + 3);
                                return false;
                            }
                            tabFile.Getbyte(i, "FixPosition", 0, out cfg.m_btFixPosition);
                            tabFile.GetUInt16(i, "ShowWeight", 0, out cfg.m_wShowWeight);
                            tabFile.GetUInt32(i, "DayLimit", 0, out cfg.m_dwDayLimit);

                            m_oMapCfg[cfg.m_wGoodsID] = cfg;
                        }
                        else
                        {
                            // Continuation row: its attach data goes to the previous record.
                            Item_GoodsID = wLastKey;
                        }

                        // Re-fetched so that new rows and continuation rows both reach the same
                        // record object below.
                        cfg = _GetSShopGoodsConf(Item_GoodsID);

                        {
                            bool bExist_AttachGoods = false;
                            AttachGoods Item_AttachGoods = new AttachGoods();
                            string Item_AttachGoods_wItemID;
                            tabFile.GetUtf16StringWithoutEmpty(i, "AttachItemID", "", out Item_AttachGoods_wItemID);
                            // Only rows with a non-empty AttachItemID add an entry, so a record's
                            // first row may or may not carry one.
                            bExist_AttachGoods = Item_AttachGoods_wItemID != "";
                            if (bExist_AttachGoods)
                            {
                                tabFile.GetUInt16(i, "AttachItemID", 0, out Item_AttachGoods.m_wItemID);
                                tabFile.GetUInt16(i, "AttachItemCount", 0, out Item_AttachGoods.m_wItemCount);
                                cfg.m_oAttachGoods.Add(Item_AttachGoods);
                            }
                        }
                        // Remembered for the next row's continuation test.
                        wLastKey = cfg.m_wGoodsID;
                    }

                    {
                        // The summary map is derived after all rows are read, so it matches the
                        // final records.
                        foreach (KeyValuePair<UInt16, SShopGoodsConf> kv in m_oMapCfg)
                        {
                            SShopGoodsAbstractConf cfgAbstract = new SShopGoodsAbstractConf();
                            cfgAbstract.m_wShopTypeID = kv.Value.m_wShopTypeID;
                            cfgAbstract.m_dwItemID = kv.Value.m_dwItemID;
                            cfgAbstract.m_btFixPosition = kv.Value.m_btFixPosition;
                            m_oMapAbstractCfg[kv.Key] = cfgAbstract;
                        }
                    }

                    m_bRealLoad = true;
                    return true;
                }
            }
        }
    }

    /// <summary>
    /// Stores the reader, file name and format; with bRealLoad false nothing is read here, and
    /// loading happens on first access.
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
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Converts a loaded text table into a binary file named m_strRealFileName plus '.bytes', so it
    /// refuses when the source is not a tab file. The layout written depends on HasTableAbstract
    /// and must match what the readers expect.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            // Plain layout: the whole map as one marshalled blob.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream writer = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            writer.Write(os.Data(), 0, (int)os.Size());
            writer.Flush();
            writer.Close();
        }
        else
        {
            ShopGoodsTableAbstract shopGoodsTableAbstract = new ShopGoodsTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            System.IO.FileStream writer = null;
            // Records go into their own stream first, so each key's offset and size are relative
            // to the start of the data section; _ReadLoadByKey adds m_dwBeginDataOffset to these
            // offsets.
            foreach (KeyValuePair<UInt16, SShopGoodsConf> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(kv.Key);
                osData.Marshal(kv.Value);
                offsetInfo.m_dwSize = osData.Size() - offsetInfo.m_dwOffset;
                shopGoodsTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = offsetInfo;
            }

            COctetsStream os = new COctetsStream();
            UInt32 dwBeginDataOffset = 0;
            // Placeholder at position 0, overwritten below with the byte length of the summary
            // map.
            os.Marshal(dwBeginDataOffset);
            {
                UInt32 dwOffset_MapAbstractCfg = os.Size();
                os.Marshal(m_oMapAbstractCfg);
                // Example: if the summary map takes 50 bytes, position 0 holds 50 and the map
                // spans 4 to 54, so the reader finds the index block length at 54.
                os.Set(0, os.Size() - dwOffset_MapAbstractCfg);
                {
                    UInt32 dwBlockSize = 0;
                    // Placeholder for the index block length, filled in once the block is written.
                    os.Marshal(dwBlockSize);
                    {
                        UInt32 dwOffset_BlockBegin = os.Size();
                        // Placeholder for the data start offset, the first value inside the index
                        // block.
                        os.Marshal(dwBlockSize);
                        foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> kv in shopGoodsTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(kv.Key);
                            os.Marshal(kv.Value.m_dwOffset);
                            os.Marshal(kv.Value.m_dwSize);
                        }
                        // The block length counts from the data-start field to the end of the
                        // entries, and the data start is the total header size, so records begin
                        // right after the index. Continuing the example with 30 bytes of entries:
                        // the block begins at 58, length 34 is stored at 54, and the data starts
                        // at 92.
                        os.Set(dwOffset_BlockBegin - 4, os.Size() - dwOffset_BlockBegin);
                        os.Set(dwOffset_BlockBegin, os.Size());
                        os.PushBack(osData.Data(), osData.Size());
                        writer = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        writer.Write(os.Data(), 0, (int)os.Size());
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the record for key, or null. Whole-load modes trigger a full load once; indexed
    /// binary mode reads the header and then only this one record, returning null without reading
    /// records for a key absent from the index.
    /// </summary>
    public SShopGoodsConf GetSShopGoodsConf(UInt16 key)
    {
        SShopGoodsConf SShopGoodsConf = null;
        if (m_oMapCfg.TryGetValue(key, out SShopGoodsConf) == true && SShopGoodsConf != null)
        {
            return SShopGoodsConf;
        }

        // Also covers text tables, which have no index even when the flag is set.
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        // Looked up again because both branches only fill m_oMapCfg; a failed per-key read leaves
        // the key absent, and null is returned.
        SShopGoodsConf = null;
        m_oMapCfg.TryGetValue(key, out SShopGoodsConf);
        return SShopGoodsConf;
    }

    /// <summary>
    /// Pure cache lookup with no loading, used while parsing so duplicate and continuation checks
    /// see only the rows read so far.
    /// </summary>
    private SShopGoodsConf _GetSShopGoodsConf(UInt16 key)
    {
        SShopGoodsConf SShopGoodsConf = null;
        if (m_oMapCfg.TryGetValue(key, out SShopGoodsConf) == false)
        {
            return null;
        }
        return SShopGoodsConf;
    }

    /// <summary>
    /// Forces a full load, so in indexed mode it reads every record; returns null only when loading
    /// fails. The returned map is the live internal one.
    /// </summary>
    public SortedDictionary<UInt16, SShopGoodsConf> GetAllSShopGoodsConf()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the header index, so no records are read; otherwise it
    /// triggers a full load. Failure yields 0, the same as an empty table.
    /// </summary>
    public UInt32 GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return 0;
                }
            }
            return (UInt32)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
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
    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record at m_dwBeginDataOffset plus its stored offset, using exactly the stored
    /// size, from the stream opened by _RealLoadTableAbstract. Requires the header to be loaded,
    /// and returns true early when the key is already cached.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            SShopGoodsConf rSShopGoodsConf = new SShopGoodsConf();
            // Overwrites oKey with the key stored in the record, which then becomes the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(rSShopGoodsConf);
            m_oMapCfg.Add(oKey, rSShopGoodsConf);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the indexed header in order: a 4-byte summary-map length at 0, the summary map, a
    /// 4-byte index-block length, then the block holding the data-start offset and one
    /// key/offset/size triple per record. Fails without I/O for text tables, an empty path, or a
    /// cleared flag, and leaves the stream open on success for later per-key reads.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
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

            UInt32 dwOffset_MapAbstractCfg = 0;
            UInt32 dwSize = 0;
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, 0, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract2, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref dwSize);
            // The index block length sits right after the map, past 4 bytes of length plus dwSize
            // bytes of map.
            dwOffset_MapAbstractCfg = dwSize + 4;
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract3, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The summary map is filled straight from the header, so GetAbstractCfg works without
            // any record being read.
            os.UnMarshal(m_oMapAbstractCfg);

            UInt32 dwOffset_MapKeyOffset = dwOffset_MapAbstractCfg;
            ShopGoodsTableAbstract shopGoodsTableAbstract = new ShopGoodsTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset_MapKeyOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwBlockSize = 0;
            os.UnMarshal(ref dwBlockSize);
            os.Clear();
            os.Resize(dwBlockSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset_MapKeyOffset + 4, os.Data(), 0, (int)dwBlockSize) != dwBlockSize)
            {
                CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref shopGoodsTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                // Add throws on a repeated key, and the catch turns that into a failed load.
                shopGoodsTableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }

            // Assigned only after the whole index has parsed, so after a failure the next call
            // tries to read the header again.
            m_oTableAbstract = shopGoodsTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Indexed mode serves the summary from the header alone, and other modes do a full load first.
    /// Returns the live internal map, or null on failure.
    /// </summary>
    public SortedDictionary<UInt16, SShopGoodsAbstractConf> GetAllAbstractCfg()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
        }

        return m_oMapAbstractCfg;
    }

    /// <summary>
    /// Uses the same loading rule as GetAllAbstractCfg, then a single lookup; returns null for an
    /// unknown key or a failed load.
    /// </summary>
    public SShopGoodsAbstractConf GetAbstractCfg(UInt16 key)
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
        }
        if (m_oMapAbstractCfg == null)
        {
            return null;
        }
        SShopGoodsAbstractConf SShopGoodsAbstractConf = null;
        if (m_oMapAbstractCfg.TryGetValue(key, out SShopGoodsAbstractConf) == true)
        {
            return SShopGoodsAbstractConf;
        }
        return null;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads and drops the reference.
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
    /// Exposes the parsed header index, which is null until it has been read.
    /// </summary>
    public ShopGoodsTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
