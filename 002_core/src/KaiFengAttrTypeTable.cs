/*
 * Loads a table of KaiFengAttrTypeCfg records, keyed by RoleID, into a sorted map, either by
 * parsing a tab-separated text file or by unmarshalling a binary octets file. In binary mode, when
 * the static HasTableAbstract flag is set, the file starts with an index of key, offset and size
 * entries, and single records are read on demand from a FileStream that stays open. Load only
 * stores the manager, the reader and the name, and optionally loads at once. Otherwise the getters
 * load lazily through RealLoad or the index path. Each load path tries the given name first and
 * then a name carrying the manager's suffix, and it records the one that worked. CreateOctetsFile
 * turns a loaded tab table into the binary form, and every path reuses the manager's single
 * COctetsStream buffer.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/**
 * @brief Table logic of KaiFengAttrType
 */
public class KaiFengAttrTypeTable
{

    //	Member variable.
    SortedDictionary<uint, KaiFengAttrTypeCfg> m_oMapCfg = new SortedDictionary<uint, KaiFengAttrTypeCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, plain or suffixed. CreateOctetsFile writes to this name plus
    /// ".bytes".
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. After that, _RealLoad returns true at once without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// from it. It is closed after a full binary read or by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// The parsed index. Once this is non-null, _RealLoadTableAbstract returns early, so the header
    /// is read only once.
    /// </summary>
    private KaiFengAttrTypeTableAbstract m_oTableAbstract;
    /// <summary>
    /// Loads only the index, trying the plain name and then the suffixed name. It succeeds only in
    /// binary mode with HasTableAbstract set.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // For example, with suffix "en": "a.txt.bytes" becomes "a_en.txt.bytes", "a.bytes" becomes
        // "a_en.bytes", and "a" becomes "a_en".
        string strFileNameEx = "";
        int iPointIndex = m_strFileName.LastIndexOf('.');
        if(iPointIndex >= 0)
        {
            //	bytes
            if(m_strFileName.Substring(iPointIndex+1) == "bytes")
            {
                // For a ".bytes" name, the suffix goes before the inner extension when there is
                // one, so that the name stays paired with its source name.
                int iPointIndex2 = m_strFileName.Substring(0,iPointIndex).LastIndexOf('.');
                if(iPointIndex2 >= 0)
                {
                    iPointIndex = iPointIndex2;
                }
            }

            strFileNameEx = m_strFileName.Substring(0,iPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(iPointIndex);
        }
        else
        {
            strFileNameEx = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
        }

        if(_RealLoadTableAbstract(strFileNameEx))
        {
            m_strRealFileName = strFileNameEx;
            return true;
        }

        return false;
    }

    /**
 * @brief Real Load
 * Load lazily
 * @return true - success
 */
    public bool RealLoad()
    {
        // Uses the same plain-then-suffixed fallback as _LoadTableAbstract, but for a full load.
        // It returns false only when neither name loads.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileNameEx = "";
        int iPointIndex = m_strFileName.LastIndexOf('.');
        if (iPointIndex >= 0)
        {
            //	bytes
            if (m_strFileName.Substring(iPointIndex + 1) == "bytes")
            {
                int iPointIndex2 = m_strFileName.Substring(0, iPointIndex).LastIndexOf('.');
                if (iPointIndex2 >= 0)
                {
                    iPointIndex = iPointIndex2;
                }
            }

            strFileNameEx = m_strFileName.Substring(0, iPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(iPointIndex);
        }
        else
        {
            strFileNameEx = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileNameEx))
        {
            m_strRealFileName = strFileNameEx;
            return true;
        }

        return false;
    }

