/*
 * Enumerates the message kinds passed around the core, grouped by blank lines into skill, unit,
 * hero growth, task, campaign, mail, shop, social, guild, buff and scene groups. Values are
 * implicit, so each kind's number is its position: SkillBegin is 0, SkillEnd 1, SkillHit 2.
 * MessageTypeCount comes last and equals the number of kinds above it, so it can bound a loop or
 * size a table indexed by kind.
 */
namespace core.message
{
	public enum MessageType
	{
		SkillBegin,             // 认为在使用技能
		SkillEnd,               // 认为不再使用技能
		SkillHit,               // 技能击中目标
		SkillHurt,              // 技能伤害
		ScaleSkillTime,			// 技能减速

		SkillStateChanged,		// 技能状态变化
		SkillHeal,				// 技能治疗
		SkillDash,				// 技能闪现
		SkillHitBack,			// 技能击退
		SkillHitFly,			// 技能击飞
		SkillCharge,			// 技能冲锋
		SkillDown,				// 技能下落
		SkillFloat,				// 技能浮空
		SkillForward,			// 技能进场
		SkillSectionEnd,		// 技能节段结束

		/// <summary>
		/// The casting kinds that follow are separate values from the skill-use kinds above, so a
		/// handler for SkillBegin does not receive SkillCastingBegin.
		/// </summary>
		SkillHitCombo,			//技能命中目标后Combo增加
		SkillCastingBegin,      // 吟唱开始
		SkillCastingEnd,        // 吟唱结束
		SkillCastingCancelled,  // 吟唱被取消
		SkillCastingInterrupted,// 吟唱被中断

		SkillAbsort,			// 吸收伤害
		SkillInvincible,		// 技能无敌(不知道说什么好了）

		MapSkill,
		UnmapSkill,

		AttributeChanged,       // 属性改变
		UnitDied,               // 某对象死亡
		KillUnit,				// 杀死某对象

		SyncUnitInfo,

		FlyingBody,

		CutScene,

		Chat,

		ChangeHeroCDStart,
		LearnKungfu,
		KungfuLevelup,
		KungfuCompound,
		HeroLevelup,
		EquipLevelup,
		EquipRefining,
		SuitAttrChanged,
		HeroEvolution,
		SkillLevelup,
		SkillPointChanged,
		BuySkillPoint,
		HeroCalling,
		MeridianUp,
		Enchant,

		TaskList,
		TaskStateChange,
		TaskDataChange,
		TaskDrawPrizeResult,

		SuccessCampaign,
		FailCampaign,

		FinishRoomSceneGroup,
		FinishRoomSceneRegion,

		PlayerOperate,

		HeroChange,

		BuyTiLiResult,

		AddMail,
		GetMailAttachment,
		ReadMail,
		DeleteMail,

		UpdateShopGoods,
		RefreshShopGoods,
		BuyShopGoodsResult,

		ShopListChange,

		RenameAccount,
		SetHeadImageID,
		SetSex,

		DianJinResult,

		SaoDangResult,

		SceneTimeout,
		FinishScene,

		OpenBoxBoxResult,

		AccountGuildContributionChange,
		GetRankList,
		GetTheFirstRank,
		GetRankInfo,

		ChatMsgComing,
		ChatMsgComing2,
		ChannelBlockInfoUpdate,
		SystemMsgComing,
		AiText,

		Lottery,

		BuyArenaFightTimes,
		ResetArenaFightCD,
		GetArenaMatchInfo,
		UpdateArenaBattleInfo,
		SetArenaTeam,

		BuyZhengBaTimes,
		AttackBoss,
		GetZhengBaInfo,
		KillBossAddTimes,

		FriendListUpdate,
		FriendApplierUpdate,
		BlackAccountListUpdate,
		RecommandedFriendsUpdate,
		AfterApplyForFriend,
		AfterAckFriendApplication,
		AfterAddBlackList,
		AppliedForFriendMessage,
		RemoveFriendReturn,

		MyGuildDataUpdated,
		GuildListForApplyUpdated,
		GuildMsgListUpdated,
		GuildApplierListUpdated,
		ApplyForGuildFinish,
		GuildForApplyByNameReturn,
		CreateGuildReturn,
		ApplyForGuildReturn,
		ProcessApplicationForGuildReturn,
		KickoutGuildMemberReturn,
		LeaveGuildReturn,
		ChangeGuildMemberTitleReturn,
		TransferGuildLeaderReturn,
		DismissGuildReturn,
		ChangeGuildNoticeReturn,
		ChangeGuildSettingReturn,
		RedPacketUpdate,
		RedPacketCountChange,
		GuildWarInfo,

		PriorHero,

		StatusChanged,
		BuffStart,
		BuffStop,
		BuffDOT,
		BuffImmunize,
		BuffReset,

		ScaleUnit,

		NextRegion,
		NextGroup,

		ChangeEnChou,
		NewNpcWave,
		SaoDangEnChou,
		GroupClear,

		OnCanMove,

		EnterTaoHua,
		RefreshTaoHua,
		CheckBaoBox,
		CheckBigBaoBox,
		AfterOpenHigh,

		UnitRigid,

		ChangeFraction,

		LevelGoodsBought,
		ShenLevelGoodsBought,

		CollateralsUp,
		CollateralsExchange,

		PrintErrCode,

		ClientPause,

		/// <summary>
		/// Inserting a kind anywhere other than just above this marker shifts the number of every
		/// later kind as well as this count.
		/// </summary>
		MessageTypeCount,
	}
}
