/// <summary>
/// Gathers many values, collections and child data objects into one graph and converts it to and
/// from a COctetsStream. The constructor allocates every child object and collection. Clear resets
/// them in place. Marshal writes the fields in declaration order, and UnMarshal reads them back in
/// that same order, filling the existing objects rather than replacing them. Clone makes a deep
/// copy by running Marshal and then UnMarshal through a scratch stream into a new instance from
/// CreateData, and MarshalString renders the same fields as labelled text.
/// </summary>
public class AccountMainData : OBBENOR.CData
{
    /// <summary>
    /// Kept as a byte rather than a bool, so Marshal writes it through the byte overload and
    /// MarshalString prints it as a number.
    /// </summary>
    public byte m_btFirstLogin;
    public PlayerBasicInfo m_oPlayerBasicInfo;
    public ItemBagDBData m_oItemBag;
    public ShopBagDBData m_oShopBag;
    public DropBagDBData m_oDropBag;
    public CampaignMissionInfo m_oCampaignMissionInfo;
    public TaskBagDBData m_oTaskBagDBData;
    public AccountChatTag m_oChatTag;
    public LotteryInfo m_oLottery;
    public WuShuangInfo m_oWuShuangInfo;
    public ArenaMainData m_oArenaData;
    public ChannelBlockInfo m_oChatChannelBlockInfo;
    public AccountGuildData m_oAccountGuildData;
    public EnChouInfo m_oEnChouInfo;
    public TaoHuaData m_oTaoHuaData;
    public AccountDianJinInfo m_oAccountDianJinInfo;
    /// <summary>
    /// Ordered by the default comparer for EMapType, with at most one byte per map type; assigning
    /// through the indexer overwrites an existing key, while Add on an existing key throws
    /// ArgumentException.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<EMapType, byte> m_oMapAiState;
    public ActivityInfo m_oActivityInfo;
    /// <summary>
    /// A ushort runs from 0 to 65535; incrementing it at 65535 wraps to 0 in the default unchecked
    /// context instead of failing.
    /// </summary>
    public ushort m_wRenameCount;
    /// <summary>
    /// A byte runs from 0 to 255, so a count kept here wraps from 255 back to 0 in an unchecked
    /// context.
    /// </summary>
    public byte m_btDayReceive;
    public HundredsTowersInfo m_oHundredsTowersInfo;
    public OBBENOR.SortedSet<uint> m_oSetHasBuyVipPackage;
    public bool m_bHasGaveChangePackage;
    /// <summary>
    /// Two-level structure where each uint key owns its own inner set. The constructor allocates
    /// only the outer map, so every inner set comes from whatever code adds entries or from the
    /// stream during UnMarshal.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, OBBENOR.SortedSet<uint>> m_oMapHasGaveSumCharge;
    public uint m_dwMapEndCoolDownTime;
    public FundInfo m_oFundInfo;
    public byte m_btTimeReceive;
    /// <summary>
    /// A List keeps insertion order and accepts the same ID more than once; nothing in this class
    /// checks for repeats.
    /// </summary>
    public System.Collections.Generic.List<uint> m_oVecTianTiHeroID;
    public ushort m_wFestivalDropCount;
    public uint m_dwHasGiveDaySaoDangTicketCount;
    public uint m_dwGiveDaySaoDangTicketTime;
    public uint m_dwSumChargeBeginTime;
    public uint m_dwTianTiLastRewardTime;
    public uint m_dwTianTiLastRewardCount;
    public ForbidTalkData m_oForbidTalkData;
    public OnlineRewardsInfo m_oOnlineRewards;
    public AntiCheatInfo m_oAntiCheatInfo;
    public LevelRewardsInfo m_oLevelRewards;
    public System.Collections.Generic.SortedDictionary<ushort, ushort> m_oFestivalPackageCount;
    public GuildBossHeroInfo m_oGuildBossHeroList;
    public uint m_dwKungfuExchangeValue;
    /// <summary>
    /// Holds SpendYuanBaoRecord entries in insertion order; Clear empties the list but does not
    /// call Clear on the records themselves.
    /// </summary>
    public System.Collections.Generic.List<SpendYuanBaoRecord> m_oVecSpendYuanBaoRecord;
    public uint m_dwHasGiveSpendYuanBaoPackageTime;
    public OBBENOR.SortedSet<uint> m_oSetHasGiveSpendYuanBaoPackage;
    public FestivalLotteryInfo m_oFestivalLottery;
    public bool m_bHasGive7DayHongBao;
    public UnlockFeatureInfo m_oUnlockFeature;
    public QuestionData m_oQuestionData;
    public System.Collections.Generic.List<uint> m_oVecPK3V3HeroID;
    public uint m_dwPK3V3LastRewardTime;
    public uint m_dwPK3V3LastRewardCount;
    public uint m_dwPK3V3DayRewardItemCount;
    public GuildWarHeroInfo m_oGuildWarHeroList;
    public uint m_dwDropCommonZhuanPanCount;
    public uint m_dwDropBonusZhuanPanCount;
    public System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapLastVipWeekPackageTime;
    /// <summary>
    /// A ushort list, so each entry is limited to 0 to 65535, and order and repeats are kept
    /// exactly as added.
    /// </summary>
    public System.Collections.Generic.List<ushort> m_oVecDropBonusZhuanPanIndex;
    public uint m_dwGive7DayHongBaoTime;
    public System.Collections.Generic.List<uint> m_oVecTeamMapCopyHeroID;
    public ushort m_wShenDiaoExtraRewardCount;
    public ushort m_wShenDiaoRewardCount;
    public ushort m_wBuyShenDiaoExtraRewardCount;
    public uint m_dwLastWeekPassTime;
    /// <summary>
    /// Keyed by ushort with CurChapterInfo objects as values; only the map itself is created here,
    /// and each value object is supplied when an entry is added.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ushort, CurChapterInfo> m_oMapCurChapterInfo;
    /// <summary>
    /// Keyed by uint with TiLiDayBuyInfo values; like the other maps, it yields entries in
    /// ascending key order when enumerated.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, TiLiDayBuyInfo> m_oTiLiHistoryBuyInfo;
    public uint m_dwTiLiFirstTime;
    public EliteMatchHeroInfo m_oEliteMatchHeroList;
    public MySummonBossInfo m_oMySummonBossInfo;
    public uint m_dwFreeShenDiaoMapSaoDangCount;
    public ushort m_wGainPK2V2DaiBiToday;
    public System.Collections.Generic.List<uint> m_oVipPackageSeqIDs;
    /// <summary>
    /// The field name is spelled m_oDaiyPayRewardInfo, and every method in this class uses that
    /// exact spelling.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, DailyPayRewardData> m_oDaiyPayRewardInfo;
    /// <summary>
    /// Last field here and the last value in Marshal and UnMarshal; a field appended after it at
    /// all four sites leaves the positions of every earlier value unchanged.
    /// </summary>
    public CampBossHeroInfo m_oCampBossHeroList;

