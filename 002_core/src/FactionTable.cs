/*
 * Loads faction configuration records, keyed by a 16-bit faction ID, into a sorted map. They come
 * either from a tab-separated text table or from a binary file written by CreateOctetsFile. The
 * static HasTableAbstract flag picks one of two binary layouts: a single marshalled map, or an
 * index header of per-key offsets followed by the record data. The indexed layout lets
 * GetFactionConf read one record at a time through a file stream that stays open until UnInit.
 * Load stores settings and can load everything at once; otherwise the getters load on demand,
 * retrying with a suffixed file name when the given one fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using OBBENOR;

public class FactionTable
{
    /// <summary>
    /// In-memory form of the binary index header: where the record data begins and where each key's
    /// record lies within it.
    /// </summary>
    public class FactionTableAbstract
    {
        /// <summary>
        /// Absolute file position where the record data section starts, equal to the total header
        /// size written by CreateOctetsFile.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Per key, the record's offset relative to the start of the data section and its byte
        /// length.
        /// </summary>
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Cache of decoded records; in indexed mode it fills one key at a time, otherwise all at once.
    /// </summary>
    SortedDictionary<UInt16, FactionConf> m_oMapCfg = new SortedDictionary<UInt16, FactionConf>();

    /// <summary>
    /// Supplies the shared scratch octets stream used by every binary read and record encoding, and
    /// the file name suffix for the fallback name.
    /// </summary>
    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the given name or the suffixed fallback; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set only after a full load succeeds, so later full-load calls return at once.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Held open after the index is read so per-key reads can seek into the file; released by
    /// UnInit.
    /// </summary>
    FileStream m_oFileStream;
    /// <summary>
    /// Stays null until an index header has been read; _RealLoadTableAbstract treats a non-null
    /// value as already loaded.
    /// </summary>
    FactionTableAbstract m_oTableAbstract;

    /// <summary>
    /// Reads the index header from the given name, or else from the suffixed fallback name, and
    /// records which one succeeded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //先尝试读目标文件
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //找不到，再尝试读后续文件
        string strNextFileName = "";
        int nBeginSubPos = m_strFileName.LastIndexOf('.');
        if (nBeginSubPos >= 0)
        {
            string strExtension = m_strFileName.Substring(nBeginSubPos + 1);
            // A ".bytes" name built from another file name has two extensions, so the suffix goes
            // before the earlier dot when there is one.
            if (strExtension == "bytes")
            {
                int nFindPos = (m_strFileName.Substring(0, nBeginSubPos)).LastIndexOf('.');
                if (nFindPos >= 0)
                    nBeginSubPos = nFindPos;
            }
            // With suffix "en", "Faction.txt.bytes" becomes "Faction_en.txt.bytes", "Faction.txt"
            // becomes "Faction_en.txt", and a name with no dot such as "Faction" becomes
            // "Faction_en".
            strNextFileName = m_strFileName.Substring(0, nBeginSubPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nBeginSubPos);
        }
        else
        {
            strNextFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNextFileName))
        {
            m_strRealFileName = strNextFileName;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract, so callers that need every
    /// record go through here rather than _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        //先尝试读目标文件
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //找不到，再尝试读后续文件
        string strNextFileName = "";
        int nBeginSubPos = m_strFileName.LastIndexOf('.');
        if (nBeginSubPos >= 0)
        {
            string strExtension = m_strFileName.Substring(nBeginSubPos + 1);
            if (strExtension == "bytes")
            {
                int nFindPos = (m_strFileName.Substring(0, nBeginSubPos)).LastIndexOf('.');
                if (nFindPos >= 0)
                    nBeginSubPos = nFindPos;
            }
            strNextFileName = m_strFileName.Substring(0, nBeginSubPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nBeginSubPos);
        }
        else
        {
            strNextFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strNextFileName))
        {
            m_strRealFileName = strNextFileName;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Appends a one-line load report, but only once an index header has been read; the indexed
    /// form also shows how many keys the index holds.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
            + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Loads every record from one file name. It returns false for an empty name, a read failure or
    /// a parse failure, in which case the caller can try the fallback name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) // 已装载过
            return true;

        if (strFileName == "")
return false;
        // Binary path: the layout read here must match the HasTableAbstract setting that
        // CreateOctetsFile used.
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
                    // The whole file is one marshalled map, decoded straight into the cache.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index must be read first to learn where the data section begins; this
                    // also opens m_oFileStream.
                    if(!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from the begin offset to the end of the file, so its
                    // length is the file length minus that offset.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("FactionTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;                       
                    }

                    // Records are decoded in sequence as key then configuration until the stream
                    // is exhausted.
                    while (!os.eos())
                    {
                        UInt16 oKey = 0;
                        FactionConf oCfg = new FactionConf();

                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);

                        // Keys already cached by earlier per-key reads keep their existing object,
                        // and a repeated key keeps its first record.
                        if (!m_oMapCfg.ContainsKey(oKey)) m_oMapCfg.Add(oKey, oCfg);
                    }
                }
                catch (System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }
        else
        {
            // Text path: a missing or empty file fails this name, so the caller can try the
            // fallback.
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile TableReader = new TxtTabFile(false);
            
            if (!TableReader.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            UInt16 nLastStuffID = 0;
            for (Int32 nLoopi = 0; nLoopi < TableReader.GetRowCount(); nLoopi++)
            {
                string strKey;
                TableReader.GetUtf16StringWithoutEmpty(nLoopi, "FactionID", "", out strKey);
                
                UInt16 wKey = 0;
                TableReader.GetUInt16(nLoopi, "FactionID", 0, out wKey);

                // An empty faction ID in the first row means the table has no records, which still
                // counts as a successful load.
                if(strKey == "" && nLoopi == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                FactionConf oFactionConf = null;

                // A new record starts when the ID is non-empty and differs from the previous row's
                // ID, or on the first row. For example, IDs "1", "", "2" give records 1 and 2,
                // with the blank row continuing record 1.
                if (strKey != "" && nLastStuffID != wKey || nLoopi == 0)
                {
                    if(_GetFactionConf(wKey)!= null)
                    {
                        // Only a repeat that is not on the adjacent row reaches this check, since
                        // a same ID on the next row counts as a continuation. The logged line is
                        // the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Error in line {0}, Key '{1}' already exists!", nLoopi + 3, wKey);
                        return false;
                    }
                    else
                    {
                        oFactionConf = new FactionConf();
                        oFactionConf.m_wFactionID = wKey;

                        string strOppositeFactions;
                        TableReader.GetUtf16StringWithoutEmpty(nLoopi, "OppositeFactions", "", out strOppositeFactions);
                        // Both faction lists are read from one cell each, with '|' as the
                        // separator; a conversion failure aborts the whole load.
                        if(!StringUtility.ToArray(strOppositeFactions, '|', oFactionConf.m_oOppositeFactions))
                        {
                            CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Column name 'OppositeFactions' is error in Row {0}!", nLoopi + 3);
                            return false;
                        }

                        string strAmicableFactions;
                        TableReader.GetUtf16StringWithoutEmpty(nLoopi, "AmicableFactions", "", out strAmicableFactions);
                        if(!StringUtility.ToArray(strAmicableFactions, '|', oFactionConf.m_oAmicableFactions))
                        {
                            CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Column name 'AmicableFactions' is error in Row {0}!", nLoopi + 3);
                            return false;
                        }                       

                        m_oMapCfg[oFactionConf.m_wFactionID] = oFactionConf;
                    }
                }
                else
                {
                    // Continuation rows reuse the previous record's ID, and this table reads no
                    // further columns from them.
                    wKey = nLastStuffID;
                }

                oFactionConf = _GetFactionConf(wKey);
                // Remembers the current record's ID so the next row can tell whether it continues
                // this record.
                nLastStuffID = oFactionConf.m_wFactionID;
            }
        }
        m_bRealLoad = true;
        return true;

    }

    /// <summary>
    /// Stores the manager, reader and file settings that every later load uses. When bRealLoad is
    /// false nothing is read until a getter needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad && !this.RealLoad())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Converts a loaded text table into a binary file next to it, named after the real file name
    /// with ".bytes" appended. Only a text table can be converted, and HasTableAbstract picks the
    /// layout to write.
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
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Record data is marshalled first so each key's offset and size are known before the
            // index header is built.
            FactionTableAbstract oTableAbstract = new FactionTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;

            foreach (KeyValuePair<UInt16, FactionConf> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets count from the start of the data section, because os holds only record
                // data at this point.
                pOffsetInfo.m_dwOffset = os.Size();

                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                pOffsetInfo.m_dwSize = os.Size() - pOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = pOffsetInfo;
            }
            {
                // Header layout: the index length, the data begin offset, then key, offset and
                // size for each entry. The first two fields are written as zero placeholders and
                // filled in once the size is known.
                COctetsStream osTemp = new COctetsStream();
                UInt32 dwBeginDataOffset = 0;
                osTemp.Marshal(dwBeginDataOffset);

                // The reader fetches exactly 4 bytes for the first field, so this position is 4
                // and the index starts right after it.
                UInt32 dwIndexBegin = osTemp.Size();
                osTemp.Marshal(dwBeginDataOffset);

                foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    osTemp.Marshal(pair.Key);
                    osTemp.Marshal(pair.Value.m_dwOffset);
                    osTemp.Marshal(pair.Value.m_dwSize);
                }

                // With N bytes of entries, the stream now holds 8 + N bytes, so the first field
                // becomes 4 + N: the length of everything after that field.
                osTemp.Set(dwIndexBegin - 4, osTemp.Size() - dwIndexBegin);
                // The begin offset becomes 8 + N, the file position where the appended record data
                // will start.
                osTemp.Set(dwIndexBegin, osTemp.Size());

                osTemp.PushBack(os.Data(), os.Size());
                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(osTemp.Data(), 0, (int)osTemp.Size());
                fs.Flush();
                fs.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the record for a key, or null if it is absent. Text tables and the non-indexed
    /// layout fall back to a one-time full load; the indexed layout reads just this key's record.
    /// </summary>
    public FactionConf GetFactionConf( UInt16 key )
    {
      
        FactionConf oFactionConf = null;
        // A key mapped to null is treated as not cached.
        if (m_oMapCfg.TryGetValue(key, out oFactionConf) && oFactionConf != null)
        {
            return oFactionConf;
        }

        if (!HasTableAbstract ||m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Returns at once if the index was already read, so repeated lookups do not reread the
            // header.
            if (!_LoadTableAbstract())
            {
                return null;
	        }

            TableAbstractOffsetInfo pTableAbstractOffsetInfo = null;
            // Keys not in the index return null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pTableAbstractOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        // The lookup result is what counts; the return value of the per-key read is not checked.
        m_oMapCfg.TryGetValue(key, out oFactionConf);
        return oFactionConf;
    }
    /// <summary>
    /// Plain cache lookup with no loading, used while parsing to detect duplicate IDs.
    /// </summary>
    FactionConf _GetFactionConf(UInt16 key)
    {
        FactionConf oFactionConf = null;
        if (!m_oMapCfg.TryGetValue(key,out oFactionConf))
        {
            return null;
        }
        return oFactionConf;
    }
    /// <summary>
    /// Forces a full load and returns the cache object itself, so changes made through it affect
    /// this table.
    /// </summary>
    public SortedDictionary<UInt16, FactionConf> GetAllFactionConf()
    {
        if (!m_bRealLoad)
            if (!this.RealLoad())
                return null;

        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed binary mode this counts the index entries without decoding any record; otherwise
    /// it fully loads and counts the cached records.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
            return (UInt32)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
	/// Static, so one setting governs the binary layout for every FactionTable, both when writing
	/// and when reading.
	/// </summary>
	public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads and caches one record from the open file using its index entry. It needs the index
    /// loaded and m_oFileStream still open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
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
            // The read position is the data section start plus the record's relative offset, for
            // exactly the recorded size.
            if(m_pFileReader.ReadFile(m_oFileStream, (int)( m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset ), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FactionTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            FactionConf pCfg = new FactionConf();
            // The key stored in the record overwrites oKey, and that stored key is what the record
            // is cached under.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);

            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the index header once and keeps the stream open. It returns false when the indexed
    /// layout is off, the table is text, or the name is empty, so callers fall back to other
    /// loading.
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
            
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwBeginSearchPos = 0;
            FactionTableAbstract oTableAbstract = new FactionTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the index, which starts at position
            // 4.
            if(m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginSearchPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("FactionTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
                
            UInt32 dwLenIndexInfo = 0;
            os.UnMarshal(ref dwLenIndexInfo);

            os.Clear();
            os.Resize(dwLenIndexInfo);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginSearchPos + 4, os.Data(), 0, (int)dwLenIndexInfo) != dwLenIndexInfo)
            {
                CLogProcessor.Instance().LOG_CRI("FactionTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index body starts with the data begin offset, followed by key, offset and size
            // triples until its end.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt16 oKey = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oOffsetInfo);
            }
            // Assigned only after the whole index has parsed, so a failure part-way leaves no
            // half-built index.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads, through the same reader that opened it.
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
    /// Exposes the loaded index header, which stays null until one has been read.
    /// </summary>
    public FactionTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
