/*
 * Reads and updates the account's record through short properties over m_oAccountInfo, forwards
 * server-pushed value changes to m_oClientCallBack, sends requests through m_pCore, and answers
 * red-dot questions by comparing the record with rows of m_pCore.TableMgr. Request methods here
 * change no local state; the matching On*, Set* or Update* methods record what the server reports,
 * so a Can* check turns false only after that record changes. Daily and weekly checks compare
 * stored times with the current second and with the day or week boundary from CSecTime.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// The account's values (level, VIP, gold, yuan bao, stamina, experience), the features it has
    /// opened, its charge and VIP packages and the red-dot checks the notice processor asks for.
    /// Activity days count from 1 and are kept as bit (1 &lt;&lt; day) of the activity masks.
    /// </summary>
    public partial class CAccount
    {
        /// <summary>
        /// These resolve through m_oAccountInfo on every access, so a replaced sub-object, as the
        /// yuan bao and stamina overloads of OnAccountValuesChange do, is seen at once.
        /// </summary>
        private AccountSummaryInfo SummaryInfo { get { return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo; } }
        private AccountMainData MainData { get { return m_oAccountInfo.m_oAccountMainData; } }
        private PlayerBasicInfo BasicInfo { get { return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo; } }
        private ChargeInfo ChargeInfo { get { return m_oAccountInfo.m_oAccountSummary.m_oChargeInfo; } }

        /// <summary>
        /// Current time in seconds; every time check in this file reads it afresh.
        /// </summary>
        private static uint _Now()
        {
            return CSecTime.GetCurTime().GetTimeSec();
        }

        /// <summary>
        /// Boundary from CSecTime's GetTimeModDay2; a last-given time below it means today's
        /// package is still due.
        /// </summary>
        private static uint _TodayBegin()
        {
            return CSecTime.GetCurTime().GetTimeModDay2();
        }

        #region values
        public ushort GetLevel() { return SummaryInfo.m_wLevel; }
        public uint GetExp() { return SummaryInfo.m_dwExp; }
        public ushort GetShenLevel() { return SummaryInfo.m_wShenLevel; }
        public uint GetShenExp() { return SummaryInfo.m_dwShenExp; }
        public byte GetVipLevel() { return SummaryInfo.m_btVipLevel; }
        public ulong GetGold() { return SummaryInfo.m_qwGold; }
        public ushort GetTili() { return BasicInfo.m_oTiLi.m_wTiLi; }

        /// <summary>
        /// Bought and presented yuan bao, less what was spent of each.
        /// </summary>
        public ulong GetYuanBao()
        {
            // Example: 100 bought plus 20 presented, with 30 and 5 spent, gives 85. The arithmetic
            // is unsigned.
            YuanBao oYuanBao = SummaryInfo.m_oYuanBao;
            return oYuanBao.m_qwPurchaseYuanBao + oYuanBao.m_qwSystemPresentYuanBao - oYuanBao.m_qwUsePurchaseYuanBao - oYuanBao.m_qwUseSystemYuanBao;
        }

        public ulong GetRemainRedPacketPool()
        {
            YuanBao oYuanBao = SummaryInfo.m_oYuanBao;
            // Bought red-packet amount less the used amount; e.g. 50 and 20 give 30.
            return oYuanBao.m_qwPurchaseRedPacket - oYuanBao.m_qwUseRedPacket;
        }

        /// <summary>
        /// Both totals are replaced as given, not added to.
        /// </summary>
        public void SetRemainRedPacketPool(ulong qwPurchaseRedPacket, ulong qwUseRedPacket)
        {
            SummaryInfo.m_oYuanBao.m_qwPurchaseRedPacket = qwPurchaseRedPacket;
            SummaryInfo.m_oYuanBao.m_qwUseRedPacket = qwUseRedPacket;
        }

        public uint GetLevelExp(ushort wLevel)
        {
            // These level lookups give 0 when the table has no row for the level.
            PlayerLevelTableCfg oCfg = m_pCore.TableMgr.PlayerLevelTable.GetPlayerLevelTableCfg(wLevel);
            return oCfg == null ? 0 : oCfg.m_dwLevelUpExp;
        }

        public uint GetLevelShenExp(ushort wShenLevel)
        {
            PlayerShenLevelTableCfg oCfg = m_pCore.TableMgr.PlayerShenLevelTable.GetPlayerShenLevelTableCfg(wShenLevel);
            return oCfg == null ? 0 : oCfg.m_dwShenLevelUpExp;
        }

        public uint GetHeroLevelExp(ushort wHeroLevel)
        {
            HeroGrowCfg oCfg = m_pCore.TableMgr.HeroGrowTable.GetHeroGrowCfg(wHeroLevel);
            return oCfg == null ? 0 : oCfg.m_dwNeededExp;
        }

        /// <summary>
        /// The stamina the account's level holds at most.
        /// </summary>
        public ushort GetCurMaxTiLi()
        {
            TiLiTableCfg oCfg = m_pCore.TableMgr.TiLiTable.GetTiLiTableCfg(GetLevel());
            // 0 when no stamina row exists for the level, which also keeps CanBuyTiliNotice false.
            return oCfg == null ? (ushort)0 : oCfg.m_wTiLiMax;
        }

        public VipTableCfg GetVipCfg()
        {
            // Null when the VIP table has no row for the current level.
            return m_pCore.TableMgr.VipTable.GetVipTableCfg(GetVipLevel());
        }

        /// <summary>
        /// Stores a value the server changed and tells the client; qwCurValue is the new value and
        /// nValueDelta the change.
        /// </summary>
        public void OnAccountValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta = 0)
        {
            // Types not listed here, such as those the yuan bao and stamina overloads handle, are
            // only passed on to the client. The casts keep the low bits when a value is wider than
            // its field.
            switch (eValuesType)
            {
                case EAccountValuesType.VALUESTYPE_GOLD:
                    SummaryInfo.m_qwGold = qwCurValue;
                    break;
                case EAccountValuesType.VALUESTYPE_EXP:
                    SummaryInfo.m_dwExp = (uint)qwCurValue;
                    break;
                case EAccountValuesType.VALUESTYPE_PLAYERLEVEL:
                    SummaryInfo.m_wLevel = (ushort)qwCurValue;
                    break;
                case EAccountValuesType.VALUESTYPE_BUYTILICOUNT:
                    BasicInfo.m_wTodayBuyTiLiCount = (ushort)qwCurValue;
                    break;
                case EAccountValuesType.VALUESTYPE_SHENEXP:
                    SummaryInfo.m_dwShenExp = (uint)qwCurValue;
                    break;
                case EAccountValuesType.VALUESTYPE_PLAYERSHENLEVEL:
                    SummaryInfo.m_wShenLevel = (ushort)qwCurValue;
                    break;
            }
            // The client always hears of the change, stored or not, with the delta passed through
            // unchanged.
            m_oClientCallBack.OnValuesChange(eValuesType, qwCurValue, nValueDelta);
        }

        public void OnAccountValuesChange(EAccountValuesType eValuesType, YuanBao oYuanBao, int nValueDelta)
        {
            // Replaces the whole yuan bao record and reports the balance derived by GetYuanBao,
            // not any single field.
            SummaryInfo.m_oYuanBao = oYuanBao;
            m_oClientCallBack.OnValuesChange(eValuesType, GetYuanBao(), nValueDelta);
        }

        public void OnAccountValuesChange(EAccountValuesType eValuesType, TiLi oTiLi, int nValueDelta)
        {
            BasicInfo.m_oTiLi = oTiLi;
            m_oClientCallBack.OnValuesChange(eValuesType, oTiLi.m_wTiLi, nValueDelta);
        }

        public void SetVIPLevel(byte btVipLevel)
        {
            // The old level is saved before it is overwritten, so calling twice with the same
            // level makes both fields equal.
            SummaryInfo.m_btLastVipLevel = SummaryInfo.m_btVipLevel;
            SummaryInfo.m_btVipLevel = btVipLevel;
        }

        public void SetSex(ESex eSex)
        {
            SummaryInfo.m_eSex = eSex;
        }

        public void SetHeadImage(uint dwHeadImageID)
        {
            SummaryInfo.m_dwHeadImageID = dwHeadImageID;
        }

        public void UpdateTodaySkillBuyCount(ushort wBuySkillPointTimes)
        {
            BasicInfo.m_wBuySkillPointTimes = wBuySkillPointTimes;
        }

        public void UpdateDayAbsoluteFromCreate(uint dwAbsoluteDayFromCreate)
        {
            SummaryInfo.m_dwAbsoluteDayFromCreate = dwAbsoluteDayFromCreate;
        }

        public void UpdateFirstLogin(byte btFirstLogin) { MainData.m_btFirstLogin = btFirstLogin; }
        public void UpdateDayReceive(byte btDayReceive) { MainData.m_btDayReceive = btDayReceive; }
        public void UpdateTimeReceive(byte btTimeReceive) { MainData.m_btTimeReceive = btTimeReceive; }
        public void UpdateLotteryInfo(LotteryInfo oLottery) { MainData.m_oLottery = oLottery; }
        public void UpdateActivityInfo(ActivityInfo oActivityInfo) { MainData.m_oActivityInfo = oActivityInfo; }

        public void UpdateSignInfo(ushort wSignCount, byte btTodaySign)
        {
            BasicInfo.m_wSignCount = wSignCount;
            BasicInfo.m_btSignToday = btTodaySign;
        }
        #endregion

        #region requests
        /// <summary>
        /// Sent as a one-way protocol; local data is left unchanged.
        /// </summary>
        public bool ReqRename(string strAccountName)
        {
            PtcC2GReq_RenameAccount oPtc = new PtcC2GReq_RenameAccount();
            oPtc.m_strAccountName = strAccountName;
            return m_pCore.SendProtocol(oPtc);
        }

        public bool ReqSetSex(ESex eSex)
        {
            // Sex and head image go through CallRpc rather than SendProtocol; SetSex and
            // SetHeadImage store the values locally.
            SetSexArg oArg = new SetSexArg();
            oArg.m_eSex = eSex;
            return m_pCore.CallRpc(RpcC2MReq_SetSex.PROTOCOL_TYPE, oArg);
        }

        public bool ReqSetHeadImage(uint dwHeadImageID)
        {
            SetHeadImageIDArg oArg = new SetHeadImageIDArg();
            oArg.m_dwHeadImageID = dwHeadImageID;
            return m_pCore.CallRpc(RpcC2MReq_SetHeadImageID.PROTOCOL_TYPE, oArg);
        }

        /// <summary>
        /// Logs to the server that a story finished playing.
        /// </summary>
        public bool SendStoryLogInfo(string strStoryName)
        {
            PtcC2GReq_SaveRelatedLogInfo oPtc = new PtcC2GReq_SaveRelatedLogInfo();
            // Story logs are marked as not a tutorial and as an end event, stamped with the
            // current second.
            oPtc.m_bistutorial = false;
            oPtc.m_strname = strStoryName;
            oPtc.m_bisbegin = false;
            oPtc.m_dwtime = _Now();
            return m_pCore.SendProtocol(oPtc);
        }
        #endregion

        #region features
        /// <summary>
        /// Open when the server has opened the feature for the account.
        /// </summary>
        public FeatureResult IsFeatureOpened(EOpenFeature eFeature)
        {
            FeatureResult oResult = new FeatureResult();
            // hintTip comes from the feature table whether or not the feature is open, and is
            // empty when no row exists.
            oResult.isOpened = SummaryInfo.m_oOpenFeature.Contains(eFeature);
            OpenFeatureCfg oCfg = m_pCore.TableMgr.OpenFeatureTable.GetOpenFeatureCfg(eFeature);
            oResult.hintTip = oCfg == null ? "" : oCfg.m_strHintTip;
            return oResult;
        }
        #endregion

        #region charge and packages
        /// <summary>
        /// The account has charged enough for the first-charge package.
        /// </summary>
        public bool HasChargePackage()
        {
            // Global row 1 holds the threshold in fen; without that row the package is never due.
            GlobalCfg oGlobalCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            return oGlobalCfg != null && ChargeInfo.m_qwChargeFen >= oGlobalCfg.m_dwChargePackageFenCount;
        }

        /// <summary>
        /// One first-charge package per account; OnGiveChargePackage sets the flag once the server
        /// has given it.
        /// </summary>
        public bool CanGiveChargePackage() { return !MainData.m_bHasGaveChangePackage; }
        public bool GiveChargePackage() { return m_pCore.SendProtocol(new PtcC2GReq_GiveChargePackage()); }
        public void OnGiveChargePackage() { MainData.m_bHasGaveChangePackage = true; }

        /// <summary>
        /// The month card runs and today's package is not given yet.
        /// </summary>
        public bool CanUseMonthCard()
        {
            // Example: a card ending tomorrow with the last package given yesterday is due; a
            // package given at or after today's boundary makes it false.
            return ChargeInfo.m_dwMonthCardEndTime > _Now() && ChargeInfo.m_dwLastGaveMonthCardPackageTime < _TodayBegin();
        }

        public bool CanUseForeverCard()
        {
            // The forever card has no end time, only the once-a-day rule.
            return ChargeInfo.m_bHasForeverCard && ChargeInfo.m_dwLastGaveForeverCardPackageTime < _TodayBegin();
        }

        public bool GiveMonthCardPackage() { return m_pCore.SendProtocol(new PtcC2GReq_GiveMonthCardPackage()); }
        public bool GiveForeverCardPackage() { return m_pCore.SendProtocol(new PtcC2GReq_GiveForeverCardPackage()); }
        /// <summary>
        /// These store the server's give time, which the card checks compare with the day boundary.
        /// </summary>
        public void OnGiveMonthCardPackage(uint dwTime) { ChargeInfo.m_dwLastGaveMonthCardPackageTime = dwTime; }
        public void OnGiveForeverCardPackage(uint dwTime) { ChargeInfo.m_dwLastGaveForeverCardPackageTime = dwTime; }

        /// <summary>
        /// 0 while the stamina week card runs and today's stamina is not taken, 1 once taken today,
        /// 2 without a running card.
        /// </summary>
        public int GetTiliWeekCardTiliState()
        {
            // An end time equal to now already counts as expired.
            if (ChargeInfo.m_dwTiliWeekCardEndTime <= _Now())
            {
                return 2;
            }
            return ChargeInfo.m_dwLastTiliWeekCardGetTime < _TodayBegin() ? 0 : 1;
        }

        /// <summary>
        /// The charge thresholds (in fen) of the running accumulated-charge reward, in rising order.
        /// </summary>
        private SortedDictionary<uint, RewardChargeDropLevel> _GetSumChargeRewards()
        {
            // Picks the reward set whose key, parsed as a start time by CSecTime.SetTime, is the
            // latest not after now; keys that fail to parse are skipped, and among equal times the
            // later one in iteration wins. Example: starts T1 < T2 <= now < T3 choose T2.
            RewardCharge oCurrent = null;
            uint dwCurrentBegin = 0;
            foreach (KeyValuePair<string, RewardCharge> kv in m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge())
            {
                CSecTime oBegin = new CSecTime();
                if (oBegin.SetTime(kv.Key) && oBegin.GetTimeSec() <= _Now() && oBegin.GetTimeSec() >= dwCurrentBegin)
                {
                    oCurrent = kv.Value;
                    dwCurrentBegin = oBegin.GetTimeSec();
                }
            }
            // Keys are fen thresholds, ascending because the map is sorted; an empty map is
            // returned when no set has started.
            return oCurrent == null ? new SortedDictionary<uint, RewardChargeDropLevel>() : oCurrent.m_oMapRewardDropID;
        }

        private ulong _GetChargeFen(bool bByPlam)
        {
            // bByPlam selects the platform-counted charge total instead of the general one.
            return bByPlam ? ChargeInfo.m_qwChargeFenByPlam : ChargeInfo.m_qwChargeFen;
        }

        private bool _HasGaveSumCharge(uint dwIndex)
        {
            OBBENOR.SortedSet<uint> oGave;
            // Given indexes are kept per round, keyed by m_dwSumChargeBeginTime, so only the
            // current round's set counts.
            return MainData.m_oMapHasGaveSumCharge.TryGetValue(MainData.m_dwSumChargeBeginTime, out oGave) && oGave.Contains(dwIndex);
        }

        /// <summary>
        /// The next threshold of the accumulated-charge reward above what was charged (on the
        /// platform when bByPlam), or 0 when every threshold is reached.
        /// </summary>
        public uint GetNextChargePackageFen(bool bByPlam)
        {
            // Example: thresholds 600, 3000 and 9800 with 1000 charged return 3000; at 9800 or
            // more the result is 0.
            foreach (uint dwFen in _GetSumChargeRewards().Keys)
            {
                if (dwFen > _GetChargeFen(bByPlam))
                {
                    return dwFen;
                }
            }
            return 0;
        }

        /// <summary>
        /// A reached threshold of the accumulated-charge reward whose package is not given yet.
        /// </summary>
        public bool CanAccumulativeRechargeNotice(bool bByPlam)
        {
            // dwIndex is the threshold's position in ascending order and counts every threshold,
            // reached or not, so it matches the index GiveSumChargePackage sends.
            uint dwIndex = 0;
            foreach (KeyValuePair<uint, RewardChargeDropLevel> kv in _GetSumChargeRewards())
            {
                // A threshold qualifies only when the charge and the row's level limit are both
                // met and its index is not in the current round's given set.
                if (kv.Key <= _GetChargeFen(bByPlam) && GetLevel() >= kv.Value.m_wLimitLevel && !_HasGaveSumCharge(dwIndex))
                {
                    return true;
                }
                dwIndex++;
            }
            return false;
        }

        public bool GiveSumChargePackage(uint dwIndex)
        {
            PtcC2GReq_GiveSumChargePackage oPtc = new PtcC2GReq_GiveSumChargePackage();
            oPtc.m_dwIndex = dwIndex;
            return m_pCore.SendProtocol(oPtc);
        }

        public void OnGiveSumChargePackage(uint dwSumChargeSeq, uint dwIndex)
        {
            OBBENOR.SortedSet<uint> oGave;
            // The round key comes from the server, and a round's set is created with its first
            // given package.
            if (!MainData.m_oMapHasGaveSumCharge.TryGetValue(dwSumChargeSeq, out oGave))
            {
                oGave = new OBBENOR.SortedSet<uint>();
                MainData.m_oMapHasGaveSumCharge[dwSumChargeSeq] = oGave;
            }
            oGave.Add(dwIndex);
        }

        public bool CanBuyVipPackage(byte btVipLevel)
        {
            // Each VIP level's package can be bought once; OnBuyVipPackage records it.
            return !MainData.m_oSetHasBuyVipPackage.Contains(btVipLevel);
        }

        public bool BuyVipPackage(byte btVipLevel)
        {
            PtcC2GReq_BuyVipPackage oPtc = new PtcC2GReq_BuyVipPackage();
            oPtc.m_wVipLevel = btVipLevel;
            return m_pCore.SendProtocol(oPtc);
        }

        public void OnBuyVipPackage(byte btVipLevel)
        {
            MainData.m_oSetHasBuyVipPackage.Add(btVipLevel);
        }

        /// <summary>
        /// The weekly VIP package of a level may be taken once a week.
        /// </summary>
        public bool CanBuyVipWeekPackage(byte btVipLevel)
        {
            uint dwLastTime;
            if (!MainData.m_oMapLastVipWeekPackageTime.TryGetValue(btVipLevel, out dwLastTime))
            {
                return true;
            }
            // Due when the last take is before CSecTime's week boundary; a level never taken is
            // always due.
            return dwLastTime < CSecTime.GetCurTime().GetTimeModWeek();
        }

        public void OnGetVipPackage(byte btVipLevel)
        {
            // Records the local current time, not a server time, for the weekly check.
            MainData.m_oMapLastVipWeekPackageTime[btVipLevel] = _Now();
        }

        public void OnBuyFund() { MainData.m_oFundInfo.m_bAlreadyBuy = true; }
        public void OnGetFundPrize(ushort wLevel) { MainData.m_oFundInfo.m_oFundPrize.Add(wLevel); }

        /// <summary>
        /// The fund is bought and a level it pays for is reached but not taken.
        /// </summary>
        public bool CanGrowthFundNotice()
        {
            // Without the fund bought there is no mark at any level.
            if (!MainData.m_oFundInfo.m_bAlreadyBuy)
            {
                return false;
            }
            foreach (FundPrizeCfg oCfg in m_pCore.TableMgr.FundPrizeTable.GetAllFundPrizeCfg().Values)
            {
                // Any table level at or below the account's level that is not in the taken set is
                // enough.
                if (oCfg.m_wLevel <= GetLevel() && !MainData.m_oFundInfo.m_oFundPrize.Contains(oCfg.m_wLevel))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enough players bought the fund for a welfare step this account has not taken.
        /// </summary>
        public bool CanGetNationalWelfare()
        {
            foreach (KeyValuePair<uint, NationalWelfareCfg> kv in m_pCore.TableMgr.NationalWelfareTable.GetAllNationalWelfareCfg())
            {
                // Each step's required count is compared with m_dwTotalFundNumber; the map key
                // names the step in the taken set.
                if (kv.Value.m_dwPeopleCount <= m_dwTotalFundNumber && !MainData.m_oFundInfo.m_oNationalWelfare.Contains(kv.Key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The small festival item: the cheapest row of the festival item table (the lowest item ID
        /// among equal prices), or null when the table has none.
        /// </summary>
        public FestivalItemCfg GetSmallFestivalItemCfg()
        {
            FestivalItemCfg oSmall = null;
            foreach (FestivalItemCfg oCfg in m_pCore.TableMgr.FestivalItemTable.GetAllFestivalItemCfg().Values)
            {
                // The strict comparison keeps the first row seen among equal prices, in the order
                // the table's Values give.
                if (oSmall == null || oCfg.m_dwPrice < oSmall.m_dwPrice)
                {
                    oSmall = oCfg;
                }
            }
            return oSmall;
        }
        #endregion

        #region notices
        public bool CanSignNotice()
        {
            // Zero means today's sign-in is not done.
            return BasicInfo.m_btSignToday == 0;
        }

        /// <summary>
        /// Buying stamina is worth a mark while the VIP level allows another buy today and the
        /// stamina is below its maximum.
        /// </summary>
        public bool CanBuyTiliNotice()
        {
            VipTableCfg oVipCfg = GetVipCfg();
            // All three must hold; a missing VIP row means no mark.
            return oVipCfg != null && BasicInfo.m_wTodayBuyTiLiCount < oVipCfg.m_wBuyTiLiLimit && GetTili() < GetCurMaxTiLi();
        }

        /// <summary>
        /// The lottery row of the account's level.
        /// </summary>
        private LotteryConf _GetLotteryConf()
        {
            foreach (LotteryConf oConf in m_pCore.TableMgr.LotteryTable.GetAllLotteryConf().Values)
            {
                // Ranges include both ends, and the first matching row in Values order wins; null
                // when the level falls in no range.
                if (oConf.m_dwMinLevel <= GetLevel() && GetLevel() <= oConf.m_dwMaxLevel)
                {
                    return oConf;
                }
            }
            return null;
        }

        /// <summary>
        /// A free gold draw is left today and its refresh time has passed since the last one.
        /// </summary>
        public bool CanGoldLotteryNotice()
        {
            LotteryConf oConf = _GetLotteryConf();
            GlobalCfg oGlobalCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            LotteryInfo oLottery = MainData.m_oLottery;
            // Example: a last free time of 1000 and a refresh of 600 make the draw due from second
            // 1600, provided fewer free draws were used than the global row allows.
            return oConf != null && oGlobalCfg != null && oLottery.m_dwFreeCount < oGlobalCfg.m_dwFreeLotteryTimes
                && _Now() >= oLottery.m_dwLastFreeTime + oConf.m_dwFreeGoldRefresh;
        }

        public bool CanYuanbaoLotteryNotice()
        {
            LotteryConf oConf = _GetLotteryConf();
            // Free yuan bao draws have no count limit here, only the refresh time.
            return oConf != null && _Now() >= MainData.m_oLottery.m_dwLastYuanbaoFreeTime + oConf.m_dwFreeYuanbaoRefresh;
        }

        /// <summary>
        /// The VIP level grants another free sword-tomb draw and its refresh time has passed.
        /// </summary>
        public bool CanSwordTombLotteryNotice()
        {
            VipTableCfg oVipCfg = GetVipCfg();
            LotteryInfo oLottery = MainData.m_oLottery;
            // Only the first row of the sword-tomb table is checked, since the loop returns on its
            // first pass; an empty table gives false.
            foreach (SwordTombConf oConf in m_pCore.TableMgr.SwordTombTable.GetAllSwordTombConf().Values)
            {
                return oVipCfg != null && oLottery.m_dwFreeSwordTombCount < oVipCfg.m_dwFreeSwordTombTimes
                    && _Now() >= oLottery.m_dwLastFreeSwordTombTime + oConf.m_dwFreeRefresh;
            }
            return false;
        }

        public bool CanZhuanPanNotice()
        {
            // Either kind of dropped wheel spin left is enough.
            return MainData.m_dwDropCommonZhuanPanCount > 0 || MainData.m_dwDropBonusZhuanPanCount > 0;
        }

        /// <summary>
        /// The shen experience is full and the items the breakthrough needs are in the bag.
        /// </summary>
        public bool CanShenLevelTupoNotice()
        {
            PlayerShenLevelTableCfg oCfg = m_pCore.TableMgr.PlayerShenLevelTable.GetPlayerShenLevelTableCfg(GetShenLevel());
            // A row with no breakthrough items means no breakthrough at this level.
            if (oCfg == null || oCfg.m_oShenTuPo.Count == 0 || GetShenExp() < oCfg.m_dwShenLevelUpExp)
            {
                return false;
            }
            foreach (KeyValuePair<uint, ushort> kv in oCfg.m_oShenTuPo)
            {
                // Every listed item must be held in at least the listed count; one short item ends
                // the check.
                if (m_oItemBag.GetItemCount(kv.Key) < kv.Value)
                {
                    return false;
                }
            }
            return true;
        }

        private bool _IsDayReached(uint dwDay)
        {
            // Day 1 is the creation day; e.g. with m_dwAbsoluteDayFromCreate at 3, days 1 to 3 are
            // reached and day 0 never is.
            return dwDay >= 1 && dwDay <= SummaryInfo.m_dwAbsoluteDayFromCreate;
        }

        private static bool _IsDaySet(uint dwMask, uint dwDay)
        {
            // Day 3 tests bit value 8 (1 << 3). C# takes the shift count modulo 32, so only days
            // below 32 get a bit of their own.
            return (dwMask & (1u << (int)dwDay)) != 0;
        }

        private bool _CanTaskReward(List<ushort> oVecTaskID)
        {
            foreach (ushort wTaskID in oVecTaskID)
            {
                TaskShowData oTask = m_oTaskBag.GetTaskByTaskID(wTaskID);
                // True on the first task ready to hand in; tasks the bag does not hold are
                // skipped.
                if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The day's login reward, or its charge reward once that day's charge is enough, is
        /// still to take.
        /// </summary>
        public bool CanDailyBenefitNotice(uint dwDay)
        {
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            ActivityInfo oInfo = MainData.m_oActivityInfo;
            if (oConf == null || !_IsDayReached(dwDay))
            {
                return false;
            }
            // The login reward comes first: while it is untaken, the day is marked whatever the
            // charge.
            if (!_IsDaySet(oInfo.m_dwLoginReceive, dwDay))
            {
                return true;
            }
            uint dwCharge;
            // TryGetValue leaves dwCharge at 0 for a day with no charge, so a nonzero requirement
            // keeps such a day unmarked; a requirement of 0 means the day has no charge reward.
            oInfo.m_oDailyChargeYuanbao.TryGetValue((ushort)dwDay, out dwCharge);
            return oConf.m_dwDailyChargeCount > 0 && dwCharge >= oConf.m_dwDailyChargeCount && !_IsDaySet(oInfo.m_dwChargeReceive, dwDay);
        }

        public bool CanThemeTask1Notice(uint dwDay)
        {
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            return oConf != null && _IsDayReached(dwDay) && _CanTaskReward(oConf.m_oTheme1TaskID);
        }

        public bool CanThemeTask2Notice(uint dwDay)
        {
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            return oConf != null && _IsDayReached(dwDay) && _CanTaskReward(oConf.m_oTheme2TaskID);
        }

        /// <summary>
        /// The day's package is neither bought nor looked at.
        /// </summary>
        public bool CanBuyPackageNotice(uint dwDay)
        {
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            ActivityInfo oInfo = MainData.m_oActivityInfo;
            // m_wPackageID 0 means the day sells no package; viewing the package
            // (m_dwPackageNotice) clears the mark just as buying does.
            return oConf != null && oConf.m_wPackageID != 0 && _IsDayReached(dwDay)
                && !_IsDaySet(oInfo.m_dwPackageReceive, dwDay) && !_IsDaySet(oInfo.m_dwPackageNotice, dwDay);
        }

        public bool CanPackageNotice()
        {
            // Checks every day of the activity table and stops at the first that qualifies.
            foreach (ushort wDay in m_pCore.TableMgr.ActivityTable.GetAllActivityConf().Keys)
            {
                if (CanBuyPackageNotice(wDay))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanLevelTaskNotice()
        {
            // Unlike the per-day theme checks, this scans the level tasks of all reached days.
            foreach (KeyValuePair<ushort, ActivityConf> kv in m_pCore.TableMgr.ActivityTable.GetAllActivityConf())
            {
                if (_IsDayReached(kv.Key) && _CanTaskReward(kv.Value.m_oLevelTaskID))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanFightingGradeTaskNotice()
        {
            // Same scan over the fighting-grade tasks of each reached day.
            foreach (KeyValuePair<ushort, ActivityConf> kv in m_pCore.TableMgr.ActivityTable.GetAllActivityConf())
            {
                if (_IsDayReached(kv.Key) && _CanTaskReward(kv.Value.m_oFightingGradeTaskID))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
