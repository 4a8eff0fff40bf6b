/*
 * Loads records keyed by a uint item ID from either a tab-separated text file or a binary .bytes
 * file, keeps them in a sorted map, and can export a loaded text table as binary. Load stores the
 * manager, reader and name, and may call RealLoad at once; otherwise lookups, counts and exports
 * trigger loading on first use. In binary mode with the static HasTableAbstract flag set, only a
 * header mapping each key to an offset and size is read, the file stays open, and
 * GetGodcastBlessItemCfg pulls single records in on demand. UnInit closes that open file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class GodcastBlessItemTable
{
    /// <summary>
    /// Supplies the shared scratch stream os, used by every read here, and the suffix used to build
    /// the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant;
    /// CreateOctetsFile appends .bytes to it to name the output.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad then returns true at once, and nothing
    /// here clears it, so a table is fully loaded at most once.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for tab-separated text input; false means a binary file, the only case where the header
    /// and per-key reads apply.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open after it returns, so _ReadLoadByKey can read
    /// single records from it later.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// Null until a binary header has been read; once set, _RealLoadTableAbstract returns true for
    /// any path without reading again.
    /// </summary>
    private GodcastBlessItemTableAbstract m_oTableAbstract;

    public GodcastBlessItemTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
  // Key：道具ID  Value：神铸系统附魔记录
  private SortedDictionary<uint, GodcastBlessItemCfg> m_oMapCfg = new SortedDictionary<uint, GodcastBlessItemCfg>();

 

    /// <summary>
    /// Same two-step name resolution as RealLoad, but it only reads the binary header; on success
    /// m_strRealFileName records which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 直接是文件名.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 直接是文件名 + suffix.
        string strReadyLoadFileName = "";

        // 不带路径的文件名.
        int nLastPointIndex = m_strFileName.LastIndexOf('.');
        if (nLastPointIndex >= 0)
        {
            // .bytes! 去掉.bytes
            if (m_strFileName.Substring(nLastPointIndex + 1).Equals("bytes"))
            {
                // 再找一下去掉bytes后最后一个.的位置.
                int nNext2LastPointIndex = m_strFileName.Substring(0, nLastPointIndex).LastIndexOf('.');
                // 再找到了!
                if (nNext2LastPointIndex >= 0)
                {
                    nLastPointIndex = nNext2LastPointIndex;
                }
            }

            // With suffix zh, Data/Item.txt becomes Data/Item_zh.txt, and Item.txt.bytes becomes
            // Item_zh.txt.bytes because the search steps back past .bytes; Item.bytes has no
            // earlier dot and gives Item_zh.bytes.
            strReadyLoadFileName = m_strFileName.Substring(0, nLastPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPointIndex);
        }
        else
        {
            // No dot at all, so the suffix is appended: Item becomes Item_zh.
            strReadyLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strReadyLoadFileName))
        {
            m_strRealFileName = strReadyLoadFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name first, then the suffixed name built the same way; false only when
    /// both fail, and m_strRealFileName is left unchanged then.
    /// </summary>
    public bool RealLoad()
    {
        // 直接是文件名.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 直接是文件名 + suffix.
        string strReadyLoadFileName = "";

        // 不带路径的文件名.
        int nLastPointIndex = m_strFileName.LastIndexOf('.');
        if (nLastPointIndex >= 0)
        {
            // .bytes! 去掉.bytes
            if (m_strFileName.Substring(nLastPointIndex + 1).Equals("bytes"))
            {
                // 再找一下去掉bytes后最后一个.的位置.
                int nNext2LastPointIndex = m_strFileName.Substring(0, nLastPointIndex).LastIndexOf('.');
                // 再找到了!
                if (nNext2LastPointIndex >= 0)
                {
                    nLastPointIndex = nNext2LastPointIndex;
                }
            }

            strReadyLoadFileName = m_strFileName.Substring(0, nLastPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastPointIndex);
        }
        else
        {
            strReadyLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strReadyLoadFileName))
        {
            m_strRealFileName = strReadyLoadFileName;
            return true;
        }

        return false;
    }

    public void ProfileLoaded( StringBuilder sb)
    {
        // Writes a line only when a binary header is loaded, so text tables and headerless
        // binaries add nothing; Total is the header's key count and Loaded is how many records are
        // in memory so far.
        if(m_oTableAbstract == null)
        {
            return;
        }

        if (GodcastBlessItemTable.HasTableAbstract)
        {
            sb.Append("FileName="+m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Loads the whole table from one name in one of three ways: headerless binary, binary with
    /// header, or tab-separated text; a failed read or unmarshal returns false with m_bRealLoad
    /// still unset.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // 如果已经加载过了，就直接返回true
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails without touching the reader.
        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)
		{
            // 不是以tab分隔的文件，那么是以bytes结尾的二进制文件

            // 不使用表摘要，直接加载整个bytes结尾的文件
            if (HasTableAbstract == false)
            {
                // Headerless layout: the file is a single marshalled map, as CreateOctetsFile
                // writes when HasTableAbstract is off.
                COctetsStream stream = m_oTableMgr.os;
                stream.Clear();
                // 加载文件
                if (m_pFileReader.ReadOctetsFile(strFileName, stream) == false)
                {
                    return false;
                }

                // 反序列化
                try
                {
                    stream.UnMarshal(m_oMapCfg);
                }
                catch (Exception e1)
                {
                    CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens the file and reads its header; the open stream is then used for the
                    // bulk read below.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    // 剩下的所有数据读取出来
                    COctetsStream stream = m_oTableMgr.os;
                    stream.Clear();
                    // Every byte after the header is record data; for a 100-byte file whose data
                    // starts at offset 32, 68 bytes are read from offset 32.
                    uint dwLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    stream.Clear();
                    stream.Resize(dwLength);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, stream.Data(), 0, (int)dwLength) != dwLength)
                    {
                        CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // 反序列化出每条记录
                    while (!stream.eos())
                    {
                        // 存放Key的变量不能定义到外面，应为都是引用还有缓存池，可能会存在一个键对应多个key的情况;
                        uint oKey = 0;
                        GodcastBlessItemCfg pValue = new GodcastBlessItemCfg();
                        stream.UnMarshal(ref oKey);
                        stream.UnMarshal(pValue);
                        // Records lie back to back as key then value; if a key repeats, the first
                        // copy is kept and later ones are dropped.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, pValue);
                        }
                    }
                }
                catch (Exception e1)
                {
                    CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // With every record now in memory, lookups are answered from the map and the open file
            // is no longer needed for them.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            // 已经载入正式数据
            m_bRealLoad = true;
            return true;
		}

        // 读文件
        string strContent = m_pFileReader.ReadFile(strFileName);
        // Text path: a missing or empty file counts as failure.
        if ((strContent == null) || (strContent == string.Empty))
        {
            return false;
        }

        TxtTabFile pTabFile = new TxtTabFile(false);

        // 加载文件
        if (false == pTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Key of the record being built, so continuation rows know which record to extend.
        uint last_key = 0;
        for (int line = 0; line < pTabFile.GetRowCount(); line++)
        {
            string strFirstColumn;
            pTabFile.GetUtf16StringWithoutEmpty(line, "ItemID", "", out strFirstColumn);
            uint key = 0;
            pTabFile.GetUInt32(line, "ItemID", 0, out key);
            // A blank ItemID on the first row means the table has no records, which still counts
            // as a successful load.
            if (strFirstColumn == "" && line == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            GodcastBlessItemCfg pCfg = null;
            // A row opens a new record when its ItemID is non-empty and differs from the previous
            // one, or it is the first row; otherwise it continues the current record. ItemIDs 5,
            // blank, 5, 7 give record 5 with three rows and record 7 with one.
            if ((strFirstColumn != "" && last_key != key) || line == 0)
            {
                // A key that returns after other keys in between aborts the whole load; the
                // reported line is the row index plus 3.
                if (_GetGodcastBlessItemCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3, key);
                    return false;
                }

                // 载入当前行
                // 分配
                pCfg = new GodcastBlessItemCfg();
                pCfg.m_dwItemID = key;
                pTabFile.GetUInt32(line, "Duration", 0, out pCfg.m_dwDuration);
                pTabFile.GetUInt32(line, "AttrRate", 0, out pCfg.m_dwAttrRate);
                m_oMapCfg[pCfg.m_dwItemID] = pCfg;
            }
            else
            {
                // Continuation rows use the current record's key instead of whatever the blank or
                // repeated cell parsed to.
                key = last_key;
            }

            pCfg = _GetGodcastBlessItemCfg(key);
            bool bOk;
            uint dwWeaponId;

            bOk = false;
            dwWeaponId = 0;
            string strWeaponId = "";
            pTabFile.GetUtf16StringWithoutEmpty(line, "WeaponId", "", out strWeaponId );
            {
                // Any row, the first of a record included, may add one weapon effect; a blank
                // WeaponId adds nothing, and a repeated WeaponId in the same record overwrites the
                // earlier effect.
                bOk = strWeaponId != "";
                if( bOk )
                {
                    pTabFile.GetUInt32(line, "WeaponId", 0, out dwWeaponId);

                    GodcastBlessItemEffect item = new GodcastBlessItemEffect();
                    pTabFile.GetUtf16String(line, "EffectStr", "", out item.m_strEffectStr);
                    pTabFile.GetUtf16String(line, "EffectStr1", "", out item.m_strEffectStr1);
                    pCfg.m_oWeaponEffectTable[dwWeaponId] = item;
                }
   
            }





            // Taken from the record rather than from key, so last_key names a record that is in
            // the map.
            last_key = pCfg.m_dwItemID;
        }

        // 已经载入正式数据
        m_bRealLoad = true;
        return true;
    }

    // 加载
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores its inputs unless bRealLoad is set; otherwise data is read on the first
        // lookup, count or export. bIsTabFile defaults to text input.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        return true;
    }

    // 固化流操作
    public bool CreateOctetsFile()
    {
        // Export only works from a text table; a binary-mode table returns false without writing.
        if(m_bIsTabFile)
        {
            // 没加载载入整个表
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return false;
                }
            }

            // 不创建表摘要，兼容老表
            if (!GodcastBlessItemTable.HasTableAbstract)
            {
                // 创建流
                COctetsStream stream = m_oTableMgr.os;
                // Without a header, the output is just the marshalled map, which the headerless
                // branch of _RealLoad reads back.
                stream.Clear();

                // 序列化
                stream.Marshal(m_oMapCfg);

                // 保存流

                // 创建文件流
                FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

                // 写文件
                oFileStream.Write(stream.Data(), 0, (int)stream.Size());
                oFileStream.Flush();

                // 关闭
                oFileStream.Close();
            }
            else
            {
                // With a header, records are marshalled first, so each one's offset and size are
                // known before the header is built.
                GodcastBlessItemTableAbstract pTableAbstract = new GodcastBlessItemTableAbstract();

                // 创建临时流，用于保存所有记录的序列化数据，因为表头存储的信息依赖于数据流，所以先处理数据
                COctetsStream pTempStream = m_oTableMgr.os;
                pTempStream.Clear();

                FileStream oFileStream = null;

                // 对所有数据进行序列化并保存表偏移和长度信息
                foreach (KeyValuePair<uint, GodcastBlessItemCfg> item in m_oMapCfg)
                {
                    // 记录序列化数据的偏移
                    TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                    // Offsets count from the start of record data, not from the file start;
                    // readers add m_dwBeginDataOffset.
                    pInfo.m_dwOffset = pTempStream.Size();

                    // 序列化数据并保存
                    pTempStream.Marshal(item.Key);
                    pTempStream.Marshal(item.Value);

                    // 记录序列化数据的长度
                    pInfo.m_dwSize = pTempStream.Size() - pInfo.m_dwOffset;

                    // 保存偏移
                    pTableAbstract.m_oMapKey2OffsetInfo[item.Key] = pInfo;
                }

                // 创建流
                COctetsStream stream = new COctetsStream();

                // 表摘要序列化
                {
                    // 摘要长度
                    uint headOffset = 0;
                    // Placeholder for the header length, patched once the header is complete; a
                    // new stream is used because the shared one still holds the record bytes.
                    stream.Marshal(headOffset);

                    {
                        // 摘要数据的偏移
                        uint dataOffset = stream.Size();

                        // 摘要数据序列化
                        stream.Marshal(headOffset);
                        // For two records the header is 4 bytes of length, 4 of data start and 2 ×
                        // 12 of entries, 32 in all; the length slot gets 28, the data-start slot
                        // gets 32, and record bytes follow from offset 32.
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in pTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            // Key, offset, size in this order, matching the reader in
                            // _RealLoadTableAbstract.
                            stream.Marshal(item.Key);
                            stream.Marshal(item.Value.m_dwOffset);
                            stream.Marshal(item.Value.m_dwSize);
                        }

                        // 设置摘要大小
                        // 因为存摘要大小时用uint类型，序列化后占用4个字节，所以-4
                        stream.Set(dataOffset - 4, stream.Size() - dataOffset);
                        // 设置摘要数据的起始offset
                        stream.Set(dataOffset, stream.Size());

                        // 保存数据
                        stream.PushBack(pTempStream.Data(), pTempStream.Size());


                        // 创建文件流
                        oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

                        // 写文件
                        oFileStream.Write(stream.Data(), 0, (int)stream.Size());
                        oFileStream.Flush();

                        // 关闭
                        oFileStream.Close();
                    }
                }
            }
        }
        else {
            return false;
        }
        return true;
    }

    // 取得道具ID对应的神铸系统附魔配置.
    public GodcastBlessItemCfg GetGodcastBlessItemCfg(uint key)
    {
        // Returns the record for key, loading on demand; null means the key is absent or loading
        // failed.
        GodcastBlessItemCfg pGodcastBlessItemCfg = null;

        // 已经在内存里的话，直接返回.
        // 如果是从CFG表加载的话，全部数据都已经在内存里了!
        // 如果是从最优压缩文件的话，会每次Key查询之后暂存在内存里面，下次调用就不需要读取文件了!
        if (m_oMapCfg.TryGetValue(key, out pGodcastBlessItemCfg) && pGodcastBlessItemCfg != null)
        {
            return pGodcastBlessItemCfg;
        }

        // 加载表
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // 非用表摘要的文件需要加载整个表
            if (!m_bRealLoad)
            {
                // Text tables and headerless binaries load all or nothing, so the first miss loads
                // everything.
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // 加载表摘要
            if (!_LoadTableAbstract())
            {
                return null;
            }

            // 判断指定key是否存在
            TableAbstractOffsetInfo pInfo = null;
            // A key missing from the header is unknown, so no file read is tried.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }

            // 读加载制定key的序列化数据
            _ReadLoadByKey(m_strRealFileName, key);
        }

        // Read again from the map because _ReadLoadByKey's result is not checked; a failed read
        // leaves the key absent and yields null.
        pGodcastBlessItemCfg = null;
        m_oMapCfg.TryGetValue(key, out pGodcastBlessItemCfg);
        return pGodcastBlessItemCfg;
    }

    // 只从内存里找
    private GodcastBlessItemCfg _GetGodcastBlessItemCfg(uint key)
    {
        // Memory-only lookup that never triggers a load, which matters while _RealLoad is still
        // filling the map.
        GodcastBlessItemCfg pGodcastBlessItemCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pGodcastBlessItemCfg))
        {
            return null;
        }
        else return pGodcastBlessItemCfg;
        
    }
    //得到全部的数据
    public SortedDictionary<uint, GodcastBlessItemCfg> GetAllGodcastBlessItemCfg()
    {
        // Forces a full load, header binaries included, and returns the map itself, so changes by
        // callers show up in later lookups.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    // 得到条数
	public uint GetCount()
	{
        // 加载表
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // 非用表摘要的文件需要加载整个表
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            // Whole-table modes count the records in memory after a full load.
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            // 加载表摘要
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            // Header mode counts header entries without reading any record.
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
	}

    // 是否已经载入正式数据
    public bool HasRealLoad
    {
        get 
        {
            return m_bRealLoad; 
        }
    }

    // 得到文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    // 得到实际加载的文件名
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    // 根据key读取value
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // 没有表摘要
        if (m_oTableAbstract == null)
        {
            // Needs the header and the file stream left open by _RealLoadTableAbstract; a key
            // already in memory returns true with no read.
            return false;
        }

        // 判断指定key是否已经加载正式数据了
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        // 判断指定key是否存在
        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
        {
            return false;
        }

        // 加载制定key的序列化数据
        try
        {
            COctetsStream stream = m_oTableMgr.os;
            stream.Clear();
            stream.Resize(pInfo.m_dwSize);
            // Reads exactly one entry's bytes at data start plus entry offset: with data start 32
            // and an entry at offset 40 of size 12, bytes 72 to 83 are read.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), stream.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            // 存放Key的变量不能定义到外面，应为都是引用还有缓存池，可能会存在一个键对应多个key的情况;
            GodcastBlessItemCfg pValue = new GodcastBlessItemCfg();
            stream.UnMarshal(ref oKey);
            stream.UnMarshal(pValue);
            // The key stored in the file overwrites oKey, so the map entry uses that key.
            m_oMapCfg.Add(oKey, pValue);
        }
        catch (Exception e1)
        {
            CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    // 加载表摘要
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 已经加载过表摘要
        if (m_oTableAbstract != null)
        {
            // Any loaded header counts, whatever path is passed, so the first name that succeeds
            // sticks.
            return true;
        }

        // 不用读表摘要
        if (!HasTableAbstract)
        {
            return false;
        }

        // .cfg文件不读表摘要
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
            // 读取压缩文件
            COctetsStream stream = m_oTableMgr.os;
            stream.Clear();

            // 打开文件
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            // The opened stream stays in m_oFileStream after this method returns, for later bulk
            // and per-key reads.
            if (m_oFileStream == null)
            {
                return false;
            }

            // 开始偏移
            uint dwBegin = 0;

            GodcastBlessItemTableAbstract pTableAbstract = new GodcastBlessItemTableAbstract();

            // 先加载表摘要头
            stream.Clear();
            stream.Resize(sizeof(uint));
            // The first 4 bytes hold the header length, counted from just after themselves.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, stream.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            // 反序列化表摘要头
            uint dwHeadLength = 0;
            stream.UnMarshal(ref dwHeadLength);

            // 再加载表摘要的数据
            stream.Clear();
            stream.Resize(dwHeadLength);
            // The header body starts at offset 4: the data-start offset, then key, offset, size
            // triples until the buffer ends.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin + sizeof(uint), stream.Data(), 0, (int)dwHeadLength) != dwHeadLength)
            {
                CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // 反序列化表摘要信息
            stream.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!stream.eos())
            {
                // 存放Key的变量不能定义到外面，应为都是引用还有缓存池，可能会存在一个键对应多个key的情况;
                uint oKey = 0;
                TableAbstractOffsetInfo pValue = new TableAbstractOffsetInfo();
                stream.UnMarshal(ref oKey);
                stream.UnMarshal(ref pValue.m_dwOffset);
                stream.UnMarshal(ref pValue.m_dwSize);
                // Add throws on a repeated key, and the catch below turns that into a failed load.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, pValue);
            }

            // 载入成功
            m_oTableAbstract = pTableAbstract;
        }
        catch (Exception e1)
        {
            CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // 关闭
        if (m_oFileStream != null)
        {
            // Closes through the reader and clears the field, so a second call does nothing.
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Shared by all instances and not assigned in this class: it decides whether binary files are
    /// read with a header and whether exports write one.
    /// </summary>
    public static bool HasTableAbstract;
    
    /// <summary>
    /// Header index of a binary file: the data-start offset plus, for each key, the record's offset
    /// from that point and its byte length.
    /// </summary>
    public class GodcastBlessItemTableAbstract
    {
        public uint m_dwBeginDataOffset;//二进制文件头信息扩展结构头的长度
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    };
}
