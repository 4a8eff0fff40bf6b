/*
 * Loads every configuration table that CTableMgr holds, in one fixed, hand-written sequence that
 * stops at the first failure. RealLoadAll calls RealLoad on 203 member objects one after another,
 * and each call returns a bool. A false result writes a critical log line naming the table and the
 * file name it reports through GetFileName, and RealLoadAll then returns false without calling any
 * table listed after it. Tables loaded before a failure keep whatever RealLoad did to them,
 * because nothing here rolls them back. The members are the only state involved, and each must be
 * non-null when its turn comes.
 */
using OBBENOR;


public partial class CTableMgr
{
	/// <summary>
	/// The result is true only when all 203 RealLoad calls return true. The first false ends the
	/// method at once, so a false result does not tell how many tables loaded. No flag guards
	/// entry, so a second call to RealLoadAll runs every RealLoad again from the first block. There
	/// is no try or catch here. An exception thrown inside a RealLoad, or a NullReferenceException
	/// from a null member, leaves the method without a log line from it and without reaching the
	/// blocks below.
	/// </summary>
	public bool RealLoadAll()
	{
		// GlobalTable comes first. If it fails, none of the other 202 tables is called, and every
		// one of them stays as it was before this method ran.
		if (!m_oGlobalTable.RealLoad()){
			// The critical log line is built only on the failure path, so GetFileName runs just
			// for the table that failed and fills the {0} slot. Each block repeats this pattern
			// with a hand-typed label equal to the field name without its m_o prefix. When a block
			// is added or copied, the label and both field references must change together, or the
			// log will name the wrong table.
			CLogProcessor.Instance().LOG_CRI("GlobalTable RealLoad fail! FileName:{0}", m_oGlobalTable.GetFileName());
			// Returning here makes every later block unreachable for this call. The caller gets
			// only false, so the critical log is the one place that records which table and which
			// file stopped the load.
			return false;
		}

		// This check runs only if GlobalTable returned true in this same call, and the same holds
		// for every block: each runs only after all blocks above it succeeded. GlobalPK2V2Table
		// sits at position 2, far from the other PK2V2 entries, which run from
		// PK2V2LevelClientRewards at 44 to PK2V2HeroListTable at 186.
		if (!m_oGlobalPK2V2Table.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table RealLoad fail! FileName:{0}", m_oGlobalPK2V2Table.GetFileName());
			return false;
		}

		// This is the third of 203 checks. A false here means exactly two RealLoad calls have
		// already succeeded and 200 are skipped. The log names GlobalCampTable alone, not the two
		// tables before it.
		if (!m_oGlobalCampTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GlobalCampTable RealLoad fail! FileName:{0}", m_oGlobalCampTable.GetFileName());
			return false;
		}

		if (!m_oQuestionRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("QuestionRewardTable RealLoad fail! FileName:{0}", m_oQuestionRewardTable.GetFileName());
			return false;
		}

		// DianJinCfgTable loads at position 5, while DianJinLevelTable waits until position 92.
		// The method enforces no dependency between any two tables. Their relative order decides
		// only which one is loaded first and which failure is reported first.
		if (!m_oDianJinCfgTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DianJinCfgTable RealLoad fail! FileName:{0}", m_oDianJinCfgTable.GetFileName());
			return false;
		}

		if (!m_oSkillUnlockTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SkillUnlockTable RealLoad fail! FileName:{0}", m_oSkillUnlockTable.GetFileName());
			return false;
		}

		if (!m_oSkillLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable RealLoad fail! FileName:{0}", m_oSkillLevelTable.GetFileName());
			return false;
		}

		if (!m_oItemUseTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ItemUseTable RealLoad fail! FileName:{0}", m_oItemUseTable.GetFileName());
			return false;
		}

		if (!m_oWuShuangTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WuShuangTable RealLoad fail! FileName:{0}", m_oWuShuangTable.GetFileName());
			return false;
		}

		if (!m_oHeroChainTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroChainTable RealLoad fail! FileName:{0}", m_oHeroChainTable.GetFileName());
			return false;
		}

		// The three TaoHua tables run back to back at positions 11 to 13. A failure at the middle
		// one leaves TaoHuaFightingGradeTable freshly loaded and TaoHuaDropTable not called at
		// all.
		if (!m_oTaoHuaFightingGradeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable RealLoad fail! FileName:{0}", m_oTaoHuaFightingGradeTable.GetFileName());
			return false;
		}

		if (!m_oTaoHuaTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TaoHuaTable RealLoad fail! FileName:{0}", m_oTaoHuaTable.GetFileName());
			return false;
		}

		if (!m_oTaoHuaDropTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable RealLoad fail! FileName:{0}", m_oTaoHuaDropTable.GetFileName());
			return false;
		}

		if (!m_oEnChouTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EnChouTable RealLoad fail! FileName:{0}", m_oEnChouTable.GetFileName());
			return false;
		}

		if (!m_oEnChouHeroTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EnChouHeroTable RealLoad fail! FileName:{0}", m_oEnChouHeroTable.GetFileName());
			return false;
		}

		// JieBiaoBonusTable starts a run of six entries at positions 16 to 21 that ends with
		// YaBiaoTable, while YaBiaoFightingTable stands apart at position 71. A failure inside the
		// run leaves its earlier members loaded and its later ones untouched.
		if (!m_oJieBiaoBonusTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable RealLoad fail! FileName:{0}", m_oJieBiaoBonusTable.GetFileName());
			return false;
		}

		if (!m_oYaBiaoSoldTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable RealLoad fail! FileName:{0}", m_oYaBiaoSoldTable.GetFileName());
			return false;
		}

		if (!m_oYaBiaoFightReasonTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable RealLoad fail! FileName:{0}", m_oYaBiaoFightReasonTable.GetFileName());
			return false;
		}

		if (!m_oYaBiaoFightTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable RealLoad fail! FileName:{0}", m_oYaBiaoFightTable.GetFileName());
			return false;
		}

		if (!m_oBiaoCheTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("BiaoCheTable RealLoad fail! FileName:{0}", m_oBiaoCheTable.GetFileName());
			return false;
		}

		if (!m_oYaBiaoTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YaBiaoTable RealLoad fail! FileName:{0}", m_oYaBiaoTable.GetFileName());
			return false;
		}

		// EquipGrowTable, EquipLevelTable and HeroEquipTable load at positions 22 to 24.
		// EquipTable itself loads only at 47, and the exclusive equip tables at 140 and 141. A
		// failure anywhere from 25 to 46 leaves the grow and level tables loaded while EquipTable
		// has not yet been called.
		if (!m_oEquipGrowTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EquipGrowTable RealLoad fail! FileName:{0}", m_oEquipGrowTable.GetFileName());
			return false;
		}

		if (!m_oEquipLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EquipLevelTable RealLoad fail! FileName:{0}", m_oEquipLevelTable.GetFileName());
			return false;
		}

		if (!m_oHeroEquipTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroEquipTable RealLoad fail! FileName:{0}", m_oHeroEquipTable.GetFileName());
			return false;
		}

		if (!m_oHeroEvolutionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable RealLoad fail! FileName:{0}", m_oHeroEvolutionTable.GetFileName());
			return false;
		}

		if (!m_oHeroGrowTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable RealLoad fail! FileName:{0}", m_oHeroGrowTable.GetFileName());
			return false;
		}

		// TaskTable and FestivalTaskTable are positions 27 and 28. DailyTaskActivityTable (99) and
		// NeidanTaskTable (189) are called much later, so a failure in between splits the
		// task-named tables into a loaded group and a not-yet-called group.
		if (!m_oTaskTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TaskTable RealLoad fail! FileName:{0}", m_oTaskTable.GetFileName());
			return false;
		}

		if (!m_oFestivalTaskTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FestivalTaskTable RealLoad fail! FileName:{0}", m_oFestivalTaskTable.GetFileName());
			return false;
		}

		// PlayerLevelTable and PlayerShenLevelTable (29 and 30) are called before LevelGoodsTable
		// and ShenLevelGoodsTable (126 and 127). Only the position of each block decides this, so
		// moving the goods blocks above position 30 would reverse that order.
		if (!m_oPlayerLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PlayerLevelTable RealLoad fail! FileName:{0}", m_oPlayerLevelTable.GetFileName());
			return false;
		}

		if (!m_oPlayerShenLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable RealLoad fail! FileName:{0}", m_oPlayerShenLevelTable.GetFileName());
			return false;
		}

		if (!m_oTiLiTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TiLiTable RealLoad fail! FileName:{0}", m_oTiLiTable.GetFileName());
			return false;
		}

		if (!m_oVipTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("VipTable RealLoad fail! FileName:{0}", m_oVipTable.GetFileName());
			return false;
		}

		// ItemUseTable (position 8) is called before BaseItemTable (33). ItemExchangeTable,
		// ItemCompoundTable and ItemDecomposeTable follow at 114, 138 and 144. Their relative
		// order comes only from where each block sits in this list.
		if (!m_oBaseItemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("BaseItemTable RealLoad fail! FileName:{0}", m_oBaseItemTable.GetFileName());
			return false;
		}

		if (!m_oGuildLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildLevelTable RealLoad fail! FileName:{0}", m_oGuildLevelTable.GetFileName());
			return false;
		}

		if (!m_oGuildConstructTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildConstructTable RealLoad fail! FileName:{0}", m_oGuildConstructTable.GetFileName());
			return false;
		}

		if (!m_oGuildConstructRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable RealLoad fail! FileName:{0}", m_oGuildConstructRewardTable.GetFileName());
			return false;
		}

		if (!m_oYokeSkillTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YokeSkillTable RealLoad fail! FileName:{0}", m_oYokeSkillTable.GetFileName());
			return false;
		}

		if (!m_oFriendshipTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FriendshipTable RealLoad fail! FileName:{0}", m_oFriendshipTable.GetFileName());
			return false;
		}

		if (!m_oGuildWarTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildWarTable RealLoad fail! FileName:{0}", m_oGuildWarTable.GetFileName());
			return false;
		}

		if (!m_oGambleTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GambleTable RealLoad fail! FileName:{0}", m_oGambleTable.GetFileName());
			return false;
		}

		if (!m_oEnemyHeadTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EnemyHeadTable RealLoad fail! FileName:{0}", m_oEnemyHeadTable.GetFileName());
			return false;
		}

		// GuildClientRewards is one of the members whose name has no Table suffix. Its log label
		// still follows the field name exactly, so searching the log for the label finds the block
		// that failed.
		if (!m_oGuildClientRewards.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildClientRewards RealLoad fail! FileName:{0}", m_oGuildClientRewards.GetFileName());
			return false;
		}

		if (!m_oEliteClientRewards.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteClientRewards RealLoad fail! FileName:{0}", m_oEliteClientRewards.GetFileName());
			return false;
		}

		if (!m_oPK2V2LevelClientRewards.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards RealLoad fail! FileName:{0}", m_oPK2V2LevelClientRewards.GetFileName());
			return false;
		}

		if (!m_oMongoliaLevelRewards.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards RealLoad fail! FileName:{0}", m_oMongoliaLevelRewards.GetFileName());
			return false;
		}

		if (!m_oKaiFengRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable RealLoad fail! FileName:{0}", m_oKaiFengRewardTable.GetFileName());
			return false;
		}

		// If EquipTable fails at position 47, 46 tables have already returned true and the 156
		// below it are skipped.
		if (!m_oEquipTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EquipTable RealLoad fail! FileName:{0}", m_oEquipTable.GetFileName());
			return false;
		}

		if (!m_oDefendKaiFengTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable RealLoad fail! FileName:{0}", m_oDefendKaiFengTable.GetFileName());
			return false;
		}

		// GuildBossTable (49) and SummonBossTable (50) are separated from GuildBossRankRewardTable
		// (52) by MilitaryLevelTable at 51. A MilitaryLevelTable failure therefore leaves the two
		// boss tables loaded and the rank reward table not called.
		if (!m_oGuildBossTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildBossTable RealLoad fail! FileName:{0}", m_oGuildBossTable.GetFileName());
			return false;
		}

		if (!m_oSummonBossTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SummonBossTable RealLoad fail! FileName:{0}", m_oSummonBossTable.GetFileName());
			return false;
		}

		if (!m_oMilitaryLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable RealLoad fail! FileName:{0}", m_oMilitaryLevelTable.GetFileName());
			return false;
		}

		if (!m_oGuildBossRankRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable RealLoad fail! FileName:{0}", m_oGuildBossRankRewardTable.GetFileName());
			return false;
		}

		// The kungfu tables run from 53 to 55, with KungfuGrowExtraTable called before KungfuTable
		// itself. ExclusiveKungfuTable comes much later, at 139.
		if (!m_oKungfuGrowExtraTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable RealLoad fail! FileName:{0}", m_oKungfuGrowExtraTable.GetFileName());
			return false;
		}

		if (!m_oKungfuTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KungfuTable RealLoad fail! FileName:{0}", m_oKungfuTable.GetFileName());
			return false;
		}

		if (!m_oKungfuGrowTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KungfuGrowTable RealLoad fail! FileName:{0}", m_oKungfuGrowTable.GetFileName());
			return false;
		}

		// MapCfgTable and MapLogicCfgTable are adjacent at 56 and 57. Whenever MapLogicCfgTable
		// fails, MapCfgTable has already returned true in the same call.
		if (!m_oMapCfgTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MapCfgTable RealLoad fail! FileName:{0}", m_oMapCfgTable.GetFileName());
			return false;
		}

		if (!m_oMapLogicCfgTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable RealLoad fail! FileName:{0}", m_oMapLogicCfgTable.GetFileName());
			return false;
		}

		if (!m_oHeadFrameItemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable RealLoad fail! FileName:{0}", m_oHeadFrameItemTable.GetFileName());
			return false;
		}

		if (!m_oChapterCfgTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChapterCfgTable RealLoad fail! FileName:{0}", m_oChapterCfgTable.GetFileName());
			return false;
		}

		// RoleTable is position 60. A false here leaves 59 tables loaded and 143 uncalled.
		if (!m_oRoleTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("RoleTable RealLoad fail! FileName:{0}", m_oRoleTable.GetFileName());
			return false;
		}

		if (!m_oHeroItemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroItemTable RealLoad fail! FileName:{0}", m_oHeroItemTable.GetFileName());
			return false;
		}

		// ShopTable, ShopGoodsTable and ShopRefreshTable are contiguous at 62 to 64. A failure in
		// ShopGoodsTable leaves ShopTable loaded and ShopRefreshTable not called.
		if (!m_oShopTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ShopTable RealLoad fail! FileName:{0}", m_oShopTable.GetFileName());
			return false;
		}

		if (!m_oShopGoodsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ShopGoodsTable RealLoad fail! FileName:{0}", m_oShopGoodsTable.GetFileName());
			return false;
		}

		if (!m_oShopRefreshTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ShopRefreshTable RealLoad fail! FileName:{0}", m_oShopRefreshTable.GetFileName());
			return false;
		}

		if (!m_oLotteryTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("LotteryTable RealLoad fail! FileName:{0}", m_oLotteryTable.GetFileName());
			return false;
		}

		if (!m_oFactionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FactionTable RealLoad fail! FileName:{0}", m_oFactionTable.GetFileName());
			return false;
		}

		if (!m_oQueueTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("QueueTable RealLoad fail! FileName:{0}", m_oQueueTable.GetFileName());
			return false;
		}

		if (!m_oArenaBonusTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ArenaBonusTable RealLoad fail! FileName:{0}", m_oArenaBonusTable.GetFileName());
			return false;
		}

		if (!m_oArenaPurchaseTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable RealLoad fail! FileName:{0}", m_oArenaPurchaseTable.GetFileName());
			return false;
		}

		if (!m_oSystemFactionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SystemFactionTable RealLoad fail! FileName:{0}", m_oSystemFactionTable.GetFileName());
			return false;
		}

		// YaBiaoFightingTable sits at 71, separated from the other YaBiao entries at 17 to 21 by
		// 49 other tables. Moving it into that run would change which failure is logged first when
		// both it and one of them fail.
		if (!m_oYaBiaoFightingTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable RealLoad fail! FileName:{0}", m_oYaBiaoFightingTable.GetFileName());
			return false;
		}

		if (!m_oZhengBaTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ZhengBaTable RealLoad fail! FileName:{0}", m_oZhengBaTable.GetFileName());
			return false;
		}

		if (!m_oAttributeGrowTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("AttributeGrowTable RealLoad fail! FileName:{0}", m_oAttributeGrowTable.GetFileName());
			return false;
		}

		if (!m_oMeridianTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MeridianTable RealLoad fail! FileName:{0}", m_oMeridianTable.GetFileName());
			return false;
		}

		if (!m_oSystemBuyCostTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable RealLoad fail! FileName:{0}", m_oSystemBuyCostTable.GetFileName());
			return false;
		}

		// DropTable is at 76, after TaoHuaDropTable (13) and before FestivalDropTable (119) and
		// DoubleDropTable (121). If more than one of these files is broken, only the earliest in
		// this order reaches the log, because the method returns at the first false.
		if (!m_oDropTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DropTable RealLoad fail! FileName:{0}", m_oDropTable.GetFileName());
			return false;
		}

		if (!m_oForbidTalkTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ForbidTalkTable RealLoad fail! FileName:{0}", m_oForbidTalkTable.GetFileName());
			return false;
		}

		if (!m_oChatCDTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChatCDTable RealLoad fail! FileName:{0}", m_oChatCDTable.GetFileName());
			return false;
		}

		if (!m_oPurifyTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PurifyTable RealLoad fail! FileName:{0}", m_oPurifyTable.GetFileName());
			return false;
		}

		// The three charge reward tables occupy positions 80 to 82. DailyPayRewardTable and
		// ChargeRankRewardTable come near the end, at 200 and 202.
		if (!m_oFirstChargeRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable RealLoad fail! FileName:{0}", m_oFirstChargeRewardTable.GetFileName());
			return false;
		}

		if (!m_oXinMaChargeRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable RealLoad fail! FileName:{0}", m_oXinMaChargeRewardTable.GetFileName());
			return false;
		}

		if (!m_oRewardChargeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("RewardChargeTable RealLoad fail! FileName:{0}", m_oRewardChargeTable.GetFileName());
			return false;
		}

		if (!m_oSwordTombTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SwordTombTable RealLoad fail! FileName:{0}", m_oSwordTombTable.GetFileName());
			return false;
		}

		if (!m_oSoulBoxTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SoulBoxTable RealLoad fail! FileName:{0}", m_oSoulBoxTable.GetFileName());
			return false;
		}

		if (!m_oSoulBoxStartServerTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable RealLoad fail! FileName:{0}", m_oSoulBoxStartServerTable.GetFileName());
			return false;
		}

		if (!m_oSignTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SignTable RealLoad fail! FileName:{0}", m_oSignTable.GetFileName());
			return false;
		}

		// ActivityTable is position 87. Its failure leaves 86 tables loaded and skips 116.
		if (!m_oActivityTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ActivityTable RealLoad fail! FileName:{0}", m_oActivityTable.GetFileName());
			return false;
		}

		if (!m_oPackageTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PackageTable RealLoad fail! FileName:{0}", m_oPackageTable.GetFileName());
			return false;
		}

		if (!m_oSkillGroupTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SkillGroupTable RealLoad fail! FileName:{0}", m_oSkillGroupTable.GetFileName());
			return false;
		}

		if (!m_oNoticeTagTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NoticeTagTable RealLoad fail! FileName:{0}", m_oNoticeTagTable.GetFileName());
			return false;
		}

		// OpenFeatureTable (91) and UnlockFeatureTable (136) are far apart. A failure anywhere
		// between them leaves one feature table loaded and the other not called.
		if (!m_oOpenFeatureTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("OpenFeatureTable RealLoad fail! FileName:{0}", m_oOpenFeatureTable.GetFileName());
			return false;
		}

		if (!m_oDianJinLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DianJinLevelTable RealLoad fail! FileName:{0}", m_oDianJinLevelTable.GetFileName());
			return false;
		}

		if (!m_oSystemMsgTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SystemMsgTable RealLoad fail! FileName:{0}", m_oSystemMsgTable.GetFileName());
			return false;
		}

		if (!m_oRestrictionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("RestrictionTable RealLoad fail! FileName:{0}", m_oRestrictionTable.GetFileName());
			return false;
		}

		if (!m_oDayReceiveTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DayReceiveTable RealLoad fail! FileName:{0}", m_oDayReceiveTable.GetFileName());
			return false;
		}

		if (!m_oInheritLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("InheritLevelTable RealLoad fail! FileName:{0}", m_oInheritLevelTable.GetFileName());
			return false;
		}

		if (!m_oInheritQualityTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("InheritQualityTable RealLoad fail! FileName:{0}", m_oInheritQualityTable.GetFileName());
			return false;
		}

		// DailyTaskActivityTable at 99 sits between TowersBuffTable (98) and the two Towers prize
		// tables (100 and 101). A false from it leaves one Towers table loaded and two uncalled.
		if (!m_oTowersBuffTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TowersBuffTable RealLoad fail! FileName:{0}", m_oTowersBuffTable.GetFileName());
			return false;
		}

		if (!m_oDailyTaskActivityTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable RealLoad fail! FileName:{0}", m_oDailyTaskActivityTable.GetFileName());
			return false;
		}

		if (!m_oTowersLayerPrizeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable RealLoad fail! FileName:{0}", m_oTowersLayerPrizeTable.GetFileName());
			return false;
		}

		if (!m_oTowersStarsPrizeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable RealLoad fail! FileName:{0}", m_oTowersStarsPrizeTable.GetFileName());
			return false;
		}

		if (!m_oFundPrizeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FundPrizeTable RealLoad fail! FileName:{0}", m_oFundPrizeTable.GetFileName());
			return false;
		}

		if (!m_oNationalWelfareTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NationalWelfareTable RealLoad fail! FileName:{0}", m_oNationalWelfareTable.GetFileName());
			return false;
		}

		if (!m_oZhengBaBossTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable RealLoad fail! FileName:{0}", m_oZhengBaBossTable.GetFileName());
			return false;
		}

		// The season and score-level tables form one stretch from 105 to 111, with
		// TimeReceiveTable at 107 inside it. PK2V2SeasonTable is not in this stretch; it sits at
		// 156.
		if (!m_oTianTiSeasonTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable RealLoad fail! FileName:{0}", m_oTianTiSeasonTable.GetFileName());
			return false;
		}

		if (!m_oPK3V3SeasonTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable RealLoad fail! FileName:{0}", m_oPK3V3SeasonTable.GetFileName());
			return false;
		}

		if (!m_oTimeReceiveTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TimeReceiveTable RealLoad fail! FileName:{0}", m_oTimeReceiveTable.GetFileName());
			return false;
		}

		if (!m_oRankSeasonTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("RankSeasonTable RealLoad fail! FileName:{0}", m_oRankSeasonTable.GetFileName());
			return false;
		}

		if (!m_oTianTiScoreLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable RealLoad fail! FileName:{0}", m_oTianTiScoreLevelTable.GetFileName());
			return false;
		}

		if (!m_oPK3V3ScoreLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable RealLoad fail! FileName:{0}", m_oPK3V3ScoreLevelTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2ScoreLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable RealLoad fail! FileName:{0}", m_oPK2V2ScoreLevelTable.GetFileName());
			return false;
		}

