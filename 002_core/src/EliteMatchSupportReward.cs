/*
 * Loads the elite-match support reward table, which maps each EEliteMatchType to an
 * EliteMatchRankReward, from either a tab-separated text file or a binary octets file. Load stores
 * the reader, the file name and the format flag; RealLoad fills m_oMapCfg, either at once or later
 * from the getters, and tries the given name before a suffixed variant. When the static
 * HasTableAbstract switch is on and the source is binary, the file begins with a key-to-offset
 * index. _RealLoadTableAbstract reads that index and keeps the file stream open, so
 * GetEliteMatchRankReward can decode single records on demand through _ReadLoadByKey.
 * CreateOctetsFile turns a loaded text table into either binary layout, and UnInit closes the kept
 * stream.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

/// <summary>
/// 集气助威奖励
/// </summary>
public class EliteMatchSupportReward
{
    /// <summary>
    /// Supplies the scratch stream os, which every load and write step clears before use, and the
    /// suffix used for fallback file names.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded: m_strFileName or its suffixed variant. CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg, after which _RealLoad returns true at once; it
    /// stays false while index mode loads records one at a time.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept for per-key reads; closed by _RealLoad after a
    /// full indexed load, or by UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private EliteMatchSupportRewardAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so it switches index mode for every instance at once; it only has an effect for
    /// binary sources.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Uses the same two-name fallback as RealLoad but reads only the index; once an index is
    /// cached, the first call succeeds and the suffixed name is not tried.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this._RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strAddFileName = "";
        {
            // For "Reward.txt.bytes" with suffix S, the last dot precedes "bytes", so the cut
            // moves to the dot before "txt", giving "Reward_S.txt.bytes". "Reward.txt" gives
            // "Reward_S.txt", and "Reward" (no dot) falls to the else branch, giving "Reward_S".
            int nDotIndex = m_strFileName.LastIndexOf('.');
            if (nDotIndex >= 0)
            {
                if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
                {
                    int nNewDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                    if (nNewDotIndex >= 0)
                    {
                        nDotIndex = nNewDotIndex;
                    }
                }

                strAddFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
            }
            else
            {
                strAddFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }

        if (this._RealLoadTableAbstract(strAddFileName))
        {
            m_strRealFileName = strAddFileName;
            return true;
        }

        return false;
    }

    // 装载
    public bool RealLoad()
    {
        // The name is tried as given first; only a failed load builds the suffixed name, and
        // m_strRealFileName records whichever one succeeded.
        if(this._RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strAddFileName = "";
        {
            int nDotIndex = m_strFileName.LastIndexOf('.');
            if (nDotIndex >= 0)
            {
                if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
                {
                    int nNewDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                    if (nNewDotIndex >= 0)
                    {
                        nDotIndex = nNewDotIndex;
                    }
                }

                strAddFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
            }
            else
            {
                strAddFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }

        if (this._RealLoad(strAddFileName))
        {
            m_strRealFileName = strAddFileName;
            return true;
        }

        return false;
    }

    // 装载描述信息
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        // Nothing is written until an index has been loaded, so a full load without an index adds
        // no line.
        if(m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total is the number of index entries; Loaded is the number of records decoded so
            // far, which in index mode can be smaller.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Returns true at once after any earlier full load; an empty name fails. The branches below
    /// handle the plain binary, indexed binary and text formats.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;
        if (strFileName == "") return false;

        if (!m_bIsTabFile)
        {
            if(!HasTableAbstract)
            {
                // 装载Bytes格式

                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // A plain binary file is one marshalled map, exactly as CreateOctetsFile
                    // writes it when no index is used.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the header first, because m_dwBeginDataOffset gives where the record
                    // data starts.
                    if (!this._RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Reads everything after the header in one block. For example, a 500-byte file
                    // with a data offset of 40 reads 460 bytes starting at offset 40.
                    uint nReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(nReadSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nReadSize) != (int)nReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchSupportRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are key then value, back to back, until the stream ends; on a
                    // duplicate key the first record is kept.
                    while (!os.eos())
                    {
                        EEliteMatchType key = EEliteMatchType.Group1;
                        EliteMatchRankReward value = new EliteMatchRankReward();

                        os.UnMarshal(ref key);
                        os.UnMarshal(value);

                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // In index mode this closes the stream the index loader opened, since every record is
            // now in memory; the plain branch opens no stream here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }
        else
        {
            // 装载TXT表格式

            string strContext = m_pFileReader.ReadFile(strFileName);

            // A missing or empty text file is a failure, unlike a file whose first row has no
            // MatchType, which loads as an empty table.
            if (strContext == null || strContext.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile tabFile = new TxtTabFile(false);

            if (!tabFile.LoadContent(strContext))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            EEliteMatchType eLastMatchType = EEliteMatchType.Group1;

            for (int i = 0; i < tabFile.GetRowCount(); i++)
            {
                string strMatchType;

                // A blank MatchType marks a row that continues the previous type's group.
                tabFile.GetUtf16StringWithoutEmpty(i, "MatchType", "", out strMatchType);
                EEliteMatchType eMatchType = EEliteMatchType.Group1;
                if (strMatchType != "")
                {
                    // A name that does not parse leaves eMatchType at Group1 with no log.
                    try
                    {
                        eMatchType = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), strMatchType);
                    }
                    catch (Exception)
                    {

                    }
                }

                // An empty MatchType on the first row ends loading with an empty but loaded table.
                if (strMatchType == "" && i == 0)
                {
                    // 遍历为空时跳出
                    m_bRealLoad = true;
                    return true;
                }

                EliteMatchRankReward currentCfg = null;
                
                // This evaluates as (non-empty && differs from last) || first row. A row that
                // repeats the previous row's type joins that group; a type that reappears after
                // another group hits the duplicate error. Example: rows Group1/rank 1/drop 100,
                // blank/rank 2/drop 200, T/rank 1/drop 300 give Group1 {1:100, 2:200} and T
                // {1:300}.
                if (strMatchType != "" && eLastMatchType != eMatchType || i == 0)
                {
                    if (this._GetEliteMatchRankReward(eMatchType) != null)
                    {
                        // The reported line is the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::Load, Error in line {0}, Key '{1}' already exists!", i + 3, eMatchType);
                        return false;
                    }

                    currentCfg = new EliteMatchRankReward();
                    currentCfg.m_eMatchType = eMatchType;
                    // Mail fields are read only from the row that opens a group.
                    tabFile.GetUtf16String(i, "MailTitle", "", out currentCfg.m_strMailTitle);
                    tabFile.GetUtf16String(i, "MailTemplate", "", out currentCfg.m_strMailTemplate);
                    tabFile.GetUtf16String(i, "MailSender", "", out currentCfg.m_strMailSender);
                    m_oMapCfg[currentCfg.m_eMatchType] = currentCfg;
                }
                else
                {
                    eMatchType = eLastMatchType;
                }

                // The group is fetched from the map so that continuation rows add to the group
                // opened earlier.
                currentCfg = this._GetEliteMatchRankReward(eMatchType);

                bool bHasRank = false;
                uint dwRank = 0;

                string strRank;
                tabFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out strRank);
                bHasRank = strRank != "";

                // A row without a Rank adds no reward but still sets the current type for the next
                // row.
                if (bHasRank)
                {
                    tabFile.GetUInt32(i, "Rank", 0, out dwRank);

                    uint dwDropID = 0;
                    tabFile.GetUInt32(i, "DropID", 0, out dwDropID);

                    // A rank repeated inside one group overwrites the earlier drop ID.
                    currentCfg.m_oRewards[dwRank] = dwDropID;
                }

                eLastMatchType = currentCfg.m_eMatchType;
            }

            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// With bRealLoad false, only the parameters are stored, and the first getter call triggers the
    /// load.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // === 装载 ===
        return bRealLoad ? this.RealLoad() : true;
    }

    /// <summary>
    /// Only a text-sourced table can be converted, and it is loaded first if needed. The output
    /// file m_strRealFileName + ".bytes" is created or overwritten.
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

            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            EliteMatchSupportRewardAbstract tableAbstract = new EliteMatchSupportRewardAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            System.IO.FileStream fs = null;

            // The data segment is built first. Each record's offset is relative to the segment
            // start, and its size is its marshalled length; the SortedDictionary supplies keys in
            // order.
            foreach (KeyValuePair<EEliteMatchType, EliteMatchRankReward> oPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo offset = new TableAbstractOffsetInfo();
                offset.m_dwOffset = os.Size();
                os.Marshal(oPair.Key);
                os.Marshal(oPair.Value);
                offset.m_dwSize = os.Size() - offset.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[oPair.Key] = offset;
            }

            COctetsStream osAbstract = new COctetsStream();

            // Two uint placeholders are written, at offsets 0 and 4, and patched once the index
            // size is known.
            uint dwVersion = 0;
            osAbstract.Marshal(dwVersion);

            // After the index entries, offset 0 receives the header size minus 4 and offset 4
            // receives the full header size. With a 40-byte header, 36 goes at 0 and 40 at 4; the
            // reader then reads the 36 bytes after the first four and takes 40 as the data offset.
            uint nLastPoint = osAbstract.Size();
            osAbstract.Marshal(dwVersion);

            foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> oPair in tableAbstract.m_oMapKey2OffsetInfo)
            {
                osAbstract.Marshal(oPair.Key);
                osAbstract.Marshal(oPair.Value.m_dwOffset);
                osAbstract.Marshal(oPair.Value.m_dwSize);
            }

            // 填充数据段偏移
            osAbstract.Set(nLastPoint - 4, osAbstract.Size() - nLastPoint);
            // 填充当前版本头长度
            osAbstract.Set(nLastPoint, osAbstract.Size());

            // The data directly follows the header, so header size plus record offset gives a
            // record's file position.
            osAbstract.PushBack(os.Data(), os.Size());

            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    /// <summary>
    /// 查询_Key对象信息
    /// </summary>
    public EliteMatchRankReward GetEliteMatchRankReward(EEliteMatchType key)
    {
        EliteMatchRankReward value = null;
        // A cached non-null entry is returned without any file access.
        if (m_oMapCfg.TryGetValue(key, out value))
        {
            if (value != null)
            {
                return value;
            }
        }

        // Text sources and non-index binaries load the whole table, then the key is looked up.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // 装载Bytes格式
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // 装载Bytes_Abstract格式
            if (!this._LoadTableAbstract())
            {
                return null;
            }

            // A key missing from the index returns null without reading any record.
            TableAbstractOffsetInfo offset = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offset))
            {
                return null;
            }

            // The result is ignored; if the read fails the key stays absent and the lookup below
            // returns null.
            this._ReadLoadByKey(m_strRealFileName, key);
        }

        // 装载后查找
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    private EliteMatchRankReward _GetEliteMatchRankReward(EEliteMatchType key)
    {
        EliteMatchRankReward value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// Forces a full load in every mode, so in index mode all records are read. The caller gets the
    /// internal map itself, so changes to it affect later lookups.
    /// </summary>
    public SortedDictionary<EEliteMatchType, EliteMatchRankReward> GetAllEliteMatchRankReward()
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

    public uint GetCount()
    {
        // In index mode the count comes from the index entries, without decoding any record.
        if (!HasTableAbstract || m_bIsTabFile)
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
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Decodes a single record. It fails when no index is loaded or the key is not indexed, and
    /// returns true at once if the key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, EEliteMatchType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo offset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(offset.m_dwSize);
            // The file position is data offset plus record offset; with a data offset of 40,
            // record offset 12 and size 30, it reads bytes 52 to 81.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset.m_dwOffset), os.Data(), 0, (int)offset.m_dwSize) != offset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            EliteMatchRankReward value = new EliteMatchRankReward();
            // The key stored in the record is read back into oKey before the value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);

            m_oMapCfg.Add(oKey, value);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the cached index when present. It is loaded only for binary sources in index mode
    /// with a non-empty path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(m_oTableAbstract != null)
        {
            return true;
        }

        if(!HasTableAbstract)
        {
            // 不使用类型概要
            return false;
        }

        if(m_bIsTabFile)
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

            // After success the stream stays in m_oFileStream for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if(m_oFileStream == null)
            {
                return false;
            }
            
            uint nVersionOffset = 0;

            EliteMatchSupportRewardAbstract tableAbstract = new EliteMatchSupportRewardAbstract();

            #region Version

            os.Clear();

            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nVersionOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwCurVersionSize = 0;
            os.UnMarshal(ref dwCurVersionSize);

            os.Clear();

            os.Resize(dwCurVersionSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)nVersionOffset + 4, os.Data(), 0, (int)dwCurVersionSize) != dwCurVersionSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first uint of the header block is the data offset; the rest is a (key, offset,
            // size) triple for each record.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                EEliteMatchType key = EEliteMatchType.Group1;
                TableAbstractOffsetInfo offset = new TableAbstractOffsetInfo();

                os.UnMarshal(ref key);
                os.UnMarshal(ref offset.m_dwOffset);
                os.UnMarshal(ref offset.m_dwSize);

                // Add throws on a duplicate key, and the catch below turns that into a failed
                // load.
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offset);
            }
            #endregion

            m_oTableAbstract = tableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // The field is cleared after closing, so a second call does nothing.
        if(m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EliteMatchSupportRewardAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// The header index: where record data begins, and each key's offset and size within that data.
    /// </summary>
    public class EliteMatchSupportRewardAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Holds the full table, or only the records decoded so far in index mode; its key order fixes
    /// the record order CreateOctetsFile writes.
    /// </summary>
    private SortedDictionary<EEliteMatchType, EliteMatchRankReward> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRankReward>();
}
