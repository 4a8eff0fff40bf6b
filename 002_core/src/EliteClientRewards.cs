/*
 * Holds the rewards table as a sorted map from a uint type key to a ClientRewards record. The
 * table can be loaded from a tab-separated text file or from a binary stream. Load records the
 * source and either loads at once or leaves loading to the first getter. In binary mode, the
 * static HasTableAbstract chooses between two layouts: one marshalled map, or an index header
 * followed by per-key records. With the index, records can be read one key at a time through a
 * file stream kept open until UnInit. CreateOctetsFile converts a loaded text table into either
 * binary layout, and every step uses the table manager's shared octets buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;
/// <summary>
/// 策划用的客户端掉落配置表
/// </summary>
public class EliteClientRewards
{
    /// <summary>
    /// Loads the entire table from one path and sets m_bRealLoad only on success; RealLoad calls it
    /// with the configured name and then with a suffixed name. Returns false on an empty path, a
    /// read failure or a parse error, and the caller then tries the other name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails here, so the load is never marked done for it.
        if (strFileName == "")
        {
            return false;
        }

        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // The shared buffer is cleared first, because another table may have left bytes in
                // it.
                COctetsStream os = m_oTableMgr.os;

                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }

                try
                {
                    // Flat binary layout: the whole file is one marshalled map, read straight into
                    // m_oMapCfg.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteClientRewards::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: reading the index first gives m_dwBeginDataOffset and opens
                    // m_oFileStream, which the full read below uses.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    // Records fill everything from the data offset to the end of the file. For
                    // example, a 1000-byte file with a 32-byte header gives 968 bytes of records.
                    uint tmpLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(tmpLen);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)tmpLen) != tmpLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteClientRewardsRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are key and value pairs laid end to end, as CreateOctetsFile writes
                    // them, so they are decoded in sequence until the buffer runs out.
                    while (!os.eos()) // 一次性读取
                    {
                        uint tmpKey = 0;
                        ClientRewards tmpData = new ClientRewards();

                        os.UnMarshal(ref tmpKey);
                        os.UnMarshal(tmpData);

                        // Keys already loaded one at a time through _ReadLoadByKey keep their
                        // objects, so any reference already handed out stays valid.
                        if (!m_oMapCfg.ContainsKey(tmpKey))
                        {
                            m_oMapCfg.Add(tmpKey, tmpData);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once everything is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }
        else
        {
            string tmpContent = m_pFileReader.ReadFile(strFileName);
            if ((tmpContent == null) || tmpContent.Equals(string.Empty))
            {
                return false;
            }

            // Text mode: each row is either a new record or a continuation row that belongs to the
            // record above it.
            OBBENOR.TxtTabFile pFile = new OBBENOR.TxtTabFile(false);
            if (!pFile.LoadContent(tmpContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            uint dwLastKey = 0;
            for (int i = 0; i < pFile.GetRowCount(); ++i)
            {
                string tmpTitle; //备注
                // The same "type" cell is read twice, once as text to test for emptiness and once
                // as a uint key.
                pFile.GetUtf16StringWithoutEmpty(i, "type", "", out tmpTitle);

                uint strKey;
                {
                    strKey = 0;
                    pFile.GetUInt32(i, "type", 0, out strKey);
                }
                // An empty type on the first row counts as an empty table and is still marked
                // loaded.
                if (tmpTitle == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                //允许跳过和原来数据类型相同的描述行
                ClientRewards tmpCfg = null;
                // A new record starts on row 0, or when the type is non-empty and differs from the
                // previous key. Example: types 5, "", 5, 7 create records 5 and 7 only, because
                // rows 1 and 2 attach to 5.
                if ((tmpTitle != "" && dwLastKey != strKey) || i == 0)
                {
                    // A key that appears again after a different key has come between is a
                    // duplicate, and it aborts the whole load.
                    if (_GetClientRewards(strKey) != null)
                    {
                        // The reported row number is i + 3, so an error on row 0 shows as 3.
                        CLogProcessor.Instance().LOG_CRI("EliteClientRewards::Load, Error in line {0}, Key '{1}' already exists!", i + 1 + 2, strKey);
                        return false;
                    }
                    tmpCfg = new ClientRewards();
                    tmpCfg.m_dwtype = strKey;
                    { // Column: allTitles List<string>

                        string strallTitles;

                        pFile.GetUtf16StringWithoutEmpty(i, "allTitles", "", out strallTitles);
                        // Cells split on '|' into the list, so "a|b" gives two titles. A false
                        // return from the conversion aborts the load.
                        if (!StringUtility.ToArray(strallTitles, '|', tmpCfg.m_oallTitles))
                        {
                            CLogProcessor.Instance().LOG_CRI("EliteClientRewards::Load, Column name 'allTitles' is error in Row {0}!", i + 1 + 2);
                            return false;
                        }
                    }
                    { // Column: allDropIDs List<uint>

                        string strallDropIDs;

                        pFile.GetUtf16StringWithoutEmpty(i, "allDropIDs", "", out strallDropIDs);
                        // The drop id cell is split the same way, but into uint values.
                        if (!StringUtility.ToArray(strallDropIDs, '|', tmpCfg.m_oallDropIDs))
                        {
                            CLogProcessor.Instance().LOG_CRI("EliteClientRewards::Load, Column name 'allDropIDs' is error in Row {0}!", i + 1 + 2);
                            return false;
                        }
                    }


                    // The record is stored under its key before the lookup just below, which
                    // relies on finding it.
                    m_oMapCfg[tmpCfg.m_dwtype] = tmpCfg;
                }
                else
                {
                    // A continuation row adopts the previous key and adds no data.
                    strKey = dwLastKey;
                }
                // dwLastKey follows the record actually found, so a run of continuation rows keeps
                // pointing at the same record.
                tmpCfg = _GetClientRewards(strKey);
                dwLastKey = tmpCfg.m_dwtype;
            }
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the table manager, reader, file name and format. With bRealLoad false, nothing is
    /// read until a getter first needs the data.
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

    /// <summary>
    /// Builds "&lt;real name&gt;.bytes" from a table loaded from text. A binary-sourced table
    /// returns false.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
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


        if (HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            // 搜集数据，并压缩
            {
                os.Clear();
                // Flat layout: the whole map is marshalled in one piece, which is what the flat
                // branch of _RealLoad reads back.
                os.Marshal(m_oMapCfg);
            }

            {
                FileStream stRead = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                stRead.Write(os.Data(), 0, (int)os.Size());
                stRead.Flush();
                stRead.Close();
            }
        }
        else
        {
            // Indexed layout: records are marshalled first, then an index of key, offset and size
            // is written in front of them.
            EliteClientRewardsAbstract tableAbstract = new EliteClientRewardsAbstract();

            COctetsStream osAllData = m_oTableMgr.os;
            {
                // 用于写数据部分文件摘要
                SortedDictionary<uint, TableAbstractOffsetInfo> mapKeyOffsetInfo = tableAbstract.m_oMapKey2OffsetInfo;
                osAllData.Clear();
                FileStream stWrite = null;
                foreach (var v in m_oMapCfg)
                {
                    TableAbstractOffsetInfo tmpInfo = new TableAbstractOffsetInfo();
                    // Each offset is measured from the start of the record area, not from the
                    // start of the file. _ReadLoadByKey adds m_dwBeginDataOffset to it.
                    tmpInfo.m_dwOffset = osAllData.Size();
                    osAllData.Marshal(v.Key);
                    osAllData.Marshal(v.Value);
                    tmpInfo.m_dwSize = osAllData.Size() - tmpInfo.m_dwOffset;

                    mapKeyOffsetInfo[v.Key] = tmpInfo;
                }

                {
                    COctetsStream os2 = new COctetsStream();

                    // 先在最前面写入一个统一的缓冲区大小
                    {
                        // Placeholder for the header length. _RealLoadTableAbstract reads it back
                        // as a four-byte field.
                        uint tmpCIntSize = (uint)0;
                        os2.Marshal(tmpCIntSize);
                    }

                    // 先写一个表开始数据部分开始压缩数据偏移，在写完摘要数据之后重新设置开始数据偏移位置
                    {
                        // tmpSkipSize is the position just after the length field, where the
                        // data-offset field begins.
                        uint tmpSkipSize = os2.Size();
                        // 描述数据先不写，用来记录偏移位置

                        {
                            // 保留一个描述少的字段用
                            // 先写入一个 0，表示描述字段开始数据压缩偏移
                            // 等所有的描述数据写完事再重新记录偏移量
                            uint tmpCIntSize = (uint)0;
                            os2.Marshal(tmpCIntSize);
                        }

                        // 写摘要数据
                        foreach (var v in mapKeyOffsetInfo)
                        {
                            os2.Marshal(v.Key);
                            os2.Marshal(v.Value.m_dwOffset);
                            os2.Marshal(v.Value.m_dwSize);
                        }

                        // Patches the first field with the byte count that follows it. With
                        // four-byte fields and two index entries of 12 bytes each, the header is 4
                        // + 4 + 24 = 32 bytes, so this writes 28.
                        os2.Set(tmpSkipSize - 4, os2.Size() - tmpSkipSize);
                        // Patches the data-offset field with the full header size, 32 in that
                        // example, which is where the records start.
                        os2.Set(tmpSkipSize, os2.Size());
                        os2.PushBack(osAllData.Data(), osAllData.Size());

                        // 创建文件，写数据文件
                        stWrite = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        stWrite.Write(os2.Data(), 0, (int)os2.Size());
                        stWrite.Flush();
                        stWrite.Close();
                    }
                }
            }
        }


        return true;
    }

    /// <summary>
    /// 获取 ClientRewards 表中的数据
    /// </summary>
    public ClientRewards GetClientRewards(UInt32 key)
    {
        // Cached records are returned first, with no file access.
        ClientRewards cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }

        // Without the index, or when the source is text, the only way to get a key is to load the
        // whole table.
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            // 直接读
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
            // 加载单个 key
            if (!_LoadTableAbstract())
            {
                return null;
            }

            // A key missing from the index gives null without reading any data.
            TableAbstractOffsetInfo tmpInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tmpInfo))
            {
                return null;
            }

            // The return value is not checked. The lookup below yields null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    /// <summary>
    /// Looks only in memory and never triggers loading. _RealLoad uses it to detect duplicates and
    /// find the current record.
    /// </summary>
    private ClientRewards _GetClientRewards(UInt32 key)
    {
        ClientRewards cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) == false)
        {
            return null;
        }

        return cfg;
    }
    /// <summary>
    /// 获取整表数据
    /// </summary>
    public SortedDictionary<UInt32, ClientRewards> GetAllClientRewards()
    {
        // Forces a full load. In indexed mode, the map returned may otherwise hold only the keys
        // fetched so far.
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
    /// 获取总记录数
    /// </summary>
    public UInt32 GetCount()
    {
        // In indexed mode the count comes from the index, so it includes keys that have not been
        // read yet.
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Set only after a complete load succeeds, and it guards against loading twice.
    /// </summary>
    private bool m_bRealLoad;
    private string m_strFileName;
    /// <summary>
    /// The path that actually loaded, either the given name or its suffixed variant. It is also the
    /// base name for CreateOctetsFile output.
    /// </summary>
    private string m_strRealFileName;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Sorted by key, so the binary output writes records and index entries in ascending key order.
    /// </summary>
    private SortedDictionary<UInt32, ClientRewards> m_oMapCfg = new SortedDictionary<UInt32, ClientRewards>();

    /// <summary>
    /// Loads the index from the given name, or else from the suffixed name, and remembers which one
    /// worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string tmpName = "";
        // The suffix goes in before the extension. With suffix S, "a.txt" becomes "a_S.txt",
        // "a.tab.bytes" becomes "a_S.tab.bytes" because a ".bytes" ending skips one more dot, and
        // "a" becomes "a_S".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            tmpName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            tmpName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(tmpName))
        {
            m_strRealFileName = tmpName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, applied to a full load.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string tmpName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            tmpName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            tmpName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(tmpName))
        {
            m_strRealFileName = tmpName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends nothing unless an index has been loaded. With the index in use, it reports both the
    /// indexed total and the number of keys loaded.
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

    // 目录摘要信息
    public class EliteClientRewardsAbstract
    {
        /// <summary>
        /// Byte position in the file where the record area begins, equal to the total header size.
        /// </summary>
        public UInt32 m_dwBeginDataOffset = 0;
        /// <summary>
        /// Per-key offset and size inside the record area, filled from the file's header.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    // 静态表使用
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can seek into it later.
    /// UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream = null;
    private EliteClientRewardsAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so the choice of binary layout applies to every instance of this table at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads and decodes a single record using its index entry. It needs the index and its open
    /// stream to be loaded first.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Returns early so an existing object is not replaced and Add below does not hit a
        // duplicate key.
        if (m_oMapCfg.ContainsKey(oKey)) // 不能重复加载
        {
            return true;
        }

        TableAbstractOffsetInfo tmpInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tmpInfo) == false)
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(tmpInfo.m_dwSize);

            // The absolute position is the data offset plus the record offset. For example, 32 +
            // 12 reads the second 12-byte record.
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + tmpInfo.m_dwOffset), os.Data(), 0, (Int32)tmpInfo.m_dwSize) != tmpInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ClientRewards tmpData = new ClientRewards();

            // NOTE:这里依赖于数据文件中 KEY 的类型是确定的，如果不确定就行根据 KEY 类型的 SIZE 来取值了。
            os.UnMarshal(ref oKey);
            os.UnMarshal(tmpData);

            // Stored under the key decoded from the record, which has just overwritten oKey.
            m_oMapCfg.Add(oKey, tmpData);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index header from the given path. Once one index is loaded, any later call returns
    /// true whatever path it is given.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (HasTableAbstract == false)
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

            {
                // This stream stays open after success for on-demand record reads.
                m_oFileStream = m_pFileReader.OpenFile(strFilePath);
                if (m_oFileStream == null)
                {
                    return false;
                }
            }

            // 先读数据开始压缩偏移量
            uint preOffset = 0; // 文件开始
            EliteClientRewardsAbstract newAbstract = new EliteClientRewardsAbstract();
            {
                os.Clear();
                os.Resize(4);
                // The first four bytes hold the length of the rest of the header.
                if (m_pFileReader.ReadFile(m_oFileStream, (Int32)preOffset, os.Data(), 0, 4) != (Int32)4)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                uint tmpLen = 0;
                os.UnMarshal(ref tmpLen);

                os.Clear();
                os.Resize(tmpLen);
                // The remaining header is read right after the length field and holds the data
                // offset followed by the index entries.
                if (m_pFileReader.ReadFile(m_oFileStream, (Int32)preOffset + 4, os.Data(), 0, (Int32)tmpLen) != tmpLen)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                os.UnMarshal(ref newAbstract.m_dwBeginDataOffset);

                // Entries are fixed key, offset and size triples, read until the header buffer is
                // used up.
                while (!os.eos()) // 一次性读取
                {
                    uint tmpKey = 0;
                    TableAbstractOffsetInfo tmpInfo = new TableAbstractOffsetInfo();

                    os.UnMarshal(ref tmpKey);
                    os.UnMarshal(ref tmpInfo.m_dwOffset);
                    os.UnMarshal(ref tmpInfo.m_dwSize);

                    newAbstract.m_oMapKey2OffsetInfo.Add(tmpKey, tmpInfo);
                }
            }

            // 设置已经读取的描述量
            m_oTableAbstract = newAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteClientRewards::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the stream that was kept for per-key reads, so later per-key reads find no open
    /// stream.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EliteClientRewardsAbstract TableAbstract { get { return m_oTableAbstract; } }
}
