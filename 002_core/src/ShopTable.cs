/// <summary>
/// Holds shop-type configuration records keyed by a 16-bit shop type ID and fills them from one of
/// three sources: a tab-separated text table, a binary file holding the whole serialized map, or a
/// binary file that starts with an index of per-key offsets. Load only stores the table manager,
/// reader and file name; the first accessor call, or Load with bRealLoad, triggers RealLoad, which
/// tries the given name and then a suffixed variant. When the static HasTableAbstract flag is on
/// and the source is binary, single lookups read just the index and then one record through a file
/// stream kept open between calls, while full loads read every record. CreateOctetsFile goes the
/// other way, turning a loaded tab table into the binary layout chosen by the same flag. All binary
/// work goes through the table manager's shared COctetsStream, which each step clears before use.
/// </summary>
public class ShopTable
{
	private System.Collections.Generic.SortedDictionary<ushort, SShopTypeConf> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, SShopTypeConf>();	// key:ShopTypeID

	private CTableMgr m_oTableMgr;   // 父表管理器，用来访问公用功能，比如LOG等
	private string m_strFileName;    // 表文件名
	/// <summary>
	/// Set by RealLoad or _LoadTableAbstract to whichever of the plain or suffixed names actually
	/// loaded; CreateOctetsFile appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;	// 真正加载的资源
	private bool m_bRealLoad;        // 是否已经真正加载进来了
	private bool m_bIsTabFile;		// 此配置是从 tab 文件创建的?
	private OBBENOR.IFileReader m_pFileReader;		// 文件读取器
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can read from it for
	/// later single-record lookups; released by UnInit.
	/// </summary>
	private System.IO.FileStream m_oFileStream;	// 文件流

    /// <summary>
    /// Null until the index header has been read; a non-null value stops _RealLoadTableAbstract
    /// from reading it again.
    /// </summary>
    private ShopTable.ShopTableAbstract m_oTableAbstract;
    public class ShopTableAbstract
    {
        public uint m_dwBeginDataOffset;  // 除去表头的大小
        /// <summary>
        /// Maps each key to where its serialized key-and-record pair sits, with offsets counted
        /// from m_dwBeginDataOffset rather than from the start of the file.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Static, so it selects the indexed binary layout for every ShopTable at once, both for
    /// reading and for CreateOctetsFile; tab sources ignore it when loading.
    /// </summary>
    public static bool HasTableAbstract = false;

    ///加载指引文件
    private bool _LoadTableAbstract()
    {
        //直接成功
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        //加载有后缀的文件
        string strNewFileName = "";
        // Builds the fallback name by inserting "_" plus the manager's suffix before the
        // extension, treating a trailing ".bytes" as part of a double extension: with suffix
        // "sfx", "Shop.txt.bytes" becomes "Shop_sfx.txt.bytes", "Shop.txt" becomes "Shop_sfx.txt",
        // and "Shop" becomes "Shop_sfx".
        int iDotIdx = m_strFileName.LastIndexOf('.');
        if (iDotIdx >= 0)
        {
            if (m_strFileName.Substring(iDotIdx + 1) == "bytes")
            {
                int iDotIdx0 = m_strFileName.Substring(0, iDotIdx).LastIndexOf('.');
                if (iDotIdx0 >= 0)
                    iDotIdx = iDotIdx0;
            }
            strNewFileName = m_strFileName.Substring(0, iDotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDotIdx);
        }
        else
        {
            strNewFileName = m_strFileName + "_" +  m_oTableMgr.m_strTableFileNameSuffix;
        }
        // Only one fallback is tried; if neither name yields an index, GetSShopTypeConf returns
        // null and GetCount returns 0.
        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        //失败
        return false;
    }

