/*
 * Loads a reward configuration keyed by rank, either by parsing a tab-separated text table or by
 * reading a binary file that CreateOctetsFile writes from the parsed table. Load only stores the
 * manager, reader and name. RealLoad, or a later accessor, tries the plain file name first and
 * then a suffixed name, and remembers the one that worked. When the static HasTableAbstract flag
 * is set, the binary file starts with a header that maps each key to a byte range. Lookups can
 * then read single records from a stream that stays open until UnInit, instead of loading
 * everything. Parsed records are cached in m_oMapCfg, next to a list of keys in row order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class QuestionRewardTable 
{
    /// <summary>
    /// Keys in the order their rows first appear in the tab file. The list is also restored from
    /// binary files, so GetAllTableCfgSortByLine keeps row order even though m_oMapCfg is sorted by
    /// key.
    /// </summary>
    private List<uint> m_oVecKeySortByLine = new List<uint>();
    /// <summary>
    /// Records cached by rank. _RealLoad fills it all at once; in header mode _ReadLoadByKey adds
    /// one entry per lookup, so Count can be below the table's total.
    /// </summary>
    private SortedDictionary<uint, QuestionRewardCfg>   m_oMapCfg = new SortedDictionary<uint, QuestionRewardCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read records on demand;
    /// _RealLoad closes it after a full header-mode load, and UnInit closes it through the reader.
    /// </summary>
    private FileStream m_oFileStream;

    public class QuestionRewardTableAbstract
    {
        /// <summary>
        /// File position where record data begins, which is also the total header size; every
        /// stored record offset is relative to this position.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    private QuestionRewardTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting covers every table instance. It selects the binary layout both when
    /// CreateOctetsFile writes and when the binary readers parse.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Same file-name fallback as RealLoad, but it parses only the header. The name that succeeds
    /// becomes m_strRealFileName, which GetQuestionRewardCfg then passes to _ReadLoadByKey.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int oIndex = m_strFileName.LastIndexOf('.');
        if (oIndex >= 0)
        {
            if (m_strFileName.Substring(oIndex + 1) == "bytes")       //后缀名bytes，则过滤掉
            {
                int oNewIndex = m_strFileName.Substring(0, oIndex).LastIndexOf('.');
                if (oNewIndex >= 0)
                {
                    oIndex = oNewIndex;
                }
            }
            // The suffix goes before the extension, or before the previous one when the name ends
            // in "bytes". With suffix "en": "reward.txt" becomes "reward_en.txt",
            // "reward.txt.bytes" becomes "reward_en.txt.bytes", and "reward.bytes" has no earlier
            // dot, so it becomes "reward_en.bytes".
            strFileName = m_strFileName.Substring(0, oIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(oIndex);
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

    public bool RealLoad()
    {
        // Tries the configured name first. Only if that fails does it try the suffixed variant.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int oIndex = m_strFileName.LastIndexOf('.');
        if (oIndex >= 0)
        {
            if (m_strFileName.Substring(oIndex + 1) == "bytes")       //后缀名bytes，则过滤掉
            {
                int oNewIndex = m_strFileName.Substring(0, oIndex).LastIndexOf('.');
                if (oNewIndex >= 0)
                {
                    oIndex = oNewIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, oIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(oIndex);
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

    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        // In header mode, Total comes from the header while Loaded counts only the records read so
        // far.
        if(HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
            return;
        }

        sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    public bool _RealLoad(string strFileName)
    {
        // After one successful load, every later call returns true without reading, whatever name
        // it is given.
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
                // The buffer belongs to the table manager and is cleared before each use, so
                // nothing in it survives between calls.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // The key list must be read before the map, matching the order in which
                    // CreateOctetsFile marshals them.
                    os.UnMarshal(m_oVecKeySortByLine);
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception _e)
                {
                    CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Parsing the header also fills m_oVecKeySortByLine and opens m_oFileStream,
                    // which the body read below uses.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The body runs from the data start to the end of the file. For example, a
                    // 500-byte file with data starting at 60 gives 440 bytes.
                    uint size = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(size);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size) != size)
                    {
                        CLogProcessor.Instance().LOG_CRI("QuestionRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // The body is a back-to-back sequence of key and record pairs, read until the
                    // buffer runs out.
                    while (!os.eos())
                    {
                        uint key = 0;
                        QuestionRewardCfg oInstance = new QuestionRewardCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(oInstance);
                        // The first entry for a key wins, so records already cached by per-key
                        // lookups are kept and the later copy is dropped.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, oInstance);
                        }
                    }
                }
                catch (Exception _e)
                {
                    CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }
            // m_oFileStream is only opened by the header reader, so in the whole-file path it can
            // be null.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty) == true)
        {
            return false;
        }

        TxtTabFile oTxtFile = new TxtTabFile(false);
        if (!oTxtFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Holds the rank of the row group being read, so continuation rows can be told apart from
        // new ranks.
        uint current_rank = 0;
        for (int i = 0; i < oTxtFile.GetRowCount(); i++)
        {
            string rank_string;
            oTxtFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out rank_string);
            uint rank = 0;
            oTxtFile.GetUInt32(i, "Rank", 0, out rank);
            // An empty Rank in the first row marks the whole table as empty, and that counts as a
            // successful load.
            if (rank_string == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            QuestionRewardCfg oCfgTemp = null;
            // A new record starts on row 0 or when a non-empty Rank differs from the current one.
            // Ranks 1, 1, 2 give records 1 and 2, and the middle row only continues rank 1. Ranks
            // 1, 2, 1 fail on the third row as a duplicate.
            if ((rank_string != "" && current_rank != rank) || i == 0)
            {
                if (_GetQuestionRewardCfg(rank) != null)
                {
                    // The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, rank);
                    return false;
                }
                oCfgTemp = new QuestionRewardCfg();
                oCfgTemp.m_dwRank = rank;
                oTxtFile.GetUInt32(i, "DropID", 0, out oCfgTemp.m_dwDropID);
                oTxtFile.GetUInt32(i, "GuildExp", 0, out oCfgTemp.m_dwGuildExp);
                m_oMapCfg[oCfgTemp.m_dwRank] = oCfgTemp;
                m_oVecKeySortByLine.Add(oCfgTemp.m_dwRank);
            }
            else
            {
                // Rows with an empty or repeated Rank add no data; they only keep the current
                // rank.
                rank = current_rank;
            }

            // Looks the rank up again so current_rank follows the record just created or
            // continued.
            oCfgTemp = _GetQuestionRewardCfg(rank);
            current_rank = oCfgTemp.m_dwRank;
        }

        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr         = oTableMgr;
        m_strFileName       = strFileName;
        m_pFileReader       = pFileReader;
        m_bIsTabFile        = bIsTabFile;
        // With bRealLoad false nothing is read and the call returns true. Loading then happens on
        // the first accessor call.
        return !bRealLoad || RealLoad();
    }

    public bool CreateOctetsFile()
    {
        // Only tables loaded from a tab file can be converted; a binary-loaded table returns
        // false.
        if (m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Marshal(m_oVecKeySortByLine);
                os.Marshal(m_oMapCfg);
                // The output is named after the file actually loaded, so "reward_en.txt" is
                // written as "reward_en.txt.bytes".
                FileStream oFileFtream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                oFileFtream.Write(os.Data(), 0, (int)os.Size());
                oFileFtream.Flush();
                oFileFtream.Close();
            }
            else
            {
                QuestionRewardTableAbstract oTableAbstract = new QuestionRewardTableAbstract();
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                FileStream oFileFtream = null;
                // Serializes each key and record into the body, noting where each one starts and
                // how long it is, relative to the body start.
                foreach (KeyValuePair<uint, QuestionRewardCfg> it in m_oMapCfg)
                {
                    TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                    info.m_dwOffset = os.Size();
                    os.Marshal(it.Key);
                    os.Marshal(it.Value);
                    info.m_dwSize = os.Size() - info.m_dwOffset;
                    oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = info;                }
                COctetsStream osAbstract = new COctetsStream();
                {
                    uint data = 0;
                    // Placeholder for the header length, filled in below.
                    osAbstract.Marshal(data);
                    {
                        // This is 4, since one uint has been marshalled. The Set calls below rely
                        // on that fixed width.
                        uint maskAbstractSize = osAbstract.Size();
                        osAbstract.Marshal(data);
                        osAbstract.Marshal(m_oVecKeySortByLine);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> it in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osAbstract.Marshal(it.Key);
                            osAbstract.Marshal(it.Value.m_dwOffset);
                            osAbstract.Marshal(it.Value.m_dwSize);
                        }
                        // The first field becomes the header length minus that field, and the
                        // second becomes the total header size, which readers use as the data
                        // start. For a 60-byte header these are 56 and 60, so a record at body
                        // offset 10 sits at file position 70.
                        osAbstract.Set(maskAbstractSize - 4, osAbstract.Size() - maskAbstractSize);
                        osAbstract.Set(maskAbstractSize, osAbstract.Size());  //offset
                        // The record body goes right after the header, so stored offsets plus the
                        // data start give absolute positions.
                        osAbstract.PushBack(os.Data(), (uint)os.Size());

                        oFileFtream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        oFileFtream.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                        oFileFtream.Flush();
                        oFileFtream.Close();
                    }
                }

            }
        }
        else
        {
            return false;
        }

        return true;
    }

    public QuestionRewardCfg GetQuestionRewardCfg(uint key)
    {
        QuestionRewardCfg value = null;
        // A cache hit avoids any file access; a null value is treated as a miss.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        // Without header mode, or for tab files, the whole table is loaded and the map is checked
        // again.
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

            TableAbstractOffsetInfo value2 = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out value2))
            {
                return null;
            }
            // The return value is not used; the final map lookup decides the result and returns
            // null if the record read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Checks only the cache and never loads. The tab parser uses it to detect duplicate ranks.
    /// </summary>
    private QuestionRewardCfg _GetQuestionRewardCfg(uint key)
    {
        QuestionRewardCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Returns the live map rather than a copy, so callers see later additions and their changes
    /// affect the table. In header mode it forces a full body read.
    /// </summary>
    public SortedDictionary <uint, QuestionRewardCfg> GetAllQuestionRewardCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // Header mode reports the header's key count without reading any records.
        if (!HasTableAbstract || m_bIsTabFile)
        {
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

    public List<QuestionRewardCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        List<QuestionRewardCfg> vecCfg = new List<QuestionRewardCfg>();
        // Rebuilds row order from the key list. Keys whose lookup returns null are skipped, so the
        // result can be shorter than the list.
        foreach (uint key in m_oVecKeySortByLine)
        {
            QuestionRewardCfg oInstance = GetQuestionRewardCfg(key);
            if (oInstance != null)
                vecCfg.Add(oInstance);
        }
        return vecCfg;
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
    /// Reads one record through the open stream, using the header's offset and size for the key. It
    /// needs _RealLoadTableAbstract to have succeeded first.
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
            // The absolute position is the data start plus the record's offset, and exactly
            // m_dwSize bytes must be read.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)(info.m_dwSize)) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            QuestionRewardCfg value = new QuestionRewardCfg();
            // oKey is overwritten with the key stored in the record, and that stored key is the
            // one added to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (Exception _e)
        {
            CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses only the header and keeps the file open. It returns false outside header mode or for
    /// tab files, and does nothing if a header is already cached.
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
            uint beginOffset = 0;
            QuestionRewardTableAbstract oTableAbstract = new QuestionRewardTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the header length, not counting these 4 bytes.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)beginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint size = 0;
            os.UnMarshal(ref size);
            os.Clear();
            os.Resize(size);
            // Reads the rest of the header, starting at position 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)beginOffset + 4, os.Data(), 0, (int)size) != size)
            {
                CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // After the data start comes the key row order, then key, offset and size triples
            // until the header ends.
            os.UnMarshal(m_oVecKeySortByLine);
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                // Add throws on a repeated key; the catch below turns that into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }
            // The header is stored only after it has parsed completely, so a failed parse leaves
            // m_oTableAbstract null and a later call can retry.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception _e)
        {
            CLogProcessor.Instance().LOG_CRI("QuestionRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the stream kept open for per-key reads and clears the field; call it once lookups on
    /// this table are finished.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public QuestionRewardTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
