/*
 * Holds a table of HeroEvolutionCfg records keyed by a ushort star level, loaded from either a
 * tab-separated text file or a binary ".bytes" file. Loading is lazy. Load only records the
 * source, and a later lookup triggers one of two paths. The first is a full load. The second
 * applies to binary files when the static HasTableAbstract flag is set: it reads a header index of
 * per-key offsets, then fetches single records on demand through a file stream kept open until
 * UnInit. Every read and write stages bytes in the shared m_oTableMgr.os stream, clearing it
 * first, and CreateOctetsFile turns a loaded text table into the binary layout matching the
 * current HasTableAbstract setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class HeroEvolutionTable
{
    /// <summary>
    /// In-memory form of the binary header: m_dwBeginDataOffset is the absolute file offset where
    /// record data starts, and each key maps to its record's offset relative to that point plus the
    /// record's byte length.
    /// </summary>
    public class HeroEvolutionTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();    
    }

    /// <summary>
    /// Static, so it selects the binary layout for every instance at once; a file is only read
    /// correctly when this flag has the value it had when the file was written.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Tries the configured name first, then a suffixed variant; whichever succeeds is kept in
    /// m_strRealFileName, which later per-key reads and CreateOctetsFile use.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // The suffix goes before the extension, and a trailing "bytes" extension is stepped over
        // so the suffix lands before the inner one: "hero.txt.bytes" becomes "hero_" + suffix +
        // ".txt.bytes", "hero.txt" becomes "hero_" + suffix + ".txt", and a name with no dot just
        // gets "_" + suffix appended.
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nLastIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nLastIndex >= 0)
                    nIndex = nLastIndex;
            }
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load of all records, trying the plain name and then the suffixed one; because _RealLoad
    /// returns true at once when m_bRealLoad is set, repeated calls do no work.
    /// </summary>
    public bool RealLoad()
    {
        if(_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // Same suffix fallback as in _LoadTableAbstract.
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nLastIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nLastIndex >= 0)
                    nIndex = nLastIndex;
            }
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends a summary only once the header index has been read; Total is the number of keys in
    /// the index and Loaded the number of records in memory, which differ while records are fetched
    /// one at a time.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if(HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Fills m_oMapCfg from one of three sources: a binary file unmarshalled as a whole map, a
    /// binary file whose data section after the header index is read end to end, or a tab-separated
    /// text file.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if(m_bRealLoad)
            return true;
        if(strFileName == "")
            return false;
        
        if(!m_bIsTabFile)
        {
            // Without the index the file holds only the marshalled map, so the whole file goes
            // into the shared stream and is unmarshalled in one call.
            if(!HasTableAbstract)
            {
                COctetsStream oStream = m_oTableMgr.os;
                oStream.Clear();
                if(!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                    return false;
                try
                {
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch(System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream oStream = m_oTableMgr.os;
                    oStream.Clear();
            
                    // The data section runs from m_dwBeginDataOffset to the end of the file, so
                    // its length is the file length minus that offset.
                    uint dwLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oStream.Clear();
                    oStream.Resize(dwLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oStream.Data(), 0, (int)dwLen) != dwLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("HeroEvolutionTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records sit back to back as a key followed by a config, so reading stops
                    // when the stream runs out; a key already in the map, such as one fetched
                    // earlier by _ReadLoadByKey, keeps its existing entry.
                    while (!oStream.eos())
                    {
                        ushort wHeroStarLevel = 0;
                        HeroEvolutionCfg oHeroEvolutionCfg = new HeroEvolutionCfg();

                        oStream.UnMarshal(ref wHeroStarLevel);
                        oStream.UnMarshal(oHeroEvolutionCfg);
                        if (!m_oMapCfg.ContainsKey(wHeroStarLevel))
                            m_oMapCfg.Add(wHeroStarLevel, oHeroEvolutionCfg);
                    }
                }
                catch(System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // With every record in memory, the stream opened by _RealLoadTableAbstract for per-key
            // reads is no longer needed.
            if(m_oFileStream != null)
                m_oFileStream.Close();

            m_bRealLoad = true;
            return true;
        }

        // An empty or unreadable text file counts as failure, whereas a file whose first data row
        // has an empty key yields an empty table.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
            return false;

        TxtTabFile oTxtFile = new TxtTabFile(false);
        if (!oTxtFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort wKeyPre = 0;
        int i;
        string strTemp; 
        ushort wTempKey;
        HeroEvolutionCfg oTmpCfg;
        for (i = 0; i < oTxtFile.GetRowCount(); i++)
        {
            oTxtFile.GetUtf16StringWithoutEmpty(i, "HeroStarLevel", "", out strTemp);
            wTempKey = 0;
            oTxtFile.GetUInt16(i, "HeroStarLevel", 0, out wTempKey);

            if (strTemp == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            oTmpCfg = null;
            // && binds tighter than ||, so the first row always starts a record, and a later row
            // starts one only when it has a key differing from the previous row's.
            if (strTemp != "" && wKeyPre != wTempKey || i == 0)
            {
                if (_GetHeroEvolutionCfg(wTempKey) != null)
                {
                    // The reported line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wTempKey);
                    return false;
                }

                oTmpCfg = new HeroEvolutionCfg();

                oTmpCfg.m_wHeroStarLevel = wTempKey;
                oTxtFile.GetUInt32(i, "NeededSoulNum", 0, out oTmpCfg.m_dwNeededSoulNum);
                oTxtFile.GetUInt32(i, "GrowRate", 0, out oTmpCfg.m_dwGrowRate);
                oTxtFile.GetInt32(i, "CostMoney", 0, out oTmpCfg.m_nCostMoney);
                oTxtFile.GetInt32(i, "YokeCostMoney", 0, out oTmpCfg.m_nYokeCostMoney);
                m_oMapCfg[oTmpCfg.m_wHeroStarLevel] = oTmpCfg;
            }
            else
                wTempKey = wKeyPre;
            // Looking up the record current after this row keeps wKeyPre on the key that following
            // continuation rows attach to.
            oTmpCfg = _GetHeroEvolutionCfg(wTempKey);

            wKeyPre = oTmpCfg.m_wHeroStarLevel;	        //用于支持Key重复的表
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only records the source. With bRealLoad false nothing is read and the call returns true even
    /// if the file is missing, leaving the load to the first access. bIsTabFile defaults to true,
    /// selecting the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Writes the binary form to m_strRealFileName plus ".bytes", next to the file that actually
    /// loaded; a table whose source is already binary returns false.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if(!m_bIsTabFile)
            return false;

        if(!m_bRealLoad && !RealLoad())
            return false;

        // Without the index the output is just the marshalled map, which the first binary branch
        // of _RealLoad reads back.
        if(!HasTableAbstract)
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
            HeroEvolutionTableAbstract oTableAbstract = new HeroEvolutionTableAbstract();

            COctetsStream oStreamData = m_oTableMgr.os;
            oStreamData.Clear();
            
            FileStream fsFile = null;

            // SortedDictionary enumerates in ascending key order, so records are laid out by key.
            // Each offset is the data stream's size before the record is written, and each length
            // is the growth after it, both relative to the start of the data section.
            foreach (var kvPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = oStreamData.Size();
                oStreamData.Marshal(kvPair.Key);
                oStreamData.Marshal(kvPair.Value);
                oInfo.m_dwSize = oStreamData.Size() - oInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kvPair.Key] = oInfo;
            }
            {
                // The header goes into a new stream because the shared stream still holds the
                // record data that gets appended after it.
                COctetsStream oStreamHead = new COctetsStream();
                {
                    // Two uint placeholders are patched once the index size is known. The slot at
                    // dwBegin - 4 receives the length of everything after it, which
                    // _RealLoadTableAbstract reads as the header body size. The slot at dwBegin
                    // receives the full header size, which is where record data starts. If the
                    // first slot takes the four bytes the reader expects and 40 bytes follow it,
                    // the slots hold 40 and 44.
                    uint dw2BeginDataOffset = 0;
                    oStreamHead.Marshal(dw2BeginDataOffset);
                    {
                        uint dwBegin = oStreamHead.Size();
                        oStreamHead.Marshal(dw2BeginDataOffset);

                        foreach (var pair in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            oStreamHead.Marshal(pair.Key);
                            oStreamHead.Marshal(pair.Value.m_dwOffset);
                            oStreamHead.Marshal(pair.Value.m_dwSize);
                        }
                        oStreamHead.Set(dwBegin - 4, oStreamHead.Size() - dwBegin);
                        oStreamHead.Set(dwBegin, oStreamHead.Size());
                        oStreamHead.PushBack(oStreamData.Data(), oStreamData.Size());

                        fsFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fsFile.Write(oStreamHead.Data(), 0, (int)oStreamHead.Size());
                        fsFile.Flush();
                        fsFile.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record first. On a miss in full-load mode it runs RealLoad, and in indexed
    /// binary mode it reads the header once, then only the requested record. It returns null when
    /// the key is absent.
    /// </summary>
    public HeroEvolutionCfg GetHeroEvolutionCfg(ushort key)
    {
        HeroEvolutionCfg oCfg = null;
        if(m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
            return oCfg;

        // Text tables always load fully, even with HasTableAbstract set, because only binary files
        // carry the index.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if(!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if(!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo oInfo = null;
            if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Plain map lookup that never triggers loading, which the text parser needs while the map is
    /// still being filled.
    /// </summary>
    private HeroEvolutionCfg _GetHeroEvolutionCfg(ushort key)
    {
        HeroEvolutionCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
            return null;
        return cfg;
    }

    /// <summary>
    /// Forces a full load, in indexed mode as well, and returns the internal map itself, so changes
    /// made by the caller alter the table.
    /// </summary>
    public SortedDictionary<ushort, HeroEvolutionCfg> GetAllHeroEvolutionCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the header index, so no record has to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad { 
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
    /// Reads one record from the open file at m_dwBeginDataOffset plus the record's offset, with
    /// the length stored in the index. The key stored in the record is read into oKey and used for
    /// the map entry.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if(m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oInfo = null;
        if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
            return false;

        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            oStream.Resize(oInfo.m_dwSize);
            if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), oStream.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            HeroEvolutionCfg oCfg = new HeroEvolutionCfg();
            oStream.UnMarshal(ref oKey);
            oStream.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch(System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Reads the header at most once per instance, returning true at once afterwards whatever path
    /// is passed, and applies only to binary files with HasTableAbstract set. The stream it opens
    /// stays open for later _ReadLoadByKey calls.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;
        if (!HasTableAbstract)
            return false;
        if(m_bIsTabFile)
            return false;
        if(strFilePath == "")
            return false;

        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
 
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            uint dwBegin = 0;
            HeroEvolutionTableAbstract oTableAbstract = new HeroEvolutionTableAbstract();
            {
                oStream.Clear();
                oStream.Resize(4);
                // The file begins with a four-byte length of the header body. The body is read
                // from offset 4 and holds the data start offset followed by key, offset and size
                // triples until its end.
                if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin, oStream.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                uint dw1Size = 0;
                oStream.UnMarshal(ref dw1Size);
                oStream.Clear();
                oStream.Resize(dw1Size);
                if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBegin + 4, oStream.Data(), 0, (int)dw1Size) != dw1Size)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                oStream.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

                while(!oStream.eos())
                {
                    ushort key = 0;
                    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                    oStream.UnMarshal(ref key);
                    oStream.UnMarshal(ref oInfo.m_dwOffset);
                    oStream.UnMarshal(ref oInfo.m_dwSize);

                    oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oInfo);
                }
            }

            // Assigned only after the whole header has been parsed, so a failure partway leaves
            // m_oTableAbstract null and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch(System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Closes the per-key stream through the reader that opened it and clears the field, so a
    /// second call does nothing.
    /// </summary>
    public void UnInit()
    {
        if(m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public HeroEvolutionTableAbstract TableAbstract { get {
        return m_oTableAbstract;
    } }

    /// <summary>
    /// Records in memory; in indexed mode it may hold only the keys fetched so far.
    /// </summary>
    private SortedDictionary<ushort, HeroEvolutionCfg> m_oMapCfg = new SortedDictionary<ushort, HeroEvolutionCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; it stays null until
    /// a load succeeds.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only by a full load; per-key reads leave it false, so RealLoad can still run later.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Open from the header read until a full load or UnInit.
    /// </summary>
    private FileStream m_oFileStream = null;

    private HeroEvolutionTableAbstract m_oTableAbstract = null;
}
