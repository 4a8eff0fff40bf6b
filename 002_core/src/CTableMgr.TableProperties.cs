/// <summary>
/// 表格配置管理器.<para/>
/// </summary>
public partial class CTableMgr
{
    /// <summary>
    ///  GlobalTable
    /// </summary> 
    public GlobalTable GlobalTable
    {
        // Every getter in this part follows one pattern: it reads the field named m_o plus the
        // property name and returns it as is. It does no null check, creation or loading, unlike
        // os further down, so a caller gets whatever the field holds at the moment of the call.
        // When adding a table, keep the property, its field and its type under the same name so
        // this pattern stays true.
        get { return m_oGlobalTable; }
    }

    /// <summary>
    /// GlobalPK2V2Table
    /// </summary>
    public GlobalPK2V2Table GlobalPK2V2Table
    {
        get { return m_oGlobalPK2V2Table; }
    }

    /// <summary>
    /// GlobalCampTable
    /// </summary>
    public GlobalCampTable GlobalCampTable
    {
        get { return m_oGlobalCampTable; }
    }

    /// <summary>
    ///  QuestionRewardTable
    /// </summary>
    public QuestionRewardTable QuestionRewardTable
    {
        get { return m_oQuestionRewardTable; }
    }

    /// <summary>
    ///  DianJinCfgTable
    /// </summary>
    public DianJinCfgTable DianJinCfgTable
    {
        get { return m_oDianJinCfgTable; }
    }

    /// <summary>
    /// SkillUnlockTable
    /// </summary>
    public SkillUnlockTable SkillUnlockTable
    {
        get { return m_oSkillUnlockTable; }
    }

    /// <summary>
    /// SkillLevelTable
    /// </summary>
    public SkillLevelTable SkillLevelTable
    {
        get { return m_oSkillLevelTable; }
    }

    /// <summary>
    /// ItemUseTable
    /// </summary>
    public ItemUseTable ItemUseTable
    {
        get { return m_oItemUseTable; }
    }

    /// <summary>
    /// WuShuangTable
    /// </summary>
    public WuShuangTable WuShuangTable
    {
        get { return m_oWuShuangTable; }
    }

    /// <summary>
    /// HeroChainTable
    /// </summary>
    public HeroChainTable HeroChainTable
    {
        get { return m_oHeroChainTable; }
    }

    /// <summary>
    /// TaoHuaFightingGradeTable
    /// </summary>
    public TaoHuaFightingGradeTable TaoHuaFightingGradeTable
    {
        get { return m_oTaoHuaFightingGradeTable; }
    }

    /// <summary>
    /// TaoHuaTable
    /// </summary>
    public TaoHuaTable TaoHuaTable
    {
        get { return m_oTaoHuaTable; }
    }

    /// <summary>
    /// TaoHuaDropTable
    /// </summary>
    public TaoHuaDropTable TaoHuaDropTable
    {
        get { return m_oTaoHuaDropTable; }
    }

    /// <summary>
    /// EnChouTable
    /// </summary>
    public EnChouTable EnChouTable
    {
        get { return m_oEnChouTable; }
    }

    /// <summary>
    /// EnChouHeroTable
    /// </summary>
    public EnChouHeroTable EnChouHeroTable
    {
        get { return m_oEnChouHeroTable; }
    }

    /// <summary>
    ///  JieBiaoBonusTable
    /// </summary>
    public JieBiaoBonusTable JieBiaoBonusTable
    {
        get { return m_oJieBiaoBonusTable; }
    }

    /// <summary>
    /// YaBiaoSoldTable
    /// </summary>
    public YaBiaoSoldTable YaBiaoSoldTable
    {
        get { return m_oYaBiaoSoldTable; }
    }

    /// <summary>
    /// YaBiaoFightReasonTable
    /// </summary>
    public YaBiaoFightReasonTable YaBiaoFightReasonTable
    {
        get { return m_oYaBiaoFightReasonTable; }
    }

    /// <summary>
    /// YaBiaoFightTable
    /// </summary>
    public YaBiaoFightTable YaBiaoFightTable
    {
        get { return m_oYaBiaoFightTable; }
    }

    /// <summary>
    /// BiaoCheTable
    /// </summary>
    public BiaoCheTable BiaoCheTable
    {
        get { return m_oBiaoCheTable; }
    }

    /// <summary>
    /// YaBiaoTable
    /// </summary>
    public YaBiaoTable YaBiaoTable
    {
        get { return m_oYaBiaoTable; }
    }

    /// <summary>
    /// EquipGrowTable
    /// </summary>
    public EquipGrowTable EquipGrowTable
    {
        get { return m_oEquipGrowTable; }
    }

    /// <summary>
    /// EquipLevelTable
    /// </summary>
    public EquipLevelTable EquipLevelTable
    {
        get { return m_oEquipLevelTable; }
    }

    /// <summary>
    /// HeroEquipTable
    /// </summary>
    public HeroEquipTable HeroEquipTable
    {
        get { return m_oHeroEquipTable; }
    }

    /// <summary>
    /// HeroEvolutionTable
    /// </summary>
    public HeroEvolutionTable HeroEvolutionTable
    {
        get { return m_oHeroEvolutionTable; }
    }

