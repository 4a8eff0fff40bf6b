/*
 * Loads a festival task table keyed by a uint ID and caches each FestivalTask row in a sorted map.
 * The source is either a tab-separated text file or a binary octets file. The static
 * HasTableAbstract flag picks one of two binary layouts: a single marshaled map, or an index
 * header (key to offset and size) followed by concatenated key/row records, which lets rows be
 * read one key at a time. Load only records the manager, reader and file name. The accessors then
 * trigger a full RealLoad or an index load on demand. If the given name fails, a variant with the
 * manager's suffix inserted before the extension is tried. In index mode the file stream stays
 * open for per-key reads until UnInit closes it, and the manager's shared COctetsStream is the
 * scratch buffer for every read and write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

//节日任务表
public class FestivalTaskTable
{
    /// <summary>
    /// Index of the binary layout: m_dwBeginDataOffset is the file position where record data
    /// starts, and each key maps to its record's offset (relative to that start) and byte size.
    /// </summary>
    public class FestivalTaskTableAbstract
    {
        public UInt32                               m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo>       m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Supplies the shared scratch stream os and the file-name suffix used for the fallback name.
    /// </summary>
    private CTableMgr					m_oTableMgr;
    private string						m_strFileName;
    /// <summary>
    /// Name that actually loaded, original or suffixed; CreateOctetsFile appends ".bytes" to it for
    /// output.
    /// </summary>
    private string						m_strRealFileName;
    /// <summary>
    /// Once set, _RealLoad returns true at once without rereading.
    /// </summary>
    private bool						m_bRealLoad				= false;
    private bool						m_bIsTabFile			= false;
    private IFileReader					m_pFileReader			= null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and read at absolute offsets by _RealLoad and
    /// _ReadLoadByKey.
    /// </summary>
    private FileStream					m_oFileStream			= null;
    private FestivalTaskTableAbstract m_oTableAbstract         = null;

    /// <summary>
    /// Rows loaded so far; in index mode it grows one key at a time.
    /// </summary>
    private SortedDictionary<uint, FestivalTask>	m_oMapCfg	= new SortedDictionary<uint, FestivalTask>();

    /// <summary>
    /// Static, so every instance shares it; it selects the binary layout for both reading and
    /// writing.
    /// </summary>
    public static bool HasTableAbstract = false ;

    /// <summary>
    /// Same name fallback as RealLoad, but it loads only the index. Example with suffix "x":
    /// "festival.tab.bytes" ends in "bytes", so the previous '.' at position 8 is used, giving
    /// "festival_x.tab.bytes".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileNameEx = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (n >= 0)
                {
                    nIndex = n;
                }
            }
            strFileNameEx = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(nIndex);
        }
        else
        {
            // A name with no '.' just gets the suffix appended: "festival" becomes "festival_x".
            strFileNameEx = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileNameEx))
        {
            m_strRealFileName = strFileNameEx;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the configured name, then the suffixed variant, through _RealLoad, and records
    /// whichever succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileNameEx = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int n = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (n >= 0)
                {
                    nIndex = n;
                }
            }
            strFileNameEx = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(nIndex);
        }
        else
        {
            strFileNameEx = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileNameEx))
        {
            m_strRealFileName = strFileNameEx;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing until the index is loaded; Total is the index's key count and Loaded is the
    /// number of rows cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if(m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count +
                " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Three paths: a plain binary file unmarshals the whole map at once; an indexed binary file
    /// loads the header and then decodes every key/row record after it; a tab file is parsed row by
    /// row. An empty name fails.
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
                // The manager's stream is shared scratch state, so it is cleared before each use.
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
                    CLogProcessor.Instance().LOG_CRI(
                        "FestivalTaskTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data. Example: a 1000-byte file whose
                    // data begins at 240 gives 760 bytes read from offset 240.
                    UInt32 dwLen = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwLen);
                    if (dwLen != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,
                        os.Data(), 0, (int)dwLen))
                    {
                        CLogProcessor.Instance().LOG_CRI(
                            "FestivalTaskTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are consecutive key/row pairs decoded until the stream is exhausted.
                    while (!os.eos())
                    {
                        UInt32 oKey = 0;
                        FestivalTask oCfg = new FestivalTask();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);
                        // Rows already cached by _ReadLoadByKey are kept; Add would throw on a
                        // duplicate key.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI(
                        "FestivalTaskTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // After a full load, no per-key reads are needed, so the stream is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Tab-file path: an empty or unreadable file counts as failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Holds the ID of the record being built, so continuation rows (empty ID or the same ID as
        // the previous row) fold into it.
        UInt32 dwIDLast = 0;
		for(int i = 0; i < oTxtTabFile.GetRowCount(); i++)
		{
			string strTempID;
			// The ID is read once as a string to detect an empty cell and again as a number for
			// the key.
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strTempID);
			UInt32 dwIDTemp = 0;
			oTxtTabFile.GetUInt32(i, "ID", 0, out dwIDTemp);
			// An empty ID in the first row means the table has no records; it still counts as a
			// successful load.
			if(strTempID == "" && i == 0)
			{
                m_bRealLoad = true;
				return true;
			}
			FestivalTask oCfg = null;
			// A new record starts on the first row or when a non-empty ID differs from the
			// previous one. Example: IDs 5, "", 5, 7 give row 0 creating 5, rows 1 and 2
			// continuing 5, and row 3 creating 7.
			if((strTempID != "" && dwIDLast != dwIDTemp) || i == 0)
			{
				if(_GetFestivalTask(dwIDTemp) != null)
				{
					// The logged line number is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("FestivalTaskTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwIDTemp);
					return false;
				}
				oCfg = new FestivalTask();
				oCfg.m_dwID = dwIDTemp;
				oTxtTabFile.GetUtf16String(i, "OpenDate", "", out oCfg.m_strOpenDate);
				oTxtTabFile.GetUtf16String(i, "CloseDate", "", out oCfg.m_strCloseDate);
				
				string strTempTaskIDs;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "TaskIDs", "", out strTempTaskIDs);
				// TaskIDs holds '|'-separated values parsed into m_oTaskIDs; a parse failure
				// aborts the whole load.
				if ( !StringUtility.ToArray(strTempTaskIDs, '|', oCfg.m_oTaskIDs) )
				{
				    CLogProcessor.Instance().LOG_CRI("FestivalTaskTable::Load, Column name 'TaskIDs' is error in Row {0}!", i + 3);
				    return false;
				}
				
				m_oMapCfg[oCfg.m_dwID] = oCfg;
			}
			else
			{
				// Continuation rows keep the current record's ID, and none of their columns are
				// stored.
				dwIDTemp = dwIDLast;
			}
			oCfg = _GetFestivalTask(dwIDTemp);
			dwIDLast = oCfg.m_dwID;
		}
		m_bRealLoad = true;
        return true;
    }
	
	/// <summary>
	/// Only stores its dependencies; with bRealLoad false nothing is read until an accessor needs
	/// data. Sources default to tab files.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return (!bRealLoad || RealLoad());
    }

    /// <summary>
    /// Converts a loaded tab source to binary at the real file name plus ".bytes"; returns false
    /// for binary sources.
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
            FileStream pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile.Write(os.Data(), 0, (int)os.Size());
            pFile.Flush();
            pFile.Close();
        }
        else
        {
            // Index layout: records are first marshaled into os with each one's offset and size
            // noted, then the header is built in osEx and the records are appended after it.
            FestivalTaskTableAbstract oTableAbstract = new FestivalTaskTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream pFile = null;
            foreach (KeyValuePair<uint, FestivalTask> oItem in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of record data, not to the file.
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(oItem.Key);
                os.Marshal(oItem.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oItem.Key] = oOffsetInfo;
            }
            {
                // Header layout is [length][data start][key, offset, size]..., and the first two
                // values are written as placeholders and patched afterward.
                COctetsStream osEx = new COctetsStream();
                UInt32 dwMapSizePos = 0;
                osEx.Marshal(dwMapSizePos);
                {
                    UInt32 dwMapPos = osEx.Size();
                    osEx.Marshal(dwMapSizePos);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> oItem in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osEx.Marshal(oItem.Key);
                        osEx.Marshal(oItem.Value.m_dwOffset);
                        osEx.Marshal(oItem.Value.m_dwSize);
                    }
                    // With 4-byte integers, as the reader assumes, and two entries: dwMapPos is 4
                    // and the size is 8+24=32, so the first value becomes 28 (bytes the reader
                    // loads after it) and the second becomes 32 (where data begins).
                    osEx.Set(dwMapPos - 4, osEx.Size() - dwMapPos);
                    osEx.Set(dwMapPos, osEx.Size());
                    // Records follow the header directly, so data start plus record offset gives
                    // the file position.
                    osEx.PushBack(os.Data(), os.Size());
                    pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    pFile.Write(osEx.Data(), 0, (int)osEx.Size());
                    pFile.Flush();
                    pFile.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached row if present. Otherwise the full-load modes load the entire table, while
    /// index mode loads the index and reads only this key's record. Returns null if the key is
    /// absent or loading fails.
    /// </summary>
    public FestivalTask GetFestivalTask(UInt32 key)
    {
        FestivalTask oCfg = null;

        // A cached null value is treated as a miss.
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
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
            TableAbstractOffsetInfo oInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            // Its result is ignored; the lookup below simply yields null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading; the tab parser uses it to detect duplicate
    /// keys and fetch the current record.
    /// </summary>
    private FestivalTask _GetFestivalTask(UInt32 key)
    {
        FestivalTask oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

	/// <summary>
	/// Returns the internal map itself, so changes made by callers affect the cache. In index mode
	/// this reads every record.
	/// </summary>
	public SortedDictionary<uint, FestivalTask> GetAllFestivalTask()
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
	/// Index mode counts index entries without reading any records.
	/// </summary>
	public UInt32 GetCount()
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
    /// Reads one record at data start plus record offset. Example: data start 32, offset 40, size
    /// 20 reads 20 bytes at file position 72. The record holds the key and then the row.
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
        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (oInfo.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize))
            {
                CLogProcessor.Instance().LOG_CRI(
                    "FestivalTaskTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            FestivalTask oCfg = new FestivalTask();
            // The key stored in the record overwrites the parameter, and the row is cached under
            // that key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI(
                "FestivalTaskTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads a 4-byte length, then that many bytes holding the data start offset and
    /// key/offset/size triples until the end. Once an index exists it returns true for any path.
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
        // Tab sources never have an index.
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
            // The stream stays open after success for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            UInt32 dwOffset = 0;
            FestivalTaskTableAbstract oTableAbstract = new FestivalTaskTableAbstract();
            {// map的尺寸
                os.Clear();
                os.Resize(4);
                if (4 != m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4))
                {
                    CLogProcessor.Instance().LOG_CRI(
                        "FestivalTaskTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                UInt32 dwLen = 0;
                os.UnMarshal(ref dwLen);
                // map
                os.Clear();
                os.Resize(dwLen);
                if (dwLen != m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwLen))
                {
                    CLogProcessor.Instance().LOG_CRI(
                        "FestivalTaskTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }
                os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                while (!os.eos())
                {
                    UInt32 oKeyEx = 0;
                    TableAbstractOffsetInfo oItem = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref oKeyEx);
                    os.UnMarshal(ref oItem.m_dwOffset);
                    os.UnMarshal(ref oItem.m_dwSize);
                    // A duplicate key in the index throws, and the catch turns that into a failed
                    // load.
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(oKeyEx, oItem);
                }
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI(
                "FestivalTaskTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream through the reader; this matters after per-key use, since only a full
    /// load closes it.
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
    /// Null until an index has been loaded.
    /// </summary>
    public FestivalTaskTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
