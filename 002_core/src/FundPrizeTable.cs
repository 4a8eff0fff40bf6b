/*
 * Loads fund prize records keyed by an unsigned 16-bit level, either from a tab-separated text
 * table or from a binary file, and can write the loaded text table back out as that binary file.
 * Load only records the reader, file name and format, and loads at once only when asked; otherwise
 * the first getter call triggers RealLoad. When the static HasTableAbstract flag is set, the
 * binary file starts with a key-to-offset index. Lookups can then read single records on demand
 * through a file stream kept open after the index is read. All parsing and marshalling goes
 * through the table manager's shared octets stream, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class FundPrizeTable
{
    /// <summary>
    /// Cache of every record read so far, ordered by key; in indexed mode it can hold only the keys
    /// fetched one at a time.
    /// </summary>
    SortedDictionary<ushort, FundPrizeCfg> m_oMapCfg = new SortedDictionary<ushort, FundPrizeCfg>();
    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// Whichever name actually loaded, the plain one or the suffixed one; CreateOctetsFile appends
    /// ".bytes" to it.
    /// </summary>
    string m_strRealFileName;
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;

    /// <summary>
    /// Stays open after the index is read so that _ReadLoadByKey can seek to single records; UnInit
    /// releases it.
    /// </summary>
    FileStream m_oFileStream;

    #region TableAbstract

    /// <summary>
    /// Same name fallback as RealLoad, but it only reads the index, so a lookup in indexed mode
    /// does not pull in every record.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strActFileName = "";
        int nIdx = m_strFileName.LastIndexOf('.');
        if (nIdx >= 0)
        {
            if (m_strFileName.Substring(nIdx + 1) == "bytes")
            {
                int nIdx2 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
                if (nIdx2 >= 0)
                {
                    nIdx = nIdx2;
                }
            }
            // Inserts "_" plus the manager's suffix before the extension, or before the previous
            // dot when the extension is "bytes": with suffix "en", "fund.txt" becomes
            // "fund_en.txt" and "fund.txt.bytes" becomes "fund_en.txt.bytes".
            strActFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
        }
        else
        {
            // A name with no dot simply gets the suffix appended, so "fund" becomes "fund_en".
            strActFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strActFileName))
        {
            m_strRealFileName = strActFileName;
            return true;
        }

        return false;
    }
    #endregion

    #region Load

    /// <summary>
    /// Tries the configured name first, then the suffixed name; the first name that loads is kept
    /// in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strActFileName = "";
        int nIdx = m_strFileName.LastIndexOf('.');
        if (nIdx >= 0)
        {
            if (m_strFileName.Substring(nIdx + 1) == "bytes")
            {
                int nIdx2 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
                if (nIdx2 >= 0)
                {
                    nIdx = nIdx2;
                }
            }
            strActFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
        }
        else
        {
            strActFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strActFileName))
        {
            m_strRealFileName = strActFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing until an index has been read; with an index it reports the indexed key count
    /// against the records cached so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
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
    /// Returns true at once once a load has succeeded, so repeated calls from getters cost nothing.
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
            // Without an index the whole binary file is one marshalled map, unmarshalled straight
            // into the cache.
            if (!HasTableAbstract)
            {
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
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FundPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName)) return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Everything from the data start offset to the end of the file is the data
                    // block, stored as key and record pairs.
                    uint dwReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwReadSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwReadSize) != dwReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("FundPrizeTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!os.eos())
                    {
                        ushort oKey = 0;
                        var oCfg = new FundPrizeCfg();

                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);

                        // If a key appears twice, the first record read wins and later ones are
                        // dropped silently.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened while reading the index is no longer needed once every record is
            // cached.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;

            return true;
        }

        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort wParentKey = 0;
        for (int iRowIdx = 0; iRowIdx < oTxtTabFile.GetRowCount(); iRowIdx++)
        {
            string strKeyTrait = "";
            // Level is read twice: as text, to tell an empty cell from a zero, and as a number, to
            // use as the key.
            oTxtTabFile.GetUtf16StringWithoutEmpty(iRowIdx, "Level", "", out strKeyTrait);

            ushort wTempKey = 0;

            oTxtTabFile.GetUInt16(iRowIdx, "Level", 0, out wTempKey);

            //当行上没有主键,且iRowIdx为0时,认为没有数据。
            if (strKeyTrait == "" && iRowIdx == 0)
            {
                m_bRealLoad = true;

                return true;
            }

            FundPrizeCfg pCfg = null;

            // A row starts a new record when its Level is filled in and differs from the previous
            // record's key, or when it is the first row. Otherwise it continues the previous
            // record and adds no fields. So Levels 1, 1, 2 give two records. Levels 1, 2, 1 fail
            // on the third row, because key 1 already exists.
            if ((strKeyTrait != "" && wParentKey != wTempKey) || iRowIdx == 0)
            {

                // The private lookup is used here because the public getter would start another
                // load while this one is still running.
                if (_GetFundPrizeCfg(wTempKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FundPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", iRowIdx + 3, wTempKey);
                    return false;
                }

                pCfg = new FundPrizeCfg();
            
                pCfg.m_wLevel = wTempKey;

                oTxtTabFile.GetUInt32(iRowIdx, "Yuanbao", 0, out pCfg.m_dwYuanbao);

                m_oMapCfg[pCfg.m_wLevel] = pCfg;
            }
            else
            {
                wTempKey = wParentKey;
            }

            // On a continuation row this looks up the previous record again, so wParentKey keeps
            // the key of the last new record.
            pCfg = _GetFundPrizeCfg(wTempKey);

            wParentKey = pCfg.m_wLevel;

        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and the call returns true; loading waits for the first
    /// getter call.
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
    /// Only a table loaded from tab text can be converted; the output is written next to the real
    /// file name with ".bytes" appended.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            FileStream outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            outFile.Write(os.Data(), 0, (int)os.Size());
            outFile.Flush();
            outFile.Close();
        }
        else
        {
            var oTableAbstract = new FundPrizeTableAbstract();

            COctetsStream oDataOs = m_oTableMgr.os;
            oDataOs.Clear();

            FileStream outFile = null;
            // Offsets are relative to the start of the data block, and each size covers the
            // marshalled key plus its record, as _ReadLoadByKey expects.
            foreach (var oPair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffset = new TableAbstractOffsetInfo();
                oOffset.m_dwOffset = oDataOs.Size();

                oDataOs.Marshal(oPair.Key);
                oDataOs.Marshal(oPair.Value);

                oOffset.m_dwSize = oDataOs.Size() - oOffset.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oOffset;
            }

            // A separate stream is needed because the data block still sits in the shared manager
            // stream.
            COctetsStream os = new COctetsStream();
            {
                // Two placeholder words go first: the length of the rest of the index, then the
                // absolute offset where the data begins. Both are filled in once the key, offset
                // and size triples are written.
                uint dwFlag = 0;
                os.Marshal(dwFlag);
                uint dwBeginPos = os.Size();

                os.Marshal(dwFlag);
                foreach (var oPair in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    os.Marshal(oPair.Key);
                    os.Marshal(oPair.Value.m_dwOffset);
                    os.Marshal(oPair.Value.m_dwSize);
                }

                // Example: if the index ends at byte 40, the first word becomes 36 (bytes after
                // the length word) and the second becomes 40, the file offset of the data block.
                // _RealLoadTableAbstract reads these back in that order.
                os.Set(dwBeginPos - 4, os.Size() - dwBeginPos);
                os.Set(dwBeginPos, os.Size());

                os.PushBack(oDataOs.Data(), oDataOs.Size());

                outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                outFile.Write(os.Data(), 0, (int)os.Size());
                outFile.Flush();
                outFile.Close();
            }
        }
        return true;
    }
    #endregion

    #region Get
    /// <summary>
    /// Returns a cached record at once. On a miss in non-indexed or tab mode it loads the whole
    /// table; in indexed mode it reads only this key from the open file. Returns null if the key is
    /// in neither.
    /// </summary>
    public FundPrizeCfg GetFundPrizeCfg(ushort key)
    {
        FundPrizeCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }
        else
        {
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
                TableAbstractOffsetInfo oOffset = null;
                if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffset))
                {
                    return null;
                }
                _ReadLoadByKey(m_strRealFileName, key);
            }
            pCfg = null;
            m_oMapCfg.TryGetValue(key, out pCfg);
            return pCfg;
        }
    }

    /// <summary>
    /// Looks only in the cache and never triggers loading.
    /// </summary>
    private FundPrizeCfg _GetFundPrizeCfg(ushort key)
    {
        FundPrizeCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Returns the live cache itself, so changes made by the caller change this table.
    /// </summary>
    public SortedDictionary<ushort, FundPrizeCfg> GetAllFundPrizeCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed mode the count comes from the index, so no records need to be loaded to get it.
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    #endregion

    /// <summary>
    /// Reads exactly the bytes for one key from the open stream at the data start plus the record's
    /// offset. It then unmarshals the key and the record into the cache, and a cached key returns
    /// true without reading.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oOffset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffset))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffset.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffset.m_dwOffset), os.Data(), 0, (int)oOffset.m_dwSize) != oOffset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            FundPrizeCfg pCfg = new FundPrizeCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Needs the static flag set and a binary source; the index is read only once and cached in
    /// m_oTableAbstract.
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
            if (m_oFileStream == null) return false;

            uint dwBeginPos = 0;

            var oTableAbstract = new FundPrizeTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first four bytes hold the index length, which tells how many more bytes to read
            // for the data offset and the triples.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwFlag = 0;
            os.UnMarshal(ref dwFlag);

            os.Clear();
            os.Resize(dwFlag);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos + 4, os.Data(), 0, (int)dwFlag) != dwFlag)
            {
                CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            ushort wOffsetkey = 0;
            TableAbstractOffsetInfo oOffset = null;
            while (!os.eos())
            {
                wOffsetkey = 0;
                oOffset = new TableAbstractOffsetInfo();
                os.UnMarshal(ref wOffsetkey);
                os.UnMarshal(ref oOffset.m_dwOffset);
                os.UnMarshal(ref oOffset.m_dwSize);

                // A key repeated in the index makes Add throw, which the catch below turns into a
                // false result.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(wOffsetkey, oOffset);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the stream through the same reader that opened it and clears the field.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    FundPrizeTableAbstract m_oTableAbstract;
    public FundPrizeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    public class FundPrizeTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Static, so it switches the binary format for every instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;
}