    /// <summary>
    /// HeroGrowTable
    /// </summary>
    public HeroGrowTable HeroGrowTable
    {
        get { return m_oHeroGrowTable; }
    }

    /// <summary>
    /// TaskTable
    /// </summary>
    public TaskTable TaskTable
    {
        get { return m_oTaskTable; }
    }

    /// <summary>
    /// FestivalTaskTable
    /// </summary>
    public FestivalTaskTable FestivalTaskTable
    {
        get { return m_oFestivalTaskTable; }
    }

    /// <summary>
    /// PlayerLevelTable
    /// </summary>
    public PlayerLevelTable PlayerLevelTable
    {
        get { return m_oPlayerLevelTable; }
    }

    /// <summary>
    /// PlayerShenLevelTable
    /// </summary>
    public PlayerShenLevelTable PlayerShenLevelTable
    {
        get { return m_oPlayerShenLevelTable; }
    }

    /// <summary>
    /// TiLiTable
    /// </summary>
    public TiLiTable TiLiTable
    {
        get { return m_oTiLiTable; }
    }

    /// <summary>
    /// VipTable
    /// </summary>
    public VipTable VipTable
    {
        get { return m_oVipTable; }
    }

    /// <summary>
    /// BaseItemTable
    /// </summary>
    public BaseItemTable BaseItemTable
    {
        get { return m_oBaseItemTable; }
    }

    /// <summary>
    /// GuildLevelTable
    /// </summary>
    public GuildLevelTable GuildLevelTable
    {
        get { return m_oGuildLevelTable; }
    }

    /// <summary>
    /// GuildConstructTable
    /// </summary>
    public GuildConstructTable GuildConstructTable
    {
        get { return m_oGuildConstructTable; }
    }

    /// <summary>
    /// GuildConstructRewardTable
    /// </summary>
    public GuildConstructRewardTable GuildConstructRewardTable
    {
        get { return m_oGuildConstructRewardTable; }
    }

    /// <summary>
    /// YokeSkillTable
    /// </summary>
    public YokeSkillTable YokeSkillTable
    {
        get { return m_oYokeSkillTable; }
    }

    /// <summary>
    /// FriendshipTable
    /// </summary>
    public FriendshipTable FriendshipTable
    {
        get { return m_oFriendshipTable; }
    }

    /// <summary>
    /// GuildWarTable
    /// </summary>
    public GuildWarTable GuildWarTable
    {
        get { return m_oGuildWarTable; }
    }

    /// <summary>
    /// GambleTable
    /// </summary>
    public GambleTable GambleTable
    {
        get { return m_oGambleTable; }
    }

    /// <summary>
    /// EnemyHeadTable
    /// </summary>
    public EnemyHeadTable EnemyHeadTable
    {
        get { return m_oEnemyHeadTable; }
    }

    /// <summary>
    /// GuildClientRewards
    /// </summary>
    public GuildClientRewards GuildClientRewards
    {
        // This property and the reward properties below it drop the Table suffix, but they follow
        // the same field pattern. The field is m_oGuildClientRewards, and the getter returns it
        // unchanged.
        get { return m_oGuildClientRewards; }
    }

    /// <summary>
    ///  EliteClientRewards
    /// </summary>
    public EliteClientRewards EliteClientRewards
    {
        get { return m_oEliteClientRewards; }
    }

    /// <summary>
    /// PK2V2LevelClientRewards
    /// </summary>
    public PK2V2LevelClientRewards PK2V2LevelClientRewards
    {
        get { return m_oPK2V2LevelClientRewards; }
    }

    /// <summary>
    /// MongoliaLevelRewards
    /// </summary>
    public MongoliaLevelRewards MongoliaLevelRewards
    {
        get { return m_oMongoliaLevelRewards; }
    }

    /// <summary>
    /// KaiFengRewardTable
    /// </summary>
    public KaiFengRewardTable KaiFengRewardTable
    {
        get { return m_oKaiFengRewardTable; }
    }

    /// <summary>
    /// EquipTable
    /// </summary>
    public EquipTable EquipTable
    {
        get { return m_oEquipTable; }
    }

    /// <summary>
    /// DefendKaiFengTable
    /// </summary>
    public DefendKaiFengTable DefendKaiFengTable
    {
        get { return m_oDefendKaiFengTable; }
    }

    /// <summary>
    /// GuildBossTable
    /// </summary>
    public GuildBossTable GuildBossTable
    {
        get { return m_oGuildBossTable; }
    }

    /// <summary>
    /// SummonBossTable
    /// </summary>
    public SummonBossTable SummonBossTable
    {
        get { return m_oSummonBossTable; }
    }

    /// <summary>
    /// MilitaryLevelTable
    /// </summary>
    public MilitaryLevelTable MilitaryLevelTable
    {
        get { return m_oMilitaryLevelTable; }
    }

    /// <summary>
    /// GuildBossRankRewardTable
    /// </summary>
    public GuildBossRankRewardTable GuildBossRankRewardTable
    {
        get { return m_oGuildBossRankRewardTable; }
    }

