
public partial class CTableMgr
{
    /// <summary>
    /// 表重新读取完后调用
    /// </summary>
    public void ProfileLoaded()
    {
        // A new builder is made on every call, so text from an earlier reload never carries into
        // this one. The same single instance goes to every table below, and it is the only state
        // this method shares between them.
        System.Text.StringBuilder oLoadUnExistData = new System.Text.StringBuilder();

        // This is the first table reached through a field. If ProfileLoaded runs after UnInit has
        // cleared the fields, it throws NullReferenceException here, before any table has seen the
        // builder. m_oGlobalTable is the only table that always receives the builder empty.
        m_oGlobalTable.ProfileLoaded(oLoadUnExistData);
        // StringBuilder is a reference type, so each table gets the same object rather than its
        // own copy. Anything m_oGlobalTable appended is already in the buffer when
        // m_oGlobalPK2V2Table receives it, and so on down the list.
        m_oGlobalPK2V2Table.ProfileLoaded(oLoadUnExistData);
        m_oGlobalCampTable.ProfileLoaded(oLoadUnExistData);
        m_oQuestionRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oDianJinCfgTable.ProfileLoaded(oLoadUnExistData);
        m_oSkillUnlockTable.ProfileLoaded(oLoadUnExistData);
        m_oSkillLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oItemUseTable.ProfileLoaded(oLoadUnExistData);
        // The calls are ordinary synchronous calls, made one after another. If one table's
        // ProfileLoaded throws, the exception leaves this method at once: tables above it have
        // already run and tables below it are skipped. For example, a throw from m_oWuShuangTable
        // leaves m_oHeroChainTable through m_oCollateralsTable not called.
        m_oWuShuangTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroChainTable.ProfileLoaded(oLoadUnExistData);
        m_oTaoHuaFightingGradeTable.ProfileLoaded(oLoadUnExistData);
        m_oTaoHuaTable.ProfileLoaded(oLoadUnExistData);
        m_oTaoHuaDropTable.ProfileLoaded(oLoadUnExistData);
        m_oEnChouTable.ProfileLoaded(oLoadUnExistData);
        m_oEnChouHeroTable.ProfileLoaded(oLoadUnExistData);
        m_oJieBiaoBonusTable.ProfileLoaded(oLoadUnExistData);
        m_oYaBiaoSoldTable.ProfileLoaded(oLoadUnExistData);
        m_oYaBiaoFightReasonTable.ProfileLoaded(oLoadUnExistData);
        m_oYaBiaoFightTable.ProfileLoaded(oLoadUnExistData);
        m_oBiaoCheTable.ProfileLoaded(oLoadUnExistData);
        m_oYaBiaoTable.ProfileLoaded(oLoadUnExistData);
        m_oEquipGrowTable.ProfileLoaded(oLoadUnExistData);
        m_oEquipLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroEquipTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroEvolutionTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroGrowTable.ProfileLoaded(oLoadUnExistData);
        // Within this method the calls run one at a time on the calling thread, so only one table
        // writes to the shared builder at any moment. Keep it that way: StringBuilder is not safe
        // for concurrent writes, and running these calls in parallel would break that.
        m_oTaskTable.ProfileLoaded(oLoadUnExistData);
        m_oFestivalTaskTable.ProfileLoaded(oLoadUnExistData);
        m_oPlayerLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oPlayerShenLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oTiLiTable.ProfileLoaded(oLoadUnExistData);
        m_oVipTable.ProfileLoaded(oLoadUnExistData);
        m_oBaseItemTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildConstructTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildConstructRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oYokeSkillTable.ProfileLoaded(oLoadUnExistData);
        m_oFriendshipTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildWarTable.ProfileLoaded(oLoadUnExistData);
        m_oGambleTable.ProfileLoaded(oLoadUnExistData);
        m_oEnemyHeadTable.ProfileLoaded(oLoadUnExistData);
        // m_oGuildClientRewards and the other reward fields without a Table suffix take the same
        // builder and are called the same way as the tables. The name suffix makes no difference
        // to this sequence.
        m_oGuildClientRewards.ProfileLoaded(oLoadUnExistData);
        m_oEliteClientRewards.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2LevelClientRewards.ProfileLoaded(oLoadUnExistData);
        m_oMongoliaLevelRewards.ProfileLoaded(oLoadUnExistData);
        m_oKaiFengRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oEquipTable.ProfileLoaded(oLoadUnExistData);
        m_oDefendKaiFengTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildBossTable.ProfileLoaded(oLoadUnExistData);
        m_oSummonBossTable.ProfileLoaded(oLoadUnExistData);
        m_oMilitaryLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildBossRankRewardTable.ProfileLoaded(oLoadUnExistData);
        // The position of a call is the only ordering this method gives. Here
        // m_oKungfuGrowExtraTable finishes before m_oKungfuTable and m_oKungfuGrowTable start.
        // Moving a line changes which tables have already run, and what the builder holds, when a
        // given table is called.
        m_oKungfuGrowExtraTable.ProfileLoaded(oLoadUnExistData);
        m_oKungfuTable.ProfileLoaded(oLoadUnExistData);
        m_oKungfuGrowTable.ProfileLoaded(oLoadUnExistData);
        m_oMapCfgTable.ProfileLoaded(oLoadUnExistData);
        m_oMapLogicCfgTable.ProfileLoaded(oLoadUnExistData);
        m_oHeadFrameItemTable.ProfileLoaded(oLoadUnExistData);
        m_oChapterCfgTable.ProfileLoaded(oLoadUnExistData);
        m_oRoleTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroItemTable.ProfileLoaded(oLoadUnExistData);
        m_oShopTable.ProfileLoaded(oLoadUnExistData);
        m_oShopGoodsTable.ProfileLoaded(oLoadUnExistData);
        m_oShopRefreshTable.ProfileLoaded(oLoadUnExistData);
        m_oLotteryTable.ProfileLoaded(oLoadUnExistData);
        m_oFactionTable.ProfileLoaded(oLoadUnExistData);
        m_oQueueTable.ProfileLoaded(oLoadUnExistData);
        m_oArenaBonusTable.ProfileLoaded(oLoadUnExistData);
        m_oArenaPurchaseTable.ProfileLoaded(oLoadUnExistData);
        m_oSystemFactionTable.ProfileLoaded(oLoadUnExistData);
        m_oYaBiaoFightingTable.ProfileLoaded(oLoadUnExistData);
        m_oZhengBaTable.ProfileLoaded(oLoadUnExistData);
        m_oAttributeGrowTable.ProfileLoaded(oLoadUnExistData);
        m_oMeridianTable.ProfileLoaded(oLoadUnExistData);
        m_oSystemBuyCostTable.ProfileLoaded(oLoadUnExistData);
        // Worked failure case: if m_oDropTable throws, m_oGlobalTable through
        // m_oSystemBuyCostTable have already processed the reload, and m_oForbidTalkTable onward
        // have not. The tables are then left in a mixed state until ProfileLoaded runs to the end.
        m_oDropTable.ProfileLoaded(oLoadUnExistData);
        m_oForbidTalkTable.ProfileLoaded(oLoadUnExistData);
        m_oChatCDTable.ProfileLoaded(oLoadUnExistData);
        m_oPurifyTable.ProfileLoaded(oLoadUnExistData);
        m_oFirstChargeRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oXinMaChargeRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oRewardChargeTable.ProfileLoaded(oLoadUnExistData);
        m_oSwordTombTable.ProfileLoaded(oLoadUnExistData);
        m_oSoulBoxTable.ProfileLoaded(oLoadUnExistData);
        m_oSoulBoxStartServerTable.ProfileLoaded(oLoadUnExistData);
        m_oSignTable.ProfileLoaded(oLoadUnExistData);
        m_oActivityTable.ProfileLoaded(oLoadUnExistData);
        m_oPackageTable.ProfileLoaded(oLoadUnExistData);
        m_oSkillGroupTable.ProfileLoaded(oLoadUnExistData);
        m_oNoticeTagTable.ProfileLoaded(oLoadUnExistData);
        m_oOpenFeatureTable.ProfileLoaded(oLoadUnExistData);
        m_oDianJinLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oSystemMsgTable.ProfileLoaded(oLoadUnExistData);
        m_oRestrictionTable.ProfileLoaded(oLoadUnExistData);
        m_oDayReceiveTable.ProfileLoaded(oLoadUnExistData);
        m_oInheritLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oInheritQualityTable.ProfileLoaded(oLoadUnExistData);
        m_oTowersBuffTable.ProfileLoaded(oLoadUnExistData);
        // The calls follow the same sequence as the field clearing in UnInit, pair for pair.
        // Keeping the two lists matched makes it easy to check that every table reloaded here is
        // also torn down there.
        m_oDailyTaskActivityTable.ProfileLoaded(oLoadUnExistData);
        m_oTowersLayerPrizeTable.ProfileLoaded(oLoadUnExistData);
        m_oTowersStarsPrizeTable.ProfileLoaded(oLoadUnExistData);
        m_oFundPrizeTable.ProfileLoaded(oLoadUnExistData);
        m_oNationalWelfareTable.ProfileLoaded(oLoadUnExistData);
        m_oZhengBaBossTable.ProfileLoaded(oLoadUnExistData);
        m_oTianTiSeasonTable.ProfileLoaded(oLoadUnExistData);
        m_oPK3V3SeasonTable.ProfileLoaded(oLoadUnExistData);
        m_oTimeReceiveTable.ProfileLoaded(oLoadUnExistData);
        m_oRankSeasonTable.ProfileLoaded(oLoadUnExistData);
        m_oTianTiScoreLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oPK3V3ScoreLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2ScoreLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oKaiFengAttrTable.ProfileLoaded(oLoadUnExistData);
        m_oKaiFengAttrTypeTable.ProfileLoaded(oLoadUnExistData);
        m_oItemExchangeTable.ProfileLoaded(oLoadUnExistData);
        m_oSuitTable.ProfileLoaded(oLoadUnExistData);
        m_oTianTiHeroAttrTable.ProfileLoaded(oLoadUnExistData);
        m_oZhengBaBonusTable.ProfileLoaded(oLoadUnExistData);
        m_oYokeBuffEffectTable.ProfileLoaded(oLoadUnExistData);
        m_oFestivalDropTable.ProfileLoaded(oLoadUnExistData);
        m_oFestivalItemTable.ProfileLoaded(oLoadUnExistData);
        m_oDoubleDropTable.ProfileLoaded(oLoadUnExistData);
        m_oOnlineRewardsTable.ProfileLoaded(oLoadUnExistData);
        m_oLevelRewardsTable.ProfileLoaded(oLoadUnExistData);
        m_oFestivalPackageTable.ProfileLoaded(oLoadUnExistData);
        m_oSublimateTable.ProfileLoaded(oLoadUnExistData);
        m_oLevelGoodsTable.ProfileLoaded(oLoadUnExistData);
        m_oShenLevelGoodsTable.ProfileLoaded(oLoadUnExistData);
        m_oMoneyGiftTable.ProfileLoaded(oLoadUnExistData);
        // Each call receives the builder as it stands after every call above it. A table listed
        // late, such as m_oGuildBossHeroReviveTable, gets whatever all earlier tables appended,
        // not an empty buffer.
        m_oGuildBossHeroReviveTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildWarKillRankRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildWarScoreRankRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildWarWinRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroDecomposeTable.ProfileLoaded(oLoadUnExistData);
        m_oSpendYuanBaoFestivalPackageTable.ProfileLoaded(oLoadUnExistData);
        m_oQingYuanRestrictionTable.ProfileLoaded(oLoadUnExistData);
        m_oUnlockFeatureTable.ProfileLoaded(oLoadUnExistData);
        m_oHeroAwakeTable.ProfileLoaded(oLoadUnExistData);
        m_oItemCompoundTable.ProfileLoaded(oLoadUnExistData);
        m_oExclusiveKungfuTable.ProfileLoaded(oLoadUnExistData);
        m_oExclusiveEquipTable.ProfileLoaded(oLoadUnExistData);
        m_oExclusiveEquipAttrTable.ProfileLoaded(oLoadUnExistData);
        m_oBattleFieldHeroReviveTable.ProfileLoaded(oLoadUnExistData);
        m_oAiTable.ProfileLoaded(oLoadUnExistData);
        m_oItemDecomposeTable.ProfileLoaded(oLoadUnExistData);
        m_oWeaponStarTable.ProfileLoaded(oLoadUnExistData);
        m_oWeaponLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oFriendshipLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oFashionTable.ProfileLoaded(oLoadUnExistData);
        m_oFashionDefaultTable.ProfileLoaded(oLoadUnExistData);
        m_oWeaponModelTable.ProfileLoaded(oLoadUnExistData);
        m_oGuildWarHeroReviveTable.ProfileLoaded(oLoadUnExistData);
        m_oWeaponTransformTable.ProfileLoaded(oLoadUnExistData);
        m_oWeaponBuffTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2BuffTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2HeroTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2SeasonTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2BaoBoxTable.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchDivisionTable.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchTable.ProfileLoaded(oLoadUnExistData);
        m_oEliteTitleTable.ProfileLoaded(oLoadUnExistData);
        m_oEliteBuffTable.ProfileLoaded(oLoadUnExistData);
        // The elite-match reward fields are separate objects, each called once with the shared
        // builder. A field listed twice here would have its ProfileLoaded run twice in one reload.
        m_oEliteMatchKillReward.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchDamageReward.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchSupportReward.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchFlowerReward.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchReward.ProfileLoaded(oLoadUnExistData);
        m_oEliteMatchZoneReward.ProfileLoaded(oLoadUnExistData);
        m_oDivisionReward.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2HotHeroTable.ProfileLoaded(oLoadUnExistData);
        m_oAcupointUnlockTable.ProfileLoaded(oLoadUnExistData);
        m_oGemstoneTable.ProfileLoaded(oLoadUnExistData);
        m_oTreasureToGemTable.ProfileLoaded(oLoadUnExistData);
        m_oGemstoneHeroTable.ProfileLoaded(oLoadUnExistData);
        m_oGemstoneIndexTable.ProfileLoaded(oLoadUnExistData);
        m_oGemstoneHeroTagTable.ProfileLoaded(oLoadUnExistData);
        m_oGemstoneDecomposeTable.ProfileLoaded(oLoadUnExistData);
        m_oMingRenTangRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oChampionRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oMatchNameTable.ProfileLoaded(oLoadUnExistData);
        m_oChampionZoneTable.ProfileLoaded(oLoadUnExistData);
        m_oChampionHeroTable.ProfileLoaded(oLoadUnExistData);
        m_oGodcastLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oGodcastAttrTable.ProfileLoaded(oLoadUnExistData);
        m_oGodcastBlessItemTable.ProfileLoaded(oLoadUnExistData);
        // m_oPK2V2HeroGroupTable and m_oPK2V2HeroListTable are adjacent, but other PK2V2 tables
        // appear much earlier in the list. Their relative order is defined by this list alone, not
        // by grouping on name.
        m_oPK2V2HeroGroupTable.ProfileLoaded(oLoadUnExistData);
        m_oPK2V2HeroListTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanLevelTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanGenarateTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanTaskTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanVeinTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanHoleTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanRefineCostTable.ProfileLoaded(oLoadUnExistData);
        m_oNeidanMaterialsTable.ProfileLoaded(oLoadUnExistData);
        m_oBreakThroughTable.ProfileLoaded(oLoadUnExistData);
        m_oCrazyOpenBoxDailyRankRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oCrazyOpenBoxGlobalRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oCrazyOpenBoxTable.ProfileLoaded(oLoadUnExistData);
        // m_oCampWarTable sits between the CrazyOpenBox tables, and m_oCampWarRankRewadTable comes
        // later. Since position sets which tables have already run, leave this spot unchanged
        // unless the effect of reordering has been checked.
        m_oCampWarTable.ProfileLoaded(oLoadUnExistData);
        m_oCrazyOpenBoxTimeTable.ProfileLoaded(oLoadUnExistData);
        m_oDailyPayRewardTable.ProfileLoaded(oLoadUnExistData);
        m_oCampWarRankRewadTable.ProfileLoaded(oLoadUnExistData);
        m_oChargeRankRewardTable.ProfileLoaded(oLoadUnExistData);
        // m_oCollateralsTable is the last of the 203 calls, each on its own line. A table added to
        // the manager needs a call in this list and a matching UnInit-and-clear pair in UnInit, or
        // it will miss reloads or keep its reference after teardown.
        m_oCollateralsTable.ProfileLoaded(oLoadUnExistData);
    }