		if (!m_oKaiFengAttrTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable RealLoad fail! FileName:{0}", m_oKaiFengAttrTable.GetFileName());
			return false;
		}

		if (!m_oKaiFengAttrTypeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable RealLoad fail! FileName:{0}", m_oKaiFengAttrTypeTable.GetFileName());
			return false;
		}

		// ItemExchangeTable is position 114, roughly the middle of the list. A false here leaves
		// 113 tables loaded and 89 uncalled.
		if (!m_oItemExchangeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ItemExchangeTable RealLoad fail! FileName:{0}", m_oItemExchangeTable.GetFileName());
			return false;
		}

		if (!m_oSuitTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SuitTable RealLoad fail! FileName:{0}", m_oSuitTable.GetFileName());
			return false;
		}

		if (!m_oTianTiHeroAttrTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable RealLoad fail! FileName:{0}", m_oTianTiHeroAttrTable.GetFileName());
			return false;
		}

		if (!m_oZhengBaBonusTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable RealLoad fail! FileName:{0}", m_oZhengBaBonusTable.GetFileName());
			return false;
		}

		if (!m_oYokeBuffEffectTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable RealLoad fail! FileName:{0}", m_oYokeBuffEffectTable.GetFileName());
			return false;
		}

		if (!m_oFestivalDropTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FestivalDropTable RealLoad fail! FileName:{0}", m_oFestivalDropTable.GetFileName());
			return false;
		}