    /// <summary>
    /// KungfuGrowExtraTable
    /// </summary>
    public KungfuGrowExtraTable KungfuGrowExtraTable
    {
        get { return m_oKungfuGrowExtraTable; }
    }

    /// <summary>
    /// KungfuTable
    /// </summary>
    public KungfuTable KungfuTable
    {
        get { return m_oKungfuTable; }
    }

    /// <summary>
    /// KungfuGrowTable
    /// </summary>
    public KungfuGrowTable KungfuGrowTable
    {
        get { return m_oKungfuGrowTable; }
    }

    /// <summary>
    /// MapCfgTable
    /// </summary>
    public MapCfgTable MapCfgTable
    {
        get { return m_oMapCfgTable; }
    }

    /// <summary>
    /// MapLogicCfgTable
    /// </summary>
    public MapLogicCfgTable MapLogicCfgTable
    {
        get { return m_oMapLogicCfgTable; }
    }

    /// <summary>
    /// HeadFrameItemTable
    /// </summary>
    public HeadFrameItemTable HeadFrameItemTable
    {
        get { return m_oHeadFrameItemTable; }
    }

    /// <summary>
    /// ChapterCfgTable
    /// </summary>
    public ChapterCfgTable ChapterCfgTable
    {
        get { return m_oChapterCfgTable; }
    }

    /// <summary>
    /// RoleTable
    /// </summary>
    public RoleTable RoleTable
    {
        get { return m_oRoleTable; }
    }

    /// <summary>
    /// HeroItemTable
    /// </summary>
    public HeroItemTable HeroItemTable
    {
        get { return m_oHeroItemTable; }
    }

    /// <summary>
    /// ShopTable
    /// </summary>
    public ShopTable ShopTable
    {
        get { return m_oShopTable; }
    }

    /// <summary>
    /// ShopGoodsTable
    /// </summary>
    public ShopGoodsTable ShopGoodsTable
    {
        get { return m_oShopGoodsTable; }
    }

    /// <summary>
    /// ShopRefreshTable
    /// </summary>
    public ShopRefreshTable ShopRefreshTable
    {
        get { return m_oShopRefreshTable; }
    }

    /// <summary>
    /// LotteryTable
    /// </summary>
    public LotteryTable LotteryTable
    {
        get { return m_oLotteryTable; }
    }

    /// <summary>
    /// FactionTable
    /// </summary>
    public FactionTable FactionTable
    {
        get { return m_oFactionTable; }
    }

    /// <summary>
    /// QueueTable
    /// </summary>
    public QueueTable QueueTable
    {
        get { return m_oQueueTable; }
    }

    /// <summary>
    /// ArenaBonusTable
    /// </summary>
    public ArenaBonusTable ArenaBonusTable
    {
        get { return m_oArenaBonusTable; }
    }

    /// <summary>
    ///  ArenaPurchaseTable
    /// </summary>
    public ArenaPurchaseTable ArenaPurchaseTable
    {
        get { return m_oArenaPurchaseTable; }
    }

    /// <summary>
    /// SystemFactionTable
    /// </summary>
    public SystemFactionTable SystemFactionTable
    {
        get { return m_oSystemFactionTable; }
    }

    /// <summary>
    /// YaBiaoFightingTable
    /// </summary>
    public YaBiaoFightingTable YaBiaoFightingTable
    {
        get { return m_oYaBiaoFightingTable; }
    }

    /// <summary>
    /// ZhengBaTable
    /// </summary>
    public ZhengBaTable ZhengBaTable
    {
        get { return m_oZhengBaTable; }
    }

    /// <summary>
    /// AttributeGrowTable
    /// </summary>
    public AttributeGrowTable AttributeGrowTable
    {
        get { return m_oAttributeGrowTable; }
    }

    /// <summary>
    /// MeridianTable
    /// </summary>
    public MeridianTable MeridianTable
    {
        get { return m_oMeridianTable; }
    }

    /// <summary>
    /// SystemBuyCostTable
    /// </summary>
    public SystemBuyCostTable SystemBuyCostTable
    {
        get { return m_oSystemBuyCostTable; }
    }

    /// <summary>
    /// DropTable
    /// </summary>
    public DropTable DropTable
    {
        get { return m_oDropTable; }
    }

    /// <summary>
    /// ForbidTalkTable
    /// </summary>
    public ForbidTalkTable ForbidTalkTable
    {
        get { return m_oForbidTalkTable; }
    }

    /// <summary>
    /// ChatCDTable
    /// </summary>
    public ChatCDTable ChatCDTable
    {
        get { return m_oChatCDTable; }
    }

    /// <summary>
    /// PurifyTable
    /// </summary>
    public PurifyTable PurifyTable
    {
        get { return m_oPurifyTable; }
    }

    /// <summary>
    /// FirstChargeRewardTable
    /// </summary>
    public FirstChargeRewardTable FirstChargeRewardTable
    {
        get { return m_oFirstChargeRewardTable; }
    }

    /// <summary>
    /// XinMaChargeRewardTable
    /// </summary>
    public XinMaChargeRewardTable XinMaChargeRewardTable
    {
        get { return m_oXinMaChargeRewardTable; }
    }

