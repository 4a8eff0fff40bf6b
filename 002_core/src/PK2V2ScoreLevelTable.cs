/*
 * Loads a table of score-level configurations keyed by an unsigned minimum score, either by
 * parsing a tab-separated text file or by unmarshalling a binary file, and can write the loaded
 * map back out as a binary file. When the static HasTableAbstract flag is set and the source is
 * binary, the file starts with an index of key, offset and size triples, so records can be read
 * one at a time on demand through a FileStream kept open. Every load path fills m_oMapCfg, which
 * all lookups read, and m_bRealLoad marks a completed full load. Load must run first, because it
 * sets the manager, reader and file name that every other method uses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using OBBENOR;

public class PK2V2ScoreLevelTable
{
    public PK2V2ScoreLevelTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Loaded entries keyed by minimum score. The dictionary is sorted, so enumeration and the
    /// index written by CreateOctetsFile go in ascending key order.
    /// </summary>
    private SortedDictionary<uint, PK2V2ScoreLevelCfg> m_oMapCfg = new SortedDictionary<uint, PK2V2ScoreLevelCfg>();
    /// <summary>
    /// Supplies the shared scratch stream os and the suffix used for fallback file names. Every
    /// load and write clears and reuses that one stream.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    /// <summary>
    /// Name of the file that actually loaded, either the given name or its suffixed fallback.
    /// CreateOctetsFile appends .bytes to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg. _RealLoad returns at once when it is true, so a
    /// table loads fully at most once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Kept open after the index is read so that per-key reads can fetch records from the data
    /// section. UnInit closes it.
    /// </summary>
    private FileStream m_oFileStream;
    private PK2V2ScoreLevelTableAbstract m_oTableAbstract;

    /// <summary>
    /// Tries the given name first, then a name with the manager's suffix inserted before the
    /// extension. For example, with suffix X, scores.txt becomes scores_X.txt, and scores.txt.bytes
    /// steps back to the earlier dot and becomes scores_X.txt.bytes. A name with no dot becomes
    /// scores_X.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nSplitIndex = m_strFileName.LastIndexOf('.');
        if (nSplitIndex >= 0)
        {
            if (m_strFileName.Substring(nSplitIndex + 1) == "bytes")
            {
                int nTmpSplitIndex = m_strFileName.Substring(0, nSplitIndex).LastIndexOf('.');
                if (nTmpSplitIndex >= 0)
                {
                    nSplitIndex = nTmpSplitIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, nSplitIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSplitIndex);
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
    /// Uses the same name fallback as _LoadTableAbstract, but for a full load. On success
    /// m_strRealFileName records whichever name worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nSplitIndex = m_strFileName.LastIndexOf('.');
        if (nSplitIndex >= 0)
        {
            if (m_strFileName.Substring(nSplitIndex + 1) == "bytes")
            {
                int nTmpSplitIndex = m_strFileName.Substring(0, nSplitIndex).LastIndexOf('.');
                if (nTmpSplitIndex >= 0)
                {
                    nSplitIndex = nTmpSplitIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, nSplitIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSplitIndex);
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
    /// Writes nothing until an index has been read. Total is the number of keys in the index and
    /// Loaded is the number of entries now in the map.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null) return;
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
    /// Does a full load from one specific name. Binary input is either a whole marshalled map or,
    /// with an index, every record after the header; text input is parsed row by row. When the file
    /// cannot be read it returns false without logging, so RealLoad can try the fallback name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;
        if (strFileName == "") return false;

        if (!m_bIsTabFile)
        {
            // Without an index the binary file holds one marshalled SortedDictionary, which is
            // unmarshalled straight into m_oMapCfg.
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

                    CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 解析提前解析结构
                try
                {
                    // Opens the file and reads its index if that has not been done, leaving
                    // m_oFileStream open for the data read below.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from m_dwBeginDataOffset to the end of the file. It is
                    // read in one block and then split into records.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Each record is a key followed by its value, as CreateOctetsFile writes them.
                    // A key already in the map, for example one fetched earlier by a per-key read,
                    // keeps its existing value.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        PK2V2ScoreLevelCfg oValue = new PK2V2ScoreLevelCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oValue);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oValue);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened for the index is no longer needed once every record is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // The reader's result is passed to LoadContent. A null or empty result counts as a file
        // that is not available.
        string strFilePath = m_pFileReader.ReadFile(strFileName);
        if (strFilePath == null || strFilePath.Equals(string.Empty))
        {
            return false;
        }

        // 读取Table文件
        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(strFilePath))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the MinScore of the entry built by the latest row. Rows that repeat that value or
        // leave it blank are folded into that entry.
        uint lastMinScore = 0;

        // 表驱动为两个或两个以上的主键，必须注意每一行的主键是否相同
        for (int nTableRowIndex = 0; nTableRowIndex < tabFile.GetRowCount(); ++nTableRowIndex)
        {
        	string strMinScore;
        	tabFile.GetUtf16StringWithoutEmpty(nTableRowIndex, "MinScore", "", out strMinScore);
            uint dwMinScore = 0;
            tabFile.GetUInt32(nTableRowIndex, "MinScore", 0, out dwMinScore);

            // An empty MinScore in the first row means the table has no data, and this counts as a
            // successful, empty load.
            if (strMinScore == "" && nTableRowIndex == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            PK2V2ScoreLevelCfg pInfo = null;
            // The && binds tighter than ||, so a new entry starts on row 0 or on any row whose
            // non-empty MinScore differs from the previous row's. For example, MinScore values 0,
            // 0, blank, 100 give two entries, keyed 0 and 100.
            if (strMinScore != "" && lastMinScore != dwMinScore || nTableRowIndex == 0)
            {
                if (_GetPK2V2ScoreLevelCfg(dwMinScore) != null)
                {
                    // A key repeated on a non-adjacent row fails the whole load. The reported line
                    // is the row index plus three.
                    CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::Load, Error in line {0}, Key '{1}' already exists!", nTableRowIndex + 3, dwMinScore);
                    return false;
                }
                pInfo = new PK2V2ScoreLevelCfg();
                pInfo.m_dwMinScore = dwMinScore;
                tabFile.GetUInt32(nTableRowIndex, "LevelName", 0, out pInfo.m_dwLevelName);
                tabFile.GetUInt32(nTableRowIndex, "LevelType", 0, out pInfo.m_dwLevelType);
                tabFile.GetUtf16String(nTableRowIndex, "LevelDesc", "", out pInfo.m_strLevelDesc);
                tabFile.GetUInt32(nTableRowIndex, "IconID", 0, out pInfo.m_dwIconID);
                tabFile.GetUInt32(nTableRowIndex, "LevelUpRewardDropID", 0, out pInfo.m_dwLevelUpRewardDropID);
                tabFile.GetUInt32(nTableRowIndex, "WinRewardDropID", 0, out pInfo.m_dwWinRewardDropID);
                tabFile.GetUInt32(nTableRowIndex, "FailRewardDropID", 0, out pInfo.m_dwFailRewardDropID);
                tabFile.GetInt32(nTableRowIndex, "DamageResist", 0, out pInfo.m_nDamageResist);
                tabFile.GetInt32(nTableRowIndex, "DamageStrike", 0, out pInfo.m_nDamageStrike);
                tabFile.GetInt32(nTableRowIndex, "WinScore", 0, out pInfo.m_nWinScore);
                tabFile.GetInt32(nTableRowIndex, "FailScore", 0, out pInfo.m_nFailScore);
                tabFile.GetUInt32(nTableRowIndex, "ScoreRewardDropID", 0, out pInfo.m_dwScoreRewardDropID);
                m_oMapCfg[pInfo.m_dwMinScore] = pInfo;
            }
            else
            {
                // On a continuation row nothing is read, and the row stays attached to the
                // previous entry.
                dwMinScore = lastMinScore;
            }
            // Looks the entry back up so that lastMinScore follows the stored key for both new and
            // continuation rows.
            pInfo = _GetPK2V2ScoreLevelCfg(dwMinScore);
            lastMinScore = pInfo.m_dwMinScore;
        }


        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the collaborators and file name that every other method needs. With bRealLoad false
    /// the table stays empty and loads lazily on first access. Text input is the default.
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
    /// Writes a loaded text table to a .bytes file next to the real file name; binary sources
    /// return false. The layout depends on HasTableAbstract and must match what _RealLoad and
    /// _RealLoadTableAbstract read.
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

            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            // 创建文件
            PK2V2ScoreLevelTableAbstract oTableAbstract = new PK2V2ScoreLevelTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream file = null;
            // Marshals every record into the scratch stream. For each key it records where the
            // record starts, relative to the start of the data section, and how many bytes it
            // takes.
            foreach (KeyValuePair<uint, PK2V2ScoreLevelCfg> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oInfo;
            }

            {
                // The header holds a uint giving the header length after itself, then a uint
                // giving the absolute start of the data, then one key, offset and size triple per
                // entry, followed by the data. If each uint takes four bytes, two entries give 4 +
                // 4 + 24 = 32 header bytes, so the first word is 28 and the second is 32.
                COctetsStream osTemp = new COctetsStream();
                {
                    uint szBeginDataOffsetOffset = 0;
                    osTemp.Marshal(szBeginDataOffsetOffset);
                    {
                        uint szBeginDataOffset = osTemp.Size();
                        osTemp.Marshal(szBeginDataOffsetOffset);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osTemp.Marshal(kvp.Key);
                            osTemp.Marshal(kvp.Value.m_dwOffset);
                            osTemp.Marshal(kvp.Value.m_dwSize);
                        }
                        // Fills the two placeholders now that the index size is known.
                        // _RealLoadTableAbstract reads the first one to learn how many bytes to
                        // read next.
                        osTemp.Set(szBeginDataOffset - 4, osTemp.Size() - szBeginDataOffset);
                        osTemp.Set(szBeginDataOffset, osTemp.Size());
                        osTemp.PushBack(os.Data(), os.Size());

                        file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        file.Write(osTemp.Data(), 0, (int)osTemp.Size());
                        file.Flush();
                        file.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry at once. Otherwise, in per-key binary mode, it reads the index and
    /// then only this key's record; in every other mode it performs the full load once. It returns
    /// null when the key is absent.
    /// </summary>
    public PK2V2ScoreLevelCfg GetPK2V2ScoreLevelCfg(uint key)
    {
        PK2V2ScoreLevelCfg oValue = null;
        if (m_oMapCfg.TryGetValue(key, out oValue) && oValue != null)
        {
            return oValue;
        }

        if (!HasTableAbstract)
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
            // Text input has no index on disk, so it is loaded whole even when HasTableAbstract is
            // set.
            if ((m_bIsTabFile))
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
                // 读取索引表
                if (!_LoadTableAbstract())
                {
                    return null;
                }

                TableAbstractOffsetInfo oInfo = null;
                if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                {
                    return null;
                }
                // The key is known to be in the index at this point, and the record read adds it
                // to m_oMapCfg for the lookup below.
                _ReadLoadByKey(m_strRealFileName, key);
            }
        }

        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
        return oValue;
    }

    /// <summary>
    /// Does a map lookup only and never triggers a load, so it can run while _RealLoad is still
    /// filling the map.
    /// </summary>
    private PK2V2ScoreLevelCfg _GetPK2V2ScoreLevelCfg(uint key)
    {
        PK2V2ScoreLevelCfg oValue = null;
        if (!m_oMapCfg.TryGetValue(key, out oValue))
        {
            return null;
        }
        return oValue;
    }

    /// <summary>
    /// Forces a full load, so in per-key mode it reads every record. It returns the live map, not a
    /// copy.
    /// </summary>
    public SortedDictionary<uint, PK2V2ScoreLevelCfg> GetAllPK2V2ScoreLevelCfg()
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
    /// In per-key binary mode the count comes from the index, so no records need to be read.
    /// Otherwise the table is loaded fully and its entries are counted.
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
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// This field is static, so it selects the binary layout for every instance at once. Reading
    /// and writing must use the same setting.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads one record from the open stream at the data start plus the key's index offset. The key
    /// is decoded from the record too, so oKey takes the stored value.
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
        // 解析提前解析结构
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            PK2V2ScoreLevelCfg oValue = new PK2V2ScoreLevelCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Reads only the index of an indexed binary file and keeps the stream open for later record
    /// reads. It returns false for text input, when indexing is off, or when the file cannot be
    /// opened or read. Once an index is loaded, later calls return true whatever name they pass.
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
        if ((m_bIsTabFile))
        {
            return false;
        }
        if (strFilePath == "")
        {
            return false;
        }
        // 解析提前解析结构
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint start_offset = 0;
            PK2V2ScoreLevelTableAbstract oTableAbstract = new PK2V2ScoreLevelTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first four bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)start_offset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint szBeginDataOffset = 0;
            os.UnMarshal(ref szBeginDataOffset);

            os.Clear();
            os.Resize(szBeginDataOffset);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)start_offset + 4, os.Data(), 0, (int)szBeginDataOffset) != szBeginDataOffset)
            {
                CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The header body starts with the absolute data offset, and key triples follow until
            // the block is used up. A duplicate key makes Add throw, and the catch then fails the
            // load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads, through the reader that opened it.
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
    /// Index read from the head of an indexed binary file. It holds the absolute start of the data
    /// section and, for each key, the record's offset within that section and its length in bytes.
    /// </summary>
    public class PK2V2ScoreLevelTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
