/*
 * Loads a table of QingYuanRestrictionCfg records keyed by uint, either by parsing a tab-separated
 * text file or by unmarshaling a binary .bytes file, and can write a parsed text table back out as
 * such a binary file. When the static HasTableAbstract is set and the source is binary, the file
 * begins with an index of key, offset and size, and records are read one key at a time through a
 * file stream kept open between lookups; otherwise the whole file goes into m_oMapCfg at once.
 * Load must be called first to set the manager, reader and file name, and loading then happens
 * either at once or on the first query. Each file name is tried as given and then with the
 * manager's suffix inserted, and the name that worked is kept in m_strRealFileName. All reads and
 * writes go through the manager's shared COctetsStream, which each step clears before use.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using OBBENOR;
using System.IO;
using System.Text;

public class QingYuanRestrictionTable
{
    /// <summary>
    /// Records loaded so far, by key; in index mode it holds only keys already looked up, so it can
    /// be smaller than the index.
    /// </summary>
    private SortedDictionary<uint, QingYuanRestrictionCfg> m_oMapCfg = new SortedDictionary<uint, QingYuanRestrictionCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load has succeeded; _RealLoad then returns true at once, so the file is not
    /// parsed twice.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for a tab-separated text source and false for a binary .bytes source; it picks the
    /// branch _RealLoad takes, and when true it turns index mode off.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// later; UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// Index read from the file header; null until _RealLoadTableAbstract succeeds, and reused by
    /// every later call.
    /// </summary>
    private QingYuanRestrictionTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static switch shared by all instances: when true, binary files are expected to start with an
    /// index and are read key by key.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Parsed form of the binary header: where record data starts and, per key, the record's offset
    /// from that start and its length in bytes.
    /// </summary>
    public class QingYuanRestrictionTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loads the index with the same two-name fallback as RealLoad and records which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int lastIndex = m_strFileName.LastIndexOf('.');
        if (lastIndex >= 0)
        {
            if (m_strFileName.Substring(lastIndex + 1) == "bytes")
            {
                int tempIndex = m_strFileName.Substring(0, lastIndex).LastIndexOf('.');
                if (tempIndex >= 0)
                {
                    lastIndex = tempIndex;
                }

            }
            strFileName = m_strFileName.Substring(0, lastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load that tries the plain name and then the suffixed name; the name that loads is kept
    /// for CreateOctetsFile and later per-key reads.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        // The suffix goes before the extension, and a trailing .bytes counts as part of a double
        // extension: with suffix en, Table.txt.bytes becomes Table_en.txt.bytes, Table.bytes
        // becomes Table_en.bytes and Table becomes Table_en.
        int lastIndex = m_strFileName.LastIndexOf('.');
        if (lastIndex >= 0)
        {
            if (m_strFileName.Substring(lastIndex + 1) == "bytes")
            {
                int tempIndex = m_strFileName.Substring(0, lastIndex).LastIndexOf('.');
                if (tempIndex >= 0)
                {
                    lastIndex = tempIndex;
                }
                
            }
            strFileName = m_strFileName.Substring(0, lastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line of load statistics to sb and writes nothing until an index has been read;
    /// Total is the index size and Loaded the number of records held so far.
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
    /// Loads every record from strFileName into m_oMapCfg from one of three formats: a marshaled
    /// dictionary, an indexed binary file or tab-separated text.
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
                // The whole file is read into the shared stream and unmarshaled as one dictionary.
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
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // In an indexed file the index gives the data start, and everything from there
                    // to the end of the file is read in one block of key and record pairs.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data length is the file length minus the data start: for a 100-byte file
                    // whose data starts at 40, 60 bytes are read.
                    uint dwLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwLength);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwLength) != dwLength)
                    {
                        CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        QingYuanRestrictionCfg pCfg = new QingYuanRestrictionCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(pCfg);
                        // Only the first record for a key is kept; later duplicates are dropped
                        // without a log entry.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                            m_oMapCfg.Add(dwKey, pCfg);
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load the stream is no longer needed for per-key reads, so it is closed
            // here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // An unreadable or empty text file counts as a failed load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

         // Carries the previous row's key so a row can be folded into the record above it.
         uint dwLastRoleID = 0;
         for (int i = 0; i < oTabFile.GetRowCount(); ++i)
         {
             string strError;
             oTabFile.GetUtf16StringWithoutEmpty(i, "RoleID", "", out strError);
             uint dwRoleID = 0;
             oTabFile.GetUInt32(i, "RoleID", 0, out dwRoleID);
             // If the first row reports no error for RoleID, the table is marked loaded and
             // parsing stops with no records taken.
             if (strError == "" && i == 0)
             {
                 m_bRealLoad = true;
                 return true;
             }
              QingYuanRestrictionCfg pConfig = null;
              // A new record is built for the first row, or when strError is non-empty and RoleID
              // differs from the previous row; any other row takes the previous key and its
              // columns are not read.
              if (strError != "" && dwLastRoleID != dwRoleID || i == 0)
              {
                  // A repeated key fails the whole load; the row is logged as i + 3.
                  if (_GetQingYuanRestrictionCfg(dwRoleID) != null)
                  {
                      CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwRoleID);
                      return false;
                  }

                  pConfig = new QingYuanRestrictionCfg();
                  pConfig.m_dwRoleID = dwRoleID;
                  string strTemp;
                  oTabFile.GetUtf16StringWithoutEmpty(i, "RestrictedRoleID", "", out strTemp);
                  // RestrictedRoleID is a '|'-separated list parsed into m_oRestrictedRoleID; a
                  // value that fails to parse fails the load.
                  if (!StringUtility.ToArray(strTemp, '|', pConfig.m_oRestrictedRoleID))
                  {
                      CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Column name 'RestrictedRoleID' is error in Row {0}!", i + 3);
                      return false;
                  }
                  m_oMapCfg[pConfig.m_dwRoleID] = pConfig;
              }
              else
              {
                  dwRoleID = dwLastRoleID;
              }
              // Looking the record up again sets dwLastRoleID to the stored key on both branches.
              pConfig = _GetQingYuanRestrictionCfg(dwRoleID);
              dwLastRoleID = pConfig.m_dwRoleID;
         }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, file name and source type for later calls; with bRealLoad false
    /// nothing is read and it returns true even if the file is absent, leaving loading to the first
    /// query.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
        return true;
    }

    /// <summary>
    /// Converts a text table to binary, writing to the real file name with .bytes appended; it
    /// refuses binary sources and loads the table first if needed.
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
        // Without an index the map is written as one marshaled dictionary, the format the
        // non-index branch of _RealLoad reads.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream pFileWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFileWriter.Write(os.Data(), 0, (int)os.Size());
            pFileWriter.Flush();
            pFileWriter.Close();
        }
        else
        {
            QingYuanRestrictionTableAbstract pAbstractInfo = new QingYuanRestrictionTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream pFileWriter = null;

            // Each key and record is marshaled into os, and the offset before and the byte count
            // after are recorded, so offsets are relative to the start of record data.
            foreach (var obj in m_oMapCfg)
            {
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                pInfo.m_dwOffset = os.Size();
                os.Marshal(obj.Key);
                os.Marshal(obj.Value);
                pInfo.m_dwSize = os.Size() - pInfo.m_dwOffset;
                pAbstractInfo.m_oMapKey2OffsetInfo[obj.Key] = pInfo;
            }

            {

                // The header is built in osTmp: a word for the header length and a word for the
                // data start, both written as placeholders and filled in later, then key, offset
                // and size per record.
                COctetsStream osTmp = new COctetsStream();
                {
                    uint dwBeginOffset = 0;
                    osTmp.Marshal(dwBeginOffset);
                    {
                        uint dwBeginDataOffset = osTmp.Size();
                        osTmp.Marshal(dwBeginOffset);
                        foreach (var obj in pAbstractInfo.m_oMapKey2OffsetInfo)
                        {
                            osTmp.Marshal(obj.Key);
                            osTmp.Marshal(obj.Value.m_dwOffset);
                            osTmp.Marshal(obj.Value.m_dwSize);
                        }
                        // The first word becomes the byte count after it and the second the total
                        // header size, where record data begins once os is appended; with two
                        // records the header is 32 bytes, so they are 28 and 32.
                        osTmp.Set(dwBeginDataOffset - 4, osTmp.Size() - dwBeginDataOffset);
                        osTmp.Set(dwBeginDataOffset, osTmp.Size());
                        osTmp.PushBack(os.Data(), os.Size());
                        pFileWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        pFileWriter.Write(osTmp.Data(), 0, (int)osTmp.Size());
                        pFileWriter.Flush();
                        pFileWriter.Close();
                    }
                }
            }
        }

        return true;
    }


    /// <summary>
    /// Returns a cached record at once; otherwise it does a full load, or in index mode with a
    /// binary source reads just this key, and returns null when the key is absent or loading fails.
    /// </summary>
    public QingYuanRestrictionCfg GetQingYuanRestrictionCfg(uint key)
    {
        QingYuanRestrictionCfg pMapObj = null;
        if (m_oMapCfg.TryGetValue(key, out pMapObj))
        {
            if (pMapObj != null)
            {
                return pMapObj;
            }
        }

        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo pInfo = null;
            // Keys missing from the index return null without reading any record.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pMapObj = null;
        m_oMapCfg.TryGetValue(key, out pMapObj);
        return pMapObj;
    }

    /// <summary>
    /// Cache-only lookup used while parsing text, so the duplicate check never starts a load.
    /// </summary>
    QingYuanRestrictionCfg _GetQingYuanRestrictionCfg(uint key)
    {
        QingYuanRestrictionCfg pMapObj;
        if (!m_oMapCfg.TryGetValue(key, out pMapObj))
        {
            return null;
        }
        return pMapObj;
    }

    /// <summary>
    /// Forces a full load even in index mode and returns the live dictionary itself, so changes
    /// made by the caller change the table.
    /// </summary>
    public SortedDictionary<uint, QingYuanRestrictionCfg> GetAllQingYuanRestrictionCfg()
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
    /// In index mode the count comes from the index, covering all keys without reading any record.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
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
    /// Reads one record through the open stream at the data start plus the key's offset, reading
    /// exactly the stored size, and adds it to the cache.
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

        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(info.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != (long)info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            QingYuanRestrictionCfg m_Cfg = new QingYuanRestrictionCfg();
            // The key stored in the record bytes is read back into oKey and used as the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(m_Cfg);
            m_oMapCfg.Add(oKey, m_Cfg);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens the file and reads its header: four bytes giving the header length, then that many
    /// bytes holding the data start followed by key, offset and size triples until the stream ends;
    /// outside index mode or for text sources it returns false at once.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if(!HasTableAbstract)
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
            // On success the stream stays open for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwOffset = 0;
            QingYuanRestrictionTableAbstract pAbstract = new QingYuanRestrictionTableAbstract();

            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwLength = 0;
            os.UnMarshal(ref dwLength);
            os.Clear();
            os.Resize(dwLength);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwLength) != (long)dwLength)
            {
                CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref pAbstract.m_dwBeginDataOffset);

            while(!os.eos())
            {
                uint dwTemp = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwTemp);
                os.UnMarshal(ref pInfo.m_dwOffset);
                os.UnMarshal(ref pInfo.m_dwSize);
                pAbstract.m_oMapKey2OffsetInfo.Add(dwTemp, pInfo);
            }
            m_oTableAbstract = pAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream kept for per-key reads and nulls it, so a second call does nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public QingYuanRestrictionTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

}
#pragma warning restore 1591