    /// <summary>
    /// RewardChargeTable
    /// </summary>
    public RewardChargeTable RewardChargeTable
    {
        get { return m_oRewardChargeTable; }
    }

    /// <summary>
    /// SwordTombTable
    /// </summary>
    public SwordTombTable SwordTombTable
    {
        get { return m_oSwordTombTable; }
    }

    /// <summary>
    /// SoulBoxTable
    /// </summary>
    public SoulBoxTable SoulBoxTable
    {
        get { return m_oSoulBoxTable; }
    }

    /// <summary>
    /// SoulBoxStartServerTable
    /// </summary>
    public SoulBoxStartServerTable SoulBoxStartServerTable
    {
        get { return m_oSoulBoxStartServerTable; }
    }

    /// <summary>
    /// SignTable
    /// </summary>
    public SignTable SignTable
    {
        get { return m_oSignTable; }
    }

    /// <summary>
    /// ActivityTable
    /// </summary>
    public ActivityTable ActivityTable
    {
        get { return m_oActivityTable; }
    }

    /// <summary>
    /// PackageTable
    /// </summary>
    public PackageTable PackageTable
    {
        get { return m_oPackageTable; }
    }

    /// <summary>
    /// SkillGroupTable
    /// </summary>
    public SkillGroupTable SkillGroupTable
    {
        get { return m_oSkillGroupTable; }
    }

    /// <summary>
    /// NoticeTagTable
    /// </summary>
    public NoticeTagTable NoticeTagTable
    {
        get { return m_oNoticeTagTable; }
    }

    /// <summary>
    /// OpenFeatureTable
    /// </summary>
    public OpenFeatureTable OpenFeatureTable
    {
        get { return m_oOpenFeatureTable; }
    }

    /// <summary>
    /// DianJinLevelTable
    /// </summary>
    public DianJinLevelTable DianJinLevelTable
    {
        get { return m_oDianJinLevelTable; }
    }

    /// <summary>
    /// SystemMsgTable
    /// </summary>
    public SystemMsgTable SystemMsgTable
    {
        get { return m_oSystemMsgTable; }
    }

    /// <summary>
    /// RestrictionTable
    /// </summary>
    public RestrictionTable RestrictionTable
    {
        get { return m_oRestrictionTable; }
    }

    /// <summary>
    /// DayReceiveTable
    /// </summary>
    public DayReceiveTable DayReceiveTable
    {
        get { return m_oDayReceiveTable; }
    }

    /// <summary>
    /// InheritLevelTable
    /// </summary>
    public InheritLevelTable InheritLevelTable
    {
        get { return m_oInheritLevelTable; }
    }

    /// <summary>
    /// InheritQualityTable
    /// </summary>
    public InheritQualityTable InheritQualityTable
    {
        get { return m_oInheritQualityTable; }
    }

    /// <summary>
    /// TowersBuffTable
    /// </summary>
    public TowersBuffTable TowersBuffTable
    {
        get { return m_oTowersBuffTable; }
    }

    /// <summary>
    /// DailyTaskActivityTable
    /// </summary>
    public DailyTaskActivityTable DailyTaskActivityTable
    {
        get { return m_oDailyTaskActivityTable; }
    }

    /// <summary>
    /// TowersLayerPrizeTable
    /// </summary>
    public TowersLayerPrizeTable TowersLayerPrizeTable
    {
        get { return m_oTowersLayerPrizeTable; }
    }

    /// <summary>
    /// TowersStarsPrizeTable
    /// </summary>
    public TowersStarsPrizeTable TowersStarsPrizeTable
    {
        get { return m_oTowersStarsPrizeTable; }
    }

    /// <summary>
    /// FundPrizeTable
    /// </summary>
    public FundPrizeTable FundPrizeTable
    {
        get { return m_oFundPrizeTable; }
    }

    /// <summary>
    /// NationalWelfareTable
    /// </summary>
    public NationalWelfareTable NationalWelfareTable
    {
        get { return m_oNationalWelfareTable; }
    }

    /// <summary>
    /// ZhengBaBossTable
    /// </summary>
    public ZhengBaBossTable ZhengBaBossTable
    {
        get { return m_oZhengBaBossTable; }
    }

    /// <summary>
    /// TianTiSeasonTable
    /// </summary>
    public TianTiSeasonTable TianTiSeasonTable
    {
        get { return m_oTianTiSeasonTable; }
    }

    /// <summary>
    /// PK3V3SeasonTable
    /// </summary>
    public PK3V3SeasonTable PK3V3SeasonTable
    {
        get { return m_oPK3V3SeasonTable; }
    }

    /// <summary>
    /// TimeReceiveTable
    /// </summary>
    public TimeReceiveTable TimeReceiveTable
    {
        get { return m_oTimeReceiveTable; }
    }

    /// <summary>
    /// RankSeasonTable
    /// </summary>
    public RankSeasonTable RankSeasonTable
    {
        get { return m_oRankSeasonTable; }
    }

