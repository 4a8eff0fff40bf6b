/*
 * Loads a table of PK2V2Season records keyed by season ID from one of three sources: a
 * tab-separated text file, a binary file holding the whole marshalled dictionary, or a binary file
 * with a key index that allows one record to be read at a time. The static HasTableAbstract flag
 * chooses between the two binary layouts, and m_bIsTabFile chooses text against binary. Load only
 * stores the settings. The records are read later, by RealLoad or on demand through
 * GetPK2V2Season. Each file name is tried as given and then with "_" plus the manager's suffix
 * inserted before the extension. Loaded records are cached in m_oMapCfg. CreateOctetsFile turns a
 * loaded text table into the matching binary file.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class PK2V2SeasonTable
{
    /// <summary>
    /// Key index read from the head of an indexed binary file. It maps each key to the position and
    /// length of its marshalled record in the data region.
    /// </summary>
    public class PK2V2SeasonTableAbstract
    {
        /// <summary>
        /// Absolute file offset where the record data region starts. Each m_dwOffset in the map is
        /// relative to this value.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Because the map is sorted, CreateOctetsFile writes the index entries in ascending key
        /// order. The reader adds them with Add, so a key repeated in a file throws and fails the
        /// whole index load.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo
					= new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Cache of the records loaded so far. In indexed mode it can hold only the keys requested so
    /// far, until a full load fills it.
    /// </summary>
    private SortedDictionary<uint, PK2V2Season> m_oMapCfg					= new SortedDictionary<uint, PK2V2Season>();
    private string m_strFileName;
	/// <summary>
	/// Name that actually loaded: either m_strFileName or the suffixed variant. CreateOctetsFile
	/// appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. After that, _RealLoad returns true immediately and never
    /// reads again.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can read single
    /// records later.
    /// </summary>
    private FileStream m_oFileStream;
    private PK2V2SeasonTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so it selects the binary layout for every instance of this table at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the key index, trying m_strFileName first and then the suffixed name. The name
    /// rule is the same as in RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
			if(_RealLoadTableAbstract(m_strFileName))
			{
				m_strRealFileName = m_strFileName;
				return true;
			}

			string strFileNameTable = "";
			// The suffix goes before the last extension, or before the one ahead of it when the
			// last is "bytes". For example, with suffix "xx", "Season.txt.bytes" becomes
			// "Season_xx.txt.bytes", "Season.txt" becomes "Season_xx.txt", and "Season" becomes
			// "Season_xx".
			int iFindIndex = m_strFileName.LastIndexOf('.');
			if (iFindIndex >= 0)
			{
				if(m_strFileName.Substring(iFindIndex+1) == "bytes")
				{
					int iFindIndex2 = m_strFileName.Substring(0, iFindIndex).LastIndexOf('.');
					if(iFindIndex2 >= 0)
						iFindIndex = iFindIndex2;
				}

				strFileNameTable = m_strFileName.Substring(0, iFindIndex)
					+ "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindIndex);
			}
            else
            {
                strFileNameTable = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
			if(_RealLoadTableAbstract(strFileNameTable))
			{
				m_strRealFileName = strFileNameTable;
				return true;
			}
			return false;
    }

    /// <summary>
    /// Performs the full load, trying the plain file name first and then the suffixed one. On
    /// success it records which name worked in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
			if(_RealLoad(m_strFileName))
			{
				m_strRealFileName = m_strFileName;
				return true;
			}

			string strFileNameTable = "";
			int iFindIndex = m_strFileName.LastIndexOf('.');
			if (iFindIndex >= 0)
			{
				if(m_strFileName.Substring(iFindIndex+1) == "bytes")
				{
					int iFindIndex2 = m_strFileName.Substring(0, iFindIndex).LastIndexOf('.');
					if(iFindIndex2 >= 0)
						iFindIndex = iFindIndex2;
				}

				strFileNameTable = m_strFileName.Substring(0, iFindIndex)
					+ "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindIndex);
			}
            else
            {
                strFileNameTable = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
			if(_RealLoad(strFileNameTable))
			{
				m_strRealFileName = strFileNameTable;
				return true;
			}
			return false;
    }

    /// <summary>
    /// Appends one profiling line. It writes nothing until the key index has been loaded, because
    /// it returns early while m_oTableAbstract is null.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
            sb.Append("FileName="+m_strFileName + " Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded="+ m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName="+m_strFileName+ " Loaded="+m_oMapCfg.Count.ToString() + "\n");
    }


    /// <summary>
    /// Reads every record from strFileName into m_oMapCfg. Binary files are either unmarshalled
    /// whole or walked record by record after the index. Text files are parsed row by row. A
    /// failure returns false and leaves m_bRealLoad unset, so a later call retries.
    /// </summary>
    public bool _RealLoad(string strFileName ) 
    {
        if (m_bRealLoad)
            return true;
        
        if (strFileName == "")
            return false;
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The octets buffer belongs to the table manager and is shared, so it is cleared
                // before each use and its contents do not last past this call.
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
                    CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);              
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream osdata = m_oTableMgr.os;
                    osdata.Clear();
                    // The data region runs from m_dwBeginDataOffset to the end of the file. For
                    // example, a 100-byte file with data starting at 32 gives 68 bytes.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    osdata.Clear();
                    osdata.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, osdata.Data(), 0, (int)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record in the data region is a key followed by its value, in the same
                    // order as the index.
                    while (!osdata.eos())
                    {
                        uint oKey = 0;
                        PK2V2Season oValue = new PK2V2Season();
                        osdata.UnMarshal(ref oKey);
                        osdata.UnMarshal(oValue);
                        // If a key repeats, the first copy is kept and later copies are ignored.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oValue);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }            
            }

            // Closes the stream after a full binary load, since every record is now in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Text path: an empty or unreadable file counts as failure, not as an empty table.
        string strFileData = m_pFileReader.ReadFile(strFileName);
        if (strFileData == null || strFileData.Equals(String.Empty))
            return false;

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileData))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwLastID = 0;

        // A row with a new non-empty SeasonID starts a record. A row with an empty or unchanged
        // SeasonID continues the previous record and adds more pairs to its reward dictionaries.
        for (int row = 0; row < oTxtTabFile.GetRowCount(); row++)
        {
               string strSeasonID;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "SeasonID", "", out strSeasonID);
               uint dwSeasonID = 0;
               oTxtTabFile.GetUInt32(row, "SeasonID", 0, out dwSeasonID);

            // An empty SeasonID on the first row is taken as an empty table and counts as a
            // successful load.
            if ((strSeasonID == "") && (row == 0))
            {
               m_bRealLoad = true;
               return true;
            }
                
            PK2V2Season pPK2V2Season = null;

            // Row 0 always creates a record. Later rows create one only when the ID differs from
            // the previous row's, so the same ID on consecutive rows merges into one record.
            if ((strSeasonID != "" && dwLastID != dwSeasonID) || (row == 0))
            {
                if (_GetPK2V2Season(dwSeasonID) != null)
                {
                    // A repeated ID that is not on a consecutive row fails the load. The reported
                    // line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::Load, Error in line {0}, Key '{1}' already exists!", (row + 3), dwSeasonID);
                    return false;
                }
                pPK2V2Season = new PK2V2Season();
                pPK2V2Season.m_dwSeasonID = dwSeasonID;
                oTxtTabFile.GetUtf16String(row, "SeasonName", "", out pPK2V2Season.m_strSeasonName);
                oTxtTabFile.GetUtf16String(row, "StartDay", "", out pPK2V2Season.m_strStartDay);
                oTxtTabFile.GetUtf16String(row, "EndDay", "", out pPK2V2Season.m_strEndDay);
                oTxtTabFile.GetUtf16String(row, "hotHeroDesc", "", out pPK2V2Season.m_strhotHeroDesc);
                m_oMapCfg[pPK2V2Season.m_dwSeasonID] = pPK2V2Season;
            }
            else
            {
                // On continuation rows, the ID comes from the previous record instead of the row's
                // own cell.
                dwSeasonID = dwLastID;
            }

            // The record is looked up again, so that new rows and continuation rows both reach the
            // same instance.
            pPK2V2Season = _GetPK2V2Season(dwSeasonID);

            bool HasReadKey = false;
            uint key;

               // Each of the five reward dictionaries takes a pair only when its ".first" cell is
               // non-empty. A key that appears again for the same season overwrites the earlier
               // value.
               key = 0;
               string strWinCountRankRewardDropIDfirst;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "WinCountRankRewardDropID.first", "", out strWinCountRankRewardDropIDfirst);
               HasReadKey = strWinCountRankRewardDropIDfirst != "";
               if(HasReadKey)
               { 
                 oTxtTabFile.GetUInt32(row, "WinCountRankRewardDropID.first", 0, out key);
                 uint value = 0;
                 oTxtTabFile.GetUInt32(row, "WinCountRankRewardDropID.second", 0, out value);
                 pPK2V2Season.m_oWinCountRankRewardDropID[key] = value;
               }
               key = 0;
               string strWinRateRankRewardDropIDfirst;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "WinRateRankRewardDropID.first", "", out strWinRateRankRewardDropIDfirst);
               HasReadKey = strWinRateRankRewardDropIDfirst != "";
               if(HasReadKey)
               { 
                 oTxtTabFile.GetUInt32(row, "WinRateRankRewardDropID.first", 0, out key);
                 uint value = 0;
                 oTxtTabFile.GetUInt32(row, "WinRateRankRewardDropID.second", 0, out value);
                 pPK2V2Season.m_oWinRateRankRewardDropID[key] = value;
               }
               key = 0;
               string strWinStreakRankRewardDropIDfirst;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "WinStreakRankRewardDropID.first", "", out strWinStreakRankRewardDropIDfirst);
               HasReadKey = strWinStreakRankRewardDropIDfirst != "";
               if(HasReadKey)
               { 
                 oTxtTabFile.GetUInt32(row, "WinStreakRankRewardDropID.first", 0, out key);
                 uint value = 0;
                 oTxtTabFile.GetUInt32(row, "WinStreakRankRewardDropID.second", 0, out value);
                 pPK2V2Season.m_oWinStreakRankRewardDropID[key] = value;
               }
               key = 0;
               string strMapScoreLocalServerSeasonRewardDropIDfirst;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "MapScoreLocalServerSeasonRewardDropID.first", "", out strMapScoreLocalServerSeasonRewardDropIDfirst);
               HasReadKey = strMapScoreLocalServerSeasonRewardDropIDfirst != "";
               if(HasReadKey)
               { 
                 oTxtTabFile.GetUInt32(row, "MapScoreLocalServerSeasonRewardDropID.first", 0, out key);
                 uint value = 0;
                 oTxtTabFile.GetUInt32(row, "MapScoreLocalServerSeasonRewardDropID.second", 0, out value);
                 pPK2V2Season.m_oMapScoreLocalServerSeasonRewardDropID[key] = value;
               }
               key = 0;
               string strMapScoreAllServerSeasonRewardDropIDfirst;
               oTxtTabFile.GetUtf16StringWithoutEmpty(row, "MapScoreAllServerSeasonRewardDropID.first", "", out strMapScoreAllServerSeasonRewardDropIDfirst);
               HasReadKey = strMapScoreAllServerSeasonRewardDropIDfirst != "";
               if(HasReadKey)
               { 
                 oTxtTabFile.GetUInt32(row, "MapScoreAllServerSeasonRewardDropID.first", 0, out key);
                 uint value = 0;
                 oTxtTabFile.GetUInt32(row, "MapScoreAllServerSeasonRewardDropID.second", 0, out value);
                 pPK2V2Season.m_oMapScoreAllServerSeasonRewardDropID[key] = value;
               }
            // Remembers this row's season so the next row can tell whether it continues it.
            dwLastID = pPK2V2Season.m_dwSeasonID;

        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the settings. When bRealLoad is false it returns true without reading, and records
    /// are loaded lazily on first access.
    /// </summary>
    public bool	Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Converts a loaded text table into a binary file named m_strRealFileName + ".bytes". It
    /// returns false for binary tables or when the load fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
			return false;

        if(!HasTableAbstract)
        {
            string strFilePath = m_strRealFileName + ".bytes";

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(strFilePath, FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // First marshals every key and value pair into the shared buffer and records each
            // pair's offset and size within that data block.
            PK2V2SeasonTableAbstract tabAbstract = new PK2V2SeasonTableAbstract();
            COctetsStream osdata = m_oTableMgr.os;
            osdata.Clear();
            FileStream fs = null;
            foreach (KeyValuePair<uint, PK2V2Season> oKeyValue in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = osdata.Size();
                osdata.Marshal(oKeyValue.Key);
                osdata.Marshal(oKeyValue.Value);
                info.m_dwSize = osdata.Size() - info.m_dwOffset;
                tabAbstract.m_oMapKey2OffsetInfo[oKeyValue.Key] = info;
            }
            {
                // Builds the file as: the index length, then the data start offset, then one key,
                // offset and size triple per record, then the data block. Both leading fields are
                // written as placeholders and patched once the triples are in place.
                COctetsStream os = new COctetsStream();
                {
                    uint dwDataBeginOffset = 0;
                    os.Marshal(dwDataBeginOffset);
                    {
                        uint dwMapKeyBeginOffset = os.Size();
                        os.Marshal(dwDataBeginOffset);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> oKeyValue in tabAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(oKeyValue.Key);
                            os.Marshal(oKeyValue.Value.m_dwOffset);
                            os.Marshal(oKeyValue.Value.m_dwSize);
                        }
                        // Patches the first field with the byte count from the second field to the
                        // end of the triples. This is the length the reader fetches after the
                        // first 4 bytes.
                        os.Set(dwMapKeyBeginOffset - 4, os.Size() - dwMapKeyBeginOffset);
                        // Patches the second field with the current size, which is where the
                        // appended data block will start. For example, if each uint takes 4 bytes,
                        // two keys give an index length of 28 and a data start of 32.
                        os.Set(dwMapKeyBeginOffset, os.Size());
                        os.PushBack(osdata.Data(), osdata.Size());

                        string strFilePath = m_strRealFileName + ".bytes";
                        fs = new FileStream(strFilePath, FileMode.Create, FileAccess.Write);
                        fs.Write(os.Data(), 0, (int)os.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }

            }
        }
        return true;
    }
    
    /// <summary>
    /// Returns the cached record if present. Otherwise it loads either the whole table or, in
    /// indexed binary mode, just this key's record. It returns null when the key is absent or
    /// loading fails.
    /// </summary>
    public PK2V2Season GetPK2V2Season(uint key)
    {
        PK2V2Season oPK2V2Season = null;
        if (m_oMapCfg.TryGetValue(key, out oPK2V2Season) && oPK2V2Season != null)
        {
            return oPK2V2Season;
        }

        // Text tables and whole-map binaries can only be loaded all at once.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        // Looks the key up again after loading. The result is null if the key was not in the file
        // or the per-key read failed.
        oPK2V2Season = null;
        m_oMapCfg.TryGetValue(key, out oPK2V2Season);
        return oPK2V2Season;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading. The text parser uses it while filling the
    /// map.
    /// </summary>
    private PK2V2Season _GetPK2V2Season(uint key)
    {
        PK2V2Season oPK2V2Season = null;
        if (m_oMapCfg.TryGetValue(key, out oPK2V2Season))
			return oPK2V2Season;
        return null;
    }

    /// <summary>
    /// Forces a full load, even in indexed mode, and returns the live dictionary rather than a
    /// copy.
    /// </summary>
    public SortedDictionary<uint, PK2V2Season> GetAllPK2V2Season()
    {
        if (!m_bRealLoad && !RealLoad())
    			return null;
    	  return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode it counts the index entries without reading any records. Otherwise it counts
    /// loaded records after a full load.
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
            if(!_LoadTableAbstract())
                return 0;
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

    /// <summary>
    /// Reads one record at m_dwBeginDataOffset plus the entry's offset, using the stream opened
    /// with the index. It requires the index to be loaded already.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The buffer is sized to exactly this record, so unmarshalling stops at its end.
            os.Resize(info.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            PK2V2Season oValue = new PK2V2Season();
            // The key stored in the record is read back into oKey before the value, matching the
            // key-then-value layout written by CreateOctetsFile.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);           
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }  
        return true;
    }

    /// <summary>
    /// Loads the key index once and caches it in m_oTableAbstract. It applies only to binary files
    /// when HasTableAbstract is set. It leaves m_oFileStream open for later per-key reads.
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwOffset = 0;
            PK2V2SeasonTableAbstract tabAbstract = new PK2V2SeasonTableAbstract();

            // 头4个字节：dwMapKeyBeginOffset
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwMapKeyBeginOffset = 0;
            os.UnMarshal(ref dwMapKeyBeginOffset);

            os.Clear();
            // Reads the index region that starts after the 4-byte length field. It begins with the
            // data start offset, followed by the key triples until the buffer is used up.
            os.Resize(dwMapKeyBeginOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwMapKeyBeginOffset) != dwMapKeyBeginOffset)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref tabAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint oKey = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                tabAbstract.m_oMapKey2OffsetInfo.Add(oKey, info);
            }
            m_oTableAbstract = tabAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Closes the stream kept open for per-key reads, through the same reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if(m_oFileStream != null)
        {
          m_pFileReader.CloseFile(m_oFileStream);
          m_oFileStream = null;
        }
    }

    /// <summary>
    /// Exposes the loaded key index. It is null until _RealLoadTableAbstract succeeds.
    /// </summary>
    public PK2V2SeasonTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