    /// <summary>
    /// Gives every reference-typed field its own fresh instance, and no other method in this class
    /// assigns those fields again. Clear, Marshal, UnMarshal and MarshalString call through these
    /// references without null checks. Because the fields are public, outside code that sets one to
    /// null makes those calls throw NullReferenceException.
    /// </summary>
    public AccountMainData()
    {
        // C# already defaults value fields to zero or false, so these assignments only mirror the
        // reset done in Clear.
        m_btFirstLogin = 0;
        m_oPlayerBasicInfo = new PlayerBasicInfo();
        m_oItemBag = new ItemBagDBData();
        m_oShopBag = new ShopBagDBData();
        m_oDropBag = new DropBagDBData();
        m_oCampaignMissionInfo = new CampaignMissionInfo();
        m_oTaskBagDBData = new TaskBagDBData();
        m_oChatTag = new AccountChatTag();
        m_oLottery = new LotteryInfo();
        m_oWuShuangInfo = new WuShuangInfo();
        m_oArenaData = new ArenaMainData();
        m_oChatChannelBlockInfo = new ChannelBlockInfo();
        m_oAccountGuildData = new AccountGuildData();
        m_oEnChouInfo = new EnChouInfo();
        m_oTaoHuaData = new TaoHuaData();
        m_oAccountDianJinInfo = new AccountDianJinInfo();
        m_oMapAiState = new System.Collections.Generic.SortedDictionary<EMapType, byte>();
        m_oActivityInfo = new ActivityInfo();
        m_wRenameCount = 0;
        m_btDayReceive = 0;
        m_oHundredsTowersInfo = new HundredsTowersInfo();
        m_oSetHasBuyVipPackage = new OBBENOR.SortedSet<uint>();
        m_bHasGaveChangePackage = false;
        m_oMapHasGaveSumCharge = new System.Collections.Generic.SortedDictionary<uint, OBBENOR.SortedSet<uint>>();
        m_dwMapEndCoolDownTime = 0U;
        m_oFundInfo = new FundInfo();
        m_btTimeReceive = 0;
        m_oVecTianTiHeroID = new System.Collections.Generic.List<uint>();
        m_wFestivalDropCount = 0;
        m_dwHasGiveDaySaoDangTicketCount = 0U;
        m_dwGiveDaySaoDangTicketTime = 0U;
        m_dwSumChargeBeginTime = 0U;
        m_dwTianTiLastRewardTime = 0U;
        m_dwTianTiLastRewardCount = 0U;
        m_oForbidTalkData = new ForbidTalkData();
        m_oOnlineRewards = new OnlineRewardsInfo();
        m_oAntiCheatInfo = new AntiCheatInfo();
        m_oLevelRewards = new LevelRewardsInfo();
        m_oFestivalPackageCount = new System.Collections.Generic.SortedDictionary<ushort, ushort>();
        m_oGuildBossHeroList = new GuildBossHeroInfo();
        m_dwKungfuExchangeValue = 0U;
        m_oVecSpendYuanBaoRecord = new System.Collections.Generic.List<SpendYuanBaoRecord>();
        m_dwHasGiveSpendYuanBaoPackageTime = 0U;
        m_oSetHasGiveSpendYuanBaoPackage = new OBBENOR.SortedSet<uint>();
        m_oFestivalLottery = new FestivalLotteryInfo();
        m_bHasGive7DayHongBao = false;
        m_oUnlockFeature = new UnlockFeatureInfo();
        m_oQuestionData = new QuestionData();
        m_oVecPK3V3HeroID = new System.Collections.Generic.List<uint>();
        m_dwPK3V3LastRewardTime = 0U;
        m_dwPK3V3LastRewardCount = 0U;
        m_dwPK3V3DayRewardItemCount = 0U;
        m_oGuildWarHeroList = new GuildWarHeroInfo();
        m_dwDropCommonZhuanPanCount = 0U;
        m_dwDropBonusZhuanPanCount = 0U;
        m_oMapLastVipWeekPackageTime = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        m_oVecDropBonusZhuanPanIndex = new System.Collections.Generic.List<ushort>();
        m_dwGive7DayHongBaoTime = 0U;
        m_oVecTeamMapCopyHeroID = new System.Collections.Generic.List<uint>();
        m_wShenDiaoExtraRewardCount = 0;
        m_wShenDiaoRewardCount = 0;
        m_wBuyShenDiaoExtraRewardCount = 0;
        m_dwLastWeekPassTime = 0U;
        m_oMapCurChapterInfo = new System.Collections.Generic.SortedDictionary<ushort, CurChapterInfo>();
        m_oTiLiHistoryBuyInfo = new System.Collections.Generic.SortedDictionary<uint, TiLiDayBuyInfo>();
        m_dwTiLiFirstTime = 0U;
        m_oEliteMatchHeroList = new EliteMatchHeroInfo();
        m_oMySummonBossInfo = new MySummonBossInfo();
        m_dwFreeShenDiaoMapSaoDangCount = 0U;
        m_wGainPK2V2DaiBiToday = 0;
        m_oVipPackageSeqIDs = new System.Collections.Generic.List<uint>();
        m_oDaiyPayRewardInfo = new System.Collections.Generic.SortedDictionary<uint, DailyPayRewardData>();
        m_oCampBossHeroList = new CampBossHeroInfo();
    }

