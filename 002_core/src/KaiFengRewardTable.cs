/*
 * Loads a table of KaiFengReward records keyed by a ushort enemy head count. The records come from
 * a tab-separated text file or from a binary octets file. Binary files are either one marshalled
 * map or an indexed layout: a header of key, offset and size entries, then the records. With the
 * indexed layout, only the header is read up front and single records are read on demand from a
 * file stream that stays open until UnInit. Load records the source and may load at once; later
 * calls load lazily, using a fallback file name carrying the table manager's suffix when the plain
 * name fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using OBBENOR;

public class KaiFengRewardTable
{
    /// <summary>
    /// In-memory form of the indexed binary header: where the data area starts and, for each key,
    /// where its record sits inside that area.
    /// </summary>
    public class	KaiFengRewardTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; every stored record offset is added to it.
        /// </summary>
        public uint	m_dwBeginDataOffset;
        /// <summary>
        /// Maps each key to its record's offset, relative to the data area, and its byte length.
        /// </summary>
        public SortedDictionary<ushort,TableAbstractOffsetInfo>			m_oMapKey2OffsetInfo		= new SortedDictionary<ushort,TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Records loaded so far; after a full load it holds the whole table, otherwise only the keys
    /// fetched one by one.
    /// </summary>
    private SortedDictionary<ushort,KaiFengReward>			m_oMapCfg			= new SortedDictionary<ushort,KaiFengReward>();
    private CTableMgr			m_oTableMgr;
    private string				m_strFileName;
    /// <summary>
    /// The name that actually loaded: either the plain name or the suffixed fallback.
    /// CreateOctetsFile writes next to it.
    /// </summary>
    private string              m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad returns at once while it is set.
    /// </summary>
    private bool				m_bRealLoad;
    private bool				m_bIsTabFile;
    private IFileReader         m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read records later.
    /// </summary>
    private FileStream          m_oFileStream;
    private KaiFengRewardTableAbstract					m_oTableAbstract;

    /// <summary>
    /// Static switch shared by every instance: it selects the indexed binary layout for reading and
    /// writing instead of a single marshalled map.
    /// </summary>
    static public bool				HasTableAbstract	= false;

    /// <summary>
    /// Loads only the index header, trying the plain name first and then the suffixed name built
    /// the same way as in RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //文件名没带二进制特殊后缀
        if (_RealLoadTableAbstract(m_strFileName))
        {
            //读取成功，存储文件名
            m_strRealFileName = m_strFileName;
            return true;
        }

        //分析文件
        string		strBinFileName = "";
        int			iIndex = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {
            if (m_strFileName.Substring(iIndex+1) == "bytes")
            {
                //文件名带bytes后缀
                //找文件名中是否存在二级后缀
                int iLastIndex = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                if (iLastIndex >= 0)
                {
                    //存在
                    iIndex = iLastIndex;
                }
            }
          	strBinFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {
        	strBinFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        //加特殊后缀读取
        if (_RealLoadTableAbstract(strBinFileName))
        {
            //读取成功，存储文件名
            m_strRealFileName = strBinFileName;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Tries the plain file name, then a name with "_" plus the table manager's suffix inserted
    /// before the extension. With suffix S, "a.txt" becomes "a_S.txt", "a.txt.bytes" becomes
    /// "a_S.txt.bytes", "a.bytes" becomes "a_S.bytes" and "a" becomes "a_S".
    /// </summary>
    public bool RealLoad()
    {
        //文件名没带二进制特殊后缀
        if (_RealLoad(m_strFileName))
        {
            //读取成功，存储文件名
            m_strRealFileName = m_strFileName;
            return true;
        }

        //分析文件
        string		strBinFileName = "";
        int			iIndex = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {
            // For a ".bytes" name, the suffix goes before an inner extension if one exists, so the
            // original extension stays together with ".bytes".
            if (m_strFileName.Substring(iIndex+1) == "bytes")
            {
                //文件名带bytes后缀
                //找文件名中是否存在二级后缀
                int iLastIndex = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                if (iLastIndex >= 0)
                {
                    //存在
                    iIndex = iLastIndex;
                }
            }
          	strBinFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {
        	strBinFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        //加特殊后缀读取
        if (_RealLoad(strBinFileName))
        {
            //读取成功，存储文件名
            m_strRealFileName = strBinFileName;          
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one line of load statistics, but only once an index header has been read; otherwise
    /// it writes nothing.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract != null)
        {
            if (HasTableAbstract)
            {
                sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
            }
            else
            {
                sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
            }
        }
    }

    /// <summary>
    /// Fills m_oMapCfg with the whole table from one file name and marks the table loaded. It
    /// returns false without logging when the file is missing or empty, so that RealLoad can fall
    /// back to the other name.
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
            // Plain binary layout: the whole file is one marshalled SortedDictionary.
            if (!HasTableAbstract)
            {
                // The stream is the table manager's shared buffer, so it is cleared before every
                // use and its contents never outlive a call.
                COctetsStream	os					= m_oTableMgr.os;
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
                    CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                //支持KaiFengRewardTableAbstract
                try
                {
                    // Indexed layout: the header must be parsed first to learn where the data area
                    // begins; the records are then read from there to the end of the file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    //加载所有数据
                    COctetsStream	os					= m_oTableMgr.os;
                    os.Clear();
                    // All bytes after the header are records. Each record is a marshalled key
                    // followed by its value, written back to back by CreateOctetsFile.
                    uint	uiDataSize	= (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
           
                    os.Clear();
                    os.Resize(uiDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,
                        os.Data(), 0, (int)uiDataSize) != uiDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("KaiFengRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    ushort	key	= 0;
                    KaiFengReward	value	= new KaiFengReward();

                    // Records are decoded until the buffer is used up. A repeated key keeps its
                    // first value, and any key already fetched on its own is not replaced.
                    while (!os.eos())
                    {
                        key			= 0;
                        value		= new KaiFengReward();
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
                    CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            
            // The stream opened for the index is closed once everything is in memory, since
            // per-key reads are no longer needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad	= true;
        }
        else
        {        
            // Text path: an empty or unreadable file counts as a failure, not as an empty table.
            string	strFileContent	= m_pFileReader.ReadFile(strFileName);
            if (strFileContent == null || strFileContent.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile	pTabFile	= new TxtTabFile(false);
            if ( !pTabFile.LoadContent(strFileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            ushort	iLastEnemyHeadCount	= 0;
            // A record can span several rows. A row with an empty EnemyHeadCount, or one that
            // repeats the previous key, continues the current record instead of starting a new
            // one.
            for (int i = 0; i < pTabFile.GetRowCount(); ++i)
            {
                string	strKey;
                pTabFile.GetUtf16StringWithoutEmpty(i, "EnemyHeadCount", "", out strKey);

                ushort	tmpKey	= 0;
                pTabFile.GetUInt16(i, "EnemyHeadCount", 0, out tmpKey);

                // An empty key on the first row means the table has no records; this is treated as
                // a successful load.
                if (strKey == "" && i == 0)
                {
                    m_bRealLoad	= true;
                    return true;
                }

                KaiFengReward	value	= null;
                // A new record starts on the first row, or when a non-empty key differs from the
                // last one. So keys 5, 5, 7 give two records, while 5, 7, 5 fails as a duplicate
                // on the third row.
                if ((strKey != "" && iLastEnemyHeadCount != tmpKey) || i == 0)
                {
                    if (_GetKaiFengReward(tmpKey) != null)
                    {
                        // The row index is reported as i + 3 in the error text.
                        CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::Load, Error in line {0}, Key '{1}' already exists!", ( i + 3 ), tmpKey);
                        return false;
                    }

                    value	= new KaiFengReward();

                    //加载单行数据
                    value.m_wEnemyHeadCount = tmpKey;
                  pTabFile.GetUInt32(i, "DropID", 0, out value.m_dwDropID);

                    //加入到容器
                    m_oMapCfg[value.m_wEnemyHeadCount]	= value;
                }
                else
                {
                    // Continuation rows reuse the last key, so the lookup below finds the record
                    // already stored.
                    tmpKey = iLastEnemyHeadCount;
                }

                value				= _GetKaiFengReward(tmpKey);
                iLastEnemyHeadCount	= value.m_wEnemyHeadCount;
            }

            m_bRealLoad	= true;
        }

        return true;
    }
    
    
    /// <summary>
    /// Stores the table manager, reader, file name and format for later lazy loads. With bRealLoad
    /// it loads the full table at once and returns false if that fails.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr		= oTableMgr;
        m_strFileName	= strFileName;
        m_pFileReader   = pFileReader;
        m_bIsTabFile	= bIsTabFile;

        //增量制作时，断点的标记文件需要立即加载(使用方必须注意，特殊文件也必须这么加载)
        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts a loaded tab file into a binary file named after the real file name plus ".bytes",
    /// in whichever layout HasTableAbstract selects. Sources that are already binary are refused.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            //原来已经是bytes文件，不做转换
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // Plain layout: the whole map is marshalled in one call, the same form _RealLoad's plain
        // branch reads back.
        if (!HasTableAbstract)
        {
            COctetsStream	os	= m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream	fs	= new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            //制作支持KaiFengRewardTableAbstract的二进制文件
            KaiFengRewardTableAbstract		oTableAbstract	= new KaiFengRewardTableAbstract();

            COctetsStream	os	= m_oTableMgr.os;
            os.Clear();
            FileStream	fs	= null;
            // SortedDictionary iteration yields records in ascending key order. Each entry's
            // offset is its position inside the data area, not inside the file.
            foreach(KeyValuePair<ushort,KaiFengReward>	kvp in m_oMapCfg)
            {
                //建立索引
                TableAbstractOffsetInfo		oInfo	= new TableAbstractOffsetInfo();
                oInfo.m_dwOffset	= os.Size();

                //保存数据
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);

                //计算数据长度
                oInfo.m_dwSize	= os.Size() - oInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oInfo;
            }

            //支持KaiFengRewardTableAbstract文件格式
            {
                // The header is built in its own stream so its final length is known before the
                // data is appended after it.
                COctetsStream	osHeader	= new COctetsStream();

                //占位，记录Header长度
                uint	dw	= 0;
                // The first placeholder later holds the header length, counted from just after
                // this field. The reader reads this one value first, then reads that many bytes.
                osHeader.Marshal(dw);

                //Header - 头信息
                {
                    //记录Header开始位置
                    uint	dwTmpBeginPos	= osHeader.Size();

                    //占位，记录数据区开始位置
                    osHeader.Marshal(dw);
                    // After the entries are written, the code back-fills the first placeholder
                    // with the header length H, which excludes its own uint. It also sets the
                    // second placeholder to the full header size, that is H plus the leading uint,
                    // which is the file position where the data starts.
                    foreach(KeyValuePair<ushort,TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osHeader.Marshal(kvp.Key);
                        osHeader.Marshal(kvp.Value.m_dwOffset);
                        osHeader.Marshal(kvp.Value.m_dwSize);
                    }

                    //计算Header区长度
                    osHeader.Set(dwTmpBeginPos - sizeof(uint), osHeader.Size() - dwTmpBeginPos);

                    //计算数据区开始位置
                    osHeader.Set(dwTmpBeginPos, osHeader.Size());
                }

                //把数据写入到buffer
                osHeader.PushBack(os.Data(), os.Size());

                //写文件
                fs	= new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                // The file holds the header followed by the records, matching what
                // _RealLoadTableAbstract and _ReadLoadByKey read.
                fs.Write(osHeader.Data(), 0, (int)osHeader.Size());
                fs.Flush();
                fs.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the record for a key, or null. Cached entries are returned first. Otherwise the
    /// whole table is loaded, or, for an indexed binary file, only this key's record is read.
    /// </summary>
    public KaiFengReward GetKaiFengReward(ushort	key)
    {
        KaiFengReward	value	= null;
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        // Tab files and plain binary files cannot be read by key, so a miss triggers a full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                //未全部数据时，需要全部加载
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // For an indexed file, keys missing from the header return null without touching the
            // data area.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo		oInfo	= null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    private KaiFengReward _GetKaiFengReward(ushort	key)
    {
        KaiFengReward	value	= null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
        	return null;
        }
        return value;
    }

    /// <summary>
    /// Forces a full load and returns the internal map itself, so changes the caller makes are
    /// visible to this table.
    /// </summary>
    public SortedDictionary<ushort,KaiFengReward> GetAllKaiFengReward()
    {
        if (!m_bRealLoad)
        {
            //未全部数据时，需要全部加载
            if (!RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// For an indexed binary file, the count comes from the header entries, so no records need to
    /// be loaded; other formats require a full load first.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                //未全部数据时，需要全部加载
                if (!RealLoad())
                {
                    return 0;
                }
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

    public bool	HasRealLoad
    {
        get { return m_bRealLoad;}
    }
    public string		GetFileName()
    {
        return m_strFileName;
    }
    public string		GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record using its header entry. It seeks to m_dwBeginDataOffset plus the record
    /// offset and reads exactly the recorded size.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null) return false;
        if (m_oMapCfg.ContainsKey(oKey)) return true;

        TableAbstractOffsetInfo		oInfo	= null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
            return false;

        try
        {
            //读取文件
            COctetsStream	os					= m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset),
                os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            //解析文件
            KaiFengReward	value	= new KaiFengReward();
            // The key is decoded again from the record bytes, because each stored record starts
            // with its key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);

            //存储数据
            m_oMapCfg.Add(oKey, value);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the index header once and keeps the file stream open. It fails without reading when
    /// the indexed layout is off or the source is a tab file.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once a header is parsed, later calls reuse it, whichever file name is passed.
        if (m_oTableAbstract != null) return true;
        if (!HasTableAbstract) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == "") return false;

        try
        {
            COctetsStream	os					= m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint	dw	= 0;
            KaiFengRewardTableAbstract		tmpTableAbstract	= new KaiFengRewardTableAbstract();

            os.Clear();
            os.Resize(sizeof(uint));
            // Reads the leading uint at file position 0, which gives the length of the rest of the
            // header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dw, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint	uiHeaderSize	= 0;
            os.UnMarshal(ref uiHeaderSize);

            os.Clear();
            os.Resize(uiHeaderSize);
            // The header body starts right after that uint and runs for uiHeaderSize bytes.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dw + sizeof(uint), os.Data(), 0, (int)uiHeaderSize) != uiHeaderSize)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The body begins with the data area start; key, offset and size entries follow until
            // the body is used up.
            os.UnMarshal(ref tmpTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                ushort						Key			= 0;
                TableAbstractOffsetInfo		Info		= new TableAbstractOffsetInfo();

                os.UnMarshal(ref Key);
                os.UnMarshal(ref Info.m_dwOffset);
                os.UnMarshal(ref Info.m_dwSize);
                tmpTableAbstract.m_oMapKey2OffsetInfo.Add(Key, Info);
            }

            //赋值最后结果
            m_oTableAbstract = tmpTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the file stream kept for per-key reads; call it when the table is no longer used.
    /// </summary>
    public void UnInit()
    {
        //关闭文件句柄
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public KaiFengRewardTableAbstract		TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
