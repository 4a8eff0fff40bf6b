/*
 * Loads a table of AcupointUnlock records, keyed by an int Index, into a sorted map from either a
 * tab-separated text file or a binary octets file, and can write the loaded map back out in binary
 * form. Load must run first to store the table manager, reader, file name and format; the other
 * calls then load on demand through RealLoad. When the static HasTableAbstract is set, a binary
 * file starts with an index of key, offset and size, and single records are read lazily through a
 * file stream kept open until UnInit. Every read and write reuses and clears the manager's shared
 * stream buffer m_oTableMgr.os.
 */
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class AcupointUnlockTable
{
    /// <summary>
    /// Supplies the shared octets buffer and the suffix used for the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Whichever of the plain or suffixed names loaded successfully; CreateOctetsFile appends
    /// ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad returns true at once after that.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and reused by the per-key and bulk reads of the binary data
    /// block.
    /// </summary>
    private System.IO.FileStream m_oFileStream;

    private AcupointUnlockTableAbstract m_oTableAbstract;

    /// <summary>
    /// Tries the given name first, then the suffixed name, e.g. "Acu.txt.bytes" with suffix "en"
    /// becomes "Acu_en.txt.bytes", "Acu.txt" becomes "Acu_en.txt" and "Acu" becomes "Acu_en".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this._RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strRealFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            // For a ".bytes" name the suffix goes before the preceding extension, so the
            // ".txt.bytes" pair stays together.
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int indexTemp = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (indexTemp >= 0)
                {
                    index = indexTemp;
                }
            }
            strRealFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (this._RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but loads every record; it records the name that
    /// worked in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (this._RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strRealFileName = "";
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int indexTemp = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (indexTemp >= 0)
                {
                    index = indexTemp;
                }
            }
            strRealFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (this._RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line of load statistics; with an index present it reports the indexed total
    /// beside how many records are loaded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (null == m_oTableAbstract)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Loads the whole table from one file; it returns false on an empty name, a read failure or a
    /// parse failure, so RealLoad can retry with the suffixed name.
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
                // Without an index, the whole file is one marshaled map and is unmarshaled
                // straight into m_oMapCfg.
                COctetsStream is2 = m_oTableMgr.os;
                is2.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, is2))
                {
                    return false;
                }

                try
                {
                    is2.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reuses an index that is already loaded, whatever file it came from, so the
                    // data is read from that open stream.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream osTemp = m_oTableMgr.os;
                    osTemp.Clear();

                    // Everything from the start of the data block to the end of the file is read
                    // in one go and then decoded as key and record pairs until the buffer is used
                    // up.
                    uint dwResidueSize = (uint)m_oFileStream.Length - (uint)m_oTableAbstract.m_dwBeginDataOffset;
                    osTemp.Clear();
                    osTemp.Resize(dwResidueSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, osTemp.Data(), 0, (int)dwResidueSize) != dwResidueSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("AcupointUnlockTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!osTemp.eos())
                    {
                        int _nIndex = 0;
                        AcupointUnlock _oAcupointUnlock = new AcupointUnlock();
                        osTemp.UnMarshal(ref _nIndex);
                        osTemp.UnMarshal(_oAcupointUnlock);

                        // Records already fetched by key through _ReadLoadByKey are kept rather
                        // than added twice.
                        if (!m_oMapCfg.ContainsKey(_nIndex))
                        {
                            m_oMapCfg.Add(_nIndex, _oAcupointUnlock);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
        }
        else
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile TabFile = new TxtTabFile(false);
            if (!TabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the key of the record currently being built, so later rows can be matched
            // against it.
            int nIndex = 0;
            for (int i = 0; i < TabFile.GetRowCount(); i++)
            {
                string strTemp;
                TabFile.GetUtf16StringWithoutEmpty(i, "Index", "", out strTemp);
                int _nIndex = 0;
                TabFile.GetInt32(i, "Index", 0, out _nIndex);

                // A first row with an empty Index means an empty table, which still counts as
                // loaded.
                if (strTemp == "" && 0 == i)
                {
                    m_bRealLoad = true;
                    return true;
                }

                AcupointUnlock _oAcupointUnlock = null;

                // A row starts a new record when it is the first row or carries a non-empty Index
                // that differs from the previous record's key; blank or repeated Index rows are
                // continuation rows that read no fields. For example, Index values 5, blank, 5, 7
                // give the two keys 5 and 7.
                if ((strTemp != "" && nIndex != _nIndex) || 0 == i)
                {
                    // A key that reappears after a different key is rejected as a duplicate, and
                    // the whole load fails.
                    if (null != _GetAcupointUnlock(_nIndex))
                    {
                        CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, _nIndex);
                        return false;
                    }

                    _oAcupointUnlock = new AcupointUnlock();
                    _oAcupointUnlock.m_nIndex = _nIndex;
                    TabFile.GetUInt16(i, "UnlockLevel", 0, out _oAcupointUnlock.m_wUnlockLevel);
                    m_oMapCfg[_oAcupointUnlock.m_nIndex] = _oAcupointUnlock;
                }
                else
                {
                    _nIndex = nIndex;
                }

                // Looks the current record up again so nIndex follows the key of the latest
                // record, new or continued.
                _oAcupointUnlock = _GetAcupointUnlock(_nIndex);
                nIndex = (int)_oAcupointUnlock.m_nIndex;
            }

            m_bRealLoad = true;
        }

        return true;
    }

    /// <summary>
    /// Only stores the arguments unless bRealLoad is set; without it, loading waits for the first
    /// lookup.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Converts a table loaded from a tab file into "&lt;real name&gt;.bytes"; it refuses a table
    /// that was itself loaded from binary.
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

            // Without an index, the output is just the marshaled map, which is what the plain
            // branch of _RealLoad reads back.
            os.Marshal(m_oMapCfg);

            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            AcupointUnlockTableAbstract oTableAbstract = new AcupointUnlockTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            System.IO.FileStream fs = null;

            // Each key and record pair is marshaled in ascending key order; its offset is measured
            // from the start of the data block and its size is the growth of the buffer.
            foreach (KeyValuePair<int, AcupointUnlock> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo _oFfsetInfo = new TableAbstractOffsetInfo();
                _oFfsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                _oFfsetInfo.m_dwSize = os.Size() - _oFfsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = _oFfsetInfo;
            }

            {
                COctetsStream osAbstract = new COctetsStream();

                {
                    // Reserves a placeholder that is overwritten below with the length of the
                    // index that follows it.
                    uint dwTemp = (uint)0;
                    osAbstract.Marshal(dwTemp);

                    {
                        uint dwOldSize = osAbstract.Size();
                        // A second placeholder becomes the absolute file position where the data
                        // block starts.
                        osAbstract.Marshal(dwTemp);
                        foreach (KeyValuePair<int, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osAbstract.Marshal(kvp.Key);
                            osAbstract.Marshal(kvp.Value.m_dwOffset);
                            osAbstract.Marshal(kvp.Value.m_dwSize);
                        }
                        // dwOldSize is 4 here, so the first Set writes at position 0 the byte
                        // count after the first field, and the second writes the full index size.
                        // If each value takes four bytes, two entries give Size 32, so the fields
                        // hold 28 and 32.
                        osAbstract.Set(dwOldSize - 4, osAbstract.Size() - dwOldSize);
                        osAbstract.Set(dwOldSize, osAbstract.Size());
                        // The data block goes straight after the index, so each stored offset plus
                        // the data start gives the position in the file.
                        osAbstract.PushBack(os.Data(), os.Size());

                        fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record if there is one. In binary index mode it reads only this key's
    /// bytes; otherwise it loads the whole table. It returns null when the key is absent or loading
    /// fails.
    /// </summary>
    public AcupointUnlock GetAcupointUnlock(int key)
    {
        AcupointUnlock _oAcupointUnlock = null;
        if (m_oMapCfg.TryGetValue(key, out _oAcupointUnlock))
        {
            if (null != _oAcupointUnlock)
            {
                return _oAcupointUnlock;
            }
        }
        // The index path applies only to binary files; tab files are always parsed in full.
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo _oFfsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out _oFfsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }

        _oAcupointUnlock = null;
        m_oMapCfg.TryGetValue(key, out _oAcupointUnlock);
        return _oAcupointUnlock;
    }

    /// <summary>
    /// Looks only in the map and never triggers loading, which lets the tab parser call it while
    /// the table is still being built.
    /// </summary>
    private AcupointUnlock _GetAcupointUnlock(int key)
    {
        AcupointUnlock _oAcupointUnlock = null;
        if (!m_oMapCfg.TryGetValue(key, out _oAcupointUnlock))
        {
            return null;
        }
        return _oAcupointUnlock;
    }

    /// <summary>
    /// Returns the live map itself, so changes by the caller change the table; in index mode this
    /// forces every record to be read.
    /// </summary>
    public SortedDictionary<int, AcupointUnlock> GetAllAcupointUnlock()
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
    /// In binary index mode the count comes from the index without reading any record.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
    }

    /// <summary>
    /// Sorted by key, so the binary output is written in ascending key order; holds both fully and
    /// lazily loaded records.
    /// </summary>
    private SortedDictionary<int, AcupointUnlock> m_oMapCfg = new SortedDictionary<int, AcupointUnlock>();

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
    /// Reads one record at the data start plus the record's offset, with the size taken from the
    /// index, and adds it to the map.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, int oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo _oFfsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out _oFfsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream oTempOs = m_oTableMgr.os;
            oTempOs.Clear();

            oTempOs.Resize(_oFfsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + _oFfsetInfo.m_dwOffset), oTempOs.Data(), 0, (int)_oFfsetInfo.m_dwSize) != _oFfsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            AcupointUnlock _oAcupointUnlock = new AcupointUnlock();
            // Overwrites oKey with the key stored in the record bytes, and that stored key is what
            // goes into the map.
            oTempOs.UnMarshal(ref oKey);
            oTempOs.UnMarshal(_oAcupointUnlock);
            m_oMapCfg.Add(oKey, _oAcupointUnlock);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the index at the head of the binary file and caches it in m_oTableAbstract, leaving
    /// the stream open for later record reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // An index is read only when the static flag asks for it and the table is binary.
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
            COctetsStream osTemp = m_oTableMgr.os;
            osTemp.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }
            uint dwCurPos = 0;

            AcupointUnlockTableAbstract oTableAbstract = new AcupointUnlockTableAbstract();

            osTemp.Clear();
            // The first uint gives the length of the rest of the index, which is then read in one
            // block starting just after it.
            osTemp.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwCurPos, osTemp.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwAbstractSize = 0;
            osTemp.UnMarshal(ref dwAbstractSize);

            osTemp.Clear();
            osTemp.Resize(dwAbstractSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwCurPos + sizeof(uint), osTemp.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index body starts with the data block's absolute start, followed by key, offset
            // and size triples until the block ends.
            osTemp.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!osTemp.eos())
            {
                int _nIndex = 0;
                TableAbstractOffsetInfo _oFfsetInfo = new TableAbstractOffsetInfo();
                osTemp.UnMarshal(ref _nIndex);
                osTemp.UnMarshal(ref _oFfsetInfo.m_dwOffset);
                osTemp.UnMarshal(ref _oFfsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(_nIndex, _oFfsetInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the stream used for lazy reads; records already loaded stay in the map.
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
    /// Holds the parsed index of a binary file: where the data block starts and each key's offset
    /// from that start and byte size.
    /// </summary>
    public class AcupointUnlockTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
    }


    /// <summary>
    /// Static, so it is shared by every table of this type; it picks the binary layout both when
    /// reading and when writing, so it must match the file and be set before loading.
    /// </summary>
    public static bool HasTableAbstract = false;
    public AcupointUnlockTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
};