    /// <summary>
    /// Returns the object to the state the constructor leaves it in, without allocating. Value
    /// fields go back to zero or false, collections are emptied, and each child data object runs
    /// its own Clear. Because the child instances are kept, code holding a reference to one, such
    /// as m_oItemBag, sees it emptied rather than left with its old contents.
    /// </summary>
    public override void Clear()
    {
        m_btFirstLogin = 0;
        m_oPlayerBasicInfo.Clear();
        m_oItemBag.Clear();
        m_oShopBag.Clear();
        m_oDropBag.Clear();
        m_oCampaignMissionInfo.Clear();
        m_oTaskBagDBData.Clear();
        m_oChatTag.Clear();
        m_oLottery.Clear();
        m_oWuShuangInfo.Clear();
        m_oArenaData.Clear();
        m_oChatChannelBlockInfo.Clear();
        m_oAccountGuildData.Clear();
        m_oEnChouInfo.Clear();
        m_oTaoHuaData.Clear();
        m_oAccountDianJinInfo.Clear();
        m_oMapAiState.Clear();
        m_oActivityInfo.Clear();
        m_wRenameCount = 0;
        m_btDayReceive = 0;
        m_oHundredsTowersInfo.Clear();
        m_oSetHasBuyVipPackage.Clear();
        m_bHasGaveChangePackage = false;
        // Removing the outer entries discards the inner sets with them; they are not cleared one
        // by one, so another holder of an inner set keeps its contents.
        m_oMapHasGaveSumCharge.Clear();
        m_dwMapEndCoolDownTime = 0U;
        m_oFundInfo.Clear();
        m_btTimeReceive = 0;
        m_oVecTianTiHeroID.Clear();
        m_wFestivalDropCount = 0;
        m_dwHasGiveDaySaoDangTicketCount = 0U;
        m_dwGiveDaySaoDangTicketTime = 0U;
        m_dwSumChargeBeginTime = 0U;
        m_dwTianTiLastRewardTime = 0U;
        m_dwTianTiLastRewardCount = 0U;
        m_oForbidTalkData.Clear();
        m_oOnlineRewards.Clear();
        m_oAntiCheatInfo.Clear();
        m_oLevelRewards.Clear();
        m_oFestivalPackageCount.Clear();
        m_oGuildBossHeroList.Clear();
        m_dwKungfuExchangeValue = 0U;
        m_oVecSpendYuanBaoRecord.Clear();
        m_dwHasGiveSpendYuanBaoPackageTime = 0U;
        m_oSetHasGiveSpendYuanBaoPackage.Clear();
        m_oFestivalLottery.Clear();
        m_bHasGive7DayHongBao = false;
        m_oUnlockFeature.Clear();
        m_oQuestionData.Clear();
        m_oVecPK3V3HeroID.Clear();
        m_dwPK3V3LastRewardTime = 0U;
        m_dwPK3V3LastRewardCount = 0U;
        m_dwPK3V3DayRewardItemCount = 0U;
        m_oGuildWarHeroList.Clear();
        m_dwDropCommonZhuanPanCount = 0U;
        m_dwDropBonusZhuanPanCount = 0U;
        m_oMapLastVipWeekPackageTime.Clear();
        m_oVecDropBonusZhuanPanIndex.Clear();
        m_dwGive7DayHongBaoTime = 0U;
        m_oVecTeamMapCopyHeroID.Clear();
        m_wShenDiaoExtraRewardCount = 0;
        m_wShenDiaoRewardCount = 0;
        m_wBuyShenDiaoExtraRewardCount = 0;
        m_dwLastWeekPassTime = 0U;
        // Removes the map entries only. The CurChapterInfo objects are not cleared, so any other
        // code still holding one keeps its data.
        m_oMapCurChapterInfo.Clear();
        m_oTiLiHistoryBuyInfo.Clear();
        m_dwTiLiFirstTime = 0U;
        m_oEliteMatchHeroList.Clear();
        m_oMySummonBossInfo.Clear();
        m_dwFreeShenDiaoMapSaoDangCount = 0U;
        m_wGainPK2V2DaiBiToday = 0;
        m_oVipPackageSeqIDs.Clear();
        m_oDaiyPayRewardInfo.Clear();
        m_oCampBossHeroList.Clear();
    }