		// The festival tables are spread out: FestivalTaskTable at 28, FestivalDropTable and
		// FestivalItemTable at 119 and 120, FestivalPackageTable at 124 and
		// SpendYuanBaoFestivalPackageTable at 134. There is no per-group check, so one failing
		// festival file stops every table below it, festival or not.
		if (!m_oFestivalItemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FestivalItemTable RealLoad fail! FileName:{0}", m_oFestivalItemTable.GetFileName());
			return false;
		}

		if (!m_oDoubleDropTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DoubleDropTable RealLoad fail! FileName:{0}", m_oDoubleDropTable.GetFileName());
			return false;
		}

		if (!m_oOnlineRewardsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable RealLoad fail! FileName:{0}", m_oOnlineRewardsTable.GetFileName());
			return false;
		}

		if (!m_oLevelRewardsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("LevelRewardsTable RealLoad fail! FileName:{0}", m_oLevelRewardsTable.GetFileName());
			return false;
		}

		if (!m_oFestivalPackageTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FestivalPackageTable RealLoad fail! FileName:{0}", m_oFestivalPackageTable.GetFileName());
			return false;
		}

		if (!m_oSublimateTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SublimateTable RealLoad fail! FileName:{0}", m_oSublimateTable.GetFileName());
			return false;
		}

