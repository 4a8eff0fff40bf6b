/*
 * Loads the item-use configuration table keyed by item ID, either by parsing a tab-separated text
 * file or by unmarshalling a binary octets file, and can write a parsed text table back out as a
 * ".bytes" file. When the static HasTableAbstract flag is set and the source is binary, the file
 * carries a header of per-key offsets, so lookups and counts can read only that header and then
 * fetch single records on demand. Otherwise the first lookup forces a full load into m_oMapCfg.
 * Every stage reuses the manager's shared stream m_oTableMgr.os and clears it before use, so these
 * calls must not run interleaved.
 */
using OBBENOR;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

// 道具使用效果表
public class ItemUseTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool   m_bRealLoad;
    private bool   m_bIsTabFile;
    /// <summary>
    /// Cache of parsed records in ascending key order; in header mode it fills one key at a time.
    /// </summary>
    private SortedDictionary<uint, ItemUseCfg> m_oMapCfg = new SortedDictionary<uint, ItemUseCfg>();
    private IFileReader m_pFileReader;
    /// <summary>
    /// Kept open after the header is read so per-key reads can seek into it; UnInit releases it.
    /// </summary>
    private FileStream  m_oFileStream;
    private ItemUseTableAbstract m_oTableAbstract = null;
    static public bool HasTableAbstract;

    /// <summary>
    /// Tries the configured name first, then the suffixed variant, and records the name that worked
    /// in m_strRealFileName for later per-key reads.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string tmpFile = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            // For "ItemUse.txt.bytes" the suffix goes before ".txt", giving "ItemUse_S.txt.bytes"
            // where S is the manager's suffix; "ItemUse.txt" gives "ItemUse_S.txt", and a name
            // with no dot gets "_S" appended.
            if ( m_strFileName.Substring(index + 1) == "bytes" )
            {
                int tmplIndex = m_strFileName.Substring( 0, index/*index of '.'*/ ).LastIndexOf('.');
                if ( tmplIndex >= 0 )
                    index = tmplIndex;
            }
            tmpFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            tmpFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(tmpFile))
        {
            m_strRealFileName = tmpFile;
            return true;
        }
         return false;
    }

    // 这个方法尽量不要使用，严禁在主逻辑中使用
    public bool RealLoad()
    {
        // Same two-name fallback as _LoadTableAbstract, but for a full load; because _RealLoad
        // returns true early once loaded, a repeat call does no work.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string tmpFile = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int tmplIndex = m_strFileName.Substring(0, index/*index of '.'*/).LastIndexOf('.');
                if (tmplIndex >= 0)
                    index = tmplIndex;
            }
            tmpFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            tmpFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(tmpFile))
        {
            m_strRealFileName = tmpFile;
            return true;
        }

        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Prints nothing unless the header has been loaded; in header mode it reports how many
        // keys the file holds against how many records are cached.
        if (null == m_oTableAbstract) return;
        if (ItemUseTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            return;
        }
        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n" );
    }
    // 这个方法尽量不要使用，严禁在主逻辑中使用
    public bool _RealLoad(string strFileName)
    {
        // Once loaded, any later call returns true whatever file name is passed.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if (false == m_bIsTabFile)
        {
            // Binary without a header: the whole file is one marshalled dictionary that replaces
            // the cache contents in one step.
            if (false == ItemUseTable.HasTableAbstract)
            {
                COctetsStream oStream = m_oTableMgr.os;
                oStream.Clear();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    return false;
                }
                try
                {
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("ItemUseTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream oStream = m_oTableMgr.os;
                    oStream.Clear();
                    // The data section runs from the header's begin offset to the end of the file
                    // and is read in one block.
                    uint length = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oStream.Clear();
                    oStream.Resize(length);
                    if (length != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oStream.Data(), 0, (int)length))
                    {
                        CLogProcessor.Instance().LOG_CRI("ItemUseTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!oStream.eos())
                    {
                        uint dwKey = 0;
                        ItemUseCfg pCfg = new ItemUseCfg();
                        oStream.UnMarshal(ref dwKey);
                        oStream.UnMarshal(pCfg);
                        // Records already fetched one at a time are kept, so keys fetched earlier
                        // are not added twice.
                        if ( !m_oMapCfg.ContainsKey(dwKey) )
                            m_oMapCfg.Add(dwKey, pCfg);
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("ItemUseTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load every record is cached, so the open file is no longer needed for
            // per-key reads.
            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string     strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (false == oTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwLastLineID = 0;
        for (int lineno = 0; lineno < oTabFile.GetRowCount(); lineno++)
        {

            // 解析ID
            string strId = "";
            oTabFile.GetUtf16StringWithoutEmpty(lineno, "ItemID", "", out strId);
            uint dwId = 0;
            oTabFile.GetUInt32(lineno, "ItemID", 0, out dwId);

            // An empty ID on the first row means an empty table, which still counts as loaded.
            if (strId == "" && 0 == lineno)
            {
                m_bRealLoad = true;
                return true;
            }

            ItemUseCfg pAttrib = null;
            // A new record starts on the first row or on a row whose non-empty ID differs from the
            // previous row; a row with an empty ID or a repeated ID continues the previous record
            // and adds no fields.
            if ((strId != "" && dwLastLineID != dwId) || 0 == lineno)
            {
                // An ID that reappears after a different ID fails the whole load; the logged line
                // is the row index plus 3.
                if (null != _GetItemUseCfg(dwId))
                {
                    // 道具id重复
                    CLogProcessor.Instance().LOG_CRI("ItemUseTable::Load, Error in line {0}, Key '{1}' already exists!", lineno + 3, dwId);
                    return false;
                }
                pAttrib = new ItemUseCfg();
                pAttrib.m_dwItemID = dwId;

                // 道具使用类型
                {
                    string tmputf8 = "";
                    oTabFile.GetUtf16StringWithoutEmpty(lineno, "UseType", "EIUT_NONE", out tmputf8);
                    try
                    {
                        // An unparsable UseType is ignored and leaves the field at the value
                        // ItemUseCfg gives it.
                        pAttrib.m_eUseType = (EItemUseType)Enum.Parse(typeof(EItemUseType), tmputf8);
                    }
                    catch (Exception e)
                    {

                    }
                }

                // 道具的数值, 根据道具类型不同, 他的意义也不同. 
                oTabFile.GetUInt32(lineno, "Numerical", 0u, out pAttrib.m_dwNumerical);

                // 添加列表
                m_oMapCfg[pAttrib.m_dwItemID] = pAttrib;
            }
            else
            {
                // A continuation row inherits the previous ID so dwLastLineID stays on the current
                // record.
                dwId = dwLastLineID;
            }
            pAttrib = _GetItemUseCfg(dwId);
            dwLastLineID = pAttrib.m_dwItemID;
        }

        m_bRealLoad = true;

        return true;
    }

    // 只加载表的基本信息, 并不具体加载内容. 所有的Get函数会在内部判断是否真正加载, 如果没有加载则会真正的加载该表
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the inputs; with bRealLoad false nothing is read until a getter needs data.
        m_oTableMgr   = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile  = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    // <因为将来数据表可能是在Server端生成, 可能会随时更新, 如果使用TabFile的方式可能会导致Server Crush. 
    //  因此这里采用:当客户端设Table.Init的时候, 服务端将数据表整体导出为单字节流文件, 客户端需要发送给服务端其数据表各个Octets文件的CRC, 
    //  服务端经过比较如果CRC某项不同, 则会将此单字节流文件发送给客户端, 否则Table.Init的时候客户端不需要加载单字节流文件. 
    //  因此这个函数单纯的是为了客户端不可能将整个Tab文件加载到内存而读取文件流, 需要转换成OctetsStream.>
    public bool CreateOctetsFile()
    {
        // Only a table parsed from text can be exported; the output name is the resolved real file
        // name plus ".bytes".
        if(m_bIsTabFile == false )
        {
            return false ;
        }
        if (false == m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if ( false == ItemUseTable.HasTableAbstract )
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            oStream.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            ItemUseTableAbstract tmpAbstract = new ItemUseTableAbstract();

            COctetsStream tmpStream = m_oTableMgr.os;
            tmpStream.Clear();

            FileStream fs = null;

            foreach (KeyValuePair<uint, ItemUseCfg> kmPair in m_oMapCfg)
            {
                // Offsets are relative to the start of the data section, in ascending key order,
                // and each size covers the marshalled key plus record.
                TableAbstractOffsetInfo tmpOffsetInfo = new TableAbstractOffsetInfo();

                tmpOffsetInfo.m_dwOffset = tmpStream.Size();
                tmpStream.Marshal(kmPair.Key);
                tmpStream.Marshal(kmPair.Value);
                tmpOffsetInfo.m_dwSize = tmpStream.Size() - tmpOffsetInfo.m_dwOffset;

                tmpAbstract.m_oMapKey2OffsetInfo[kmPair.Key] = tmpOffsetInfo;
            }

            {

                // Header layout: a uint holding the header length, the begin-data offset, then
                // key/offset/size triples; both leading values start as zero placeholders.
                COctetsStream headStream = new COctetsStream();

                uint dwBeginDataOffset = 0;
                headStream.Marshal(dwBeginDataOffset);

                // 计算BeginOffset = 头的大小 + 自己的Size + 数据的长度( dwBeginDataOffset )
                uint dwOffset = headStream.Size();

                headStream.Marshal(dwBeginDataOffset);
                foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in tmpAbstract.m_oMapKey2OffsetInfo)
                {
                    headStream.Marshal(pair.Key);
                    headStream.Marshal(pair.Value.m_dwOffset);
                    headStream.Marshal(pair.Value.m_dwSize);
                }
                // With 4-byte uints and two records the header is 4 + 4 + 24 = 32 bytes, so the
                // first slot becomes 28 (bytes after itself) and the begin-data offset becomes 32,
                // the file position where the data section starts.
                headStream.Set(dwOffset - sizeof(uint), headStream.Size() - dwOffset);
                headStream.Set(dwOffset, headStream.Size());
                headStream.PushBack(tmpStream.Data(), tmpStream.Size());

                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(headStream.Data(), 0, (int)headStream.Size());
                fs.Flush();
                fs.Close();
            }

        }
        return true;
    }

    public ItemUseCfg GetItemUseCfg(uint key)
    {
        ItemUseCfg pCfg = null;
        // A cached record is returned without touching the file.
        if( m_oMapCfg.TryGetValue(key, out pCfg) && null != pCfg )
        {
            return pCfg;
        }

        // Text sources and files without a header need a full load before any lookup.
        if ( false == ItemUseTable.HasTableAbstract || m_bIsTabFile )
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo tmpOffsetInfo = null;
            // A key missing from the header returns null without reading record data.
            if ( false == m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tmpOffsetInfo) )
            {
                return null;
            }
            _ReadLoadByKey( m_strRealFileName, key );
        }

        // A failed read leaves the key uncached, so this returns null.
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    private ItemUseCfg _GetItemUseCfg(uint key)
    {
        ItemUseCfg pCfg = null;
        // Looks only in the cache and never triggers loading; the text parser uses it to detect
        // duplicate IDs.
        if (false == m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    public SortedDictionary<uint, ItemUseCfg> GetAllItemUseCfg()
    {
        // Forces a full load, including in header mode, and returns the live cache rather than a
        // copy.
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // In header mode the count comes from the header's key map, so no record data is read.
        if ( false == ItemUseTable.HasTableAbstract || m_bIsTabFile )
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return 0;
                }
            }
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

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads exactly one record's bytes at begin offset plus record offset, then unmarshals the
    /// stored key followed by the record into the cache.
    /// </summary>
    private bool _ReadLoadByKey(
        string strFilePath,
        uint oKey)
    {
        // Needs the header and the file stream opened by _RealLoadTableAbstract.
        if (null == m_oTableAbstract) return false;
        if ( m_oMapCfg.ContainsKey(oKey) ) return true;
        TableAbstractOffsetInfo tmpOffsetInfo = null;
        if (false == m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tmpOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            oStream.Resize(tmpOffsetInfo.m_dwSize);
            if (tmpOffsetInfo.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tmpOffsetInfo.m_dwOffset), oStream.Data(), 0, (int)(tmpOffsetInfo.m_dwSize)))
            {
                CLogProcessor.Instance().LOG_CRI("ItemUseTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            {
                ItemUseCfg pCfg = new ItemUseCfg();
                oStream.UnMarshal(ref oKey);
                oStream.UnMarshal(pCfg);
                m_oMapCfg.Add(oKey, pCfg);
            }
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("ItemUseTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    // ↓helpers
    // tables' function
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is loaded once; later calls return true whatever path is passed.
        if (m_oTableAbstract != null) { return true; }

        if (false == ItemUseTable.HasTableAbstract)
        {
            return false;
        }

        // Headers exist only in binary files and only while HasTableAbstract is set.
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
            // 先读文件头
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }
            uint offset = 0;
            ItemUseTableAbstract tmpAbstract = new ItemUseTableAbstract();
            oStream.Clear();
            oStream.Resize(sizeof(uint));
            // The first uint gives the length of the rest of the header, which is then read in one
            // block starting right after it.
            if (sizeof(uint) != m_pFileReader.ReadFile(m_oFileStream, (int)offset, oStream.Data(), 0, sizeof(uint) ) )
            {
                CLogProcessor.Instance().LOG_CRI("ItemUseTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint headlength = 0;
            oStream.UnMarshal(ref headlength);
            oStream.Clear();
            oStream.Resize( headlength );
            if (headlength != m_pFileReader.ReadFile(m_oFileStream, (int)(offset + sizeof(uint) ) , oStream.Data(), 0, (int)headlength))
            {
                CLogProcessor.Instance().LOG_CRI("ItemUseTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            oStream.UnMarshal(ref tmpAbstract.m_dwBeginDataOffset);
            // Triples are read until the header block runs out; a repeated key makes Add throw,
            // which the catch turns into a failed load.
            while(!oStream.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                oStream.UnMarshal(ref dwKey);
                oStream.UnMarshal(ref pInfo.m_dwOffset);
                oStream.UnMarshal(ref pInfo.m_dwSize);
                tmpAbstract.m_oMapKey2OffsetInfo.Add( dwKey, pInfo );
            }
            m_oTableAbstract = tmpAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("ItemUseTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    // tables' function
    public void UnInit()
    {
        // Closes the stream kept open for per-key reads and clears the field.
        if (null != m_oFileStream)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// In-memory header: where record data starts in the file and each key's offset and size within
    /// that data.
    /// </summary>
    public class ItemUseTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    public ItemUseTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