    /// <summary>
    /// Tears the manager down. For each of the same 203 fields, in the same order as ProfileLoaded,
    /// it calls the table's UnInit and then sets the field to null. After a complete run, no table
    /// is reachable through these fields and ProfileLoaded cannot be called until they are assigned
    /// again.
    /// </summary>
    public void UnInit()
    {
        // A second call to UnInit throws NullReferenceException right here, because m_oGlobalTable
        // was cleared by the first call. Nothing else changes when that happens.
        m_oGlobalTable.UnInit();
        // Clearing the field after UnInit means any later access through it, from ProfileLoaded or
        // another UnInit, throws at once instead of reaching a table whose UnInit has already run.
        // It also drops this manager's reference, so the table can be collected once nothing else
        // refers to it.
        m_oGlobalTable = null;
        // Within each pair, UnInit has to come before the field is cleared. Swapping the two lines
        // would make the UnInit call go through a null field and throw.
        m_oGlobalPK2V2Table.UnInit();
        m_oGlobalPK2V2Table = null;
        m_oGlobalCampTable.UnInit();
        m_oGlobalCampTable = null;
        m_oQuestionRewardTable.UnInit();
        m_oQuestionRewardTable = null;
        m_oDianJinCfgTable.UnInit();
        m_oDianJinCfgTable = null;
        m_oSkillUnlockTable.UnInit();
        m_oSkillUnlockTable = null;
        m_oSkillLevelTable.UnInit();
        m_oSkillLevelTable = null;
        m_oItemUseTable.UnInit();
        m_oItemUseTable = null;
        m_oWuShuangTable.UnInit();
        m_oWuShuangTable = null;
        m_oHeroChainTable.UnInit();
        m_oHeroChainTable = null;
        m_oTaoHuaFightingGradeTable.UnInit();
        m_oTaoHuaFightingGradeTable = null;
        m_oTaoHuaTable.UnInit();
        m_oTaoHuaTable = null;
        m_oTaoHuaDropTable.UnInit();
        m_oTaoHuaDropTable = null;
        m_oEnChouTable.UnInit();
        m_oEnChouTable = null;
        m_oEnChouHeroTable.UnInit();
        m_oEnChouHeroTable = null;
        m_oJieBiaoBonusTable.UnInit();
        m_oJieBiaoBonusTable = null;
        m_oYaBiaoSoldTable.UnInit();
        m_oYaBiaoSoldTable = null;
        m_oYaBiaoFightReasonTable.UnInit();
        m_oYaBiaoFightReasonTable = null;
        m_oYaBiaoFightTable.UnInit();
        m_oYaBiaoFightTable = null;
        m_oBiaoCheTable.UnInit();
        m_oBiaoCheTable = null;
        m_oYaBiaoTable.UnInit();
        m_oYaBiaoTable = null;
        m_oEquipGrowTable.UnInit();
        m_oEquipGrowTable = null;
        m_oEquipLevelTable.UnInit();
        m_oEquipLevelTable = null;
        m_oHeroEquipTable.UnInit();
        m_oHeroEquipTable = null;
        m_oHeroEvolutionTable.UnInit();
        m_oHeroEvolutionTable = null;
        m_oHeroGrowTable.UnInit();
        m_oHeroGrowTable = null;
        m_oTaskTable.UnInit();
        m_oTaskTable = null;
        m_oFestivalTaskTable.UnInit();
        m_oFestivalTaskTable = null;
        m_oPlayerLevelTable.UnInit();
        m_oPlayerLevelTable = null;
        m_oPlayerShenLevelTable.UnInit();
        m_oPlayerShenLevelTable = null;
        m_oTiLiTable.UnInit();
        m_oTiLiTable = null;
        m_oVipTable.UnInit();
        m_oVipTable = null;
        m_oBaseItemTable.UnInit();
        m_oBaseItemTable = null;
        m_oGuildLevelTable.UnInit();
        m_oGuildLevelTable = null;
        m_oGuildConstructTable.UnInit();
        m_oGuildConstructTable = null;
        m_oGuildConstructRewardTable.UnInit();
        m_oGuildConstructRewardTable = null;
        m_oYokeSkillTable.UnInit();
        m_oYokeSkillTable = null;
        m_oFriendshipTable.UnInit();
        m_oFriendshipTable = null;
        m_oGuildWarTable.UnInit();
        m_oGuildWarTable = null;
        m_oGambleTable.UnInit();
        m_oGambleTable = null;
        m_oEnemyHeadTable.UnInit();
        m_oEnemyHeadTable = null;
        m_oGuildClientRewards.UnInit();
        m_oGuildClientRewards = null;
        m_oEliteClientRewards.UnInit();
        m_oEliteClientRewards = null;
        m_oPK2V2LevelClientRewards.UnInit();
        m_oPK2V2LevelClientRewards = null;
        m_oMongoliaLevelRewards.UnInit();
        m_oMongoliaLevelRewards = null;
        m_oKaiFengRewardTable.UnInit();
        m_oKaiFengRewardTable = null;
        // Worked failure case: if m_oEquipTable.UnInit throws, m_oGlobalTable through
        // m_oKaiFengRewardTable are already null. m_oEquipTable and every field after it still
        // hold their tables, and those tables never get their UnInit.
        m_oEquipTable.UnInit();
        m_oEquipTable = null;
        m_oDefendKaiFengTable.UnInit();
        m_oDefendKaiFengTable = null;
        m_oGuildBossTable.UnInit();
        m_oGuildBossTable = null;
        m_oSummonBossTable.UnInit();
        m_oSummonBossTable = null;
        m_oMilitaryLevelTable.UnInit();
        m_oMilitaryLevelTable = null;
        m_oGuildBossRankRewardTable.UnInit();
        m_oGuildBossRankRewardTable = null;
        m_oKungfuGrowExtraTable.UnInit();
        m_oKungfuGrowExtraTable = null;
        // Teardown follows load order, not reverse order. When a table's UnInit runs, every table
        // listed above it has already been uninitialized and its field set to null. Here that
        // means m_oKungfuGrowExtraTable is gone before m_oKungfuTable is torn down.
        m_oKungfuTable.UnInit();
        m_oKungfuTable = null;
        m_oKungfuGrowTable.UnInit();
        m_oKungfuGrowTable = null;
        m_oMapCfgTable.UnInit();
        m_oMapCfgTable = null;
        m_oMapLogicCfgTable.UnInit();
        m_oMapLogicCfgTable = null;
        m_oHeadFrameItemTable.UnInit();
        m_oHeadFrameItemTable = null;
        m_oChapterCfgTable.UnInit();
        m_oChapterCfgTable = null;
        m_oRoleTable.UnInit();
        m_oRoleTable = null;
        m_oHeroItemTable.UnInit();
        m_oHeroItemTable = null;
        m_oShopTable.UnInit();
        m_oShopTable = null;
        m_oShopGoodsTable.UnInit();
        m_oShopGoodsTable = null;
        m_oShopRefreshTable.UnInit();
        m_oShopRefreshTable = null;
        m_oLotteryTable.UnInit();
        m_oLotteryTable = null;
        m_oFactionTable.UnInit();
        m_oFactionTable = null;
        m_oQueueTable.UnInit();
        m_oQueueTable = null;
        m_oArenaBonusTable.UnInit();
        m_oArenaBonusTable = null;
        m_oArenaPurchaseTable.UnInit();
        m_oArenaPurchaseTable = null;
        m_oSystemFactionTable.UnInit();
        m_oSystemFactionTable = null;
        m_oYaBiaoFightingTable.UnInit();
        m_oYaBiaoFightingTable = null;
        m_oZhengBaTable.UnInit();
        m_oZhengBaTable = null;
        m_oAttributeGrowTable.UnInit();
        m_oAttributeGrowTable = null;
        m_oMeridianTable.UnInit();
        m_oMeridianTable = null;
        m_oSystemBuyCostTable.UnInit();
        m_oSystemBuyCostTable = null;
        m_oDropTable.UnInit();
        m_oDropTable = null;
        m_oForbidTalkTable.UnInit();
        m_oForbidTalkTable = null;
        m_oChatCDTable.UnInit();
        m_oChatCDTable = null;
        m_oPurifyTable.UnInit();
        m_oPurifyTable = null;
        m_oFirstChargeRewardTable.UnInit();
        m_oFirstChargeRewardTable = null;
        m_oXinMaChargeRewardTable.UnInit();
        m_oXinMaChargeRewardTable = null;
        m_oRewardChargeTable.UnInit();
        m_oRewardChargeTable = null;
        m_oSwordTombTable.UnInit();
        m_oSwordTombTable = null;
        m_oSoulBoxTable.UnInit();
        m_oSoulBoxTable = null;
        m_oSoulBoxStartServerTable.UnInit();
        m_oSoulBoxStartServerTable = null;
        m_oSignTable.UnInit();
        m_oSignTable = null;
        m_oActivityTable.UnInit();
        m_oActivityTable = null;
        m_oPackageTable.UnInit();
        m_oPackageTable = null;
        m_oSkillGroupTable.UnInit();
        m_oSkillGroupTable = null;
        m_oNoticeTagTable.UnInit();
        m_oNoticeTagTable = null;
        m_oOpenFeatureTable.UnInit();
        m_oOpenFeatureTable = null;
        m_oDianJinLevelTable.UnInit();
        m_oDianJinLevelTable = null;
        m_oSystemMsgTable.UnInit();
        m_oSystemMsgTable = null;
        m_oRestrictionTable.UnInit();
        m_oRestrictionTable = null;
        m_oDayReceiveTable.UnInit();
        m_oDayReceiveTable = null;
        m_oInheritLevelTable.UnInit();
        m_oInheritLevelTable = null;
        m_oInheritQualityTable.UnInit();
        m_oInheritQualityTable = null;
        m_oTowersBuffTable.UnInit();
        m_oTowersBuffTable = null;
        m_oDailyTaskActivityTable.UnInit();
        m_oDailyTaskActivityTable = null;
        m_oTowersLayerPrizeTable.UnInit();
        m_oTowersLayerPrizeTable = null;
        m_oTowersStarsPrizeTable.UnInit();
        m_oTowersStarsPrizeTable = null;
        // After a partial failure, calling UnInit again does not resume from where it stopped. It
        // throws at the first pair, because m_oGlobalTable is already null, so the remaining
        // tables stay uninitialized.
        m_oFundPrizeTable.UnInit();
        m_oFundPrizeTable = null;
        m_oNationalWelfareTable.UnInit();
        m_oNationalWelfareTable = null;
        m_oZhengBaBossTable.UnInit();
        m_oZhengBaBossTable = null;
        m_oTianTiSeasonTable.UnInit();
        m_oTianTiSeasonTable = null;
        m_oPK3V3SeasonTable.UnInit();
        m_oPK3V3SeasonTable = null;
        m_oTimeReceiveTable.UnInit();
        m_oTimeReceiveTable = null;
        m_oRankSeasonTable.UnInit();
        m_oRankSeasonTable = null;
        m_oTianTiScoreLevelTable.UnInit();
        m_oTianTiScoreLevelTable = null;
        m_oPK3V3ScoreLevelTable.UnInit();
        m_oPK3V3ScoreLevelTable = null;
        m_oPK2V2ScoreLevelTable.UnInit();
        m_oPK2V2ScoreLevelTable = null;
        m_oKaiFengAttrTable.UnInit();
        m_oKaiFengAttrTable = null;
        m_oKaiFengAttrTypeTable.UnInit();
        m_oKaiFengAttrTypeTable = null;
        m_oItemExchangeTable.UnInit();
        m_oItemExchangeTable = null;
        m_oSuitTable.UnInit();
        m_oSuitTable = null;
        m_oTianTiHeroAttrTable.UnInit();
        m_oTianTiHeroAttrTable = null;
        m_oZhengBaBonusTable.UnInit();
        m_oZhengBaBonusTable = null;
        m_oYokeBuffEffectTable.UnInit();
        m_oYokeBuffEffectTable = null;
        m_oFestivalDropTable.UnInit();
        m_oFestivalDropTable = null;
        m_oFestivalItemTable.UnInit();
        m_oFestivalItemTable = null;
        m_oDoubleDropTable.UnInit();
        m_oDoubleDropTable = null;
        m_oOnlineRewardsTable.UnInit();
        m_oOnlineRewardsTable = null;
        m_oLevelRewardsTable.UnInit();
        m_oLevelRewardsTable = null;
        m_oFestivalPackageTable.UnInit();
        m_oFestivalPackageTable = null;
        m_oSublimateTable.UnInit();
        m_oSublimateTable = null;
        m_oLevelGoodsTable.UnInit();
        m_oLevelGoodsTable = null;
        m_oShenLevelGoodsTable.UnInit();
        m_oShenLevelGoodsTable = null;
        m_oMoneyGiftTable.UnInit();
        m_oMoneyGiftTable = null;
        m_oGuildBossHeroReviveTable.UnInit();
        m_oGuildBossHeroReviveTable = null;
        m_oGuildWarKillRankRewardTable.UnInit();
        m_oGuildWarKillRankRewardTable = null;
        m_oGuildWarScoreRankRewardTable.UnInit();
        m_oGuildWarScoreRankRewardTable = null;
        m_oGuildWarWinRewardTable.UnInit();
        m_oGuildWarWinRewardTable = null;
        m_oHeroDecomposeTable.UnInit();
        m_oHeroDecomposeTable = null;
        m_oSpendYuanBaoFestivalPackageTable.UnInit();
        m_oSpendYuanBaoFestivalPackageTable = null;
        m_oQingYuanRestrictionTable.UnInit();
        m_oQingYuanRestrictionTable = null;
        m_oUnlockFeatureTable.UnInit();
        m_oUnlockFeatureTable = null;
        m_oHeroAwakeTable.UnInit();
        m_oHeroAwakeTable = null;
        m_oItemCompoundTable.UnInit();
        m_oItemCompoundTable = null;
        m_oExclusiveKungfuTable.UnInit();
        m_oExclusiveKungfuTable = null;
        m_oExclusiveEquipTable.UnInit();
        m_oExclusiveEquipTable = null;
        m_oExclusiveEquipAttrTable.UnInit();
        m_oExclusiveEquipAttrTable = null;
        m_oBattleFieldHeroReviveTable.UnInit();
        m_oBattleFieldHeroReviveTable = null;
        // Each table is handled independently through its own field, as with m_oAiTable here.
        // Nothing in this method checks whether two fields refer to the same object; if they did,
        // that object would have its UnInit called twice.
        m_oAiTable.UnInit();
        m_oAiTable = null;
        m_oItemDecomposeTable.UnInit();
        m_oItemDecomposeTable = null;
        m_oWeaponStarTable.UnInit();
        m_oWeaponStarTable = null;
        m_oWeaponLevelTable.UnInit();
        m_oWeaponLevelTable = null;
        m_oFriendshipLevelTable.UnInit();
        m_oFriendshipLevelTable = null;
        m_oFashionTable.UnInit();
        m_oFashionTable = null;
        m_oFashionDefaultTable.UnInit();
        m_oFashionDefaultTable = null;
        m_oWeaponModelTable.UnInit();
        m_oWeaponModelTable = null;
        m_oGuildWarHeroReviveTable.UnInit();
        m_oGuildWarHeroReviveTable = null;
        m_oWeaponTransformTable.UnInit();
        m_oWeaponTransformTable = null;
        m_oWeaponBuffTable.UnInit();
        m_oWeaponBuffTable = null;
        m_oPK2V2BuffTable.UnInit();
        m_oPK2V2BuffTable = null;
        m_oPK2V2HeroTable.UnInit();
        m_oPK2V2HeroTable = null;
        m_oPK2V2SeasonTable.UnInit();
        m_oPK2V2SeasonTable = null;
        m_oPK2V2BaoBoxTable.UnInit();
        m_oPK2V2BaoBoxTable = null;
        m_oEliteMatchDivisionTable.UnInit();
        m_oEliteMatchDivisionTable = null;
        m_oEliteMatchTable.UnInit();
        m_oEliteMatchTable = null;
        m_oEliteTitleTable.UnInit();
        m_oEliteTitleTable = null;
        m_oEliteBuffTable.UnInit();
        m_oEliteBuffTable = null;
        // The elite-match reward fields are cleared one pair at a time, like the tables. A
        // ProfileLoaded call made while UnInit is partway through would throw at its first call,
        // since m_oGlobalTable is already null.
        m_oEliteMatchKillReward.UnInit();
        m_oEliteMatchKillReward = null;
        m_oEliteMatchDamageReward.UnInit();
        m_oEliteMatchDamageReward = null;
        m_oEliteMatchSupportReward.UnInit();
        m_oEliteMatchSupportReward = null;
        m_oEliteMatchFlowerReward.UnInit();
        m_oEliteMatchFlowerReward = null;
        m_oEliteMatchReward.UnInit();
        m_oEliteMatchReward = null;
        m_oEliteMatchZoneReward.UnInit();
        m_oEliteMatchZoneReward = null;
        m_oDivisionReward.UnInit();
        m_oDivisionReward = null;
        m_oPK2V2HotHeroTable.UnInit();
        m_oPK2V2HotHeroTable = null;
        m_oAcupointUnlockTable.UnInit();
        m_oAcupointUnlockTable = null;
        m_oGemstoneTable.UnInit();
        m_oGemstoneTable = null;
        m_oTreasureToGemTable.UnInit();
        m_oTreasureToGemTable = null;
        m_oGemstoneHeroTable.UnInit();
        m_oGemstoneHeroTable = null;
        m_oGemstoneIndexTable.UnInit();
        m_oGemstoneIndexTable = null;
        m_oGemstoneHeroTagTable.UnInit();
        m_oGemstoneHeroTagTable = null;
        m_oGemstoneDecomposeTable.UnInit();
        m_oGemstoneDecomposeTable = null;
        m_oMingRenTangRewardTable.UnInit();
        m_oMingRenTangRewardTable = null;
        m_oChampionRewardTable.UnInit();
        m_oChampionRewardTable = null;
        m_oMatchNameTable.UnInit();
        m_oMatchNameTable = null;
        m_oChampionZoneTable.UnInit();
        m_oChampionZoneTable = null;
        m_oChampionHeroTable.UnInit();
        m_oChampionHeroTable = null;
        m_oGodcastLevelTable.UnInit();
        m_oGodcastLevelTable = null;
        m_oGodcastAttrTable.UnInit();
        m_oGodcastAttrTable = null;
        m_oGodcastBlessItemTable.UnInit();
        m_oGodcastBlessItemTable = null;
        m_oPK2V2HeroGroupTable.UnInit();
        m_oPK2V2HeroGroupTable = null;
        m_oPK2V2HeroListTable.UnInit();
        m_oPK2V2HeroListTable = null;
        m_oNeidanLevelTable.UnInit();
        m_oNeidanLevelTable = null;
        m_oNeidanGenarateTable.UnInit();
        m_oNeidanGenarateTable = null;
        m_oNeidanTaskTable.UnInit();
        m_oNeidanTaskTable = null;
        m_oNeidanVeinTable.UnInit();
        m_oNeidanVeinTable = null;
        m_oNeidanHoleTable.UnInit();
        m_oNeidanHoleTable = null;
        m_oNeidanRefineCostTable.UnInit();
        m_oNeidanRefineCostTable = null;
        m_oNeidanMaterialsTable.UnInit();
        m_oNeidanMaterialsTable = null;
        m_oBreakThroughTable.UnInit();
        m_oBreakThroughTable = null;
        m_oCrazyOpenBoxDailyRankRewardTable.UnInit();
        m_oCrazyOpenBoxDailyRankRewardTable = null;
        m_oCrazyOpenBoxGlobalRewardTable.UnInit();
        m_oCrazyOpenBoxGlobalRewardTable = null;
        m_oCrazyOpenBoxTable.UnInit();
        m_oCrazyOpenBoxTable = null;
        // m_oCampWarTable is torn down in the same place it holds in ProfileLoaded, between the
        // CrazyOpenBox tables. It keeps the two lists aligned entry for entry.
        m_oCampWarTable.UnInit();
        m_oCampWarTable = null;
        m_oCrazyOpenBoxTimeTable.UnInit();
        m_oCrazyOpenBoxTimeTable = null;
        m_oDailyPayRewardTable.UnInit();
        m_oDailyPayRewardTable = null;
        m_oCampWarRankRewadTable.UnInit();
        m_oCampWarRankRewadTable = null;
        m_oChargeRankRewardTable.UnInit();
        m_oChargeRankRewardTable = null;
        // m_oCollateralsTable is uninitialized last, so every other table has already been
        // released when its UnInit runs.
        m_oCollateralsTable.UnInit();
        // Once this last assignment completes, every table field named in this method is null.
        m_oCollateralsTable = null;
    }
}
