/*
 * Loads a table of NeidanTaskCfg records keyed by a uint from one of three sources and caches them
 * in a sorted map. A tab-separated text file is parsed row by row, and CreateOctetsFile can turn
 * it into a binary ".bytes" file. A binary file is either one marshalled map or, when the static
 * HasTableAbstract switch is on, an index header followed by records, so that single keys can be
 * read on demand through a file stream kept open between calls. Load only stores settings;
 * RealLoad, GetNeidanTaskCfg, GetAllNeidanTaskCfg and GetCount load lazily on first use, each
 * trying the given name first and then a name carrying the manager's suffix. All byte work goes
 * through the manager's shared stream, which each step clears before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class NeidanTaskTable
{ 
    private CTableMgr		m_oTableMgr;

    /// <summary>
    /// Name passed to Load; also the base from which the suffixed fallback name is built.
    /// </summary>
    private string 			m_strFileName;
    /// <summary>
    /// CreateOctetsFile writes its output to this name with ".bytes" appended.
    /// </summary>
    private string 			m_strRealFileName;      //真正加载的文件名
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad then returns true at once, so the file
    /// is never read twice.
    /// </summary>
    private bool 			m_bRealLoad;
    private bool 			m_bIsTabFile;
    private IFileReader 	m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for the per-key reads of _ReadLoadByKey;
    /// released by UnInit.
    /// </summary>
    private FileStream 		m_oFileStream;

    /// <summary>
    /// Cache of loaded records, sorted so that both binary layouts are written in ascending key
    /// order.
    /// </summary>
    private SortedDictionary <uint, NeidanTaskCfg> m_oMapCfg = new SortedDictionary<uint, NeidanTaskCfg>();
    /// <summary>
    /// Index of an indexed binary file; null until _RealLoadTableAbstract succeeds, after which
    /// that method returns true without reading again.
    /// </summary>
    private NeidanTaskTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so one setting governs every instance: it selects the binary layout both when
    /// reading and when CreateOctetsFile writes.
    /// </summary>
    public static bool HasTableAbstract = false;

    #region Private Function

    /// <summary>
    /// Loads only the index, trying the name as given and then the suffixed name, and records
    /// whichever succeeded in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strLoadName = "";
            // The fallback name inserts "_" and the suffix before the extension, skipping over a
            // trailing "bytes" extension: with suffix S, "a.txt.bytes" becomes "a_S.txt.bytes",
            // "a.txt" becomes "a_S.txt" and "a" becomes "a_S".
            int dotPos = m_strFileName.LastIndexOf('.');
            if (dotPos >= 0)
            {
                if (m_strFileName.Substring(dotPos + 1) == "bytes")
                {
                    int nLastDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                    if (nLastDotPos >= 0)
                    {
                        dotPos = nLastDotPos;
                    }
                }

                strLoadName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
            }
            else
            {
                strLoadName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strLoadName))
            {
                m_strRealFileName = strLoadName;
                return true;
            }
        }

        return false;
    }

    #endregion

    #region public Function

    /// <summary>
    /// Loads the whole table with the same two-name fallback as _LoadTableAbstract; the name kept
    /// is the one whose load succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strLoadName = "";
            int dotPos = m_strFileName.LastIndexOf('.');
            if (dotPos >= 0)
            {
                if (m_strFileName.Substring(dotPos + 1) == "bytes")
                {
                    int nLastDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                    if (nLastDotPos >= 0)
                    {
                        dotPos = nLastDotPos;
                    }
                }

                strLoadName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
            }
            else
            {
                strLoadName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strLoadName))
            {
                m_strRealFileName = strLoadName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appends one line for this table, but writes nothing until the index has been loaded; in
    /// index mode, Total (index entries) against Loaded (cached records) shows how many records
    /// have been read on demand.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if(m_oTableAbstract == null)
            return;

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
    /// Loads every record from strFileName in the format chosen by m_bIsTabFile and
    /// HasTableAbstract; an empty name fails before any read.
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
                // Without an index the whole file is one marshalled map, unmarshalled straight
                // into the cache.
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
				catch(Exception)
				{
                    CLogProcessor.Instance().LOG_CRI("NeidanTaskTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
            }
            else
            {
                try
                {
                    // With an index, the header is read first so that m_dwBeginDataOffset says
                    // where the records start; everything after it is then read in one call.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Example: a 1000-byte file with a 40-byte header leaves 960 bytes of records.
                    uint dwDataSize = (uint) m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int) m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0,
                        (int) dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("NeidanTaskTableRoleTable::_RealLoad, Load file '{0}' fail",
                            strFileName);
                        return false;
                    }

                    // Records are (key, cfg) pairs stored back to back; a key already in the
                    // cache, such as one read on demand earlier, keeps its existing record.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        NeidanTaskCfg oNeidanTaskCfg = new NeidanTaskCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oNeidanTaskCfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                            m_oMapCfg.Add(dwKey,oNeidanTaskCfg);
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance()
                        .LOG_CRI("NeidanTaskTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is not needed for reads once every record is cached.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;

            return true;
        }
        // 是tab文件
        else
        {
            // Null or empty text counts as a failed load.
            string strText = m_pFileReader.ReadFile(strFileName);
            if (strText == null || strText.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(strText))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

			// Key of the record that the previous row belonged to.
			uint backTaskId = 0;
			int i;
            for (i = 0; i < oTabFile.GetRowCount(); ++i)
            {
                string taskstr;
                UInt32 neidanid;

                // The cell is read as a string to tell an empty cell from a zero, then read again
                // as a number.
                oTabFile.GetUtf16StringWithoutEmpty(i, "NeidanID", "", out taskstr);

                neidanid = 0;
                oTabFile.GetUInt32(i, "NeidanID", 0, out neidanid);


                // An empty key in the first row is taken as an empty table: the load succeeds and
                // later rows are never read.
                if (taskstr == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                NeidanTaskCfg oNeidanTaskCfg = null;
                // A row opens a new record when its key is non-empty and differs from the previous
                // row's, or when it is the first row; other rows add to the previous record.
                // Example: keys 5, empty, 5, 7 give record 5 from three rows plus record 7, while
                // a later 5 after the 7 fails as a duplicate.
                if ((taskstr != "" && backTaskId != neidanid )||i == 0)
                {

                    oNeidanTaskCfg = _GetNeidanTaskCfg(neidanid);
                    if (oNeidanTaskCfg != null)
                    {
                        // Row i is reported as line i+3.
                        CLogProcessor.Instance()
                            .LOG_CRI("NeidanTaskTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3),
                                neidanid);
                        return false;
                    }
                    oNeidanTaskCfg = new NeidanTaskCfg();
                    oNeidanTaskCfg.m_dwNeidanID = neidanid;

                    m_oMapCfg[oNeidanTaskCfg.m_dwNeidanID] = oNeidanTaskCfg;
                }
                else
                {
                    neidanid = backTaskId;
                }

                oNeidanTaskCfg = _GetNeidanTaskCfg(neidanid);
                #region 解析
                bool haveProp = false;
                UInt32 buffid = 0;


                // Each row may add one NeedTask pair: the first column is the map key and the
                // second its value, and a repeated first value overwrites the earlier one within
                // the record.
                oTabFile.GetUtf16StringWithoutEmpty(i, "NeedTask.first", "", out taskstr);
                haveProp = taskstr != "";
                if (haveProp)
                {
                    oTabFile.GetUInt32(i, "NeedTask.first", 0, out buffid);
                    UInt16 buffLv = 0;
                    oTabFile.GetUInt16(i, "NeedTask.second", 0, out buffLv);

                    oNeidanTaskCfg.m_oNeedTask[buffid] = buffLv;
                }
                #endregion
                backTaskId = oNeidanTaskCfg.m_dwNeidanID;
            }

            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// Must precede every other call, since they all use the manager and the reader stored here;
    /// with bRealLoad false nothing is read until first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName,  bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return ((!bRealLoad) || RealLoad());
    }
    
    /// <summary>
    /// Converts a loaded text table into m_strRealFileName + ".bytes", replacing any existing file;
    /// a binary source returns false. HasTableAbstract decides which layout is written.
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
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create,
                FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int) os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            NeidanTaskTableAbstract oTableAbstract = new NeidanTaskTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();
			FileStream fileStream = null;
			
            // Records are marshalled back to back, and each index entry holds the record's offset
            // from the start of this data block and its byte length.
            foreach (KeyValuePair<uint, NeidanTaskCfg> kvp in m_oMapCfg)
            {
				TableAbstractOffsetInfo sTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				
				sTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                sTableAbstractOffsetInfo.m_dwSize = os.Size() - sTableAbstractOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = sTableAbstractOffsetInfo;
            }
			
			//TableAbstract
			{
				// The header starts with a placeholder length prefix and a placeholder data
				// offset, both patched once the index entries are written.
				COctetsStream osAll = new COctetsStream();
				{
					uint dwBeginOffset = 0;
					
					osAll.Marshal(dwBeginOffset);
				}
				
				{
					//需要跳过的位置
					uint dwBeginOffset = osAll.Size();
					osAll.Marshal(dwBeginOffset);
					foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						osAll.Marshal(kvp.Key);
						osAll.Marshal(kvp.Value.m_dwOffset);
						osAll.Marshal(kvp.Value.m_dwSize);
					}
					// The prefix at 0 gets the byte count that follows it, and the next field gets
					// the total header size, which is where the records start. Example: a 40-byte
					// header stores 36 and 40, which is what _RealLoadTableAbstract reads back.
					osAll.Set(dwBeginOffset - 4, osAll.Size() - dwBeginOffset);
					osAll.Set(dwBeginOffset, osAll.Size());
					
					osAll.PushBack(os.Data(), os.Size());
					fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create,
						FileAccess.Write);
					fileStream.Write(osAll.Data(), 0, (int) osAll.Size());
					fileStream.Flush();
					fileStream.Close();
				}
			}
        }

        return true;
    }

    /// <summary>
    /// Returns the cached record, otherwise loads it: a full load when there is no index or the
    /// source is text, otherwise the index and only this key's record. Returns null when the key is
    /// absent or loading fails.
    /// </summary>
    public NeidanTaskCfg GetNeidanTaskCfg(uint key)
    {
        NeidanTaskCfg oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
        }
        else if (!HasTableAbstract || m_bIsTabFile)
        {
            // 加载全表
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // 加载抽象文件
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }

            // Its result is not checked; the second lookup below decides what is returned.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oCfg = null;
        // 再查一次
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Plain cache lookup that never triggers a load; the text parser uses it to detect duplicate
    /// keys.
    /// </summary>
    private NeidanTaskCfg _GetNeidanTaskCfg(uint key)
    {
        NeidanTaskCfg oMapCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oMapCfg))
        {
            return null;
        }

        return oMapCfg;
    }

    /// <summary>
    /// Returns the live cache itself after a full load, or null if loading fails.
    /// </summary>
    public SortedDictionary<uint, NeidanTaskCfg> GetAllNeidanTaskCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }
    
    /// <summary>
    /// In index mode this counts index entries without reading any record; otherwise it forces a
    /// full load. A failure returns 0, the same as an empty table.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }

            return (UInt32)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    /// <summary>
    /// True only after a full load; records read one at a time on demand leave it false.
    /// </summary>
    public bool HasRealLoad
    {
        get {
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
    /// Reads one record through the open stream at m_dwBeginDataOffset plus the entry's offset; the
    /// index must already be loaded, and a key already cached returns true at once.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if(m_oTableAbstract == null)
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset),
                os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize)
                != (uint)oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanTaskTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            NeidanTaskCfg oNeidanTaskCfg = new NeidanTaskCfg();
            // The key is read back from the record itself and overwrites oKey; Add throws on a key
            // already cached, and the catch logs that and returns false.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oNeidanTaskCfg);
            m_oMapCfg.Add(oKey, oNeidanTaskCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance()
                .LOG_CRI("NeidanTaskTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath,
                    oKey);
            return false;
        }

        return true;

    }
    
    /// <summary>
    /// Opens the file and reads its index, reusing an index already loaded; it fails without
    /// reading when the switch is off, the source is text, or the name is empty.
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

            uint dwBeginOffset = 0;

            NeidanTaskTableAbstract oTableAbstract = new NeidanTaskTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header, which is then read
            // whole and parsed.
            if (m_pFileReader.ReadFile(m_oFileStream, (int) dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanTaskTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwLen = 0;
            os.UnMarshal(ref dwLen);
            os.Clear();
            os.Resize(dwLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int) dwBeginOffset + 4, os.Data(), 0, (int) dwLen) != dwLen)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanTaskTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The data offset comes first, then (key, offset, size) triples until the header ends.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt32 dwKey = 0;
                TableAbstractOffsetInfo sTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref sTableAbstractOffsetInfo.m_dwOffset);
                os.UnMarshal(ref sTableAbstractOffsetInfo.m_dwSize);

                // Add throws on a repeated key, so a header with duplicates fails through the
                // catch.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, sTableAbstractOffsetInfo);

            }
			
            // Assigned only after the whole header parses, so after a failure the index stays null
            // and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanTaskTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
		
        return true;
    }
    
    #endregion


    #region 析构处理
    /// <summary>
    /// Releases the stream kept for on-demand reads and clears the field, so a second call does
    /// nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    #endregion


    #region 属性

    public NeidanTaskTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    #endregion


  /// <summary>
  /// Parsed header of an indexed binary file.
  /// </summary>
  public class NeidanTaskTableAbstract
    {
        /// <summary>
        /// Absolute file position where the records begin, equal to the total size of the header.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;
        
        /// <summary>
        /// Maps each key to its record's offset, counted from m_dwBeginDataOffset, and its byte
        /// length.
        /// </summary>
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo =
            new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
