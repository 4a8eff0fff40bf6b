/*
 * Loads a table of MongoliaRewards keyed by uint, either from a tab-separated text file or from a
 * binary octets file. Load records the manager, reader and file name, and can defer reading until
 * the first lookup. When the static HasTableAbstract flag is set, the binary file starts with a
 * key-to-offset index, so single records can be read on demand through a FileStream that stays
 * open until UnInit. Otherwise the whole file is decoded into m_oMapCfg at once. CreateOctetsFile
 * turns a loaded tab file into a .bytes file in either layout, and each read goes through the
 * manager's shared octets stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

/// <summary>
/// MongoliaLevelRewards表
/// </summary>
public class MongoliaLevelRewards
{
    CTableMgr m_oTableMgr;    
    string m_strFileName;
    string m_strRealFileName;
    
    bool m_bRealLoad = false;
    bool m_bIsTabFile = false;

    IFileReader m_pFileReader;
    FileStream m_oFileStream;

    /// <summary>
    /// Parsed header of an indexed binary file; record offsets in the map are relative to
    /// m_dwBeginDataOffset, which is the total header length.
    /// </summary>
    public class MongoliaLevelRewardsAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    MongoliaLevelRewardsAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting selects the indexed or plain binary layout for every instance of this
    /// table.
    /// </summary>
    static public bool HasTableAbstract = false;	
	
    /// <summary>
    /// Holds every record loaded so far; in indexed mode it fills up one key at a time as lookups
    /// arrive.
    /// </summary>
    SortedDictionary<uint, MongoliaRewards> m_oMapCfg = new SortedDictionary<uint, MongoliaRewards>();

	/// <summary>
	/// Tries the given name first, then a variant with the manager's suffix inserted before the
	/// extension. For example, "a.txt.bytes" with suffix "x" becomes "a_x.txt.bytes", "a.bytes"
	/// becomes "a_x.bytes", and "a" becomes "a_x". Whichever name succeeds is saved as
	/// m_strRealFileName.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
            m_strRealFileName = m_strFileName;
            return true;
		}

        string strFilePath = "";
        int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
            // A trailing "bytes" extension makes the suffix go before the previous extension, if
            // there is one.
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndexPlus = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndexPlus >= 0)
                    nIndex = nIndexPlus;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
	}

    /// <summary>
    /// Applies the same two-name fallback as _LoadTableAbstract, but for a full load through
    /// _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndexPlus = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndexPlus >= 0)
                    nIndex = nIndexPlus;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing unless the index has been loaded. In indexed mode it reports the indexed
    /// total next to the count loaded so far.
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
    /// Runs at most once per instance, because m_bRealLoad short-circuits later calls. It takes one
    /// of three paths: a plain binary map, an indexed binary file read in full, or a tab text file.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;		
		
        if (strFileName == "")
            return false;
        
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The manager's stream is shared with other tables, so it is cleared before use.
                COctetsStream OS = m_oTableMgr.os;
                OS.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, OS))
                    return false;
                
                try
                {
                        OS.UnMarshal(m_oMapCfg);					
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index must be parsed first, because it supplies the data start offset
                    // and opens m_oFileStream.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    
                    COctetsStream OS = m_oTableMgr.os;
                    OS.Clear();
                    // The data section runs from the begin offset to the end of the file.
                    UInt32 uDataSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    OS.Clear();
                    OS.Resize(uDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, OS.Data(), 0, (int)uDataSize) != uDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewardsRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }                    
                    // Reads key/value pairs until the stream ends. A key already in the map is
                    // kept, so records fetched earlier by _ReadLoadByKey and any repeated keys are
                    // not overwritten.
                    while (!OS.eos())
                    {
                        uint key=0;				
                        MongoliaRewards val = new MongoliaRewards();
                        OS.UnMarshal(ref key);
                        OS.UnMarshal(val);
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, val);
                    }
                }
                catch(Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
			
			// Closes the stream left open by the index load once the full contents are in memory.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}

            m_bRealLoad = true;
            return m_bRealLoad;
        }
        else
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
                return false;
            
            TxtTabFile oTable = new TxtTabFile(false);
            if (!oTable.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            UInt32 lastID = 0;
            for (int i = 0; i < oTable.GetRowCount(); ++i)
            {  
                string tmpString;
                oTable.GetUtf16StringWithoutEmpty(i, "type", "", out tmpString);
                uint tp;
                tp = 0;
                oTable.GetUInt32(i, "type", 0u , out tp);

                // If the first row has no type, the table counts as loaded and empty.
                if(tmpString == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                MongoliaRewards element = null;
                // && binds tighter than ||, so a new record starts on the first row or on any row
                // whose non-empty type differs from the previous row's type. Any other row adds to
                // the previous record. For example, rows type 5/level 1, blank/level 2, type
                // 7/level 1 give key 5 two configs and key 7 one.
                if (tmpString != "" && lastID != tp || (i == 0))
                {
                    if (null != _GetMongoliaRewards(tp))
                    {
                        // A type that reappears after a different type is rejected. The reported
                        // line is the row index plus three.
                        CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::Load, Error in line {0}, Key '{1}' already exists!", i + 3, tp);
                        return false;
                    }
                    element = new MongoliaRewards();
                    element.m_dwtype = tp;                 
                    m_oMapCfg[element.m_dwtype] = element;
                }
                else
                {
                    // A continuation row reuses the previous row's key.
                    tp = lastID;
                }
                element = _GetMongoliaRewards(tp);

                bool bSuccess = false;
                MongoliaRewardsConfig cfg = new MongoliaRewardsConfig();                        				
                string lvl;
                oTable.GetUtf16StringWithoutEmpty(i, "level", "" , out lvl);
                // A row with an empty level adds no config, but a record created on that row still
                // stays in the map.
                bSuccess = (lvl != "");
                if(bSuccess)
				{               
					oTable.GetUInt16(i, "level", 0, out cfg.m_wlevel);
					oTable.GetUtf16String(i, "allTitles", "" , out cfg.m_strallTitles);
					oTable.GetUInt32(i, "allDropIDs", 0, out cfg.m_dwallDropIDs);
					element.m_oCfg.Add(cfg);
				}


                // Records this row's key, so the next row can tell a new type from a continuation.
                lastID = element.m_dwtype;
            }

            m_bRealLoad = true;
            return true;            
        }
    }

    /// <summary>
    /// When bRealLoad is false, nothing is read and the call always succeeds; loading happens on
    /// first access. bIsTabFile defaults to true.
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
    /// Works only when the source is a tab file. It loads that file if needed and writes
    /// m_strRealFileName plus ".bytes" in the layout that HasTableAbstract selects.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
            return false;
        
        if (!HasTableAbstract)
        {
            COctetsStream OS = m_oTableMgr.os;
            OS.Clear();
            OS.Marshal(m_oMapCfg);
            FileStream FS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            FS.Write(OS.Data(), 0, (int)OS.Size());
            FS.Flush();
            FS.Close();
        }
        else
        {
            MongoliaLevelRewardsAbstract oTableAbstract = new MongoliaLevelRewardsAbstract();
            COctetsStream OS_CACHE = m_oTableMgr.os;
            OS_CACHE.Clear();
            FileStream FS = null;
            // Marshals each record as key then value into the shared stream. The offset and size
            // of each record are measured from the start of that data block.
            foreach (KeyValuePair<uint, MongoliaRewards> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = OS_CACHE.Size();
                OS_CACHE.Marshal(pair.Key);
                OS_CACHE.Marshal(pair.Value);
                oInfo.m_dwSize = OS_CACHE.Size() - oInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oInfo;
            }
            {
                // A separate stream builds the header, so the record block in the shared stream
                // stays intact until it is appended.
                COctetsStream OS = new COctetsStream();
                {
                    uint dwCount = 0;
                    // The first placeholder becomes the header size, and the second, at nBegin,
                    // becomes the data start offset.
                    OS.Marshal(dwCount);
                    {
                        uint nBegin = OS.Size();
                        OS.Marshal(dwCount);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            OS.Marshal(pair.Key);
                            OS.Marshal(pair.Value.m_dwOffset);
                            OS.Marshal(pair.Value.m_dwSize);
                        }
                        // The header size counts the bytes after the first field, matching the
                        // reader, which reads those bytes starting at position 4.
                        OS.Set(nBegin - 4, OS.Size() - nBegin);
                        // The data start offset equals the full header length, because the record
                        // block is appended right after it.
                        OS.Set(nBegin, OS.Size());
                        OS.PushBack(OS_CACHE.Data(), OS_CACHE.Size());
                        FS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        FS.Write(OS.Data(), 0, (int)OS.Size());
                        FS.Flush();
                        FS.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record first. Otherwise, in non-indexed or tab mode it performs the full
    /// load, and in indexed mode it loads the index and reads only this key's record. It returns
    /// null for an unknown key or when loading fails.
    /// </summary>
    public MongoliaRewards GetMongoliaRewards(uint key)
	{
        MongoliaRewards oRes;
        if (m_oMapCfg.TryGetValue(key, out oRes))
        {
            if (oRes != null)
                return oRes;
        }

        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
                return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }

        oRes = null;
        m_oMapCfg.TryGetValue(key, out oRes);
        return oRes;
	}
	
	/// <summary>
	/// Looks only in the in-memory map and never triggers loading. The tab parser uses it to detect
	/// duplicates.
	/// </summary>
	MongoliaRewards _GetMongoliaRewards(uint key)
	{
        MongoliaRewards oRes;
        if (!m_oMapCfg.TryGetValue(key, out oRes))
        {
            return null;
        }
        return oRes;
	}
    
    /// <summary>
    /// Forces a full load, even in indexed mode, so the returned map holds every record.
    /// </summary>
    public SortedDictionary<uint, MongoliaRewards> GetAllMongoliaRewards()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the index, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record's bytes from the open m_oFileStream at the data start offset plus the
    /// record offset. It decodes the key and value and adds them to the map. It returns true at
    /// once if the key is already cached, and false if the index is missing or lacks the key.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
        {
            return false;
        }

        try
        {            
            COctetsStream OS = m_oTableMgr.os;
            OS.Clear();
            OS.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), OS.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            MongoliaRewards val = new MongoliaRewards();							
            // The key is decoded from the record itself, which overwrites the oKey argument.
            OS.UnMarshal(ref oKey);
            OS.UnMarshal(val);
            m_oMapCfg.Add(oKey, val);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
	
    /// <summary>
    /// Parses the index at most once. It needs HasTableAbstract to be set and a binary source. On
    /// success m_oFileStream stays open for later per-key reads.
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
            COctetsStream OS = m_oTableMgr.os;
            OS.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;

            UInt32 dwPos = 0;
            MongoliaLevelRewardsAbstract oTableAbstract = new MongoliaLevelRewardsAbstract();            
            OS.Clear();
            OS.Resize(4);
            // The first four bytes give the size of the header that follows them.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, OS.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            dwPos += 4;
            UInt32 dwHeadDataSize = 0;
            OS.UnMarshal(ref dwHeadDataSize);
            OS.Clear();
            OS.Resize(dwHeadDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, OS.Data(), 0, (int)dwHeadDataSize) != dwHeadDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // After the data start offset, the header holds key, offset and size triples until the
            // end of the stream. A repeated key makes Add throw, so the load fails.
            OS.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!OS.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                OS.UnMarshal(ref dwKey);
                OS.UnMarshal(ref oOffsetInfo.m_dwOffset);
                OS.UnMarshal(ref oOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
            }
            // Assigned only after the whole header parses, so a failed attempt leaves the index
            // null and a later call retries.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream kept open for indexed reads. Records already loaded stay in memory.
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
	/// Stays null until the index has been parsed.
	/// </summary>
	public MongoliaLevelRewardsAbstract TableAbstract
	{
        get { return m_oTableAbstract; }
    }
}
