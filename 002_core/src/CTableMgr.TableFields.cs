/*
 * Keeps one private instance of each configuration table type the manager holds, each created by a
 * field initializer when a CTableMgr object is constructed, so none of these fields starts out
 * null. C# runs these initializers in the order they are written here, before any constructor body
 * of the class. The language does not fix the order between this part and the other partial parts
 * of CTableMgr. The fields are private, so they are reached only from inside CTableMgr. None is
 * readonly, so code in the class can swap an instance for a new one, and any reference copied out
 * earlier keeps pointing at the old instance.
 */
using System.Xml.XPath;

public partial class CTableMgr
{
	/// <summary>
	/// Construction starts here and walks down the list one field at a time. If a table constructor
	/// reached back into this same manager for a field declared further down, it would find that
	/// field still null, because its initializer has not run yet.
	/// </summary>
	private GlobalTable m_oGlobalTable = new GlobalTable ();
	/// <summary>
	/// Each type here is built with its parameterless constructor. An exception thrown by any of
	/// them escapes from the CTableMgr construction, and no manager object is produced.
	/// </summary>
	private GlobalPK2V2Table m_oGlobalPK2V2Table = new GlobalPK2V2Table ();
	private GlobalCampTable m_oGlobalCampTable = new GlobalCampTable ();
	private QuestionRewardTable m_oQuestionRewardTable = new QuestionRewardTable ();
	private DianJinCfgTable m_oDianJinCfgTable = new DianJinCfgTable ();
	private SkillUnlockTable m_oSkillUnlockTable = new SkillUnlockTable ();
	private SkillLevelTable m_oSkillLevelTable = new SkillLevelTable ();
	/// <summary>
	/// Each instance lives as long as the manager that owns it, whether or not the table is ever
	/// read.
	/// </summary>
	private ItemUseTable m_oItemUseTable = new ItemUseTable ();
	private WuShuangTable m_oWuShuangTable = new WuShuangTable ();
	private HeroChainTable m_oHeroChainTable = new HeroChainTable ();
	private TaoHuaFightingGradeTable m_oTaoHuaFightingGradeTable = new TaoHuaFightingGradeTable ();
	private TaoHuaTable m_oTaoHuaTable = new TaoHuaTable ();
	private TaoHuaDropTable m_oTaoHuaDropTable = new TaoHuaDropTable ();
	private EnChouTable m_oEnChouTable = new EnChouTable ();
	private EnChouHeroTable m_oEnChouHeroTable = new EnChouHeroTable ();
	private JieBiaoBonusTable m_oJieBiaoBonusTable = new JieBiaoBonusTable ();
	private YaBiaoSoldTable m_oYaBiaoSoldTable = new YaBiaoSoldTable ();
	private YaBiaoFightReasonTable m_oYaBiaoFightReasonTable = new YaBiaoFightReasonTable ();
	private YaBiaoFightTable m_oYaBiaoFightTable = new YaBiaoFightTable ();
	private BiaoCheTable m_oBiaoCheTable = new BiaoCheTable ();
	private YaBiaoTable m_oYaBiaoTable = new YaBiaoTable ();
	private EquipGrowTable m_oEquipGrowTable = new EquipGrowTable ();
	private EquipLevelTable m_oEquipLevelTable = new EquipLevelTable ();
	private HeroEquipTable m_oHeroEquipTable = new HeroEquipTable ();
	private HeroEvolutionTable m_oHeroEvolutionTable = new HeroEvolutionTable ();
	private HeroGrowTable m_oHeroGrowTable = new HeroGrowTable ();
	private TaskTable m_oTaskTable = new TaskTable ();
	private FestivalTaskTable m_oFestivalTaskTable = new FestivalTaskTable ();
	private PlayerLevelTable m_oPlayerLevelTable = new PlayerLevelTable ();
	private PlayerShenLevelTable m_oPlayerShenLevelTable = new PlayerShenLevelTable ();
	private TiLiTable m_oTiLiTable = new TiLiTable ();
	private VipTable m_oVipTable = new VipTable ();
	private BaseItemTable m_oBaseItemTable = new BaseItemTable ();
	private GuildLevelTable m_oGuildLevelTable = new GuildLevelTable ();
	private GuildConstructTable m_oGuildConstructTable = new GuildConstructTable ();
	private GuildConstructRewardTable m_oGuildConstructRewardTable = new GuildConstructRewardTable ();
	private YokeSkillTable m_oYokeSkillTable = new YokeSkillTable ();
	private FriendshipTable m_oFriendshipTable = new FriendshipTable ();
	private GuildWarTable m_oGuildWarTable = new GuildWarTable ();
	private GambleTable m_oGambleTable = new GambleTable ();
	private EnemyHeadTable m_oEnemyHeadTable = new EnemyHeadTable ();
	/// <summary>
	/// This field and the others whose type names lack the Table suffix are created and held
	/// exactly like the rest. The suffix makes no difference anywhere in this list.
	/// </summary>
	private GuildClientRewards m_oGuildClientRewards = new GuildClientRewards ();
	private EliteClientRewards m_oEliteClientRewards = new EliteClientRewards ();
	private PK2V2LevelClientRewards m_oPK2V2LevelClientRewards = new PK2V2LevelClientRewards ();
	private MongoliaLevelRewards m_oMongoliaLevelRewards = new MongoliaLevelRewards ();
	private KaiFengRewardTable m_oKaiFengRewardTable = new KaiFengRewardTable ();
	private EquipTable m_oEquipTable = new EquipTable ();
	private DefendKaiFengTable m_oDefendKaiFengTable = new DefendKaiFengTable ();
	private GuildBossTable m_oGuildBossTable = new GuildBossTable ();
	private SummonBossTable m_oSummonBossTable = new SummonBossTable ();
	private MilitaryLevelTable m_oMilitaryLevelTable = new MilitaryLevelTable ();
	private GuildBossRankRewardTable m_oGuildBossRankRewardTable = new GuildBossRankRewardTable ();
	/// <summary>
	/// Construction follows the written order, whatever the names suggest: KungfuGrowExtraTable is
	/// built before KungfuTable and KungfuGrowTable, which sit below it.
	/// </summary>
	private KungfuGrowExtraTable m_oKungfuGrowExtraTable = new KungfuGrowExtraTable ();
	private KungfuTable m_oKungfuTable = new KungfuTable ();
	private KungfuGrowTable m_oKungfuGrowTable = new KungfuGrowTable ();
	private MapCfgTable m_oMapCfgTable = new MapCfgTable ();
	private MapLogicCfgTable m_oMapLogicCfgTable = new MapLogicCfgTable ();
	private HeadFrameItemTable m_oHeadFrameItemTable = new HeadFrameItemTable ();
	private ChapterCfgTable m_oChapterCfgTable = new ChapterCfgTable ();
	private RoleTable m_oRoleTable = new RoleTable ();
	private HeroItemTable m_oHeroItemTable = new HeroItemTable ();
	private ShopTable m_oShopTable = new ShopTable ();
	private ShopGoodsTable m_oShopGoodsTable = new ShopGoodsTable ();
	private ShopRefreshTable m_oShopRefreshTable = new ShopRefreshTable ();
	private LotteryTable m_oLotteryTable = new LotteryTable ();
	private FactionTable m_oFactionTable = new FactionTable ();
	private QueueTable m_oQueueTable = new QueueTable ();
	private ArenaBonusTable m_oArenaBonusTable = new ArenaBonusTable ();
	private ArenaPurchaseTable m_oArenaPurchaseTable = new ArenaPurchaseTable ();
	private SystemFactionTable m_oSystemFactionTable = new SystemFactionTable ();
	private YaBiaoFightingTable m_oYaBiaoFightingTable = new YaBiaoFightingTable ();
	private ZhengBaTable m_oZhengBaTable = new ZhengBaTable ();
	private AttributeGrowTable m_oAttributeGrowTable = new AttributeGrowTable ();
	private MeridianTable m_oMeridianTable = new MeridianTable ();
	private SystemBuyCostTable m_oSystemBuyCostTable = new SystemBuyCostTable ();
	private DropTable m_oDropTable = new DropTable ();
	private ForbidTalkTable m_oForbidTalkTable = new ForbidTalkTable ();
	private ChatCDTable m_oChatCDTable = new ChatCDTable ();
	private PurifyTable m_oPurifyTable = new PurifyTable ();
	private FirstChargeRewardTable m_oFirstChargeRewardTable = new FirstChargeRewardTable ();
	private XinMaChargeRewardTable m_oXinMaChargeRewardTable = new XinMaChargeRewardTable ();
	private RewardChargeTable m_oRewardChargeTable = new RewardChargeTable ();
	private SwordTombTable m_oSwordTombTable = new SwordTombTable ();
	private SoulBoxTable m_oSoulBoxTable = new SoulBoxTable ();
	private SoulBoxStartServerTable m_oSoulBoxStartServerTable = new SoulBoxStartServerTable ();
	private SignTable m_oSignTable = new SignTable ();
	/// <summary>
	/// Every field in this list is named m_o followed by its type name, so a table's field can be
	/// found from the type alone.
	/// </summary>
	private ActivityTable m_oActivityTable = new ActivityTable ();
	private PackageTable m_oPackageTable = new PackageTable ();
	private SkillGroupTable m_oSkillGroupTable = new SkillGroupTable ();
	private NoticeTagTable m_oNoticeTagTable = new NoticeTagTable ();
	private OpenFeatureTable m_oOpenFeatureTable = new OpenFeatureTable ();
	private DianJinLevelTable m_oDianJinLevelTable = new DianJinLevelTable ();
	private SystemMsgTable m_oSystemMsgTable = new SystemMsgTable ();
	private RestrictionTable m_oRestrictionTable = new RestrictionTable ();
	private DayReceiveTable m_oDayReceiveTable = new DayReceiveTable ();
	private InheritLevelTable m_oInheritLevelTable = new InheritLevelTable ();
	private InheritQualityTable m_oInheritQualityTable = new InheritQualityTable ();
	private TowersBuffTable m_oTowersBuffTable = new TowersBuffTable ();
	private DailyTaskActivityTable m_oDailyTaskActivityTable = new DailyTaskActivityTable ();
	private TowersLayerPrizeTable m_oTowersLayerPrizeTable = new TowersLayerPrizeTable ();
	private TowersStarsPrizeTable m_oTowersStarsPrizeTable = new TowersStarsPrizeTable ();
	private FundPrizeTable m_oFundPrizeTable = new FundPrizeTable ();
	private NationalWelfareTable m_oNationalWelfareTable = new NationalWelfareTable ();
	private ZhengBaBossTable m_oZhengBaBossTable = new ZhengBaBossTable ();
	private TianTiSeasonTable m_oTianTiSeasonTable = new TianTiSeasonTable ();
	private PK3V3SeasonTable m_oPK3V3SeasonTable = new PK3V3SeasonTable ();
	private TimeReceiveTable m_oTimeReceiveTable = new TimeReceiveTable ();
	private RankSeasonTable m_oRankSeasonTable = new RankSeasonTable ();
	private TianTiScoreLevelTable m_oTianTiScoreLevelTable = new TianTiScoreLevelTable ();
	private PK3V3ScoreLevelTable m_oPK3V3ScoreLevelTable = new PK3V3ScoreLevelTable ();
	private PK2V2ScoreLevelTable m_oPK2V2ScoreLevelTable = new PK2V2ScoreLevelTable ();
	private KaiFengAttrTable m_oKaiFengAttrTable = new KaiFengAttrTable ();
	private KaiFengAttrTypeTable m_oKaiFengAttrTypeTable = new KaiFengAttrTypeTable ();
	private ItemExchangeTable m_oItemExchangeTable = new ItemExchangeTable ();
	private SuitTable m_oSuitTable = new SuitTable ();
	private TianTiHeroAttrTable m_oTianTiHeroAttrTable = new TianTiHeroAttrTable ();
	private ZhengBaBonusTable m_oZhengBaBonusTable = new ZhengBaBonusTable ();
	private YokeBuffEffectTable m_oYokeBuffEffectTable = new YokeBuffEffectTable ();
	private FestivalDropTable m_oFestivalDropTable = new FestivalDropTable ();
	private FestivalItemTable m_oFestivalItemTable = new FestivalItemTable ();
	private DoubleDropTable m_oDoubleDropTable = new DoubleDropTable ();
	private OnlineRewardsTable m_oOnlineRewardsTable = new OnlineRewardsTable ();
	private LevelRewardsTable m_oLevelRewardsTable = new LevelRewardsTable ();
	private FestivalPackageTable m_oFestivalPackageTable = new FestivalPackageTable ();
	private SublimateTable m_oSublimateTable = new SublimateTable ();
	private LevelGoodsTable m_oLevelGoodsTable = new LevelGoodsTable ();
	private ShenLevelGoodsTable m_oShenLevelGoodsTable = new ShenLevelGoodsTable ();
	private MoneyGiftTable m_oMoneyGiftTable = new MoneyGiftTable ();
	private GuildBossHeroReviveTable m_oGuildBossHeroReviveTable = new GuildBossHeroReviveTable ();
	private GuildWarKillRankRewardTable m_oGuildWarKillRankRewardTable = new GuildWarKillRankRewardTable ();
	private GuildWarScoreRankRewardTable m_oGuildWarScoreRankRewardTable = new GuildWarScoreRankRewardTable ();
	private GuildWarWinRewardTable m_oGuildWarWinRewardTable = new GuildWarWinRewardTable ();
	private HeroDecomposeTable m_oHeroDecomposeTable = new HeroDecomposeTable ();
	private SpendYuanBaoFestivalPackageTable m_oSpendYuanBaoFestivalPackageTable = new SpendYuanBaoFestivalPackageTable ();
	private QingYuanRestrictionTable m_oQingYuanRestrictionTable = new QingYuanRestrictionTable ();
	private UnlockFeatureTable m_oUnlockFeatureTable = new UnlockFeatureTable ();
	private HeroAwakeTable m_oHeroAwakeTable = new HeroAwakeTable ();
	private ItemCompoundTable m_oItemCompoundTable = new ItemCompoundTable ();
	private ExclusiveKungfuTable m_oExclusiveKungfuTable = new ExclusiveKungfuTable ();
	private ExclusiveEquipTable m_oExclusiveEquipTable = new ExclusiveEquipTable ();
	private ExclusiveEquipAttrTable m_oExclusiveEquipAttrTable = new ExclusiveEquipAttrTable ();
	private BattleFieldHeroReviveTable m_oBattleFieldHeroReviveTable = new BattleFieldHeroReviveTable ();
	private AiTable m_oAiTable = new AiTable ();
	private ItemDecomposeTable m_oItemDecomposeTable = new ItemDecomposeTable ();
	private WeaponStarTable m_oWeaponStarTable = new WeaponStarTable ();
	private WeaponLevelTable m_oWeaponLevelTable = new WeaponLevelTable ();
	private FriendshipLevelTable m_oFriendshipLevelTable = new FriendshipLevelTable ();
	private FashionTable m_oFashionTable = new FashionTable ();
	private FashionDefaultTable m_oFashionDefaultTable = new FashionDefaultTable ();
	private WeaponModelTable m_oWeaponModelTable = new WeaponModelTable ();
	private GuildWarHeroReviveTable m_oGuildWarHeroReviveTable = new GuildWarHeroReviveTable ();
	private WeaponTransformTable m_oWeaponTransformTable = new WeaponTransformTable ();
	private WeaponBuffTable m_oWeaponBuffTable = new WeaponBuffTable ();
	private PK2V2BuffTable m_oPK2V2BuffTable = new PK2V2BuffTable ();
	private PK2V2HeroTable m_oPK2V2HeroTable = new PK2V2HeroTable ();
	private PK2V2SeasonTable m_oPK2V2SeasonTable = new PK2V2SeasonTable ();
	private PK2V2BaoBoxTable m_oPK2V2BaoBoxTable = new PK2V2BaoBoxTable ();
	/// <summary>
	/// The elite match fields from here down to m_oDivisionReward sit together only for reading.
	/// Each one is an independent object, and the grouping has no effect beyond the order of
	/// construction.
	/// </summary>
	private EliteMatchDivisionTable m_oEliteMatchDivisionTable = new EliteMatchDivisionTable ();
	private EliteMatchTable m_oEliteMatchTable = new EliteMatchTable ();
	private EliteTitleTable m_oEliteTitleTable = new EliteTitleTable ();
	private EliteBuffTable m_oEliteBuffTable = new EliteBuffTable ();
	private EliteMatchKillReward m_oEliteMatchKillReward = new EliteMatchKillReward ();
	private EliteMatchDamageReward m_oEliteMatchDamageReward = new EliteMatchDamageReward ();
	private EliteMatchSupportReward m_oEliteMatchSupportReward = new EliteMatchSupportReward ();
	private EliteMatchFlowerReward m_oEliteMatchFlowerReward = new EliteMatchFlowerReward ();
	private EliteMatchReward m_oEliteMatchReward = new EliteMatchReward ();
	private EliteMatchZoneReward m_oEliteMatchZoneReward = new EliteMatchZoneReward ();
	private DivisionReward m_oDivisionReward = new DivisionReward ();
	private PK2V2HotHeroTable m_oPK2V2HotHeroTable = new PK2V2HotHeroTable ();
	private AcupointUnlockTable m_oAcupointUnlockTable = new AcupointUnlockTable ();
	private GemstoneTable m_oGemstoneTable = new GemstoneTable ();
	private TreasureToGemTable m_oTreasureToGemTable = new TreasureToGemTable ();
	private GemstoneHeroTable m_oGemstoneHeroTable = new GemstoneHeroTable ();
	private GemstoneIndexTable m_oGemstoneIndexTable = new GemstoneIndexTable ();
	private GemstoneHeroTagTable m_oGemstoneHeroTagTable = new GemstoneHeroTagTable ();
	private GemstoneDecomposeTable m_oGemstoneDecomposeTable = new GemstoneDecomposeTable ();
	private MingRenTangRewardTable m_oMingRenTangRewardTable = new MingRenTangRewardTable ();
	private ChampionRewardTable m_oChampionRewardTable = new ChampionRewardTable ();
	private MatchNameTable m_oMatchNameTable = new MatchNameTable ();
	private ChampionZoneTable m_oChampionZoneTable = new ChampionZoneTable ();
	private ChampionHeroTable m_oChampionHeroTable = new ChampionHeroTable ();
	private GodcastLevelTable m_oGodcastLevelTable = new GodcastLevelTable ();
	private GodcastAttrTable m_oGodcastAttrTable = new GodcastAttrTable ();
	private GodcastBlessItemTable m_oGodcastBlessItemTable = new GodcastBlessItemTable ();
	/// <summary>
	/// These PK2V2 hero group and list tables sit apart from the other PK2V2 fields declared above.
	/// Placement in this list changes only when each object is built.
	/// </summary>
	private PK2V2HeroGroupTable m_oPK2V2HeroGroupTable = new PK2V2HeroGroupTable ();
	private PK2V2HeroListTable m_oPK2V2HeroListTable = new PK2V2HeroListTable ();
	private NeidanLevelTable m_oNeidanLevelTable = new NeidanLevelTable ();
	private NeidanGenarateTable m_oNeidanGenarateTable = new NeidanGenarateTable ();
	private NeidanTaskTable m_oNeidanTaskTable = new NeidanTaskTable ();
	private NeidanVeinTable m_oNeidanVeinTable = new NeidanVeinTable ();
	private NeidanHoleTable m_oNeidanHoleTable = new NeidanHoleTable ();
	private NeidanRefineCostTable m_oNeidanRefineCostTable = new NeidanRefineCostTable ();
	private NeidanMaterialsTable m_oNeidanMaterialsTable = new NeidanMaterialsTable ();
	private BreakThroughTable m_oBreakThroughTable = new BreakThroughTable ();
	private CrazyOpenBoxDailyRankRewardTable m_oCrazyOpenBoxDailyRankRewardTable = new CrazyOpenBoxDailyRankRewardTable ();
	private CrazyOpenBoxGlobalRewardTable m_oCrazyOpenBoxGlobalRewardTable = new CrazyOpenBoxGlobalRewardTable ();
	private CrazyOpenBoxTable m_oCrazyOpenBoxTable = new CrazyOpenBoxTable ();
	private CampWarTable m_oCampWarTable = new CampWarTable ();
	private CrazyOpenBoxTimeTable m_oCrazyOpenBoxTimeTable = new CrazyOpenBoxTimeTable ();
	private DailyPayRewardTable m_oDailyPayRewardTable = new DailyPayRewardTable ();
	private CampWarRankRewadTable m_oCampWarRankRewadTable = new CampWarRankRewadTable ();
	private ChargeRankRewardTable m_oChargeRankRewardTable = new ChargeRankRewardTable ();
	/// <summary>
	/// A new table goes in as one more field of the same form. Placing it last means it is
	/// constructed after every other field in this part.
	/// </summary>
	private CollateralsTable m_oCollateralsTable = new CollateralsTable ();
}
