/*
 * Rebuilds the packed octets output of every configuration table the manager holds by calling
 * CreateOctetsFile on 203 table fields, one after another, in a fixed order. Each call reports
 * only a bool. The first false writes a critical log line naming that table through the shared
 * CLogProcessor instance, and the method then returns false. The tables pass no data to one
 * another here, so the only links between them are the order of the calls and the stop on first
 * failure. A caller gets true only when every table succeeded within the same call.
 */
using OBBENOR;

public partial class CTableMgr
{
    //当有table被修改时，需要重新构建全部文件
    public bool CreateAllOctetsFile()
    {
        // Each table is rebuilt in turn and the method returns false at the first failure, so
        // tables further down are not attempted on that run. Calls that already succeeded are not
        // rolled back here. Their output is whatever their own CreateOctetsFile left behind.
        if (!m_oGlobalTable.CreateOctetsFile())
        {
            // The log text is the only record of which table stopped the rebuild, because the
            // return value is just a bool. Keep each message's name in step with the field called
            // above it.
            CLogProcessor.Instance().LOG_CRI("GlobalTable CreateOctetsFile fail!");
            // Returning here skips every remaining table, so one bad sheet leaves all later packed
            // files untouched for this run.
            return false;
        }

        // GlobalPK2V2Table is second in the list. If it fails, only GlobalTable has been rebuilt
        // in this call and the other 201 tables are never tried. The caller gets the same false it
        // would get if the very first table had failed, so the bool alone cannot tell how far the
        // run got.
        if (!m_oGlobalPK2V2Table.CreateOctetsFile())
        {
            // The logger is fetched through CLogProcessor.Instance() inside each failure branch
            // instead of being held in a local. A run in which every table succeeds therefore
            // never touches the logger from this method.
            CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table CreateOctetsFile fail!");
            return false;
        }

        // Every block has the same shape: call CreateOctetsFile on one field, and on false log and
        // return. No block checks its field for null first, so every table field must already be
        // assigned before this method runs. A null field would throw a NullReferenceException out
        // of the method and skip all later tables without any log line from here.
        if (!m_oGlobalCampTable.CreateOctetsFile())
        {
            // Each message is the field name with its m_o prefix dropped, followed by "
            // CreateOctetsFile fail!". Because every message keeps that shape, a single search on
            // the shared suffix finds whichever table stopped a rebuild.
            CLogProcessor.Instance().LOG_CRI("GlobalCampTable CreateOctetsFile fail!");
            return false;
        }

        // These calls have no try or catch around them. An exception thrown inside any
        // CreateOctetsFile leaves the method at once. Like a false return, it stops the remaining
        // tables. Unlike a false return, it writes no LOG_CRI line here and gives the caller no
        // bool.
        if (!m_oQuestionRewardTable.CreateOctetsFile())
        {
            // Every table is logged at LOG_CRI, with no lower severity for any of them. No table
            // is allowed to fail while the rebuild carries on past it.
            CLogProcessor.Instance().LOG_CRI("QuestionRewardTable CreateOctetsFile fail!");
            return false;
        }

        // DianJinCfgTable here and DianJinLevelTable much further down are separate blocks. A
        // failure anywhere between them leaves the first rebuilt and the second untouched for this
        // run.
        if (!m_oDianJinCfgTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DianJinCfgTable CreateOctetsFile fail!");
            return false;
        }

        // SkillUnlockTable and SkillLevelTable run back to back, but SkillGroupTable comes far
        // later. A stop in between therefore leaves the skill-named tables only partly rebuilt.
        if (!m_oSkillUnlockTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SkillUnlockTable CreateOctetsFile fail!");
            return false;
        }

        // The calls run one at a time on the caller's thread, with no parallel work. The total
        // time is the sum of every table's CreateOctetsFile, and a slow table delays every table
        // after it.
        if (!m_oSkillLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SkillLevelTable CreateOctetsFile fail!");
            return false;
        }

        // Each table field appears exactly once in this method. A table is therefore attempted at
        // most once per call, and two tables never run in a different relative order from one call
        // to the next.
        if (!m_oItemUseTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ItemUseTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oWuShuangTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WuShuangTable CreateOctetsFile fail!");
            return false;
        }

        // The method takes no parameter naming a changed table and checks nothing about which
        // tables need work. Every call walks the whole list from the top, so a rebuild after a
        // single edit costs as much as a full rebuild.
        if (!m_oHeroChainTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable CreateOctetsFile fail!");
            return false;
        }

        // TaoHuaFightingGradeTable runs before TaoHuaTable and TaoHuaDropTable. If the grade table
        // returns false, neither of the two TaoHua tables after it is rebuilt in that call.
        if (!m_oTaoHuaFightingGradeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTaoHuaTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTaoHuaDropTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable CreateOctetsFile fail!");
            return false;
        }

        // EnChouTable and EnChouHeroTable are adjacent. A failure in EnChouTable leaves
        // EnChouHeroTable and everything after it untried.
        if (!m_oEnChouTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EnChouTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEnChouHeroTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EnChouHeroTable CreateOctetsFile fail!");
            return false;
        }

        // From JieBiaoBonusTable to YaBiaoTable, six tables run in a row, while
        // YaBiaoFightingTable sits much later in the list. A stop anywhere between them splits
        // that group into rebuilt and not rebuilt.
        if (!m_oJieBiaoBonusTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYaBiaoSoldTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYaBiaoFightReasonTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYaBiaoFightTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oBiaoCheTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("BiaoCheTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYaBiaoTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoTable CreateOctetsFile fail!");
            return false;
        }

        // EquipGrowTable, EquipLevelTable and HeroEquipTable run here in sequence. Dozens of
        // blocks follow before EquipTable is reached, and any one of them can end the run first.
        if (!m_oEquipGrowTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EquipGrowTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEquipLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EquipLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroEquipTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroEquipTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroEvolutionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroGrowTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroGrowTable CreateOctetsFile fail!");
            return false;
        }

        // TaskTable and FestivalTaskTable are adjacent. DailyTaskActivityTable and NeidanTaskTable
        // come much later, so they do not share the same point of failure as these two.
        if (!m_oTaskTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFestivalTaskTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FestivalTaskTable CreateOctetsFile fail!");
            return false;
        }

        // PlayerLevelTable is followed directly by PlayerShenLevelTable. For the two to be rebuilt
        // together, both must succeed in turn.
        if (!m_oPlayerLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PlayerLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPlayerShenLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTiLiTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TiLiTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oVipTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("VipTable CreateOctetsFile fail!");
            return false;
        }

        // BaseItemTable runs well before HeroItemTable, HeadFrameItemTable, ItemExchangeTable and
        // the other item-named tables. A stop between them leaves BaseItemTable rebuilt and those
        // tables not.
        if (!m_oBaseItemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("BaseItemTable CreateOctetsFile fail!");
            return false;
        }

        // GuildLevelTable, GuildConstructTable and GuildConstructRewardTable form one run of
        // three. GuildWarTable follows a few blocks later.
        if (!m_oGuildLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildConstructTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildConstructRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYokeSkillTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YokeSkillTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFriendshipTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FriendshipTable CreateOctetsFile fail!");
            return false;
        }

        // GuildWarTable is rebuilt here, but GuildWarKillRankRewardTable,
        // GuildWarScoreRankRewardTable, GuildWarWinRewardTable and GuildWarHeroReviveTable all
        // come far later. A failure in between leaves this one rebuilt without them.
        if (!m_oGuildWarTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGambleTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GambleTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEnemyHeadTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EnemyHeadTable CreateOctetsFile fail!");
            return false;
        }

        // GuildClientRewards, EliteClientRewards, PK2V2LevelClientRewards and MongoliaLevelRewards
        // have no Table suffix. Their log messages still drop only the m_o prefix, so the logged
        // name matches the field exactly and has no Table added to it.
        if (!m_oGuildClientRewards.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildClientRewards CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteClientRewards.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteClientRewards CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2LevelClientRewards.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMongoliaLevelRewards.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards CreateOctetsFile fail!");
            return false;
        }

        // KaiFengRewardTable comes just before EquipTable, and DefendKaiFengTable comes right
        // after it. KaiFengAttrTable and KaiFengAttrTypeTable are far later, so tables with
        // similar names are spread across the list.
        if (!m_oKaiFengRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable CreateOctetsFile fail!");
            return false;
        }

        // EquipTable is rebuilt after EquipGrowTable, EquipLevelTable and HeroEquipTable, not next
        // to them. The order is fixed by the sequence of blocks, so moving a block changes which
        // tables get rebuilt before a failure.
        if (!m_oEquipTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EquipTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDefendKaiFengTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable CreateOctetsFile fail!");
            return false;
        }

        // GuildBossTable, GuildBossRankRewardTable and GuildBossHeroReviveTable sit in three
        // separate places. Each is reached only if everything before it succeeded.
        if (!m_oGuildBossTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSummonBossTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SummonBossTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMilitaryLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildBossRankRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oKungfuGrowExtraTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable CreateOctetsFile fail!");
            return false;
        }

        // KungfuGrowExtraTable runs before KungfuTable and KungfuGrowTable. Any reordering shifts
        // which of these still get rebuilt when an earlier one fails.
        if (!m_oKungfuTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oKungfuGrowTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable CreateOctetsFile fail!");
            return false;
        }

        // MapCfgTable runs before MapLogicCfgTable, and ChapterCfgTable comes two blocks later
        // with HeadFrameItemTable between them.
        if (!m_oMapCfgTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MapCfgTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMapLogicCfgTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeadFrameItemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oChapterCfgTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChapterCfgTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oRoleTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("RoleTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroItemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroItemTable CreateOctetsFile fail!");
            return false;
        }

        // ShopTable, ShopGoodsTable and ShopRefreshTable run in a row. For example, if
        // ShopGoodsTable fails, ShopTable has already been rebuilt and ShopRefreshTable has not.
        if (!m_oShopTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ShopTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oShopGoodsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oShopRefreshTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ShopRefreshTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oLotteryTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("LotteryTable CreateOctetsFile fail!");
            return false;
        }

        // FactionTable and SystemFactionTable are four blocks apart, with QueueTable and the two
        // Arena tables between them. A failure in any of those three stops SystemFactionTable from
        // being reached.
        if (!m_oFactionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oQueueTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("QueueTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oArenaBonusTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oArenaPurchaseTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSystemFactionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SystemFactionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYaBiaoFightingTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable CreateOctetsFile fail!");
            return false;
        }

        // ZhengBaTable is rebuilt here, while ZhengBaBossTable and ZhengBaBonusTable come far
        // later. A stop in between leaves only this one done.
        if (!m_oZhengBaTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oAttributeGrowTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMeridianTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSystemBuyCostTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable CreateOctetsFile fail!");
            return false;
        }

        // DropTable is separate from TaoHuaDropTable, FestivalDropTable and DoubleDropTable, which
        // appear earlier or later. Each drop-named table depends only on its own position in the
        // list.
        if (!m_oDropTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DropTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oForbidTalkTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ForbidTalkTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oChatCDTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChatCDTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPurifyTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable CreateOctetsFile fail!");
            return false;
        }

        // FirstChargeRewardTable, XinMaChargeRewardTable and RewardChargeTable run back to back.
        // ChargeRankRewardTable and DailyPayRewardTable come near the very end.
        if (!m_oFirstChargeRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oXinMaChargeRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oRewardChargeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("RewardChargeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSwordTombTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SwordTombTable CreateOctetsFile fail!");
            return false;
        }

        // SoulBoxTable and SoulBoxStartServerTable are adjacent. The second is tried only when the
        // first succeeds.
        if (!m_oSoulBoxTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSoulBoxStartServerTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSignTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SignTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oActivityTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ActivityTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPackageTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PackageTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSkillGroupTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SkillGroupTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNoticeTagTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NoticeTagTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oOpenFeatureTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("OpenFeatureTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDianJinLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSystemMsgTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SystemMsgTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oRestrictionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDayReceiveTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DayReceiveTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oInheritLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("InheritLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oInheritQualityTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("InheritQualityTable CreateOctetsFile fail!");
            return false;
        }

        // TowersBuffTable is separated from TowersLayerPrizeTable and TowersStarsPrizeTable by
        // DailyTaskActivityTable. A failure in that one block leaves the Towers tables split.
        if (!m_oTowersBuffTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TowersBuffTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDailyTaskActivityTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTowersLayerPrizeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTowersStarsPrizeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFundPrizeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FundPrizeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNationalWelfareTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oZhengBaBossTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable CreateOctetsFile fail!");
            return false;
        }

        // TianTiSeasonTable, PK3V3SeasonTable and RankSeasonTable are grouped here with
        // TimeReceiveTable among them. PK2V2SeasonTable comes much later, next to the other PK2V2
        // blocks.
        if (!m_oTianTiSeasonTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK3V3SeasonTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTimeReceiveTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TimeReceiveTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oRankSeasonTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("RankSeasonTable CreateOctetsFile fail!");
            return false;
        }

        // The three score-level tables run in a row: TianTi, then PK3V3, then PK2V2. A failure in
        // the first leaves the other two as they were.
        if (!m_oTianTiScoreLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK3V3ScoreLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2ScoreLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oKaiFengAttrTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oKaiFengAttrTypeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oItemExchangeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ItemExchangeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSuitTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SuitTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTianTiHeroAttrTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oZhengBaBonusTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oYokeBuffEffectTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFestivalDropTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFestivalItemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FestivalItemTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDoubleDropTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DoubleDropTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oOnlineRewardsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oLevelRewardsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("LevelRewardsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFestivalPackageTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSublimateTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SublimateTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oLevelGoodsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oShenLevelGoodsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMoneyGiftTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MoneyGiftTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildBossHeroReviveTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable CreateOctetsFile fail!");
            return false;
        }

        // GuildWarKillRankRewardTable, GuildWarScoreRankRewardTable and GuildWarWinRewardTable run
        // in a row, long after GuildWarTable.
        if (!m_oGuildWarKillRankRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildWarScoreRankRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildWarWinRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroDecomposeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oSpendYuanBaoFestivalPackageTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oQingYuanRestrictionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oUnlockFeatureTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oHeroAwakeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("HeroAwakeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oItemCompoundTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ItemCompoundTable CreateOctetsFile fail!");
            return false;
        }

        // ExclusiveKungfuTable, ExclusiveEquipTable and ExclusiveEquipAttrTable run in sequence.
        // Each is attempted only if the one before it returned true.
        if (!m_oExclusiveKungfuTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oExclusiveEquipTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oExclusiveEquipAttrTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oBattleFieldHeroReviveTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oAiTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("AiTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oItemDecomposeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable CreateOctetsFile fail!");
            return false;
        }

        // The weapon tables are interleaved with others: WeaponStarTable and WeaponLevelTable,
        // then FriendshipLevelTable and the two Fashion tables, then WeaponModelTable,
        // GuildWarHeroReviveTable, WeaponTransformTable and WeaponBuffTable. A failure in any
        // table between them splits the weapon group.
        if (!m_oWeaponStarTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WeaponStarTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oWeaponLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WeaponLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFriendshipLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FriendshipLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFashionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FashionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oFashionDefaultTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("FashionDefaultTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oWeaponModelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WeaponModelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGuildWarHeroReviveTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oWeaponTransformTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WeaponTransformTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oWeaponBuffTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("WeaponBuffTable CreateOctetsFile fail!");
            return false;
        }

        // PK2V2BuffTable through PK2V2BaoBoxTable form a run of four. The other PK2V2 fields are
        // scattered from the second block down to PK2V2HeroListTable near the end.
        if (!m_oPK2V2BuffTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2HeroTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2SeasonTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2BaoBoxTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable CreateOctetsFile fail!");
            return false;
        }

        // From EliteMatchDivisionTable to DivisionReward, eleven elite-related blocks run in a
        // row. Their field names mix Table and Reward endings, and the log texts follow each field
        // exactly.
        if (!m_oEliteMatchDivisionTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchDivisionTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteTitleTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteTitleTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteBuffTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteBuffTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchKillReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchDamageReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchSupportReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchFlowerReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oEliteMatchZoneReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward CreateOctetsFile fail!");
            return false;
        }

        // DivisionReward is logged under that bare name. A log search for a DivisionRewardTable
        // form will not find it.
        if (!m_oDivisionReward.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DivisionReward CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2HotHeroTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oAcupointUnlockTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable CreateOctetsFile fail!");
            return false;
        }

        // GemstoneTable is followed by TreasureToGemTable and then five more Gemstone blocks. A
        // failure in TreasureToGemTable leaves only GemstoneTable rebuilt out of that group.
        if (!m_oGemstoneTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oTreasureToGemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("TreasureToGemTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGemstoneHeroTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGemstoneIndexTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGemstoneHeroTagTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGemstoneDecomposeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneDecomposeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMingRenTangRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MingRenTangRewardTable CreateOctetsFile fail!");
            return false;
        }

        // ChampionRewardTable and ChampionZoneTable are separated by MatchNameTable, and
        // ChampionHeroTable follows them. MingRenTangRewardTable comes just before the group.
        if (!m_oChampionRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChampionRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oMatchNameTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("MatchNameTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oChampionZoneTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChampionZoneTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oChampionHeroTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChampionHeroTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGodcastLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GodcastLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGodcastAttrTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GodcastAttrTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oGodcastBlessItemTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2HeroGroupTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oPK2V2HeroListTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroListTable CreateOctetsFile fail!");
            return false;
        }

        // Seven Neidan blocks run in a row, from NeidanLevelTable to NeidanMaterialsTable, and the
        // log texts keep the field spellings exactly as they stand.
        if (!m_oNeidanLevelTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanLevelTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanGenarateTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanTaskTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanTaskTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanVeinTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanVeinTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanHoleTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanHoleTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanRefineCostTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oNeidanMaterialsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oBreakThroughTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("BreakThroughTable CreateOctetsFile fail!");
            return false;
        }

        // CrazyOpenBoxDailyRankRewardTable, CrazyOpenBoxGlobalRewardTable and CrazyOpenBoxTable
        // run first. CampWarTable comes next, and only then CrazyOpenBoxTimeTable, so a
        // CampWarTable failure leaves the time table out of the rebuild.
        if (!m_oCrazyOpenBoxDailyRankRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oCrazyOpenBoxGlobalRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oCrazyOpenBoxTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable CreateOctetsFile fail!");
            return false;
        }

        // CampWarTable is separate from GlobalCampTable near the top and from the rank reward
        // block two places below.
        if (!m_oCampWarTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CampWarTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oCrazyOpenBoxTimeTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable CreateOctetsFile fail!");
            return false;
        }

        if (!m_oDailyPayRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable CreateOctetsFile fail!");
            return false;
        }

        // The field and the log text both use the name m_oCampWarRankRewadTable /
        // CampWarRankRewadTable exactly as it stands, so a search for the table needs that
        // spelling.
        if (!m_oCampWarRankRewadTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable CreateOctetsFile fail!");
            return false;
        }

        // ChargeRankRewardTable is the second-to-last block, reached only after 201 earlier
        // successes.
        if (!m_oChargeRankRewardTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable CreateOctetsFile fail!");
            return false;
        }

        // CollateralsTable is last. If it fails, all 202 tables before it have already been
        // rebuilt, yet the method still returns false, so a false result never means that nothing
        // was rebuilt. A table that is added to the manager gets rebuilt here only if a block for
        // it is also added. Placing that block after this one means it is tried only when every
        // existing table has passed.
        if (!m_oCollateralsTable.CreateOctetsFile())
        {
            CLogProcessor.Instance().LOG_CRI("CollateralsTable CreateOctetsFile fail!");
            // The same false is returned whichever table stopped the run. The log line written
            // just above is what tells them apart.
            return false;
        }

        // Reached only when every table above returned true.
        return true;
    }
}