    /// <summary>
    /// Returns a brand-new instance on each call, with all children already allocated by the
    /// constructor. Clone uses it as the empty target that UnMarshal then fills.
    /// </summary>
    public override OBBENOR.CData CreateData()
    {
        return new AccountMainData();
    }

    /// <summary>
    /// Deep copy by serialization: the whole graph is written into a scratch stream and read back
    /// into a new object, so the copy shares no child instance or collection with the source. The
    /// copy is only as exact as Marshal and UnMarshal are symmetric; a value written by one but not
    /// read by the other would shift every later field in the copy. The cost grows with the size of
    /// every bag, list and map.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream tmp = new COctetsStream();
        // The target is created before marshalling so that it already holds every child object for
        // UnMarshal to fill in place.
        OBBENOR.CData dst = CreateData();
        tmp.Marshal(this);
        tmp.UnMarshal(dst);
        return dst;
    }

    /// <summary>
    /// Writes the fields one after another in declaration order. This method emits no names, tags
    /// or per-field lengths, so position alone identifies each value. UnMarshal must read the same
    /// fields with the same types in exactly this order; moving a line or changing a field's type
    /// shifts how every later value is read.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        // Explicit cast: passing any other IOctetsStream implementation throws
        // InvalidCastException before anything is written.
        COctetsStream _os_ = (COctetsStream)os;
        // The overload is chosen by the field's static type, so byte, ushort, uint and bool each
        // get their own write. Changing a declared type, for example ushort to uint, changes what
        // is written even though this line reads the same.
        _os_.Marshal(m_btFirstLogin);
        _os_.Marshal(m_oPlayerBasicInfo);
        _os_.Marshal(m_oItemBag);
        _os_.Marshal(m_oShopBag);
        _os_.Marshal(m_oDropBag);
        _os_.Marshal(m_oCampaignMissionInfo);
        _os_.Marshal(m_oTaskBagDBData);
        _os_.Marshal(m_oChatTag);
        _os_.Marshal(m_oLottery);
        _os_.Marshal(m_oWuShuangInfo);
        _os_.Marshal(m_oArenaData);
        _os_.Marshal(m_oChatChannelBlockInfo);
        _os_.Marshal(m_oAccountGuildData);
        _os_.Marshal(m_oEnChouInfo);
        _os_.Marshal(m_oTaoHuaData);
        _os_.Marshal(m_oAccountDianJinInfo);
        // A dictionary or collection is passed as one value, and how its entries are laid out is
        // decided by the stream's overload for that type.
        _os_.Marshal(m_oMapAiState);
        _os_.Marshal(m_oActivityInfo);
        _os_.Marshal(m_wRenameCount);
        _os_.Marshal(m_btDayReceive);
        _os_.Marshal(m_oHundredsTowersInfo);
        _os_.Marshal(m_oSetHasBuyVipPackage);
        _os_.Marshal(m_bHasGaveChangePackage);
        _os_.Marshal(m_oMapHasGaveSumCharge);
        _os_.Marshal(m_dwMapEndCoolDownTime);
        _os_.Marshal(m_oFundInfo);
        _os_.Marshal(m_btTimeReceive);
        _os_.Marshal(m_oVecTianTiHeroID);
        _os_.Marshal(m_wFestivalDropCount);
        _os_.Marshal(m_dwHasGiveDaySaoDangTicketCount);
        _os_.Marshal(m_dwGiveDaySaoDangTicketTime);
        _os_.Marshal(m_dwSumChargeBeginTime);
        _os_.Marshal(m_dwTianTiLastRewardTime);
        _os_.Marshal(m_dwTianTiLastRewardCount);
        _os_.Marshal(m_oForbidTalkData);
        _os_.Marshal(m_oOnlineRewards);
        _os_.Marshal(m_oAntiCheatInfo);
        _os_.Marshal(m_oLevelRewards);
        _os_.Marshal(m_oFestivalPackageCount);
        _os_.Marshal(m_oGuildBossHeroList);
        _os_.Marshal(m_dwKungfuExchangeValue);
        _os_.Marshal(m_oVecSpendYuanBaoRecord);
        _os_.Marshal(m_dwHasGiveSpendYuanBaoPackageTime);
        _os_.Marshal(m_oSetHasGiveSpendYuanBaoPackage);
        _os_.Marshal(m_oFestivalLottery);
        _os_.Marshal(m_bHasGive7DayHongBao);
        _os_.Marshal(m_oUnlockFeature);
        _os_.Marshal(m_oQuestionData);
        _os_.Marshal(m_oVecPK3V3HeroID);
        _os_.Marshal(m_dwPK3V3LastRewardTime);
        _os_.Marshal(m_dwPK3V3LastRewardCount);
        _os_.Marshal(m_dwPK3V3DayRewardItemCount);
        _os_.Marshal(m_oGuildWarHeroList);
        _os_.Marshal(m_dwDropCommonZhuanPanCount);
        _os_.Marshal(m_dwDropBonusZhuanPanCount);
        _os_.Marshal(m_oMapLastVipWeekPackageTime);
        _os_.Marshal(m_oVecDropBonusZhuanPanIndex);
        _os_.Marshal(m_dwGive7DayHongBaoTime);
        _os_.Marshal(m_oVecTeamMapCopyHeroID);
        _os_.Marshal(m_wShenDiaoExtraRewardCount);
        _os_.Marshal(m_wShenDiaoRewardCount);
        _os_.Marshal(m_wBuyShenDiaoExtraRewardCount);
        _os_.Marshal(m_dwLastWeekPassTime);
        _os_.Marshal(m_oMapCurChapterInfo);
        _os_.Marshal(m_oTiLiHistoryBuyInfo);
        _os_.Marshal(m_dwTiLiFirstTime);
        _os_.Marshal(m_oEliteMatchHeroList);
        _os_.Marshal(m_oMySummonBossInfo);
        _os_.Marshal(m_dwFreeShenDiaoMapSaoDangCount);
        _os_.Marshal(m_wGainPK2V2DaiBiToday);
        _os_.Marshal(m_oVipPackageSeqIDs);
        _os_.Marshal(m_oDaiyPayRewardInfo);
        _os_.Marshal(m_oCampBossHeroList);
        // Returns the stream passed in, not a new one, so calls can be chained.
        return os;
    }
    
    /// <summary>
    /// Mirror of Marshal, reading the same fields in the same order. Value fields are passed by ref
    /// so the stream can assign them. Reference fields are passed by value, so the stream can only
    /// fill the existing object or collection and cannot swap in a new one. What happens to
    /// contents already present is up to those stream methods, not this code.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        // The read type must match the write: reading m_btFirstLogin as anything but a byte would
        // misalign every value after it.
        _os_.UnMarshal(ref m_btFirstLogin);
        // No ref here: m_oPlayerBasicInfo stays the same instance, and any external reference to
        // it sees the loaded data.
        _os_.UnMarshal(m_oPlayerBasicInfo);
        _os_.UnMarshal(m_oItemBag);
        _os_.UnMarshal(m_oShopBag);
        _os_.UnMarshal(m_oDropBag);
        _os_.UnMarshal(m_oCampaignMissionInfo);
        _os_.UnMarshal(m_oTaskBagDBData);
        _os_.UnMarshal(m_oChatTag);
        _os_.UnMarshal(m_oLottery);
        _os_.UnMarshal(m_oWuShuangInfo);
        _os_.UnMarshal(m_oArenaData);
        _os_.UnMarshal(m_oChatChannelBlockInfo);
        _os_.UnMarshal(m_oAccountGuildData);
        _os_.UnMarshal(m_oEnChouInfo);
        _os_.UnMarshal(m_oTaoHuaData);
        _os_.UnMarshal(m_oAccountDianJinInfo);
        _os_.UnMarshal(m_oMapAiState);
        _os_.UnMarshal(m_oActivityInfo);
        _os_.UnMarshal(ref m_wRenameCount);
        _os_.UnMarshal(ref m_btDayReceive);
        _os_.UnMarshal(m_oHundredsTowersInfo);
        _os_.UnMarshal(m_oSetHasBuyVipPackage);
        _os_.UnMarshal(ref m_bHasGaveChangePackage);
        _os_.UnMarshal(m_oMapHasGaveSumCharge);
        _os_.UnMarshal(ref m_dwMapEndCoolDownTime);
        _os_.UnMarshal(m_oFundInfo);
        _os_.UnMarshal(ref m_btTimeReceive);
        _os_.UnMarshal(m_oVecTianTiHeroID);
        _os_.UnMarshal(ref m_wFestivalDropCount);
        _os_.UnMarshal(ref m_dwHasGiveDaySaoDangTicketCount);
        _os_.UnMarshal(ref m_dwGiveDaySaoDangTicketTime);
        _os_.UnMarshal(ref m_dwSumChargeBeginTime);
        _os_.UnMarshal(ref m_dwTianTiLastRewardTime);
        _os_.UnMarshal(ref m_dwTianTiLastRewardCount);
        _os_.UnMarshal(m_oForbidTalkData);
        _os_.UnMarshal(m_oOnlineRewards);
        _os_.UnMarshal(m_oAntiCheatInfo);
        _os_.UnMarshal(m_oLevelRewards);
        _os_.UnMarshal(m_oFestivalPackageCount);
        _os_.UnMarshal(m_oGuildBossHeroList);
        _os_.UnMarshal(ref m_dwKungfuExchangeValue);
        _os_.UnMarshal(m_oVecSpendYuanBaoRecord);
        _os_.UnMarshal(ref m_dwHasGiveSpendYuanBaoPackageTime);
        _os_.UnMarshal(m_oSetHasGiveSpendYuanBaoPackage);
        _os_.UnMarshal(m_oFestivalLottery);
        _os_.UnMarshal(ref m_bHasGive7DayHongBao);
        _os_.UnMarshal(m_oUnlockFeature);
        _os_.UnMarshal(m_oQuestionData);
        _os_.UnMarshal(m_oVecPK3V3HeroID);
        _os_.UnMarshal(ref m_dwPK3V3LastRewardTime);
        _os_.UnMarshal(ref m_dwPK3V3LastRewardCount);
        _os_.UnMarshal(ref m_dwPK3V3DayRewardItemCount);
        _os_.UnMarshal(m_oGuildWarHeroList);
        _os_.UnMarshal(ref m_dwDropCommonZhuanPanCount);
        _os_.UnMarshal(ref m_dwDropBonusZhuanPanCount);
        _os_.UnMarshal(m_oMapLastVipWeekPackageTime);
        _os_.UnMarshal(m_oVecDropBonusZhuanPanIndex);
        _os_.UnMarshal(ref m_dwGive7DayHongBaoTime);
        _os_.UnMarshal(m_oVecTeamMapCopyHeroID);
        _os_.UnMarshal(ref m_wShenDiaoExtraRewardCount);
        _os_.UnMarshal(ref m_wShenDiaoRewardCount);
        _os_.UnMarshal(ref m_wBuyShenDiaoExtraRewardCount);
        _os_.UnMarshal(ref m_dwLastWeekPassTime);
        _os_.UnMarshal(m_oMapCurChapterInfo);
        _os_.UnMarshal(m_oTiLiHistoryBuyInfo);
        _os_.UnMarshal(ref m_dwTiLiFirstTime);
        _os_.UnMarshal(m_oEliteMatchHeroList);
        _os_.UnMarshal(m_oMySummonBossInfo);
        _os_.UnMarshal(ref m_dwFreeShenDiaoMapSaoDangCount);
        _os_.UnMarshal(ref m_wGainPK2V2DaiBiToday);
        _os_.UnMarshal(m_oVipPackageSeqIDs);
        _os_.UnMarshal(m_oDaiyPayRewardInfo);
        // Last value read. Anything left in the stream after it is not consumed here, which
        // matters when other objects are read from the same stream afterwards.
        _os_.UnMarshal(m_oCampBossHeroList);
        return os;
    }

    /// <summary>
    /// Builds a single text dump of the form AccountMainData{m_btFirstLogin = 0, m_oPlayerBasicInfo
    /// = ..., ..., m_oCampBossHeroList = ...}, pairing each label with its value in declaration
    /// order. Nested objects and collections are handed to the builder as a whole, so the text
    /// covers the entire graph and can be long for a full account.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        // Same explicit-cast rule as Marshal: any other IStringBuilder throws
        // InvalidCastException.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        // Opens the outer brace that the final Marshal call closes; fields added later belong
        // between the two.
        _sb_.Marshal("AccountMainData{");
        _sb_.Marshal("m_btFirstLogin = ");
        // Byte fields are widened to int so they go through the int overload; the ushort, uint and
        // bool fields further down are passed as they are.
        _sb_.Marshal((int)m_btFirstLogin);
        // Each label after the first carries its own leading comma and space, so the list never
        // ends with a stray comma before the closing brace.
        _sb_.Marshal(", m_oPlayerBasicInfo = ");
        _sb_.Marshal(m_oPlayerBasicInfo);
        _sb_.Marshal(", m_oItemBag = ");
        _sb_.Marshal(m_oItemBag);
        _sb_.Marshal(", m_oShopBag = ");
        _sb_.Marshal(m_oShopBag);
        _sb_.Marshal(", m_oDropBag = ");
        _sb_.Marshal(m_oDropBag);
        _sb_.Marshal(", m_oCampaignMissionInfo = ");
        _sb_.Marshal(m_oCampaignMissionInfo);
        _sb_.Marshal(", m_oTaskBagDBData = ");
        _sb_.Marshal(m_oTaskBagDBData);
        _sb_.Marshal(", m_oChatTag = ");
        _sb_.Marshal(m_oChatTag);
        _sb_.Marshal(", m_oLottery = ");
        _sb_.Marshal(m_oLottery);
        _sb_.Marshal(", m_oWuShuangInfo = ");
        _sb_.Marshal(m_oWuShuangInfo);
        _sb_.Marshal(", m_oArenaData = ");
        _sb_.Marshal(m_oArenaData);
        _sb_.Marshal(", m_oChatChannelBlockInfo = ");
        _sb_.Marshal(m_oChatChannelBlockInfo);
        _sb_.Marshal(", m_oAccountGuildData = ");
        _sb_.Marshal(m_oAccountGuildData);
        _sb_.Marshal(", m_oEnChouInfo = ");
        _sb_.Marshal(m_oEnChouInfo);
        _sb_.Marshal(", m_oTaoHuaData = ");
        _sb_.Marshal(m_oTaoHuaData);
        _sb_.Marshal(", m_oAccountDianJinInfo = ");
        _sb_.Marshal(m_oAccountDianJinInfo);
        _sb_.Marshal(", m_oMapAiState = ");
        _sb_.Marshal(m_oMapAiState);
        _sb_.Marshal(", m_oActivityInfo = ");
        _sb_.Marshal(m_oActivityInfo);
        _sb_.Marshal(", m_wRenameCount = ");
        // Passed as a ushort with no cast, unlike the byte fields, so it uses whichever builder
        // overload accepts a ushort.
        _sb_.Marshal(m_wRenameCount);
        _sb_.Marshal(", m_btDayReceive = ");
        _sb_.Marshal((int)m_btDayReceive);
        _sb_.Marshal(", m_oHundredsTowersInfo = ");
        _sb_.Marshal(m_oHundredsTowersInfo);
        _sb_.Marshal(", m_oSetHasBuyVipPackage = ");
        _sb_.Marshal(m_oSetHasBuyVipPackage);
        _sb_.Marshal(", m_bHasGaveChangePackage = ");
        // Bool fields use the builder's bool overload, so their text form is whatever that
        // overload produces.
        _sb_.Marshal(m_bHasGaveChangePackage);
        _sb_.Marshal(", m_oMapHasGaveSumCharge = ");
        _sb_.Marshal(m_oMapHasGaveSumCharge);
        _sb_.Marshal(", m_dwMapEndCoolDownTime = ");
        _sb_.Marshal(m_dwMapEndCoolDownTime);
        _sb_.Marshal(", m_oFundInfo = ");
        _sb_.Marshal(m_oFundInfo);
        _sb_.Marshal(", m_btTimeReceive = ");
        _sb_.Marshal((int)m_btTimeReceive);
        _sb_.Marshal(", m_oVecTianTiHeroID = ");
        _sb_.Marshal(m_oVecTianTiHeroID);
        _sb_.Marshal(", m_wFestivalDropCount = ");
        _sb_.Marshal(m_wFestivalDropCount);
        _sb_.Marshal(", m_dwHasGiveDaySaoDangTicketCount = ");
        _sb_.Marshal(m_dwHasGiveDaySaoDangTicketCount);
        _sb_.Marshal(", m_dwGiveDaySaoDangTicketTime = ");
        _sb_.Marshal(m_dwGiveDaySaoDangTicketTime);
        _sb_.Marshal(", m_dwSumChargeBeginTime = ");
        _sb_.Marshal(m_dwSumChargeBeginTime);
        _sb_.Marshal(", m_dwTianTiLastRewardTime = ");
        _sb_.Marshal(m_dwTianTiLastRewardTime);
        _sb_.Marshal(", m_dwTianTiLastRewardCount = ");
        _sb_.Marshal(m_dwTianTiLastRewardCount);
        _sb_.Marshal(", m_oForbidTalkData = ");
        _sb_.Marshal(m_oForbidTalkData);
        _sb_.Marshal(", m_oOnlineRewards = ");
        _sb_.Marshal(m_oOnlineRewards);
        _sb_.Marshal(", m_oAntiCheatInfo = ");
        _sb_.Marshal(m_oAntiCheatInfo);
        _sb_.Marshal(", m_oLevelRewards = ");
        _sb_.Marshal(m_oLevelRewards);
        _sb_.Marshal(", m_oFestivalPackageCount = ");
        _sb_.Marshal(m_oFestivalPackageCount);
        _sb_.Marshal(", m_oGuildBossHeroList = ");
        _sb_.Marshal(m_oGuildBossHeroList);
        _sb_.Marshal(", m_dwKungfuExchangeValue = ");
        _sb_.Marshal(m_dwKungfuExchangeValue);
        _sb_.Marshal(", m_oVecSpendYuanBaoRecord = ");
        _sb_.Marshal(m_oVecSpendYuanBaoRecord);
        _sb_.Marshal(", m_dwHasGiveSpendYuanBaoPackageTime = ");
        _sb_.Marshal(m_dwHasGiveSpendYuanBaoPackageTime);
        _sb_.Marshal(", m_oSetHasGiveSpendYuanBaoPackage = ");
        _sb_.Marshal(m_oSetHasGiveSpendYuanBaoPackage);
        _sb_.Marshal(", m_oFestivalLottery = ");
        _sb_.Marshal(m_oFestivalLottery);
        _sb_.Marshal(", m_bHasGive7DayHongBao = ");
        _sb_.Marshal(m_bHasGive7DayHongBao);
        _sb_.Marshal(", m_oUnlockFeature = ");
        _sb_.Marshal(m_oUnlockFeature);
        _sb_.Marshal(", m_oQuestionData = ");
        _sb_.Marshal(m_oQuestionData);
        _sb_.Marshal(", m_oVecPK3V3HeroID = ");
        _sb_.Marshal(m_oVecPK3V3HeroID);
        _sb_.Marshal(", m_dwPK3V3LastRewardTime = ");
        _sb_.Marshal(m_dwPK3V3LastRewardTime);
        _sb_.Marshal(", m_dwPK3V3LastRewardCount = ");
        _sb_.Marshal(m_dwPK3V3LastRewardCount);
        _sb_.Marshal(", m_dwPK3V3DayRewardItemCount = ");
        _sb_.Marshal(m_dwPK3V3DayRewardItemCount);
        _sb_.Marshal(", m_oGuildWarHeroList = ");
        _sb_.Marshal(m_oGuildWarHeroList);
        _sb_.Marshal(", m_dwDropCommonZhuanPanCount = ");
        _sb_.Marshal(m_dwDropCommonZhuanPanCount);
        _sb_.Marshal(", m_dwDropBonusZhuanPanCount = ");
        _sb_.Marshal(m_dwDropBonusZhuanPanCount);
        _sb_.Marshal(", m_oMapLastVipWeekPackageTime = ");
        _sb_.Marshal(m_oMapLastVipWeekPackageTime);
        _sb_.Marshal(", m_oVecDropBonusZhuanPanIndex = ");
        _sb_.Marshal(m_oVecDropBonusZhuanPanIndex);
        _sb_.Marshal(", m_dwGive7DayHongBaoTime = ");
        _sb_.Marshal(m_dwGive7DayHongBaoTime);
        _sb_.Marshal(", m_oVecTeamMapCopyHeroID = ");
        _sb_.Marshal(m_oVecTeamMapCopyHeroID);
        _sb_.Marshal(", m_wShenDiaoExtraRewardCount = ");
        _sb_.Marshal(m_wShenDiaoExtraRewardCount);
        _sb_.Marshal(", m_wShenDiaoRewardCount = ");
        _sb_.Marshal(m_wShenDiaoRewardCount);
        _sb_.Marshal(", m_wBuyShenDiaoExtraRewardCount = ");
        _sb_.Marshal(m_wBuyShenDiaoExtraRewardCount);
        _sb_.Marshal(", m_dwLastWeekPassTime = ");
        _sb_.Marshal(m_dwLastWeekPassTime);
        _sb_.Marshal(", m_oMapCurChapterInfo = ");
        _sb_.Marshal(m_oMapCurChapterInfo);
        _sb_.Marshal(", m_oTiLiHistoryBuyInfo = ");
        _sb_.Marshal(m_oTiLiHistoryBuyInfo);
        _sb_.Marshal(", m_dwTiLiFirstTime = ");
        _sb_.Marshal(m_dwTiLiFirstTime);
        _sb_.Marshal(", m_oEliteMatchHeroList = ");
        _sb_.Marshal(m_oEliteMatchHeroList);
        _sb_.Marshal(", m_oMySummonBossInfo = ");
        _sb_.Marshal(m_oMySummonBossInfo);
        _sb_.Marshal(", m_dwFreeShenDiaoMapSaoDangCount = ");
        _sb_.Marshal(m_dwFreeShenDiaoMapSaoDangCount);
        _sb_.Marshal(", m_wGainPK2V2DaiBiToday = ");
        _sb_.Marshal(m_wGainPK2V2DaiBiToday);
        _sb_.Marshal(", m_oVipPackageSeqIDs = ");
        _sb_.Marshal(m_oVipPackageSeqIDs);
        _sb_.Marshal(", m_oDaiyPayRewardInfo = ");
        _sb_.Marshal(m_oDaiyPayRewardInfo);
        _sb_.Marshal(", m_oCampBossHeroList = ");
        _sb_.Marshal(m_oCampBossHeroList);
        // Closes the AccountMainData{ opening; a field added to the class needs its label and
        // value inserted before this line, matching its position in Marshal.
        _sb_.Marshal("}");
        // Returns the original builder argument rather than the cast variable, though both refer
        // to the same object.
        return sb;
    }
}
