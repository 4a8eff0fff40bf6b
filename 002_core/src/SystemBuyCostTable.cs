/*
 * Loads a table of cost records keyed by a ushort, either from a tab-separated text file or from a
 * binary file, and can turn the text form into the binary form. For a binary file while the static
 * switch HasTableAbstract is on, an index of key to offset and size is read from the head of the
 * file and the file stays open, so that single records are read on demand. Otherwise the whole
 * table is read into the sorted map at once. Load only records the manager, reader, name and
 * format, and reading happens then or lazily on the first getter call. Every read and write path
 * goes through the manager's shared byte stream and clears it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class SystemBuyCostTable
{
    /// <summary>
    /// Owner of the shared byte stream `os` and of the file name suffix used by the fallback file
    /// name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// writes the binary file next to this name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; later full loads return at once.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True reads tab-separated text, false reads the binary format.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Index read from the head of a binary file: where the record data starts and, per key, where
    /// its bytes lie.
    /// </summary>
    public class SystemBuyCostTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; the offsets in the map are relative to it.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Static, so this switch governs the binary layout that every instance reads and writes.
    /// </summary>
    public static bool HasTableAbstract = true;

    /// <summary>
    /// Kept open after the index is read so that _ReadLoadByKey can seek into it later; UnInit
    /// releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Null until an index has been read; _RealLoadTableAbstract returns early once it is set.
    /// </summary>
    private SystemBuyCostTableAbstract m_oTableAbstract;

    /// <summary>
    /// Tries the configured name first, then a suffixed name built the same way as in RealLoad, and
    /// records whichever name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strTableRealFile = "";

            int index = m_strFileName.LastIndexOf('.');
            if (index >= 0)
            {
                // For a name ending in "bytes", the suffix goes before the previous extension, so
                // "Item.txt.bytes" with suffix "cn" becomes "Item_cn.txt.bytes" rather than
                // "Item.txt_cn.bytes".
                if (m_strFileName.Substring(index + 1).Equals("bytes"))
                {
                    int index1 = m_strFileName.Substring(0, index).LastIndexOf('.');
                    if (index1 >= 0)
                    {
                        index = index1;
                    }
                }
                // Example: "Item.txt" with suffix "cn" gives "Item_cn.txt"; a name with no dot
                // such as "Item" gives "Item_cn".
                strTableRealFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
            }
            else
            {
                strTableRealFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(strTableRealFile))
            {
                m_strRealFileName = strTableRealFile;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract; on success
    /// m_strRealFileName holds the name used.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strTableRealFile = "";

            int index = m_strFileName.LastIndexOf('.');
            if (index >= 0)
            {
                if (m_strFileName.Substring(index + 1).Equals("bytes"))
                {
                    int index1 = m_strFileName.Substring(0, index).LastIndexOf('.');
                    if (index1 >= 0)
                    {
                        index = index1;
                    }
                }
                strTableRealFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
            }
            else
            {
                strTableRealFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(strTableRealFile))
            {
                m_strRealFileName = strTableRealFile;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends one line per table comparing indexed records with records in memory; nothing is
    /// written when no index has been read, which covers text tables and tables loaded without an
    /// index.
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
    /// <summary>
    /// All records read so far, sorted by key; with an index this may hold only the records fetched
    /// on demand.
    /// </summary>
    private SortedDictionary<ushort, SystemBuyCostCfg> m_oMapCfg = new SortedDictionary<ushort, SystemBuyCostCfg>();

    /// <summary>
    /// Reads every record into m_oMapCfg from one of three sources: a binary stream without an
    /// index, a binary file with an index, or tab text. An empty name fails.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName.Equals(""))
        {
            return false;
        }
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                //使用二进制文件
                COctetsStream oOctetsStream = m_oTableMgr.os;
                // The shared stream may hold leftovers from another table, so it is cleared before
                // the file is read into it.
                oOctetsStream.Clear();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    return false;
                }
                try
                {
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the index, which also opens m_oFileStream and sets
                    // m_dwBeginDataOffset.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream oOctetsStream = m_oTableMgr.os;
                    oOctetsStream.Clear();
                    // Everything after the index is record data: file length minus the data
                    // offset, read in one call.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oOctetsStream.Clear();
                    oOctetsStream.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oOctetsStream.Data(), 0, (int)dwSize) != dwSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    ushort key_temp = 0;
                    // Records are stored back to back as key then value, so the loop reads pairs
                    // until the stream is used up.
                    while (!oOctetsStream.eos())
                    {
                        key_temp = 0;
                        SystemBuyCostCfg value_temp = new SystemBuyCostCfg();
                        oOctetsStream.UnMarshal(ref key_temp);
                        oOctetsStream.UnMarshal(value_temp);
                        // When a key repeats, the first record is kept and later ones are dropped.
                        if (!m_oMapCfg.ContainsKey(key_temp))
                        {
                            m_oMapCfg.Add(key_temp, value_temp);
                        }
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The index-less path never opens m_oFileStream, so it may still be null here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        //使用tab文件
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        // Text path: each row is a record, with the column "Times" as key.
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))//加载tab文件
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record the previous row belonged to; a row whose Times is empty or unchanged
        // continues that record.
        ushort lastKey2 = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); i++)
        {
            string strTemp;
            oTabFile.GetUtf16StringWithoutEmpty(i, "Times", "", out strTemp);
            ushort key2 = 0;
            oTabFile.GetUInt16(i, "Times", 0, out key2);
            // An empty Times cell in the first row is read as an empty table, which counts as a
            // successful load.
            if (strTemp.Equals("") && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            SystemBuyCostCfg oValue = null;
            // A new record starts when Times is filled in and differs from the previous key, and
            // the first row always starts one; for Times 1,1,2 rows 0 and 2 create records and row
            // 1 is folded into key 1.
            if ((!strTemp.Equals("") && lastKey2 != key2) || (lastKey2 == 0 && i == 0))
            {
                //新增一条记录
                oValue = _GetSystemBuyCostCfg(key2);
                if (oValue != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key2);
                    return false;
                }

                oValue = new SystemBuyCostCfg();
                oValue.m_wTimes = key2;
                oTabFile.GetUInt32(i, "TiliCost", 0, out oValue.m_dwTiliCost);
                oTabFile.GetUInt32(i, "SkillPointCost", 0, out oValue.m_dwSkillPointCost);
                oTabFile.GetUInt32(i, "ArenaCost", 0, out oValue.m_dwArenaCost);
                oTabFile.GetUInt32(i, "ArenaResetCost", 0, out oValue.m_dwArenaResetCost);
                oTabFile.GetUInt32(i, "ZhengBaCost", 0, out oValue.m_dwZhengBaCost);
                oTabFile.GetUInt32(i, "ResetSaoDangCost", 0, out oValue.m_dwResetSaoDangCost);
                oTabFile.GetUInt32(i, "DianJinSpendYuanBao", 0, out oValue.m_dwDianJinSpendYuanBao);
                m_oMapCfg[oValue.m_wTimes] = oValue;
            }
            else
            {
                // A continuation row adopts the previous key, so the lookup below finds the record
                // already stored.
                key2 = lastKey2;
            }
            oValue = _GetSystemBuyCostCfg(key2);
            lastKey2 = oValue.m_wTimes;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the settings unless bRealLoad is set; otherwise getters load lazily later.
    /// bIsTabFile defaults to the text format.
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
    /// Writes the binary form of a text table as m_strRealFileName plus ".bytes", for example
    /// "Item_cn.txt.bytes". It fails for a table that was itself read from binary.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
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

        // Without an index the whole map is written as one marshalled block, the layout the
        // index-less branch of _RealLoad reads back.
        if (!HasTableAbstract)
        {
            COctetsStream coctets = m_oTableMgr.os;
            coctets.Clear();

            coctets.Marshal(m_oMapCfg);

            System.IO.FileStream writer = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            writer.Write(coctets.Data(), 0, (int)coctets.Size());
            writer.Flush();
            writer.Close();
        }
        else
        {
            // With an index, records are first marshalled into the shared stream and each key's
            // relative offset and byte length are noted.
            SystemBuyCostTableAbstract oAbstract = new SystemBuyCostTableAbstract();

            COctetsStream coctets = m_oTableMgr.os;
            coctets.Clear();

            System.IO.FileStream writer = null;

            foreach (var data in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the record data, not to the file, because
                // the header size is not yet known.
                oInfo.m_dwOffset = coctets.Size();
                coctets.Marshal(data.Key);
                coctets.Marshal(data.Value);
                oInfo.m_dwSize = coctets.Size() - oInfo.m_dwOffset;

                oAbstract.m_oMapKey2OffsetInfo[data.Key] = oInfo;
            }

            COctetsStream streamAbstract = new COctetsStream();

            // Header layout: a 4-byte size, the data start offset, then key, offset and size for
            // each entry; the first two values are placeholders filled in below.
            UInt32 beginOffset = 0;
            streamAbstract.Marshal(beginOffset);
            UInt32 offset = streamAbstract.Size();
            streamAbstract.Marshal(beginOffset);
            foreach (var data in oAbstract.m_oMapKey2OffsetInfo)
            {
                streamAbstract.Marshal(data.Key);
                streamAbstract.Marshal(data.Value.m_dwOffset);
                streamAbstract.Marshal(data.Value.m_dwSize);
            }
            // Patches the first field with the header length after it; if the entries take E bytes
            // this is 4+E, which _RealLoadTableAbstract reads as the size of the rest of the
            // header.
            streamAbstract.Set(offset - 4, streamAbstract.Size() - offset);
            // Patches the data start with the full header length, 8+E in the example above, so
            // that record offsets are added to it when read.
            streamAbstract.Set(offset, streamAbstract.Size());
            // Record data follows the header directly, matching the offset written in the previous
            // step.
            streamAbstract.PushBack(coctets.Data(), coctets.Size());

            writer = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            writer.Write(streamAbstract.Data(), 0, (int)streamAbstract.Size());
            writer.Flush();
            writer.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record if present. Otherwise, for text tables or with no index, the whole
    /// table is loaded; with an index only this key's bytes are read. Returns null for an unknown
    /// key or a failed load.
    /// </summary>
    public SystemBuyCostCfg GetSystemBuyCostCfg(ushort key)
    {
        SystemBuyCostCfg oValue = null;
        if (m_oMapCfg.TryGetValue(key, out oValue))
        {
            if (oValue != null)
            {
                return oValue;
            }
        }
        
        // A full load that already ran is not repeated, so a key missing after it simply yields
        // null below.
        if (!HasTableAbstract || m_bIsTabFile)
        {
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
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }

            // The result is ignored; success is judged by the map lookup that follows.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
        return oValue;
    }

    private SystemBuyCostCfg _GetSystemBuyCostCfg(ushort key)
    {
        SystemBuyCostCfg oValue = null;
        if (!m_oMapCfg.TryGetValue(key, out oValue))
        {
            return null;
        }
        else
        {
            return oValue;
        }
    }

    /// <summary>
    /// Forces a full load. For a binary table with an index, this reads every record through
    /// _RealLoad.
    /// </summary>
    public SortedDictionary<ushort, SystemBuyCostCfg> GetAllSystemBuyCostCfg()
    {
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
    /// With an index, the count comes from the index without reading any record; otherwise a full
    /// load is forced and the map is counted.
    /// </summary>
    public UInt32 GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (UInt32)m_oMapCfg.Count;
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
    /// Reads one record through the open m_oFileStream at data start plus its relative offset, then
    /// caches it. Needs _RealLoadTableAbstract to have succeeded first.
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

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }

        try
        {
            COctetsStream oOctetsStream = m_oTableMgr.os;
            oOctetsStream.Clear();
            oOctetsStream.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), oOctetsStream.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            SystemBuyCostCfg oValue = new SystemBuyCostCfg();
            // The key stored in the record is read back over oKey before insertion; Add throws on
            // a key already present, and the catch below turns that into a false result.
            oOctetsStream.UnMarshal(ref oKey);
            oOctetsStream.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the binary file and reads the header written by CreateOctetsFile. The file stays open
    /// for on-demand reads, and the result is cached, so the path is ignored once an index exists.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        else
        {
            if (!HasTableAbstract)
            {
                return false;
            }
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath.Equals(""))
        {
            return false;
        }

        try
        {
            COctetsStream oOctetsStream = m_oTableMgr.os;
            oOctetsStream.Clear();

            // FileStream open
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            // Every later read of records depends on this stream, so a file that fails to open
            // fails the whole index load.
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwOffset = 0;

            SystemBuyCostTableAbstract oAbstract = new SystemBuyCostTableAbstract();
            oOctetsStream.Clear();
            // The first 4 bytes give the length of the rest of the header, which is then read in a
            // single call.
            oOctetsStream.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, oOctetsStream.Data(), 0, sizeof(UInt32)) != sizeof(uint))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSize = 0;
            oOctetsStream.UnMarshal(ref dwSize);

            oOctetsStream.Clear();
            oOctetsStream.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, oOctetsStream.Data(), 0, (int)dwSize) != dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // After the data start offset, the rest of the header is key, offset and size triples
            // until the stream ends.
            oOctetsStream.UnMarshal(ref oAbstract.m_dwBeginDataOffset);
            ushort key;
            while (!oOctetsStream.eos())
            {
                key = 0;
                TableAbstractOffsetInfo tOffset = new TableAbstractOffsetInfo();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(ref tOffset.m_dwOffset);
                oOctetsStream.UnMarshal(ref tOffset.m_dwSize);
                oAbstract.m_oMapKey2OffsetInfo.Add(key, tOffset);
            }
            // Assigned only after the header parses fully, so a failed parse leaves no partial
            // index and a later call retries.
            m_oTableAbstract = oAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the file kept open for on-demand reads; records already in m_oMapCfg remain.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public SystemBuyCostTableAbstract TableAbstract 
    {
        get { return m_oTableAbstract; }
    }
}
