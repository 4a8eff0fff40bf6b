/*
 * Loads the VIP level configuration table into a sorted map keyed by a byte level. The data comes
 * from either a tab-separated text file or a binary octets file, and the text form can be
 * converted into the binary form. Load records the manager, reader and file name, then either
 * loads at once or defers until a getter needs data. RealLoad and the index loader try the given
 * name first, then a variant with the manager's suffix inserted before the extension. When the
 * static HasTableAbstract flag is set, binary files carry a key index header, and lookups keep the
 * file open to read single records until UnInit closes it.
 */
using System.Collections.Generic;

public class VipTable
{
    /// <summary>
    /// Decoded configs keyed by VIP level. In indexed binary mode they are filled one key at a
    /// time, so this may hold only part of the table while m_bRealLoad is false.
    /// </summary>
    private SortedDictionary<byte, VipTableCfg> m_oMapCfg = new SortedDictionary<byte, VipTableCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// writes beside it by appending .bytes.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg, after which _RealLoad returns true at once without
    /// rereading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Opened by the index loader so per-key reads can seek into the binary file; _RealLoad closes
    /// it after a full load, and UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null;
    /// <summary>
    /// Cached index header of the binary file; null until _RealLoadTableAbstract succeeds.
    /// </summary>
    private VipTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it selects the binary layout for every VipTable at once: a whole marshaled map,
    /// or an index header followed by records.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Same two-name fallback as RealLoad, but it loads only the index header, not the records.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strRealFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // For a name ending in .bytes, the suffix goes before the previous extension:
            // "vip.txt.bytes" becomes "vip_" + suffix + ".txt.bytes", while "vip.bytes" has no
            // earlier dot and becomes "vip_" + suffix + ".bytes".
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nNewPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nNewPos >= 0)
                {
                    nPos = nNewPos;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // With no dot at all the suffix is appended, so "vip" becomes "vip_" + suffix.
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table from m_strFileName, falling back to the suffixed name built the same
    /// way as in _LoadTableAbstract; the name that worked is kept in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strRealFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nNewPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nNewPos >= 0)
                {
                    nPos = nNewPos;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line of load statistics. Nothing is appended until the index header is loaded;
    /// Total then counts indexed keys and Loaded counts configs already decoded.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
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
    /// Fills m_oMapCfg with every row, using one of three formats chosen by m_bIsTabFile and
    /// HasTableAbstract. On failure it returns false, possibly with the map partly filled and
    /// m_bRealLoad still false.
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
        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                // Unindexed binary: the whole file is one marshaled map, decoded in a single call.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary: the header tells where the records begin, and everything
                    // from there to the end of the file is read at once and decoded as key and
                    // config pairs.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Example: a 500-byte file whose data starts at offset 38 yields 462 bytes of
                    // records.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        byte oKey = 0;
                        VipTableCfg oCfg = new VipTableCfg();
                        os.UnMarshal(ref oKey);
                        os.UnMarshal(oCfg);
                        // A key already present, such as one fetched earlier by GetVipTableCfg,
                        // keeps its existing object, and the newly decoded one is dropped.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, oCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // All records are now in memory, so the stream opened by the index loader is no longer
            // read from.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Tab text path: each row is read by column name, and a missing cell falls back to the
        // default given in the call.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(System.String.Empty))
        {
            return false;
        }
        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        byte oLastKey = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            string strReadKey = "";
            // The level is read twice: as text to tell an empty cell from a real 0, and as a byte
            // for the key.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "VipLevel", "", out strReadKey);
            byte dwKey = 0;
            oTxtTabFile.Getbyte(i, "VipLevel", 0, out dwKey);
            // An empty VipLevel in the first row means the table has no data, and that counts as a
            // successful, empty load.
            if (strReadKey == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            VipTableCfg cfg = null;
            // A row starts a new config when its VipLevel is filled in and differs from the
            // previous level, or when it is the first row. Rows with an empty level, or the same
            // level as the row above, are continuation rows and add nothing. Example: levels 1,
            // (empty), 2, 2, 3 create configs for 1, 2 and 3 from rows 0, 2 and 4.
            if ((strReadKey != "" && oLastKey != dwKey) || (i == 0))
            {
                // A level that reappears after a different level fails the whole load; the
                // reported line is the row index plus 3.
                if (null != _GetVipTableCfg(dwKey))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                    return false;
                }
                cfg = new VipTableCfg();
                cfg.m_btVipLevel = dwKey;
                oTxtTabFile.GetUInt16(i, "BuyTiLiLimit", 0, out cfg.m_wBuyTiLiLimit);
                oTxtTabFile.GetUInt16(i, "BuyArenaFightTimesLimit", 0, out cfg.m_wBuyArenaFightTimesLimit);
                oTxtTabFile.GetUInt16(i, "BuyZhengbaTimesLimit", 0, out cfg.m_wBuyZhengbaTimesLimit);
                oTxtTabFile.GetUInt16(i, "BuySkillPointLimit", 0, out cfg.m_wBuySkillPointLimit);
                oTxtTabFile.GetUInt16(i, "ResetArenaFightCD", 0, out cfg.m_wResetArenaFightCD);
                oTxtTabFile.GetUInt32(i, "DianJinCount", 0, out cfg.m_dwDianJinCount);
                oTxtTabFile.GetUInt32(i, "NeedChargeFen", 0, out cfg.m_dwNeedChargeFen);
                oTxtTabFile.GetUInt32(i, "ResetSaoDangCount", 0, out cfg.m_dwResetSaoDangCount);
                oTxtTabFile.GetUInt32(i, "VipPackageDropID", 0, out cfg.m_dwVipPackageDropID);
                oTxtTabFile.GetUInt32(i, "OriginalVipPackagePrice", 0, out cfg.m_dwOriginalVipPackagePrice);
                oTxtTabFile.GetUInt32(i, "VipPackagePrice", 0, out cfg.m_dwVipPackagePrice);
                oTxtTabFile.GetUInt32(i, "FreeSwordTombTimes", 0, out cfg.m_dwFreeSwordTombTimes);
                oTxtTabFile.GetUInt16(i, "NeedSkillPoint", 0, out cfg.m_wNeedSkillPoint);
				oTxtTabFile.GetUInt16(i, "GiveSaoDangTicketCount", 0, out cfg.m_wGiveSaoDangTicketCount);
                oTxtTabFile.GetUInt16(i, "RefreshThemeShopCount", 0, out cfg.m_wRefreshThemeShopCount);
                oTxtTabFile.GetUtf16String(i, "IconName", "", out cfg.m_strIconName);

                oTxtTabFile.GetUInt32(i, "BuyWeekPackageCostYuanBao", 0, out cfg.m_dwBuyWeekPackageCostYuanBao);
                oTxtTabFile.GetUInt16(i, "WeekPackageDropID", 0, out cfg.m_wWeekPackageDropID);
                oTxtTabFile.GetUInt32(i, "OldBuyWeekPackageCostYuanBao", 0, out cfg.m_dwOldBuyWeekPackageCostYuanBao);
                oTxtTabFile.GetUInt32(i, "BuyShenDiaoExtraRewardCount", 0, out cfg.m_dwBuyShenDiaoExtraRewardCount);
                oTxtTabFile.GetUInt32(i, "FreeSoulBoxTimes", 0, out cfg.m_dwFreeSoulBoxTimes);
                oTxtTabFile.GetUInt32(i, "BuySummonBossEnterCount", 0, out cfg.m_dwBuySummonBossEnterCount);
                oTxtTabFile.GetUInt32(i, "BuySummonBossStartCount", 0, out cfg.m_dwBuySummonBossStartCount);

                oTxtTabFile.GetUInt32(i, "MaxTowersResetCount", 0, out cfg.m_dwMaxTowersResetCount);
                oTxtTabFile.GetUInt32(i, "MaxBuyCampWarReviveTime", 0, out cfg.m_dwMaxBuyCampWarReviveTime);

                m_oMapCfg[cfg.m_btVipLevel] = cfg;
            }
            else
            {
                // Continuation row: keep tracking the level of the group above.
                dwKey = oLastKey;
            }
            // Reads back the stored config so that oLastKey holds the level of the current group
            // for the next row's comparison.
            cfg = _GetVipTableCfg(dwKey);
            oLastKey = cfg.m_btVipLevel;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the manager, reader, name and format for later use; with bRealLoad false nothing is
    /// read until a getter needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a table loaded from tab text into binary at m_strRealFileName plus .bytes, in the
    /// layout HasTableAbstract selects. It returns false for tables not loaded from tab text.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (false == m_bIsTabFile)
        {
            return false;
        }
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            VipTableAbstract oTableAbstract = new VipTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            System.IO.FileStream oFileStream = null;
            // Records are marshaled in ascending key order into the shared stream. Each notes its
            // offset relative to the start of the data block and its length in bytes.
            foreach (KeyValuePair<byte, VipTableCfg> p in m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                oInfo.m_dwOffset = osData.Size();
                osData.Marshal(p.Key);
                osData.Marshal(p.Value);
                oInfo.m_dwSize = (osData.Size() - oInfo.m_dwOffset);
                oTableAbstract.m_oMapKey2OffsetInfo[p.Key] = oInfo;
            }
            {
                // The header is built in a separate stream because the shared one still holds the
                // records. The layout is the property size, the absolute data start, a key, offset
                // and size for each record, then the records.
                COctetsStream os = new COctetsStream();
                {
                    uint dwTableSize = 0;
                    os.Marshal(dwTableSize);
                    {
                        uint dwBeginPosition = (uint)os.Size();
                        os.Marshal(dwTableSize);
                        foreach (KeyValuePair<byte, TableAbstractOffsetInfo> p in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os.Marshal(p.Key);
                            os.Marshal(p.Value.m_dwOffset);
                            os.Marshal(p.Value.m_dwSize);
                        }
                        // Back-fills the two placeholders. The first becomes the byte count after
                        // itself, which the reader uses to size its header read; the second
                        // becomes the absolute file offset of the data. Example: if the entries
                        // take 30 bytes, the first value is 34 and the second 38.
                        os.Set(dwBeginPosition - 4, (uint)(os.Size() - dwBeginPosition));
                        os.Set(dwBeginPosition, (uint)os.Size());
                        os.PushBack(osData.Data(), osData.Size());
                        oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        oFileStream.Write(os.Data(), 0, (int)os.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the config for a level, or null if it is absent or loading fails. In indexed binary
    /// mode only the requested record is read from the open file, so the map fills lazily;
    /// otherwise the whole table is loaded on the first miss.
    /// </summary>
    public VipTableCfg GetVipTableCfg(byte key)
    {
        VipTableCfg oVipTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oVipTableCfg) && (oVipTableCfg != null))
        {
            return oVipTableCfg;
        }
        if (HasTableAbstract && (m_bIsTabFile == false))
        {
            if (false == _LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oInfo = null;
            // Keys missing from the index are answered with null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return null;
                }
            }
        }
        oVipTableCfg = null;
        m_oMapCfg.TryGetValue(key, out oVipTableCfg);
        return oVipTableCfg;
    }
    /// <summary>
    /// Map lookup only, with no load attempt; it returns null when the level is not stored yet.
    /// </summary>
    private VipTableCfg _GetVipTableCfg(byte key)
    {
        VipTableCfg oVipTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oVipTableCfg))
        {
            return null;
        }
        else
        {
            return oVipTableCfg;
        }
    }
    /// <summary>
    /// Returns the table's own map after a full load, so changes made by the caller alter the
    /// table; it returns null if loading fails. In indexed mode this decodes every record rather
    /// than one.
    /// </summary>
    public SortedDictionary<byte, VipTableCfg> GetAllVipTableCfg()
    {
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In indexed binary mode the count comes from the header, so no record is decoded; otherwise
    /// the full table is loaded and counted. Any load failure gives 0.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract && (m_bIsTabFile == false))
        {
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }

        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return 0;
            }
        }
        return (uint)m_oMapCfg.Count;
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
    /// Reads one record through the cached index and the stream kept open by the index loader, then
    /// adds the decoded key and config to the map. A key already stored returns true without
    /// reading.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, byte oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            // The record sits at the data start plus its relative offset: with data at 38 and an
            // offset of 12, reading begins at byte 50.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            VipTableCfg oVipTableCfg = new VipTableCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oVipTableCfg);
            m_oMapCfg.Add(oKey, oVipTableCfg);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the file and reads the index header: a 4-byte length, then that many bytes holding the
    /// data start offset followed by key, offset and size entries until the block ends. On success
    /// the stream stays open for later per-key reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
        {
            return true;
        }
        if (HasTableAbstract == false)
        {
            return false;
        }
        // Tab text has no index, so tables loaded from text never take this path.
        if (true == m_bIsTabFile)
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
            uint dwReadPosition = 0;
            VipTableAbstract oTableAbstract = new VipTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadPosition, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwPropertySize = 0;
            os.UnMarshal(ref dwPropertySize);
            os.Clear();
            os.Resize(dwPropertySize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadPosition + 4, os.Data(), 0, (int)dwPropertySize) != dwPropertySize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                byte oKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the stream held for per-key reads, through the same reader that opened it.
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
    /// Parsed index header of an indexed binary file. It holds the absolute offset where records
    /// begin and, for each level, the record's offset relative to that point and its length.
    /// </summary>
    public class VipTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }
    public VipTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
