/// <summary>
/// Holds the HeroEquip table, keyed by a ushort equip number, and loads it either from a
/// tab-separated text file or from a binary octets file. Load records the inputs, and RealLoad or
/// the getters load the data later on demand. Binary files come in two layouts, picked by the
/// static HasTableAbstract flag. One layout is the whole map marshaled in one piece. The other is
/// an index of key, offset and size entries followed by the records, which lets GetHeroEquipCfg
/// read single records from a file stream kept open until UnInit. CreateOctetsFile turns a loaded
/// tab table into the binary layout chosen by that flag.
/// </summary>
public class HeroEquipTable
{
    // ---------------------------------
    // --- private
    // ---------------------------------

    private System.Collections.Generic.SortedDictionary<ushort, HeroEquipCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, HeroEquipCfg>();
    /// <summary>
    /// Supplies the shared COctetsStream buffer and the file name suffix; every read clears and
    /// refills that buffer, so no data may be kept in it between calls.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the plain name or the suffixed one; CreateOctetsFile
    /// writes its ".bytes" file beside it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad then returns at once, so a table loads
    /// at most once.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private OBBENOR.IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can seek into it
    /// later; UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// The index read from the head of an indexed binary file; stays null until that index loads.
    /// </summary>
    private HeroEquipTable.HeroEquipTableAbstract m_oTableAbstract = null;

    // ---------------------------------
    // --- public
    // ---------------------------------
    public HeroEquipTable()
    {
    }

