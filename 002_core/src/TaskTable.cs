/*
 * Loads task configuration records keyed by a ushort task ID. The records come either from a
 * tab-separated text table parsed row by row, or from a binary octets file that CreateOctetsFile
 * writes from a loaded text table. When HasTableAbstract is set, the binary file starts with an
 * index mapping each key to the offset and size of its record. Single records can then be read
 * lazily from a FileStream that stays open. Load only stores settings and can defer reading, and
 * the getters trigger the full or per-key load on first use. All reads and writes reuse the one
 * COctetsStream buffer held by the CTableMgr passed to Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

/// <summary>
/// Caches decoded records in m_oMapCfg, so each record is decoded at most once per instance.
/// </summary>
public class TaskTable
{
    /// <summary>
    /// In-memory form of the binary file's index header, filled by _RealLoadTableAbstract.
    /// </summary>
    public class TaskTableAbstract
    {
        /// <summary>
        /// Absolute file position where record data begins; record offsets in the map are relative
        /// to this position.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Offset and size of each key's marshalled record, kept in ascending key order.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Static, so it selects the binary layout for every TaskTable at once, both when reading and
    /// when writing with CreateOctetsFile.
    /// </summary>
    public static bool HasTableAbstract = true;

    /// <summary>
    /// Supplies the shared octets buffer and the suffix used for the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed form; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    private SortedDictionary<ushort, TaskTableCfg> m_oMapCfg = new SortedDictionary<ushort, TaskTableCfg>();
    /// <summary>
    /// Set once every record is in m_oMapCfg; after that _RealLoad returns true without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so that _ReadLoadByKey can seek into it;
    /// closed after a full binary load or by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private TaskTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Reads the index from the configured name, and failing that from the suffixed name, recording
    /// whichever one succeeded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // The suffix goes before the extension; with suffix "en", "Task.txt" becomes "Task_en.txt"
        // and "Task" becomes "Task_en".
        int nPointPos = m_strFileName.LastIndexOf('.');
        if (nPointPos >= 0)
        {
            // A trailing "bytes" extension makes the split use the dot before it, so
            // "Task.txt.bytes" becomes "Task_en.txt.bytes" rather than "Task.txt_en.bytes".
            if (m_strFileName.Substring(nPointPos + 1) == "bytes")
            {
                int nPointPos2 = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
                if (nPointPos2 >= 0)
                {
                    nPointPos = nPointPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nPointPos)
                        + "_"
                        + this.m_oTableMgr.m_strTableFileNameSuffix
                        + m_strFileName.Substring(nPointPos);
        }
        else
        {
            strFileName = m_strFileName
                        + "_"
                        + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract: the plain name first, then the
    /// suffixed one.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }


        string strFileName = "";
        int nPointPos = m_strFileName.LastIndexOf('.');
        if (nPointPos >= 0)
        {
            if (m_strFileName.Substring(nPointPos + 1) == "bytes")
            {
                int nPointPos2 = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
                if (nPointPos2 >= 0)
                {
                    nPointPos = nPointPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nPointPos)
                        + "_"
                        + this.m_oTableMgr.m_strTableFileNameSuffix
                        + m_strFileName.Substring(nPointPos);
        }
        else
        {
            strFileName = m_strFileName
                        + "_"
                        + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing unless an index has been read; otherwise it appends one line comparing the
    /// number of indexed keys with the number of records decoded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName
                    + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                    + " Loaded=" + m_oMapCfg.Count.ToString()
                    + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName
                    + " Loaded=" + m_oMapCfg.Count.ToString()
                    + "\n");
        }
    }

    /// <summary>
    /// Three paths: a binary file without an index, a binary file with an index, and the text
    /// table. The first two end by closing the stream, and all three set m_bRealLoad on success.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            // Loaded
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
        {
            // Unindexed binary: the whole dictionary was marshalled as one unit, so it is read and
            // decoded in a single step.
            if (!HasTableAbstract)
            {
                // 老的载入
                COctetsStream os = m_oTableMgr.os;
                // The buffer is shared with other loads, so stale bytes are cleared first.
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
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // 载入抽象文件
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    // 载入数据
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data, so all records are read in one
                    // call; a file of 1000 bytes with data starting at 120 reads 880 bytes.
                    uint dwFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwFileSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwFileSize) != dwFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("TaskTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // 填充数据
                    while (!os.eos())
                    {
                        ushort key = 0;
                        TaskTableCfg value = new TaskTableCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Keys already cached by earlier per-key reads keep their existing object
                        // instead of being replaced.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Every record is now in memory, so the stream that was kept for lazy reads is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            // Loaded
            m_bRealLoad = true;
            return true;
        }


        // Text path: an unreadable or empty file counts as a failed load.
        string strMemoryTabFile = m_pFileReader.ReadFile(strFileName);
        if (strMemoryTabFile == null || strMemoryTabFile.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile roTabFile = new TxtTabFile(false);

        if (!roTabFile.LoadContent(strMemoryTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the last record started, used for continuation rows whose TaskID cell is empty or
        // repeats that key.
        ushort save_game_dis_id = 0;
        int eachrow;
        for (eachrow = 0; eachrow < roTabFile.GetRowCount(); ++eachrow)
        {
            string current_game_dis_id_str;
            roTabFile.GetUtf16StringWithoutEmpty(eachrow, "TaskID", string.Empty, out current_game_dis_id_str);
            ushort current_game_dis_id_value = 0;
            roTabFile.GetUInt16(eachrow, "TaskID", 0, out current_game_dis_id_value);
            // An empty TaskID on the first row marks the whole table as empty; it loads
            // successfully with no records.
            if (current_game_dis_id_str == ""
                && eachrow == 0)
            {
                /// 空的文件
                m_bRealLoad = true;
                return true;
            }
            TaskTableCfg current_game_dis_info = null;
            // 允许连续相同的,副键相同
            if (current_game_dis_id_str != ""
                && save_game_dis_id != current_game_dis_id_value
                || eachrow == 0)
            {
                // A key that reappears after a different key fails the whole load; the logged line
                // number is the row index plus three.
                TaskTableCfg ExistCfg = _GetTaskTableCfg(current_game_dis_id_value);
                if (ExistCfg != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Error in line {0}, Key '{1}' already exists!"
                        , eachrow + 3
                        , current_game_dis_id_value);
                    return false;
                }
                current_game_dis_info = new TaskTableCfg();
                current_game_dis_info.m_wTaskID = current_game_dis_id_value;
                roTabFile.GetUtf16String(eachrow, "TaskName", string.Empty, out current_game_dis_info.m_strTaskName);
                string strTaskType;
                // An empty cell yields the passed fallback name, which is then parsed into the
                // enum.
                roTabFile.GetUtf16StringWithoutEmpty(eachrow, "TaskType", "TASK_TYPE_NONE", out strTaskType);
                // A name that Enum.Parse rejects is ignored, so the field keeps whatever value the
                // new TaskTableCfg started with; the same holds for the two enum columns below.
                try
                {
                    current_game_dis_info.m_eTaskType = (ETaskType)Enum.Parse(typeof(ETaskType), strTaskType);
                }
                catch (Exception)
                {
                }
                roTabFile.GetUInt16(eachrow, "LevelReq", 0, out current_game_dis_info.m_wLevelReq);
                roTabFile.GetUInt16(eachrow, "LevelMax", 0, out current_game_dis_info.m_wLevelMax);
                roTabFile.GetUInt32(eachrow, "HeroIDReq", 0, out current_game_dis_info.m_dwHeroIDReq);
                roTabFile.GetUInt16(eachrow, "HeroLevelReq", 0, out current_game_dis_info.m_wHeroLevelReq);
                roTabFile.GetUInt16(eachrow, "CampaignID", 0, out current_game_dis_info.m_wCampaignID);
                string strPreTasks;
                roTabFile.GetUtf16StringWithoutEmpty(eachrow, "PreTasks", string.Empty, out strPreTasks);
                // PreTasks is a '|'-separated list; if StringUtility.ToArray rejects it, the whole
                // table load fails, not just this row.
                if (!StringUtility.ToArray(strPreTasks, '|', current_game_dis_info.m_oPreTasks))
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Column name 'PreTasks' is error in Row {0}!", eachrow + 3);
                    return false;
                }
                string strFinishCondition;
                roTabFile.GetUtf16StringWithoutEmpty(eachrow, "FinishCondition", "TASK_FINISH_NONE", out strFinishCondition);
                try
                {
                    current_game_dis_info.m_eFinishCondition = (ETaskFinishType)Enum.Parse(typeof(ETaskFinishType), strFinishCondition);
                }
                catch (Exception)
                {
                }
                roTabFile.GetUInt32(eachrow, "FinishParam1", 0, out current_game_dis_info.m_dwFinishParam1);
                roTabFile.GetUInt32(eachrow, "FinishParam2", 0, out current_game_dis_info.m_dwFinishParam2);
                roTabFile.GetUtf16String(eachrow, "TimeToComplete", string.Empty, out current_game_dis_info.m_strTimeToComplete);
                roTabFile.GetUInt16(eachrow, "MapIDToShow", 0, out current_game_dis_info.m_wMapIDToShow);
                roTabFile.GetUInt16(eachrow, "MapIDToFight", 0, out current_game_dis_info.m_wMapIDToFight);
                roTabFile.GetUInt32(eachrow, "GateModel", 0, out current_game_dis_info.m_dwGateModel);
                roTabFile.GetUInt32(eachrow, "GateIconID", 0, out current_game_dis_info.m_dwGateIconID);
                roTabFile.GetUInt32(eachrow, "Exp", 0, out current_game_dis_info.m_dwExp);
                roTabFile.GetUInt32(eachrow, "ShenExp", 0, out current_game_dis_info.m_dwShenExp);
                roTabFile.GetUInt32(eachrow, "MilitaryExp", 0, out current_game_dis_info.m_dwMilitaryExp);
                roTabFile.GetInt32(eachrow, "Gold", 0, out current_game_dis_info.m_nGold);
                roTabFile.GetInt32(eachrow, "YuanBao", 0, out current_game_dis_info.m_nYuanBao);
                roTabFile.GetUInt16(eachrow, "TiLi", 0, out current_game_dis_info.m_wTiLi);
                roTabFile.GetUInt32(eachrow, "ItemID", 0, out current_game_dis_info.m_dwItemID);
                roTabFile.GetUInt16(eachrow, "ItemCount", 0, out current_game_dis_info.m_wItemCount);
                roTabFile.GetUInt32(eachrow, "RefreshID", 0, out current_game_dis_info.m_dwRefreshID);
                roTabFile.GetUInt32(eachrow, "TaskIconID", 0, out current_game_dis_info.m_dwTaskIconID);
                roTabFile.GetUtf16String(eachrow, "Description", string.Empty, out current_game_dis_info.m_strDescription);
                string strTaskLinkType;
                roTabFile.GetUtf16StringWithoutEmpty(eachrow, "TaskLinkType", "TASKLINK_TYPE_NONE", out strTaskLinkType);
                try
                {
                    current_game_dis_info.m_eTaskLinkType = (ETaskLinkType)Enum.Parse(typeof(ETaskLinkType), strTaskLinkType);
                }
                catch (Exception)
                {
                }
                roTabFile.GetUInt32(eachrow, "TaskLinkPara1", 0, out current_game_dis_info.m_dwTaskLinkPara1);
                roTabFile.GetUInt32(eachrow, "TaskLinkPara2", 0, out current_game_dis_info.m_dwTaskLinkPara2);
                roTabFile.GetUInt16(eachrow, "Activity", 0, out current_game_dis_info.m_wActivity);
                m_oMapCfg[current_game_dis_info.m_wTaskID] = current_game_dis_info;
            }
            else
            {
                // 空的key, 用前一项目代替这个空
                current_game_dis_id_value = save_game_dis_id;
            }

            // Re-reads the current record so that save_game_dis_id tracks its key for the next
            // row's comparison.
            current_game_dis_info = _GetTaskTableCfg(current_game_dis_id_value);
            save_game_dis_id = current_game_dis_info.m_wTaskID;
        }

        // Loaded
        m_bRealLoad = true;
        return true;

    }

    /// <summary>
    /// When bRealLoad is false nothing is read and true is returned, so loading waits for the first
    /// getter call; bIsTabFile defaults to the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (!bRealLoad || RealLoad())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Converts a text table to binary: it refuses binary sources and forces a full load first. The
    /// output is written next to the source, so "Task.txt" produces "Task.txt.bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad
            && !RealLoad())
        {
            return false;
        }

        // Unindexed layout: the marshalled dictionary alone, which _RealLoad reads back in one
        // UnMarshal call.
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
            TaskTableAbstract oTableAbstract = new TaskTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream stream = null;
            // Records are marshalled in ascending key order, and each entry records the offset
            // where it starts in the data block and the bytes it took.
            foreach (KeyValuePair<ushort, TaskTableCfg> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(item.Key);
                os.Marshal(item.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oTableAbstractOffsetInfo;
            }


            {
                COctetsStream tmpStream = new COctetsStream();
                // Two uint placeholders are written first: the length of the rest of the header,
                // then the absolute start of the data.
                uint dwBeginDataOffsetPos = 0;
                tmpStream.Marshal(dwBeginDataOffsetPos);
                // Position of the second placeholder; the first one starts four bytes before it.
                uint dwBeginDataOffset = tmpStream.Size();
                tmpStream.Marshal(dwBeginDataOffsetPos);
                foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> item in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    tmpStream.Marshal(item.Key);
                    tmpStream.Marshal(item.Value.m_dwOffset);
                    tmpStream.Marshal(item.Value.m_dwSize);
                }


                // Once the index entries are in, the placeholders are patched. If the header
                // totals H bytes, the first becomes H - 4, the count the reader loads after the
                // first four bytes, and the second becomes H.
                tmpStream.Set(dwBeginDataOffset - 4, tmpStream.Size() - dwBeginDataOffset);
                tmpStream.Set(dwBeginDataOffset, tmpStream.Size());
                // The record data follows the header directly, which is why per-record offsets are
                // added to H when reading.
                tmpStream.PushBack(os.Data(), os.Size());
                stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                stream.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
                stream.Flush();
                stream.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Looks in the cache first. On a miss, text and unindexed tables do a full load, while indexed
    /// binary tables read only the requested record. The result is null for an unknown key or a
    /// failed load.
    /// </summary>
    public TaskTableCfg GetTaskTableCfg(ushort key)
    {
        TaskTableCfg current_game_dis_info = null;
        if (m_oMapCfg.TryGetValue(key, out current_game_dis_info)
            && current_game_dis_info != null)
        {
            return current_game_dis_info;
        }

        if (!HasTableAbstract
            || m_bIsTabFile)
        {
            if (!m_bRealLoad
                && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // Keys missing from the index return null without touching the file.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }
            // The return value is not checked; the cache lookup below decides the result.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        current_game_dis_info = null;
        m_oMapCfg.TryGetValue(key, out current_game_dis_info);
        return current_game_dis_info;
    }

    /// <summary>
    /// 不尝试重新载入一次
    /// 避免其他程序重入
    /// </summary>
    private TaskTableCfg _GetTaskTableCfg(ushort key)
    {
        TaskTableCfg current_game_dis_info = null;
        // 先从缓中冲查找
        if (!m_oMapCfg.TryGetValue(key, out current_game_dis_info))
        {
            return null;
        }
        return current_game_dis_info;
    }

    /// <summary>
    ///  获取表所有内容。注意，该函数只在编辑器内工具使用，逻辑程序使用必须自行处理表为空的情况。
    /// </summary>
    public SortedDictionary<ushort, TaskTableCfg> GetAllTaskTableCfg()
    {
        if (!m_bRealLoad
            && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// For indexed binary tables, the count comes from the index without decoding any record;
    /// otherwise it forces a full load and counts the cache.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract
            || m_bIsTabFile)
        {
            if (!m_bRealLoad
                && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record from the open stream at the data start plus the record offset. A cache hit
    /// returns before the stream is used.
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

        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TaskTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TaskTableCfg key = new TaskTableCfg();
            // The key stored with the record overwrites oKey, so the cache entry uses the key
            // decoded from the file.
            os.UnMarshal(ref oKey);
            os.UnMarshal(key);
            m_oMapCfg.Add(oKey, key);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index once; it refuses when the indexed format is off or the table is a text file.
    /// The opened stream is kept in m_oFileStream for later per-key reads.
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

            uint dwBeginDataOffsetPos = 0;
            TaskTableAbstract oTableAbstract = new TaskTableAbstract();

            os.Clear();
            // The first four bytes hold the length of the rest of the header.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeginDataOffsetPos), os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TaskTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwBeginDataOffset = 0;
            os.UnMarshal(ref dwBeginDataOffset);
            os.Clear();
            // Reads the rest of the header, which holds the absolute data start followed by the
            // index entries.
            os.Resize(dwBeginDataOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeginDataOffsetPos + 4), os.Data(), 0, (int)dwBeginDataOffset) != dwBeginDataOffset)
            {
                CLogProcessor.Instance().LOG_CRI("TaskTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // Each entry holds a key, an offset and a size, repeated until the header buffer is
            // used up; a repeated key makes Add throw, and the catch below turns that into a
            // failed load.
            while (!os.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
            }
            // Assigned only after the whole header parses, so a failure leaves the index null and
            // a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept for lazy reads; records already cached stay available.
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
    public TaskTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
