/*
 * Holds skill unlock configurations keyed by hero ID, filled either by parsing a tab-separated
 * text table or by unmarshalling a binary octets file, and can write a parsed text table back out
 * as that binary file. Load only records the source and may defer reading, and the getters trigger
 * loading on first use. With the static HasTableAbstract set, the binary file begins with an index
 * of key, offset and size, so single records can be read on demand from a file stream kept open
 * until UnInit. Binary reads reuse the table manager's shared COctetsStream, clearing it before
 * each use.
 */
using System;
using System.Collections.Generic;
using System.IO;

using OBBENOR;

public class SkillUnlockTable
{

    /// <summary>
    /// Index parsed from the head of a binary file: for each key, where its marshalled record sits
    /// relative to m_dwBeginDataOffset and how many bytes it takes.
    /// </summary>
    public class SkillUnlockTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;    //跳过摘要部分的offset
        /// <summary>
        /// Sorted, so keys are always written and read in ascending order.
        /// </summary>
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Cache of configs keyed by hero ID; in indexed mode it holds only the records fetched so far.
    /// </summary>
    SortedDictionary<UInt32, SkillUnlockCfg > m_oMapCfg = new SortedDictionary<UInt32, SkillUnlockCfg >();

    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// Whichever name actually loaded, the given one or the suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds, after which _RealLoad returns at once.
    /// </summary>
    bool m_bRealLoad = false;
    bool m_bIsTabFile = true;

    IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read from it later.
    /// </summary>
    System.IO.FileStream m_oFileStream = null;

    SkillUnlockTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it switches the binary layout for every table instance at once; the writer and
    /// the readers must agree on it.
    /// </summary>
    public static bool HasTableAbstract = true;
    /// <summary>
    /// Tries the configured name first, then the same name with "_" plus the table manager's suffix
    /// inserted before the extension.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            // When the last extension is "bytes", the suffix goes before the previous dot: with
            // suffix sfx, "a.txt.bytes" becomes "a_sfx.txt.bytes", "a.bytes" becomes
            // "a_sfx.bytes", and a name with no dot becomes "a_sfx".
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                    i = j;
            }
            strFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;

    }
    /// <summary>
    /// Uses the same fallback naming as _LoadTableAbstract, but performs a full load of every
    /// record.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                    i = j;
            }
            strFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reports nothing until the binary index has been read, so tables loaded from text never
    /// appear; Total is the index size and Loaded the number of cached records.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Loads the whole table from strFileName as a single marshalled map, an indexed binary file,
    /// or a tab-separated text file.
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
                // Without an index the file is one marshalled SortedDictionary, decoded in a
                // single call.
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
                    CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Also opens m_oFileStream; an index that is already loaded is reused as is.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    int dwFileBeginOffset = (int)m_oTableAbstract.m_dwBeginDataOffset;

                    // Everything from the data start to the end of the file is read at once, then
                    // key and record pairs are decoded until the stream is exhausted.
                    UInt32 dwFileReadSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwFileReadSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, dwFileBeginOffset, os.Data(), 0, (int)dwFileReadSize) != dwFileReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("SkillUnlockTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        // Keys already cached, including records fetched earlier by
                        // _ReadLoadByKey, keep their entry, and later duplicates in the file are
                        // dropped.
                        UInt32 u32Key = 0;
                        SkillUnlockCfg cTmpPBCfg = new SkillUnlockCfg();
                        os.UnMarshal(ref u32Key);
                        os.UnMarshal(cTmpPBCfg);
                        //从文件中获取Key
                        if (!m_oMapCfg.ContainsKey(u32Key))
                            m_oMapCfg.Add(u32Key, cTmpPBCfg);
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load the stream is no longer needed for per-key reads.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        // On the text path, an unreadable or empty file counts as failure, not as an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
            return false;

        TxtTabFile reader = new TxtTabFile(false);

        if (!reader.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        UInt32 u32CurPreKey = 0;

        // Rows are grouped by hero: a row whose HeroID is empty or equals the previous row's
        // continues that hero, so one hero can span several rows, each adding at most one unlock
        // entry.
        for (int iRow = 0; iRow < reader.GetRowCount(); ++iRow)
        {
            string strTmp; reader.GetUtf16StringWithoutEmpty(iRow, "HeroID", "", out strTmp);
            UInt32 u32CurKey = 0; reader.GetUInt32(iRow, "HeroID", 0, out u32CurKey);
            // An empty HeroID on the first row marks an empty table and ends loading successfully.
            if (strTmp == "" && iRow == 0)
            {
                //终止行，返回。
                m_bRealLoad = true;
                return true;
            }

            SkillUnlockCfg pCfg = null;
            // && binds tighter than ||, so the first row always starts a hero, even when its
            // HeroID parses to 0. A hero ID that reappears after a different hero is rejected as a
            // duplicate.
            if (strTmp != "" && u32CurPreKey != u32CurKey || iRow == 0)
            {
                if (_GetSkillUnlockCfg(u32CurKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::Load, Error in line {0}, Key '{1}' already exists!", (iRow + 3), u32CurKey);
                    return false;
                }

                pCfg = new SkillUnlockCfg();
                pCfg.m_dwHeroID = u32CurKey;
                m_oMapCfg[pCfg.m_dwHeroID] = pCfg;
            }
            else
                u32CurKey = u32CurPreKey;

            // Looked up again so that continuation rows reach the previous hero's config.
            pCfg = _GetSkillUnlockCfg(u32CurKey);

            bool bKeyIsExist;
            // SkillUnlockMap.first
            bKeyIsExist = false;
            UInt16 u16SkillUnlockMapFirst = 0;
			{
				string strKeyIsExist;
				reader.GetUtf16StringWithoutEmpty(iRow, "SkillUnlockMap.first", "", out strKeyIsExist);
				// A row with an empty SkillUnlockMap.first adds no entry and only keeps the hero
				// grouping.
				bKeyIsExist = strKeyIsExist != "";
			}
			if (bKeyIsExist)
            { 
                reader.GetUInt16(iRow, "SkillUnlockMap.first", 0, out u16SkillUnlockMapFirst); 
            }

            SkillUnlockData stemp;
            if (bKeyIsExist)
            {
		// SkillUnlockMap.second
		stemp = new SkillUnlockData();
		reader.GetUInt32(iRow, "SkillUnlockMap.second.SkillGroupID1", 0, out stemp.m_dwSkillGroupID1);
		reader.GetUInt32(iRow, "SkillUnlockMap.second.SkillGroupID2", 0, out stemp.m_dwSkillGroupID2);
		reader.GetUInt32(iRow, "SkillUnlockMap.second.SkillGroupID3", 0, out stemp.m_dwSkillGroupID3);
		// Keyed by the u16 value, so a repeated key within one hero overwrites the earlier entry.
		pCfg.m_oSkillUnlockMap[u16SkillUnlockMapFirst] = stemp;
            }

            u32CurPreKey = pCfg.m_dwHeroID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the source settings; with bRealLoad false it returns true without touching the
    /// file.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Only a table loaded from text can be converted; the output goes to the real file name plus
    /// ".bytes", replacing any existing file.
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

            System.IO.FileStream file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            SkillUnlockTableAbstract stTableAbstract = new SkillUnlockTableAbstract();
            COctetsStream osValues = m_oTableMgr.os;
            osValues.Clear();
            System.IO.FileStream file = null;
            // Records are marshalled back to back, and each offset is the value stream's size
            // before that record, so offsets are relative to the start of the data section.
            foreach (KeyValuePair<UInt32, SkillUnlockCfg > stItem in m_oMapCfg)
            {
                TableAbstractOffsetInfo stOffsetInfo = new TableAbstractOffsetInfo();
                stOffsetInfo.m_dwOffset = osValues.Size();
                osValues.Marshal(stItem.Key);
                osValues.Marshal(stItem.Value);
                stOffsetInfo.m_dwSize = osValues.Size() - stOffsetInfo.m_dwOffset;
                stTableAbstract.m_oMapKey2OffsetInfo[stItem.Key] = stOffsetInfo;
            }
            // A separate stream holds the header because osValues already occupies the shared one.
            COctetsStream os = new COctetsStream();
            {
                { UInt32 u32BeginDataOffset = 0; os.Marshal(u32BeginDataOffset); }
                {
                    // Layout: a UInt32 index size at position 0, then the data start offset, then
                    // a key, offset and size triple per record, then the records.
                    UInt32 u32BeginOffset = os.Size();
                    //写入Key->OffsetInfo
                    {
                        UInt32 u32BeginDataOffset = 0;
                        os.Marshal(u32BeginDataOffset);
                        foreach (KeyValuePair<UInt32, TableAbstractOffsetInfo> stItem in stTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(stItem.Key);
                            os.Marshal(stItem.Value.m_dwOffset);
                            os.Marshal(stItem.Value.m_dwSize);
                        }
                        // Backfills position 0 with the byte count from position 4 onward, which
                        // _RealLoadTableAbstract reads first; if each UInt32 takes four bytes, two
                        // records give 4 + 2 * 12 = 28.
                        os.Set(u32BeginOffset - 4, os.Size() - u32BeginOffset);//修正_BeginDataOffset

                        // Backfills the data start as an absolute file offset; in the two-record
                        // example it is 32, the 28-byte index plus the 4-byte size before it.
                        os.Set(u32BeginOffset, os.Size());
                        //写入具体数据
                        os.PushBack(osValues.Data(), osValues.Size());

                        file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        file.Write(os.Data(), 0, (int)os.Size());
                        file.Flush();
                        file.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry when present. Otherwise text tables and unindexed binaries are loaded
    /// in full, while indexed binaries load the index and then only this record; null if the key is
    /// absent or loading fails.
    /// </summary>
    public SkillUnlockCfg GetSkillUnlockCfg(UInt32 key)
    {
        SkillUnlockCfg value = null;
        if (m_oMapCfg.TryGetValue(key, out value))
        {
            if (value != null)
                return value;
        }

        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            //针对生成的，加载key
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo stOffsetInfo = null;
            // Keys missing from the index return null without reading the data section.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out stOffsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }
    private SkillUnlockCfg _GetSkillUnlockCfg(UInt32 key)
    {
        SkillUnlockCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
            return null;
        return value;
    }

    /// <summary>
    /// Forces a full load, which in indexed mode decodes every record, and returns the cache
    /// dictionary itself.
    /// </summary>
    public SortedDictionary<UInt32, SkillUnlockCfg > GetAllSkillUnlockCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// For indexed binaries the count comes from the index, so no record has to be decoded.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }
    /// <summary>
    /// Reads one record from m_oFileStream at m_dwBeginDataOffset plus the record's offset and
    /// decodes the key stored before the config. The index, and with it the stream, must already be
    /// loaded.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo stOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out stOffsetInfo))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(stOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + stOffsetInfo.m_dwOffset), os.Data(), 0, (int)stOffsetInfo.m_dwSize) != stOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            SkillUnlockCfg cTmpPBCfg = new SkillUnlockCfg();
            // oKey is overwritten with the key stored in the file, and that value becomes the
            // cache key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cTmpPBCfg);
            m_oMapCfg.Add(oKey, cTmpPBCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the index once and caches it; fails at once in text mode, with HasTableAbstract off,
    /// or for an empty path.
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

            // Kept in m_oFileStream for later per-key reads until _RealLoad or UnInit closes it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            int dwFileBeginOffset = 0;
            
            SkillUnlockTableAbstract pTableAbstract = new SkillUnlockTableAbstract();

            os.Clear();

            os.Resize(4);

            if (m_pFileReader.ReadFile(m_oFileStream, dwFileBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 _dwOctetsSize = 0;
            // The first four bytes give the length of the index block that follows.
            os.UnMarshal(ref _dwOctetsSize);

            os.Clear();
            os.Resize(_dwOctetsSize);
            dwFileBeginOffset += 4;
            if (m_pFileReader.ReadFile(m_oFileStream, dwFileBeginOffset, os.Data(), 0, (int)_dwOctetsSize) != _dwOctetsSize)
            {
                CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // This data start is absolute from the beginning of the file, unlike the per-record
            // offsets.
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);//读取_BeginDataOffset(真实数据定义的偏移)

            //读取Key->OffsetInfo
            while (!os.eos())
            {
                UInt32 u32Key = 0;
                TableAbstractOffsetInfo stOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref u32Key);
                os.UnMarshal(ref stOffsetInfo.m_dwOffset);
                os.UnMarshal(ref stOffsetInfo.m_dwSize);
                // Add throws on a repeated key, which the catch turns into a failed load.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(u32Key, stOffsetInfo);
            }

            // Assigned only after the whole index has been parsed, so a failure leaves
            // m_oTableAbstract null and a later call tries again.
            m_oTableAbstract = pTableAbstract;

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SkillUnlockTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept for indexed reads, if any, through the same reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public SkillUnlockTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
};