    /// <summary>
    /// TianTiScoreLevelTable
    /// </summary>
    public TianTiScoreLevelTable TianTiScoreLevelTable
    {
        get { return m_oTianTiScoreLevelTable; }
    }

    /// <summary>
    /// PK3V3ScoreLevelTable
    /// </summary>
    public PK3V3ScoreLevelTable PK3V3ScoreLevelTable
    {
        get { return m_oPK3V3ScoreLevelTable; }
    }

    /// <summary>
    /// PK2V2ScoreLevelTable
    /// </summary>
    public PK2V2ScoreLevelTable PK2V2ScoreLevelTable
    {
        get { return m_oPK2V2ScoreLevelTable; }
    }

    /// <summary>
    /// KaiFengAttrTable
    /// </summary>
    public KaiFengAttrTable KaiFengAttrTable
    {
        get { return m_oKaiFengAttrTable; }
    }

    /// <summary>
    /// KaiFengAttrTypeTable
    /// </summary>
    public KaiFengAttrTypeTable KaiFengAttrTypeTable
    {
        get { return m_oKaiFengAttrTypeTable; }
    }

    /// <summary>
    /// ItemExchangeTable
    /// </summary>
    public ItemExchangeTable ItemExchangeTable
    {
        get { return m_oItemExchangeTable; }
    }

    /// <summary>
    /// SuitTable
    /// </summary>
    public SuitTable SuitTable
    {
        get { return m_oSuitTable; }
    }

    /// <summary>
    /// TianTiHeroAttrTable
    /// </summary>
    public TianTiHeroAttrTable TianTiHeroAttrTable
    {
        get { return m_oTianTiHeroAttrTable; }
    }

    /// <summary>
    /// ZhengBaBonusTable
    /// </summary>
    public ZhengBaBonusTable ZhengBaBonusTable
    {
        get { return m_oZhengBaBonusTable; }
    }

    /// <summary>
    /// YokeBuffEffectTable
    /// </summary>
    public YokeBuffEffectTable YokeBuffEffectTable
    {
        get { return m_oYokeBuffEffectTable; }
    }

    /// <summary>
    /// FestivalDropTable
    /// </summary>
    public FestivalDropTable FestivalDropTable
    {
        get { return m_oFestivalDropTable; }
    }

    /// <summary>
    /// FestivalItemTable
    /// </summary>
    public FestivalItemTable FestivalItemTable
    {
        get { return m_oFestivalItemTable; }
    }

    /// <summary>
    /// DoubleDropTable
    /// </summary>
    public DoubleDropTable DoubleDropTable
    {
        get { return m_oDoubleDropTable; }
    }

    /// <summary>
    /// OnlineRewardsTable
    /// </summary>
    public OnlineRewardsTable OnlineRewardsTable
    {
        get { return m_oOnlineRewardsTable; }
    }

    /// <summary>
    /// LevelRewardsTable
    /// </summary>
    public LevelRewardsTable LevelRewardsTable
    {
        get { return m_oLevelRewardsTable; }
    }

    /// <summary>
    /// FestivalPackageTable
    /// </summary>
    public FestivalPackageTable FestivalPackageTable
    {
        get { return m_oFestivalPackageTable; }
    }

    /// <summary>
    /// SublimateTable
    /// </summary>
    public SublimateTable SublimateTable
    {
        get { return m_oSublimateTable; }
    }

    /// <summary>
    /// LevelGoodsTable
    /// </summary>
    public LevelGoodsTable LevelGoodsTable
    {
        get { return m_oLevelGoodsTable; }
    }

    /// <summary>
    /// ShenLevelGoodsTable
    /// </summary>
    public ShenLevelGoodsTable ShenLevelGoodsTable
    {
        get { return m_oShenLevelGoodsTable; }
    }

    /// <summary>
    /// MoneyGiftTable
    /// </summary>
    public MoneyGiftTable MoneyGiftTable
    {
        get { return m_oMoneyGiftTable; }
    }

    /// <summary>
    /// GuildBossHeroReviveTable
    /// </summary>
    public GuildBossHeroReviveTable GuildBossHeroReviveTable
    {
        get { return m_oGuildBossHeroReviveTable; }
    }

    /// <summary>
    /// GuildWarKillRankRewardTable
    /// </summary>
    public GuildWarKillRankRewardTable GuildWarKillRankRewardTable
    {
        get { return m_oGuildWarKillRankRewardTable; }
    }

    /// <summary>
    /// GuildWarScoreRankRewardTable
    /// </summary>
    public GuildWarScoreRankRewardTable GuildWarScoreRankRewardTable
    {
        get { return m_oGuildWarScoreRankRewardTable; }
    }

    /// <summary>
    /// GuildWarWinRewardTable
    /// </summary>
    public GuildWarWinRewardTable GuildWarWinRewardTable
    {
        get { return m_oGuildWarWinRewardTable; }
    }

    /// <summary>
    /// HeroDecomposeTable
    /// </summary>
    public HeroDecomposeTable HeroDecomposeTable
    {
        get { return m_oHeroDecomposeTable; }
    }

