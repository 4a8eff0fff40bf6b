/*
 * Loads a table of elite-match reward settings, keyed by EEliteMatchType, from one of three
 * sources: a tab-separated text file, a binary file holding the whole marshalled map, or a binary
 * file that starts with a key index so single records can be read on demand. Load only stores the
 * file name and reader, so reading happens at once or lazily in the first getter through RealLoad,
 * which tries the given name and then a suffixed variant. The static HasTableAbstract flag picks
 * the indexed layout; there _RealLoadTableAbstract opens the file, keeps it in m_oFileStream and
 * reads the index, and _ReadLoadByKey reads one record from it until UnInit closes it.
 * CreateOctetsFile turns a loaded text table into either binary layout, and all marshalling goes
 * through the stream owned by the table manager.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class EliteMatchZoneReward
{
    /// <summary>
    /// Records read so far; in indexed mode it fills one key at a time, so it may hold only part of
    /// the table.
    /// </summary>
    private SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRewardCfg>();

    /// <summary>
    /// Uses the same name fallback as RealLoad but reads only the index; the name that worked is
    /// kept in m_strRealFileName for later per-key reads.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileNameNew = "";
        // The suffix goes before the extension, or before a second extension when the last one is
        // bytes: with suffix en, Reward.txt.bytes becomes Reward_en.txt.bytes, a.bytes becomes
        // a_en.bytes, Reward.txt becomes Reward_en.txt and Reward becomes Reward_en.
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            strFileNameNew = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileNameNew = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileNameNew))
        {
            m_strRealFileName = strFileNameNew;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the configured name first, then the suffixed name built the same way as in
    /// _LoadTableAbstract; whichever loads is recorded as the real file name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileNameNew = "";
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            strFileNameNew = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileNameNew = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileNameNew))
        {
            m_strRealFileName = strFileNameNew;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line of load statistics, and nothing while no index has been read. With an index
    /// of 10 keys of which 3 records have been read, the line ends Total=10 Loaded=3.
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
            return;
        }
    }

    /// <summary>
    /// Loads the whole table from one path and marks the object loaded; once m_bRealLoad is set,
    /// every later call returns true without reading again, whatever path is passed.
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
                // Plain binary layout: the whole file is one marshalled map, read into the
                // manager's stream, which is cleared first because it is shared through the table
                // manager.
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
                    CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout loaded in full: the index is read first to learn where the
                    // data section starts, then every byte from there to the end of the file is
                    // read in one piece.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Data size is file length minus header length; a 100-byte file with data
                    // starting at 32 gives 68 bytes to read.
                    UInt32 dwDataSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (Int32)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchZoneRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are key then value, back to back, as CreateOctetsFile wrote them; a
                    // repeated key keeps its first value instead of throwing.
                    while (!os.eos())
                    {
                        EEliteMatchType eKey = EEliteMatchType.Group1;
                        EliteMatchRewardCfg oValue = new EliteMatchRewardCfg();
                        os.UnMarshal(ref eKey);
                        os.UnMarshal(oValue);

                        if (!m_oMapCfg.ContainsKey(eKey))
                        {
                            m_oMapCfg.Add(eKey, oValue);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The file is closed once everything is in memory; the non-indexed branch never opened
            // one, hence the null check.
            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: a missing or empty file is a failure, while a file whose first row has no
        // MatchType counts as a loaded empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        {
            EEliteMatchType field_var1 = EEliteMatchType.Group1;
            string key_var1 = null;
            {
                // Only added to the row index in the duplicate-key message; it plays no part in
                // parsing.
                const int line_start_var = 3;
                int line_end_var = oTabFile.GetRowCount();
                // Rows are grouped: a row with a new MatchType starts a new record, and a row
                // whose MatchType is empty or equal to the previous one adds to the record of the
                // row before it.
                for (int line_var = 0; line_var < line_end_var; line_var++)
                {
                    oTabFile.GetUtf16StringWithoutEmpty(line_var, "MatchType", "", out key_var1);
                    EEliteMatchType field_var1_tmp = EEliteMatchType.Group1;
                    if (key_var1 != "")
                    {
                        try
                        {
                            // A value that is not an EEliteMatchType name is ignored and the row
                            // is treated as Group1.
                            field_var1_tmp = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), key_var1);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    if (key_var1 == "" && line_var == 0)
                    {
                        m_bRealLoad = true;
                        return true;
                    }
                    {
                        EliteMatchRewardCfg value_var = null;
                        // Starts a new record on the first row or when the type changes. Rows
                        // Group1, empty, Group2 give Group1 two rows and Group2 one, but Group1
                        // again after Group2 hits the duplicate check below and fails the whole
                        // load.
                        if ((key_var1 != "" && field_var1 != field_var1_tmp) || line_var == 0)
                        {
                            if (_GetEliteMatchRewardCfg(field_var1_tmp) != null)
                            {
                                CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::Load, Error in line {0}, Key '{1}' already exists!", line_var + line_start_var, field_var1_tmp);
                                return false;
                            }
                            value_var = new EliteMatchRewardCfg();
                            value_var.m_eMatchType = field_var1_tmp;
                            m_oMapCfg[value_var.m_eMatchType] = value_var;
                        }
                        else
                        {
                            // Continuation row: it is attached to the previous row's record.
                            field_var1_tmp = field_var1;
                        }
                        value_var = _GetEliteMatchRewardCfg(field_var1_tmp);
                        bool is_exit_var = false;
                        EEliteMatchResultType field_var2 = EEliteMatchResultType.NoPlayer;
                        string utfstr_var7 = null;
                        // Only rows with a MatchResult add a mail entry; other rows just create or
                        // continue a record.
                        oTabFile.GetUtf16StringWithoutEmpty(line_var, "MatchResult", "", out utfstr_var7);
                        is_exit_var = utfstr_var7 != "";
                        if (is_exit_var)
                        {
                            try
                            {
                                // An unparsable result falls back to NoPlayer.
                                field_var2 = (EEliteMatchResultType)Enum.Parse(typeof(EEliteMatchResultType), utfstr_var7);
                            }
                            catch (Exception)
                            {

                            }
                            EliteMatchMailCfg list_value_var = new EliteMatchMailCfg();
                            oTabFile.GetUtf16String(line_var, "MailTitle", "", out list_value_var.m_strMailTitle);
                            oTabFile.GetUtf16String(line_var, "MailTemplate", "", out list_value_var.m_strMailTemplate);
                            oTabFile.GetUtf16String(line_var, "MailSender", "", out list_value_var.m_strMailSender);
                            oTabFile.GetUInt32(line_var, "DropID", 0, out list_value_var.m_dwDropID);
                            // Keyed by result, so a later row with the same result in the same
                            // record replaces the earlier mail settings.
                            value_var.m_oMailCfg[field_var2] = list_value_var;
                        }

                        // Remembers this record's key so the next row can tell whether the type
                        // changed.
                        field_var1 = value_var.m_eMatchType;
                    }
                }
            }
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the inputs; with bRealLoad false nothing is read and true is returned, leaving the
    /// load to the first getter that needs data.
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
    /// Writes the loaded text table to the real file name plus .bytes, in the indexed layout when
    /// HasTableAbstract is set and as one marshalled map otherwise; non-text sources are refused.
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
            FileStream fsDest = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fsDest.Write(os.Data(), 0, (Int32)os.Size());
            fsDest.Flush();
            fsDest.Close();
        }
        else
        {
            EliteMatchZoneRewardAbstract oTableAbstract = new EliteMatchZoneRewardAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            FileStream fsDest = null;
            {
                // Each record is marshalled as key then value into the data section, and its start
                // offset and length within that section go into the index.
                foreach (KeyValuePair<EEliteMatchType, EliteMatchRewardCfg> kv in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oInfoTemp = new TableAbstractOffsetInfo();
                    oInfoTemp.m_dwOffset = osData.Size();
                    osData.Marshal(kv.Key);
                    osData.Marshal(kv.Value);
                    oInfoTemp.m_dwSize = osData.Size() - oInfoTemp.m_dwOffset;
                    oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oInfoTemp;
                }
                {
                    // A separate stream builds the header, since the shared one still holds the
                    // data section.
                    COctetsStream os = new COctetsStream();
                    {
                        UInt32 dwPos = 0;
                        // Header layout: a 4-byte length, a 4-byte data start offset, then key,
                        // offset and size per record; both leading fields start as zero and are
                        // patched once the size is known.
                        os.Marshal(dwPos);
                        {
                            UInt32 dwRealBeginDataPos = os.Size();
                            os.Marshal(dwPos);
                            foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                            {
                                os.Marshal(kv.Key);
                                os.Marshal(kv.Value.m_dwOffset);
                                os.Marshal(kv.Value.m_dwSize);
                            }
                            // Patches both placeholders. If the index entries take 24 bytes, the
                            // header is 32 bytes: the length field becomes 28, the bytes after
                            // itself, and the data start becomes 32, which is what
                            // _RealLoadTableAbstract reads back.
                            os.Set(dwRealBeginDataPos - 4, os.Size() - dwRealBeginDataPos);
                            os.Set(dwRealBeginDataPos, os.Size());
                            // The data section follows the header directly, so each record sits at
                            // data start plus its recorded offset.
                            os.PushBack(osData.Data(), osData.Size());
                            fsDest = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                            fsDest.Write(os.Data(), 0, (Int32)os.Size());
                            fsDest.Flush();
                            fsDest.Close();
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if present. Otherwise text or non-indexed mode loads the whole table
    /// once, and indexed mode reads the index and then only this key's record; an unknown key or
    /// failed load gives null.
    /// </summary>
    public EliteMatchRewardCfg GetEliteMatchRewardCfg(EEliteMatchType key)
    {
        EliteMatchRewardCfg oValue = null;
        // A null entry in the map counts as a miss.
        if (m_oMapCfg.TryGetValue(key, out oValue) && oValue != null)
        {
            return oValue;
        }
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
            TableAbstractOffsetInfo oInfoTemp = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfoTemp))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
        return oValue;
    }

    /// <summary>
    /// Plain map lookup with no loading, used while the text parser fills the map.
    /// </summary>
    private EliteMatchRewardCfg _GetEliteMatchRewardCfg(EEliteMatchType key)
    {
        EliteMatchRewardCfg oValue = null;
        if (!m_oMapCfg.TryGetValue(key, out oValue))
        {
            return null;
        }
        return oValue;
    }

    /// <summary>
    /// Forces a full load and hands back the live map itself, so changes by the caller affect later
    /// lookups.
    /// </summary>
    public SortedDictionary<EEliteMatchType, EliteMatchRewardCfg> GetAllEliteMatchRewardCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Indexed mode counts the keys in the index without reading any record; otherwise it counts
    /// the fully loaded map. A failed load gives 0, the same as an empty table.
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record from the open file at data start plus the record's offset and adds it to
    /// the map; it needs the index from _RealLoadTableAbstract and its stream still open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, EEliteMatchType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oInfoTemp = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfoTemp))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize((UInt32)oInfoTemp.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + oInfoTemp.m_dwOffset), os.Data(), 0, (Int32)oInfoTemp.m_dwSize) != oInfoTemp.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            EliteMatchRewardCfg oValue = new EliteMatchRewardCfg();
            // The key stored in the record is read over oKey and is the one used as the map key.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the index header of the indexed layout and leaves the file open for per-key reads. An
    /// index already in memory makes it return true at once, whatever path is given.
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
            if (null == m_oFileStream)
            {
                return false;
            }
            UInt32 dwPos = 0;
            EliteMatchZoneRewardAbstract oTableAbstract = new EliteMatchZoneRewardAbstract();

            os.Clear();
            // The first 4 bytes give the length of the rest of the header, which is then read
            // starting at offset 4.
            os.Resize((UInt32)4);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwBufLen = 0;
            os.UnMarshal(ref dwBufLen);
            os.Clear();
            os.Resize((UInt32)dwBufLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwPos + 4, os.Data(), 0, (Int32)dwBufLen) != dwBufLen)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // Header body: the data start offset, then key, offset and size entries up to the end
            // of the buffer. A repeated key makes Add throw, which is logged and fails the load.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                EEliteMatchType oKey = EEliteMatchType.Group1;
                TableAbstractOffsetInfo oInfoTemp = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oInfoTemp.m_dwOffset);
                os.UnMarshal(ref oInfoTemp.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfoTemp);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the file kept open for per-key reads and clears the field.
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
    /// Supplies the shared marshalling stream and the file name suffix used for the fallback name.
    /// </summary>
    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded, base or suffixed; CreateOctetsFile and the per-key reads use
    /// it.
    /// </summary>
    string m_strRealFileName;
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and used for per-key reads; closed after a full indexed
    /// load or by UnInit.
    /// </summary>
    FileStream m_oFileStream;
    /// <summary>
    /// Static, so it selects the indexed layout for every instance at once; the load paths branch
    /// on it, so set it before loading.
    /// </summary>
    public static bool HasTableAbstract;
    EliteMatchZoneRewardAbstract m_oTableAbstract;
    public EliteMatchZoneRewardAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// In-memory form of the index header: where the data section starts in the file, and for each
    /// key its record's offset within that section and its byte length.
    /// </summary>
    public class EliteMatchZoneRewardAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
    }
}
