/*
 * Loads a table of attribute rows keyed by a uint, either by parsing a tab-separated text file or
 * by reading a binary octets file, and writes that binary file back out from the text form. Load
 * only records the source, reader and format; rows are read on first use through RealLoad, or, for
 * a binary file with a table abstract, one row at a time through the offset index. Every path
 * fills the same sorted map plus a list of keys in their original line order. All reads and writes
 * go through the table manager's shared COctetsStream, which each step clears before use. In
 * abstract mode the binary file stays open between calls until a full load or UnInit closes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using System.IO;

public class KaiFengAttrTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Keys in the order their rows first appeared in the source, so GetAllTableCfgSortByLine can
    /// return rows in line order while the map itself is sorted by key.
    /// </summary>
    private List<uint> m_oVecKeySortByLine = new List<uint>();
    /// <summary>
    /// Rows loaded so far. In abstract mode this can hold only the keys fetched one by one.
    /// </summary>
    private SortedDictionary<uint, KaiFengAttrCfg> m_oMapCfg = new SortedDictionary<uint, KaiFengAttrCfg>();
    /// <summary>
    /// Set only after a whole-table load succeeds. It short-circuits _RealLoad, and it stays false
    /// after a failed load or after per-key reads.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Binary header index: where row data begins in the file, and each key's offset and size
    /// relative to that start.
    /// </summary>
    public class KaiFengAttrTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Static, so switching it changes the binary layout expected by every table of this type, for
    /// reading and for writing.
    /// </summary>
    public static bool HasTableAbstract = true;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so later per-key reads can seek into it.
    /// </summary>
    private FileStream m_oFileStream;
    private KaiFengAttrTableAbstract m_oTableAbstract;
    /// <summary>
    /// Finds and loads the binary header index, first from the configured name and then from the
    /// suffixed name. Whichever name works is kept in m_strRealFileName for later per-key reads.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // The suffixed name is built the same way RealLoad builds it; see the example there.
        string strRealFileName = "";
        Int32 nRealFileNameExt = m_strFileName.LastIndexOf('.');
        if (nRealFileNameExt >= 0)
        {
            if (m_strFileName.Substring(nRealFileNameExt + 1) == "bytes")
            {
                Int32 nTemp = m_strFileName.Substring(0, nRealFileNameExt).LastIndexOf('.');
                if (nTemp >= 0)
                {
                    nRealFileNameExt = nTemp;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nRealFileNameExt) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nRealFileNameExt); 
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
    /// Loads every row, first from the configured name and then from a variant with "_" plus the
    /// manager's suffix inserted before the extension. For example, "Attr.txt" becomes "Attr_" +
    /// suffix + ".txt", and "Attr.txt.bytes" becomes "Attr_" + suffix + ".txt.bytes", because a
    /// trailing "bytes" extension makes the insertion go before the dot in front of it. A name with
    /// no dot just gets the suffix appended.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        Int32 nRealFileNameExt = m_strFileName.LastIndexOf('.');
        if (nRealFileNameExt >= 0)
        {
            if (m_strFileName.Substring(nRealFileNameExt + 1) == "bytes")
            {
                Int32 nTemp = m_strFileName.Substring(0, nRealFileNameExt).LastIndexOf('.');
                if (nTemp >= 0)
                {
                    nRealFileNameExt = nTemp;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nRealFileNameExt) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nRealFileNameExt);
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
    /// Appends one line of load statistics. It does nothing until the header index has been loaded.
    /// Total is the number of indexed keys, and Loaded is how many rows are in memory.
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
    /// Loads the whole table from one specific file name and picks the format from m_bIsTabFile and
    /// HasTableAbstract. It returns true at once if a full load has already happened, whatever the
    /// name passed in.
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

        

        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // Without an abstract, the binary file is the key list followed by the whole map,
                // both read in one pass.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oVecKeySortByLine);
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                    
                try
                {
                    // Loads the header first. This opens m_oFileStream and fills the key list; the
                    // rows follow from m_dwBeginDataOffset to the end of the file.
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;

                    os.Clear();
                    // Everything after the header is row data. For example, a 1000-byte file whose
                    // data starts at 44 gives 956 bytes to read.
                    uint dwDataLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(dwDataLen);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataLen) != dwDataLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("KaiFengAttrTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is a key followed by its row. Keys already loaded through
                    // per-key reads are skipped, so Add doesn't throw on them.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        KaiFengAttrCfg oRow = new KaiFengAttrCfg();

                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oRow);
                        if (m_oMapCfg.ContainsKey(dwKey) == false)
                        {
                            m_oMapCfg.Add(dwKey, oRow);
                        }
                        
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is not needed for per-key reads once every row is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        else
        {
            // Text path: a null or empty file counts as a failed load, not as an empty table.
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(System.String.Empty))
            {
                return false;
            }
            TxtTabFile tabFile = new TxtTabFile();
            if (tabFile.LoadContent(strContent) == false)
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            uint dwKeyTemp = 0;
            String strIDTemp;
            uint dwIDTemp;
            KaiFengAttrCfg pRowRecord;

            for (int nLine = 0; nLine < tabFile.GetRowCount(); nLine++)
            {
                tabFile.GetUtf16StringWithoutEmpty(nLine, (System.String)"ID", "", out strIDTemp);
                dwIDTemp = 0;
                tabFile.GetUInt32(nLine, (System.String)"ID", 0, out dwIDTemp);

                // An empty ID on the very first row marks the table as loaded with no rows.
                if (strIDTemp == "" && nLine == 0)
                {
                    // 此表为空表
                    m_bRealLoad = true;
                    return true;
                }

                pRowRecord = null;

               
                // A new record always starts on the first row, and otherwise only when the ID cell
                // is filled and differs from the previous row's key. A row with an empty ID, or with the same ID
                // as the row above, continues the previous record and adds nothing.
                if (nLine == 0 || (strIDTemp != "" && dwKeyTemp != dwIDTemp))
                {
                    // A filled ID that differs from the row above but was already seen earlier
                    // fails the whole load. For example, IDs 5, 7, 5 fail on the third row, while
                    // 5, 5, 7 load two records. m_bRealLoad stays false on this failure.
                    if (_GetKaiFengAttrCfg(dwIDTemp) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::Load, Error in line {0}, Key '{1}' already exists!", nLine + 3, dwIDTemp);
                        return false;
                    }

                    pRowRecord = new KaiFengAttrCfg();

                    pRowRecord.m_dwID = dwIDTemp;
                    // Missing or empty columns fall back to 0.
                    tabFile.GetInt32(nLine, (System.String)"HP", 0, out pRowRecord.m_nHP);
                    tabFile.GetInt32(nLine, (System.String)"PhysicsAttack", 0, out pRowRecord.m_nPhysicsAttack);
                    tabFile.GetInt32(nLine, (System.String)"MagicalAttack", 0, out pRowRecord.m_nMagicalAttack);
                    tabFile.GetInt32(nLine, (System.String)"PhysicsDefence", 0, out pRowRecord.m_nPhysicsDefence);
                    tabFile.GetInt32(nLine, (System.String)"MagicalDefence", 0, out pRowRecord.m_nMagicalDefence);
                    tabFile.GetInt32(nLine, (System.String)"MortalRate", 0, out pRowRecord.m_nMortalRate);
                    tabFile.GetInt32(nLine, (System.String)"MortalResistRate", 0, out pRowRecord.m_nMortalResistRate);
                    tabFile.GetInt32(nLine, (System.String)"MortalAmplify", 0, out pRowRecord.m_nMortalAmplify);
                    tabFile.GetInt32(nLine, (System.String)"MortalReduction", 0, out pRowRecord.m_nMortalReduction);
                    tabFile.GetInt32(nLine, (System.String)"DashRate", 0, out pRowRecord.m_nDashRate);
                    tabFile.GetInt32(nLine, (System.String)"DashReduction", 0, out pRowRecord.m_nDashReduction);
                    tabFile.GetInt32(nLine, (System.String)"DamageResist", 0, out pRowRecord.m_nDamageResist);
                    tabFile.GetInt32(nLine, (System.String)"DamageStrike", 0, out pRowRecord.m_nDamageStrike);
                    

                    
                    m_oMapCfg[pRowRecord.m_dwID] = pRowRecord;
                    
                    
                    m_oVecKeySortByLine.Add(pRowRecord.m_dwID);
                }
                else
                {
                    // A continuation row carries the previous key forward, so the lookup below
                    // finds the record already created.
                    dwIDTemp = dwKeyTemp;
                }
                // Re-reads the current record so dwKeyTemp tracks the last record's key for the
                // next row's comparison.
                pRowRecord = _GetKaiFengAttrCfg(dwIDTemp);
                dwKeyTemp = pRowRecord.m_dwID;
            }

            m_bRealLoad = true;
            return true;
        }
    }
    /// <summary>
    /// Stores the loading context for later lazy loads. With bRealLoad false it returns true
    /// without touching the file, and the first lookup triggers the load. bIsTabFile defaults to
    /// the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad ?RealLoad():true;
    }

    /// <summary>
    /// Converts a loaded text table to binary. It refuses binary sources, loads the text first if
    /// needed, and writes m_strRealFileName + ".bytes", so the output name follows whichever name
    /// RealLoad succeeded with.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }
        if (HasTableAbstract == false)
        {
            // Plain layout: key list then the whole map, the same order _RealLoad reads them back
            // without an abstract.
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oVecKeySortByLine);
            os.Marshal(m_oMapCfg);
            System.IO.FileStream writeFile = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            writeFile.Write(os.Data(), 0, (int)os.Size());
            writeFile.Flush();
            writeFile.Close();
        }
        else
        {
            KaiFengAttrTableAbstract pTableAbstract = new KaiFengAttrTableAbstract();


            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                System.IO.FileStream writeFile = null;
                
                // Serialises each key and row pair into the data block in sorted key order,
                // recording each record's offset and size relative to the start of the block. For
                // example, a first record of 60 bytes gets offset 0 and size 60, and the next one
                // gets offset 60.
                foreach (KeyValuePair<uint, KaiFengAttrCfg> ii in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                    oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                    os.Marshal(ii.Key);
                    os.Marshal(ii.Value);
                    oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                    pTableAbstract.m_oMapKey2OffsetInfo[ii.Key] = oTableAbstractOffsetInfo;
                }
                {
                    COctetsStream oTempOs = new COctetsStream();
                    {
                        // The header starts with two placeholder uints: the header length and the
                        // data start offset. Both are patched once the header's size is known.
                        UInt32 dwAbstrctLen = 0;
                        oTempOs.Marshal(dwAbstrctLen);
                        UInt32 dwBeginDataOffset = oTempOs.Size();
                        oTempOs.Marshal(dwAbstrctLen);
                        // The line-order key list goes into the header, so an abstract-mode reader
                        // has it without loading any rows.
                        oTempOs.Marshal(m_oVecKeySortByLine);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> ii in pTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            oTempOs.Marshal(ii.Key);
                            oTempOs.Marshal(ii.Value.m_dwOffset);
                            oTempOs.Marshal(ii.Value.m_dwSize);
                        }
                        // The patch position dwBeginDataOffset - 4 assumes the first uint took
                        // four bytes, the same width _RealLoadTableAbstract reads. The first field
                        // gets the header size excluding itself, and the second gets the full
                        // header size, which is where data starts. For example, a 44-byte header
                        // stores 40 and 44.
                        oTempOs.Set(dwBeginDataOffset - 4, oTempOs.Size() - dwBeginDataOffset);
                        oTempOs.Set(dwBeginDataOffset, oTempOs.Size());
                        // Row data follows the header directly, so a record is found at the data
                        // start plus its recorded offset.
                        oTempOs.PushBack(os.Data(), os.Size());

                        writeFile = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

                        writeFile.Write(oTempOs.Data(), 0, (int)oTempOs.Size());
                        writeFile.Flush();
                        writeFile.Close();

                    }
                }
                
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the row for a key, or null if it is absent or loading fails. Full-load mode (no
    /// abstract, or a text source) loads the whole table once and then looks the key up. Abstract
    /// mode loads only the header index and reads just this key's record from the open file.
    /// </summary>
    public KaiFengAttrCfg GetKaiFengAttrCfg(uint key)
    {
        KaiFengAttrCfg oRow = null;
        if (m_oMapCfg.TryGetValue(key, out oRow))
        {
            if (oRow != null)
            {
                return oRow;
            }
        }
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (false == RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            // Keys missing from the index return null without touching the file.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo) == false)
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oRow = null;
        m_oMapCfg.TryGetValue(key, out oRow);
        return oRow;
    }

    /// <summary>
    /// Map-only lookup that never triggers loading; the text parser uses it to detect duplicate
    /// keys.
    /// </summary>
    private KaiFengAttrCfg _GetKaiFengAttrCfg(uint key)
    {
        KaiFengAttrCfg oRow = null;
        if (m_oMapCfg.TryGetValue(key, out oRow) == false)
        {
            return null;
        }
        return oRow;
    }

    /// <summary>
    /// Forces a full load. In abstract mode this reads every record, not just the ones fetched by
    /// key.
    /// </summary>
    public SortedDictionary<uint, KaiFengAttrCfg> GetAllKaiFengAttrCfg()
    {
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In abstract mode the count comes from the header index, so no rows have to be loaded.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (false == RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    /// <summary>
    /// Loads everything, then returns rows in original line order. Keys without a row are skipped.
    /// </summary>
    public List<KaiFengAttrCfg> GetAllTableCfgSortByLine()
    {
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }

        List<KaiFengAttrCfg> vecResult = new List<KaiFengAttrCfg>();

        foreach (uint key in m_oVecKeySortByLine)
        {
            KaiFengAttrCfg pValue = GetKaiFengAttrCfg(key);
            if (pValue != null)
            {
                vecResult.Add(pValue);
            }
        }
        return vecResult;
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
    /// Reads one record from the kept-open stream at the data start plus the key's offset. It needs
    /// the header index loaded first and returns true at once if the key is already in memory.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo) == false)
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;

            os.Clear();
            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            KaiFengAttrCfg oRow = new KaiFengAttrCfg();

            // The stored key is read back into oKey before the row, so the map is keyed by what
            // the file holds.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oRow);
            m_oMapCfg.Add(oKey, oRow);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the binary header once and caches it; later calls return true whatever path is given.
    /// It never applies to text sources or when HasTableAbstract is off.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (HasTableAbstract == false)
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
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwBeginOffset = 0;
            {
                KaiFengAttrTableAbstract pTableAbstract = new KaiFengAttrTableAbstract();
                os.Clear();
                // The first four bytes give the length of the rest of the header, which starts at
                // offset 4.
                os.Resize(4);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                uint dwAbstrctLen = 0;
                
                os.UnMarshal(ref dwAbstrctLen);
                os.Clear();
                os.Resize(dwAbstrctLen);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset+4, os.Data(), 0, (int)dwAbstrctLen) != dwAbstrctLen)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                // The header body is the data start offset, then the line-order key list, then
                // key, offset and size triples until the header is exhausted.
                os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
                os.UnMarshal(m_oVecKeySortByLine);

                while (!os.eos())
                {
                    UInt32 dwKey = 0;

                    TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();

                    os.UnMarshal(ref dwKey);
                    os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                    os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                    // A repeated key makes Add throw, which the catch below turns into a failed
                    // load.
                    pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTableAbstractOffsetInfo);
                }
                m_oTableAbstract = pTableAbstract;
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the stream kept open for per-key reads. After this, per-key reads can't use the
    /// file even though the header index is still cached.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public KaiFengAttrTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
