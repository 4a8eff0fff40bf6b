/*
 * Loads a table of PlayerShenLevelTableCfg records keyed by a 16-bit level, from either a
 * tab-separated text file or a binary octets file, and can convert the text form into the binary
 * form. Load records the source and may load at once; otherwise the getters load the data on first
 * use. The static HasTableAbstract flag chooses between two binary layouts: a plain marshalled
 * map, or a header index of per-key offsets followed by record data, which lets
 * GetPlayerShenLevelTableCfg read single records through the file stream the index loader keeps
 * open. If a file fails to load under its given name, a name with the table manager's suffix
 * inserted before the extension is tried. All parsing shares the manager's os buffer, and each
 * step clears it before use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class PlayerShenLevelTable
{
    /// <summary>
    /// Header index of the indexed binary layout: m_dwBeginDataOffset is the absolute file position
    /// where record data starts, and each map entry gives a record's offset relative to that
    /// position and its byte size.
    /// </summary>
    public class PlayerShenLevelTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// writes next to it and per-key reads report it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once every record is in m_oMapCfg; after that _RealLoad returns true immediately, so
    /// later full loads are no-ops.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept for per-key reads in _ReadLoadByKey; UnInit
    /// releases it.
    /// </summary>
    private FileStream m_oFileStream;
    private PlayerShenLevelTableAbstract m_oTableAbstract;

    
    /// <summary>
    /// Static, so one setting governs every instance: true selects the indexed binary layout, false
    /// the plain marshalled map. It has no effect on tab files.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the index, trying the given name and then the suffixed name, and records
    /// whichever succeeded as the real file name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFileName = "";
        // For 'lv.txt.bytes' the last dot comes before 'bytes', so the search moves back to the
        // dot before 'txt' and the result is 'lv_' + suffix + '.txt.bytes'; 'lv.txt' becomes 'lv_'
        // + suffix + '.txt'.
        int nPos = m_strFileName.LastIndexOf('.');
        if(nPos>=0)
        {
            if(m_strFileName.Substring(nPos+1)=="bytes")
            {
                int nPosTmp = m_strFileName.Substring(0,nPos).LastIndexOf('.');
                if(nPosTmp>=0)
                {
                    nPos = nPosTmp;
                }
            }
            strNewFileName = m_strFileName.Substring(0,nPos)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nPos);
        }
        else
        {
            // With no extension the suffix is simply appended, giving 'lv_' + suffix.
            strNewFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
        }
        if(_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract; the naming rules are
    /// identical, so a change to one must be mirrored in the other.
    /// </summary>
    public bool RealLoad()
    {
        if(_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if(nPos>=0)
        {
            if(m_strFileName.Substring(nPos+1)=="bytes")
            {
                int nPosTmp = m_strFileName.Substring(0,nPos).LastIndexOf('.');
                if(nPosTmp>=0)
                {
                    nPos = nPosTmp;
                }
            }
            strNewFileName = m_strFileName.Substring(0,nPos)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nPos);
        }
        else
        {
            strNewFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
        }
        if(_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one diagnostic line. With an index it shows how many records exist versus how many
    /// have been read so far, and these differ when records load lazily by key. Nothing is written
    /// until the index has been loaded.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if(m_oTableAbstract==null)
            return;
        if(HasTableAbstract)
        {
            sb.Append("FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
        }
        else
        {
            sb.Append("FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
        }
    }

    /// <summary>
    /// Loads every record from strFileName into m_oMapCfg, choosing the parser by m_bIsTabFile and,
    /// for binary files, by HasTableAbstract. Returns false on an empty name, an unreadable file or
    /// a parse error, leaving m_bRealLoad unset so a later call can retry.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();


                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;

                try
                {
                    // Plain layout: the whole file is one marshalled map, so a single UnMarshal
                    // fills m_oMapCfg.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    //读取偏移量等信息
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // 预先读入所有内容，以避免缺省块大小为512的文件系统中，按制定偏移读取时，错误的以512为偏移量读取
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - (UInt32)m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    // The buffer is sized to everything from the data offset to the end of the
                    // file; with a 1000-byte file and a data offset of 38, that is 962 bytes.
                    os.Resize(dwSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored back to back as a key followed by its config; when a key
                    // repeats, the first occurrence is kept.
                    while (!os.eos())
                    {
                        UInt16 oKey = 0;
                        PlayerShenLevelTableCfg oCfg = new PlayerShenLevelTableCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);
                       
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Every record is now in memory, so the stream opened by the index loader is closed.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }
		
        // Tab-file path: an empty or missing file fails the load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the previous record so that the rows after it can be attached to it.
        UInt16 wLastKey = 0;

        for (Int32 i = 0; i < tabFile.GetRowCount(); ++i)
        {
            // 读取每一行的key值
            string strReadKey;
            tabFile.GetUtf16StringWithoutEmpty(i, "PlayerShenLevel", "", out strReadKey);
            UInt16 wKey = 0;
            tabFile.GetUInt16(i, "PlayerShenLevel", 0, out wKey);
            // An empty key in the first row is taken as an empty table and counts as a successful
            // load.
            if(strReadKey == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            
            PlayerShenLevelTableCfg oCfg = null;

            // A row starts a new record when it has a key different from the previous row's, or
            // when it is the first row; a row with an empty or repeated key continues the previous
            // record. For keys 5, (empty), 5, 6, rows two and three add items to record 5 and row
            // four starts record 6.
            if ((strReadKey != "" && wLastKey != wKey) || i == 0)
            {
                if (_GetPlayerShenLevelTableCfg(wKey) != null)
                {
                    // A key that reappears after another key in between counts as a duplicate and
                    // makes the load return false; the reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
                    return false;
                }
                oCfg = new PlayerShenLevelTableCfg();
                oCfg.m_wPlayerShenLevel = wKey;
                tabFile.GetUInt32(i,"ShenLevelUpExp", 0, out oCfg.m_dwShenLevelUpExp);
                tabFile.GetUInt16(i,"TiLi", 0, out oCfg.m_wTiLi);
                m_oMapCfg[oCfg.m_wPlayerShenLevel] = oCfg;
            }
            else
            {
                // Continuation row: the key read from it is ignored in favour of the previous
                // record's key.
                wKey = wLastKey;
            }
            oCfg = _GetPlayerShenLevelTableCfg(wKey);

            bool hasRead;
            UInt32 itemid;
            string strItemid;
            UInt16 itemcount;
            #region ShenTuPo.0
            hasRead = false;
            itemid=0;
            // An item is added only when its id cell is non-empty; a repeated id within one record
            // overwrites the earlier count.
            tabFile.GetUtf16StringWithoutEmpty(i,"ShenTuPo.first","",out strItemid);
            hasRead = strItemid != "";
            if(hasRead)
            {
                tabFile.GetUInt32(i,"ShenTuPo.first",0,out itemid);
                itemcount=0;
                tabFile.GetUInt16(i,"ShenTuPo.second",0,out itemcount);                
                oCfg.m_oShenTuPo[itemid] = itemcount;
            }
            #endregion
            wLastKey = oCfg.m_wPlayerShenLevel;

        }
        m_bRealLoad = true;
        return true;
    }


    /// <summary>
    /// Stores the reader, name and format. With bRealLoad false nothing is read here, and the
    /// getters load on first use. bIsTabFile defaults to true, so binary tables must pass false.
    /// </summary>
    public bool Load (CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
		m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // 如果启动服务器加载配置时，采用实时加载，可以考虑开销过大问题
		if (bRealLoad && !RealLoad())
			return false;
		
        return true;
    }

    /// <summary>
    /// Converts a loaded tab table into a binary file named after the real file name plus '.bytes',
    /// in the layout selected by HasTableAbstract. Returns false for tables not loaded from a tab
    /// file.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if(!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
            return false;

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            
            os.Marshal(m_oMapCfg);
            
            FileStream dos = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            dos.Write(os.Data(), 0, (int)os.Size());
            dos.Flush();
            dos.Close();

        }
        else
        {
            PlayerShenLevelTableAbstract oAbstract = new PlayerShenLevelTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();

            #region read all datas
            FileStream dosData = null;
            // m_oMapCfg is sorted, so records are written in ascending key order; each offset is
            // the record's start within the data block, and its size covers both key and config.
            foreach (KeyValuePair<UInt16, PlayerShenLevelTableCfg> i in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = osData.Size();

                osData.Marshal(i.Key);
                osData.Marshal(i.Value);

                oInfo.m_dwSize = osData.Size() - oInfo.m_dwOffset;
                oAbstract.m_oMapKey2OffsetInfo[i.Key] = oInfo;
            }
            #endregion

            #region write all other datas to file
            COctetsStream osOutput = new COctetsStream();
            {
                uint offset = 0;
                osOutput.Marshal(offset);	//先写入实际数据偏移量（４字节），为了方便加载

                // beginDataOffset is 4 here, the position just after the length prefix, where the
                // data-start field goes.
                uint beginDataOffset = osOutput.Size();

                osOutput.Marshal(offset);	//write dummy data first

                foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> i in oAbstract.m_oMapKey2OffsetInfo)
                {
                    osOutput.Marshal(i.Key);
                    osOutput.Marshal(i.Value.m_dwOffset);
                    osOutput.Marshal(i.Value.m_dwSize);
                }

                // Back-patches the two placeholders: the prefix gets the index length excluding
                // itself, and the next field gets the absolute start of record data. If the index
                // entries take 30 bytes, the total is 38, so the prefix holds 34 and the data
                // offset is 38; _RealLoadTableAbstract reads them back in that order.
                osOutput.Set(beginDataOffset - 4, osOutput.Size() - beginDataOffset);
                osOutput.Set(beginDataOffset, osOutput.Size());

                osOutput.PushBack(osData.Data(), osData.Size());

                dosData = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                dosData.Write(osOutput.Data(), 0, (int)osOutput.Size());
                dosData.Flush();
                dosData.Close();
            }
            #endregion
        }
        return true;
    }


    /// <summary>
    /// Returns the record for key, loading on demand. Without an index, or for tab files, the whole
    /// table is loaded; otherwise only the index and this one record are read. Returns null when
    /// the key is absent or loading fails.
    /// </summary>
    public PlayerShenLevelTableCfg GetPlayerShenLevelTableCfg( UInt16 key )
    {
        PlayerShenLevelTableCfg oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
        }

        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo oInfo = null;
            // Keys absent from the index return null without touching the record data.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }

        // 再次获取
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Map lookup only; unlike the public getter it never triggers loading, so the tab parser can
    /// use it to detect duplicates.
    /// </summary>
    private PlayerShenLevelTableCfg _GetPlayerShenLevelTableCfg(UInt16 key)
    {
        PlayerShenLevelTableCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

    /// <summary>
    /// Forces a full load and returns the cached map itself, so changes made by the caller alter
    /// the table.
    /// </summary>
    public SortedDictionary<UInt16, PlayerShenLevelTableCfg> GetAllPlayerShenLevelTableCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// With an index, the count comes from the index entries and no records are read; otherwise the
    /// full table is loaded and counted.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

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
    /// Reads one record at m_dwBeginDataOffset plus the entry's relative offset, using the stream
    /// opened by the index loader. The key stored at the start of the record is read into oKey, so
    /// the map entry uses the file's key.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oInfo = null;;
        if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oInfo.m_dwOffset, os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            PlayerShenLevelTableCfg oCfg = new PlayerShenLevelTableCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);

            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the index header once and caches it in m_oTableAbstract, so later calls return true at
    /// once. Applies only to binary files when HasTableAbstract is set.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
            return false;
        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // The stream stays open after this method for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
                return false;

            UInt32 dwOffsetBeginRead = 0;
            PlayerShenLevelTableAbstract oTableAbstract = new PlayerShenLevelTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the index that follows, not counting
            // themselves.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetBeginRead, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 dwBeginOffset = 0;
            os.UnMarshal(ref dwBeginOffset);

            os.Clear();
            os.Resize(dwBeginOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetBeginRead + 4, os.Data(), 0, (int)dwBeginOffset) != (long)dwBeginOffset)
            {
                CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index starts with the absolute data offset, followed by key, offset and size
            // triples until the buffer ends; a repeated key makes Add throw, and the catch turns
            // that into a failed load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 key = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(key , oInfo);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept for per-key reads; calling it when no stream is open does nothing.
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
    /// Exposes the cached index, which is null until the index has been loaded.
    /// </summary>
    public PlayerShenLevelTableAbstract TableAbstract 
    {
        get 
        {
            return m_oTableAbstract;
        }
    }


    /// <summary>
    /// Cache of loaded records keyed by level; it may hold only part of the table when records are
    /// read by key.
    /// </summary>
    private SortedDictionary<UInt16, PlayerShenLevelTableCfg> m_oMapCfg = new SortedDictionary<UInt16, PlayerShenLevelTableCfg>();
}