    /// <summary>
    /// SpendYuanBaoFestivalPackageTable
    /// </summary>
    public SpendYuanBaoFestivalPackageTable SpendYuanBaoFestivalPackageTable
    {
        get { return m_oSpendYuanBaoFestivalPackageTable; }
    }

    /// <summary>
    /// QingYuanRestrictionTable
    /// </summary>
    public QingYuanRestrictionTable QingYuanRestrictionTable
    {
        get { return m_oQingYuanRestrictionTable; }
    }

    /// <summary>
    /// UnlockFeatureTable
    /// </summary>
    public UnlockFeatureTable UnlockFeatureTable
    {
        get { return m_oUnlockFeatureTable; }
    }

    /// <summary>
    /// HeroAwakeTable
    /// </summary>
    public HeroAwakeTable HeroAwakeTable
    {
        get { return m_oHeroAwakeTable; }
    }

    /// <summary>
    /// ItemCompoundTable
    /// </summary>
    public ItemCompoundTable ItemCompoundTable
    {
        get { return m_oItemCompoundTable; }
    }

    /// <summary>
    /// ExclusiveKungfuTable
    /// </summary>
    public ExclusiveKungfuTable ExclusiveKungfuTable
    {
        get { return m_oExclusiveKungfuTable; }
    }

    /// <summary>
    /// ExclusiveEquipTable
    /// </summary>
    public ExclusiveEquipTable ExclusiveEquipTable
    {
        get { return m_oExclusiveEquipTable; }
    }

    /// <summary>
    /// ExclusiveEquipAttrTable
    /// </summary>
    public ExclusiveEquipAttrTable ExclusiveEquipAttrTable
    {
        get { return m_oExclusiveEquipAttrTable; }
    }

    /// <summary>
    /// BattleFieldHeroReviveTable
    /// </summary>
    public BattleFieldHeroReviveTable BattleFieldHeroReviveTable
    {
        get { return m_oBattleFieldHeroReviveTable; }
    }

    /// <summary>
    /// AiTable
    /// </summary>
    public AiTable AiTable
    {
        get { return m_oAiTable; }
    }

    /// <summary>
    /// ItemDecomposeTable
    /// </summary>
    public ItemDecomposeTable ItemDecomposeTable
    {
        get { return m_oItemDecomposeTable; }
    }

    /// <summary>
    /// WeaponStarTable
    /// </summary>
    public WeaponStarTable WeaponStarTable
    {
        get { return m_oWeaponStarTable; }
    }

    /// <summary>
    /// WeaponLevelTable
    /// </summary>
    public WeaponLevelTable WeaponLevelTable
    {
        get { return m_oWeaponLevelTable; }
    }

    /// <summary>
    /// FriendshipLevelTable
    /// </summary>
    public FriendshipLevelTable FriendshipLevelTable
    {
        get { return m_oFriendshipLevelTable; }
    }

    /// <summary>
    /// FashionTable
    /// </summary>
    public FashionTable FashionTable
    {
        get { return m_oFashionTable; }
    }

    /// <summary>
    /// FashionDefaultTable
    /// </summary>
    public FashionDefaultTable FashionDefaultTable
    {
        get { return m_oFashionDefaultTable; }
    }

    /// <summary>
    /// WeaponModelTable
    /// </summary>
    public WeaponModelTable WeaponModelTable
    {
        get { return m_oWeaponModelTable; }
    }

    /// <summary>
    /// GuildWarHeroReviveTable
    /// </summary>
    public GuildWarHeroReviveTable GuildWarHeroReviveTable
    {
        get { return m_oGuildWarHeroReviveTable; }
    }

    /// <summary>
    /// WeaponTransformTable
    /// </summary>
    public WeaponTransformTable WeaponTransformTable
    {
        get { return m_oWeaponTransformTable; }
    }

    /// <summary>
    /// WeaponBuffTable
    /// </summary>
    public WeaponBuffTable WeaponBuffTable
    {
        get { return m_oWeaponBuffTable; }
    }

    /// <summary>
    /// PK2V2BuffTable
    /// </summary>
    public PK2V2BuffTable PK2V2BuffTable
    {
        get { return m_oPK2V2BuffTable; }
    }

    /// <summary>
    /// PK2V2HeroTable
    /// </summary>
    public PK2V2HeroTable PK2V2HeroTable
    {
        get { return m_oPK2V2HeroTable; }
    }

    /// <summary>
    /// PK2V2SeasonTable
    /// </summary>
    public PK2V2SeasonTable PK2V2SeasonTable
    {
        get { return m_oPK2V2SeasonTable; }
    }

    /// <summary>
    /// PK2V2BaoBoxTable
    /// </summary>
    public PK2V2BaoBoxTable PK2V2BaoBoxTable
    {
        get { return m_oPK2V2BaoBoxTable; }
    }

    /// <summary>
    /// EliteMatchDivisionTable
    /// </summary>
    public EliteMatchDivisionTable EliteMatchDivisionTable
    {
        get { return m_oEliteMatchDivisionTable; }
    }

    /// <summary>
    /// EliteMatchTable
    /// </summary>
    public EliteMatchTable EliteMatchTable
    {
        get { return m_oEliteMatchTable; }
    }

