/*
 * Loads HeroChainConf records keyed by a 16-bit ID into a sorted in-memory map. The source is
 * either a tab-separated text file or a binary octets file, and loading is lazy. When the static
 * HasTableAbstract is set and the source is binary, the file begins with an index of
 * key/offset/size entries, so single records can be read on demand through a kept-open file stream
 * (_LoadTableAbstract, then _ReadLoadByKey). Otherwise the whole file is read once by RealLoad.
 * CreateOctetsFile writes the loaded map back as a .bytes file in the matching layout, and every
 * read and write reuses the table manager's shared octets stream, so calls must not interleave.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
public class HeroChainTable
{
    /// <summary>
    /// Cache of every record read so far. A full load fills it completely; per-key reads fill it
    /// one entry at a time. Sorted order makes marshalling emit records in ascending key order.
    /// </summary>
    SortedDictionary<ushort, HeroChainConf> m_oMapCfg = new SortedDictionary<ushort, HeroChainConf>();

    CTableMgr		            m_oTableMgr;
    private string              m_strFileName; //传入的文件名，无版本
    private string	            m_strRealFileName = null; //真实的文件名，如果有多版本，文件名加.ver
    private bool                m_bRealLoad; //是否已经加载
    private bool                m_bIsTabFile;
    private OBBENOR.IFileReader  m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and shared by the full binary load and the per-key reads,
    /// which need it still open.
    /// </summary>
    private System.IO.FileStream m_oFileStream;

    HeroChainTableAbstract      m_oTableAbstract;
    /// <summary>
    /// In-memory form of the index at the front of an abstract-format binary file, filled by
    /// _RealLoadTableAbstract.
    /// </summary>
    public class HeroChainTableAbstract
    {
        public uint m_dwBeginDataOffset; //真实数据的开始位置，也就是key-offset-size列表的结束位置
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    //表是否有摘要
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Tries the given name first, then a suffixed name built from the manager's suffix. With
    /// suffix "en", "hero.txt.bytes" gives "hero_en.txt.bytes" because the split moves back past
    /// ".bytes", "a.bytes" gives "a_en.bytes", and "hero" with no dot gives "hero_en".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //首先用原始名字试验
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //失败则用另一名字
        string strOtherFileName = "";
        int iVersionSplit = m_strFileName.LastIndexOf('.');
        if (iVersionSplit >= 0)
        {
            if (m_strFileName.Substring(iVersionSplit + 1) == "bytes")
            {
                int iNextVersionSplit = m_strFileName.Substring(0, iVersionSplit).LastIndexOf('.');
                if (iNextVersionSplit >= 0)
                {
                    iVersionSplit = iNextVersionSplit;
                }
            }
            strOtherFileName = m_strFileName.Substring(0, iVersionSplit) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iVersionSplit);
        }
        else
        {
            strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strOtherFileName))
        {
            m_strRealFileName = strOtherFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but loads the whole table. The name that works is
    /// stored in m_strRealFileName, which CreateOctetsFile and per-key reads then use.
    /// </summary>
    public bool RealLoad()
    {
        //首先用原始名字试验
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //失败则用另一名字
        string strOtherFileName = "";
        int iVersionSplit = m_strFileName.LastIndexOf('.');
        if (iVersionSplit >= 0)
        {
            if (m_strFileName.Substring(iVersionSplit + 1) == "bytes")
            {
                int iNextVersionSplit = m_strFileName.Substring(0, iVersionSplit).LastIndexOf('.');
                if (iNextVersionSplit >= 0)
                {
                    iVersionSplit = iNextVersionSplit;
                }
            }
            strOtherFileName = m_strFileName.Substring(0, iVersionSplit) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iVersionSplit);
        }
        else
        {
            strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strOtherFileName))
        {
            m_strRealFileName = strOtherFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends only after an index has been loaded. Total is the number of index entries and Loaded
    /// is the number of cached records.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (null == this.m_oTableAbstract)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        } else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Chooses between three paths: a plain binary map, an abstract binary with all records read in
    /// sequence, or a tab text file.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // 是否真实读取文件
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        // 开始加载文件
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Without an index, the file holds the marshalled map as a whole and is
                // unmarshalled in one step.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroChainTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index must be read first: it opens m_oFileStream and supplies where
                    // record data begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Record data runs from the begin offset to the end of the file. For example,
                    // a 1000-byte file with begin offset 28 gives 972 bytes to read.
                    uint dwContentSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwContentSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwContentSize) != dwContentSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("HeroChainTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is stored as its key followed by its conf. Keys already in the
                    // map, including those cached by earlier per-key reads, keep their existing
                    // entry.
                    while (!os.eos())
                    {
                        UInt16 key = (UInt16)0;
                        HeroChainConf cfg = new HeroChainConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(cfg);
                        if ( ! m_oMapCfg.ContainsKey(key) )
                        {
                            m_oMapCfg.Add(key, cfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroChainTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }
			m_bRealLoad = true;
            return true;
        }

        // Tab-file path: the text is parsed row by row, with columns looked up by header name.
        string xml_string = m_pFileReader.ReadFile(strFileName);
        if (xml_string == null || xml_string.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile xml_file = new TxtTabFile(false);
        if (!xml_file.LoadContent(xml_string))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        UInt16 uiID = 0;

        for (int iRow = 0; iRow < xml_file.GetRowCount(); iRow++)
        {
            // 读取ID
            string strID;
            xml_file.GetUtf16StringWithoutEmpty(iRow, "ID", "", out strID);

            // 读取ID
            UInt16 ID = 0;
            xml_file.GetUInt16(iRow,  "ID",  0, out ID);
            // An empty ID in the first row is treated as an empty table and counts as a successful
            // load.
            if (strID == "" && iRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            HeroChainConf pCfg = null;

            // A row starts a new record only on the first row or when its ID is non-empty and
            // differs from the previous record's. Rows with an empty or repeated ID reuse the
            // previous record and read no columns, so IDs 5, 5 and empty give a single record 5.
            if ((strID != "" && uiID != ID) || iRow == 0)
            {
                // 检查是否有重复的
                if (null != _GetHeroChainConf(ID))
                {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroChainTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 2 + 1, ID);
                    return false;
                }

                // 创建对象
                pCfg = new HeroChainConf();
                pCfg.m_wID = ID;
                xml_file.GetUInt32(iRow,  "PreHeroID",  0, out pCfg.m_dwPreHeroID);
                xml_file.GetUInt32(iRow,  "NextHeroID",  0, out pCfg.m_dwNextHeroID);
                xml_file.GetUInt32(iRow,  "BuffID",  0, out pCfg.m_dwBuffID);
                xml_file.GetUInt32(iRow,  "BuffLevel",  0, out pCfg.m_dwBuffLevel);
                xml_file.GetUInt32(iRow,  "NextHeroBuff",  0, out pCfg.m_dwNextHeroBuff);

                m_oMapCfg[pCfg.m_wID] = pCfg;
            }
            else
            {
                ID = uiID;
            }

            // uiID carries the current record's ID forward so the next row can be compared against
            // it.
            pCfg = _GetHeroChainConf(ID);
            uiID = pCfg.m_wID;
        }

        m_bRealLoad = true;
        return true;
    }



    /// <summary>
    /// Only stores its arguments when bRealLoad is false. Reading is then deferred until a getter
    /// or CreateOctetsFile needs the data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr	    = oTableMgr;
        m_strFileName	= strFileName;
        m_pFileReader	= pFileReader;
        m_bIsTabFile    = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Converts a tab-sourced table into a binary file at the real file name plus ".bytes", loading
    /// the table first if needed. The layout depends on HasTableAbstract.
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

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Layout without index: the whole map marshalled as one value, matching the unmarshal
            // in _RealLoad.
            os.Marshal(m_oMapCfg);

            System.IO.FileStream fsSaveToOct = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, FileAccess.Write);
            fsSaveToOct.Write(os.Data(), 0, (int)os.Size());
            fsSaveToOct.Flush();
            fsSaveToOct.Close();

        } else
        {
            // Abstract layout: records (key then conf) are marshalled into osContent first,
            // recording each one's offset relative to the start of the content and its byte size.
            HeroChainTableAbstract oTableAbstract = new HeroChainTableAbstract();

            COctetsStream osContent = m_oTableMgr.os;
            osContent.Clear();

            System.IO.FileStream fsSaveToOct = null;
            foreach (KeyValuePair<UInt16, HeroChainConf> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = osContent.Size();
                osContent.Marshal(kvp.Key);
                osContent.Marshal(kvp.Value);
                // Offsets accumulate. If the first record takes 30 bytes, it gets offset 0 and
                // size 30, and the second starts at offset 30.
                oOffsetInfo.m_dwSize = osContent.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;
            }

            {
                COctetsStream osAbstract = new COctetsStream();
                {
                    // Header layout: a 4-byte length of the rest of the header, a 4-byte
                    // begin-data offset, then one key/offset/size entry per record. Both 4-byte
                    // fields are written as placeholders and patched below.
                    UInt32 dwAbstractSize = (UInt32)0;
                    osAbstract.Marshal(dwAbstractSize);
                    {
                        UInt32 dwPos1 = osAbstract.Size();
                        osAbstract.Marshal(dwAbstractSize);

                        foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osAbstract.Marshal(kvp.Key);
                            osAbstract.Marshal(kvp.Value.m_dwOffset);
                            osAbstract.Marshal(kvp.Value.m_dwSize);
                        }
                        // The first field gets the header size after itself, and the second gets
                        // the full header size, which is the file position where records begin.
                        // With 24 bytes of entries the header is 32 bytes, so the fields become 28
                        // and 32, as _RealLoadTableAbstract expects when it reads 4 bytes and then
                        // 28 more.
                        osAbstract.Set(dwPos1 - 4, osAbstract.Size() - dwPos1);
                        osAbstract.Set(dwPos1, osAbstract.Size());

                        // Record content follows the header directly, so every stored offset plus
                        // the begin offset gives an absolute file position.
                        osAbstract.PushBack(osContent.Data(), osContent.Size());

                        fsSaveToOct = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, FileAccess.Write);
                        fsSaveToOct.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                        fsSaveToOct.Flush();
                        fsSaveToOct.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record when present. Otherwise it either loads the whole table (no index,
    /// or tab source) or loads the index and reads only this key. Returns null when the load fails
    /// or the key is absent.
    /// </summary>
    public HeroChainConf GetHeroChainConf(UInt16 key)
    {
        HeroChainConf oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (null != oCfg)
            {
                return oCfg;
            }
        }

        if ((!HasTableAbstract) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        } else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }

            // The result of the per-key read is not checked here; the map lookup below decides the
            // return value.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Looks only in the cache and never triggers a load. It is used while parsing the tab file to
    /// detect duplicate IDs.
    /// </summary>
    private HeroChainConf _GetHeroChainConf(UInt16 key)
    {
        // 检测请求数据是否存在
        HeroChainConf oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }

        return oCfg;
    }

    /// <summary>
    /// Forces a full load even in abstract mode and returns the live map, so changes made by
    /// callers alter the cache.
    /// </summary>
    public SortedDictionary<UInt16, HeroChainConf> GetAllHeroChainConf()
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
    /// In abstract binary mode, counts index entries without reading any record. Otherwise it loads
    /// the full table and counts the map.
    /// </summary>
    public UInt32	GetCount()
    {
        if ((!HasTableAbstract) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return (UInt32)0;
                }
            }
            return (UInt32)m_oMapCfg.Count;
        } else
        {
            if (!_LoadTableAbstract())
            {
                return (UInt32)0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record using its index entry. It returns true at once if the key is already cached
    /// and false if there is no index or no entry for the key.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            // File position is the begin offset plus the record offset. With begin 32 and offset
            // 30, it reads from byte 62 for m_dwSize bytes.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroChainTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            HeroChainConf cfg = new HeroChainConf();
            // The stored record repeats its key, so the key is read back before the conf.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index once and caches it; later calls return true at once whatever path is passed.
    /// Returns false when indexes are disabled, the source is a tab file, or the file cannot be
    /// opened. m_oFileStream is left open for per-key reads.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }

            UInt32 fileOffset = 0;

            HeroChainTableAbstract oTableAbstract = new HeroChainTableAbstract();
            os.Clear();
            // The first 4 bytes give the length of the rest of the header, which is then read in
            // one block starting at byte 4.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)fileOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("HeroChainTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwAbstractSize = (UInt32)0;
            os.UnMarshal(ref dwAbstractSize);

            os.Clear();
            os.Resize(dwAbstractSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(fileOffset + 4), os.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroChainTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The block holds the begin-data offset followed by index entries until the block is
            // exhausted.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 key = (UInt16)0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);
                // A repeated key makes Add throw, which the catch turns into a false result with
                // no index stored.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
            }

            // Assigned only after the whole index parses, so a failed read leaves the index null
            // and a later call retries.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the record stream through the file reader. Per-key reads after this need a new
    /// index load, which only happens when the index is still null.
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
    /// Null until an index has been loaded successfully.
    /// </summary>
    public HeroChainTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

}