	/////////////////////////// 加载功能 ///////////////////////////////////////
	public bool RealLoad()
	{
        //直接成功
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
		
        //加载有后缀的文件
        string strNewFileName = "";
        // Same name derivation as _LoadTableAbstract, so the index path and the full-load path
        // settle on the same real file.
        int iDotIdx = m_strFileName.LastIndexOf('.');
        if (iDotIdx >= 0)
        {
            if (m_strFileName.Substring(iDotIdx + 1) == "bytes")
            {
                int iDotIdx0 = m_strFileName.Substring(0, iDotIdx).LastIndexOf('.');
                if (iDotIdx0 >= 0)
                    iDotIdx = iDotIdx0;
            }
            strNewFileName = m_strFileName.Substring(0, iDotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDotIdx);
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

        //失败
		return false;			
	}

	/// 剖析信息
	public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        // Nothing is written until an index has been read; _RealLoadTableAbstract never sets one
        // for tab sources or while HasTableAbstract is off.
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            // Total counts keys in the index, while Loaded counts records deserialized so far,
            // showing how much of an indexed table lazy lookups have pulled in.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");            
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }
    /// <summary>
    /// Does the full load from one candidate name, choosing a path from m_bIsTabFile and
    /// HasTableAbstract: the whole map deserialized at once, an indexed file read record by record
    /// from its data region, or tab text parsed row by row. A false return leaves m_bRealLoad unset
    /// so RealLoad can try the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once a full load has succeeded, later calls return at once, which lets accessors call
        // RealLoad freely.
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The manager's stream buffer is shared with other tables, so it is cleared before
                // the file is read into it.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;
                try
                {
                    // Deserializes the whole map in one call; any exception, such as from a
                    // truncated or mismatched file, is logged and turned into a false return.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reuses an index read earlier by a lookup, or reads it now, which also opens
                    // m_oFileStream.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data region is everything after the header: for a 1000-byte file whose
                    // index says data begins at 64, 936 bytes are read starting at offset 64.
                    uint treeSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(treeSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)treeSize) != treeSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are stored back to back as key then record, so they are read until
                    // the buffer is exhausted.
                    while (!os.eos())
                    {
                        ushort key = 0;
                        SShopTypeConf value = new SShopTypeConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Records already pulled in by earlier single-key lookups are kept, and
                        // skipping them avoids the exception Add throws on a duplicate key.
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, value);
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened for the index is no longer needed once every record is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        string strText;
        strText = m_pFileReader.ReadFile(strFileName);
        // An empty or unreadable text file counts as a failed load, so RealLoad goes on to try the
        // suffixed name.
        if (strText == null || strText.Equals(string.Empty))
            return false;
        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strText))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the current row block; rows without a ShopTypeID value inherit it.
        ushort haystack = 0;		// 迭代指针
        for (int i = 0; i < oTabFile.GetRowCount(); ++i) // 按行遍历
        {
            string value_alias;	oTabFile.GetUtf16StringWithoutEmpty(i, "ShopTypeID", "", out value_alias); // 获取别名
            ushort value_key = 0; oTabFile.GetUInt16(i, "ShopTypeID", 0, out value_key); // 获取键
            // An empty ShopTypeID in the first data row means the table has no records, so it is
            // marked loaded with an empty map.
            if (value_alias == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            // A new block starts at the first row or at a row whose ShopTypeID is present and
            // differs from the current block key; a row with the ID blank or equal to the current
            // key continues the block above and reads no columns here.
            SShopTypeConf oTempCfg = null;
            // 如果键为空，那么该行属于上一个行块
            if ((value_alias != "" && haystack != value_key) || i == 0)
            {
                // Keys must be unique across blocks; a key that already has a record aborts the
                // whole load.
                if (null != _GetSShopTypeConf(value_key))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, value_key);
                    return false;
                }
                oTempCfg = new SShopTypeConf();		// 声明新的行块
				oTempCfg.m_wShopTypeID = value_key;
				oTabFile.GetBoolean(i, "IsThemeShop", false, out oTempCfg.m_bIsThemeShop);
				oTabFile.GetUtf16String(i, "ShopName", "", out oTempCfg.m_strShopName);
				oTabFile.GetUtf16String(i, "ThemeShopDesc", "", out oTempCfg.m_strThemeShopDesc);
				string temp_m_oMainSellItemID;
				oTabFile.GetUtf16StringWithoutEmpty(i, "MainSellItemID", "", out temp_m_oMainSellItemID);  // 获取指定的列
                // Splits the cell on '|' into the record's list; a conversion failure aborts the
                // whole load.
                if (!OBBENOR.StringUtility.ToArray(temp_m_oMainSellItemID, '|', oTempCfg.m_oMainSellItemID))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Column name 'MainSellItemID' is error in Row {0}!", (i + 3));  // row+3, 因为 row0 保存的是列类型, row1保存的是列名, row2保存的是列描述
					return false;
                }
				oTabFile.GetUInt32(i, "ShopIcon", 0, out oTempCfg.m_dwShopIcon);
				oTabFile.GetUInt16(i, "GoodsCount", 0, out oTempCfg.m_wGoodsCount);
				oTabFile.GetUInt16(i, "FragmentMinCount", 0, out oTempCfg.m_wFragmentMinCount);
				oTabFile.GetUInt16(i, "WuXueMinCount", 0, out oTempCfg.m_wWuXueMinCount);
				oTabFile.GetUInt16(i, "EquipMinCount", 0, out oTempCfg.m_wEquipMinCount);
				oTabFile.GetUInt16(i, "GoldItemMinCount", 0, out oTempCfg.m_wGoldItemMinCount);
				oTabFile.GetUInt16(i, "MedicineMinCount", 0, out oTempCfg.m_wMedicineMinCount);
				oTabFile.GetUInt16(i, "OtherMinCount", 0, out oTempCfg.m_wOtherMinCount);
				string temp_m_oRefreshHour;
				oTabFile.GetUtf16StringWithoutEmpty(i, "RefreshHour", "", out temp_m_oRefreshHour);  // 获取指定的列
                if (!OBBENOR.StringUtility.ToArray(temp_m_oRefreshHour, '|', oTempCfg.m_oRefreshHour))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Column name 'RefreshHour' is error in Row {0}!", (i + 3));  // row+3, 因为 row0 保存的是列类型, row1保存的是列名, row2保存的是列描述
					return false;
                }
				oTabFile.GetUInt16(i, "RefreshCount", 0, out oTempCfg.m_wRefreshCount);
				oTabFile.Getbyte(i, "VipLevelReq", 0, out oTempCfg.m_btVipLevelReq);
				oTabFile.GetBoolean(i, "CanManualRefersh", false, out oTempCfg.m_bCanManualRefersh);
				oTabFile.GetUInt16(i, "LivingTime", 0, out oTempCfg.m_wLivingTime);
				oTabFile.GetUInt16(i, "ApprearNeedTili", 0, out oTempCfg.m_wApprearNeedTili);
				oTabFile.GetUInt16(i, "CampaignID", 0, out oTempCfg.m_wCampaignID);
				oTabFile.GetUInt32(i, "ChangeCost", 0, out oTempCfg.m_dwChangeCost);
				oTabFile.GetUInt32(i, "RefreshItemID", 0, out oTempCfg.m_dwRefreshItemID);
				string temp_m_oCurrencyItemID;
				oTabFile.GetUtf16StringWithoutEmpty(i, "CurrencyItemID", "", out temp_m_oCurrencyItemID);  // 获取指定的列
                if (!OBBENOR.StringUtility.ToArray(temp_m_oCurrencyItemID, '|', oTempCfg.m_oCurrencyItemID))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Column name 'CurrencyItemID' is error in Row {0}!", (i + 3));  // row+3, 因为 row0 保存的是列类型, row1保存的是列名, row2保存的是列描述
					return false;
                }
				oTabFile.Getbyte(i, "ShowRemain", 0, out oTempCfg.m_btShowRemain);
				// The record enters the map only after every column has parsed, so a row that
				// fails partway leaves no partial record.
				m_oMapCfg[oTempCfg.m_wShopTypeID] = oTempCfg;
            }
            else
            {
                // Continuation rows carry the previous block key forward so the lookup below finds
                // the block they belong to.
                value_key = haystack;// 用上一个块的键填充
            }
            // The block record is always found here, because it was either just added or its key
            // came from the previous iteration.
            oTempCfg = _GetSShopTypeConf(value_key);	// 获取块指针
            haystack = oTempCfg.m_wShopTypeID;	// 替换haystack使得该块中的所有列都能用上一个新的键
        }		
		m_bRealLoad = true;
		return true;
    }

	//- 由 TableMgr 调用，用来加载 tab 文件或二进制配置文件
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		// This flag decides whether later loads parse text or deserialize binary, and
		// CreateOctetsFile runs only when it is true.
		m_bIsTabFile = bIsTabFile;
		return bRealLoad ? this.RealLoad() : true;		// 若不 bRealLoad, 则等访问GetXXX接口等再RealLoad
	}

	public bool CreateOctetsFile()
	{
		// Only a tab-loaded table is converted, since the binary output is built from records
		// parsed out of text.
		if(!m_bIsTabFile)
			return false;
		if(!m_bRealLoad && !this.RealLoad())
			return false;
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            // Writes the whole map as one serialized block to the real file name plus ".bytes",
            // replacing any existing file.
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            ShopTableAbstract oTableAbstract = new ShopTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream fs = null;
            foreach (System.Collections.Generic.KeyValuePair<ushort, SShopTypeConf> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // Each record's offset is its position inside the data region, taken before its
                // key is serialized, and its size covers key plus record, which is exactly what
                // _ReadLoadByKey reads back.
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
            }
            COctetsStream os2 = new COctetsStream();
            {
                uint beginDataOffset = 0;
                // Two uint placeholders start the header: the first becomes the length of the
                // header after it, the second the absolute offset where data begins.
                os2.Marshal(beginDataOffset);
                {
                    uint uiOldSize = os2.Size();
                    os2.Marshal(beginDataOffset);
                    foreach (System.Collections.Generic.KeyValuePair<ushort, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os2.Marshal(pair.Key);
                        os2.Marshal(pair.Value.m_dwOffset);
                        os2.Marshal(pair.Value.m_dwSize);
                    }
                    // Back-fills the placeholders: the length excludes the 4-byte prefix, matching
                    // the first read in _RealLoadTableAbstract, while the data start equals the
                    // whole header size, so record offsets can be added to it directly.
                    os2.Set(uiOldSize - 4, os2.Size() - uiOldSize);
                    os2.Set(uiOldSize, os2.Size());
                    os2.PushBack(os.Data(), os.Size());
                    // The file is the header followed by the data region, written in one piece and
                    // replacing any existing file.
                    fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(os2.Data(), 0, (int)os2.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }		
		return true;
	}
	
	public SShopTypeConf GetSShopTypeConf(ushort key)
	{
        SShopTypeConf pValue = null;
        // A record already in memory is returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out pValue) && pValue != null) return pValue;
        // Without an index, a miss forces a full load of the table before the second lookup.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !this.RealLoad())
                return null;
        }
        else
        {
            //先加载摘要
            if (!_LoadTableAbstract())
                return null;
            // Keys absent from the index return null without reading any record.
            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
            // The result is not checked because the lookup below returns null if the record was
            // not added.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pValue = null;
        m_oMapCfg.TryGetValue(key, out pValue);
		return pValue;
	}

    /// <summary>
    /// Looks only in memory and never triggers loading; the tab parser uses it to detect duplicate
    /// keys and to find the current block.
    /// </summary>
    private SShopTypeConf _GetSShopTypeConf(ushort key)
    {
        SShopTypeConf pValue = null;
        if (!m_oMapCfg.TryGetValue(key, out pValue))
            return null;
        return pValue;
    }

	public System.Collections.Generic.SortedDictionary<ushort, SShopTypeConf> GetAllSShopTypeConf()
	{
        if (!m_bRealLoad && !this.RealLoad())
            return null;
		// Returns the table's own map, so callers see later lazy additions and their changes
		// affect this table; in indexed mode this forces every record to load.
		return this.m_oMapCfg;
	}

	public uint GetCount()
	{
        // For indexed binary tables the count comes from the index alone, so no records need to be
        // read.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !this.RealLoad())
                return 0;
            return (uint)this.m_oMapCfg.Count;
        }
        else
        {
            //加载指引
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
		
	}

	public bool HasRealLoad { get { return this.m_bRealLoad; } }
	public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }
    /// <summary>
    /// Reads one record at data start plus its indexed offset and deserializes exactly the indexed
    /// size; it needs the index and m_oFileStream already prepared by _RealLoadTableAbstract.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        //加载指引
        if (m_oTableAbstract == null)
            return false;
        // Already-loaded keys need no read, which also keeps Add below from meeting a duplicate.
        if (m_oMapCfg.ContainsKey(oKey)) return true;
        TableAbstractOffsetInfo oOffsetInfo = null;

        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            // A short read, such as from a file smaller than the index claims, is logged and
            // fails.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            SShopTypeConf value = new SShopTypeConf();
            // The record bytes begin with the stored key, so it is read before the record itself.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the index header once from the given path: a 4-byte length, then that many bytes
    /// holding the data-start offset followed by key, offset and size entries until the header is
    /// exhausted. It returns false at once for tab sources, with HasTableAbstract off, or with an
    /// empty path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {

        if (m_oTableAbstract != null)
            return true;
        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
            return false;
        if (strFilePath == "")
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open after success so later per-key reads can reuse it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            uint begin = 0;
            ShopTableAbstract oTableAbstract = new ShopTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)begin, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint uiHeadlen = (uint)0;
            os.UnMarshal(ref uiHeadlen);
            os.Clear();
            // The first uint gives the size of the rest of the header, so exactly that many bytes
            // are read starting right after it at offset 4.
            os.Resize(uiHeadlen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(begin + 4), os.Data(), 0, (int)uiHeadlen) != uiHeadlen)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                // A duplicate key in the header makes Add throw, which the catch below turns into
                // a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
            }
            // The index is stored only after every entry has parsed, so a failed read leaves
            // m_oTableAbstract null and a later call reads it again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

	/// <summary>
	/// Releases the stream kept open for per-key reads; a second call does nothing because the
	/// field is cleared.
	/// </summary>
	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

    /// <summary>
    /// Exposes the loaded index, or null before one has been read.
    /// </summary>
    public ShopTable.ShopTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
