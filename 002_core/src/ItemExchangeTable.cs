/*
 * Holds a key-sorted set of ItemExchangeCfg rows and fills it in one of three ways. It can parse a
 * tab text file, unmarshal one binary blob of the whole map, or, when HasTableAbstract is set and
 * the source is binary, read an index header first and decode single records on demand. Load only
 * records the reader and names; the data is read by RealLoad, either eagerly or on the first
 * accessor call. Every file-reading path first tries the given name and then a suffixed name built
 * from the table manager. CreateOctetsFile turns a loaded tab table into the binary layout that
 * the binary paths read back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

public class ItemExchangeTable 
{
    //<key, Cfg>
    SortedDictionary<uint, ItemExchangeCfg> m_oMapCfg = new SortedDictionary<uint, ItemExchangeCfg>();
    CTableMgr m_oTableMgr;
    string m_strFileName;
    string m_strRealFileName;
    /// <summary>
    /// Set once a full load has succeeded; later RealLoad calls then return at once without
    /// touching the file.
    /// </summary>
    bool m_bRealLoad;
    /// <summary>
    /// Chooses text parsing when true and binary decoding when false; it also blocks the indexed
    /// path, which needs a binary source.
    /// </summary>
    bool m_bIsTabFile;
    OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Stays null until _RealLoadTableAbstract has read the header; it then keeps the index and is
    /// never reloaded.
    /// </summary>
    ItemExchangeTableAbstract m_oTableAbstract;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it for each
    /// key.
    /// </summary>
    FileStream m_oFileStream;
    /// <summary>
    /// Loads only the index header, trying the plain file name first and then the suffixed one, and
    /// records whichever name worked.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName)) 
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strBinFileName = "";
        // With suffix "S", "Item.txt" becomes "Item_S.txt", "Item.txt.bytes" becomes
        // "Item_S.txt.bytes" (the dot before "bytes" is skipped), and "Item" becomes "Item_S".
        int nCharPos = m_strFileName.LastIndexOf('.');
        if (nCharPos >= 0)
        {
            if (m_strFileName.Substring(nCharPos + 1) == "bytes")
            {
                int nCharPos2 = m_strFileName.Substring(0, nCharPos).LastIndexOf('.');
                if (nCharPos2 >= 0)
                    nCharPos = nCharPos2;
            }
            strBinFileName = m_strFileName.Substring(0, nCharPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nCharPos);
        }
        else
        {
            strBinFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strBinFileName)) 
        {
            m_strRealFileName = strBinFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load using the same two-name fallback as _LoadTableAbstract; m_strRealFileName names
    /// the file that succeeded, and that is the name CreateOctetsFile writes next to.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }


        string strBinFileName = "";
        int nCharPos = m_strFileName.LastIndexOf('.');
        if (nCharPos >= 0)
        {
            if (m_strFileName.Substring(nCharPos + 1) == "bytes")
            {
                int nCharPos2 = m_strFileName.Substring(0, nCharPos).LastIndexOf('.');
                if (nCharPos2 >= 0)
                    nCharPos = nCharPos2;
            }
            strBinFileName = m_strFileName.Substring(0, nCharPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nCharPos);
        }
        else
        {
            strBinFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }


        if (_RealLoad(strBinFileName))
        {
            m_strRealFileName = strBinFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends nothing until an index has been loaded; the second branch runs only if
    /// HasTableAbstract was cleared after that.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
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
    /// Fills m_oMapCfg from one named file and returns false on an empty name, an unreadable file
    /// or a decode error.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;


        // Binary source: without an index the whole file is one marshalled map; with one, every
        // record after the header is decoded in sequence.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {


                // The table manager's stream is a shared scratch buffer, so each use clears it
                // first and nothing in it outlives the call.
                COctetsStream pOs = m_oTableMgr.os;
                pOs.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pOs))
                    return false;
                try
                {
                    pOs.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {

                try
                {
                    if (!_RealLoadTableAbstract(strFileName)) return false;

                    COctetsStream pOs = m_oTableMgr.os;
                    pOs.Clear();
                    // The data section runs from the header's begin offset to the end of the file,
                    // so its length is file length minus that offset.
                    uint tmpOffset = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    pOs.Clear();
                    pOs.Resize(tmpOffset);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, pOs.Data(), 0, (int)tmpOffset) != tmpOffset)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!pOs.eos())
                    {
                        uint nKey = 0;
                        ItemExchangeCfg pCfg = new ItemExchangeCfg();
                        pOs.UnMarshal(ref nKey);
                        pOs.UnMarshal(pCfg);
                        // Keys already fetched one by one through GetItemExchangeCfg are kept, not
                        // replaced.
                        if (!m_oMapCfg.ContainsKey(nKey))
                            m_oMapCfg.Add(nKey, pCfg);
                    }

                }
                catch (System.Exception ex)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }



            }
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
       

        // 读取文件
        string strFile = m_pFileReader.ReadFile(strFileName);
        if (strFile == null || strFile.Equals(string.Empty))
        {
            return false;
        }
        OBBENOR.TxtTabFile pFile = new OBBENOR.TxtTabFile(false);

        if (!pFile.LoadContent(strFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows with an empty ItemID, or one equal to the previous row's, continue the previous key
        // instead of starting a new record.
        uint m_oLastKey = 0;
        for (int k = 0; k < pFile.GetRowCount(); k++)
        {
            string strIDTemp;
            pFile.GetUtf16StringWithoutEmpty(k, "ItemID", "", out strIDTemp);
            uint m_KeyTemp = 0;
            pFile.GetUInt32(k, "ItemID", 0, out m_KeyTemp);

            // An empty ItemID in the first row is taken as an empty table and counts as a
            // successful load.
            if (strIDTemp == "" && k == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            ItemExchangeCfg Cfg = null;
            // For ItemIDs 5, 5, 7, 5 the second row continues key 5, row three makes key 7, and
            // row four fails as a duplicate because 5 is already in the map.
            if ((strIDTemp != "" && m_oLastKey != m_KeyTemp) || k == 0)
            {
                if (_GetItemExchangeCfg(m_KeyTemp) != null)
                {
                    // The reported line is the row index plus 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::Load, Error in line {0}, Key '{1}' already exists!", k + 3, m_KeyTemp);

                    return false;
                }

                Cfg = new ItemExchangeCfg();
                Cfg.m_dwItemID = m_KeyTemp;
                pFile.GetUInt32(k, "DropID", 0, out Cfg.m_dwDropID);

                m_oMapCfg[Cfg.m_dwItemID] = Cfg;
            }
            else
            {
                // The continuation row adds no fields here; it only keeps the previous key as the
                // current one for the next row.
                m_KeyTemp = m_oLastKey;
            }

            Cfg = _GetItemExchangeCfg(m_KeyTemp);
            m_oLastKey = Cfg.m_dwItemID;
            
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the reader, name and format and loads data only when bRealLoad is true; otherwise the
    /// first accessor triggers RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return bRealLoad ? RealLoad() : true;
    }
    /// <summary>
    /// Works only from a tab source and writes m_strRealFileName with ".bytes" appended, so
    /// "Item.txt" produces "Item.txt.bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;

        

        // Without an index the output is one marshalled map, which the matching non-indexed branch
        // of _RealLoad reads back with a single UnMarshal.
        if (!HasTableAbstract)
        {
            COctetsStream pOs = m_oTableMgr.os;
            pOs.Clear();
            pOs.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(pOs.Data(), 0, (int)pOs.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            {
                //生成无头无尾的文件，记录位置等信息，生成头文件

                ItemExchangeTableAbstract tmpAbstract = new ItemExchangeTableAbstract();
                COctetsStream pOs = m_oTableMgr.os;
                pOs.Clear();
                FileStream fs = null;

                // Each record's offset is taken relative to the start of the data section, so the
                // header's size never enters these numbers.
                foreach (KeyValuePair<uint, ItemExchangeCfg> item in m_oMapCfg)
                {
                    TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                    pInfo.m_dwOffset = pOs.Size();
                    pOs.Marshal(item.Key);
                    pOs.Marshal(item.Value);
                    pInfo.m_dwSize = pOs.Size() - pInfo.m_dwOffset;
                    tmpAbstract.m_oMapKey2OffsetInfo[item.Key] = pInfo;
                }


                {
                    COctetsStream pAbstractOs = new COctetsStream();
                    uint dwTmpLen = 0;
                    pAbstractOs.Marshal(dwTmpLen);//先填0占位，到最后一次写orst.size（），覆盖前4个字节
                    uint size = pAbstractOs.Size();
                    pAbstractOs.Marshal(dwTmpLen);//先填0占位，到最后填写数据的实际头偏移

                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in tmpAbstract.m_oMapKey2OffsetInfo)
                    {
                        pAbstractOs.Marshal(item.Key);
                        pAbstractOs.Marshal(item.Value.m_dwOffset);
                        pAbstractOs.Marshal(item.Value.m_dwSize);

                    }

                    // The first placeholder gets the header size minus the length field, and the
                    // second gets the full header size, which is where data begins; if each uint
                    // takes four bytes, two keys give 4+4+24=32, so the fields are 28 and 32.
                    pAbstractOs.Set(size - 4, pAbstractOs.Size() - size);
                    pAbstractOs.Set(size, pAbstractOs.Size());
                    // The record bytes follow the header, matching _RealLoadTableAbstract, which
                    // reads the length field and then that many header bytes.
                    pAbstractOs.PushBack(pOs.Data(), pOs.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(pAbstractOs.Data(), 0, (int)pAbstractOs.Size());
                    fs.Flush();
                    fs.Close();
                }




            }
           
        }
        
        return true;
    }
    /// <summary>
    /// Returns a cached record first; in indexed binary mode it reads just the requested record,
    /// otherwise it triggers a full load, and it returns null for an unknown key or a failed load.
    /// </summary>
    public ItemExchangeCfg GetItemExchangeCfg(uint key)
    {
        ItemExchangeCfg Cfg = null;
        if (m_oMapCfg.TryGetValue(key, out Cfg) && Cfg != null)
            return Cfg;
        if (HasTableAbstract && !m_bIsTabFile)
        {
            TableAbstractOffsetInfo pInfo = null;
            if (!_LoadTableAbstract())
                return null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
                return null;
            // Its result is ignored; the lookup below simply finds nothing if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        Cfg = null;
        m_oMapCfg.TryGetValue(key, out Cfg);
        return Cfg;
    }
    /// <summary>
    /// Plain map lookup that never triggers loading, used while parsing to detect duplicate keys.
    /// </summary>
    private ItemExchangeCfg _GetItemExchangeCfg(uint key)
    {
        ItemExchangeCfg Cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out Cfg))
            return null;
        return Cfg;
    }
    /// <summary>
    /// Returns the table's own dictionary rather than a copy, after a full load when one is needed.
    /// </summary>
    public SortedDictionary<uint, ItemExchangeCfg> GetAllItemExchangeCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed binary mode the count comes from the index, so no record has to be decoded.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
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
    /// <summary>
    /// Null until a load by one of the two candidate names has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Decodes one record from the open stream at begin offset plus the record's relative offset;
    /// keys already cached return true without reading.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
            return false;
        try
        {
            COctetsStream pOs = m_oTableMgr.os;
            pOs.Clear();
            pOs.Resize(pInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), pOs.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            ItemExchangeCfg Temp = new ItemExchangeCfg();
            // Each record stores its own key before the config, so the key is read back here
            // before the fields.
            pOs.UnMarshal(ref oKey);
            pOs.UnMarshal(Temp);
            m_oMapCfg.Add(oKey, Temp);
        }
        catch (System.Exception ex)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true at once once an index exists, so the stream is opened and the header read only
    /// once.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
       
        if (m_oTableAbstract != null)
            return true;
        if (!HasTableAbstract)
            return false;
        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
            return false;

        try
        {


            COctetsStream pOs = m_oTableMgr.os;
            pOs.Clear();

            // The stream is kept in m_oFileStream for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint FileOffset = 0;
            ItemExchangeTableAbstract Temp = new ItemExchangeTableAbstract();
            uint dwTmpLen = 0;
            pOs.Clear();
            pOs.Resize(4);
            // The first four bytes give the header length after them; the header is then read from
            // offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)FileOffset, pOs.Data(), 0, (int)4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            pOs.UnMarshal(ref dwTmpLen);


            pOs.Clear();
            pOs.Resize(dwTmpLen);
          
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(FileOffset + 4), pOs.Data(), 0, (int)dwTmpLen) != dwTmpLen)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header starts with the data offset, followed by key, offset and size triples
            // until it ends.
            pOs.UnMarshal(ref Temp.m_dwBeginDataOffset);
            while (!pOs.eos())
            {

                uint oKey = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                pOs.UnMarshal(ref oKey);
                pOs.UnMarshal(ref pInfo.m_dwOffset);
                pOs.UnMarshal(ref pInfo.m_dwSize);
                Temp.m_oMapKey2OffsetInfo.Add(oKey, pInfo);

            }
           


            m_oTableAbstract = Temp;
        }
        catch (System.Exception ex)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the per-key stream through the file reader and clears the field.
    /// </summary>
    public  void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

   
    /// <summary>
    /// Null until an index header has been loaded.
    /// </summary>
    public ItemExchangeTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// Index read from a binary file header; offsets in the map are relative to
    /// m_dwBeginDataOffset.
    /// </summary>
    public class ItemExchangeTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Static, so it switches every instance between indexed and non-indexed handling at once.
    /// </summary>
    public static bool HasTableAbstract = false;

};