    /// <summary>
    /// EliteTitleTable
    /// </summary>
    public EliteTitleTable EliteTitleTable
    {
        get { return m_oEliteTitleTable; }
    }

    /// <summary>
    /// EliteBuffTable
    /// </summary>
    public EliteBuffTable EliteBuffTable
    {
        get { return m_oEliteBuffTable; }
    }

    /// <summary>
    /// EliteMatchKillReward
    /// </summary>
    public EliteMatchKillReward EliteMatchKillReward
    {
        get { return m_oEliteMatchKillReward; }
    }

    /// <summary>
    /// EliteMatchDamageReward
    /// </summary>
    public EliteMatchDamageReward EliteMatchDamageReward
    {
        get { return m_oEliteMatchDamageReward; }
    }

    /// <summary>
    /// EliteMatchSupportReward
    /// </summary>
    public EliteMatchSupportReward EliteMatchSupportReward
    {
        get { return m_oEliteMatchSupportReward; }
    }

    /// <summary>
    /// EliteMatchFlowerReward
    /// </summary>
    public EliteMatchFlowerReward EliteMatchFlowerReward
    {
        get { return m_oEliteMatchFlowerReward; }
    }

    /// <summary>
    /// EliteMatchReward
    /// </summary>
    public EliteMatchReward EliteMatchReward
    {
        get { return m_oEliteMatchReward; }
    }

    /// <summary>
    /// EliteMatchZoneReward
    /// </summary>
    public EliteMatchZoneReward EliteMatchZoneReward
    {
        get { return m_oEliteMatchZoneReward; }
    }

    /// <summary>
    /// DivisionReward
    /// </summary>
    public DivisionReward DivisionReward
    {
        get { return m_oDivisionReward; }
    }

    /// <summary>
    /// PK2V2HotHeroTable
    /// </summary>
    public PK2V2HotHeroTable PK2V2HotHeroTable
    {
        get { return m_oPK2V2HotHeroTable; }
    }

    /// <summary>
    /// AcupointUnlockTable
    /// </summary>
    public AcupointUnlockTable AcupointUnlockTable
    {
        get { return m_oAcupointUnlockTable; }
    }

    /// <summary>
    /// GemstoneTable
    /// </summary>
    public GemstoneTable GemstoneTable
    {
        get { return m_oGemstoneTable; }
    }

    /// <summary>
    /// TreasureToGemTable
    /// </summary>
    public TreasureToGemTable TreasureToGemTable
    {
        get { return m_oTreasureToGemTable; }
    }

    /// <summary>
    /// GemstoneHeroTable
    /// </summary>
    public GemstoneHeroTable GemstoneHeroTable
    {
        get { return m_oGemstoneHeroTable; }
    }

    /// <summary>
    /// GemstoneIndexTable
    /// </summary>
    public GemstoneIndexTable GemstoneIndexTable
    {
        get { return m_oGemstoneIndexTable; }
    }

    /// <summary>
    /// GemstoneHeroTagTable
    /// </summary>
    public GemstoneHeroTagTable GemstoneHeroTagTable
    {
        get { return m_oGemstoneHeroTagTable; }
    }

    /// <summary>
    /// GemstoneDecomposeTable
    /// </summary>
    public GemstoneDecomposeTable GemstoneDecomposeTable
    {
        get { return m_oGemstoneDecomposeTable; }
    }

    /// <summary>
    /// MingRenTangRewardTable
    /// </summary>
    public MingRenTangRewardTable MingRenTangRewardTable
    {
        get { return m_oMingRenTangRewardTable; }
    }

    /// <summary>
    /// ChampionRewardTable
    /// </summary>
    public ChampionRewardTable ChampionRewardTable
    {
        get { return m_oChampionRewardTable; }
    }

    /// <summary>
    /// MatchNameTable
    /// </summary>
    public MatchNameTable MatchNameTable
    {
        get { return m_oMatchNameTable; }
    }

    /// <summary>
    /// ChampionZoneTable
    /// </summary>
    public ChampionZoneTable ChampionZoneTable
    {
        get { return m_oChampionZoneTable; }
    }

    /// <summary>
    /// ChampionHeroTable
    /// </summary>
    public ChampionHeroTable ChampionHeroTable
    {
        get { return m_oChampionHeroTable; }
    }

    /// <summary>
    /// GodcastLevelTable
    /// </summary>
    public GodcastLevelTable GodcastLevelTable
    {
        get { return m_oGodcastLevelTable; }
    }

    /// <summary>
    /// GodcastAttrTable
    /// </summary>
    public GodcastAttrTable GodcastAttrTable
    {
        get { return m_oGodcastAttrTable; }
    }

    /// <summary>
    /// GodcastBlessItemTable
    /// </summary>
    public GodcastBlessItemTable GodcastBlessItemTable
    {
        get { return m_oGodcastBlessItemTable; }
    }

    /// <summary>
    /// PK2V2HeroGroupTable
    /// </summary>
    public PK2V2HeroGroupTable PK2V2HeroGroupTable
    {
        get { return m_oPK2V2HeroGroupTable; }
    }