		if (!m_oLevelGoodsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("LevelGoodsTable RealLoad fail! FileName:{0}", m_oLevelGoodsTable.GetFileName());
			return false;
		}

		if (!m_oShenLevelGoodsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable RealLoad fail! FileName:{0}", m_oShenLevelGoodsTable.GetFileName());
			return false;
		}

		if (!m_oMoneyGiftTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MoneyGiftTable RealLoad fail! FileName:{0}", m_oMoneyGiftTable.GetFileName());
			return false;
		}

		// GuildBossHeroReviveTable (129), BattleFieldHeroReviveTable (142) and
		// GuildWarHeroReviveTable (151) load at three separate points. A failure between any two
		// of them leaves the revive tables only partly loaded.
		if (!m_oGuildBossHeroReviveTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable RealLoad fail! FileName:{0}", m_oGuildBossHeroReviveTable.GetFileName());
			return false;
		}

		// The three guild war reward tables run from 130 to 132, long after GuildWarTable at 39. A
		// false among them means GuildWarTable has already loaded in this call.
		if (!m_oGuildWarKillRankRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable RealLoad fail! FileName:{0}", m_oGuildWarKillRankRewardTable.GetFileName());
			return false;
		}

		if (!m_oGuildWarScoreRankRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable RealLoad fail! FileName:{0}", m_oGuildWarScoreRankRewardTable.GetFileName());
			return false;
		}

