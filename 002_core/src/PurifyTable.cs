using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds purify configs keyed by a ushort suit number. They can come from a tab-separated text
/// table, where one suit spans consecutive rows, or from a binary .bytes file. The binary file is
/// either the whole map marshalled in one piece or a header index followed by a body, and the
/// header form lets single records be read on demand. CreateOctetsFile turns a loaded text table
/// into that binary file.
/// </summary>
public class PurifyTable
{
    public PurifyTable(){
    }

    /// <summary>
    /// Static, so it is shared by every instance and picks the binary layout for both writing and
    /// reading. True means an offset header plus a body; false means the whole map is marshalled at
    /// once. A file written under one setting is not parsed by the other branch.
    /// </summary>
    public static bool HasTableAbstract = true;

    public class PurifyTableAbstract
    {
        /// <summary>
        /// Absolute file position where the body starts; each record offset in the map below is
        /// relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Per-key location of a record inside the body. The size covers both the marshalled key
        /// and the config, so a reader can unmarshal both from exactly that span.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Supplies the shared scratch stream os and the file-name suffix used for the fallback path.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private SortedDictionary<ushort, PurifyCfg> m_oMapCfg = new SortedDictionary<ushort, PurifyCfg>();
    /// <summary>
    /// The name passed to Load. Fallback paths are built from it.
    /// </summary>
    private string m_strFileName;
    /// <summary>
    /// Whichever path last loaded successfully. CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. After that, _RealLoad returns true at once and nothing is
    /// read again.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened while the header is parsed and kept open so _ReadLoadByKey can seek into it later.
    /// UnInit or a completed full binary load closes it.
    /// </summary>
    private FileStream m_oFileStream = null;
    /// <summary>
    /// Stays null until a header has been fully parsed. Once set, _RealLoadTableAbstract returns
    /// true without touching the file.
    /// </summary>
    private PurifyTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Parses only the binary header, trying the plain file name first and then a name with the
    /// table manager's suffix inserted.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this._RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFilePath = "";

        // With suffix "tw": "purify.txt.bytes" steps back past ".bytes" to the earlier dot and
        // gives "purify_tw.txt.bytes". "purify.bytes" has no earlier dot and gives
        // "purify_tw.bytes". "purify" gives "purify_tw".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }

            strRealFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }


        if (this._RealLoadTableAbstract(strRealFilePath))
        {
            m_strRealFileName = strRealFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Does a full load using the same two-step naming fallback as _LoadTableAbstract, recording
    /// the path that worked.
    /// </summary>
    public bool RealLoad()
    {
        if (this._RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFilePath = "";

        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }

            strRealFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }


        if (this._RealLoad(strRealFilePath))
        {
            m_strRealFileName = strRealFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until a header has been loaded. Total is the number of keys in the header and
    /// Loaded is how many records are in memory, which can be fewer after on-demand reads.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if( HasTableAbstract )
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }

    /// <summary>
    /// Loads every record from one path. The text or binary choice is fixed by the flag given to
    /// Load.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
            return false;

        if (m_bIsTabFile == false)
        {
            if (!HasTableAbstract)
            {
                // The scratch stream belongs to the table manager and may still hold data from
                // another use, so it is cleared before reading.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;

                try
                {
                    os.UnMarshal(this.m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {

               
                    // Opens the file, parses the header and leaves the stream open for the body
                    // read below.
                    if (!this._RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The body runs from the begin offset to the end of the file, so it is read in
                    // a single call.
                    uint dwTotalReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwTotalReadSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwTotalReadSize) != dwTotalReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PurifyTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // The body is a sequence of (key, config) pairs up to the stream end. Keys
                    // already in the map, such as records fetched on demand earlier, keep their
                    // existing entry.
                    while (!os.eos())
                    {
                    	ushort wID = 0;
                        PurifyCfg oCfg = new PurifyCfg();
                        os.UnMarshal(ref wID);
                        os.UnMarshal(oCfg);
                        if (!m_oMapCfg.ContainsKey(wID))
                        {
                            m_oMapCfg.Add(wID, oCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once the full body is in memory. The parsed header stays in
            // m_oTableAbstract.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Text path. An empty or unread file counts as a failure rather than an empty table.
        string strFileContents = m_pFileReader.ReadFile(strFileName);
        if (strFileContents == null || strFileContents.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile txtTabFile = new TxtTabFile(false);
        if (!txtTabFile.LoadContent(strFileContents))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		// Key of the previous row's suit. A row with an empty key column adds its data to that
		// suit.
		ushort wLastKey = 0;
        for (int i = 0; i < txtTabFile.GetRowCount(); i++)
        {
			string strKey_;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "EnchantSuitNumber", "", out strKey_);
            ushort key = 0;
            txtTabFile.GetUInt16(i, "EnchantSuitNumber", 0, out key);
			// An empty key on the very first row is taken as an empty table and counts as success.
			if( strKey_ == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
            PurifyCfg oCfg = null;
			// A new suit starts on the first row or when a non-empty key differs from the previous
			// row's. For keys 5, "", 5, 7, rows 0 to 2 all fill suit 5 and row 3 starts suit 7.
			// For 5, 7, 5, the third row finds 5 already present and the load fails.
			if (strKey_ != "" && wLastKey != key || i == 0)
            {
                oCfg = this._GetPurifyCfg(key);
                if (oCfg != null)
                {
                    // The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                oCfg = new PurifyCfg();
                oCfg.m_wEnchantSuitNumber = key;
                m_oMapCfg[oCfg.m_wEnchantSuitNumber] = oCfg;
            }
            else
            {
                key = wLastKey;
            }
			// Looks the config up again so that rows continuing a suit write into the existing
			// entry.
			oCfg = this._GetPurifyCfg(key);


            bool bReadAll = false;
			PurifyStructCfg st = new PurifyStructCfg();
            string strKungfuPos;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "KungfuPos", "", out strKungfuPos);
            // Rows with an empty KungfuPos add no entry but still carry the suit key forward.
            bReadAll = strKungfuPos != "";

            if (bReadAll)
            {
            	if (strKungfuPos == "")
                    strKungfuPos = "EKungfuPos.KUNGFU_POS_NONE";
                // If the name does not parse, the exception is swallowed and the field keeps its
                // default value.
                try
                {
                    st.m_eKungfuPos = (EKungfuPos)Enum.Parse(typeof(EKungfuPos), strKungfuPos);
                }
                catch (Exception)
                {
                }

                string strQuality;
                txtTabFile.GetUtf16StringWithoutEmpty(i, "Quality", "", out strQuality);
            	if (strQuality == "")
                    strQuality = "EQuality.QUALITY_NONE";
                // Same as above: a quality name that does not parse leaves the default.
                try
                {
                    st.m_eQuality = (EQuality)Enum.Parse(typeof(EQuality), strQuality);
                }
                catch (Exception)
                {
                }

                // Missing numeric columns fall back to 0. The NeededEnchantValue column fills
                // m_dwNeededPurifyValue.
                txtTabFile.GetUInt32(i, "NeededEnchantValue", 0, out st.m_dwNeededPurifyValue);
                txtTabFile.GetInt32(i, "MaxHP", 0, out st.m_nMaxHP);
                txtTabFile.GetInt32(i, "PhysicsAttack", 0, out st.m_nPhysicsAttack);
                txtTabFile.GetInt32(i, "PhysicsDefence", 0, out st.m_nPhysicsDefence);
                txtTabFile.GetInt32(i, "MagicalAttack", 0, out st.m_nMagicalAttack);
                txtTabFile.GetInt32(i, "MagicalDefence", 0, out st.m_nMagicalDefence);
                txtTabFile.GetInt32(i, "MortalRate", 0, out st.m_nMortalRate);
                txtTabFile.GetInt32(i, "MortalResistRate", 0, out st.m_nMortalResistRate);
                txtTabFile.GetInt32(i, "MortalAmplify", 0, out st.m_nMortalAmplify);
                txtTabFile.GetInt32(i, "MortalReduction", 0, out st.m_nMortalReduction);
                txtTabFile.GetInt32(i, "DashRate", 0, out st.m_nDashRate);
                txtTabFile.GetInt32(i, "DashReduction", 0, out st.m_nDashReduction);
                txtTabFile.GetInt32(i, "DamageResist", 0, out st.m_nDamageResist);
                txtTabFile.GetInt32(i, "DamageStrike", 0, out st.m_nDamageStrike);
                txtTabFile.GetInt32(i, "EnchantCost", 0, out st.m_nEnchantCost);
				txtTabFile.GetUInt16(i, "HeroLevel", 0, out st.m_wHeroLevel);
                oCfg.m_oPurifyVector.Add(st);
            }
			// Remembers this row's suit for the next row's continuation check.
			wLastKey = oCfg.m_wEnchantSuitNumber;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the inputs unless bRealLoad is set. Otherwise loading waits until GetPurifyCfg,
    /// GetCount or GetAllPurifyCfg first needs the data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad ? this.RealLoad() : true;
    }

    /// <summary>
    /// Converts a text table into a .bytes file, so it refuses when the source is binary. The
    /// layout written follows HasTableAbstract.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(os.Data(), 0, (int)os.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            PurifyTableAbstract stAllContext = new PurifyTableAbstract();
            COctetsStream osBody = m_oTableMgr.os;
            osBody.Clear();

            FileStream fs_data = null;
            #region Body
            {
                // Records are written in ascending key order because the map is sorted. Each
                // offset is measured from the start of the body, and each size includes the key.
                foreach (var pair in m_oMapCfg)
                {
                    TableAbstractOffsetInfo inf = new TableAbstractOffsetInfo();
                    inf.m_dwOffset = osBody.Size();
                    osBody.Marshal(pair.Key);
                    osBody.Marshal(pair.Value);
                    inf.m_dwSize = osBody.Size() - inf.m_dwOffset;
                    stAllContext.m_oMapKey2OffsetInfo[pair.Key] = inf;
                }
            }

            #endregion

            #region Save
            {
                // Header layout: a uint holding the length of what follows it, a uint holding the
                // body start, then one (key, offset, size) entry per record.
                COctetsStream osHead = new COctetsStream();
                {
                    UInt32 uTemp = 0;
                    osHead.Marshal(uTemp);

                    uint dwMarkPosition = osHead.Size();
                    osHead.Marshal(uTemp);



                    foreach (var pair in stAllContext.m_oMapKey2OffsetInfo)
                    {
                        osHead.Marshal(pair.Key);
                        osHead.Marshal(pair.Value.m_dwOffset);
                        osHead.Marshal(pair.Value.m_dwSize);
                    }
                    // Both uints are first written as placeholders and patched here. With a
                    // 30-byte entry list the header is 38 bytes, so position 0 gets 34 and
                    // position 4 gets 38.
                    osHead.Set(dwMarkPosition - 4, osHead.Size() - dwMarkPosition);
                    osHead.Set(dwMarkPosition, osHead.Size());
                    // The body is appended right after the header, so the body start equals the
                    // header size.
                    osHead.PushBack(osBody.Data(), osBody.Size());

                    fs_data = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs_data.Write(osHead.Data(), 0, (int)osHead.Size());
                    fs_data.Flush();
                    fs_data.Close();
                }
            }
            #endregion
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry first. For binary files with a header, it reads only the requested
    /// record and only if the header lists the key. Otherwise it does one full load. Returns null
    /// when the key is absent or loading fails.
    /// </summary>
    public PurifyCfg GetPurifyCfg(ushort key)
    {
        PurifyCfg oCfg = null;

        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
        }

        if (HasTableAbstract && m_bIsTabFile == false)
        {
            if (this._LoadTableAbstract() == false)
            {
                return null;
            }

            TableAbstractOffsetInfo nfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out nfo) == false)
            {
                return null;
            }
            // The return value is ignored here; the map lookup below decides the result.
            this._ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (m_bRealLoad == false)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Looks only in memory and never triggers a load. The text parser uses it to detect repeated
    /// keys.
    /// </summary>
    private PurifyCfg _GetPurifyCfg(ushort key)
    {
        PurifyCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }

        return oCfg;
    }

    /// <summary>
    /// Forces a full load and returns the internal dictionary itself, so any change a caller makes
    /// changes the table.
    /// </summary>
    public SortedDictionary<ushort, PurifyCfg> GetAllPurifyCfg()
    {
        if (!m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// For binary files with a header, counts keys from the index without reading any records.
    /// Otherwise it counts after a full load.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && m_bIsTabFile == false)
        {
            if (this._LoadTableAbstract() == false)
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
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
    /// Reads one record's span, key followed by config, through the stream left open when the
    /// header was parsed. It needs that stream still open and the header already loaded.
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
        TableAbstractOffsetInfo nfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out nfo) == false)
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(nfo.m_dwSize);
            // The file position is the body start plus the record's offset within the body.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + nfo.m_dwOffset), os.Data(), 0, (int)nfo.m_dwSize) != nfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PurifyTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            PurifyCfg oCfg = new PurifyCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false for text sources or when the header layout is off, so callers fall back to
    /// other paths.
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
            return false;
        try
        {
            //  清空临时队列.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            //  打开配置文件流.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }


			//  header从文件顶部开始.
            uint offset = 0;
            PurifyTableAbstract stAllContext = new PurifyTableAbstract();
			
			//  读header整体长度.
			os.Clear();
            // The first 4 bytes give the length of the rest of the header, not counting those 4
            // bytes.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("PurifyTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			
            UInt32 uAllLen = 0;
            os.UnMarshal(ref uAllLen);
			
			//  读header整体数据.
            os.Clear();
            os.Resize(uAllLen);
            // The header data starts right after that length prefix.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offset + 4, os.Data(), 0, (int)uAllLen) != uAllLen)
            {
                CLogProcessor.Instance().LOG_CRI("PurifyTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
			
			//  加载header.
            os.UnMarshal(ref stAllContext.m_dwBeginDataOffset);
            // Index entries continue to the end of the header data. A repeated key makes Add
            // throw, which is caught below and reported as a failure.
            while (!os.eos())
            {
            	ushort key = 0;
                TableAbstractOffsetInfo nfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref nfo.m_dwOffset);
                os.UnMarshal(ref nfo.m_dwSize);
                stAllContext.m_oMapKey2OffsetInfo.Add(key, nfo);
            }

            // Assigned only after the whole header has parsed, so a partial index is never cached.
            m_oTableAbstract = stAllContext;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream that was kept open for per-key reads, through the same reader that opened
    /// it.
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
    /// Stays null until a header has been loaded.
    /// </summary>
    public PurifyTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
