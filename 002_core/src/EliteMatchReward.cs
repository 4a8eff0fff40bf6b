/*
 * Loads a reward table keyed by EEliteMatchType into a sorted map of EliteMatchRewardCfg, each
 * holding per-result mail settings. It reads either a tab-separated text table or a binary file,
 * and CreateOctetsFile turns a loaded text table into that binary file. Load only records the
 * inputs. RealLoad, or any getter that needs data, fills the map, first trying the given name and
 * then a name with the manager's suffix added. When the static HasTableAbstract flag is set, the
 * binary file begins with a key index, so single keys can be read on demand from a file stream
 * that stays open until UnInit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

/// <summary>
/// Load must run first, because every other method relies on the manager, reader and file name it
/// stores.
/// </summary>
public class EliteMatchReward
{
    /// <summary>
    /// The manager's shared stream m_oTableMgr.os is cleared and reused as a scratch buffer by
    /// every read and write here, so its contents never outlive one step.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private string m_strFileName;

    /// <summary>
    /// Holds whichever name actually loaded, plain or suffixed; CreateOctetsFile and the lazy
    /// per-key reads use it.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only after the whole map is filled; once true, _RealLoad returns at once without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;

    //表格读写
    private bool m_bIsTabFile;
    //IFileReader
    private IFileReader m_pFileReader;
    //FileStream
    private FileStream m_oFileStream;

    /// <summary>
    /// Holds every loaded config. In index mode it can also hold only the keys read one by one so
    /// far.
    /// </summary>
    private SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRewardCfg>();

    //TableAbstract
    private EliteMatchRewardAbstract m_oTableAbstract;

    /// <summary>
    /// Uses the same two-name fallback as RealLoad, but reads only the index header and sets
    /// m_strRealFileName to the name that worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //先试试直接加载
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //如果直接加载失败再尝试带后缀的文件名
        string stFileName = "";
        // Example: with suffix "en", "a.txt" becomes "a_en.txt", "a.txt.bytes" becomes
        // "a_en.txt.bytes" because the dot search steps back past "bytes", and "a" becomes "a_en".
        int dwLocalDot = m_strFileName.LastIndexOf('.');
        if (dwLocalDot >= 0)
        {
            //如果后缀为.bytes则先去掉
            if (m_strFileName.Substring(dwLocalDot + 1) == "bytes")
            {
                int dwPrefixDot = m_strFileName.Substring(0, dwLocalDot).LastIndexOf('.');
                if (dwPrefixDot >= 0)
                {
                    dwLocalDot = dwPrefixDot;
                }
            }
            stFileName = m_strFileName.Substring(0, dwLocalDot) +
                "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwLocalDot);
        }
        else
        {
            stFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(stFileName))
        {
            //重建文件名
            m_strRealFileName = stFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills the whole map, trying the given name first and the suffixed name second; returns false
    /// when neither loads.
    /// </summary>
    public bool RealLoad()
    {
        //先试试直接加载
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //如果直接加载失败再尝试带后缀的文件名
        string stFileName = "";
        int dwLocalDot = m_strFileName.LastIndexOf('.');
        if (dwLocalDot >= 0)
        {
            //如果后缀为.bytes则先去掉
            if (m_strFileName.Substring(dwLocalDot + 1) == "bytes")
            {
                int dwPrefixDot = m_strFileName.Substring(0, dwLocalDot).LastIndexOf('.');
                if (dwPrefixDot >= 0)
                {
                    dwLocalDot = dwPrefixDot;
                }
            }
            stFileName = m_strFileName.Substring(0, dwLocalDot) +
                "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwLocalDot);
        }
        else
        {
            stFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(stFileName))
        {
            //重建文件名
            m_strRealFileName = stFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends nothing unless an index has been read, so in whole-file mode no line is written.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total is the number of keys in the index and Loaded is how many of them are in the
            // map so far.
            sb.Append("FileName=" + m_strFileName + 
                " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + 
                " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Picks the parser by m_bIsTabFile. A null or empty file content returns false without
    /// logging.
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

        if (m_bIsTabFile)
        {
            string str_file_content = m_pFileReader.ReadFile(strFileName);
            if (str_file_content == null || str_file_content.Equals(""))
            {
                return false;
            }

            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(str_file_content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the type of the group being filled, so rows with an empty MatchType join the
            // group above them.
            EEliteMatchType neMatchType = EEliteMatchType.Group1;
            string stMatchType;
            for (int i = 0; i < pTabFile.GetRowCount(); i++)
            {
                // Row 0 with an empty MatchType makes the loop break, leaving an empty map that
                // still counts as loaded.
                pTabFile.GetUtf16StringWithoutEmpty(i, "MatchType", "", out stMatchType);
                EEliteMatchType eMatchType = EEliteMatchType.Group1;
                if (stMatchType != "")
                {
                    try
                    {
                        // An unparseable MatchType is swallowed and the row is treated as Group1.
                        eMatchType = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), stMatchType);
                    }
                    catch (Exception e)
                    {
                    }
                }

                //读到最后一行
                if (stMatchType == "" && i == 0)
                    break;

                //非空，又与上一组名称不同，则为新的一组
                EliteMatchRewardCfg pstCfg = null;
                // A row starts a new group when it is row 0 or names a type other than the current
                // group; naming the same type again just continues that group.
                if ((stMatchType != "" && neMatchType != eMatchType) || i == 0)
                {
                    // A type that reappears after another group fails the whole load; the logged
                    // line is the row index plus 3.
                    if (_GetEliteMatchRewardCfg(eMatchType) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchReward::Load, Error in line {0}, Key '{1}' already exists!", i + 3, eMatchType);
                        return false;
                    }
                    pstCfg = new EliteMatchRewardCfg();
                    pstCfg.m_eMatchType = eMatchType;
                    m_oMapCfg[pstCfg.m_eMatchType] = pstCfg;
                }
                else//否则延续本组
                {
                    // Rows with an empty MatchType take the current group's type.
                    eMatchType = neMatchType;
                }


                pstCfg = _GetEliteMatchRewardCfg(eMatchType);

                bool boFind = false;
                EEliteMatchResultType eMatchResultType = EEliteMatchResultType.NoPlayer;
                string stMatchResult;
                pTabFile.GetUtf16StringWithoutEmpty(i, "MatchResult", "", out stMatchResult);
                // Rows without a MatchResult add no mail entry but still belong to the group.
                boFind = stMatchResult != "";

                if (boFind)
                {
                    //没有填写赋默认值
                    if (stMatchResult == "")
                    {
                        stMatchResult = "EEliteMatchResultType.NoPlayer";
                    }

                    try
                    {
                        // An unparseable MatchResult is swallowed, and the entry is stored under
                        // NoPlayer.
                        eMatchResultType = (EEliteMatchResultType)Enum.Parse(typeof(EEliteMatchResultType), stMatchResult);
                    }
                    catch (Exception e)
                    {

                    }

                    EliteMatchMailCfg stMailCfg = new EliteMatchMailCfg();

                    pTabFile.GetUtf16String(i, "MailTitle", "", out stMailCfg.m_strMailTitle);
                    pTabFile.GetUtf16String(i, "MailTemplate", "", out stMailCfg.m_strMailTemplate);
                    pTabFile.GetUtf16String(i, "MailSender", "", out stMailCfg.m_strMailSender);

                    pTabFile.GetUInt32(i, "DropID", 0, out stMailCfg.m_dwDropID);

                    // A second row with the same result type in one group replaces the earlier
                    // mail entry.
                    pstCfg.m_oMailCfg[eMatchResultType] = stMailCfg;
                }

                // The next row's grouping is compared against this row's type.
                neMatchType = pstCfg.m_eMatchType;
            }


            m_bRealLoad = true;
            return true;
        }
        else
        {
            if (!HasTableAbstract)
            {
                // Whole-file mode: the complete map is unmarshalled in one call from the file's
                // bytes.
                COctetsStream pos = m_oTableMgr.os;
                pos.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pos))
                {
                    return false;
                }

                try
                {
                    pos.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Index mode: the header is read first, which also opens m_oFileStream, since
                    // the data offset comes from it.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream pos = m_oTableMgr.os;
                    pos.Clear();

                    //数据内容从抽象结构体之后开始，一直到文件末尾
                    UInt32 dwDataSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    pos.Clear();
                    // The data runs from m_dwBeginDataOffset to the end of the file, so all key
                    // and config pairs are read in one call.
                    pos.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, pos.Data(), 0, (int)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are a key followed by its config, back to back, until the buffer is
                    // used up.
                    while (!pos.eos())
                    {
                        EEliteMatchType key = EEliteMatchType.Group1;
                        EliteMatchRewardCfg pProtoCfg = new EliteMatchRewardCfg();
                        pos.UnMarshal(ref key);
                        pos.UnMarshal(pProtoCfg);
                        // Keys already read by _ReadLoadByKey are kept and not added twice, so Add
                        // cannot throw on them.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, pProtoCfg);
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed after a full read because every key is now in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// With bRealLoad false nothing is read here, and data loads lazily on first access. With true,
    /// the result is that of RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        //非real的load，daemon也将会被调用
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Works only from a text source. It loads the table if needed and writes m_strRealFileName
    /// plus ".bytes" in the layout HasTableAbstract selects.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Without the index, the file is just the marshalled map, as the whole-file branch of
        // _RealLoad expects.
        if (!HasTableAbstract)
        {
            COctetsStream pos = m_oTableMgr.os;
            pos.Clear();
            pos.Marshal(m_oMapCfg);

            //写二进制文件
            FileStream fst = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fst.Write(pos.Data(), 0, (int)(pos.Size()));
            fst.Flush();
            fst.Close();
        }
        else
        {
            // Each key and config pair is marshalled back to back. Its offset is taken relative to
            // the data start, and its size is the bytes that pair used.
            EliteMatchRewardAbstract tableAbstract = new EliteMatchRewardAbstract();
            COctetsStream pos = m_oTableMgr.os;
            pos.Clear();

            FileStream fileStream = null;

            foreach (KeyValuePair<EEliteMatchType, EliteMatchRewardCfg> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = pos.Size();
                pos.Marshal(kvp.Key);
                pos.Marshal(kvp.Value);
                offsetInfo.m_dwSize = pos.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = offsetInfo;
            }

            {
                // The header is a length word, then the data start, then key/offset/size triples.
                // Example with 4-byte words and a header ending at 40: word 0 holds 36 (bytes
                // after it), word 1 holds 40, and a key at relative offset 12 sits at file offset
                // 52.
                COctetsStream headerPos = new COctetsStream();

                //先写一个空的，后面再填，保留4字节空间。存储表格读取结构体的长度
                {
                    UInt32 dwSize = 0;
                    headerPos.Marshal(dwSize);

                    //读取的都是在读取表格抽象结构体时的4字节之后开始读的，所以这里需要预留好4字节，受限于导表设计的问题
                    UInt32 dwPosOriginSize = headerPos.Size();

                    //预留抽象结构体的内存空间
                    headerPos.Marshal(dwSize);

                    //下面开始将kv放进去
                    foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> kvp in tableAbstract.m_oMapKey2OffsetInfo)
                    {
                        // The triples come in sorted key order, matching what
                        // _RealLoadTableAbstract reads back into its map.
                        headerPos.Marshal(kvp.Key);
                        headerPos.Marshal(kvp.Value.m_dwOffset);
                        headerPos.Marshal(kvp.Value.m_dwSize);
                    }

                    //填入抽象结构体的四字节长度
                    headerPos.Set(dwPosOriginSize - 4, (UInt32)(headerPos.Size() - dwPosOriginSize));
                    //填入表格读取结构体的四字节长度
                    headerPos.Set(dwPosOriginSize, (UInt32)headerPos.Size());

                    //线前面是二进制结构，然后才是数据内容，dat_pos需要把数据内容加进来
                    headerPos.PushBack(pos.Data(), pos.Size());

                    // FileMode.Create replaces any existing file of that name.
                    fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(headerPos.Data(), 0, (int)(headerPos.Size()));
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A cached entry is returned first. Otherwise the whole table is loaded, or in index mode only
    /// the asked key is read.
    /// </summary>
    public EliteMatchRewardCfg GetEliteMatchRewardCfg(EEliteMatchType key)
    {
        EliteMatchRewardCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }

        // Text sources always load in full, even when HasTableAbstract is set, because
        // _RealLoadTableAbstract refuses text files.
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

            TableAbstractOffsetInfo pOffsetInfo;
            // A key missing from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
            {
                return null;
            }

            // Its result is ignored; the lookup below returns null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);

        return pCfg;
    }

    private EliteMatchRewardCfg _GetEliteMatchRewardCfg(EEliteMatchType key)
    {
        EliteMatchRewardCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }

        return pCfg;
    }

    /// <summary>
    /// Forces a full load, so in index mode every record is read. Returns the live map, not a copy.
    /// </summary>
    public SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> GetAllEliteMatchRewardCfg()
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
    /// In index mode the count comes from the index alone, without reading any data records.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    //查询是否已经全量加载
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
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
    /// Reads one record by seeking to m_dwBeginDataOffset plus its offset. It needs m_oFileStream
    /// still open from _RealLoadTableAbstract.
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

        TableAbstractOffsetInfo pOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream pos = m_oTableMgr.os;
            pos.Clear();
            pos.Resize(pOffsetInfo.m_dwSize);
            // A short read counts as failure, so a truncated file leaves the key unloaded.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), pos.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            EliteMatchRewardCfg pProtoCfg = new EliteMatchRewardCfg();

            // The record starts with its own key, which overwrites oKey before the config is read.
            pos.UnMarshal(ref oKey);
            pos.UnMarshal(pProtoCfg);

            m_oMapCfg.Add(oKey, pProtoCfg);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Static, so it sets the binary layout for every instance, and it must match between writing
    /// and reading a file.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads only the index header, once, and keeps the file stream open for later per-key reads.
    /// Returns false when indexing is off, the source is text, or the path is empty.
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
            COctetsStream pos = m_oTableMgr.os;
            pos.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            //将文件的起始位置保存在这里
            UInt32 dwExHeaderOffset = 0;

            EliteMatchRewardAbstract pAbstractCfg = new EliteMatchRewardAbstract();

            //先读取4字节读取表头数据
            pos.Clear();
            pos.Resize(4);
            // The first 4 bytes give the length of the header that follows them.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwExHeaderOffset, pos.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            //获取表格读取结构体的长度
            UInt32 dwExHeaderLength = 0;
            pos.UnMarshal(ref dwExHeaderLength);

            //读取后面表格读取结构体的长度
            pos.Clear();
            // The header body starts at offset 4 and begins with the absolute offset where record
            // data starts.
            pos.Resize(dwExHeaderLength);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwExHeaderOffset + 4, pos.Data(), 0, (int)dwExHeaderLength) != dwExHeaderLength)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            //计算得到数据的起始位置
            pos.UnMarshal(ref pAbstractCfg.m_dwBeginDataOffset);

            //构建表格读取结构体的数据
            while (!pos.eos())
            {
                // The rest of the header is key/offset/size triples; a repeated key makes Add
                // throw, which is logged as a failure.
                EEliteMatchType key = EEliteMatchType.Group1;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                pos.UnMarshal(ref key);
                pos.UnMarshal(ref offsetInfo.m_dwOffset);
                pos.UnMarshal(ref offsetInfo.m_dwSize);
                pAbstractCfg.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }

            m_oTableAbstract = pAbstractCfg;
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for lazy reads and clears it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EliteMatchRewardAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Offsets in the map are relative to m_dwBeginDataOffset, which is an absolute file position.
    /// </summary>
    public class EliteMatchRewardAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
    };
}
