/*
 * Loads elite match kill rewards keyed by match type; each record holds a mail title, template and
 * sender plus a map from rank to drop ID. Input is either a tab-separated text file or a binary
 * .bytes file, and the binary form may begin with a table abstract giving each key's offset and
 * size so single records can be read on demand through a file stream kept open after the abstract
 * is read. Load only stores settings; the real read happens in RealLoad or lazily in the getters,
 * trying the given name first and then a suffixed one. CreateOctetsFile writes a loaded text table
 * out in binary form. Every read and write borrows the table manager's octets stream as scratch
 * space and clears it before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class EliteMatchKillReward
{
    /// <summary>
    /// Index read from the front of a binary file: where record data starts, and for each key the
    /// offset and size of its record, counted from that data start rather than from the file start.
    /// </summary>
    public class EliteMatchKillRewardAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
    }


    /// <summary>
    /// Supplies the shared scratch stream and the file name suffix used for the fallback name.
    /// </summary>
    CTableMgr m_oTableMgr = null;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded; CreateOctetsFile appends ".bytes" to it for its output.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Loaded records; in abstract mode it fills one key at a time, so it can hold fewer entries
    /// than the file.
    /// </summary>
    SortedDictionary<EEliteMatchType, EliteMatchRankReward> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRankReward>();
    /// <summary>
    /// Set only after a full load succeeds, after which _RealLoad returns true at once without
    /// rereading.
    /// </summary>
    bool m_bRealLoad = false;
    bool m_bIsTabFile = false;
    IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can seek into it later.
    /// </summary>
    FileStream m_oFileStream = null;
    EliteMatchKillRewardAbstract m_oTableAbstract = null;

    /// <summary>
    /// Same two-name fallback as RealLoad, but reads only the abstract; because
    /// _RealLoadTableAbstract returns true once an abstract exists, the first name that succeeds
    /// stays fixed.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int nExtDot = m_strFileName.LastIndexOf('.');
        if (nExtDot >= 0)
        {
            if (m_strFileName.Substring(nExtDot + 1) == "bytes")
            {
                int nExtDot2 = m_strFileName.Substring(0, nExtDot).LastIndexOf('.');
                if (nExtDot2 >= 0)
                {
                    nExtDot = nExtDot2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nExtDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtDot);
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
    /// Tries the configured name, then the suffixed one, and records whichever loaded in
    /// m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        // Example with suffix "en": "Reward.txt.bytes" becomes "Reward_en.txt.bytes" because a
        // trailing "bytes" moves the cut to the previous dot, "Reward.txt" becomes
        // "Reward_en.txt", and "Reward" with no dot becomes "Reward_en".
        int nExtDot = m_strFileName.LastIndexOf('.');
        if (nExtDot >= 0)
        {
            if (m_strFileName.Substring(nExtDot + 1) == "bytes")
            {
                int nExtDot2 = m_strFileName.Substring(0, nExtDot).LastIndexOf('.');
                if (nExtDot2 >= 0)
                {
                    nExtDot = nExtDot2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nExtDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtDot);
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
    /// Writes nothing until an abstract has been read; Total is the key count in the abstract,
    /// Loaded is how many records are in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
    }

    /// <summary>
    /// Fills m_oMapCfg from one file name; three paths: whole binary map, binary with abstract, or
    /// tab text.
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
            // Without an abstract the file is one marshalled map, so a single UnMarshal call fills
            // everything.
            if (!HasTableAbstract)
            {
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
                    CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Also opens m_oFileStream, which the bulk read below depends on.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data, stored as back-to-back key/value
                    // pairs.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchKillRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!os.eos())
                    {
                        EEliteMatchType eKey = EEliteMatchType.Group1;
                        EliteMatchRankReward emValue = new EliteMatchRankReward();
                        os.UnMarshal(ref eKey);
                        os.UnMarshal(emValue);
                        // Keys already fetched one by one through _ReadLoadByKey are kept, and the
                        // copy read here is dropped.
                        if (!m_oMapCfg.ContainsKey(eKey))
                        {
                            m_oMapCfg.Add(eKey, emValue);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load the stream is no longer needed for per-key reads.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        string strTabFileContent = m_pFileReader.ReadFile(strFileName);
        // An unreadable or empty file counts as failure, not as an empty table.
        if (strTabFileContent == null || strTabFileContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strTabFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Rows with an empty MatchType belong to the group above, so the last group's type is
        // carried across iterations.
        EEliteMatchType eLastRowType = EEliteMatchType.Group1;
        for (int rowIndex = 0; rowIndex < oTabFile.GetRowCount(); rowIndex++)
        {
            string strRowType;
            oTabFile.GetUtf16StringWithoutEmpty(rowIndex, "MatchType", "", out strRowType);
            EEliteMatchType eThisRowType = EEliteMatchType.Group1;
            if (strRowType != "")
            {
                try
                {
                    // A value that does not parse is ignored and the row is treated as Group1.
                    eThisRowType = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), strRowType);
                }
                catch (System.Exception)
                {
                }
            }
            // An empty MatchType on the first row means there are no groups; this counts as a
            // successful empty load.
            if (strRowType == "" && rowIndex == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            EliteMatchRankReward emValue = null;
            // A new record starts on the first row or when a non-empty type differs from the last
            // one; a type repeated on the next row continues that group, e.g. rows Group1, "",
            // Group1 all feed one record.
            if ((strRowType != "" && eLastRowType != eThisRowType) || rowIndex == 0)
            {
                // A type that reappears after another group is reported as a duplicate and the
                // load fails.
                if (_GetEliteMatchRankReward(eThisRowType) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::Load, Error in line {0}, Key '{1}' already exists!", rowIndex + 3, eThisRowType);
                    return false;
                }
                emValue = new EliteMatchRankReward();
                emValue.m_eMatchType = eThisRowType;
                oTabFile.GetUtf16String(rowIndex, "MailTitle", "", out emValue.m_strMailTitle);
                oTabFile.GetUtf16String(rowIndex, "MailTemplate", "", out emValue.m_strMailTemplate);
                oTabFile.GetUtf16String(rowIndex, "MailSender", "", out emValue.m_strMailSender);

                m_oMapCfg[emValue.m_eMatchType] = emValue;
            }
            else
            {
                // Continuation row: reuse the previous group's key so its Rank/DropID lands in the
                // same record.
                eThisRowType = eLastRowType;//strRowType为空，用上一行的key
            }
            emValue = _GetEliteMatchRankReward(eThisRowType);

            bool haveRank = false;
            uint dwRank = 0;
            string strRank;
            oTabFile.GetUtf16StringWithoutEmpty(rowIndex, "Rank", "", out strRank);
            haveRank = strRank != "";
            // Rows without a Rank only open or continue a group; a repeated rank within a group
            // overwrites the earlier drop ID.
            if (haveRank)
            {
                oTabFile.GetUInt32(rowIndex, "Rank", 0, out dwRank);
                uint dwDropID = 0;
                oTabFile.GetUInt32(rowIndex, "DropID", 0, out dwDropID);

                emValue.m_oRewards[dwRank] = dwDropID;
            }

            eLastRowType = emValue.m_eMatchType;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; the first getter triggers the load. The file is
    /// treated as tab text unless bIsTabFile is false.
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

    //注：此接口只更新当前表，不主动更新表管理器的表摘要信息，请在外部维护
    public bool CreateOctetsFile()
    {
        // Only a text-loaded table can be converted, and it is fully loaded first.
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;

        // No abstract: the file is just the marshalled map, matching the first branch of
        // _RealLoad.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            EliteMatchKillRewardAbstract tableAbstract = new EliteMatchKillRewardAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            //写数据内容并记录偏移信息
            foreach (KeyValuePair<EEliteMatchType, EliteMatchRankReward> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                // Offsets are taken relative to the start of the data block, which is how
                // _ReadLoadByKey and the bulk loader read them back.
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = offsetInfo;
            }

            //重写文件,最前面先写Abstract的信息
            COctetsStream osAbstractFRONT = new COctetsStream();
            {
                // Two uint placeholders come first: the abstract's byte size, then the data start
                // offset.
                uint dwRefreshAbsBeginOffset = 0;//重写内容，前面需要写上表摘要的长度
                osAbstractFRONT.Marshal(dwRefreshAbsBeginOffset);

                {
                    uint dwBeginOffset = osAbstractFRONT.Size();
                    osAbstractFRONT.Marshal(dwRefreshAbsBeginOffset);
                    foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> kvp in tableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osAbstractFRONT.Marshal(kvp.Key);
                        osAbstractFRONT.Marshal(kvp.Value.m_dwOffset);
                        osAbstractFRONT.Marshal(kvp.Value.m_dwSize);
                    }

                    // The slot at 0 gets the header size minus its first 4 bytes, the amount
                    // _RealLoadTableAbstract reads after the size field; e.g. with 30 bytes of
                    // entries it becomes 34.
                    osAbstractFRONT.Set(dwBeginOffset - 4, osAbstractFRONT.Size() - dwBeginOffset); //写入 Map<key, info> 的长度
                    // The second slot gets the full header size, where the data begins; with 30
                    // bytes of entries it is 38.
                    osAbstractFRONT.Set(dwBeginOffset, osAbstractFRONT.Size()); //写入 表摘要的长度
                    // Record data follows the header directly, so its offsets need only the begin
                    // offset added.
                    osAbstractFRONT.PushBack(os.Data(), os.Size());
                    {
                        FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(osAbstractFRONT.Data(), 0, (int)osAbstractFRONT.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record, or else loads either everything or just this key from the abstract;
    /// null if the key is absent or loading fails.
    /// </summary>
    public EliteMatchRankReward GetEliteMatchRankReward(EEliteMatchType key)
    {
        EliteMatchRankReward value = null;
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        // Text files and files without an abstract cannot be read per key, so the whole table is
        // loaded.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }

            // The result is not checked; the lookup below simply finds nothing if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Looks only at what is already in memory and never triggers a load; used while parsing to
    /// detect duplicates.
    /// </summary>
    EliteMatchRankReward _GetEliteMatchRankReward(EEliteMatchType key)
    {
        EliteMatchRankReward value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Returns the live map, not a copy; callers that change it change the loaded table.
    /// </summary>
    public SortedDictionary<EEliteMatchType, EliteMatchRankReward> GetAllEliteMatchRankReward()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In abstract mode this counts keys in the file's index, not records loaded so far.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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
    /// Reads one record using the abstract's offset and size; needs m_oFileStream to still be open
    /// from _RealLoadTableAbstract.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, EEliteMatchType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Already loaded counts as success, which also avoids Add throwing on a duplicate key.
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
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Resize(offsetInfo.m_dwSize);

                // The file position is the data start plus the record's relative offset.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                    return false;
                }

                EliteMatchRankReward emValue = new EliteMatchRankReward();

                // Each record stores its own key ahead of the value, so the key is read again to
                // move past it.
                os.UnMarshal(ref oKey);
                os.UnMarshal(emValue);
                m_oMapCfg.Add(oKey, emValue);
            }

        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the header only once per instance and keeps the file open; text files and tables
    /// without an abstract are rejected.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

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
                return false;

            uint dwPrgBeginOffset = 0;
            EliteMatchKillRewardAbstract tableAbstract = new EliteMatchKillRewardAbstract();
            os.Clear();
            // The first 4 bytes hold the byte size of the rest of the header.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPrgBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwTableAbstractByteSize = 0;
            os.UnMarshal(ref dwTableAbstractByteSize);

            os.Clear();
            os.Resize(dwTableAbstractByteSize);
            // The header body starts right after that size field.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPrgBeginOffset + 4, os.Data(), 0, (int)dwTableAbstractByteSize) != dwTableAbstractByteSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The data start offset comes first, followed by (key, offset, size) triples until the
            // header is used up.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                EEliteMatchType eKey = EEliteMatchType.Group1;
                TableAbstractOffsetInfo offSetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref eKey);
                os.UnMarshal(ref offSetInfo.m_dwOffset);
                os.UnMarshal(ref offSetInfo.m_dwSize);
                tableAbstract.m_oMapKey2OffsetInfo.Add(eKey, offSetInfo);
            }
            // Assigned only after the whole header parses, so a failed read leaves no partial
            // abstract behind.
            m_oTableAbstract = tableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream that was kept open for per-key reads.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EliteMatchKillRewardAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Static, so one setting chooses the binary layout for every instance; it must match how the
    /// files were written.
    /// </summary>
    public static bool HasTableAbstract = false;
}
