/*
 * Loads reward configs keyed by an unsigned count into a sorted map, from either a tab-separated
 * text file or a binary octets file, and can write the loaded map back out as a binary ".bytes"
 * file. Load only stores the manager, reader, file name and format. RealLoad and the lazy getters
 * then fill the map, trying the given name first and then a variant with the manager's suffix
 * inserted. When the static HasTableAbstract flag is set and the source is binary, a header of
 * key-to-offset entries is read first, and single records are then read on demand through a file
 * stream left open until UnInit. All decoding shares the manager's octets stream, which each step
 * clears before use.
 */
using System;
using System.IO;
using System.Text;
using OBBENOR;
using System.Collections.Generic;

public class CrazyOpenBoxGlobalRewardTable
{
    /// <summary>
    /// Kept sorted by key, so CreateOctetsFile writes records in ascending key order and their
    /// header offsets ascend with the key.
    /// </summary>
    private SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg> m_oMapCfg = new SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg>();   // ID  -> Cfg
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;

    /// <summary>
    /// True selects text parsing; every binary read path and the header loader bail out when it is
    /// true, and CreateOctetsFile only runs when it is true.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and used by both the bulk binary read and per-key reads; it
    /// is closed after a bulk read, or through the reader by UnInit.
    /// </summary>
    private FileStream m_oFileStream;
    private CrazyOpenBoxGlobalRewardTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Parsed header of the indexed binary file: m_dwBeginDataOffset is the absolute file position
    /// where record data starts, and each map entry gives a record's offset from that position and
    /// its byte length.
    /// </summary>
    public class CrazyOpenBoxGlobalRewardTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Reads the header under the configured name, or else under the suffixed name;
    /// m_strRealFileName records whichever name worked so later per-key reads and CreateOctetsFile
    /// use the same file.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strSuffix = "";
        int nLast = m_strFileName.LastIndexOf('.');
        if (nLast >= 0)
        {
            if (m_strFileName.Substring(nLast + 1) == "bytes")
            {
                int nLast2 = m_strFileName.Substring(0, nLast).LastIndexOf('.');
                if (nLast2 >= 0)
                {
                    nLast = nLast2;
                }
            }
            // Example with suffix "en": "reward.txt.bytes" has its last dot before "bytes", so the
            // cut moves back to the dot before "txt", giving "reward_en.txt.bytes"; "reward.txt"
            // gives "reward_en.txt".
            strSuffix = m_strFileName.Substring(0, nLast) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLast);
        }
        else
        {
            strSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strSuffix))
        {
            m_strRealFileName = strSuffix;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but for a full load; a second call returns true at
    /// once because _RealLoad checks m_bRealLoad first.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strSuffix = "";
        int nLast = m_strFileName.LastIndexOf('.');
        if (nLast >= 0)
        {
            if (m_strFileName.Substring(nLast + 1) == "bytes")
            {
                int nLast2 = m_strFileName.Substring(0, nLast).LastIndexOf('.');
                if (nLast2 >= 0)
                {
                    nLast = nLast2;
                }
            }
            strSuffix = m_strFileName.Substring(0, nLast) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLast);
        }
        else
        {
            strSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strSuffix))
        {
            m_strRealFileName = strSuffix;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes nothing until a header has been read; with the indexed layout it reports header keys
    /// (Total) against records already in memory (Loaded).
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
    /// Fills the whole map by one of three paths: whole-file unmarshal for plain binary, sequential
    /// record reads after the header for indexed binary, or row parsing for text. Only success sets
    /// m_bRealLoad.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == "")
            return false;

        if (m_bIsTabFile == false)
        {
            if (!HasTableAbstract)
            {
                // Plain binary: the entire file is one marshalled map, decoded straight into
                // m_oMapCfg.
                COctetsStream os_ = m_oTableMgr.os;
                os_.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os_))
                    return false;
                try
                {
                    os_.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header gives the data start; if a lazy lookup already read it, this
                    // returns true without reopening the file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os_ = m_oTableMgr.os;
                    os_.Clear();
                    // Everything after the header is the data region, read in one block and
                    // decoded as repeated key-then-config pairs, matching the order
                    // CreateOctetsFile marshals them.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os_.Clear();
                    os_.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os_.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os_.eos())
                    {
                        uint dwKey = 0;
                        CrazyOpenBoxGlobalRewardCfg pCfg = new CrazyOpenBoxGlobalRewardCfg();

                        os_.UnMarshal(ref dwKey);
                        os_.UnMarshal(pCfg);

                        // Records already in the map, such as ones fetched earlier by
                        // _ReadLoadByKey, are kept as they are and a repeat key is not an error.
                        if (m_oMapCfg.ContainsKey(dwKey) == false)
                        {
                            m_oMapCfg.Add(dwKey, pCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: a null or empty file fails the load.
        string byteTemp = m_pFileReader.ReadFile(strFileName);
        if(byteTemp == null || byteTemp.Equals(String.Empty) || byteTemp.Length <= 0)
        {
            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (oTxtTabFile.LoadContent(byteTemp) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record the previous row belonged to, used to tell a new record from a
        // continuation row.
        uint dwLastKey = 0;

        int i;
        for(i=0;i < oTxtTabFile.GetRowCount();i ++)
        {
            string temp;
            uint result;

            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "OpenBoxCount", "", out temp);
            oTxtTabFile.GetUInt32(i, "OpenBoxCount", 0, out result);

            // An empty OpenBoxCount in the first row means an empty table; loading succeeds with
            // nothing added.
            if(temp == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            CrazyOpenBoxGlobalRewardCfg pCfg = null;

            // A row starts a new record when it has a count that differs from the previous key, or
            // when it is the first row. Rows with an empty or repeated count create nothing.
            // Example: counts 5, 5, empty, 8 give records 5 and 8, while 5, 8, 5 fails on the
            // third row as a duplicate.
            if((temp != "" && dwLastKey != result)|| i == 0)
            {
                if(_GetCrazyOpenBoxGlobalRewardCfg(result) != null)
                {
                    // The logged line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, result);
                    return false;
                }

                pCfg = new CrazyOpenBoxGlobalRewardCfg();

                pCfg.m_dwOpenBoxCount = result;
                oTxtTabFile.GetInt32(i, "DropID", 0, out pCfg.m_nDropID);

                m_oMapCfg[pCfg.m_dwOpenBoxCount] = pCfg;
            }
            else
            {
                // Continuation rows carry the previous key forward so dwLastKey stays unchanged.
                result = dwLastKey;
            }
            pCfg = _GetCrazyOpenBoxGlobalRewardCfg(result);

            dwLastKey = pCfg.m_dwOpenBoxCount;
        }

        m_bRealLoad = true;
        return true;
    }

    // 初始化
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false nothing is read here; the getters load on first use.
        return (bRealLoad == false) ? true : RealLoad();
    }

    /// <summary>
    /// Converts a text-sourced table into a binary file named m_strRealFileName plus ".bytes",
    /// loading the text first if needed. The layout is a single marshalled map, or an indexed
    /// header plus data when HasTableAbstract is set.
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


        if (!HasTableAbstract)
        {
            COctetsStream os_ = m_oTableMgr.os;
            os_.Clear();
            os_.Marshal(m_oMapCfg);

            FileStream file_ = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file_.Write(os_.Data(), 0, (int)os_.Size());
            file_.Flush();
            file_.Close();
        }
        else
        {
            CrazyOpenBoxGlobalRewardTableAbstract oTableAbstract = new CrazyOpenBoxGlobalRewardTableAbstract();

            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();

            FileStream fileData = null;

            foreach (var kp in m_oMapCfg)
            {
                TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are measured from the start of the data region, not the file; the size
                // covers both the key and the config, which is the block _ReadLoadByKey reads
                // back.
                pOffsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(kp.Key);
                osData.Marshal(kp.Value);
                pOffsetInfo.m_dwSize = osData.Size() - pOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[kp.Key] = pOffsetInfo;
            }
            {
                COctetsStream osHeader = new COctetsStream();
                {
                    uint dwTempLength = 0;
                    // First placeholder, later set to the length of the rest of the header; its
                    // size becomes dwHeaderLength_, which the reader assumes is 4.
                    osHeader.Marshal(dwTempLength);
                    uint dwHeaderLength_ = osHeader.Size();
                    // Second placeholder, later set to the total header size, which is the
                    // absolute start of the data.
                    osHeader.Marshal(dwTempLength);
                    foreach (var kp in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osHeader.Marshal(kp.Key);
                        osHeader.Marshal(kp.Value.m_dwOffset);
                        osHeader.Marshal(kp.Value.m_dwSize);
                    }
                    // Example with two entries of 12 bytes each: the rest of the header is 4 + 24
                    // = 28, the total is 32, and data begins at byte 32, which is where the reader
                    // seeks.
                    osHeader.Set(dwHeaderLength_ - 4, osHeader.Size() - dwHeaderLength_);
                    osHeader.Set(dwHeaderLength_, osHeader.Size());
                    // Record data follows the header directly, so header offsets plus
                    // m_dwBeginDataOffset give absolute file positions.
                    osHeader.PushBack(osData.Data(), osData.Size());

                    fileData = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fileData.Write(osHeader.Data(), 0, (int)osHeader.Size());
                    fileData.Flush();
                    fileData.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached record if present. In indexed binary mode it reads the header once and
    /// then only the requested record; otherwise it loads the whole table. It returns null if the
    /// key is absent or loading fails.
    /// </summary>
    public CrazyOpenBoxGlobalRewardCfg GetCrazyOpenBoxGlobalRewardCfg(uint key)
    {
        CrazyOpenBoxGlobalRewardCfg pcfg = null;
        if (m_oMapCfg.TryGetValue(key, out pcfg) && pcfg != null)
        {
            return pcfg;
        }

        if (HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }

            // The result is ignored; the final map lookup yields null if this read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            // 如果没加载过Table文件，则加载所有
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }

        pcfg = null;
        m_oMapCfg.TryGetValue(key, out pcfg);
        return pcfg;
    }

    /// <summary>
    /// Lookup that never triggers loading; the text parser uses it to detect duplicate keys while
    /// the map is partly built.
    /// </summary>
    private CrazyOpenBoxGlobalRewardCfg _GetCrazyOpenBoxGlobalRewardCfg(uint key)
    {
        CrazyOpenBoxGlobalRewardCfg pcfg = null;

        if (m_oMapCfg.TryGetValue(key, out pcfg) == false)
            return null;
        return pcfg;
    }
    /// <summary>
    /// Returns the live map, not a copy, after forcing a full load even in indexed mode; it returns
    /// null if loading fails.
    /// </summary>
    public SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg> GetAllCrazyOpenBoxGlobalRewardCfg()
    {
        // 如果没加载过Table文件，则加载所有
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode this counts header entries without reading any records; otherwise it
    /// forces a full load and counts the map.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            // 如果没加载过Table文件，则加载所有
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }
    /// <summary>
    /// Static, so one setting governs every instance of this class for reading and writing.
    /// </summary>
    static public bool HasTableAbstract = false;

    /// <summary>
    /// Reads one record at the absolute position m_dwBeginDataOffset plus its stored offset, using
    /// the still-open stream, and decodes the key and then the config. The record is stored under
    /// the key found in the data, which CreateOctetsFile made equal to the header key.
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

        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os_ = m_oTableMgr.os;
            os_.Clear();
            os_.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os_.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }


            CrazyOpenBoxGlobalRewardCfg pCfg = new CrazyOpenBoxGlobalRewardCfg();
            os_.UnMarshal(ref oKey);
            os_.UnMarshal(pCfg);

            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }


        return true;
    }

    /// <summary>
    /// Opens the file and parses the header only once; later calls return true at once. It fails
    /// for text sources, when HasTableAbstract is off, or for an empty name.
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
            return false;

        try
        {
            COctetsStream os_ = m_oTableMgr.os;
            os_.Clear();

            // The stream is kept in a field, not closed here, so later per-key and bulk reads can
            // seek into it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwFileOffset = 0;
            CrazyOpenBoxGlobalRewardTableAbstract pTableAbstract = new CrazyOpenBoxGlobalRewardTableAbstract();
            // load header
            os_.Clear();
            os_.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset, os_.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwHeaderLength = 0;
            // This first word is the length of the remaining header bytes, read next from offset
            // 4.
            os_.UnMarshal(ref dwHeaderLength);

            os_.Clear();
            os_.Resize(dwHeaderLength);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset + 4, os_.Data(), 0, (int)dwHeaderLength) != dwHeaderLength)
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os_.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            while (!os_.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();

                os_.UnMarshal(ref dwKey);
                os_.UnMarshal(ref pOffsetInfo.m_dwOffset);
                os_.UnMarshal(ref pOffsetInfo.m_dwSize);

                // A repeated key in the header makes Add throw, which the catch below turns into a
                // failed load.
                pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, pOffsetInfo);
            }

            m_oTableAbstract = pTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream opened for indexed reads through the reader; the loaded map and header
    /// are left in place.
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
    /// Null until a header has been read successfully.
    /// </summary>
    public CrazyOpenBoxGlobalRewardTableAbstract TableAbstract { get { return m_oTableAbstract; } }
}; // class CrazyOpenBoxGlobalRewardTable