		if (!m_oGuildWarWinRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable RealLoad fail! FileName:{0}", m_oGuildWarWinRewardTable.GetFileName());
			return false;
		}

		if (!m_oHeroDecomposeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable RealLoad fail! FileName:{0}", m_oHeroDecomposeTable.GetFileName());
			return false;
		}

		if (!m_oSpendYuanBaoFestivalPackageTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable RealLoad fail! FileName:{0}", m_oSpendYuanBaoFestivalPackageTable.GetFileName());
			return false;
		}

		if (!m_oQingYuanRestrictionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable RealLoad fail! FileName:{0}", m_oQingYuanRestrictionTable.GetFileName());
			return false;
		}

		if (!m_oUnlockFeatureTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable RealLoad fail! FileName:{0}", m_oUnlockFeatureTable.GetFileName());
			return false;
		}

		if (!m_oHeroAwakeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("HeroAwakeTable RealLoad fail! FileName:{0}", m_oHeroAwakeTable.GetFileName());
			return false;
		}

		if (!m_oItemCompoundTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ItemCompoundTable RealLoad fail! FileName:{0}", m_oItemCompoundTable.GetFileName());
			return false;
		}

		if (!m_oExclusiveKungfuTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable RealLoad fail! FileName:{0}", m_oExclusiveKungfuTable.GetFileName());
			return false;
		}

