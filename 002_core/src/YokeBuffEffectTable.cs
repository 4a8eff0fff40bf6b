/*
 * Loads a table of YokeBuffEffectCfg records keyed by a uint ID, from either a tab-separated text
 * file or a binary octets file, and can write a loaded text table back out as binary. Load only
 * stores the reader, manager and file name. RealLoad and the getters do the parsing later, trying
 * the given name first and then a name with the manager's suffix inserted before the extension.
 * When HasTableAbstract is set and the source is binary, a header index of key-to-offset entries
 * is read and the file stream is kept open, so GetYokeBuffEffectCfg can read single records on
 * demand. Every read and write step clears and reuses the manager's shared octets stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class YokeBuffEffectTable
{
    /// <summary>
    /// Sorted by key, so CreateOctetsFile emits records and index entries in ascending key order.
    /// In indexed mode it holds only the records read so far.
    /// </summary>
    SortedDictionary<uint, YokeBuffEffectCfg> m_oMapCfg = new SortedDictionary<uint, YokeBuffEffectCfg>();
    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant.
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set after a full load succeeds; _RealLoad then returns true at once without reading again.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read single records
    /// from it; UnInit closes it.
    /// </summary>
    FileStream m_oFileStream;
    YokeBuffEffectTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it switches the binary layout for every instance of this table at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the header index, trying the plain name and then the suffixed name. Example with
    /// suffix "en": "a/YokeBuff.txt.bytes" uses the dot before "txt" and becomes
    /// "a/YokeBuff_en.txt.bytes", while "YokeBuff" with no dot becomes "YokeBuff_en".
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strRealFileName = "";
        
        int nLastDotIndex = m_strFileName.LastIndexOf('.');
        if (nLastDotIndex >= 0)
        {
            // Only a trailing "bytes" extension is stepped over, so the suffix lands before the
            // inner extension; any other extension keeps the last dot.
            if (m_strFileName.Substring(nLastDotIndex + 1) == "bytes")
            {
                int nSecondLastDotIndex = m_strFileName.Substring(0, nLastDotIndex).LastIndexOf('.');
                if (nSecondLastDotIndex >= 0)
                {
                    nLastDotIndex = nSecondLastDotIndex;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract, but for a full load of every record through
    /// _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        String strRealFileName = "";

        int nLastDotIndex = m_strFileName.LastIndexOf('.');
        if (nLastDotIndex >= 0)
        {
            if (m_strFileName.Substring(nLastDotIndex + 1) == "bytes")
            {
                int nSecondLastDotIndex = m_strFileName.Substring(0, nLastDotIndex).LastIndexOf('.');
                if (nSecondLastDotIndex >= 0)
                {
                    nLastDotIndex = nSecondLastDotIndex;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes one profiling line, or nothing if no index was ever read. Total is the index entry
    /// count and Loaded is the number of records in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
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
    /// Takes one of three paths: flat binary unmarshalled whole, indexed binary read record by
    /// record, or the tab text parser below.
    /// </summary>
    public bool _RealLoad(String strFileName)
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
                // The manager's stream is shared, so it is cleared before this file's bytes are
                // read into it.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // The whole map is unmarshalled in one call. Any exception is logged and turns
                    // into a false return.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {

                    CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reads the index and opens m_oFileStream. The records follow the header,
                    // starting at m_dwBeginDataOffset.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Everything from the data offset to the end of the file is the record region,
                    // and it is read in one block.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != (int)dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records lie back to back as key-then-cfg pairs. A key that is already
                    // present keeps its existing entry, including records fetched earlier on
                    // demand.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        YokeBuffEffectCfg oYokeBuffEffectCfg = new YokeBuffEffectCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oYokeBuffEffectCfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oYokeBuffEffectCfg);
                        }                        
                    }
                }
                catch (System.Exception)
                {

                    CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            
            // All records are now in memory, so the file stream is no longer needed for reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            
            return true;
        }

        // Tab-file path: the whole text is read and parsed row by row.
        String pBuf = m_pFileReader.ReadFile(strFileName);
        if (null == pBuf || pBuf.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile pTabFile = new TxtTabFile(false);

        if (false == pTabFile.LoadContent(pBuf))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the ID of the record the previous row belonged to, so rows without an ID add more
        // effects to that record.
        uint dwLastID = 0;
        for(int i = 0; i < pTabFile.GetRowCount(); i++)
        {        
            String strID;
            pTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strID);
            
            uint dwID = 0;
            pTabFile.GetUInt32(i, "ID", 0, out dwID);

            // An empty ID in the first row counts as an empty table, which is marked loaded with
            // no records.
            if (strID == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            YokeBuffEffectCfg pYokeBuffEffectCfg = null;
            // Because && binds tighter than ||, a new record starts on the first row, or when the
            // row has a non-empty ID that differs from the last one. Example: IDs 5, "", "", 7
            // give record 5 three effect rows and then start record 7. Repeating 5 on the next row
            // continues record 5, while repeating it after 7 fails the whole load.
            if (strID != "" && dwLastID != dwID || i == 0)
            {
                if (null != _GetYokeBuffEffectCfg(dwID))
                {
                    CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwID);
                    return false;
                }
                pYokeBuffEffectCfg = new YokeBuffEffectCfg();
                pYokeBuffEffectCfg.m_dwID = dwID;
                pTabFile.GetUInt32(i, "RoleID", 0, out pYokeBuffEffectCfg.m_dwRoleID);
                m_oMapCfg[pYokeBuffEffectCfg.m_dwID] = pYokeBuffEffectCfg;
            }
            else
            {
                dwID = dwLastID;
            }
            // Fetched again so that continuation rows get the record created on an earlier row.
            pYokeBuffEffectCfg = _GetYokeBuffEffectCfg(dwID);

            bool bHasYokeBuffEffect = false;
            YokeBuffEffect pYokeBuffEffect = new YokeBuffEffect();
            String strYokeBuffEffect;
            pTabFile.GetUtf16StringWithoutEmpty(i, "Attr", "", out strYokeBuffEffect);
            // A row with an empty Attr adds no effect; it only carries the ID forward.
            bHasYokeBuffEffect = strYokeBuffEffect != "";
            if (bHasYokeBuffEffect)
            {
                if (strYokeBuffEffect == "")
                {
                    strYokeBuffEffect = "EAttribute.ATTR_LEVEL";
                }
                try
                {
                    // Attr must name an EAttribute member. If parsing fails the exception is
                    // swallowed, m_eAttr keeps its default, and the effect is still added with its
                    // Prop.
                    pYokeBuffEffect.m_eAttr = (EAttribute)Enum.Parse(typeof(EAttribute), strYokeBuffEffect);
                }
                catch (System.Exception)
                {
                }                
                pTabFile.GetUInt32(i, "Prop", 0, out pYokeBuffEffect.m_dwProp);

                pYokeBuffEffectCfg.m_oEffects.Add(pYokeBuffEffect);
            }

            dwLastID = pYokeBuffEffectCfg.m_dwID;
        }
        
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the settings and parses immediately only when bRealLoad is true. Otherwise it returns
    /// true and leaves loading to the first getter. bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad == false || RealLoad();
    }

    /// <summary>
    /// Converts a table loaded from a tab file into a binary file named after m_strRealFileName. It
    /// returns false when the source is already binary.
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

        if (!HasTableAbstract)
        {
            // Flat layout: the whole sorted map is marshalled as one value.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream oOctetsFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oOctetsFile.Write(os.Data(), 0, (int)os.Size());
            oOctetsFile.Flush();
            oOctetsFile.Close();    
        }
        else
        {
            YokeBuffEffectTableAbstract oTableAbstract = new YokeBuffEffectTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream oOctetsFile = null;
            
            // Each key and cfg pair is marshalled into os, with the offset and size recorded
            // relative to the start of the record region.
            foreach (KeyValuePair<uint, YokeBuffEffectCfg> oPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(oPair.Key);
                os.Marshal(oPair.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                
                oTableAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oOffsetInfo;
            }
            
            // Builds the header: a uint holding the index byte length, a uint data-begin offset,
            // then one (key, offset, size) triple per record. The record region is appended after
            // it.
            COctetsStream os2 = new COctetsStream();
            {
                uint dwTemp = 0;
                os2.Marshal(dwTemp);
                {
                    uint dwTempPos = os2.Size();
                    os2.Marshal(dwTemp);

                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> oPair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os2.Marshal(oPair.Key);
                        os2.Marshal(oPair.Value.m_dwOffset);
                        os2.Marshal(oPair.Value.m_dwSize);
                    }
                    // Fills the first slot with the index length, counted from the begin-offset
                    // field onward, which is what _RealLoadTableAbstract reads after its 4-byte
                    // prefix. Example with 4-byte uints and two records: the header is 4+4+24=32
                    // bytes, so this slot gets 28.
                    os2.Set(dwTempPos - 4, os2.Size() - dwTempPos);
                    // The data region starts right after the header, 32 bytes in the same example.
                    os2.Set(dwTempPos, os2.Size());
                    os2.PushBack(os.Data(), os.Size());
                    oOctetsFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    oOctetsFile.Write(os2.Data(), 0, (int)os2.Size());
                    oOctetsFile.Flush();
                    oOctetsFile.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached record if one is present. Otherwise it loads everything, or in indexed
    /// binary mode reads the index and then just this key.
    /// </summary>
    public YokeBuffEffectCfg GetYokeBuffEffectCfg(uint key)
    {
        YokeBuffEffectCfg pYokeBuffEffectCfg;

        if (m_oMapCfg.TryGetValue(key, out pYokeBuffEffectCfg) && null != pYokeBuffEffectCfg)
        {
            return pYokeBuffEffectCfg;
        }
        
        // Tab files and flat binary files cannot be read per key, so a full load is used.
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
            
            TableAbstractOffsetInfo pInfo = null;
            // A key missing from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }

            // The result is not checked, because the lookup below simply finds nothing when the
            // read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pYokeBuffEffectCfg = null;
        m_oMapCfg.TryGetValue(key, out pYokeBuffEffectCfg);

        return pYokeBuffEffectCfg;
    }

    YokeBuffEffectCfg _GetYokeBuffEffectCfg(uint key)
    {
        YokeBuffEffectCfg pYokeBuffEffectCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pYokeBuffEffectCfg))
        {
            return null;
        }
        return pYokeBuffEffectCfg;
    }

    /// <summary>
    /// Forces a full load and returns the live map itself, so changes made by callers alter the
    /// table.
    /// </summary>
    public SortedDictionary<uint, YokeBuffEffectCfg> GetAllYokeBuffEffectCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public bool HasRealLoad 
    {
        get
        {
            return m_bRealLoad;
        } 
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record at m_dwBeginDataOffset plus the entry's offset, pInfo.m_dwSize bytes long.
    /// The key stored in the record overwrites oKey before it is added to the map.
    /// </summary>
    private bool _ReadLoadByKey(String strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            uint dwDataSize = (uint)pInfo.m_dwSize;
            os.Clear();
            os.Resize(dwDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), os.Data(), 0, (int)dwDataSize) != (int)dwDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            
            YokeBuffEffectCfg oYokeBuffEffectCfg = new YokeBuffEffectCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oYokeBuffEffectCfg);
            m_oMapCfg.Add(oKey, oYokeBuffEffectCfg);
        }
        catch (System.Exception)
        {

            CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }    

    /// <summary>
    /// Once an index is held, every later call returns true without checking the path. It returns
    /// false for tab files or when HasTableAbstract is off.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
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

            // On success this stream is kept in m_oFileStream for per-key reads, and is closed
            // later by a full load or by UnInit.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwBeginOffset = 0;

            YokeBuffEffectTableAbstract xRet = new YokeBuffEffectTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the index. That count is then read
            // as one block and parsed until it runs out.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwDataSize = 0;
            os.UnMarshal(ref dwDataSize);
            

            os.Clear();
            os.Resize(dwDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwDataSize) != (int)dwDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref xRet.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref pInfo.m_dwOffset);
                os.UnMarshal(ref pInfo.m_dwSize);
                // Add throws on a duplicate key, which the catch reports as a load failure.
                xRet.m_oMapKey2OffsetInfo.Add(key, pInfo);
            }

            m_oTableAbstract = xRet;    
        }
        catch (System.Exception)
        {

            CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream through the same reader that opened it, and nulls the field so a second
    /// call does nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public YokeBuffEffectTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Index of an indexed binary file: maps each key to its record's offset and size within the
    /// record region, and m_dwBeginDataOffset is where that region starts in the file.
    /// </summary>
    public class YokeBuffEffectTableAbstract
    {
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>(); 
        public uint m_dwBeginDataOffset;
    }
}
