/*
 * Reads equipment-level records (EquipLevelCfg keyed by a ushort level) from a tab-separated text
 * file or a binary octets file, and keeps them in a sorted cache. Binary files use one of two
 * layouts, picked by the static HasTableAbstract flag. One layout is the whole marshalled
 * dictionary. The other is an index header ("table abstract") of per-key offsets followed by a
 * data section, so single records can be read on demand through a stream that stays open. Load
 * records the source and may defer reading; getters trigger a full load, or an index load and a
 * per-key read, when first needed. CreateOctetsFile converts a loaded text table into either
 * binary layout, which the binary readers here parse back.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
public class EquipLevelTable
{   
    /// <summary>
    /// Supplies the shared octets buffer os, which every read and write here clears and reuses, and
    /// the file-name suffix used by the fallback name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant;
    /// CreateOctetsFile writes next to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once every record is in m_oMapCfg; after that _RealLoad returns true at once without
    /// reading again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;//文件类型
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// later; UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// In index mode this may hold only the records fetched so far, so its count can be below the
    /// index count.
    /// </summary>
    private SortedDictionary<ushort, EquipLevelCfg> m_oMapCfg = new SortedDictionary<ushort, EquipLevelCfg>();
    private EquipLevelTableAbstract m_oTableAbstract = null;//抽象表
    /// <summary>
    /// The begin offset is the file position where the data section starts; every offset in the key
    /// map is relative to it.
    /// </summary>
    public class EquipLevelTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };
    /// <summary>
    /// Static, so it is shared by every instance and decides both the layout that is read and the
    /// layout CreateOctetsFile writes.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Loads only the index, with the same suffixed-name fallback as RealLoad, and records which
    /// name succeeded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
      if( _RealLoadTableAbstract( m_strFileName ) )
      {
          m_strRealFileName = m_strFileName;
          return true;
      }
      string strFile = "";
      int pos = m_strFileName.LastIndexOf('.');
      if (pos >= 0)
      {
          if (m_strFileName.Substring(pos + 1) == "bytes")
          {
              int newPos = m_strFileName.Substring(0, pos).LastIndexOf('.');
              if (newPos >= 0)
              {
                  pos = newPos;
              }
          }
          strFile = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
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
    /// <summary>
    /// Tries the configured name first and then a variant with "_" plus the manager's suffix
    /// inserted before the extension.
    /// </summary>
    public bool RealLoad()
    {
        if( _RealLoad( m_strFileName ) )
        {
            m_strRealFileName = m_strFileName ;
            return true ;
        }
        string strFile = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // A trailing "bytes" extension moves the insertion point back one dot: with suffix S,
            // "equip.txt.bytes" becomes "equip_S.txt.bytes", "equip.bytes" becomes
            // "equip_S.bytes", and "equip" becomes "equip_S".
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int newPos = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (newPos >= 0)
                {
                    pos = newPos;
                }
            }
            strFile = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoad( strFile ) )
        {
            m_strRealFileName = strFile ;
            return true ;
        }
        return false ;
    }

	/// <summary>
	/// Appends a one-line load summary to sb, but only after the index has been loaded; in index
	/// mode Total is the index size and Loaded is the number of records cached so far.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (null == m_oTableAbstract)
		{
			return;
		}

		if (true == HasTableAbstract)
	    {
			sb.Append("FileName=" + m_strFileName + 
                " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + 
                " Loaded=" + m_oMapCfg.Count + "\n");
	    }
	    else
	    {
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
	    }
	}

    /// <summary>
    /// Loads every record from one concrete file name; RealLoad calls it for each candidate name.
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
            if (!HasTableAbstract)
            {
                //no tableabstract
                COctetsStream os = m_oTableMgr.os;
                // The shared buffer's earlier contents are discarded here.
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // The whole file is one marshalled dictionary, so any decode error rejects the
                    // entire file.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EquipLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {//有TableAbstract
              //load m_oTableAbstract ,m_oFileStream
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data. For example, a 1000-byte file
                    // whose data begins at offset 28 yields 972 bytes, read in one call.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EquipLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // The data section is a run of key-then-record pairs with no count, so reading
                    // stops at the end of the buffer.
                    while (!os.eos())
                    {
                        ushort key  = 0;
                        EquipLevelCfg pCfg = new EquipLevelCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(pCfg);
                        // Records already fetched one by one keep their existing objects instead
                        // of being replaced.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, pCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
              
            }
            // Closes the stream but leaves the field set.
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }
        else
        {//txt文件
            // A null or empty file text counts as a failed load.
            string strFileData = m_pFileReader.ReadFile(strFileName);
            if (strFileData == null || strFileData.Equals(System.String.Empty))
            {
                return false;
            }
            TxtTabFile tabFile = new TxtTabFile(false);
            if (!tabFile.LoadContent(strFileData))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the key of the record that the previous row belonged to.
            ushort _primaryKey_1 = 0;
            for (int i = 0; i < tabFile.GetRowCount(); i++)
            {
                string key1;
                tabFile.GetUtf16StringWithoutEmpty(i, "EquipLevel", "", out key1);
                ushort _key1 = 0;
                tabFile.GetUInt16(i, "EquipLevel", 0, out _key1);
                // An empty key in the first row means an empty table, which still counts as a
                // successful load.
                if (key1 == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                EquipLevelCfg pLevelCfg = null;
                // A row starts a new record when its key is non-empty and differs from the
                // previous row's key, or when it is the first row. Such a key must not already
                // exist, so keys 1,2,1 fail on the third row, while 1,1 or 1,(empty) merge into
                // record 1.
                if (((key1 != "" && _primaryKey_1 != _key1) || i == 0) && _GetEquipLevelCfg(_key1) != null)
                {
                    // The logged line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("EquipLevelTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), (ushort)_key1);
                    return false;
                }

                if ((key1 != "" && _primaryKey_1 != _key1) || i == 0)
                {
                    pLevelCfg = new EquipLevelCfg();
                    pLevelCfg.m_wEquipLevel = _key1;
                    tabFile.GetInt32(i, "LevelUpCost", 0, out pLevelCfg.m_nLevelUpCost);

                    m_oMapCfg[pLevelCfg.m_wEquipLevel] = pLevelCfg;
                }
                else
                {
                    // Continuation rows read no columns; they only carry the current key forward
                    // to the next row.
                    _key1 = _primaryKey_1;
                }

                pLevelCfg = _GetEquipLevelCfg(_key1);
                _primaryKey_1 = pLevelCfg.m_wEquipLevel;
            }
            m_bRealLoad = true;
            return true;
        }
    }
    /// <summary>
    /// Only stores the source and reader unless bRealLoad is set; with deferred loading it always
    /// returns true, and reading happens on first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader
        , string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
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
        return true ;
    }
    /// <summary>
    /// Converts a text table into binary form at the resolved name plus ".bytes", in the layout
    /// chosen by HasTableAbstract; a binary source returns false.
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
                return false ;
            }
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            EquipLevelTableAbstract pTableAbstract = new EquipLevelTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Marshals each record into a separate data buffer, noting its start and length.
            // SortedDictionary iterates in key order, so offsets rise with the key.
            foreach (var kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo stTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                stTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                stTableAbstractOffsetInfo.m_dwSize = os.Size() - stTableAbstractOffsetInfo.m_dwOffset;
                pTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = stTableAbstractOffsetInfo;
            }

            {
                COctetsStream os1 = new COctetsStream();
                {
                    // The header starts with two uint placeholders, the index length and the data
                    // start, followed by one key/offset/size entry per record.
                    uint totalLenPos = 0;
                    os1.Marshal(totalLenPos);
                    {
                        uint TableInfoBeginPos = os1.Size();
                        os1.Marshal(totalLenPos);

                        //写入索引
                        foreach (var kvp in pTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os1.Marshal(kvp.Key);
                            os1.Marshal(kvp.Value.m_dwOffset);
                            os1.Marshal(kvp.Value.m_dwSize);
                        }

                        // The first field counts the bytes after itself. For example, if the
                        // entries take 20 bytes, the size here is 28, the first field becomes 24
                        // and the data start becomes 28. The reader then reads 24 bytes from
                        // offset 4 and finds the data at file offset 28.
                        os1.Set(TableInfoBeginPos - 4, os1.Size() - TableInfoBeginPos);
                        os1.Set(TableInfoBeginPos, os1.Size());
                        // The data buffer is appended after the header, so the stored offsets
                        // resolve as data start plus offset.
                        os1.PushBack(os.Data(), os.Size());
                        FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fileStream.Write(os1.Data(), 0, (int)os1.Size());
                        fileStream.Flush();
                        fileStream.Close();
                    }
                }
            }



        }
        return true;
    }
    /// <summary>
    /// Returns the cached record if there is one. Otherwise, without an index or for text files, it
    /// loads the whole table; in index mode it loads the index and reads just this key's bytes.
    /// </summary>
    public EquipLevelCfg GetEquipLevelCfg(ushort key)
    {
        EquipLevelCfg  pCfg = null;
        if (m_oMapCfg.TryGetValue(key,out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg ;
            }
        }
        if ( !HasTableAbstract || m_bIsTabFile )//无抽象表或文件类型是txt
        {
            if( !m_bRealLoad && !RealLoad() )
            {
                return null ;
            }
        }
        else
        {//表体分文件存储
            if( !_LoadTableAbstract() )
            {
                return null ;
            }
			TableAbstractOffsetInfo stTableAbstractOffsetInfo = null;
			// A key absent from the index returns null without touching the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out stTableAbstractOffsetInfo))
			{
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);//先读取文件，在查找
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }
    /// <summary>
    /// Plain cache lookup with no loading, used while parsing text rows.
    /// </summary>
    private EquipLevelCfg _GetEquipLevelCfg(ushort key)
    {
        EquipLevelCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return pCfg;
        }
        return null;
    }
    /// <summary>
    /// Forces a full load and returns the internal dictionary itself, so changes made by the caller
    /// change this table; returns null if loading fails.
    /// </summary>
    public SortedDictionary<ushort, EquipLevelCfg> GetAllEquipLevelCfg()
    {
        if( !m_bRealLoad && !RealLoad() )
        {
            return null;
        }
        return m_oMapCfg;
    }
    //获取配置表记录总数
    public uint GetCount()
    {       
        // In index mode the count comes from the index, so records need not be loaded to count
        // them.
        if (!HasTableAbstract || m_bIsTabFile)//无抽象表或文件类型是txt
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0 ;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {//表体分文件存储
            if (!_LoadTableAbstract())
            {
                return 0 ;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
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
    /// Reads one record from the open stream at data start plus the entry's offset. It returns true
    /// without reading if the key is already cached, and false if there is no index or the key is
    /// not in it.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath , ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo stTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out stTableAbstractOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(stTableAbstractOffsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + stTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)stTableAbstractOffsetInfo.m_dwSize) != stTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            EquipLevelCfg pCfg = new EquipLevelCfg();
            // The stored key is decoded again from the record bytes and overwrites oKey before it
            // is added to the cache.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true ;
    }


    /// <summary>
    /// Parses the index header from the start of the file. It returns false when HasTableAbstract
    /// is off, for text sources and for an empty name, and true at once if an index is already
    /// held.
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
            // The stream stays in the field after this method returns, because later per-key reads
            // use it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint totalLenPos = 0;
            EquipLevelTableAbstract pTableAbstract = new EquipLevelTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)totalLenPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwTableInfoSize = 0;
            os.UnMarshal(ref dwTableInfoSize);

            os.Clear();
            os.Resize(dwTableInfoSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)totalLenPos + 4, os.Data(), 0, (int)dwTableInfoSize) != dwTableInfoSize)
            {
                CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first value after the length is the data start; the key/offset/size entries fill
            // the rest.
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);

            ushort _primaryKey_1;
            TableAbstractOffsetInfo pTableAbstractOffsetInfo;
            while (!os.eos())
            {
                _primaryKey_1 = (ushort)0;
                pTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref _primaryKey_1);
                os.UnMarshal(ref pTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref pTableAbstractOffsetInfo.m_dwSize);

                // A key that appears twice throws here; the catch reports it, and no index is
                // kept.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(_primaryKey_1, pTableAbstractOffsetInfo);
            }

            // The index is stored only after the whole header has parsed, so a failure leaves
            // m_oTableAbstract null.
            m_oTableAbstract = pTableAbstract;            
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the per-key stream through the reader and clears the field, so a second call does
    /// nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public EquipLevelTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

};
