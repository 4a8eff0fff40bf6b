/*
 * Loads a long, fixed list of data tables from a resource directory into CTableMgr's table fields,
 * all from the one Init method below. Each step builds a path from ResourceDirPath, a fixed
 * relative name under Tables/ and an optional ".bytes" suffix, then calls that table field's Load
 * with the manager itself, the shared file reader, the path and the two flags passed in. The steps
 * run top to bottom and stop at the first Load that returns false; that failure is logged as
 * critical with its full path, and Init returns false. Tables loaded before the failure keep
 * whatever their Load put in them, and tables after it are never attempted, so a caller that gets
 * false cannot assume any particular table is filled.
 */
using OBBENOR;

public partial class CTableMgr
{
    /// <summary>
    /// Returns true only when every Load call below has returned true, because each failure returns
    /// false at once and true is returned only after the last step. bRealLoad and bIsTabFile are
    /// forwarded unchanged to every table, and bIsTabFile also chooses the file name suffix. With
    /// the default bIsTabFile = true, paths keep their plain names, such as Tables/vip.txt.
    /// </summary>
    public bool Init(string ResourceDirPath, IFileReader pFileReader, bool bRealLoad, string strTableFileNameSuffix, bool bIsTabFile = true)
    {
        // Each Load call below gets this field, not the parameter, so every table reads through
        // the same reader. Both fields are set before the first load, so they keep the caller's
        // values even when Init fails partway through.
        m_pFileReader = pFileReader;
        m_strTableFileNameSuffix = strTableFileNameSuffix;

        // One variable is reused for every table. Each step overwrites it just before its Load
        // call, so when a load fails it still holds that table's path for the log line.
        string file = "";

        string postfixName = "";

        // Tab files keep their names as written. Any other format gets ".bytes" appended to every
        // name below.
        if (!bIsTabFile)
        {
            // The suffix goes after the existing extension rather than replacing it, so
            // Tables/vip.txt becomes Tables/vip.txt.bytes and never Tables/vip.bytes.
            postfixName = ".bytes";
        }

        // This is plain string concatenation with no separator added. ResourceDirPath "Res/" gives
        // "Res/Tables/global.txt", but "Res" would give "ResTables/global.txt", so the directory
        // the caller passes must already end with a separator.
        file = ResourceDirPath + "Tables/global.txt" + postfixName;

        // Each Load receives this manager, so a table can reach the manager while it loads. If one
        // does look up another table there, only the tables above it in this sequence are filled
        // at that moment.
        if (!m_oGlobalTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            // {0} is filled with the full path, suffix included, so the log shows which variant
            // was looked for: .txt or .txt.bytes.
            CLogProcessor.Instance().LOG_CRI("GlobalTable load{0} fail!", file);
            // Returning here skips every later table. Nothing in Init resets the tables already
            // loaded, so they stay as their Load left them.
            return false;
        }

        // For a binary load with ResourceDirPath "Res/", this path is
        // Res/Tables/pk2v2/globalpk2v2.txt.bytes. Subfolder names are part of the fixed string, so
        // moving a file means editing this literal.
        file = ResourceDirPath + "Tables/pk2v2/globalpk2v2.txt" + postfixName;

        // A failure here leaves only the global.txt table loaded; every table from globalpk2v2.txt
        // down stays untouched.
        if (!m_oGlobalPK2V2Table.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GlobalPK2V2Table load{0} fail!", file);
            return false;
        }

		// Tab-indented steps like this one behave exactly like the space-indented ones. Only the
		// path literal and the field differ from step to step.
		file = ResourceDirPath + "Tables/camp/globalcamp.txt" + postfixName;

		if (!m_oGlobalCampTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("GlobalCampTable load{0} fail!", file);
			return false;
		}

		// This file comes from the guild subfolder, yet it sits between global and common-folder
		// files. The sequence is not grouped by folder, so look a table up by its file name, not
		// by where you expect it.
		file = ResourceDirPath + "Tables/guild/QuestionReward.txt" + postfixName;

        if (!m_oQuestionRewardTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("QuestionRewardTable load{0} fail!", file);
            return false;
        }

        // Each log label is the field name without its m_o prefix: DianJinCfgTable for
        // m_oDianJinCfgTable. A logged label leads to the field, and the logged path leads to the
        // file.
        file = ResourceDirPath + "Tables/common/dianjincfg.txt" + postfixName;

        // dianjincfg.txt loads here near the top, while the related common/dianjinlevel.txt loads
        // much further down. A Load that needs one of them through the manager depends on that
        // gap.
        if (!m_oDianJinCfgTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DianJinCfgTable load{0} fail!", file);
            return false;
        }

        // Case is kept exactly as written: "skillunlock.txt" is lower case, while the next file is
        // "SkillLevel.txt". Where the reader resolves paths case-sensitively, each literal must
        // match the file's own case.
        file = ResourceDirPath + "Tables/skillunlock.txt" + postfixName;

        if (!m_oSkillUnlockTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SkillUnlockTable load{0} fail!", file);
            return false;
        }

        // SkillLevel.txt is read right after skillunlock.txt. If either table's Load consults the
        // other through the manager, this order decides which one is already filled.
        file = ResourceDirPath + "Tables/SkillLevel.txt" + postfixName;

        if (!m_oSkillLevelTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SkillLevelTable load{0} fail!", file);
            return false;
        }

        // The file and field names differ here: the file is useitem.txt, while the field is
        // m_oItemUseTable and the log label is ItemUseTable.
        file = ResourceDirPath + "Tables/item/useitem.txt" + postfixName;

        // If this load fails, the skill tables above remain loaded and every item, hero and
        // equipment table below stays empty.
        if (!m_oItemUseTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ItemUseTable load{0} fail!", file);
            return false;
        }

        // Several files from here on sit directly under Tables/ with no subfolder. With bIsTabFile
        // false this one becomes Tables/wushuang.txt.bytes.
        file = ResourceDirPath + "Tables/wushuang.txt" + postfixName;

        if (!m_oWuShuangTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WuShuangTable load{0} fail!", file);
            return false;
        }

        // A failure at herochain.txt is reported under the label HeroChainTable, and every table
        // from taohuafightgrade.txt onward stays unloaded.
        file = ResourceDirPath + "Tables/herochain.txt" + postfixName;

        if (!m_oHeroChainTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable load{0} fail!", file);
            return false;
        }

        // The file name taohuafightgrade.txt is shorter than the field
        // m_oTaoHuaFightingGradeTable. When you trace a failure, search for the log label rather
        // than the file name.
        file = ResourceDirPath + "Tables/taohuafightgrade.txt" + postfixName;

        if (!m_oTaoHuaFightingGradeTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable load{0} fail!", file);
            return false;
        }

        // taohua.txt loads after the grade file and before taohuadrop.txt. Reordering the three
        // changes which of them are filled while each Load runs.
        file = ResourceDirPath + "Tables/taohua.txt" + postfixName;

        if (!m_oTaoHuaTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaTable load{0} fail!", file);
            return false;
        }

        // With ResourceDirPath "Res/" and a tab load, this resolves to Res/Tables/taohuadrop.txt.
        file = ResourceDirPath + "Tables/taohuadrop.txt" + postfixName;

        if (!m_oTaoHuaDropTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable load{0} fail!", file);
            return false;
        }

        // enchou.txt is loaded before enchouhero.txt, so the base file is filled first.
        file = ResourceDirPath + "Tables/enchou.txt" + postfixName;

        if (!m_oEnChouTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EnChouTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/enchouhero.txt" + postfixName;

        if (!m_oEnChouHeroTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EnChouHeroTable load{0} fail!", file);
            return false;
        }

        // This starts a run of six root-level files, from jiebiaobonus.txt to yabiao.txt.
        // yabiao.txt itself comes last, after the other files that share its prefix.
        file = ResourceDirPath + "Tables/jiebiaobonus.txt" + postfixName;

        if (!m_oJieBiaoBonusTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable load{0} fail!", file);
            return false;
        }

        // yabiaosold.txt and the two yabiaofight files that follow are separate tables, each with
        // its own field and its own failure message.
        file = ResourceDirPath + "Tables/yabiaosold.txt" + postfixName;

        if (!m_oYaBiaoSoldTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable load{0} fail!", file);
            return false;
        }

        // yabiaofightreason.txt is loaded before yabiaofight.txt. A failure here is logged as
        // YaBiaoFightReasonTable, and yabiaofight.txt is never read.
        file = ResourceDirPath + "Tables/yabiaofightreason.txt" + postfixName;

        if (!m_oYaBiaoFightReasonTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable load{0} fail!", file);
            return false;
        }

        // yabiaofight.txt is a different file from yabiaofighting.txt, which loads much later into
        // m_oYaBiaoFightingTable. The two literals differ only by "ing".
        file = ResourceDirPath + "Tables/yabiaofight.txt" + postfixName;

        if (!m_oYaBiaoFightTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable load{0} fail!", file);
            return false;
        }

        // biaoche.txt does not share the yabiao prefix, but it is loaded inside the same run, just
        // before yabiao.txt.
        file = ResourceDirPath + "Tables/biaoche.txt" + postfixName;

        if (!m_oBiaoCheTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("BiaoCheTable load{0} fail!", file);
            return false;
        }

        // yabiao.txt closes that run. Everything from EquipGrow.txt down depends on this step
        // succeeding.
        file = ResourceDirPath + "Tables/yabiao.txt" + postfixName;

        if (!m_oYaBiaoTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoTable load{0} fail!", file);
            return false;
        }

        // EquipGrow.txt and EquipLevel.txt load here, but Equip.txt itself loads far below into
        // m_oEquipTable. Any Load here that reads Equip data through the manager would find it
        // still empty.
        file = ResourceDirPath + "Tables/EquipGrow.txt" + postfixName;

        if (!m_oEquipGrowTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EquipGrowTable load{0} fail!", file);
            return false;
        }

        // Capitalised names such as EquipLevel.txt are matched exactly as typed in the literal.
        file = ResourceDirPath + "Tables/EquipLevel.txt" + postfixName;

        if (!m_oEquipLevelTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EquipLevelTable load{0} fail!", file);
            return false;
        }

        // HeroEquip.txt is the last equipment-side file before the hero growth files.
        file = ResourceDirPath + "Tables/HeroEquip.txt" + postfixName;

        if (!m_oHeroEquipTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroEquipTable load{0} fail!", file);
            return false;
        }

        // HeroEvolution.txt loads before HeroGrow.txt. Related hero files, such as heroawake.txt
        // and herodecompose.txt, come much later.
        file = ResourceDirPath + "Tables/HeroEvolution.txt" + postfixName;

        if (!m_oHeroEvolutionTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable load{0} fail!", file);
            return false;
        }

        // A failure at HeroGrow.txt leaves the task files and everything after them unloaded.
        file = ResourceDirPath + "Tables/HeroGrow.txt" + postfixName;

        if (!m_oHeroGrowTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroGrowTable load{0} fail!", file);
            return false;
        }

        // task.txt and festivaltask.txt come from the task subfolder. task/dailytaskactivity.txt,
        // from the same folder, loads much later.
        file = ResourceDirPath + "Tables/task/task.txt" + postfixName;

        if (!m_oTaskTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable load{0} fail!", file);
            return false;
        }

        // For a binary load this path becomes Tables/task/festivaltask.txt.bytes under
        // ResourceDirPath.
        file = ResourceDirPath + "Tables/task/festivaltask.txt" + postfixName;

        if (!m_oFestivalTaskTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalTaskTable load{0} fail!", file);
            return false;
        }

        // PlayerLevel.txt loads immediately before PlayerShenLevel.txt. The goods files keyed by
        // the same words, LevelGoods and ShenLevelGoods, load far below.
        file = ResourceDirPath + "Tables/PlayerLevel.txt" + postfixName;

        if (!m_oPlayerLevelTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PlayerLevelTable load{0} fail!", file);
            return false;
        }

        // A failure here is logged as PlayerShenLevelTable, with the full path including any
        // .bytes suffix.
        file = ResourceDirPath + "Tables/PlayerShenLevel.txt" + postfixName;

        if (!m_oPlayerShenLevelTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PlayerShenLevelTable load{0} fail!", file);
            return false;
        }

        // This is the first file from the common subfolder. Others from that folder are scattered
        // through the rest of the sequence.
        file = ResourceDirPath + "Tables/common/tili.txt" + postfixName;

        if (!m_oTiLiTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TiLiTable load{0} fail!", file);
            return false;
        }

        // vip.txt is a root-level file. It must load before anything below it that reads the vip
        // table through the manager during its own Load.
        file = ResourceDirPath + "Tables/vip.txt" + postfixName;

        if (!m_oVipTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("VipTable load{0} fail!", file);
            return false;
        }

        // The file is item/item.txt, but the field is m_oBaseItemTable and the log label is
        // BaseItemTable.
        file = ResourceDirPath + "Tables/item/item.txt" + postfixName;

        if (!m_oBaseItemTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("BaseItemTable load{0} fail!", file);
            return false;
        }

        // Three guild files load in a row: level, construct and constructreward. The reward file
        // comes after the file it shares a name with.
        file = ResourceDirPath + "Tables/guild/level.txt" + postfixName;

        if (!m_oGuildLevelTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildLevelTable load{0} fail!", file);
            return false;
        }

        // construct.txt sits between level.txt and constructreward.txt. A failure here leaves the
        // reward file unread.
        file = ResourceDirPath + "Tables/guild/construct.txt" + postfixName;

        if (!m_oGuildConstructTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructTable load{0} fail!", file);
            return false;
        }

        // constructreward.txt is the last guild file in this run. Other guild-folder files appear
        // again further down.
        file = ResourceDirPath + "Tables/guild/constructreward.txt" + postfixName;

        if (!m_oGuildConstructRewardTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable load{0} fail!", file);
            return false;
        }

        // The file is YokeSkillSet.txt, while the field is m_oYokeSkillTable. The related
        // YokeBuffEffect.txt loads much later.
        file = ResourceDirPath + "Tables/YokeSkillSet.txt" + postfixName;

        if (!m_oYokeSkillTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YokeSkillTable load{0} fail!", file);
            return false;
        }

        // The file is FriendshipSet.txt, loaded into m_oFriendshipTable. FriendshipLevel.txt goes
        // to a separate field much later in the sequence.
        file = ResourceDirPath + "Tables/FriendshipSet.txt" + postfixName;

        if (!m_oFriendshipTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FriendshipTable load{0} fail!", file);
            return false;
        }

        // GuildWar.txt and gamble.txt come from the war subfolder, unlike the guild files around
        // them.
        file = ResourceDirPath + "Tables/war/GuildWar.txt" + postfixName;

        if (!m_oGuildWarTable.Load(this,m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarTable load{0} fail!", file);
            return false;
        }

        // gamble.txt loads right after GuildWar.txt. The war-folder reward files load far below.
        file = ResourceDirPath + "Tables/war/gamble.txt" + postfixName;

        if (!m_oGambleTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GambleTable load{0} fail!", file);
            return false;
        }

        // EnemyHead.txt returns to the guild subfolder after the two war-folder files.
        file = ResourceDirPath + "Tables/guild/EnemyHead.txt" + postfixName;

        if (!m_oEnemyHeadTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EnemyHeadTable load{0} fail!", file);
            return false;
        }

        // This log label, GuildClientRewards, carries no Table suffix, because it copies the field
        // name m_oGuildClientRewards exactly.
        file = ResourceDirPath + "Tables/guild/GuildClientRewards.txt" + postfixName;

        if (!m_oGuildClientRewards.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildClientRewards load{0} fail!", file);
            return false;
        }

		// The literal eliteClientRewards.txt mixes cases, with a lower-case e and a capital C. It
		// must stay exactly so wherever paths are case-sensitive.
		file = ResourceDirPath + "Tables/elite/eliteClientRewards.txt" + postfixName;

		if (!m_oEliteClientRewards.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteClientRewards load{0} fail!", file);
			return false;
		}

		// The literal pK2V2LevelClientRewards.txt starts with a lower-case p and a capital K,
		// unlike the other PK2V2 files. Keep this casing when renaming.
		file = ResourceDirPath + "Tables/pk2v2/pK2V2LevelClientRewards.txt" + postfixName;

		if (!m_oPK2V2LevelClientRewards.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2LevelClientRewards load{0} fail!", file);
			return false;
		}


		// SBClientRewards.txt from the summon folder is loaded into m_oMongoliaLevelRewards.
		// Field, file and log label share no word, so only this line connects the file to the
		// field.
		file = ResourceDirPath + "Tables/summon/SBClientRewards.txt" + postfixName;

		if (!m_oMongoliaLevelRewards.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("MongoliaLevelRewards load{0} fail!", file);
			return false;
		}

        // KaiFengReward.txt loads here. DefendKaiFeng.txt and the two KaiFengAttr files come
        // later, in separate steps.
        file = ResourceDirPath + "Tables/guild/KaiFengReward.txt" + postfixName;

        if (!m_oKaiFengRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable load{0} fail!", file);
            return false;
        }

        // Equip.txt is loaded only after EquipGrow.txt, EquipLevel.txt and HeroEquip.txt. A table
        // above that needed it during its own Load would find m_oEquipTable not yet filled.
        file = ResourceDirPath + "Tables/Equip.txt" + postfixName;

        if (!m_oEquipTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EquipTable load{0} fail!", file);
            return false;
        }

        // DefendKaiFeng.txt and GuildBoss.txt both come from the guild folder, while the two
        // summon-folder files follow them.
        file = ResourceDirPath + "Tables/guild/DefendKaiFeng.txt" + postfixName;

        if (!m_oDefendKaiFengTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable load{0} fail!", file);
            return false;
        }

        // GuildBoss.txt loads before GuildBossRankReward.txt, with the two summon files in
        // between.
        file = ResourceDirPath + "Tables/guild/GuildBoss.txt" + postfixName;

        if (!m_oGuildBossTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossTable load{0} fail!", file);
            return false;
        }

        // SummonBoss.txt and MilitaryLevel.txt come from the summon folder, as SBClientRewards.txt
        // did above.
        file = ResourceDirPath + "Tables/summon/SummonBoss.txt" + postfixName;

        if (!m_oSummonBossTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SummonBossTable load{0} fail!", file);
            return false;
        }

        // With ResourceDirPath "Res/" and a binary load, this resolves to
        // Res/Tables/summon/MilitaryLevel.txt.bytes.
        file = ResourceDirPath + "Tables/summon/MilitaryLevel.txt" + postfixName;

        if (!m_oMilitaryLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MilitaryLevelTable load{0} fail!", file);
            return false;
        }

        // GuildBossRankReward.txt is loaded some steps after GuildBoss.txt. A failure here leaves
        // all the Kungfu files unread.
        file = ResourceDirPath + "Tables/guild/GuildBossRankReward.txt" + postfixName;

        if (!m_oGuildBossRankRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable load{0} fail!", file);
            return false;
        }

        // The three Kungfu files load in the order KungfuGrowExtra, Kungfu, KungfuGrow, so the
        // extra-growth file comes before both the others.
        file = ResourceDirPath + "Tables/KungfuGrowExtra.txt" + postfixName;

        if (!m_oKungfuGrowExtraTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable load{0} fail!", file);
            return false;
        }

        // Kungfu.txt sits between its two growth files. exclusivekungfu.txt is a separate file
        // that loads much later.
        file = ResourceDirPath + "Tables/Kungfu.txt" + postfixName;

        if (!m_oKungfuTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable load{0} fail!", file);
            return false;
        }

        // KungfuGrow.txt is the last of the three. Any failure among them stops the sequence
        // before the map files.
        file = ResourceDirPath + "Tables/KungfuGrow.txt" + postfixName;

        if (!m_oKungfuGrowTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable load{0} fail!", file);
            return false;
        }

        // Map.txt goes into m_oMapCfgTable and MapLogic.txt into m_oMapLogicCfgTable. The fields
        // add Cfg, while the file names do not.
        file = ResourceDirPath + "Tables/Map.txt" + postfixName;

        if (!m_oMapCfgTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MapCfgTable load{0} fail!", file);
            return false;
        }

        // MapLogic.txt always loads after Map.txt within this method.
        file = ResourceDirPath + "Tables/MapLogic.txt" + postfixName;

        if (!m_oMapLogicCfgTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MapLogicCfgTable load{0} fail!", file);
            return false;
        }

        // The two blank lines before the next statement have no effect. HeadFrameItem.txt loads
        // like every other step.
        file = ResourceDirPath + "Tables/item/HeadFrameItem.txt" + postfixName;


        if (!m_oHeadFrameItemTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeadFrameItemTable load{0} fail!", file);
            return false;
        }

        // The file CampaignChapter.txt is loaded into m_oChapterCfgTable, with the log label
        // ChapterCfgTable.
        file = ResourceDirPath + "Tables/CampaignChapter.txt" + postfixName;

        if (!m_oChapterCfgTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ChapterCfgTable load{0} fail!", file);
            return false;
        }

        // Role.txt is a root-level file. A failure here is logged as RoleTable.
        file = ResourceDirPath + "Tables/Role.txt" + postfixName;

        if (!m_oRoleTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("RoleTable load{0} fail!", file);
            return false;
        }

        // item/heroitem.txt is lower case, unlike item/HeadFrameItem.txt a few steps above. Each
        // literal keeps its own casing.
        file = ResourceDirPath + "Tables/item/heroitem.txt" + postfixName;

        if (!m_oHeroItemTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroItemTable load{0} fail!", file);
            return false;
        }

        // The three shop-folder files load in the order shop, shopgoods, shoprefresh.
        file = ResourceDirPath + "Tables/shop/shop.txt" + postfixName;

        if (!m_oShopTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ShopTable load{0} fail!", file);
            return false;
        }

        // shopgoods.txt follows shop.txt. If its Load looks shops up through the manager, shop.txt
        // is already filled by then.
        file = ResourceDirPath + "Tables/shop/shopgoods.txt" + postfixName;

        if (!m_oShopGoodsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable load{0} fail!", file);
            return false;
        }

        // shoprefresh.txt closes the shop group. A failure here leaves lottery.txt and everything
        // after it unloaded.
        file = ResourceDirPath + "Tables/shop/shoprefresh.txt" + postfixName;

        if (!m_oShopRefreshTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ShopRefreshTable load{0} fail!", file);
            return false;
        }

        // lottery.txt sits at the Tables root, between the shop and battle-folder files.
        file = ResourceDirPath + "Tables/lottery.txt" + postfixName;

        if (!m_oLotteryTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("LotteryTable load{0} fail!", file);
            return false;
        }

        // battle/Faction.txt is separate from systemfaction.txt, which loads a few steps later
        // into m_oSystemFactionTable.
        file = ResourceDirPath + "Tables/battle/Faction.txt" + postfixName;

        if (!m_oFactionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable load{0} fail!", file);
            return false;
        }

        // The file QueueConfig.txt from the queue folder is loaded into m_oQueueTable, with the
        // log label QueueTable.
        file = ResourceDirPath + "Tables/queue/QueueConfig.txt" + postfixName;

        if (!m_oQueueTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("QueueTable load{0} fail!", file);
            return false;
        }

        // arenabonus.txt then arenapurchase.txt, both at the Tables root.
        file = ResourceDirPath + "Tables/arenabonus.txt" + postfixName;

        if (!m_oArenaBonusTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/arenapurchase.txt" + postfixName;

        if (!m_oArenaPurchaseTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable load{0} fail!", file);
            return false;
        }

        // systemfaction.txt is lower case and sits at the root, while Faction.txt above is
        // capitalised and in battle/.
        file = ResourceDirPath + "Tables/systemfaction.txt" + postfixName;

        if (!m_oSystemFactionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SystemFactionTable load{0} fail!", file);
            return false;
        }

        // yabiaofighting.txt loads here, well after yabiaofight.txt and the rest of that group.
        file = ResourceDirPath + "Tables/yabiaofighting.txt" + postfixName;

        if (!m_oYaBiaoFightingTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable load{0} fail!", file);
            return false;
        }

        // zhengba.txt loads first among its name group. zhengbaboss.txt and zhengbabonus.txt come
        // much later.
        file = ResourceDirPath + "Tables/zhengba.txt" + postfixName;

        if (!m_oZhengBaTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaTable load{0} fail!", file);
            return false;
        }

        // AttributeGrow.txt and Meridian.txt are root-level, capitalised file names.
        file = ResourceDirPath + "Tables/AttributeGrow.txt" + postfixName;

        if (!m_oAttributeGrowTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/Meridian.txt" + postfixName;

        if (!m_oMeridianTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable load{0} fail!", file);
            return false;
        }

        // systembuycost.txt is a common-folder file. For a binary load it becomes
        // Tables/common/systembuycost.txt.bytes.
        file = ResourceDirPath + "Tables/common/systembuycost.txt" + postfixName;

        if (!m_oSystemBuyCostTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable load{0} fail!", file);
            return false;
        }

        // battle/Drop.txt is the main drop file. festivaldrop.txt and doubledrop.txt load later
        // from the common folder.
        file = ResourceDirPath + "Tables/battle/Drop.txt" + postfixName;

        if (!m_oDropTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DropTable load{0} fail!", file);
            return false;
        }

        // forbidtalk.txt and chatcd.txt are consecutive root-level files with lower-case names.
        file = ResourceDirPath + "Tables/forbidtalk.txt" + postfixName;

        if (!m_oForbidTalkTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ForbidTalkTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/chatcd.txt" + postfixName;

        if (!m_oChatCDTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ChatCDTable load{0} fail!", file);
            return false;
        }

        // The file Enchant.txt is loaded into m_oPurifyTable, and the log label is PurifyTable, so
        // the file name shows up only in the logged path.
        file = ResourceDirPath + "Tables/Enchant.txt" + postfixName;

        if (!m_oPurifyTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable load{0} fail!", file);
            return false;
        }

        // The three charge-folder files load in the order firstcharge, xinmacharge, rewardcharge.
        file = ResourceDirPath + "Tables/charge/firstcharge.txt" + postfixName;

        if (!m_oFirstChargeRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable load{0} fail!", file);
            return false;
        }

		// xinmacharge.txt loads between the other two charge files. A failure here leaves
		// rewardcharge.txt unread.
		file = ResourceDirPath + "Tables/charge/xinmacharge.txt" + postfixName;

		if (!m_oXinMaChargeRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable load{0} fail!", file);
			return false;
		}

		// rewardcharge.txt completes the charge folder. ChargeRankReward.txt, in common/, is a
		// separate table loaded near the end.
		file = ResourceDirPath + "Tables/charge/rewardcharge.txt" + postfixName;

        if (!m_oRewardChargeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("RewardChargeTable load{0} fail!", file);
            return false;
        }

        // swordtomb.txt is a root-level file, loaded just before the two soulbox files.
        file = ResourceDirPath + "Tables/swordtomb.txt" + postfixName;

        if (!m_oSwordTombTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SwordTombTable load{0} fail!", file);
            return false;
        }

        // soulbox.txt loads before soulboxstartserver.txt, so the base file is filled first.
        file = ResourceDirPath + "Tables/soulbox.txt" + postfixName;

        if (!m_oSoulBoxTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxTable load{0} fail!", file);
            return false;
        }

        // soulboxstartserver.txt is a separate table with its own field, not part of
        // m_oSoulBoxTable.
        file = ResourceDirPath + "Tables/soulboxstartserver.txt" + postfixName;

        if (!m_oSoulBoxStartServerTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable load{0} fail!", file);
            return false;
        }

        // A run of common-folder files starts here. skillgroup.txt, from the root, interrupts it a
        // few steps down.
        file = ResourceDirPath + "Tables/common/sign.txt" + postfixName;

        if (!m_oSignTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SignTable load{0} fail!", file);
            return false;
        }

        // activity.txt and package.txt load back to back. festivalpackage.txt is a different file
        // that loads much later.
        file = ResourceDirPath + "Tables/common/activity.txt" + postfixName;

        if (!m_oActivityTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ActivityTable load{0} fail!", file);
            return false;
        }

        // package.txt is read from common/. For a tab load with "Res/" this is
        // Res/Tables/common/package.txt.
        file = ResourceDirPath + "Tables/common/package.txt" + postfixName;

        if (!m_oPackageTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PackageTable load{0} fail!", file);
            return false;
        }

        // skillgroup.txt comes from the Tables root even though the steps on either side read from
        // common/.
        file = ResourceDirPath + "Tables/skillgroup.txt" + postfixName;

        if (!m_oSkillGroupTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SkillGroupTable load{0} fail!", file);
            return false;
        }

        // noticetag.txt, openfeature.txt, dianjinlevel.txt and systemmsg.txt continue the
        // common-folder run.
        file = ResourceDirPath + "Tables/common/noticetag.txt" + postfixName;

        if (!m_oNoticeTagTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("NoticeTagTable load{0} fail!", file);
            return false;
        }

        // openfeature.txt is separate from common/UnlockFeature.txt, which loads much later into
        // m_oUnlockFeatureTable.
        file = ResourceDirPath + "Tables/common/openfeature.txt" + postfixName;

        if (!m_oOpenFeatureTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("OpenFeatureTable load{0} fail!", file);
            return false;
        }

        // dianjinlevel.txt loads long after dianjincfg.txt, near the top, and the two feed
        // separate fields.
        file = ResourceDirPath + "Tables/common/dianjinlevel.txt" + postfixName;

        if (!m_oDianJinLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable load{0} fail!", file);
            return false;
        }

        // systemmsg.txt is the last common-folder file before Restriction.txt at the root.
        file = ResourceDirPath + "Tables/common/systemmsg.txt" + postfixName;

        if (!m_oSystemMsgTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SystemMsgTable load{0} fail!", file);
            return false;
        }

        // Restriction.txt loads here. QingYuanRestrictionTable.txt is a separate file loaded much
        // later.
        file = ResourceDirPath + "Tables/Restriction.txt" + postfixName;

        if (!m_oRestrictionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable load{0} fail!", file);
            return false;
        }

        // dayreceive.txt comes from common/. timereceive.txt, from the same folder, loads later.
        file = ResourceDirPath + "Tables/common/dayreceive.txt" + postfixName;

        if (!m_oDayReceiveTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DayReceiveTable load{0} fail!", file);
            return false;
        }

        // inheritlevel.txt then inheritquality.txt, both root-level and lower case.
        file = ResourceDirPath + "Tables/inheritlevel.txt" + postfixName;

        if (!m_oInheritLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("InheritLevelTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/inheritquality.txt" + postfixName;

        if (!m_oInheritQualityTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("InheritQualityTable load{0} fail!", file);
            return false;
        }

        // Here the file name itself ends in Table: TowersBuffTable.txt. Several files below, such
        // as TowersLayerPrizeTable.txt and FundPrizeTable.txt, follow the same pattern.
        file = ResourceDirPath + "Tables/TowersBuffTable.txt" + postfixName;

        if (!m_oTowersBuffTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TowersBuffTable load{0} fail!", file);
            return false;
        }

        // task/dailytaskactivity.txt returns to the task folder long after task.txt and
        // festivaltask.txt.
        file = ResourceDirPath + "Tables/task/dailytaskactivity.txt" + postfixName;

        if (!m_oDailyTaskActivityTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable load{0} fail!", file);
            return false;
        }

        // With no blank line between the path and the Load call, this step still works like the
        // others. The layout has no effect.
        file = ResourceDirPath + "Tables/TowersLayerPrizeTable.txt" + postfixName;
        if (!m_oTowersLayerPrizeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable load{0} fail!", file);
            return false;
        }

        // TowersStarsPrizeTable.txt follows TowersLayerPrizeTable.txt. Both Towers prize files
        // come after TowersBuffTable.txt.
        file = ResourceDirPath + "Tables/TowersStarsPrizeTable.txt" + postfixName;
        if (!m_oTowersStarsPrizeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable load{0} fail!", file);
            return false;
        }

      
        // FundPrizeTable.txt and NationalWelfareTable.txt are root-level files whose names end in
        // Table.
        file = ResourceDirPath + "Tables/FundPrizeTable.txt" + postfixName;
        if (!m_oFundPrizeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FundPrizeTable load{0} fail!", file);
            return false;
        }
        
		file = ResourceDirPath + "Tables/NationalWelfareTable.txt" + postfixName;
		if (!m_oNationalWelfareTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NationalWelfareTable load{0} fail!", file);
			return false;
		}
			
        // zhengbaboss.txt is the second zhengba file. zhengbabonus.txt comes after the season and
        // score files.
        file = ResourceDirPath + "Tables/zhengbaboss.txt" + postfixName;

        if (!m_oZhengBaBossTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable load{0} fail!", file);
            return false;
        }

        // Season and score-level files for several modes load from common/ in a fixed order:
        // tiantiseason, pk3v3season, timereceive, rankseason, then the score levels.
        file = ResourceDirPath + "Tables/common/tiantiseason.txt" + postfixName;

        if (!m_oTianTiSeasonTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable load{0} fail!", file);
            return false;
        }

		// pk3v3season.txt loads here, while pk2v2season.txt waits until much later in the
		// sequence.
		file = ResourceDirPath + "Tables/common/pk3v3season.txt" + postfixName;

		if (!m_oPK3V3SeasonTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK3V3SeasonTable load{0} fail!", file);
			return false;
		}

		// timereceive.txt sits among the season files, well after dayreceive.txt above.
		file = ResourceDirPath + "Tables/common/timereceive.txt" + postfixName;

		if (!m_oTimeReceiveTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("TimeReceiveTable load{0} fail!", file);
			return false;
		}

        // rankseason.txt is the last season-named file before the score-level files.
        file = ResourceDirPath + "Tables/common/rankseason.txt" + postfixName;

        if (!m_oRankSeasonTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("RankSeasonTable load{0} fail!", file);
            return false;
        }

        // The three score-level files load in the order tiantiscorelevel, pk3v3scorelevel,
        // pk2v2scorelevel.
        file = ResourceDirPath + "Tables/common/tiantiscorelevel.txt" + postfixName;

        if (!m_oTianTiScoreLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable load{0} fail!", file);
            return false;
        }

		// pk3v3scorelevel.txt loads after its season file, pk3v3season.txt, above.
		file = ResourceDirPath + "Tables/common/pk3v3scorelevel.txt" + postfixName;

		if (!m_oPK3V3ScoreLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK3V3ScoreLevelTable load{0} fail!", file);
			return false;
		}

		// pk2v2scorelevel.txt loads before pk2v2season.txt, which comes later. This is the reverse
		// of the pk3v3 order.
		file = ResourceDirPath + "Tables/common/pk2v2scorelevel.txt" + postfixName;

		if (!m_oPK2V2ScoreLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2ScoreLevelTable load{0} fail!", file);
			return false;
		}

		// KaiFengAttrTable.txt then KaiFengAttrTypeTable.txt, both from the guild folder. Both
		// names end in Table.
		file = ResourceDirPath + "Tables/guild/KaiFengAttrTable.txt" + postfixName;

        if (!m_oKaiFengAttrTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable load{0} fail!", file);
            return false;
        }

        // A failure at KaiFengAttrTypeTable.txt is reported under the identical label, so label
        // and file name match here.
        file = ResourceDirPath + "Tables/guild/KaiFengAttrTypeTable.txt" + postfixName;

        if (!m_oKaiFengAttrTypeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable load{0} fail!", file);
            return false;
        }

        // item/itemexchange.txt is lower case. Later item-folder files mix capitalised and
        // lower-case names.
        file = ResourceDirPath + "Tables/item/itemexchange.txt" + postfixName;

        if (!m_oItemExchangeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ItemExchangeTable load{0} fail!", file);
            return false;
        }

        // suit.txt is a root-level file between the item-exchange and tianti hero-attribute files.
        file = ResourceDirPath + "Tables/suit.txt" + postfixName;

        if (!m_oSuitTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SuitTable load{0} fail!", file);
            return false;
        }

		// tiantiheroattr.txt comes from common/, after the tianti season and score files it shares
		// a prefix with.
		file = ResourceDirPath + "Tables/common/tiantiheroattr.txt" + postfixName;

		if (!m_oTianTiHeroAttrTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable load{0} fail!", file);
			return false;
		}

        // zhengbabonus.txt is the last of the three zhengba files.
        file = ResourceDirPath + "Tables/zhengbabonus.txt" + postfixName;

        if (!m_oZhengBaBonusTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable load{0} fail!", file);
            return false;
        }

        // YokeBuffEffect.txt loads long after YokeSkillSet.txt. If one table's Load needs the
        // other through the manager, the skill set is the one already filled.
        file = ResourceDirPath + "Tables/YokeBuffEffect.txt" + postfixName;

        if (!m_oYokeBuffEffectTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable load{0} fail!", file);
            return false;
        }

        // festivaldrop.txt, festivalitem.txt and doubledrop.txt load consecutively from common/.
        file = ResourceDirPath + "Tables/common/festivaldrop.txt" + postfixName;

        if (!m_oFestivalDropTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/common/festivalitem.txt" + postfixName;

        if (!m_oFestivalItemTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalItemTable load{0} fail!", file);
            return false;
        }

        // doubledrop.txt is separate from battle/Drop.txt, which loaded earlier into m_oDropTable.
        file = ResourceDirPath + "Tables/common/doubledrop.txt" + postfixName;

        if (!m_oDoubleDropTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("DoubleDropTable load{0} fail!", file);
            return false;
        }

        // OnlineRewards.txt and LevelRewards.txt are capitalised files in common/. The blank lines
        // between them have no effect.
        file = ResourceDirPath + "Tables/common/OnlineRewards.txt" + postfixName;

        if (!m_oOnlineRewardsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable load{0} fail!", file);
            return false;
        }


        file = ResourceDirPath + "Tables/common/LevelRewards.txt" + postfixName;

        if (!m_oLevelRewardsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("LevelRewardsTable load{0} fail!", file);
            return false;
        }

        // festivalpackage.txt is separate from package.txt and from
        // spendyuanbaofestivalpackage.txt, each of which has its own field.
        file = ResourceDirPath + "Tables/common/festivalpackage.txt" + postfixName;

        if (!m_oFestivalPackageTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable load{0} fail!", file);
            return false;
        }

        // SublimateTable.txt sits at the Tables root, and its file name ends in Table.
        file = ResourceDirPath + "Tables/SublimateTable.txt" + postfixName;

        if (!m_oSublimateTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SublimateTable load{0} fail!", file);
            return false;
        }

        // LevelGoods.txt then ShenLevelGoods.txt, mirroring the earlier
        // PlayerLevel/PlayerShenLevel order.
        file = ResourceDirPath + "Tables/common/LevelGoods.txt" + postfixName;

        if (!m_oLevelGoodsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/common/ShenLevelGoods.txt" + postfixName;

        if (!m_oShenLevelGoodsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ShenLevelGoodsTable load{0} fail!", file);
            return false;
        }

        // MoneyGift.txt is a common-folder file, loaded just before the guild and war revive and
        // reward files.
        file = ResourceDirPath + "Tables/common/MoneyGift.txt" + postfixName;

        if (!m_oMoneyGiftTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MoneyGiftTable load{0} fail!", file);
            return false;
        }

        // GuildBossHeroRevive.txt comes from the guild folder. GuildWarHeroRevive.txt, further
        // down, is also read from guild/ and not from war/.
        file = ResourceDirPath + "Tables/guild/GuildBossHeroRevive.txt" + postfixName;

        if (!m_oGuildBossHeroReviveTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable load{0} fail!", file);
            return false;
        }

        // The three war-folder reward files load in the order kill rank, score rank, win.
        file = ResourceDirPath + "Tables/war/GuildWarKillRankReward.txt" + postfixName;

        if (!m_oGuildWarKillRankRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable load{0} fail!", file);
            return false;
        }

        // GuildWarScoreRankReward.txt sits between the kill-rank and win reward files. A failure
        // here leaves the win reward file unread.
        file = ResourceDirPath + "Tables/war/GuildWarScoreRankReward.txt" + postfixName;

        if (!m_oGuildWarScoreRankRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarScoreRankRewardTable load{0} fail!", file);
            return false;
        }

        // GuildWarWinReward.txt is the last war-folder file in the sequence.
        file = ResourceDirPath + "Tables/war/GuildWarWinReward.txt" + postfixName;

        if (!m_oGuildWarWinRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarWinRewardTable load{0} fail!", file);
            return false;
        }

        // herodecompose.txt is separate from item/itemdecompose.txt and
        // item/gemstonedecompose.txt, which load later.
        file = ResourceDirPath + "Tables/herodecompose.txt" + postfixName;

        if (!m_oHeroDecomposeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable load{0} fail!", file);
            return false;
        }

        // The longest literal, spendyuanbaofestivalpackage.txt, must match the file name in
        // common/ exactly.
        file = ResourceDirPath + "Tables/common/spendyuanbaofestivalpackage.txt" + postfixName;

        if (!m_oSpendYuanBaoFestivalPackageTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable load{0} fail!", file);
            return false;
        }

        // QingYuanRestrictionTable.txt is a root-level file separate from Restriction.txt and
        // loaded into its own field.
        file = ResourceDirPath + "Tables/QingYuanRestrictionTable.txt" + postfixName;

        if (!m_oQingYuanRestrictionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable load{0} fail!", file);
            return false;
        }

        // UnlockFeature.txt in common/ feeds m_oUnlockFeatureTable, distinct from the openfeature
        // table loaded earlier.
        file = ResourceDirPath + "Tables/common/UnlockFeature.txt" + postfixName;

        if (!m_oUnlockFeatureTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable load{0} fail!", file);
            return false;
        }

		// heroawake.txt loads long after the other hero files, such as HeroEvolution.txt and
		// HeroGrow.txt.
		file = ResourceDirPath + "Tables/heroawake.txt" + postfixName;

		if (!m_oHeroAwakeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("HeroAwakeTable load{0} fail!", file);
			return false;
		}

        // item/itemcompound.txt loads between heroawake.txt and the exclusive files.
        file = ResourceDirPath + "Tables/item/itemcompound.txt" + postfixName;

        if (!m_oItemCompoundTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ItemCompoundTable load{0} fail!", file);
            return false;
        }

        // The three exclusive files load in the order exclusivekungfu, exclusiveequip,
        // exclusiveequipattr, so the attribute file comes after its equip file.
        file = ResourceDirPath + "Tables/exclusivekungfu.txt" + postfixName;

        if (!m_oExclusiveKungfuTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveKungfuTable load{0} fail!", file);
            return false;
        }

        // exclusiveequip.txt sits between the kungfu and attribute files. A failure here leaves
        // exclusiveequipattr.txt unread.
        file = ResourceDirPath + "Tables/exclusiveequip.txt" + postfixName;

        if (!m_oExclusiveEquipTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/exclusiveequipattr.txt" + postfixName;

        if (!m_oExclusiveEquipAttrTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ExclusiveEquipAttrTable load{0} fail!", file);
            return false;
        }

        // BattleFieldHeroRevive.txt comes from battle/, unlike the guild-folder revive files.
        file = ResourceDirPath + "Tables/battle/BattleFieldHeroRevive.txt" + postfixName;

        if (!m_oBattleFieldHeroReviveTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("BattleFieldHeroReviveTable load{0} fail!", file);
            return false;
        }

        // ai/aitable.txt is loaded into m_oAiTable. It is the only file in the ai subfolder.
        file = ResourceDirPath + "Tables/ai/aitable.txt" + postfixName;

        if (!m_oAiTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("AiTable load{0} fail!", file);
            return false;
        }

        // item/itemdecompose.txt is followed by the capitalised weapon files from the same folder.
        file = ResourceDirPath + "Tables/item/itemdecompose.txt" + postfixName;

        if (!m_oItemDecomposeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("ItemDecomposeTable load{0} fail!", file);
            return false;
        }

        // WeaponStar.txt then WeaponLevel.txt. WeaponModel, WeaponTransform and WeaponBuff load
        // later, with other files between them.
        file = ResourceDirPath + "Tables/item/WeaponStar.txt" + postfixName;

        if (!m_oWeaponStarTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WeaponStarTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/item/WeaponLevel.txt" + postfixName;

        if (!m_oWeaponLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WeaponLevelTable load{0} fail!", file);
            return false;
        }

        // FriendshipLevel.txt goes into its own field, m_oFriendshipLevelTable, long after
        // FriendshipSet.txt.
        file = ResourceDirPath + "Tables/FriendshipLevel.txt" + postfixName;

        if (!m_oFriendshipLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FriendshipLevelTable load{0} fail!", file);
            return false;
        }

        // Fashion.txt loads before FashionDefault.txt.
        file = ResourceDirPath + "Tables/item/Fashion.txt" + postfixName;

        if (!m_oFashionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FashionTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/item/FashionDefault.txt" + postfixName;

        if (!m_oFashionDefaultTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("FashionDefaultTable load{0} fail!", file);
            return false;
        }

        // WeaponModel.txt is separated from the earlier weapon files by the friendship and fashion
        // steps.
        file = ResourceDirPath + "Tables/item/WeaponModel.txt" + postfixName;

        if (!m_oWeaponModelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WeaponModelTable load{0} fail!", file);
            return false;
        }

        // GuildWarHeroRevive.txt is read from the guild folder, even though the GuildWar files
        // above come from war/.
        file = ResourceDirPath + "Tables/guild/GuildWarHeroRevive.txt" + postfixName;

        if (!m_oGuildWarHeroReviveTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable load{0} fail!", file);
            return false;
        }

        // WeaponTransform.txt then WeaponBuff.txt complete the weapon files.
        file = ResourceDirPath + "Tables/item/WeaponTransform.txt" + postfixName;

        if (!m_oWeaponTransformTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WeaponTransformTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/item/WeaponBuff.txt" + postfixName;

        if (!m_oWeaponBuffTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("WeaponBuffTable load{0} fail!", file);
            return false;
        }

        // PK2V2Buff.txt and PK2V2Hero.txt sit at the Tables root, while the PK2V2 hero group and
        // list files load later from pk2v2/.
        file = ResourceDirPath + "Tables/PK2V2Buff.txt" + postfixName;

        if (!m_oPK2V2BuffTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/PK2V2Hero.txt" + postfixName;

        if (!m_oPK2V2HeroTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HeroTable load{0} fail!", file);
            return false;
        }

        // pk2v2season.txt and pk2v2baobox.txt come from common/, after pk2v2scorelevel.txt.
        file = ResourceDirPath + "Tables/common/pk2v2season.txt" + postfixName;

        if (!m_oPK2V2SeasonTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2SeasonTable load{0} fail!", file);
            return false;
        }

        file = ResourceDirPath + "Tables/common/pk2v2baobox.txt" + postfixName;

        if (!m_oPK2V2BaoBoxTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2BaoBoxTable load{0} fail!", file);
            return false;
        }

        // The file elite/division.txt is loaded into m_oEliteMatchDivisionTable.
        // divisionreward.txt, below, feeds a separate field.
        file = ResourceDirPath + "Tables/elite/division.txt" + postfixName;

        if (!m_oEliteMatchDivisionTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchDivisionTable load{0} fail!", file);
            return false;
        }

        // elitematch.txt loads after division.txt and before the elite title, buff and reward
        // files.
        file = ResourceDirPath + "Tables/elite/elitematch.txt" + postfixName;

        if (!m_oEliteMatchTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchTable load{0} fail!", file);
            return false;
        }

        // elitetitle.txt then elitebuff.txt, both in the elite folder.
        file = ResourceDirPath + "Tables/elite/elitetitle.txt" + postfixName;

        if (!m_oEliteTitleTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("EliteTitleTable load{0} fail!", file);
            return false;
        }

		file = ResourceDirPath + "Tables/elite/elitebuff.txt" + postfixName;

		if (!m_oEliteBuffTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteBuffTable load{0} fail!", file);
			return false;
		}

		// Six elite-match reward files load in the order kill, damage, support, flower, match and
		// zone. A failure at any of them stops the rest.
		file = ResourceDirPath + "Tables/elite/elitematchkillreward.txt" + postfixName;

		if (!m_oEliteMatchKillReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchKillReward load{0} fail!", file);
			return false;
		}

		// elitematchdamagereward.txt is the second of the elite-match reward files.
		file = ResourceDirPath + "Tables/elite/elitematchdamagereward.txt" + postfixName;

		if (!m_oEliteMatchDamageReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward load{0} fail!", file);
			return false;
		}

		// elitematchsupportreward.txt sits between the damage and flower reward files.
		file = ResourceDirPath + "Tables/elite/elitematchsupportreward.txt" + postfixName;

		if (!m_oEliteMatchSupportReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchSupportReward load{0} fail!", file);
			return false;
		}

		// elitematchflowerreward.txt feeds m_oEliteMatchFlowerReward. That field and the label
		// have no Table suffix.
		file = ResourceDirPath + "Tables/elite/elitematchflowerreward.txt" + postfixName;

		if (!m_oEliteMatchFlowerReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward load{0} fail!", file);
			return false;
		}

		// elitematchreward.txt loads after the four reward files whose names it shares.
		file = ResourceDirPath + "Tables/elite/elitematchreward.txt" + postfixName;

		if (!m_oEliteMatchReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchReward load{0} fail!", file);
			return false;
		}

		// elitematchzonereward.txt is the last elite-match reward file.
		file = ResourceDirPath + "Tables/elite/elitematchzonereward.txt" + postfixName;

		if (!m_oEliteMatchZoneReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchZoneReward load{0} fail!", file);
			return false;
		}

		// divisionreward.txt loads into m_oDivisionReward, well after division.txt.
		file = ResourceDirPath + "Tables/elite/divisionreward.txt" + postfixName;

		if (!m_oDivisionReward.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("DivisionReward load{0} fail!", file);
			return false;
		}

        // PK2V2HotHero.txt is another root-level PK2V2 file, separate from PK2V2Hero.txt.
        file = ResourceDirPath + "Tables/PK2V2HotHero.txt" + postfixName;

        if (!m_oPK2V2HotHeroTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("PK2V2HotHeroTable load{0} fail!", file);
            return false;
        }

        // AcupointUnlock.txt sits at the root, just before the gemstone files from the item
        // folder.
        file = ResourceDirPath + "Tables/AcupointUnlock.txt" + postfixName;

        if (!m_oAcupointUnlockTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("AcupointUnlockTable load{0} fail!", file);
            return false;
        }

        // The gemstone files load in the order Gemstone, TreasureToGem, GemstoneHero,
        // GemstoneIndex, GemstoneHeroTag, gemstonedecompose.
        file = ResourceDirPath + "Tables/item/Gemstone.txt" + postfixName;

        if (!m_oGemstoneTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneTable load{0} fail!", file);
            return false;
        }

        // TreasureToGem.txt loads between Gemstone.txt and GemstoneHero.txt.
        file = ResourceDirPath + "Tables/item/TreasureToGem.txt" + postfixName;

        if (!m_oTreasureToGemTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("TreasureToGemTable load{0} fail!", file);
            return false;
        }

        // GemstoneHero.txt precedes GemstoneIndex.txt and GemstoneHeroTag.txt.
        file = ResourceDirPath + "Tables/item/GemstoneHero.txt" + postfixName;

        if (!m_oGemstoneHeroTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable load{0} fail!", file);
            return false;
        }

        // GemstoneIndex.txt is capitalised, like the other gemstone files except
        // gemstonedecompose.txt.
        file = ResourceDirPath + "Tables/item/GemstoneIndex.txt" + postfixName;

        if (!m_oGemstoneIndexTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneIndexTable load{0} fail!", file);
            return false;
        }

        // GemstoneHeroTag.txt loads after GemstoneHero.txt. A failure here leaves
        // gemstonedecompose.txt unread.
        file = ResourceDirPath + "Tables/item/GemstoneHeroTag.txt" + postfixName;

        if (!m_oGemstoneHeroTagTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneHeroTagTable load{0} fail!", file);
            return false;
        }

        // gemstonedecompose.txt is lower case, unlike the other gemstone files, and must keep that
        // case.
        file = ResourceDirPath + "Tables/item/gemstonedecompose.txt" + postfixName;

        if (!m_oGemstoneDecomposeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GemstoneDecomposeTable load{0} fail!", file);
            return false;
        }

        // MingRenTangReward.txt is a common-folder file, loaded just before the champion folder.
        file = ResourceDirPath + "Tables/common/MingRenTangReward.txt" + postfixName;

        if (!m_oMingRenTangRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("MingRenTangRewardTable load{0} fail!", file);
            return false;
        }

		// The four champion-folder files load in the order ChampionReward, MatchName,
		// ChampionZone, ChampionHero.
		file = ResourceDirPath + "Tables/champion/ChampionReward.txt" + postfixName;

		if (!m_oChampionRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("ChampionRewardTable load{0} fail!", file);
			return false;
		}

		// The file MatchName.txt is loaded into m_oMatchNameTable, with the log label
		// MatchNameTable.
		file = ResourceDirPath + "Tables/champion/MatchName.txt" + postfixName;

		if (!m_oMatchNameTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("MatchNameTable load{0} fail!", file);
			return false;
		}

		// ChampionZone.txt sits between MatchName.txt and ChampionHero.txt.
		file = ResourceDirPath + "Tables/champion/ChampionZone.txt" + postfixName;

		if (!m_oChampionZoneTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("ChampionZoneTable load{0} fail!", file);
			return false;
		}

		// ChampionHero.txt completes the champion folder before the godcast files.
		file = ResourceDirPath + "Tables/champion/ChampionHero.txt" + postfixName;

		if (!m_oChampionHeroTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("ChampionHeroTable load{0} fail!", file);
			return false;
		}

		// The three godcast files load from item/ in the order level, attr, blessitem.
		file = ResourceDirPath + "Tables/item/godcastlevel.txt" + postfixName;

		if (!m_oGodcastLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("GodcastLevelTable load{0} fail!", file);
			return false;
		}

		// godcastattr.txt loads after godcastlevel.txt. A failure here leaves godcastblessitem.txt
		// unread.
		file = ResourceDirPath + "Tables/item/godcastattr.txt" + postfixName;

		if (!m_oGodcastAttrTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("GodcastAttrTable load{0} fail!", file);
			return false;
		}

        // godcastblessitem.txt is the last godcast file.
        file = ResourceDirPath + "Tables/item/godcastblessitem.txt" + postfixName;

        if (!m_oGodcastBlessItemTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
        {
            CLogProcessor.Instance().LOG_CRI("GodcastBlessItemTable load{0} fail!", file);
            return false;
        }

		// PK2V2HeroGroup.txt and PK2V2HeroList.txt come from the pk2v2 folder, unlike the
		// root-level PK2V2 files above.
		file = ResourceDirPath + "Tables/pk2v2/PK2V2HeroGroup.txt" + postfixName;

		if (!m_oPK2V2HeroGroupTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2HeroGroupTable load{0} fail!", file);
			return false;
		}

		// PK2V2HeroList.txt loads after PK2V2HeroGroup.txt.
		file = ResourceDirPath + "Tables/pk2v2/PK2V2HeroList.txt" + postfixName;

		if (!m_oPK2V2HeroListTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2HeroListTable load{0} fail!", file);
			return false;
		}

		// The neidan files load from common/ in the order level, genarate, task, vein, hole,
		// refinecost, materials.
		file = ResourceDirPath + "Tables/common/neidanlevel.txt" + postfixName;

		if (!m_oNeidanLevelTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanLevelTable load{0} fail!", file);
			return false;
		}

		// The literal is neidangenarate.txt and the field is m_oNeidanGenarateTable. Both are
		// spelled this way and must match the file on disk.
		file = ResourceDirPath + "Tables/common/neidangenarate.txt" + postfixName;

		if (!m_oNeidanGenarateTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanGenarateTable load{0} fail!", file);
			return false;
		}

		// neidantask.txt is a common-folder file, separate from the task-folder files loaded
		// earlier.
		file = ResourceDirPath + "Tables/common/neidantask.txt" + postfixName;

		if (!m_oNeidanTaskTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanTaskTable load{0} fail!", file);
			return false;
		}

		// neidanvein.txt then neidanhole.txt continue the neidan run.
		file = ResourceDirPath + "Tables/common/neidanvein.txt" + postfixName;

		if (!m_oNeidanVeinTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanVeinTable load{0} fail!", file);
			return false;
		}

		file = ResourceDirPath + "Tables/common/neidanhole.txt" + postfixName;

		if (!m_oNeidanHoleTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanHoleTable load{0} fail!", file);
			return false;
		}

		// neidanrefinecost.txt loads just before neidanmaterials.txt.
		file = ResourceDirPath + "Tables/common/neidanrefinecost.txt" + postfixName;

		if (!m_oNeidanRefineCostTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanRefineCostTable load{0} fail!", file);
			return false;
		}

		// neidanmaterials.txt is the last neidan file.
		file = ResourceDirPath + "Tables/common/neidanmaterials.txt" + postfixName;

		if (!m_oNeidanMaterialsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable load{0} fail!", file);
			return false;
		}

		// breakthrough.txt in common/ loads before the crazyopenbox files.
		file = ResourceDirPath + "Tables/common/breakthrough.txt" + postfixName;

		if (!m_oBreakThroughTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("BreakThroughTable load{0} fail!", file);
			return false;
		}

		// The crazyopenbox files load in the order dailyrankreward, globalreward, crazyopenbox,
		// then crazyopenboxtime after the CampWar step.
		file = ResourceDirPath + "Tables/common/crazyopenboxdailyrankreward.txt" + postfixName;

		if (!m_oCrazyOpenBoxDailyRankRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxDailyRankRewardTable load{0} fail!", file);
			return false;
		}

		// crazyopenboxglobalreward.txt loads before the base crazyopenbox.txt.
		file = ResourceDirPath + "Tables/common/crazyopenboxglobalreward.txt" + postfixName;

		if (!m_oCrazyOpenBoxGlobalRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxGlobalRewardTable load{0} fail!", file);
			return false;
		}

		// The base crazyopenbox.txt loads only after its two reward files.
		file = ResourceDirPath + "Tables/common/crazyopenbox.txt" + postfixName;

		if (!m_oCrazyOpenBoxTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable load{0} fail!", file);
			return false;
		}

		// camp/CampWar.txt is loaded between two crazyopenbox files. Its rank reward file loads a
		// few steps later.
		file = ResourceDirPath + "Tables/camp/CampWar.txt" + postfixName;

		if (!m_oCampWarTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CampWarTable load{0} fail!", file);
			return false;
		}

		// crazyopenboxtime.txt is the last crazyopenbox file, loaded after CampWar.txt.
		file = ResourceDirPath + "Tables/common/crazyopenboxtime.txt" + postfixName;

		if (!m_oCrazyOpenBoxTimeTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTimeTable load{0} fail!", file);
			return false;
		}
			
		// dailypayreward.txt is a common-folder file, loaded between the CampWar file and its rank
		// reward file.
		file = ResourceDirPath + "Tables/common/dailypayreward.txt" + postfixName;

		if (!m_oDailyPayRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("DailyPayRewardTable load{0} fail!", file);
			return false;
		}

		// The field and log label are both spelled CampWarRankRewadTable, so a search for the
		// logged label leads to this step and to the file CampWarRankReward.txt.
		file = ResourceDirPath + "Tables/camp/CampWarRankReward.txt" + postfixName;

		if (!m_oCampWarRankRewadTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable load{0} fail!", file);
			return false;
		}

		// ChargeRankReward.txt comes from common/, not from the charge folder used by the charge
		// files above.
		file = ResourceDirPath + "Tables/common/ChargeRankReward.txt" + postfixName;

		if (!m_oChargeRankRewardTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable load{0} fail!", file);
			return false;
		}

		// collaterals.txt is the final table. If it fails, every earlier table is already loaded
		// but Init still returns false.
		file = ResourceDirPath + "Tables/collaterals.txt" + postfixName;

		if (!m_oCollateralsTable.Load(this, m_pFileReader, file, bRealLoad, bIsTabFile))
		{
			CLogProcessor.Instance().LOG_CRI("CollateralsTable load{0} fail!", file);
			return false;
		}

		// Reached only after every Load above returned true, so true here means every table field
		// was loaded from its file.
		return true;
    }
}