    /// <summary>
    /// Loads only the index, trying the plain file name first and then the suffixed name, with the
    /// same naming rule as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            // With a "bytes" extension the suffix goes before the previous dot:
            // "HeroEquipTable.tab.bytes" with suffix "en" gives "HeroEquipTable_en.tab.bytes",
            // while "Hero.tab" gives "Hero_en.tab".
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos1 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iPos1 >= 0)
                    iPos = iPos1;
            }
            strFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            // A name with no dot simply gets the suffix appended, so "Hero" becomes "Hero_en".
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the whole table, trying the plain name and then the suffixed name, and remembers in
    /// m_strRealFileName whichever one worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iPos1 = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iPos1 >= 0)
                    iPos = iPos1;
            }
            strFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes one line of load statistics; in indexed mode Total counts index entries and Loaded
    /// counts the records read so far, which shows how much was read lazily.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null) return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Static, so it covers every HeroEquipTable instance; it has to match the layout the binary
    /// files were written in, because reading and writing both branch on it.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Does the actual load from one file name. Binary files are read whole or through the index,
    /// and tab files are parsed row by row.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The whole file is read into the shared buffer and unmarshaled straight into the
                // map.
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
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Record data runs from the begin offset stored in the index to the end of the
                    // file, so everything after the index is read in one go.
                    uint dwDataLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataLen) != dwDataLen)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
	                while (!os.eos())
	                {
                        ushort oKey = 0;
                        HeroEquipCfg  oValue = new HeroEquipCfg();
		                os.UnMarshal(ref oKey);
		                os.UnMarshal(oValue);
                        // When a key repeats, the first record wins and later records with that
                        // key are skipped.
                        if (!m_oMapCfg.ContainsKey(oKey))
                            m_oMapCfg.Add(oKey, oValue);
	                }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Every record is now in the map, so the per-key stream is no longer needed.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        //HeroEquipTable.tab
    	//EquipNumber	HeroQuality	Weapon	Armor	Hand	Trousers	Necklace	Helmet

        string strFileContent = m_pFileReader.ReadFile(strFileName);
        // A missing or empty file counts as a failed load.
        if (strFileContent == null || strFileContent.Equals(string.Empty))
            return false;

	    OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
	    if (!oTabFile.LoadContent(strFileContent))
	    {
		    OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
		    return false;
	    }
        ushort wEffectNumber = 0;
	    // Rows come in groups: a row whose EquipNumber is filled and differs from the previous
	    // row's starts a new config, and the rows under it add further qualities to that config.
	    for (int i=0; i < oTabFile.GetRowCount(); i++)
	    {
            string strEffectNumber="";
	        oTabFile.GetUtf16StringWithoutEmpty(i, "EquipNumber","",out strEffectNumber);

            ushort wCurEffectNumber = 0;
	        oTabFile.GetUInt16(i, "EquipNumber",0,out wCurEffectNumber);
		
	        // An empty EquipNumber in the first row means an empty table, which still counts as
	        // loaded.
	        if (strEffectNumber=="" && i == 0)
	        {
		        m_bRealLoad = true;
                return true;
	        }
	        HeroEquipCfg pItemCfg = null;
            // Parsed as (filled and different) or first row. A filled number equal to the previous
            // row's therefore continues the same group, while a repeat of an earlier, non-adjacent
            // group is a duplicate error.
            if (strEffectNumber != "" && wEffectNumber != wCurEffectNumber || i == 0)
            {
                if (_GetHeroEquipCfg(wCurEffectNumber) != null)
                {
                    // The reported line is the row index plus three.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wCurEffectNumber);
                    return false;
                }
                pItemCfg = new HeroEquipCfg();
                pItemCfg.m_wEquipNumber = wCurEffectNumber;
                m_oMapCfg[pItemCfg.m_wEquipNumber] = pItemCfg;
            }
            else
            {
                // A continuation row takes the key of the group above it; for rows "5", "", "7",
                // the middle row adds to config 5.
                wCurEffectNumber = wEffectNumber;
            }
            pItemCfg = _GetHeroEquipCfg(wCurEffectNumber);

            bool bHasAllEquipData = false;
            EQuality eQuality = EQuality.QUALITY_NONE;
	        string strQuality = "";
	        oTabFile.GetUtf16StringWithoutEmpty(i, "HeroQuality", "", out strQuality);
            // A row with no HeroQuality adds no equipment, though its group config still exists.
            bHasAllEquipData = strQuality != "";
                if (bHasAllEquipData)
                {
                    if (strQuality == "")
		                strQuality = "EQuality.QUALITY_NONE";
                    try
                    {
                        // The quality is parsed by enum name, and a name that fails to parse
                        // leaves QUALITY_NONE without any log.
                        eQuality = (EQuality)System.Enum.Parse(typeof(EQuality), strQuality);
                    }
                    catch (System.Exception){}
		

                AllEquip pAllEquip = new AllEquip();
                oTabFile.GetUInt32(i, "Weapon",0,out pAllEquip.m_dwWeapon);
                oTabFile.GetUInt32(i, "Armor",0,out pAllEquip.m_dwArmor);
                oTabFile.GetUInt32(i, "Hand",0,out pAllEquip.m_dwHand);
                oTabFile.GetUInt32(i, "Trousers",0,out pAllEquip.m_dwTrousers);
                oTabFile.GetUInt32(i, "Necklace",0,out pAllEquip.m_dwNecklace);
                oTabFile.GetUInt32(i, "Helmet",0,out pAllEquip.m_dwHelmet);
                // Each quality holds one set of six slot ids, so a later row with the same quality
                // replaces the earlier set.
                pItemCfg.m_oQualityEquip[eQuality] = pAllEquip;
            }

		    // Remembered so the next row can tell whether it starts a new group.
		    wEffectNumber = pItemCfg.m_wEquipNumber;
	    }

    	m_bRealLoad = true;
	    return true;
    }

    /// <summary>
    /// bIsTabFile defaults to true. With bRealLoad false nothing is read here; the getters load on
    /// first use.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();
        return true;
    }

    /// <summary>
    /// Needs a tab-loaded table and writes m_strRealFileName + ".bytes" in the layout chosen by
    /// HasTableAbstract.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
	        pFileStream.Write(os.Data(), 0, (int)os.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        else
        {
            HeroEquipTable.HeroEquipTableAbstract pTableAbstract = new HeroEquipTable.HeroEquipTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream pFileStream = null;
            // Records go into the data block in key order, and each index entry stores its offset
            // and size relative to the start of that block.
            foreach (var pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                pTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }
            {
                COctetsStream os1 = new COctetsStream();
		        {
			        uint dwAbstractLen = 0;
			        // A placeholder for the index length, patched below.
			        os1.Marshal(dwAbstractLen);
			        {
				        // A placeholder for the absolute data start offset sits at this position,
				        // right after the 4-byte length field.
				        uint dwAbstractLenBegin = os1.Size();
				        os1.Marshal(dwAbstractLen);
				        foreach (var pair in pTableAbstract.m_oMapKey2OffsetInfo)
				        {
					        os1.Marshal(pair.Key);
					        os1.Marshal(pair.Value.m_dwOffset);
					        os1.Marshal(pair.Value.m_dwSize);
				        }
				        // The length field gets the size of everything after it: the data offset
				        // field plus all entries. If the entries take N bytes, it holds 4 + N.
				        os1.Set(dwAbstractLenBegin - 4, os1.Size() - dwAbstractLenBegin);
                        // The data offset gets the full header size, so with entries of N bytes
                        // the data begins at 8 + N, which is where the reader adds record offsets.
                        os1.Set(dwAbstractLenBegin, os1.Size());
				        os1.PushBack(os.Data(), os.Size());

                        pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				        pFileStream.Write(os1.Data(), 0, (int)os1.Size());
                        pFileStream.Flush();
                        pFileStream.Close();
			        }
		        }
		    }
        }
	    return true;
    }

    /// <summary>
    /// Returns a cached config if there is one. Otherwise, for indexed binary files, it reads only
    /// the requested record, and for other files it loads the whole table. It returns null when the
    /// key is absent or loading fails.
    /// </summary>
    public HeroEquipCfg  GetHeroEquipCfg(ushort key)
    {
        HeroEquipCfg pValue = null;
        if (m_oMapCfg.TryGetValue(key, out pValue))
        {
            if (pValue != null)
                return pValue;
        }

        // Tab files always load in full, because the index applies only to binary files.
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;
            // A key found in the index but failing to read leaves the map unchanged, so the lookup
            // below gives null.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
        }

        pValue = null;
        m_oMapCfg.TryGetValue(key, out pValue);
        return pValue;
    }
    /// <summary>
    /// Looks only in memory and never triggers a load; the tab parser relies on this to detect
    /// duplicates mid-parse.
    /// </summary>
    private HeroEquipCfg _GetHeroEquipCfg(ushort key)
    {
        HeroEquipCfg pValue = null;
        if (!m_oMapCfg.TryGetValue(key, out pValue))
            return null;
        return pValue;
    }
    /// <summary>
    /// The returned map is the live internal one, not a copy.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ushort, HeroEquipCfg> GetAllHeroEquipCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the index, with no records read.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return 0;
            }
            return (uint)m_oMapCfg.Count;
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
    /// Reads one record at the data start offset plus the entry's offset, for the entry's size in
    /// bytes.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            HeroEquipCfg oVal = new HeroEquipCfg();
            // The key stored in the record overwrites oKey, and Add then throws if that key is
            // already present, which lands in the catch block.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oVal);
            m_oMapCfg.Add(oKey, oVal);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the file and reads only the index: a 4-byte length at offset 0, then that many bytes
    /// holding the data start offset followed by key, offset and size entries up to the end of the
    /// buffer.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once loaded, the index stays in place, and so does the open stream.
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
            // The stream is stored in a field so that later per-key reads can reuse it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            uint dwBeginOffset = 0;
            HeroEquipTable.HeroEquipTableAbstract oTableAbstract = new HeroEquipTable.HeroEquipTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwAbstractLen = 0;
            os.UnMarshal(ref dwAbstractLen);
            os.Clear();
            os.Resize(dwAbstractLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwAbstractLen) != dwAbstractLen)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first value in the index is the absolute position where record data starts.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
	        while (!os.eos())
	        {
                ushort oKey = 0;
		        TableAbstractOffsetInfo oCache = new TableAbstractOffsetInfo();
		        os.UnMarshal(ref oKey);
		        os.UnMarshal(ref oCache.m_dwOffset);
		        os.UnMarshal(ref oCache.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oCache);
	        }
            // Assigned only after the whole index parses, so a failed parse leaves
            // m_oTableAbstract null and a later call can try again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream opened for indexed reads; the field is nulled, so another call does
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

    public HeroEquipTable.HeroEquipTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// The index of an indexed binary file. Each entry's offset is relative to m_dwBeginDataOffset,
    /// the absolute file position of the first record.
    /// </summary>
    public class HeroEquipTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };

};