    /// <summary>
    /// PK2V2HeroListTable
    /// </summary>
    public PK2V2HeroListTable PK2V2HeroListTable
    {
        get { return m_oPK2V2HeroListTable; }
    }

    /// <summary>
    /// NeidanLevelTable
    /// </summary>
    public NeidanLevelTable NeidanLevelTable
    {
        get { return m_oNeidanLevelTable; }
    }

    /// <summary>
    /// NeidanGenarateTable
    /// </summary>
    public NeidanGenarateTable NeidanGenarateTable
    {
        // The property keeps the spelling NeidanGenarateTable, and its type and field
        // m_oNeidanGenarateTable match it exactly. A rename has to change the type, the field,
        // this property and every caller together, or the getter stops compiling.
        get { return m_oNeidanGenarateTable; }
    }

    /// <summary>
    /// NeidanTaskTable
    /// </summary>
    public NeidanTaskTable NeidanTaskTable
    {
        get { return m_oNeidanTaskTable; }
    }

    /// <summary>
    /// NeidanVeinTable
    /// </summary>
    public NeidanVeinTable NeidanVeinTable
    {
        get { return m_oNeidanVeinTable; }
    }

    /// <summary>
    /// NeidanHoleTable
    /// </summary>
    public NeidanHoleTable NeidanHoleTable
    {
        get { return m_oNeidanHoleTable; }
    }

    /// <summary>
    /// NeidanRefineCostTable
    /// </summary>
    public NeidanRefineCostTable NeidanRefineCostTable
    {
        get { return m_oNeidanRefineCostTable; }
    }

    /// <summary>
    /// NeidanMaterialsTable
    /// </summary>
    public NeidanMaterialsTable NeidanMaterialsTable
    {
        get { return m_oNeidanMaterialsTable; }
    }

    /// <summary>
    /// BreakThroughTable
    /// </summary>
    public BreakThroughTable BreakThroughTable
    {
        get { return m_oBreakThroughTable; }
    }

    /// <summary>
    /// CrazyOpenBoxDailyRankRewardTable
    /// </summary>
    public CrazyOpenBoxDailyRankRewardTable CrazyOpenBoxDailyRankRewardTable
    {
        get { return m_oCrazyOpenBoxDailyRankRewardTable; }
    }

    /// <summary>
    /// CrazyOpenBoxGlobalRewardTable
    /// </summary>
    public CrazyOpenBoxGlobalRewardTable CrazyOpenBoxGlobalRewardTable
    {
        get { return m_oCrazyOpenBoxGlobalRewardTable; }
    }

    /// <summary>
    /// CrazyOpenBoxTable
    /// </summary>
    public CrazyOpenBoxTable CrazyOpenBoxTable
    {
        get { return m_oCrazyOpenBoxTable; }
    }

    /// <summary>
    /// CampWarTable
    /// </summary>
    public CampWarTable CampWarTable
    {
        get { return m_oCampWarTable; }
    }

    /// <summary>
    /// CrazyOpenBoxTimeTable
    /// </summary>
    public CrazyOpenBoxTimeTable CrazyOpenBoxTimeTable
    {
        get { return m_oCrazyOpenBoxTimeTable; }
    }

    /// <summary>
    /// DailyPayRewardTable
    /// </summary>
    public DailyPayRewardTable DailyPayRewardTable
    {
        get { return m_oDailyPayRewardTable; }
    }

    /// <summary>
    /// CampWarRankRewadTable
    /// </summary>
    public CampWarRankRewadTable CampWarRankRewadTable
    {
        // The spelling CampWarRankRewadTable is shared by the type, the field and the property.
        // Like the Neidan getter above, a rename must touch all three and the callers at once.
        get { return m_oCampWarRankRewadTable; }
    }

    /// <summary>
    /// ChargeRankRewardTable
    /// </summary>
    public ChargeRankRewardTable ChargeRankRewardTable
    {
        get { return m_oChargeRankRewardTable; }
    }

    /// <summary>
    /// CollateralsTable
    /// </summary>
    public CollateralsTable CollateralsTable
    {
        get { return m_oCollateralsTable; }
    }

    #region 二进制流

    /// <summary> 
    /// COctetsStream.
    /// </summary>
    public COctetsStream os
    {
        get
        {
            // The stream is created lazily on first access. It is also recreated on the first
            // access after ReleaseOctetsStream has cleared m_os. In every other case the existing
            // object is reused, so successive callers share one COctetsStream and see any state a
            // previous caller left in it.
            if (m_os == null)
            {
                m_os = new COctetsStream();
            }
            // The same reference comes back from each call until ReleaseOctetsStream runs. A
            // caller that keeps this reference and later calls ReleaseOctetsStream still holds the
            // old stream, while os hands out a new one.
            return m_os;
        }
    }

    /// <summary>
    /// Only the manager's own reference is dropped. The next read of os builds a fresh
    /// COctetsStream, and any copies callers already hold are left untouched. The call does nothing
    /// harmful when m_os is already null, so repeated calls, or a call before os was ever read,
    /// just leave the field null.
    /// </summary>
    public void ReleaseOctetsStream()
    {
        m_os = null;
    }
    #endregion
};
