/*
 * Loads a table of ClientRewards records keyed by uint, from either a tab-separated text file or a
 * binary octets file, into a sorted map. Load only stores settings, while RealLoad reads the whole
 * file, trying the given name first and then a name with the table manager's suffix inserted. When
 * the static HasTableAbstract flag is set and the file is binary, an index header mapping each key
 * to an offset and size is read first, and records are then read one at a time through a file
 * stream kept open between calls. CreateOctetsFile writes the loaded map back out as a .bytes
 * file, either as one plain blob or in that indexed layout. Every read and write step uses the
 * table manager's single shared os stream, clearing it before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using OBBENOR;

public class GuildClientRewards
{
    /// <summary>
    /// Source of the shared os stream and of the file-name suffix used in the fallback name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Whichever name actually loaded (plain or suffixed); CreateOctetsFile and the per-key reads
    /// use this name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Once true, _RealLoad returns at once, so the full table is read at most once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
    /// released by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private GuildClientRewardsAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so it switches every instance between whole-table loading and indexed per-key
    /// loading.
    /// </summary>
    public static bool HasTableAbstract = false;

    public class GuildClientRewardsAbstract
    {
        /// <summary>
        /// Byte position in the file where the record data starts; index offsets are relative to
        /// this position.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loads only the index header, using the same two-name fallback as RealLoad.
    /// </summary>
    bool _LoadTableAbstract()
    {
        // 先尝试使用原始名字读取一次, 失败后再尝试使用完整名字读取
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 为了解决各个大区的对应不上的问题，形成一个_s1，_s2但是基础文件内容是相同文件名的一部分
        string strRealFileName = "";
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                // For a name such as "a.txt.bytes" the dot before "txt" is used instead, so with
                // suffix "s1" the fallback becomes "a_s1.txt.bytes" rather than "a.txt_s1.bytes".
                int nStartIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nStartIndex >= 0)
                {
                    nDotIndex = nStartIndex;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
        }
        else
        {
            // A name with no dot just gets the suffix appended, e.g. "a" becomes "a_s1".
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
    /// Loads every record, with the same name fallback as _LoadTableAbstract; the name that
    /// succeeds is kept for later writes.
    /// </summary>
    public bool RealLoad()
    {
        // 先尝试使用原始名字读取一次, 失败后再尝试使用完整名字读取
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 为了解决各个大区的对应不上的问题，形成一个_s1，_s2但是基础文件内容是相同文件名的一部分
        string strRealFileName = "";
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                int nStartIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nStartIndex >= 0)
                {
                    nDotIndex = nStartIndex;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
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
    
    public void ProfileLoaded(StringBuilder sb)
    {
        // Reports nothing until an index header has been loaded.
        if (m_oTableAbstract == null)
            return;

        if (GuildClientRewards.HasTableAbstract)
        {
            // Total is the number of keys in the index, Loaded is how many records have been read
            // into memory so far, which shows how much lazy loading has happened.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            return;
        }
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }
    
    /// <summary>
    /// Holds both fully and partly loaded records; in indexed mode it fills up key by key.
    /// </summary>
    SortedDictionary<uint, ClientRewards> m_oMapCfg = new SortedDictionary<uint, ClientRewards>();

    /// <summary>
    /// Reads the whole table from one candidate name; the three branches are plain binary, indexed
    /// binary and tab text.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (m_bIsTabFile == false)
        {
            if (GuildClientRewards.HasTableAbstract == false)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                // Plain binary layout: the file is just the marshalled map, so one UnMarshal
                // rebuilds it.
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
                    CLogProcessor.Instance().LOG_CRI("GuildClientRewards::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Reads everything from the data start to the end of the file, skipping the
                    // index header.
                    uint dwSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)(dwSize)) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildClientRewardsRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint oKey = (uint)(0);
                        ClientRewards oValue = new ClientRewards();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oValue);

                        // Keys already read by _ReadLoadByKey are kept and the copy from the bulk
                        // read is dropped.
                        if (m_oMapCfg.ContainsKey(oKey) == false)
                        {
                            m_oMapCfg.Add(oKey, oValue);
                        }
                    }

                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The whole table is now in memory, so the stream opened for the index is closed.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }

        // Text branch: rows sharing a key form one group, and only the group's first row fills the
        // record.
        TxtTabFile oTab = new TxtTabFile(false);
        if (oTab.LoadContent(strFileContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwMainKey = 0;		//主键值

        // Example: rows with type 5, 5, 7 give two records, 5 and 7, and the second row only
        // continues group 5.
        for (int i = 0; i < oTab.GetRowCount(); i++)
        {
            //读Key，若Key为空说明已到文本结尾
            string strName;
            oTab.GetUtf16StringWithoutEmpty(i, "type", "", out strName);
            uint dwKey = 0;
            oTab.GetUInt32(i, "type", (uint)0, out dwKey);

            //路过空行
            if (strName == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            ClientRewards oCfg = null;

            //读所有列
            //是新主键值
            if ((strName != "" && dwMainKey != dwKey) || i == 0)
            {
                //重复主键
                if (_GetClientRewards(dwKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildClientRewards::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                    return false;
                }
                oCfg = new ClientRewards();

                oCfg.m_dwtype = dwKey;
                string strallTitles;
                oTab.GetUtf16StringWithoutEmpty(i, "allTitles", "", out strallTitles);
                // Both list columns are pipe-separated; a value that fails conversion aborts the
                // whole load.
                if (!StringUtility.ToArray(strallTitles, '|', oCfg.m_oallTitles))
                {
                    CLogProcessor.Instance().LOG_CRI("GuildClientRewards::Load, Column name 'allTitles' is error in Row {0}!", i + 3);
                    return false;
                }
                string strallDropIDs;
                oTab.GetUtf16StringWithoutEmpty(i, "allDropIDs", "", out strallDropIDs);
                if (!StringUtility.ToArray(strallDropIDs, '|', oCfg.m_oallDropIDs))
                {
                    CLogProcessor.Instance().LOG_CRI("GuildClientRewards::Load, Column name 'allDropIDs' is error in Row {0}!", i + 3);
                    return false;
                }

                m_oMapCfg[oCfg.m_dwtype] = oCfg;
            }
            else
                dwKey = dwMainKey;

            oCfg = _GetClientRewards(dwKey);

            //备份本行组的主键值
            dwMainKey = oCfg.m_dwtype;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Load()不load真实的数据
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad == false || RealLoad();
    }

    /// <summary>
    /// Only tables loaded from text can be exported; the output name is the real file name plus
    /// ".bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
            return false;

        if (m_bRealLoad == false && RealLoad() == false)
        {
            return false;
        }

        if (GuildClientRewards.HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            // Plain layout: the marshalled map alone, matching the first branch of _RealLoad.
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)(os.Size()));
            fs.Flush();
            fs.Close();
            return true;
        }
        else
        {
            GuildClientRewardsAbstract oTableAbstract = new GuildClientRewardsAbstract();
            COctetsStream osTableData = m_oTableMgr.os;
            osTableData.Clear();
            FileStream fs = null;
            //写所有记录数据
            foreach (var kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = osTableData.Size();
                osTableData.Marshal(kvp.Key);
                osTableData.Marshal(kvp.Value);
                oInfo.m_dwSize = osTableData.Size() - oInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oInfo;
            }

            // A separate stream is needed because the shared os stream still holds the record
            // data.
            COctetsStream oTemp = new COctetsStream();
            {
                //写索引的位置
                UInt32 dwBeginDataOffset = (uint)0;
                // Placeholder for the first word, later overwritten with the index length.
                oTemp.Marshal(dwBeginDataOffset);

                {
                    uint dwBeginOffset = oTemp.Size();
                    //记录索引的真正起始位置
                    oTemp.Marshal(dwBeginDataOffset);
                    foreach (var kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTemp.Marshal(kvp.Key);
                        oTemp.Marshal(kvp.Value.m_dwOffset);
                        oTemp.Marshal(kvp.Value.m_dwSize);
                    }

                    //写索引长度
                    oTemp.Set(dwBeginOffset - 4, oTemp.Size() - dwBeginOffset);
                    oTemp.Set(dwBeginOffset, oTemp.Size());

                    // Record data follows the header directly, which is why the data start equals
                    // the header size.
                    oTemp.PushBack(osTableData.Data(), osTableData.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oTemp.Data(), 0, (int)(oTemp.Size()));
                    fs.Flush();
                    fs.Close();
                    return true;
                }
            }
        }
    }

    /// <summary>
    /// In indexed binary mode a cache miss reads just that key from disk; in every other mode it
    /// triggers a full RealLoad.
    /// </summary>
    public ClientRewards GetClientRewards(UInt32 key)
    {
        ClientRewards oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
        }

        if (GuildClientRewards.HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return null;
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return null;

            TableAbstractOffsetInfo oInfo = null;
            // Keys not in the index return null without touching the file.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo) == false)
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        // Final lookup covers both paths; a record that failed to read still yields null.
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Plain map lookup with no loading, used by the text loader to detect duplicates and find the
    /// current group.
    /// </summary>
    private ClientRewards _GetClientRewards(UInt32 key)
    {
        ClientRewards oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) == false)
        {
            return null;
        }
        return oCfg;
    }

    /// <summary>
    /// Forces a full load even in indexed mode, and returns the live map, not a copy.
    /// </summary>
    public SortedDictionary<UInt32, ClientRewards> GetAllClientRewards()
    {
        if (m_bRealLoad == false && RealLoad() == false)
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index, so records need not be read.
    /// </summary>
    public uint GetCount()
    {
        if (GuildClientRewards.HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return 0;
            }

            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;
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
    /// Reads one record at data start + recorded offset; the block holds the key followed by the
    /// value, as CreateOctetsFile wrote them.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        // Already cached, so no disk read is needed.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)(oInfo.m_dwSize)) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ClientRewards oValue = new ClientRewards();
            // Overwrites oKey with the key stored in the record, so the map entry uses the file's
            // key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);

            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the index header; the open stream is kept in m_oFileStream for later record reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is parsed once and then reused.
        if (m_oTableAbstract != null)
            return true;

        if (GuildClientRewards.HasTableAbstract == false)
            return false;

        //txt文件不存在数据头，数据加载为在程序运行后RealLoad加载
        if (m_bIsTabFile == true)
        {
            return false;
        }

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint dwOffset = 0;
            GuildClientRewardsAbstract oTableAbstract = new GuildClientRewardsAbstract();


            os.Clear();
            os.Resize(sizeof(UInt32));
            // The first four bytes give the index length, which covers the data start offset and
            // all key, offset and size triples.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwOffset), os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSize = (uint)0;
            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwOffset + sizeof(UInt32)), os.Data(), 0, (int)(dwSize)) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // The index runs to the end of the block that was read, so eos marks the last entry; a
            // repeated key throws and fails the load.
            while (!os.eos())
            {
                uint oKey = (uint)(0);

                TableAbstractOffsetInfo oRecord = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oRecord.m_dwOffset);
                os.UnMarshal(ref oRecord.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oRecord);
            }

            // Assigned only after a complete parse, so a failed parse leaves no half-built index.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildClientRewards::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream opened for lazy reads; the loaded records stay in the map.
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
    /// Exposes the parsed index, which is null until _RealLoadTableAbstract succeeds.
    /// </summary>
    public GuildClientRewardsAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