		// ExclusiveKungfuTable, ExclusiveEquipTable and ExclusiveEquipAttrTable run from 139 to
		// 141. A false at ExclusiveEquipAttrTable leaves 140 tables loaded and 62 uncalled.
		if (!m_oExclusiveEquipTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable RealLoad fail! FileName:{0}", m_oExclusiveEquipTable.GetFileName());
			return false;
		}

		if (!m_oExclusiveEquipAttrTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable RealLoad fail! FileName:{0}", m_oExclusiveEquipAttrTable.GetFileName());
			return false;
		}

		if (!m_oBattleFieldHeroReviveTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable RealLoad fail! FileName:{0}", m_oBattleFieldHeroReviveTable.GetFileName());
			return false;
		}

		if (!m_oAiTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("AiTable RealLoad fail! FileName:{0}", m_oAiTable.GetFileName());
			return false;
		}

		if (!m_oItemDecomposeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable RealLoad fail! FileName:{0}", m_oItemDecomposeTable.GetFileName());
			return false;
		}

		// The weapon tables are not contiguous. WeaponStarTable and WeaponLevelTable are at 145
		// and 146 and WeaponModelTable is at 150. WeaponTransformTable and WeaponBuffTable follow
		// at 152 and 153, after GuildWarHeroReviveTable at 151.
		if (!m_oWeaponStarTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WeaponStarTable RealLoad fail! FileName:{0}", m_oWeaponStarTable.GetFileName());
			return false;
		}

		if (!m_oWeaponLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WeaponLevelTable RealLoad fail! FileName:{0}", m_oWeaponLevelTable.GetFileName());
			return false;
		}

		if (!m_oFriendshipLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FriendshipLevelTable RealLoad fail! FileName:{0}", m_oFriendshipLevelTable.GetFileName());
			return false;
		}

		// FashionTable and FashionDefaultTable are adjacent at 148 and 149. A FashionDefaultTable
		// failure therefore always comes after FashionTable has loaded in the same call.
		if (!m_oFashionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FashionTable RealLoad fail! FileName:{0}", m_oFashionTable.GetFileName());
			return false;
		}

		if (!m_oFashionDefaultTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("FashionDefaultTable RealLoad fail! FileName:{0}", m_oFashionDefaultTable.GetFileName());
			return false;
		}

		if (!m_oWeaponModelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WeaponModelTable RealLoad fail! FileName:{0}", m_oWeaponModelTable.GetFileName());
			return false;
		}

		if (!m_oGuildWarHeroReviveTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable RealLoad fail! FileName:{0}", m_oGuildWarHeroReviveTable.GetFileName());
			return false;
		}

		if (!m_oWeaponTransformTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WeaponTransformTable RealLoad fail! FileName:{0}", m_oWeaponTransformTable.GetFileName());
			return false;
		}

		if (!m_oWeaponBuffTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("WeaponBuffTable RealLoad fail! FileName:{0}", m_oWeaponBuffTable.GetFileName());
			return false;
		}

		// The four PK2V2 blocks from 154 to 157 run together. PK2V2HotHeroTable (169) and the hero
		// group and list tables (185 and 186) come later, after the Elite tables.
		if (!m_oPK2V2BuffTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable RealLoad fail! FileName:{0}", m_oPK2V2BuffTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2HeroTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable RealLoad fail! FileName:{0}", m_oPK2V2HeroTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2SeasonTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable RealLoad fail! FileName:{0}", m_oPK2V2SeasonTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2BaoBoxTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable RealLoad fail! FileName:{0}", m_oPK2V2BaoBoxTable.GetFileName());
			return false;
		}

		// The Elite tables fill positions 158 to 168 and end with DivisionReward. Several of them
		// are reward members without the Table suffix, and the label in each log line still
		// repeats the field name exactly.
		if (!m_oEliteMatchDivisionTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchDivisionTable RealLoad fail! FileName:{0}", m_oEliteMatchDivisionTable.GetFileName());
			return false;
		}

		if (!m_oEliteMatchTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchTable RealLoad fail! FileName:{0}", m_oEliteMatchTable.GetFileName());
			return false;
		}

		if (!m_oEliteTitleTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteTitleTable RealLoad fail! FileName:{0}", m_oEliteTitleTable.GetFileName());
			return false;
		}

		if (!m_oEliteBuffTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteBuffTable RealLoad fail! FileName:{0}", m_oEliteBuffTable.GetFileName());
			return false;
		}

		if (!m_oEliteMatchKillReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward RealLoad fail! FileName:{0}", m_oEliteMatchKillReward.GetFileName());
			return false;
		}

		if (!m_oEliteMatchDamageReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward RealLoad fail! FileName:{0}", m_oEliteMatchDamageReward.GetFileName());
			return false;
		}

		if (!m_oEliteMatchSupportReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward RealLoad fail! FileName:{0}", m_oEliteMatchSupportReward.GetFileName());
			return false;
		}

		if (!m_oEliteMatchFlowerReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward RealLoad fail! FileName:{0}", m_oEliteMatchFlowerReward.GetFileName());
			return false;
		}

		if (!m_oEliteMatchReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchReward RealLoad fail! FileName:{0}", m_oEliteMatchReward.GetFileName());
			return false;
		}

		if (!m_oEliteMatchZoneReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward RealLoad fail! FileName:{0}", m_oEliteMatchZoneReward.GetFileName());
			return false;
		}

		if (!m_oDivisionReward.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DivisionReward RealLoad fail! FileName:{0}", m_oDivisionReward.GetFileName());
			return false;
		}

		if (!m_oPK2V2HotHeroTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable RealLoad fail! FileName:{0}", m_oPK2V2HotHeroTable.GetFileName());
			return false;
		}

		if (!m_oAcupointUnlockTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable RealLoad fail! FileName:{0}", m_oAcupointUnlockTable.GetFileName());
			return false;
		}

		// GemstoneTable begins a run of six entries from 171 to 176, with TreasureToGemTable
		// second. A false from GemstoneDecomposeTable means 175 tables succeeded and 27 are
		// skipped.
		if (!m_oGemstoneTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GemstoneTable RealLoad fail! FileName:{0}", m_oGemstoneTable.GetFileName());
			return false;
		}

		if (!m_oTreasureToGemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("TreasureToGemTable RealLoad fail! FileName:{0}", m_oTreasureToGemTable.GetFileName());
			return false;
		}

		if (!m_oGemstoneHeroTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable RealLoad fail! FileName:{0}", m_oGemstoneHeroTable.GetFileName());
			return false;
		}

		if (!m_oGemstoneIndexTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable RealLoad fail! FileName:{0}", m_oGemstoneIndexTable.GetFileName());
			return false;
		}

		if (!m_oGemstoneHeroTagTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable RealLoad fail! FileName:{0}", m_oGemstoneHeroTagTable.GetFileName());
			return false;
		}

		if (!m_oGemstoneDecomposeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GemstoneDecomposeTable RealLoad fail! FileName:{0}", m_oGemstoneDecomposeTable.GetFileName());
			return false;
		}

		// MingRenTangRewardTable and the champion and match name tables run together from 177 to
		// 181. A failure in the middle leaves part of this group loaded.
		if (!m_oMingRenTangRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MingRenTangRewardTable RealLoad fail! FileName:{0}", m_oMingRenTangRewardTable.GetFileName());
			return false;
		}

		if (!m_oChampionRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChampionRewardTable RealLoad fail! FileName:{0}", m_oChampionRewardTable.GetFileName());
			return false;
		}

		if (!m_oMatchNameTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("MatchNameTable RealLoad fail! FileName:{0}", m_oMatchNameTable.GetFileName());
			return false;
		}

		if (!m_oChampionZoneTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChampionZoneTable RealLoad fail! FileName:{0}", m_oChampionZoneTable.GetFileName());
			return false;
		}

		if (!m_oChampionHeroTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChampionHeroTable RealLoad fail! FileName:{0}", m_oChampionHeroTable.GetFileName());
			return false;
		}

		// The three Godcast tables are contiguous at 182 to 184. A false at GodcastAttrTable
		// leaves GodcastLevelTable loaded and GodcastBlessItemTable not called.
		if (!m_oGodcastLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GodcastLevelTable RealLoad fail! FileName:{0}", m_oGodcastLevelTable.GetFileName());
			return false;
		}

		if (!m_oGodcastAttrTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GodcastAttrTable RealLoad fail! FileName:{0}", m_oGodcastAttrTable.GetFileName());
			return false;
		}

		if (!m_oGodcastBlessItemTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable RealLoad fail! FileName:{0}", m_oGodcastBlessItemTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2HeroGroupTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable RealLoad fail! FileName:{0}", m_oPK2V2HeroGroupTable.GetFileName());
			return false;
		}

		if (!m_oPK2V2HeroListTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("PK2V2HeroListTable RealLoad fail! FileName:{0}", m_oPK2V2HeroListTable.GetFileName());
			return false;
		}

		// The Neidan tables, NeidanGenarateTable among them, run from 187 to 193.
		// NeidanMaterialsTable is the last of them, so its failure leaves the other six loaded.
		if (!m_oNeidanLevelTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanLevelTable RealLoad fail! FileName:{0}", m_oNeidanLevelTable.GetFileName());
			return false;
		}

		if (!m_oNeidanGenarateTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable RealLoad fail! FileName:{0}", m_oNeidanGenarateTable.GetFileName());
			return false;
		}

		if (!m_oNeidanTaskTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanTaskTable RealLoad fail! FileName:{0}", m_oNeidanTaskTable.GetFileName());
			return false;
		}

		if (!m_oNeidanVeinTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanVeinTable RealLoad fail! FileName:{0}", m_oNeidanVeinTable.GetFileName());
			return false;
		}

		if (!m_oNeidanHoleTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanHoleTable RealLoad fail! FileName:{0}", m_oNeidanHoleTable.GetFileName());
			return false;
		}

		if (!m_oNeidanRefineCostTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable RealLoad fail! FileName:{0}", m_oNeidanRefineCostTable.GetFileName());
			return false;
		}

		if (!m_oNeidanMaterialsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable RealLoad fail! FileName:{0}", m_oNeidanMaterialsTable.GetFileName());
			return false;
		}

		// BreakThroughTable is position 194, so only nine tables remain after it. A failure here
		// still makes the whole call return false, exactly as a failure in the first block would.
		if (!m_oBreakThroughTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("BreakThroughTable RealLoad fail! FileName:{0}", m_oBreakThroughTable.GetFileName());
			return false;
		}

		if (!m_oCrazyOpenBoxDailyRankRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable RealLoad fail! FileName:{0}", m_oCrazyOpenBoxDailyRankRewardTable.GetFileName());
			return false;
		}

		if (!m_oCrazyOpenBoxGlobalRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable RealLoad fail! FileName:{0}", m_oCrazyOpenBoxGlobalRewardTable.GetFileName());
			return false;
		}

		// CampWarTable at 198 sits between CrazyOpenBoxTable (197) and CrazyOpenBoxTimeTable
		// (199), and CampWarRankRewadTable follows at 201, after DailyPayRewardTable. The
		// CrazyOpenBox and CampWar blocks are therefore interleaved, and a CampWarTable failure
		// leaves CrazyOpenBoxTimeTable uncalled.
		if (!m_oCrazyOpenBoxTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable RealLoad fail! FileName:{0}", m_oCrazyOpenBoxTable.GetFileName());
			return false;
		}

		if (!m_oCampWarTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CampWarTable RealLoad fail! FileName:{0}", m_oCampWarTable.GetFileName());
			return false;
		}

		if (!m_oCrazyOpenBoxTimeTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable RealLoad fail! FileName:{0}", m_oCrazyOpenBoxTimeTable.GetFileName());
			return false;
		}

		if (!m_oDailyPayRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable RealLoad fail! FileName:{0}", m_oDailyPayRewardTable.GetFileName());
			return false;
		}

		// The label CampWarRankRewadTable matches this field's spelling exactly, so that is the
		// text to search for in the log when this block fails.
		if (!m_oCampWarRankRewadTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable RealLoad fail! FileName:{0}", m_oCampWarRankRewadTable.GetFileName());
			return false;
		}

		if (!m_oChargeRankRewardTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable RealLoad fail! FileName:{0}", m_oChargeRankRewardTable.GetFileName());
			return false;
		}

		// This is the last of the 203 checks. A failure here still returns false even though 202
		// tables loaded before it, so a false result never shows how far the load got.
		if (!m_oCollateralsTable.RealLoad()){
			CLogProcessor.Instance().LOG_CRI("CollateralsTable RealLoad fail! FileName:{0}", m_oCollateralsTable.GetFileName());
			return false;
		}

		// Execution reaches this line only when all 203 calls returned true. It is the sole path
		// that returns true, and it writes no log line, so a successful load leaves no trace from
		// this method.
		return true;
	}
}