    /**
	 * @brief Profile Load info.添加配置读取记录
	 * @param sb - operator string builder
	 */
    public void ProfileLoaded(StringBuilder sb)
    {
        // Appends nothing until an index has been read.
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total is the number of index entries and Loaded is the number of records in memory,
            // e.g. "Total=50 Loaded=3" after three single-key lookups.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +" Loaded="+m_oMapCfg.Count.ToString()+"\n");
        
        } else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString()+"\n");
        }
    }


    /**
	 * @brief Real Load
	 * Load lazily
	 * @return true - success
	 */
    public bool _RealLoad(string strFileName)   
    {
        // Once loaded, this returns true for any name without touching the file.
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
            // Without an index, the whole binary file is one marshalled map.
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))   //	Read from file.
                {
                    //	File not found.
                    return false;
                }
                //	Unmarshal
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens the stream and parses the header. The records begin at
                    // m_dwBeginDataOffset.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is read in one call, e.g. a file length of 1000
                    // with a begin offset of 120 gives 880 bytes.
                    uint iReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(iReadSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)iReadSize) != iReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    UInt32 iKey = 0;

                    // Each record is a key followed by its cfg, in the order CreateOctetsFile
                    // wrote them. Keys already fetched singly keep their existing object.
                    while (!os.eos())
                    {
                        iKey = 0;
                        KaiFengAttrTypeCfg v = new KaiFengAttrTypeCfg();
                        os.UnMarshal(ref iKey);
                        os.UnMarshal(v);
                        if (!m_oMapCfg.ContainsKey(iKey))
                        {
                            m_oMapCfg.Add(iKey, v);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // All records are now in memory, so single-key reads no longer need the stream.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Missing or empty text returns false, which lets RealLoad fall back to the suffixed name.
        string strCsv = m_pFileReader.ReadFile(strFileName);
        if (strCsv == null || strCsv.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile pTable = new TxtTabFile(false);   //tab parser
        if (!pTable.LoadContent(strCsv))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint iLastKey = 0;
        for (int i = 0; i < pTable.GetRowCount(); i++)
        {
            string strTempStr;
            // RoleID is read as a string as well, because the numeric read gives 0 for both a
            // blank cell and a real 0.
            pTable.GetUtf16StringWithoutEmpty(i, "RoleID", "", out strTempStr);

            uint dwRoleID = 0;
            pTable.GetUInt32(i, "RoleID", 0, out dwRoleID);

            // remove end row[trim empty].
            if (strTempStr == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            KaiFengAttrTypeCfg pCfg = null;
            // A new record starts on the first row, or when RoleID is filled in and differs from
            // the previous row's key. Any other row continues the previous record, so a key
            // repeated on consecutive rows adds no record and raises no error.
            if ((strTempStr != "" && iLastKey != dwRoleID) || i == 0)
            {
                if (_GetKaiFengAttrTypeCfg(dwRoleID) != null)
                {
                    // A key that reappears later, not on the row straight after it, is rejected.
                    // The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwRoleID);
                    return false;
                }

                pCfg = new KaiFengAttrTypeCfg();
                pCfg.m_dwRoleID = dwRoleID;
                pTable.GetUInt32(i, "TypeID", 0, out pCfg.m_dwTypeID);

                m_oMapCfg[pCfg.m_dwRoleID] = pCfg;
            }
            else
            {
                // A continuation row maps back to the previous key, so the lookup below finds the
                // record it belongs to.
                dwRoleID = iLastKey;
            }

            pCfg = _GetKaiFengAttrTypeCfg(dwRoleID);

            iLastKey = pCfg.m_dwRoleID;
        }

        m_bRealLoad = true;
        return true;
    }

    /**
    * @brief Load
    * @param FileReader 读取文件回调指针
    * @param strFileName file name.
    * @param bRealLoad
    * @return true - success
    */
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        // Nothing is read when bRealLoad is false, and the first getter call does the loading.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        //	Read the file.
        if (bRealLoad && !RealLoad())
        {
            return false;
        }

        return true;
    }

    /**
    * @brief Create binary file. only tab file is supported
    * call me in C# project directory
    * TableMgr.m_oTableEntryTabEditor.Select("KaiFengAttrTypeTable").Profile();
    * @return true - success
    */
    public bool CreateOctetsFile()
    {
        // Conversion works only from a tab source.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (!HasTableAbstract)
        {
            // Without an index, the output is the whole map marshalled in one block, which matches
            // what the non-index binary path of _RealLoad unmarshals.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            KaiFengAttrTypeTableAbstract oTableAbstract = new KaiFengAttrTypeTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            // Records are marshalled back to back. Each offset is taken before the key and each
            // size covers both key and cfg, so if the first record takes 12 bytes, the second has
            // offset 12.
            foreach (var v in m_oMapCfg)    //生产索引位置
            {
                TableAbstractOffsetInfo ti = new TableAbstractOffsetInfo();
                ti.m_dwOffset = os.Size();
                os.Marshal(v.Key);
                os.Marshal(v.Value);
                ti.m_dwSize = os.Size() - ti.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[v.Key] = ti;
            }

            // The file layout is: a uint header size, a uint begin offset, one key, offset and
            // size triple per record, then the record data.
            COctetsStream tempOS = new COctetsStream();
            {//index
                // A placeholder that is filled in by the first Set below.
                uint iSizeTemp = 0;
                tempOS.Marshal(iSizeTemp);

                {//head
                    uint iSizePos = tempOS.Size();
                    tempOS.Marshal(iSizeTemp);
                    foreach (var v in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        tempOS.Marshal(v.Key);
                        tempOS.Marshal(v.Value.m_dwOffset);
                        tempOS.Marshal(v.Value.m_dwSize);
                    }
                    // Position 0 gets the byte count after itself. For 2 entries of 12 bytes, Size
                    // is 4+4+24=32, so this writes 28, which is how much _RealLoadTableAbstract
                    // reads from position 4.
                    tempOS.Set(iSizePos - 4, tempOS.Size() - iSizePos);
                    // Position 4 gets the full header length, 32 in the example, which becomes
                    // m_dwBeginDataOffset when the file is read.
                    tempOS.Set(iSizePos, tempOS.Size());

                    tempOS.PushBack(os.Data(), os.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(tempOS.Data(), 0, (int)tempOS.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }

        return true;
    }

    /*
	 * @brief Get One KaiFengAttrTypeCfg
	 * @param key
	 * @return KaiFengAttrTypeCfg cofig info
	 */
    public KaiFengAttrTypeCfg GetKaiFengAttrTypeCfg(uint key)
    {
        KaiFengAttrTypeCfg pCfg = null;
        // A cached record is returned without any file access.
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
        }

        // Without an index, or for a tab source, the table is loaded in full. Otherwise only this
        // key's record is read.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            //	read one key
            TableAbstractOffsetInfo oInfo = null;
            // A key missing from the index returns null before any record read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        // Null here means the key is not in the table or its read failed.
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /**
	 * @brief Get One KaiFengAttrTypeCfg
	 * @param key
	 * @return KaiFengAttrTypeCfg cofig info
	 */
    private KaiFengAttrTypeCfg _GetKaiFengAttrTypeCfg(uint key)
    {
        // Looks only in the map and never triggers loading. Tab parsing uses it while the map is
        // still being filled.
        KaiFengAttrTypeCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /*
	 * @brief Get All Cfg Info
	 * @return All Cfg Info
	 */
    public SortedDictionary<uint, KaiFengAttrTypeCfg> GetAllKaiFengAttrTypeCfg()
    {
        // Forces a full load and then returns the map itself, so changes made by the caller change
        // the table.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /**
    * @brief Get united item config count
    * @return 
    */
    public uint GetCount()
    {
        // In index mode the count comes from the index, so no records are loaded.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName() { return m_strFileName; }

    public string GetRealFileName() { return m_strRealFileName; }



    //单个key读取
    private bool _ReadLoadByKey(string strFilePath, uint oKey)    //单个key读取
    {
        // The index must already be loaded, since offsets come from it.
        if(m_oTableAbstract == null)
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

        // The read starts at begin offset plus record offset, e.g. 32 + 12 reads from file
        // position 44 for m_dwSize bytes.
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset),
                os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The record carries its own key, which is unmarshalled into oKey before the cfg.
            KaiFengAttrTypeCfg pTempCfg = new KaiFengAttrTypeCfg();

            //	Unmarshal
            os.UnMarshal(ref oKey);
            os.UnMarshal(pTempCfg);

            // Add cannot collide, because the key was checked as absent above.
            m_oMapCfg.Add(oKey, pTempCfg);
            
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    //Load Abstract
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is parsed once. Later calls succeed whatever name they are given.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Only binary files written with an index have a header to parse.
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

            // This stream stays open after the method returns, for the later single-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
            {
                return false;
            }

            uint iReadPos = 0;
            KaiFengAttrTypeTableAbstract oTableAbstract = new KaiFengAttrTypeTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)iReadPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint iSize = 0;
            os.UnMarshal(ref iSize);

            os.Clear();
            os.Resize(iSize);
            // The rest of the header starts right after that 4-byte length.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)iReadPos + 4, os.Data(), 0, (int)iSize) != iSize)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first header field is where the record data begins.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // The remaining header bytes are key, offset and size triples, one per record.
            while (!os.eos())
            {
                uint iKey = 0;
                TableAbstractOffsetInfo oForAdd = new TableAbstractOffsetInfo();

                os.UnMarshal(ref iKey);
                os.UnMarshal(ref oForAdd.m_dwOffset);
                os.UnMarshal(ref oForAdd.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(iKey, oForAdd);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // Closes the stream kept open for single-key reads. Setting the field to null lets a later
        // UnInit skip closing it again.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }


    /**
     * @brief Table Abstract，根据key index替换Table中数据
     */
    public class KaiFengAttrTypeTableAbstract
    {
        /// <summary>
        /// File position of the first record, equal to the full header length.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Maps each key to its record's offset relative to m_dwBeginDataOffset and its size in
        /// bytes, key included.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    };

    public KaiFengAttrTypeTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// Static, so it is shared by every instance. It picks the index format for both writing and
    /// reading, so a file must be read with the same setting it was written with.
    /// </summary>
    public static bool HasTableAbstract = false;


}
