/*
 * Loads a table of GlobalCfg records keyed by ushort, from either a tab-separated text file or a
 * binary file, and can write a loaded text table back out as that binary file. Text tables and
 * plain binary files are read whole into m_oMapCfg on first need. When the static HasTableAbstract
 * is set, binary files instead start with an index of key, offset and size, so GetGlobalCfg can
 * read single records through a file stream kept open until UnInit. Load must run first, since it
 * sets the manager, reader, name and format that every other method uses. Each read path tries the
 * given name first and then a suffixed variant.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

/// <summary>
/// One instance serves one table file; m_oMapCfg is the cache that every getter consults before any
/// file is touched.
/// </summary>
public class GlobalTable
{
    /// <summary>
    /// Supplies the name suffix used for the fallback file name and the shared stream os, which
    /// every read and write here clears and refills. It is set only by Load, so Load must run
    /// before any other method.
    /// </summary>
    private CTableMgr m_oTableMgr = null; //Table管理器指针
	/// <summary>
	/// Name as passed to Load; the suffixed fallback name is built from it each time rather than
	/// stored here.
	/// </summary>
	private string m_strFileName; //文件名
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant. CreateOctetsFile
    /// appends .bytes to it, and the per-key read passes it into its log messages.
    /// </summary>
    private string m_strRealFileName; //文件名
    /// <summary>
    /// Set once the whole table is in m_oMapCfg, after which _RealLoad returns at once. In indexed
    /// mode, reading single records by key does not set it.
    /// </summary>
    private bool m_bRealLoad = false; //是否真正被加载
    /// <summary>
    /// Chooses between the text path and the binary paths in _RealLoad; text tables never use the
    /// index, whatever HasTableAbstract says.
    /// </summary>
    private bool m_bIsTabFile = false; //是否文本文件
    /// <summary>
    /// Supplies whole-file reads, opening a file as a stream and ranged reads from that stream, all
    /// of which this class depends on.
    /// </summary>
    private IFileReader m_pFileReader = null; //文件读取器
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept for later ranged reads of single records; UnInit
    /// hands it back to the reader.
    /// </summary>
    private System.IO.FileStream m_oFileStream = null; //文件流

	/// <summary>
	/// Loaded records by ID, kept in ascending key order, which is also the order CreateOctetsFile
	/// writes them in. In indexed mode it may hold only the records read so far.
	/// </summary>
	private System.Collections.Generic.SortedDictionary<ushort, GlobalCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, GlobalCfg>();	//读取的资源

    /// <summary>
    /// Index parsed from the head of an indexed binary file. It stays null until a parse fully
    /// succeeds, so a failed parse is tried again on the next call.
    /// </summary>
    private GlobalTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so it selects the binary layout for every GlobalTable at once. Writer and reader
    /// must use the same setting, because the plain layout is one marshaled map while the indexed
    /// layout starts with a length word.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// In-memory form of the index. m_dwBeginDataOffset is the file position where record data
    /// starts, and each entry's offset is counted from that position, not from the start of the
    /// file.
    /// </summary>
    public class GlobalTableAbstract
    {
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Filled with Add while parsing, so a key repeated in the file throws and the parse fails.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Loads the index from m_strFileName or, failing that, from the suffixed name, and records the
    /// name that worked in m_strRealFileName. Once an index is held, _RealLoadTableAbstract returns
    /// true at once for any path, so the first attempt succeeds and m_strRealFileName is set to the
    /// plain name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strFilePath = "";

        // The suffix goes before the last extension, or before the one in front of a trailing
        // bytes extension. With suffix cn: Global.txt becomes Global_cn.txt, Global.txt.bytes
        // becomes Global_cn.txt.bytes, Global.bytes (no second dot) becomes Global_cn.bytes, and
        // Global becomes Global_cn.
        int iFindLastIndex = m_strFileName.LastIndexOf('.');

        if (iFindLastIndex >= 0)
        {
            // The comparison is exact and case-sensitive, so only a lower-case bytes extension
            // triggers the search for an earlier dot.
            if (m_strFileName.Substring(iFindLastIndex + 1) == "bytes")
            {
                // Searches only the text before the final dot, so seconde is the position of the
                // extension that precedes .bytes.
                int seconde = m_strFileName.Substring(0, iFindLastIndex).LastIndexOf('.');
                if(seconde >= 0)
                {
                    iFindLastIndex = seconde;
                }
            }
            strFilePath = m_strFileName.Substring(0, iFindLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindLastIndex);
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
	/// Loads the whole table, trying m_strFileName first and then the suffixed name built as in
	/// _LoadTableAbstract. The first name that loads becomes m_strRealFileName. Because _RealLoad
	/// returns true at once after a success, a second call reads nothing and the first attempt's
	/// success sets m_strRealFileName to the plain name.
	/// </summary>
	public bool RealLoad() //加载
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        String strFilePath = "";

        int iFindLastIndex = m_strFileName.LastIndexOf('.');

        if (iFindLastIndex >= 0)
        {
            if(m_strFileName.Substring(iFindLastIndex+1) == "bytes")
            {
                int seconde = m_strFileName.Substring(0, iFindLastIndex).LastIndexOf('.');
                if(seconde >= 0)
                {
                    iFindLastIndex = seconde;
                }
            }
            strFilePath = m_strFileName.Substring(0, iFindLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindLastIndex);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // If both names fail, m_strRealFileName keeps whatever it held before and the caller gets
        // false.
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line about this table to sb, but only once an index exists, so text and plain
    /// binary tables add nothing. Total is the number of keys in the index and Loaded the number of
    /// records read so far; an index of 120 keys after three lookups gives Total=120 Loaded=3. The
    /// second branch is reached only if HasTableAbstract was cleared after the index was read.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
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
    /// Fills m_oMapCfg from strFileName in one of three ways: text tables row by row, plain binary
    /// as one marshaled map, and indexed binary by walking the data section after the index. It
    /// returns true without reading once m_bRealLoad is set, and false on an empty name, a failed
    /// read or a decode error, leaving m_bRealLoad false so a later call tries again.
    /// </summary>
    public bool _RealLoad(string strFileName) //加载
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
                // The manager's shared stream is cleared before reading so bytes left from another
                // table are not parsed as part of this file.
                COctetsStream pStream = m_oTableMgr.os;
                pStream.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pStream))
                {
                    return false;
                }
                try
                {
                    // The whole file is one marshaled dictionary, the form CreateOctetsFile writes
                    // when HasTableAbstract is false; any exception while decoding is logged and
                    // becomes a false return.
                    pStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index is parsed first because its begin offset locates the record data
                    // and because that call opens m_oFileStream.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream pStream = m_oTableMgr.os;
                    pStream.Clear();


                    // The data section runs from the begin offset to the end of the file; a
                    // 5000-byte file whose index ends at 300 gives 4700 bytes to read.
                    uint dwFileStreamSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    pStream.Clear();
                    pStream.Resize(dwFileStreamSize);

                    // Reads the data section in one call and fails if fewer bytes come back than
                    // were asked for.
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, pStream.Data(), 0, (int)dwFileStreamSize) != dwFileStreamSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record in the data section is a key followed by its GlobalCfg, the same
                    // pairs CreateOctetsFile marshals, so decoding continues until the stream is
                    // used up.
                    while (!pStream.eos())
                    {
                        ushort key = 0;
                        GlobalCfg fileCfg = new GlobalCfg();

                        pStream.UnMarshal(ref key);
                        pStream.UnMarshal(fileCfg);
                        // Records already read on demand by _ReadLoadByKey are kept and the copy
                        // from the file is dropped, so Add never meets an existing key here.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, fileCfg);
                        }
                    } 
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GlobalTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Closes the stream opened for the index, if any; with every record in memory, lookups
            // of loaded keys are answered from m_oMapCfg before any file read.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
        }
        else
        {
            // Text path: the file is read as a single string, and a null or empty result counts as
            // failure.
            string strFileStream = m_pFileReader.ReadFile(strFileName);

            if (strFileStream == null || strFileStream.Equals(String.Empty))
            {
                return false;
            }

            // LoadContent splits the text into rows whose cells are fetched below by column name.
            TxtTabFile pTxtTabFile = new TxtTabFile(true);

            if (!pTxtTabFile.LoadContent(strFileStream))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the ID of the record the previous row belonged to, so rows that repeat it or
            // leave ID blank add entries to that record's maps instead of starting a new record.
            ushort wTempKey = 0;
            for (int iterRow = 0; iterRow < pTxtTabFile.GetRowCount(); ++iterRow)
            {
                string strKey;
                // The ID is read twice: as text, to tell a blank cell from a zero, and as a
                // number, for the key.
                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ID", "", out strKey);
                ushort wKey = 0;
                pTxtTabFile.GetUInt16(iterRow, "ID", 0, out wKey);

                if (strKey == "" && iterRow == 0)
                {
                   m_bRealLoad = true;//如果第一行都没数据，这代表此表马上就要被抛弃，所以直接不读它啦
                   return true;
                }

                GlobalCfg pCfg = null;
                // && binds tighter than ||, so a new record starts on row 0 or on any row whose ID
                // is not blank and differs from the previous row's ID. Trace: IDs 1, blank, 1, 2
                // start records on rows 0 and 3, while rows 1 and 2 only add entries to record 1.
                if (strKey != "" && wTempKey != wKey || iterRow == 0)
                {
                    if (_GetGlobalCfg(wKey) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Error in line {0}, Key '{1}' already exists!", iterRow + 3, wKey);
                        return false;
                    }
                    pCfg = new GlobalCfg();

                    // Each scalar column below is fetched by name with a default of zero, false or
                    // an empty string passed to its getter, and lands in the matching field of the
                    // new record.
                    pCfg.m_wID = wKey;
                    pTxtTabFile.GetBoolean(iterRow, "Debug", false, out pCfg.m_bDebug);
                    pTxtTabFile.Getbyte(iterRow, "InitAccountType", 0, out pCfg.m_btInitAccountType);
                    pTxtTabFile.GetUInt32(iterRow, "TiLiRestoreTimeGap", 0, out pCfg.m_dwTiLiRestoreTimeGap);
                    pTxtTabFile.GetUtf16String(iterRow, "DayPassTime", "", out pCfg.m_strDayPassTime);
                    pTxtTabFile.GetUtf16String(iterRow, "RealDayPassTime", "", out pCfg.m_strRealDayPassTime);
                    pTxtTabFile.GetUInt32(iterRow, "FreeLotteryTimes", 0, out pCfg.m_dwFreeLotteryTimes);
                    pTxtTabFile.GetUInt32(iterRow, "QueueLocalServerExistTime", 0, out pCfg.m_dwQueueLocalServerExistTime);
                    pTxtTabFile.GetUInt32(iterRow, "ArenaBattleDelta", 0, out pCfg.m_dwArenaBattleDelta);
                    pTxtTabFile.GetUInt32(iterRow, "ArenaBattleFirstDelta", 0, out pCfg.m_dwArenaBattleFirstDelta);
                    pTxtTabFile.GetUInt32(iterRow, "ArenaBattleIntervalTime", 0, out pCfg.m_dwArenaBattleIntervalTime);
                    pTxtTabFile.GetUInt32(iterRow, "ShenDiaoBattleDelta", 0, out pCfg.m_dwShenDiaoBattleDelta);
                    pTxtTabFile.GetUInt32(iterRow, "ShenDiaoBattleFirstDelta", 0, out pCfg.m_dwShenDiaoBattleFirstDelta);
                    pTxtTabFile.GetUInt32(iterRow, "ShenDiaoBattleIntervalTime", 0, out pCfg.m_dwShenDiaoBattleIntervalTime);
                    pTxtTabFile.GetUInt32(iterRow, "GuildTeamQueueLevelDelta", 0, out pCfg.m_dwGuildTeamQueueLevelDelta);
                    pTxtTabFile.GetUInt32(iterRow, "GuildTeamQueueLevelFirstDelta", 0, out pCfg.m_dwGuildTeamQueueLevelFirstDelta);
                    pTxtTabFile.GetUInt32(iterRow, "GuildTeamQueueLevelIntervalTime", 0, out pCfg.m_dwGuildTeamQueueLevelIntervalTime);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiQueueMatchedAckTime", 0, out pCfg.m_dwTianTiQueueMatchedAckTime);
                    pTxtTabFile.GetUInt32(iterRow, "GuildTeamQueueMatchedAckTime", 0, out pCfg.m_dwGuildTeamQueueMatchedAckTime);
                    pTxtTabFile.GetUtf16String(iterRow, "ArenaRefreshNoticeTime", "", out pCfg.m_strArenaRefreshNoticeTime);
                    pTxtTabFile.GetUtf16String(iterRow, "ArenaRefreshTime", "", out pCfg.m_strArenaRefreshTime);
                    pTxtTabFile.GetUInt32(iterRow, "RankLevelUpdateTime", 0, out pCfg.m_dwRankLevelUpdateTime);
                    pTxtTabFile.GetUInt32(iterRow, "RankFightingGradeUpdateTime", 0, out pCfg.m_dwRankFightingGradeUpdateTime);
                    pTxtTabFile.GetUInt32(iterRow, "GameServerQuickSaveAccountTime", 0, out pCfg.m_dwGameServerQuickSaveAccountTime);
                    pTxtTabFile.GetUInt32(iterRow, "GameServerSlowSaveAccountTime", 0, out pCfg.m_dwGameServerSlowSaveAccountTime);
                    pTxtTabFile.GetUInt32(iterRow, "ManagerServerSaveAccountTime", 0, out pCfg.m_dwManagerServerSaveAccountTime);
                    pTxtTabFile.GetUInt32(iterRow, "ManagerServerQuickSaveAccountTime", 0, out pCfg.m_dwManagerServerQuickSaveAccountTime);
                    pTxtTabFile.GetUInt32(iterRow, "AccountFightingGradeSyncTime", 0, out pCfg.m_dwAccountFightingGradeSyncTime);
                    pTxtTabFile.GetUInt32(iterRow, "AccountFightingGradeUpdateTime", 0, out pCfg.m_dwAccountFightingGradeUpdateTime);
                    pTxtTabFile.GetUInt32(iterRow, "SaoDangTicket", 0, out pCfg.m_dwSaoDangTicket);
                    pTxtTabFile.GetUtf16String(iterRow, "TaoHuaEnemyFreshTime", "", out pCfg.m_strTaoHuaEnemyFreshTime);
                    pTxtTabFile.GetUtf16String(iterRow, "LoopRewardStartTime", "", out pCfg.m_strLoopRewardStartTime);
                    pTxtTabFile.GetUtf16String(iterRow, "LoopRewardEndTime", "", out pCfg.m_strLoopRewardEndTime);
                    pTxtTabFile.GetUtf16String(iterRow, "ChargeRewardBeginTime", "", out pCfg.m_strChargeRewardBeginTime);
                    pTxtTabFile.GetUInt32(iterRow, "ClientMaxTotalProtocolFrequency", 0, out pCfg.m_dwClientMaxTotalProtocolFrequency);
                    pTxtTabFile.GetUInt32(iterRow, "ClientMaxPreProtocolFrequency", 0, out pCfg.m_dwClientMaxPreProtocolFrequency);
                    pTxtTabFile.GetUInt32(iterRow, "ChangeHeroHpLimit", 0, out pCfg.m_dwChangeHeroHpLimit);
                    pTxtTabFile.GetUInt32(iterRow, "NextHeroHpLimit", 0, out pCfg.m_dwNextHeroHpLimit);
                    pTxtTabFile.GetInt32(iterRow, "ChangeHeroColdTime", 0, out pCfg.m_nChangeHeroColdTime);
                    pTxtTabFile.GetUInt32(iterRow, "FenForBuyOneYuanBao", 0, out pCfg.m_dwFenForBuyOneYuanBao);
                    pTxtTabFile.GetBoolean(iterRow, "NeedActivateCode", false, out pCfg.m_bNeedActivateCode);
                    pTxtTabFile.GetUInt16(iterRow, "EveryDayFlushTime", 0, out pCfg.m_wEveryDayFlushTime);
                    pTxtTabFile.GetUInt32(iterRow, "DianJinExp", 0, out pCfg.m_dwDianJinExp);
                    pTxtTabFile.GetUInt32(iterRow, "MaxOnLinePlayer", 0, out pCfg.m_dwMaxOnLinePlayer);
                    pTxtTabFile.GetUInt32(iterRow, "MaxLinkedPlayer", 0, out pCfg.m_dwMaxLinkedPlayer);
                    pTxtTabFile.GetUInt32(iterRow, "EverySecondLoginCount", 0, out pCfg.m_dwEverySecondLoginCount);
                    pTxtTabFile.GetUInt32(iterRow, "LoginQueueMax", 0, out pCfg.m_dwLoginQueueMax);
                    pTxtTabFile.GetUtf16String(iterRow, "QueueFullLogoutInfo", "", out pCfg.m_strQueueFullLogoutInfo);
                    pTxtTabFile.GetUInt32(iterRow, "ExpMedicineID", 0, out pCfg.m_dwExpMedicineID);
                    pTxtTabFile.GetUInt16(iterRow, "BuyExpMedicineCount", 0, out pCfg.m_wBuyExpMedicineCount);
                    pTxtTabFile.GetUInt32(iterRow, "BuyExpMedicineCost", 0, out pCfg.m_dwBuyExpMedicineCost);
                    pTxtTabFile.GetUInt32(iterRow, "RobotCount", 0, out pCfg.m_dwRobotCount);
                    pTxtTabFile.GetUInt32(iterRow, "DefaultHeadImageID", 0, out pCfg.m_dwDefaultHeadImageID);
                    string strRenameCost;
                    // List columns are read as text and split on the | character by
                    // StringUtility.ToArray into the record's collection; a false return aborts
                    // the whole load with a log naming the column and line iterRow + 3. Every
                    // later list column follows this same pattern.
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "RenameCost", "", out strRenameCost);
                    if (!StringUtility.ToArray(strRenameCost, '|', pCfg.m_oRenameCost))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'RenameCost' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt16(iterRow, "SendBonusMailFrequency", 0, out pCfg.m_wSendBonusMailFrequency);
                    pTxtTabFile.GetUtf16String(iterRow, "GlobalMailSender", "", out pCfg.m_strGlobalMailSender);
                    pTxtTabFile.GetUInt32(iterRow, "ChargePackageFenCount", 0, out pCfg.m_dwChargePackageFenCount);
                    pTxtTabFile.GetUInt32(iterRow, "ChargePackageDropID", 0, out pCfg.m_dwChargePackageDropID);
                    pTxtTabFile.GetUInt32(iterRow, "SumChargeRewardDayCount", 0, out pCfg.m_dwSumChargeRewardDayCount);
                    pTxtTabFile.GetUInt32(iterRow, "MonthCardFirstYuanBaoCount", 0, out pCfg.m_dwMonthCardFirstYuanBaoCount);
                    pTxtTabFile.GetUInt32(iterRow, "MonthCardDayCount", 0, out pCfg.m_dwMonthCardDayCount);
                    pTxtTabFile.GetUInt32(iterRow, "MonthCardSpendFen", 0, out pCfg.m_dwMonthCardSpendFen);
                    pTxtTabFile.GetUInt32(iterRow, "MonthCardEveryDayGiveYuanBao", 0, out pCfg.m_dwMonthCardEveryDayGiveYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "ForeverCardSpendFen", 0, out pCfg.m_dwForeverCardSpendFen);
                    pTxtTabFile.GetUInt32(iterRow, "ForeverCardFirstYuanBaoCount", 0, out pCfg.m_dwForeverCardFirstYuanBaoCount);
                    pTxtTabFile.GetUInt32(iterRow, "ForeverCardEveryDayGiveYuanBao", 0, out pCfg.m_dwForeverCardEveryDayGiveYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeTiLiSpendFen", 0, out pCfg.m_dwChargeTiLiSpendFen);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeTiLiCount", 0, out pCfg.m_dwChargeTiLiCount);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeWeekTiLiSpendFen", 0, out pCfg.m_dwChargeWeekTiLiSpendFen);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeWeekTiLiYuanbao", 0, out pCfg.m_dwChargeWeekTiLiYuanbao);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeWeekTiLiCount", 0, out pCfg.m_dwChargeWeekTiLiCount);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeWeekTiLiDay", 0, out pCfg.m_dwChargeWeekTiLiDay);
                    pTxtTabFile.GetUInt32(iterRow, "RankTowersStarsTime", 0, out pCfg.m_dwRankTowersStarsTime);
                    pTxtTabFile.GetUInt32(iterRow, "FundYuanBao", 0, out pCfg.m_dwFundYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "InitTianTiMaxScore", 0, out pCfg.m_dwInitTianTiMaxScore);
                    pTxtTabFile.GetUInt32(iterRow, "InitTianTiScore", 0, out pCfg.m_dwInitTianTiScore);
                    pTxtTabFile.GetUInt32(iterRow, "AllServerTianTiSeasonEndRewardPlayCount", 0, out pCfg.m_dwAllServerTianTiSeasonEndRewardPlayCount);
                    pTxtTabFile.GetUInt32(iterRow, "LocalServerTianTiSeasonEndRewardPlayCount", 0, out pCfg.m_dwLocalServerTianTiSeasonEndRewardPlayCount);
                    string strTianTiSeasonEveryDayOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "TianTiSeasonEveryDayOpenTime", "", out strTianTiSeasonEveryDayOpenTime);
                    if (!StringUtility.ToArray(strTianTiSeasonEveryDayOpenTime, '|', pCfg.m_oTianTiSeasonEveryDayOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'TianTiSeasonEveryDayOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strTianTiSeasonEveryWeekTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "TianTiSeasonEveryWeekTime", "", out strTianTiSeasonEveryWeekTime);
                    if (!StringUtility.ToArray(strTianTiSeasonEveryWeekTime, '|', pCfg.m_oTianTiSeasonEveryWeekTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'TianTiSeasonEveryWeekTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strZhengBaDefaultHeroID;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ZhengBaDefaultHeroID", "", out strZhengBaDefaultHeroID);
                    if (!StringUtility.ToArray(strZhengBaDefaultHeroID, '|', pCfg.m_oZhengBaDefaultHeroID))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ZhengBaDefaultHeroID' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt16(iterRow, "DefendKaiFengBoxDropID", 0, out pCfg.m_wDefendKaiFengBoxDropID);
                    string strTowersResetCost;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "TowersResetCost", "", out strTowersResetCost);
                    if (!StringUtility.ToArray(strTowersResetCost, '|', pCfg.m_oTowersResetCost))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'TowersResetCost' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "TestServerZoneID", 0, out pCfg.m_dwTestServerZoneID);
                    pTxtTabFile.GetUInt32(iterRow, "TestServerCount", 0, out pCfg.m_dwTestServerCount);
                    pTxtTabFile.GetUInt16(iterRow, "MaxSkillPoint", 0, out pCfg.m_wMaxSkillPoint);
                    pTxtTabFile.Getbyte(iterRow, "VipForFund", 0, out pCfg.m_btVipForFund);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiStartBattleBuffID", 0, out pCfg.m_dwTianTiStartBattleBuffID);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiStartBattleBuffLevel", 0, out pCfg.m_dwTianTiStartBattleBuffLevel);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeTiLiRewardMinYuanBao", 0, out pCfg.m_dwChargeTiLiRewardMinYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeTiLiRewardYuanBaoRate", 0, out pCfg.m_dwChargeTiLiRewardYuanBaoRate);
                    pTxtTabFile.GetUInt32(iterRow, "ChargeTiLiRewardMaxYuanBao", 0, out pCfg.m_dwChargeTiLiRewardMaxYuanBao);
                    pTxtTabFile.GetUInt16(iterRow, "ArenaBuffID", 0, out pCfg.m_wArenaBuffID);
                    pTxtTabFile.GetUtf16String(iterRow, "FriendCloseMessage", "", out pCfg.m_strFriendCloseMessage);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiRewardCountEveryDay", 0, out pCfg.m_dwTianTiRewardCountEveryDay);
                    pTxtTabFile.GetUInt32(iterRow, "ReFreshTaoHuaCost", 0, out pCfg.m_dwReFreshTaoHuaCost);
                    string strDefendKaiFengOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "DefendKaiFengOpenTime", "", out strDefendKaiFengOpenTime);
                    if (!StringUtility.ToArray(strDefendKaiFengOpenTime, '|', pCfg.m_oDefendKaiFengOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'DefendKaiFengOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "ZhengBaMaxDamage", 0, out pCfg.m_dwZhengBaMaxDamage);
                    pTxtTabFile.Getbyte(iterRow, "JumpZhengBaVipLevel", 0, out pCfg.m_btJumpZhengBaVipLevel);
                    pTxtTabFile.GetUInt32(iterRow, "DefendKaifengWeekDropID", 0, out pCfg.m_dwDefendKaifengWeekDropID);
                    pTxtTabFile.GetUInt16(iterRow, "ArenaFightMap", 0, out pCfg.m_wArenaFightMap);
                    pTxtTabFile.GetUInt32(iterRow, "AutoChargeOnLogin", 0, out pCfg.m_dwAutoChargeOnLogin);

                    pTxtTabFile.GetUInt32(iterRow, "ForbidTalkTime", 0, out pCfg.m_dwForbidTalkTime);
                    pTxtTabFile.GetUInt32(iterRow, "ForbidTalkCD", 0, out pCfg.m_dwForbidTalkCD);
                    pTxtTabFile.GetUInt32(iterRow, "ForbidTalkMaxAccountCount", 0, out pCfg.m_dwForbidTalkMaxAccountCount);
                    pTxtTabFile.Getbyte(iterRow, "SendMailToMemberMaxCount", 0, out pCfg.m_btSendMailToMemberMaxCount);

                    pTxtTabFile.GetUInt16(iterRow, "ZhengbaMap", 0, out pCfg.m_wZhengbaMap);
                    string strFestivalTypes;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "FestivalTypes", "", out strFestivalTypes);
                    if (!StringUtility.ToArray(strFestivalTypes, '|', pCfg.m_oFestivalTypes))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'FestivalTypes' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUtf16String(iterRow, "FestivalTitle", "", out pCfg.m_strFestivalTitle);
                    string strFestivalDescriptions;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "FestivalDescriptions", "", out strFestivalDescriptions);
                    if (!StringUtility.ToArray(strFestivalDescriptions, '|', pCfg.m_oFestivalDescriptions))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'FestivalDescriptions' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "GuildViceLeaderLimit", 0, out pCfg.m_dwGuildViceLeaderLimit);

                    pTxtTabFile.GetUInt32(iterRow, "TaoHuaFightingBase", 0, out pCfg.m_dwTaoHuaFightingBase);
                    pTxtTabFile.GetUInt16(iterRow, "HundredsTowersBaseMap", 0, out pCfg.m_wHundredsTowersBaseMap);
                    pTxtTabFile.GetUtf16String(iterRow, "FormatLogRankingClock", "", out pCfg.m_strFormatLogRankingClock);
                    pTxtTabFile.Getbyte(iterRow, "GuildBossAccountCount", 0, out pCfg.m_btGuildBossAccountCount);
                    pTxtTabFile.GetUInt32(iterRow, "InheritItemID", 0, out pCfg.m_dwInheritItemID);
                    string strGuildBossOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "GuildBossOpenTime", "", out strGuildBossOpenTime);
                    if (!StringUtility.ToArray(strGuildBossOpenTime, '|', pCfg.m_oGuildBossOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'GuildBossOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "TaoHuaRefreshVip", 0, out pCfg.m_dwTaoHuaRefreshVip);
                    pTxtTabFile.GetUInt32(iterRow, "HeroDecomposeItemID", 0, out pCfg.m_dwHeroDecomposeItemID);
                    pTxtTabFile.GetUInt32(iterRow, "DefendKaiFengOpenLevel", 0, out pCfg.m_dwDefendKaiFengOpenLevel);
                    pTxtTabFile.GetUInt32(iterRow, "GuildBossOpenLevel", 0, out pCfg.m_dwGuildBossOpenLevel);
                    pTxtTabFile.GetUInt32(iterRow, "GuildQuestionOpenLevel", 0, out pCfg.m_dwGuildQuestionOpenLevel);
                    pTxtTabFile.GetFloat(iterRow, "7DayHongBaoRate", 0.0f, out pCfg.m_f7DayHongBaoRate);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiFailCount", 0, out pCfg.m_dwTianTiFailCount);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiMinusScoreForFail", 0, out pCfg.m_dwTianTiMinusScoreForFail);
                    pTxtTabFile.GetFloat(iterRow, "QingYuanRestrictionInitCoef", 0.0f, out pCfg.m_fQingYuanRestrictionInitCoef);
                    pTxtTabFile.GetFloat(iterRow, "QingYuanRestrictionIncreaseCoef", 0.0f, out pCfg.m_fQingYuanRestrictionIncreaseCoef);
                    pTxtTabFile.GetFloat(iterRow, "GuildBossTopRankRefreshSec", 0.0f, out pCfg.m_fGuildBossTopRankRefreshSec);
                    pTxtTabFile.GetFloat(iterRow, "GuildBossChangeHeroAfterDeadCountDownSec", 0.0f, out pCfg.m_fGuildBossChangeHeroAfterDeadCountDownSec);
                    pTxtTabFile.GetFloat(iterRow, "MessageDelayShowSecAfterInteraction", 0.0f, out pCfg.m_fMessageDelayShowSecAfterInteraction);
                    pTxtTabFile.GetUInt16(iterRow, "SendChatVoiceAccountLevel", 0, out pCfg.m_wSendChatVoiceAccountLevel);
                    pTxtTabFile.GetUInt16(iterRow, "SendChatVoiceVIPLevel", 0, out pCfg.m_wSendChatVoiceVIPLevel);
                    string strSystemMsgHeroID;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "SystemMsgHeroID", "", out strSystemMsgHeroID);
                    if (!StringUtility.ToArray(strSystemMsgHeroID, '|', pCfg.m_oSystemMsgHeroID))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'SystemMsgHeroID' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "DefendKaiFengInviteCD", 0, out pCfg.m_dwDefendKaiFengInviteCD);
                    pTxtTabFile.GetInt32(iterRow, "TianTiChangeHeroCD", 0, out pCfg.m_nTianTiChangeHeroCD);
                    pTxtTabFile.GetUInt32(iterRow, "InviteFightLevel", 0, out pCfg.m_dwInviteFightLevel);
                    pTxtTabFile.GetUInt32(iterRow, "InviteFightCD", 0, out pCfg.m_dwInviteFightCD);
                    pTxtTabFile.GetUInt32(iterRow, "ExtraGuildContributionCount", 0, out pCfg.m_dwExtraGuildContributionCount);
                    pTxtTabFile.GetUInt16(iterRow, "MinGuildBossMemberCount", 0, out pCfg.m_wMinGuildBossMemberCount);
                    string strAnswerQuestionOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "AnswerQuestionOpenTime", "", out strAnswerQuestionOpenTime);
                    if (!StringUtility.ToArray(strAnswerQuestionOpenTime, '|', pCfg.m_oAnswerQuestionOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'AnswerQuestionOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "AnswerQuestionReadyTime", 0, out pCfg.m_dwAnswerQuestionReadyTime);
                    pTxtTabFile.GetUInt16(iterRow, "GuildCampQuestionTime", 0, out pCfg.m_wGuildCampQuestionTime);
                    // Vector fields are filled one component at a time from columns whose names
                    // end in .X, .Y and .Z.
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow1.X", 0.0f, out pCfg.m_oAnswerArrow1.m_fX);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow1.Y", 0.0f, out pCfg.m_oAnswerArrow1.m_fY);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow1.Z", 0.0f, out pCfg.m_oAnswerArrow1.m_fZ);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow1YRotation", 0.0f, out pCfg.m_fAnswerArrow1YRotation);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow2.X", 0.0f, out pCfg.m_oAnswerArrow2.m_fX);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow2.Y", 0.0f, out pCfg.m_oAnswerArrow2.m_fY);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow2.Z", 0.0f, out pCfg.m_oAnswerArrow2.m_fZ);
                    pTxtTabFile.GetFloat(iterRow, "AnswerArrow2YRotation", 0.0f, out pCfg.m_fAnswerArrow2YRotation);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition1.X", 0.0f, out pCfg.m_oAnswerPosition1.m_fX);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition1.Y", 0.0f, out pCfg.m_oAnswerPosition1.m_fY);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition1.Z", 0.0f, out pCfg.m_oAnswerPosition1.m_fZ);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition2.X", 0.0f, out pCfg.m_oAnswerPosition2.m_fX);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition2.Y", 0.0f, out pCfg.m_oAnswerPosition2.m_fY);
                    pTxtTabFile.GetFloat(iterRow, "AnswerPosition2.Z", 0.0f, out pCfg.m_oAnswerPosition2.m_fZ);
                    pTxtTabFile.GetFloat(iterRow, "AnswerAreaYRotation1", 0.0f, out pCfg.m_fAnswerAreaYRotation1);
                    pTxtTabFile.GetFloat(iterRow, "AnswerAreaYRotation2", 0.0f, out pCfg.m_fAnswerAreaYRotation2);
                    pTxtTabFile.GetFloat(iterRow, "AnswerAreaLength", 0.0f, out pCfg.m_fAnswerAreaLength);
                    pTxtTabFile.GetFloat(iterRow, "AnswerAreaWidth", 0.0f, out pCfg.m_fAnswerAreaWidth);
                    pTxtTabFile.GetFloat(iterRow, "AnswerRankRefreshInterval", 0.0f, out pCfg.m_fAnswerRankRefreshInterval);
                    pTxtTabFile.GetUInt32(iterRow, "QuestionSendTiLi", 0, out pCfg.m_dwQuestionSendTiLi);
                    pTxtTabFile.GetFloat(iterRow, "ShowAnswerTime", 0.0f, out pCfg.m_fShowAnswerTime);
                    pTxtTabFile.GetFloat(iterRow, "ShowAnswerResultTime", 0.0f, out pCfg.m_fShowAnswerResultTime);
                    pTxtTabFile.GetFloat(iterRow, "NextQuestionComingHintTime", 0.0f, out pCfg.m_fNextQuestionComingHintTime);
                    pTxtTabFile.GetFloat(iterRow, "FinishQuestionHintTime", 0.0f, out pCfg.m_fFinishQuestionHintTime);
                    pTxtTabFile.GetUInt32(iterRow, "NewQuestionInterval", 0, out pCfg.m_dwNewQuestionInterval);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3QueueMatchedAckTime", 0, out pCfg.m_dwPK3V3QueueMatchedAckTime);
                    pTxtTabFile.GetUInt32(iterRow, "InitPK3V3MaxScore", 0, out pCfg.m_dwInitPK3V3MaxScore);
                    pTxtTabFile.GetUInt32(iterRow, "InitPK3V3Score", 0, out pCfg.m_dwInitPK3V3Score);
                    pTxtTabFile.GetUInt32(iterRow, "AllServerPK3V3SeasonEndRewardPlayCount", 0, out pCfg.m_dwAllServerPK3V3SeasonEndRewardPlayCount);
                    pTxtTabFile.GetUInt32(iterRow, "LocalServerPK3V3SeasonEndRewardPlayCount", 0, out pCfg.m_dwLocalServerPK3V3SeasonEndRewardPlayCount);
                    string strPK3V3SeasonEveryDayOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "PK3V3SeasonEveryDayOpenTime", "", out strPK3V3SeasonEveryDayOpenTime);
                    if (!StringUtility.ToArray(strPK3V3SeasonEveryDayOpenTime, '|', pCfg.m_oPK3V3SeasonEveryDayOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'PK3V3SeasonEveryDayOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strPK3V3SeasonEveryWeekTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "PK3V3SeasonEveryWeekTime", "", out strPK3V3SeasonEveryWeekTime);
                    if (!StringUtility.ToArray(strPK3V3SeasonEveryWeekTime, '|', pCfg.m_oPK3V3SeasonEveryWeekTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'PK3V3SeasonEveryWeekTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3RewardCountEveryDay", 0, out pCfg.m_dwPK3V3RewardCountEveryDay);
                    pTxtTabFile.GetInt32(iterRow, "MaxPK3V3MatchScore", 0, out pCfg.m_nMaxPK3V3MatchScore);
                    pTxtTabFile.GetInt32(iterRow, "InitPK3V3MatchScore", 0, out pCfg.m_nInitPK3V3MatchScore);
                    // These coefficients are read as double, unlike the float rates elsewhere in
                    // the row, so they keep double precision in GlobalCfg.
                    pTxtTabFile.GetDouble(iterRow, "RealPK3V3WinRateScoreXiShu", 0.0, out pCfg.m_dRealPK3V3WinRateScoreXiShu);
                    pTxtTabFile.GetDouble(iterRow, "RealPK3V3WinCountScoreXiShu", 0.0, out pCfg.m_dRealPK3V3WinCountScoreXiShu);
                    pTxtTabFile.GetUInt32(iterRow, "MinPK3V3WinCount", 0, out pCfg.m_dwMinPK3V3WinCount);
                    pTxtTabFile.GetDouble(iterRow, "RealPK3V3FailCountScoreXiShu", 0.0, out pCfg.m_dRealPK3V3FailCountScoreXiShu);
                    pTxtTabFile.GetUInt32(iterRow, "MinPK3V3FailCount", 0, out pCfg.m_dwMinPK3V3FailCount);
                    pTxtTabFile.GetDouble(iterRow, "TwoPK3V3TeamXiShu", 0.0, out pCfg.m_dTwoPK3V3TeamXiShu);
                    pTxtTabFile.GetDouble(iterRow, "ThreePK3V3TeamXiShu", 0.0, out pCfg.m_dThreePK3V3TeamXiShu);
                    pTxtTabFile.GetDouble(iterRow, "PK3V3TeamSumDeltaXiShu", 0.0, out pCfg.m_dPK3V3TeamSumDeltaXiShu);
                    pTxtTabFile.GetDouble(iterRow, "PK3V3AllMaxMinDeltaXiShu", 0.0, out pCfg.m_dPK3V3AllMaxMinDeltaXiShu);
                    pTxtTabFile.GetDouble(iterRow, "PK3V3TwoTeamMaxDeltaXiShu", 0.0, out pCfg.m_dPK3V3TwoTeamMaxDeltaXiShu);
                    pTxtTabFile.GetDouble(iterRow, "PK3V3TwoTeamMinDeltaXiShu", 0.0, out pCfg.m_dPK3V3TwoTeamMinDeltaXiShu);
                    pTxtTabFile.GetDouble(iterRow, "PK3V3BattleDelta", 0.0, out pCfg.m_dPK3V3BattleDelta);
                    pTxtTabFile.GetInt32(iterRow, "MaxPK3V3WinScore", 0, out pCfg.m_nMaxPK3V3WinScore);
                    pTxtTabFile.GetInt32(iterRow, "MinPK3V3WinScore", 0, out pCfg.m_nMinPK3V3WinScore);
                    pTxtTabFile.GetInt32(iterRow, "PK3V3WinScoreDivXiShu", 0, out pCfg.m_nPK3V3WinScoreDivXiShu);
                    pTxtTabFile.GetInt32(iterRow, "PK3V3WinScoreAddXiShu", 0, out pCfg.m_nPK3V3WinScoreAddXiShu);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3QueueCfgID", 0, out pCfg.m_dwPK3V3QueueCfgID);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3RewardItemID", 0, out pCfg.m_dwPK3V3RewardItemID);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3WinRewardItemCount", 0, out pCfg.m_dwPK3V3WinRewardItemCount);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3FailRewardItemCount", 0, out pCfg.m_dwPK3V3FailRewardItemCount);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3MaxRewardItemCount", 0, out pCfg.m_dwPK3V3MaxRewardItemCount);
                    pTxtTabFile.Getbyte(iterRow, "QuestionWinFXTinkles", 0, out pCfg.m_btQuestionWinFXTinkles);
                    pTxtTabFile.GetUInt16(iterRow, "NormalShopID", 0, out pCfg.m_wNormalShopID);
                    string strLimitLevelGoodsStartTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "LimitLevelGoodsStartTime", "", out strLimitLevelGoodsStartTime);
                    if (!StringUtility.ToArray(strLimitLevelGoodsStartTime, '|', pCfg.m_oLimitLevelGoodsStartTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'LimitLevelGoodsStartTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strLimitLevelGoodsEndTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "LimitLevelGoodsEndTime", "", out strLimitLevelGoodsEndTime);
                    if (!StringUtility.ToArray(strLimitLevelGoodsEndTime, '|', pCfg.m_oLimitLevelGoodsEndTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'LimitLevelGoodsEndTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarSectionTime", 0, out pCfg.m_dwGuildWarSectionTime);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarFightTime", 0, out pCfg.m_dwGuildWarFightTime);
                    string strGuildWarMapID;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "GuildWarMapID", "", out strGuildWarMapID);
                    if (!StringUtility.ToArray(strGuildWarMapID, '|', pCfg.m_oGuildWarMapID))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'GuildWarMapID' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "AllServerChatItemID", 0, out pCfg.m_dwAllServerChatItemID);
                    pTxtTabFile.GetUInt32(iterRow, "AllServerSendChatVoiceAccountLevel", 0, out pCfg.m_dwAllServerSendChatVoiceAccountLevel);
                    pTxtTabFile.GetUInt32(iterRow, "AllServerSendChatVoiceVIPLevel", 0, out pCfg.m_dwAllServerSendChatVoiceVIPLevel);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarMaxReviveCount", 0, out pCfg.m_dwGuildWarMaxReviveCount);
                    pTxtTabFile.GetUInt16(iterRow, "PK3V3BuffID1", 0, out pCfg.m_wPK3V3BuffID1);
                    pTxtTabFile.GetUInt16(iterRow, "PK3V3BuffID2", 0, out pCfg.m_wPK3V3BuffID2);
                    pTxtTabFile.GetUtf16String(iterRow, "DropZhuanPanStartTime", "", out pCfg.m_strDropZhuanPanStartTime);
                    pTxtTabFile.GetUInt32(iterRow, "DropZhuanPanTimeLen", 0, out pCfg.m_dwDropZhuanPanTimeLen);
                    pTxtTabFile.GetUInt32(iterRow, "BonusZhuanPanNeedCount", 0, out pCfg.m_dwBonusZhuanPanNeedCount);
                    pTxtTabFile.GetUInt32(iterRow, "DropZhuanPanCostYuanBao", 0, out pCfg.m_dwDropZhuanPanCostYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarScoreGap", 0, out pCfg.m_dwGuildWarScoreGap);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarLastTime", 0, out pCfg.m_dwGuildWarLastTime);
                    pTxtTabFile.GetDouble(iterRow, "RealTianTiWinRateScoreXiShu", 0.0, out pCfg.m_dRealTianTiWinRateScoreXiShu);
                    pTxtTabFile.GetDouble(iterRow, "RealTianTiWinCountScoreXiShu", 0.0, out pCfg.m_dRealTianTiWinCountScoreXiShu);
                    pTxtTabFile.GetUInt32(iterRow, "MinTianTiWinCount", 0, out pCfg.m_dwMinTianTiWinCount);
                    pTxtTabFile.GetDouble(iterRow, "RealTianTiFailCountScoreXiShu", 0.0, out pCfg.m_dRealTianTiFailCountScoreXiShu);
                    pTxtTabFile.GetUInt32(iterRow, "MinTianTiFailCount", 0, out pCfg.m_dwMinTianTiFailCount);
                    pTxtTabFile.GetUInt32(iterRow, "InheritAwakedHeroCost", 0, out pCfg.m_dwInheritAwakedHeroCost);
                    pTxtTabFile.GetUInt32(iterRow, "InheritHeroMaxCost", 0, out pCfg.m_dwInheritHeroMaxCost);
                    string strRealArenaFightingGradeDelta;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "RealArenaFightingGradeDelta", "", out strRealArenaFightingGradeDelta);
                    if (!StringUtility.ToArray(strRealArenaFightingGradeDelta, '|', pCfg.m_oRealArenaFightingGradeDelta))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'RealArenaFightingGradeDelta' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strRealArenaFightingGradeBuff;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "RealArenaFightingGradeBuff", "", out strRealArenaFightingGradeBuff);
                    if (!StringUtility.ToArray(strRealArenaFightingGradeBuff, '|', pCfg.m_oRealArenaFightingGradeBuff))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'RealArenaFightingGradeBuff' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarBannerScore", 0, out pCfg.m_dwGuildWarBannerScore);
                    pTxtTabFile.GetUtf16String(iterRow, "FristChargeRewardTime", "", out pCfg.m_strFristChargeRewardTime);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarDeadCountDown", 0, out pCfg.m_dwGuildWarDeadCountDown);
                    pTxtTabFile.GetUInt32(iterRow, "ReturnRedPacketTime", 0, out pCfg.m_dwReturnRedPacketTime);
                    pTxtTabFile.GetUInt32(iterRow, "DeleteRedPacketDay", 0, out pCfg.m_dwDeleteRedPacketDay);
                    pTxtTabFile.GetUInt32(iterRow, "SoulBoxThemeYuanBaoCount", 0, out pCfg.m_dwSoulBoxThemeYuanBaoCount);
                    pTxtTabFile.GetFloat(iterRow, "VIPDailyTaskExpExtraRate", 0.0f, out pCfg.m_fVIPDailyTaskExpExtraRate);
                    pTxtTabFile.GetFloat(iterRow, "VIPYuanbaoTiLiExtraRate", 0.0f, out pCfg.m_fVIPYuanbaoTiLiExtraRate);
                    pTxtTabFile.GetFloat(iterRow, "VIPChargeTiLiExtraRate", 0.0f, out pCfg.m_fVIPChargeTiLiExtraRate);
                    pTxtTabFile.GetFloat(iterRow, "VIPDailyTaskShenExpExtraRate", 0.0f, out pCfg.m_fVIPDailyTaskShenExpExtraRate);
                    pTxtTabFile.GetFloat(iterRow, "VIPYuanbaoShenTiLiExtraRate", 0.0f, out pCfg.m_fVIPYuanbaoShenTiLiExtraRate);
                    pTxtTabFile.GetFloat(iterRow, "VIPChargeShenTiLiExtraRate", 0.0f, out pCfg.m_fVIPChargeShenTiLiExtraRate);
                    string strFestivalCampaignYuanBaoCount;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "FestivalCampaignYuanBaoCount", "", out strFestivalCampaignYuanBaoCount);
                    if (!StringUtility.ToArray(strFestivalCampaignYuanBaoCount, '|', pCfg.m_oFestivalCampaignYuanBaoCount))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'FestivalCampaignYuanBaoCount' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "CCLOpenLevel", 0, out pCfg.m_dwCCLOpenLevel);
                    pTxtTabFile.GetUtf16String(iterRow, "7DayHongBaoStartTime", "", out pCfg.m_str7DayHongBaoStartTime);
                    pTxtTabFile.GetUInt32(iterRow, "CCLThemeYuanBaoCount", 0, out pCfg.m_dwCCLThemeYuanBaoCount);
                    pTxtTabFile.GetUInt16(iterRow, "ShenDiaoExtraRewardCount", 0, out pCfg.m_wShenDiaoExtraRewardCount);
                    string strShenDiaoEveryDayOpenTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ShenDiaoEveryDayOpenTime", "", out strShenDiaoEveryDayOpenTime);
                    if (!StringUtility.ToArray(strShenDiaoEveryDayOpenTime, '|', pCfg.m_oShenDiaoEveryDayOpenTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ShenDiaoEveryDayOpenTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUInt32(iterRow, "ShenDiaoQueueMatchedAckTime", 0, out pCfg.m_dwShenDiaoQueueMatchedAckTime);
                    pTxtTabFile.GetUInt16(iterRow, "ShenDiaoEveryDayRewardCount", 0, out pCfg.m_wShenDiaoEveryDayRewardCount);
                    pTxtTabFile.GetUInt32(iterRow, "BuyShenDiaoExtraRewardCountSpend", 0, out pCfg.m_dwBuyShenDiaoExtraRewardCountSpend);
                    pTxtTabFile.GetUInt32(iterRow, "WeaponDecomposeYuanBaoCount", 0, out pCfg.m_dwWeaponDecomposeYuanBaoCount);
                    pTxtTabFile.GetUInt32(iterRow, "DemoteFriendshipYuanbao", 0, out pCfg.m_dwDemoteFriendshipYuanbao);
                    pTxtTabFile.GetUInt32(iterRow, "DemoteFriendshipItemID", 0, out pCfg.m_dwDemoteFriendshipItemID);
                    pTxtTabFile.GetUInt32(iterRow, "DemoteFriendshipItemCount", 0, out pCfg.m_dwDemoteFriendshipItemCount);
                    pTxtTabFile.GetUInt32(iterRow, "SoulBoxOnceItemID", 0, out pCfg.m_dwSoulBoxOnceItemID);
                    pTxtTabFile.GetFloat(iterRow, "ReBuyTiLiYuanBaoRate", 0.0f, out pCfg.m_fReBuyTiLiYuanBaoRate);
                    string strReBuyTaskIDs;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ReBuyTaskIDs", "", out strReBuyTaskIDs);
                    if (!StringUtility.ToArray(strReBuyTaskIDs, '|', pCfg.m_oReBuyTaskIDs))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ReBuyTaskIDs' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetUtf16String(iterRow, "ResetLevelGoodsDate", "", out pCfg.m_strResetLevelGoodsDate);
                    pTxtTabFile.GetUtf16String(iterRow, "ResetShenLevelGoodsDate", "", out pCfg.m_strResetShenLevelGoodsDate);
                    pTxtTabFile.GetUInt32(iterRow, "EliteWatchingRewardCount", 0, out pCfg.m_dwEliteWatchingRewardCount);
                    string strShenLevelGoodsStartTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ShenLevelGoodsStartTime", "", out strShenLevelGoodsStartTime);
                    if (!StringUtility.ToArray(strShenLevelGoodsStartTime, '|', pCfg.m_oShenLevelGoodsStartTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ShenLevelGoodsStartTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    string strShenLevelGoodsEndTime;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ShenLevelGoodsEndTime", "", out strShenLevelGoodsEndTime);
                    if (!StringUtility.ToArray(strShenLevelGoodsEndTime, '|', pCfg.m_oShenLevelGoodsEndTime))
                    {
                        CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ShenLevelGoodsEndTime' is error in Row {0}!", iterRow + 3);
                        return false;
                    }
                    pTxtTabFile.GetFloat(iterRow, "ReBuyExp2YuanBaoRate", 0.0f, out pCfg.m_fReBuyExp2YuanBaoRate);
                    pTxtTabFile.GetUInt32(iterRow, "MaxWatchSceneCount", 0, out pCfg.m_dwMaxWatchSceneCount);
                    pTxtTabFile.GetUtf16String(iterRow, "MoneyGiftResetTime", "", out pCfg.m_strMoneyGiftResetTime);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarSceneCountLimit", 0, out pCfg.m_dwGuildWarSceneCountLimit);
                    pTxtTabFile.GetUInt16(iterRow, "EliteFlowerSupport", 0, out pCfg.m_wEliteFlowerSupport);
                    pTxtTabFile.GetUInt16(iterRow, "EliteFlightSupport", 0, out pCfg.m_wEliteFlightSupport);
                    pTxtTabFile.GetUInt32(iterRow, "EliteFlowerRefreshTime", 0, out pCfg.m_dwEliteFlowerRefreshTime);
                    pTxtTabFile.GetUInt32(iterRow, "ReBuyExpMaxLimit", 0, out pCfg.m_dwReBuyExpMaxLimit);
                    pTxtTabFile.GetUInt32(iterRow, "StartSummonBossCount", 0, out pCfg.m_dwStartSummonBossCount);
                    pTxtTabFile.GetUInt32(iterRow, "EnterSummonBossCount", 0, out pCfg.m_dwEnterSummonBossCount);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossKeepTime", 0, out pCfg.m_dwSummonBossKeepTime);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossHistoryTime", 0, out pCfg.m_dwSummonBossHistoryTime);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossHistoryCount", 0, out pCfg.m_dwSummonBossHistoryCount);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossFriendCount", 0, out pCfg.m_dwSummonBossFriendCount);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossEnterCountTheSameTime", 0, out pCfg.m_dwSummonBossEnterCountTheSameTime);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossEnterPrice", 0, out pCfg.m_dwSummonBossEnterPrice);
                    pTxtTabFile.GetUInt32(iterRow, "SummonBossStartPrice", 0, out pCfg.m_dwSummonBossStartPrice);
                    pTxtTabFile.GetUInt32(iterRow, "Pk3v3NoFinishTime", 0, out pCfg.m_dwPk3v3NoFinishTime);
                    pTxtTabFile.GetUInt32(iterRow, "TianTiGemProbability", 0, out pCfg.m_dwTianTiGemProbability);
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3GemProbability", 0, out pCfg.m_dwPK3V3GemProbability);
                    pTxtTabFile.GetUInt32(iterRow, "GuildWarGemProbability", 0, out pCfg.m_dwGuildWarGemProbability);
                    pTxtTabFile.GetUInt32(iterRow, "EliteGemProbability", 0, out pCfg.m_dwEliteGemProbability);
                    pTxtTabFile.GetUInt32(iterRow, "MoneyGiftGemProbability", 0, out pCfg.m_dwMoneyGiftGemProbability);
                    pTxtTabFile.GetUInt32(iterRow, "MoneyGiftGemID1", 0, out pCfg.m_dwMoneyGiftGemID1);
                    pTxtTabFile.GetUInt32(iterRow, "MoneyGiftGemID2", 0, out pCfg.m_dwMoneyGiftGemID2);
                    pTxtTabFile.GetUInt32(iterRow, "MaxFreeShenDiaoMapSaoDangCount", 0, out pCfg.m_dwMaxFreeShenDiaoMapSaoDangCount);
                    pTxtTabFile.GetBoolean(iterRow, "CanLotteryUseYuanBao", false, out pCfg.m_bCanLotteryUseYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "MingRenTangCount", 0, out pCfg.m_dwMingRenTangCount);
                    pTxtTabFile.GetUInt32(iterRow, "MaxAwakeCoinCountToday", 0, out pCfg.m_dwMaxAwakeCoinCountToday);
                    pTxtTabFile.GetUInt32(iterRow, "MaxTianTiTokenCountToday", 0, out pCfg.m_dwMaxTianTiTokenCountToday);
                    pTxtTabFile.GetUInt32(iterRow, "BuyTiLiPresentItemID", 0, out pCfg.m_dwBuyTiLiPresentItemID);
                    pTxtTabFile.GetUInt32(iterRow, "BuyTiLiPresentItemCount", 0, out pCfg.m_dwBuyTiLiPresentItemCount);
                    pTxtTabFile.GetUtf16String(iterRow, "FestivalLotteryStoreCloseClock", "", out pCfg.m_strFestivalLotteryStoreCloseClock);
                    pTxtTabFile.GetUInt32(iterRow, "RecycleAcupointCost", 0, out pCfg.m_dwRecycleAcupointCost);
                    pTxtTabFile.GetUInt32(iterRow, "ChampionMapID", 0, out pCfg.m_dwChampionMapID);
                    pTxtTabFile.GetUInt32(iterRow, "GodcastUnlockStars", 0, out pCfg.m_dwGodcastUnlockStars);
                    pTxtTabFile.GetUInt32(iterRow, "GambleChampionYuanBao", 0, out pCfg.m_dwGambleChampionYuanBao);
                    pTxtTabFile.GetUInt32(iterRow, "VIPPackageSeqID", 0, out pCfg.m_dwVIPPackageSeqID);
                    pTxtTabFile.GetUInt32(iterRow, "BreakThroughItem", 0, out pCfg.m_dwBreakThroughItem);
                    pTxtTabFile.GetUInt16(iterRow, "BreakThroughNeedStar", 0, out pCfg.m_wBreakThroughNeedStar);
                    pTxtTabFile.GetUInt16(iterRow, "LimitSeniorLevel", 0, out pCfg.m_wLimitSeniorLevel);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage1StartTime", "", out pCfg.m_strTWVSHKStage1StartTime);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage1EndTime", "", out pCfg.m_strTWVSHKStage1EndTime);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage2StartTime", "", out pCfg.m_strTWVSHKStage2StartTime);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage2EndTime", "", out pCfg.m_strTWVSHKStage2EndTime);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage1Title", "", out pCfg.m_strTWVSHKStage1Title);
                    pTxtTabFile.GetUtf16String(iterRow, "TWVSHKStage2Title", "", out pCfg.m_strTWVSHKStage2Title);
                    pTxtTabFile.GetUtf16String(iterRow, "CrazyOpenBoxDailyRefreshTime", "", out pCfg.m_strCrazyOpenBoxDailyRefreshTime);
                    pTxtTabFile.GetUInt32(iterRow, "CrazyOpenBoxDailyUpdateTime", 0, out pCfg.m_dwCrazyOpenBoxDailyUpdateTime);
                    pTxtTabFile.GetUInt32(iterRow, "MeridianItemID", 0, out pCfg.m_dwMeridianItemID);
                    pTxtTabFile.GetUInt32(iterRow, "CollateralsItemID", 0, out pCfg.m_dwCollateralsItemID);
                    pTxtTabFile.GetUInt32(iterRow, "CollateralsItemExchangeCount", 0, out pCfg.m_dwCollateralsItemExchangeCount);
                    // Stored through the indexer so the record can be found by _GetGlobalCfg just
                    // below; a clash with an existing key has already returned false above.
                    m_oMapCfg[pCfg.m_wID] = pCfg;
                }
                else
                {
                    // A continuation row takes the previous record's ID so the lookup below
                    // returns that record.
                    wKey = wTempKey;
                }
                // Fetched from the map so both branches go on with the same record, whether it was
                // just created or continued.
                pCfg = _GetGlobalCfg(wKey);

                bool bCanAdd = false;
                ushort wIndex = 0;
                // The map columns may hold a pair on any row of a record, including its first, and
                // a blank key cell skips that pair. Writing through the indexer means a later row
                // with the same key replaces the earlier value: DianJinBaoJiCount 2 on two rows
                // keeps the rate from the later row.
                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "DianJinBaoJiCount", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    pTxtTabFile.GetUInt16(iterRow, "DianJinBaoJiCount", 0, out wIndex);
                    uint dwValue;
                    pTxtTabFile.GetUInt32(iterRow, "DianJinBaoJiRate", 0, out dwValue);
                    pCfg.m_oDianJinBaoJiRate[wIndex] = dwValue;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "TianTiFailDecreaseScoreValue", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwIndex;
                    pTxtTabFile.GetUInt32(iterRow, "TianTiFailDecreaseScoreValue", 0, out dwIndex);
                    double dValue;
                    pTxtTabFile.GetDouble(iterRow, "TianTiFailDecreaseScoreRate", 0.0, out dValue);
                    // Keyed by uint score value with a double rate; the PK3V3 pair below follows
                    // the same rule with its own columns.
                    pCfg.m_oTianTiFailDecreaseScoreRate[dwIndex] = dValue;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "PK3V3FailDecreaseScoreValue", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwIndex;
                    pTxtTabFile.GetUInt32(iterRow, "PK3V3FailDecreaseScoreValue", 0, out dwIndex);
                    double dValue;
                    pTxtTabFile.GetDouble(iterRow, "PK3V3FailDecreaseScoreRate", 0.0, out dValue);
                    pCfg.m_oPK3V3FailDecreaseScoreRate[dwIndex] = dValue;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "CommonZhuanPanDropTable.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwDrop_table_id;
                    pTxtTabFile.GetUInt32(iterRow, "CommonZhuanPanDropTable.first", 0, out dwDrop_table_id);
                    uint dwVip_level;
                    pTxtTabFile.GetUInt32(iterRow, "CommonZhuanPanDropTable.second", 0, out dwVip_level);
                    // In each .first and .second pair, the first column supplies the map key and
                    // the second the value stored under it.
                    pCfg.m_oCommonZhuanPanDropTable[dwDrop_table_id] = dwVip_level;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "BonusZhuanPanDropTable.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwDrop_table_id;
                    pTxtTabFile.GetUInt32(iterRow, "BonusZhuanPanDropTable.first", 0, out dwDrop_table_id);
                    uint dwVip_level;
                    pTxtTabFile.GetUInt32(iterRow, "BonusZhuanPanDropTable.second", 0, out dwVip_level);
                    pCfg.m_oBonusZhuanPanDropTable[dwDrop_table_id] = dwVip_level;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "BonusZhuanPanDropTable2.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwDrop_table_id;
                    pTxtTabFile.GetUInt32(iterRow, "BonusZhuanPanDropTable2.first", 0, out dwDrop_table_id);
                    uint dwVip_level;
                    pTxtTabFile.GetUInt32(iterRow, "BonusZhuanPanDropTable2.second", 0, out dwVip_level);
                    pCfg.m_oBonusZhuanPanDropTable2[dwDrop_table_id] = dwVip_level;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "EliteBuyFlightCost.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwCount;
                    pTxtTabFile.GetUInt32(iterRow, "EliteBuyFlightCost.first", 0, out dwCount);
                    ushort wYuanBao;
                    pTxtTabFile.GetUInt16(iterRow, "EliteBuyFlightCost.second", 0, out wYuanBao);
                    // This pair and ChampionFlightCost store a ushort read with GetUInt16, unlike
                    // the uint values of the other pairs.
                    pCfg.m_oEliteBuyFlightCost[dwCount] = wYuanBao;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "EliteBaoBox.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwDropTableID;
                    pTxtTabFile.GetUInt32(iterRow, "EliteBaoBox.first", 0, out dwDropTableID);
                    uint dwWeight;
                    pTxtTabFile.GetUInt32(iterRow, "EliteBaoBox.second", 0, out dwWeight);
                    pCfg.m_oEliteBaoBox[dwDropTableID] = dwWeight;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(iterRow, "ChampionFlightCost.first", "", out strKey);
                bCanAdd = (strKey != "");
                if (bCanAdd)
                {
                    uint dwCount;
                    pTxtTabFile.GetUInt32(iterRow, "ChampionFlightCost.first", 0, out dwCount);
                    ushort wYuanBao;
                    pTxtTabFile.GetUInt16(iterRow, "ChampionFlightCost.second", 0, out wYuanBao);
                    pCfg.m_oChampionFlightCost[dwCount] = wYuanBao;
                }

                // Remembers this row's record ID for the continuation test on the next row.
                wTempKey = pCfg.m_wID;
            }
            
            // Reached only when every row parsed; each early return above leaves the flag false.
            m_bRealLoad = true;
        }

        return true;
    }

    /// <summary>
    /// Stores the manager, reader, name and format that every other method reads. With bRealLoad
    /// false nothing is read yet, and the table loads on first use through GetGlobalCfg,
    /// GetAllGlobalCfg or GetCount. Returns false only when an immediate load was asked for and
    /// failed. bIsTabFile defaults to true, so callers loading binary tables must pass false.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad) //立即加载
        {
            if(!RealLoad())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes the loaded text table out as a binary file named m_strRealFileName plus .bytes, in
    /// the plain or indexed layout chosen by HasTableAbstract. It refuses binary sources and loads
    /// the text first if needed; exceptions from FileStream reach the caller. A table loaded from
    /// Global_cn.txt is written to Global_cn.txt.bytes, which RealLoad finds through its fallback
    /// when asked for Global.txt.bytes.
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
            COctetsStream pStream = m_oTableMgr.os;
            pStream.Clear();

            // Plain layout: the whole map as one marshaled block, read back by the first binary
            // branch of _RealLoad.
            pStream.Marshal(m_oMapCfg);

            System.IO.FileStream pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFileStream.Write(pStream.Data(), 0, (int)pStream.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        else
        {
            GlobalTableAbstract tableAbstract = new GlobalTableAbstract();

            COctetsStream pStreamData = m_oTableMgr.os;
            pStreamData.Clear();
            System.IO.FileStream pFileStream = null;

            // Data section: each key and record marshaled back to back in ascending key order,
            // with each pair's start and length noted relative to the start of this section.
            foreach (KeyValuePair<ushort, GlobalCfg> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();

                offsetInfo.m_dwOffset = pStreamData.Size();

                pStreamData.Marshal(kv.Key);
                pStreamData.Marshal(kv.Value);

                // m_dwSize covers the key and the record together, which is why _ReadLoadByKey
                // decodes a key before the GlobalCfg. Pairs of 40 and 52 bytes get offsets 0 and
                // 40 with sizes 40 and 52.
                offsetInfo.m_dwSize = pStreamData.Size() - offsetInfo.m_dwOffset;

                tableAbstract.m_oMapKey2OffsetInfo[kv.Key] = offsetInfo;
            }

            {
                COctetsStream pStreamAbstract = new COctetsStream();
                {
                    // Placeholder for the header length at the very start of the file; the reader
                    // takes exactly sizeof(uint) bytes there.
                    uint desSize = 0;
                    pStreamAbstract.Marshal(desSize);


                    {
                        // allSize is the stream size after the first placeholder, which is where
                        // the second placeholder, later the begin data offset, is written.
                        uint allSize = pStreamAbstract.Size();
                        pStreamAbstract.Marshal(desSize);

                        // One key, offset and size triple per record, in the order
                        // _RealLoadTableAbstract reads them back until its buffer ends.
                        foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kv in tableAbstract.m_oMapKey2OffsetInfo)
                        {
                            pStreamAbstract.Marshal(kv.Key);
                            pStreamAbstract.Marshal(kv.Value.m_dwOffset);
                            pStreamAbstract.Marshal(kv.Value.m_dwSize);
                        }
                        // Set fills the first placeholder with the number of header bytes after
                        // it, and the second with the full header size, which is where the data
                        // section starts once appended. With a 4-byte length word and 34 bytes
                        // after it, the file starts with 34 and the begin offset is 38, which is
                        // what _RealLoadTableAbstract reads back.
                        pStreamAbstract.Set(allSize - 4, pStreamAbstract.Size() - allSize);
                        pStreamAbstract.Set(allSize, pStreamAbstract.Size());

                        // The data section is appended directly after the header, so the offsets
                        // stored in the index are measured from the begin offset.
                        pStreamAbstract.PushBack(pStreamData.Data(), pStreamData.Size());

                        // FileMode.Create replaces any existing file of that name.
                        pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        pFileStream.Write(pStreamAbstract.Data(), 0, (int)pStreamAbstract.Size());
                        pFileStream.Flush();
                        pFileStream.Close();
                    }
                }
            }
        }
        return true;
    }

	/// <summary>
	/// Returns the record for key, loading on demand. Cached records come straight from m_oMapCfg;
	/// otherwise text and plain binary tables load completely, while indexed binary tables load the
	/// index and read just this record. It returns null when loading fails or the key is absent,
	/// and a null stored under the key is treated as a miss that goes down the load path.
	/// </summary>
	public GlobalCfg GetGlobalCfg(ushort key) //取到资源
	{
        GlobalCfg ret = null;
		if(m_oMapCfg.TryGetValue(key, out ret) && ret != null)
		{
			return ret;
		}

        // Here a full load is tried only if the table is not yet loaded; after a completed load,
        // the map lookup below decides the result.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) //如果没有加载成功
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
            TableAbstractOffsetInfo info = null;
            // A key missing from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }

            // Its bool result is not checked; the lookup that follows returns null if the read
            // failed.
            _ReadLoadByKey(m_strRealFileName, key);

        }

        // Reset because TryGetValue above may have left a stored null in ret, and the result must
        // come from the lookup below.
        ret = null;

        m_oMapCfg.TryGetValue(key, out ret);

        return ret;
	}

    /// <summary>
    /// Plain map lookup that never loads, used during text parsing where the load is already under
    /// way.
    /// </summary>
    private GlobalCfg _GetGlobalCfg(ushort key) //取到资源
    {
        GlobalCfg ret = null;
        if (!m_oMapCfg.TryGetValue(key, out ret))
        {
            return null;
        }
        return ret;
    }

	/// <summary>
	/// Forces a full load even in indexed mode and returns the live map itself, so changes made by
	/// the caller affect later lookups. Null means the load failed.
	/// </summary>
	public SortedDictionary<ushort, GlobalCfg> GetAllGlobalCfg() //一次性取得所有记录
    {
        if (!m_bRealLoad && !RealLoad()) //如果没有加载成功
        {
            return null;
        }

        return m_oMapCfg;
    }

	/// <summary>
	/// In indexed binary mode the count comes from the index and may exceed the records loaded so
	/// far; otherwise it is the record count after a full load, or 0 if loading fails.
	/// </summary>
	public uint GetCount() //得到记录条数
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) //如果没有加载成功
            {
                return 0;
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

    /// <summary>
    /// True only after a full load; per-key reads in indexed mode leave it false.
    /// </summary>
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

    /// <summary>
    /// Null until a full load or an index read has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record of an indexed binary file through m_oFileStream, which must still be open
    /// from _RealLoadTableAbstract. It fails without an index or an index entry, returns true at
    /// once for a key already cached, and adds the decoded pair to m_oMapCfg on success.
    /// strFilePath is used only in log messages.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, ushort oKey)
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
            COctetsStream pStream = m_oTableMgr.os;
            pStream.Clear();
            pStream.Resize(info.m_dwSize);
            // The record starts at the begin offset plus its own offset: with a begin of 38 and an
            // entry offset of 40, reading starts at file position 78 and takes m_dwSize bytes.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)info.m_dwOffset, pStream.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GlobalCfg newCfg = new GlobalCfg();

            // The stored key is read back into oKey before the record, and that key is the one
            // added to m_oMapCfg; an exception from Add is caught below and reported like a decode
            // error.
            pStream.UnMarshal(ref oKey);
            pStream.UnMarshal(newCfg);

            m_oMapCfg.Add(oKey, newCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the index at the start of an indexed binary file and leaves m_oFileStream open for
    /// per-key reads. It returns true at once when an index is already held, and false without
    /// logging when indexed mode is off, the table is text, the path is empty or the file does not
    /// open. Any exception while reading is logged and returns false.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath) //加载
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
            COctetsStream pStream = m_oTableMgr.os;
            pStream.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);

            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwDataOffset = 0;
            GlobalTableAbstract tableAbstract = new GlobalTableAbstract();
            pStream.Clear();
            pStream.Resize(sizeof(uint));

            // The first four bytes at file position 0 give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwDataOffset, pStream.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("GlobalTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint headSn = 0;
            pStream.UnMarshal(ref headSn);
            pStream.Clear();
            // The buffer is sized to exactly that length, so reaching the end of the stream marks
            // the end of the index.
            pStream.Resize(headSn);
            if ((int)m_pFileReader.ReadFile(m_oFileStream, (int)dwDataOffset + sizeof(uint), pStream.Data(), 0, (int)headSn) != headSn)
            {
                CLogProcessor.Instance().LOG_CRI("GlobalTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The first header value is where record data begins in the file; key, offset and size
            // triples follow until the header is used up.
            pStream.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!pStream.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();

                pStream.UnMarshal(ref key);
                pStream.UnMarshal(ref offsetInfo.m_dwOffset);
                pStream.UnMarshal(ref offsetInfo.m_dwSize);

                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }

            // Assigned only after the whole header parsed, so a partial index is never kept.
            m_oTableAbstract = tableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GlobalTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hands the per-key stream back to the reader and forgets it. The index stays in
    /// m_oTableAbstract, and _RealLoadTableAbstract returns early while it is held, so later calls
    /// do not reopen the file.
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
    /// Null until the index has been parsed; text and plain binary tables leave it null.
    /// </summary>
    public GlobalTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
