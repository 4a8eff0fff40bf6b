/*
 * Loads a table of GemstoneIndexCfg records keyed by a uint GemstoneID and serves lookups from a
 * sorted map. Load stores the manager, the reader and the file name, then either loads at once or
 * defers, and every getter loads on first need. Tab-separated text is parsed row by row. Binary
 * data is either one marshaled map or, when the static HasTableAbstract is set, a header index of
 * key, offset and size followed by records that can be read one key at a time through a file
 * stream kept open until UnInit. CreateOctetsFile turns a loaded text table into whichever binary
 * layout is selected, and every read and write goes through the manager's shared os buffer, which
 * each step clears first.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class GemstoneIndexTable
{
    // CTableMgr实例
    private CTableMgr m_oTableMgr = null;
    // 表名
    private string m_strFileName = null;
    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed variant. CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName = null;
    // 是否已被real load过
    private bool m_bRealLoad = false;
    // 是否是tab表
    private bool m_bIsTabFile;
    // 文件访问器
    private OBBENOR.IFileReader m_pFileReader = null;
    // 文件流
    private System.IO.FileStream m_oFileStream = null;

    // 所有数据
    private SortedDictionary<uint, GemstoneIndexCfg> m_oMapCfg = new SortedDictionary<uint, GemstoneIndexCfg>();

    /// <summary>
    /// Index taken from a binary file's header: where the record data starts, and for each key the
    /// record's offset (relative to that start) and its byte length.
    /// </summary>
    public class GemstoneIndexTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    // 默认实现
    private GemstoneIndexTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it selects the indexed binary layout for every instance at once, for reading and
    /// for writing; set it before any load.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Tries the given name first, then a variant with "_" plus the manager's
    /// m_strTableFileNameSuffix inserted before the extension. With suffix S, "Gem.txt.bytes"
    /// becomes "Gem_S.txt.bytes" because a trailing "bytes" extension moves the split back one dot,
    /// "Gem.txt" becomes "Gem_S.txt", and "Gem" becomes "Gem_S". Only the name that succeeds is
    /// kept in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFile = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            string strExtName = m_strFileName.Substring(nPos + 1);
            if (strExtName == "bytes")
            {
                // 查扩展名'.bytes'之前的部分
                int nPosTmp = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPosTmp >= 0)
                {
                    nPos = nPosTmp;
                }
            }
            strFile = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFile))
        {
            m_strRealFileName = strFile;
            return true;
        }
        return false;
    }



    // 私有接口
    public bool RealLoad()
    {
        // Uses the same two-name fallback as _LoadTableAbstract, but loads the whole table through
        // _RealLoad rather than only the header index.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFile = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            string strExtName = m_strFileName.Substring(nPos + 1);
            if (strExtName == "bytes")
            {
                // 查扩展名'.bytes'之前的部分
                int nPosTmp = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPosTmp >= 0)
                {
                    nPos = nPosTmp;
                }
            }
            strFile = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFile))
        {
            m_strRealFileName = strFile;
            return true;
        }
        return false;
    }



    /// <summary>
    /// Appends nothing until a header index has been read, so tables loaded without the indexed
    /// layout never report. Total is the number of keys in the index, and Loaded is the number of
    /// records read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (null == m_oTableAbstract)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }



    /*******************************************************
     * 加载表格数据
     * 
     * @return true/false
     *******************************************************/
    public bool _RealLoad(string strFileName)
    {
        // Later calls return at once, so a table fully loaded once is never re-read or merged
        // twice.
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
            // Plain binary layout: the whole file is one marshaled map that is read straight into
            // m_oMapCfg.
            if (!HasTableAbstract)
            {
                // 清空一下
                m_oTableMgr.os.Clear();
                COctetsStream os = m_oTableMgr.os;
                // 先把文件加载出来
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                // 然后解序列化
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Indexed layout: the header is read first because it gives the offset at which
                // the record data begins.
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    // 记录开始读数据的偏移
                    COctetsStream os = m_oTableMgr.os;
                    // Everything from the data start to the end of the file is records. A 100-byte
                    // file whose data begins at 32 yields a 68-byte read.
                    uint offset = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(offset);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)offset) != (long)offset)
                    {
                        CLogProcessor.Instance().LOG_CRI("GemstoneIndexTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record is a key followed by its value, repeated until the buffer is
                    // used up.
                    while (!os.eos())
                    {
                        uint key = 0;
                        GemstoneIndexCfg value = new GemstoneIndexCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Records already fetched one by one through GetGemstoneIndexCfg are kept,
                        // and the copy read here is dropped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // 关闭文件流
            if (null != m_oFileStream)
            {
                // After a full load, no later per-key read is needed, so the stream opened by
                // _RealLoadTableAbstract is closed here.
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text path: a missing or empty file counts as a failed load.
        string contents = m_pFileReader.ReadFile(strFileName);
        if (contents == null || contents.Equals(string.Empty) == true)
        {
            return false;
        }
        TxtTabFile pTabFile = new TxtTabFile(false);
        if (!pTabFile.LoadContent(contents))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Holds the ID of the record the previous row belonged to, so that rows without a new ID
        // can be attached to it.
        uint dwGemstoneIDPrev = 0;
        for (int line = 0; line < pTabFile.GetRowCount(); ++line)
        {
            string strGemstoneID;
            pTabFile.GetUtf16StringWithoutEmpty(line, "GemstoneID", "", out strGemstoneID);

            uint dwGemstoneID = 0;
            pTabFile.GetUInt32(line, "GemstoneID", (uint)0, out dwGemstoneID);

            // An empty GemstoneID on the first row means an empty table, which still counts as
            // successfully loaded.
            if ("" == strGemstoneID && 0 == line)
            {
                m_bRealLoad = true;
                return true;
            }

            GemstoneIndexCfg pCfg = null;
            // A row starts a new record on the first row, or when it has a non-empty ID that
            // differs from the previous one. With IDs 5, empty, 5, 7, only the rows for 5 and 7
            // create records, and the two middle rows add nothing.
            if ((("" != strGemstoneID) && (dwGemstoneIDPrev != dwGemstoneID)) || (0 == line))
            {
                if (null != _GetGemstoneIndexCfg(dwGemstoneID))
                {
                    // A repeated key that is not on the row right after its first use fails the
                    // whole load; the logged row number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3, dwGemstoneID);
                    return false;
                }
                pCfg = new GemstoneIndexCfg();

                pCfg.m_dwGemstoneID = dwGemstoneID;

                pTabFile.GetInt32(line, "Index", (int)0, out pCfg.m_nIndex);
                pTabFile.GetInt32(line, "AttributeSuitID", (int)0, out pCfg.m_nAttributeSuitID);
                pTabFile.GetUInt32(line, "SuitProb", (uint)0, out pCfg.m_dwSuitProb);
                pTabFile.GetInt32(line, "HeroPoolID", (int)0, out pCfg.m_nHeroPoolID);
                pTabFile.GetInt32(line, "MilitaryLvFloat", (int)0, out pCfg.m_nMilitaryLvFloat);

                m_oMapCfg[pCfg.m_dwGemstoneID] = pCfg;
            }
            else
            {
                // Continuation row: its columns are not read, and the previous record stays
                // current.
                dwGemstoneID = dwGemstoneIDPrev;
            }

            // Re-fetched from the map so that dwGemstoneIDPrev always holds the key of the record
            // the row was attached to.
            pCfg = _GetGemstoneIndexCfg(dwGemstoneID);
            dwGemstoneIDPrev = pCfg.m_dwGemstoneID;
        }

        m_bRealLoad = true;
        return true;
    }




    /*******************************************************
     * 装载表格数据
     * 
     * @return true/false
     *******************************************************/
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // These fields must be set before any other method runs, because every load path reads
        // them.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false nothing is read yet; the first getter call triggers loading.
        return bRealLoad ? RealLoad() : true;
    }


    public bool CreateOctetsFile()
    {
        // Only a tab table can be converted; a table that was already loaded from binary returns
        // false.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Plain layout: the whole map is marshaled in one piece, the same way _RealLoad unmarshals
        // it.
        if (!HasTableAbstract)
        {
            // 先清空一下
            m_oTableMgr.os.Clear();
            // 先搞个COctetsStream
            COctetsStream os = m_oTableMgr.os;
            // 把tab中的数据序列化
            os.Marshal(m_oMapCfg);
            // 用FileStream写文件
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            GemstoneIndexTableAbstract oTableAbstract = new GemstoneIndexTableAbstract();
            // 先清空一下
            m_oTableMgr.os.Clear();
            // 先搞个COctetsStream
            COctetsStream os = m_oTableMgr.os;
            // 序列化每条记录
            FileStream fileStream = null;
            // Records are marshaled back to back into os. Each offset is os's size before the
            // record, and each length is the growth in size, so offsets count from the start of
            // the data section.
            foreach (var item in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(item.Key);
                os.Marshal(item.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oOffsetInfo;
            }
            // 用FileStream写文件
            {
                // Header layout: head size, data start offset, then a (key, offset, size) triple
                // for each record, followed by the records themselves. This matches what
                // _RealLoadTableAbstract reads.
                COctetsStream osFile = new COctetsStream();
                // 占位，后面会回来修改开始写数据的偏移
                uint dwOffsetDataBegin_1 = 0;
                osFile.Marshal(dwOffsetDataBegin_1);
                // Position right after the head-size field; _RealLoadTableAbstract reads that
                // field as exactly 4 bytes.
                uint dwHeadBegin = (uint)osFile.Size();
                // 需要序列化的东西: s_oMapKey2OffsetInfo + 头大小 + 开始偏移
                // 先序列化头大小和开始偏移
                osFile.Marshal(dwOffsetDataBegin_1);
                // 序列化GemstoneID到偏移
                foreach (var item in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    osFile.Marshal(item.Key);
                    osFile.Marshal(item.Value.m_dwOffset);
                    osFile.Marshal(item.Value.m_dwSize);
                }
                // 回去修改开始写数据偏移
                osFile.Set(dwHeadBegin - sizeof(uint), (uint)osFile.Size() - dwHeadBegin);
                // The first Set patches the head size (the byte count after the first field). This
                // one patches the data start, which is that count plus the first field, so a head
                // of 28 bytes puts the data at 32.
                osFile.Set(dwHeadBegin, (uint)osFile.Size());
                osFile.PushBack(os.Data(), os.Size());
                fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(osFile.Data(), 0, (int)osFile.Size());
                fileStream.Flush();
                fileStream.Close();
            }
        }
        return true;
    }



    /*******************************************************
     * 用唯一键GemstoneID从表格数据中取出元素
     * 
     * @return GemstoneIndexCfg
     *******************************************************/
    public GemstoneIndexCfg GetGemstoneIndexCfg(uint key)
    {
        GemstoneIndexCfg pInfo = null;
        // A key that is already cached is returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out pInfo) && null != pInfo)
        {
            return pInfo;
        }
        // Text tables, and binary tables without the index, can only be loaded whole.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // Indexed binary: only the header is loaded, and the one record is read if the index
            // lists the key; an unknown key returns null without any read.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            // The result is not checked; the map lookup below returns null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pInfo = null;
        m_oMapCfg.TryGetValue(key, out pInfo);
        return pInfo;
    }






    /*******************************************************
    * 用唯一键GemstoneID从表格数据中取出元素
    * 
    * @return GemstoneIndexCfg
    *******************************************************/
    private GemstoneIndexCfg _GetGemstoneIndexCfg(uint key)
    {
        GemstoneIndexCfg pInfo = null;
        if (!m_oMapCfg.TryGetValue(key, out pInfo))
        {
            return null;
        }
        return pInfo;
    }



    /*******************************************************
     * 返回整个表格数据
     * 
     * @return SortedDictionary<uint, GemstoneIndexCfg>
     *******************************************************/
    public SortedDictionary<uint, GemstoneIndexCfg> GetAllGemstoneIndexCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }


    /*******************************************************
     * 元素个数
     * 
     * @return uint
     *******************************************************/
    public uint GetCount()
    {
        // Without the index, counting requires a full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        // With the index, the count comes from the header alone, so it can exceed the number of
        // records loaded so far.
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }



    /*******************************
    * 是否已被真正加载过
    * 
    * @return: bool
    *******************************/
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
    /// Reads one record from the stream kept open since the header was loaded. It returns true
    /// without reading if the key is already cached, and false if the key is absent from the index.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize((uint)offsetInfo.m_dwSize);
            // The file position is the data start plus the record's own offset. With data at 32
            // and a record offset of 20, the read begins at byte 52.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize)
                != (long)offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            GemstoneIndexCfg value = new GemstoneIndexCfg();
            // The key stored in the record replaces oKey before it is added to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }



    /// <summary>
    /// Reads only the header index and keeps the file stream open for later per-key reads. Once an
    /// index is loaded, any path returns true without reading again.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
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
            // 清空一下
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // This stream is owned by the table and is released by UnInit, or closed after a full
            // load in _RealLoad.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }
            // 先加载4字节大小，看看有多大
            uint offsetRead = 0;
            GemstoneIndexTableAbstract oTableAbstract = new GemstoneIndexTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the size of the header that follows them.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offsetRead, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            // 先解出头大小
            uint dwHeadSize = 0;
            os.UnMarshal(ref dwHeadSize);
            os.Clear();
            // The header is read starting right after the 4-byte size field, and is then decoded
            // from the buffer alone.
            os.Resize(dwHeadSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)offsetRead + 4, os.Data(), 0, (int)dwHeadSize) != dwHeadSize)
            {
                CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // 解出开始数据的偏移和个别放置偏移的偏移
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // The remaining header bytes are (key, offset, size) triples until the buffer ends.
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
            }
            // Published only after the whole header has decoded, so a failure part way through
            // leaves m_oTableAbstract null and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }



    /// <summary>
    /// Releases the stream kept open for per-key reads. After this call, per-key reads can no
    /// longer use it.
    /// </summary>
    public void UnInit()
    {
        if (null != m_oFileStream)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }



    /// <summary>
    /// Null until a header index has been read.
    /// </summary>
    public GemstoneIndexTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }


}
