/*
 * Holds one character's summary record as a flat set of public fields and moves it between memory,
 * a binary stream and readable text. The constructor allocates every nested object and collection
 * once. Clear resets the scalars and empties those same objects in place, and UnMarshal fills them
 * in place, so their references never change after construction. Marshal and UnMarshal walk the
 * fields in one shared fixed order, and that order is the whole byte layout. Clone depends on that
 * agreement: it encodes into a fresh stream and decodes into a new instance from CreateData, while
 * MarshalString emits only a subset of the fields as name = value text.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

//--- 角色摘要
public class AccountSummaryInfo : CData {
	//--- 存盘序列号
	public UInt64 m_qwSaveSeq;
	//--- 昵称
	public string m_strName;
	//--- 创建角色时间
	public UInt32 m_dwCreateTime;
	//--- 登录时间(未登录时是上次登录的时间, 登录后是本次登录的时间)
	public UInt32 m_dwLoginTime;
	//--- 是否已经打过角色退出的角色时间
	public bool m_bHasPrintLogoutLog;
	//--- 上次退出时间
	public UInt32 m_dwLastLogoutTime;
	//--- 上次保存时间
	public UInt32 m_dwLastSaveTime;
	//--- 上次离开帮会时间
	public UInt32 m_dwLastLeaveGuildTime;
	//--- 唯一ID
	public string m_strUniqueID;
	//--- 原始区ID
	public UInt16 m_wSrcZoneID;
	//--- 出生区ID
	public UInt16 m_wBirthZoneID;
	//--- 头像ID
	public UInt32 m_dwHeadImageID;
	//--- 性别
	public ESex m_eSex;
	//--- 角色等级
	public UInt16 m_wLevel;
	//--- 角色经验
	public UInt32 m_dwExp;
	//--- 更新数值经验的时间
	public UInt32 m_dwUpdateExpTime;
	//--- 元宝
	public YuanBao m_oYuanBao;
	//--- 铜钱
	public UInt64 m_qwGold;

	//--- 初始战斗力
	public UInt32 m_dwFightingGrade;
	//--- 竞技场战斗力
	public UInt32 m_dwArenaFightingGrade;
	//--- 更新战斗力时间
	public UInt32 m_dwUpdateFightingGradeTime;
    //--- 老的VIP等级，随着TotalVipChargeRmb改变而修改，不要轻易设置，而且设置值也不一定立刻生效，需要达到实际值
    public Byte m_btVipLevel;
    //--- 上次用的VIP等级，用于显示给别人看
    public Byte m_btLastVipLevel;

	//--- 新手引导
	public TutorialProgressInfo m_oTutorialInfo;
	//--- 角色GM
	public AccountGMInfo m_oAccountGMInfo;
	//--- 角色登录信息
	public LoginInfo m_oLoginInfo;
	//--- 开启包含的新功能索引
	public OBBENOR.SortedSet<EOpenFeature> m_oOpenFeature;
	//--- 上次升级时间
	public UInt32 m_dwLastLevelUpTime;
	//--- 在线总时间
	public UInt32 m_dwOnlineTime;
	//--- 是否需要重新初始化
	public bool m_bIsNeedReInit;
	//--- 过去爬塔星数，已从白金塔暂时更名为爬塔
	public UInt32 m_dwHundredsTowersStars;
	//--- 更新获取爬塔星数时间
	public UInt32 m_dwHundredsTowersStarsTime;

	//--- 距离创建日的天数
	public UInt32 m_dwAbsoluteDayFromCreate;
	//--- 使用了的补充体力
	public UInt32 m_dwAddChargeTiLi;
	//--- 上次体力更新的时间
	public UInt32 m_dwLastChargeTiliTime;

	//--- 自定义变量
	public SortedDictionary<string, string> m_oCustomVariable;

	/// <summary>
	/// Has no description of its own. It is zeroed, cleared, encoded and decoded like the other
	/// counters, sits between m_oCustomVariable and m_dwDefendHeroID in the stream order, and is
	/// not part of the MarshalString text.
	/// </summary>
	public UInt32 m_dwTotalEnemyHead;
	//--- 天梯/修真界第一人其中一个防守Hero的ID
	public UInt32 m_dwDefendHeroID;

	//--- 天梯信息
	public TianTiInfo m_oTianTiInfo;
	//--- 是否为GM账号
	public bool m_bIsGMAccount;
	//--- 因离线时间造成的没有补上的体力，保存在summary中以防止DataWorker丢失消息时玩家体力损失
	public UInt16 m_wLogoutLeftTiLi;
	//--- 隐藏Vip标志
	public bool m_bHideVip;
	//--- 优先取消领取帮派守卫开服奖励的WEEKDAY (0-6)
	public SByte m_cDefendKaiFengNormalRewardWeekDay;
	//--- 优先取消领取帮派守卫开服每日奖励的WEEKDAY (0-6)
	public SByte m_cDefendKaiFengSpecialRewardWeekDay;
	//--- 优先取消领取帮派守卫开服每日奖励
	public bool m_bGotDefendKaiFengSpecialReward;
	//--- 帮派守卫开服奖励的帮派，重新加入其他帮派时取消该帮派的奖励
	public UInt64 m_qwDefendKaiFengGuildID;
	//--- 重置帮派守卫开服活动相关数据的时间
	public UInt32 m_dwDefendKaiFengResetMonday;
	//--- 是否领过帮派守卫开服常规奖励
	public bool m_bGotDefendKaiFengNormalReward;
	//--- 是否领过帮派守卫开服终结奖励
	public bool m_bGotDefendKaiFengFinalReward;
	//--- 贡献备份，仅用于其他地方，不做其他用途
	public UInt32 m_dwBackupGuildContribution;
	//--- 保险保证金是否返回到元宝
	public bool m_bIsReturnYuanBao;
	//--- 今日退出过公会
	public bool m_bLeaveGuildToday;
	//--- 充值金额，外部渠道的充值金额
	public UInt64 m_qwExteralVipChargeRmb;

	//--- 可领的附加公会贡献次数
	public Byte m_btAvailableExtraGuildContributionCount;
	//--- 已领到取的附加公会贡献次数
	public Byte m_btGotExtraGuildContributionCount;
	//--- 3v3信息
	public PK3V3Info m_oPK3V3Info;
	//--- 使用红包 给予方次数
	public UInt32 m_dwGiveRedPacket;
	//--- 使用红包 领取方次数
	public UInt32 m_dwGrabRedPacket;
	//--- 神将的heroId
	public UInt32 m_dwPK3V3HeroID;

	//--- 头像框信息
	public HeadFrameInfo m_oHeadFrameInfo;
	//--- 神阶
	public UInt16 m_wShenLevel;
	//--- 神阶经验
	public UInt32 m_dwShenExp;
	//--- 可绑定充值额度
	public UInt64 m_qwSubChargeFen;
	//--- 精英赛先知信息
	public AccountEliteMatchInfo m_oEliteMatchInfo;

	//--- 月卡信息
	public SortedDictionary<UInt16, UInt16> m_oMoneyGift;
	//--- 上次重置月卡的时间
	public UInt32 m_dwMoneyGiftResetTime;

	//--- 上次升阶时间
	public UInt32 m_dwLastShenLevelUpTime;

	//--- 军衔
	public UInt16 m_wMilitaryLevel;
	//--- 军衔经验
	public UInt32 m_dwMilitaryExp;


	//--- 横版战2V2, 竞技2V2的heroId的list
	public List<UInt16> m_oVecPK2V2HeroID;

	//--- 天梯放置防守的英雄ID
	public List<UInt32> m_oVecTianTiHeroID;

	//-----------------------------------------------------------------------


	public AccountSummaryInfo() {
		// Gives each field its start value and creates every nested object and collection. These
		// are the only allocations for them, because Clear and UnMarshal work on the existing
		// instances. A reference field added without an allocation here would be null when
		// UnMarshal tries to fill it.
		m_qwSaveSeq = 0;
		m_strName = "";
		m_dwCreateTime = 0;
		m_dwLoginTime = 0;
		m_bHasPrintLogoutLog = false;
		m_dwLastLogoutTime = 0;
		m_dwLastSaveTime = 0;
		m_dwLastLeaveGuildTime = 0;
		m_strUniqueID = "";
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_dwHeadImageID = 0;
		// ESEX_INVALIDE is the unset value, and Clear restores it too, so a summary that was never
		// decoded carries no real sex value.
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
		m_dwExp = 0;
		m_dwUpdateExpTime = 0;
		m_oYuanBao = new YuanBao();
		m_qwGold = 0;
		m_dwFightingGrade = 0;
		m_dwArenaFightingGrade = 0;
		m_dwUpdateFightingGradeTime = 0;
        m_btVipLevel = 0;
        m_btLastVipLevel = 0;
		m_oTutorialInfo = new TutorialProgressInfo();
		m_oAccountGMInfo = new AccountGMInfo();
		m_oLoginInfo = new LoginInfo();
		// The namespace prefix selects the OBBENOR set, because the using directives also bring
		// System.Collections.Generic, which has its own SortedSet, into scope.
		m_oOpenFeature = new OBBENOR.SortedSet<EOpenFeature>();
		m_dwLastLevelUpTime = 0;
		m_dwOnlineTime = 0;
		m_bIsNeedReInit = false;
		m_dwHundredsTowersStars = 0;
		m_dwHundredsTowersStarsTime = 0;
		m_dwAbsoluteDayFromCreate = 0;
		m_dwAddChargeTiLi = 0;
		m_dwLastChargeTiliTime = 0;
		m_oCustomVariable = new SortedDictionary<string, string>();
		m_dwTotalEnemyHead = 0;
		m_dwDefendHeroID = 0;
		m_oTianTiInfo = new TianTiInfo();
		m_bIsGMAccount = false;
		m_wLogoutLeftTiLi = 0;
		m_bHideVip = false;
		m_cDefendKaiFengNormalRewardWeekDay = 0;
		m_cDefendKaiFengSpecialRewardWeekDay = 0;
		m_bGotDefendKaiFengSpecialReward = false;
		m_qwDefendKaiFengGuildID = 0;
		m_dwDefendKaiFengResetMonday = 0;
		m_bGotDefendKaiFengNormalReward = false;
		m_bGotDefendKaiFengFinalReward = false;
		m_dwBackupGuildContribution = 0;
		m_bIsReturnYuanBao = false;
		m_bLeaveGuildToday = false;
		m_qwExteralVipChargeRmb = 0;
		m_btAvailableExtraGuildContributionCount = 0;
		m_btGotExtraGuildContributionCount = 0;
		m_oPK3V3Info = new PK3V3Info();
		m_dwGiveRedPacket = 0;
		m_dwGrabRedPacket = 0;
		m_dwPK3V3HeroID = 0;
		m_oHeadFrameInfo = new HeadFrameInfo();
		m_wShenLevel = 0;
		m_dwShenExp = 0;
		m_qwSubChargeFen = 0;
		m_oEliteMatchInfo = new AccountEliteMatchInfo();
		m_oMoneyGift = new SortedDictionary<UInt16, UInt16>();
		m_dwMoneyGiftResetTime = 0;
		m_dwLastShenLevelUpTime = 0;
		m_wMilitaryLevel = 0;
		m_dwMilitaryExp = 0;
		// Both hero ID lists start empty rather than null, so Marshal, UnMarshal and MarshalString
		// always receive an existing list.
		m_oVecPK2V2HeroID = new List<UInt16>();
		m_oVecTianTiHeroID = new List<UInt32>();
	}

	//--- 清除
	public override void Clear() {
		// Returns the object to the constructor's state without new allocations. Scalars get the
		// same start values, and each nested object or collection is emptied through its own
		// Clear. Code holding a reference to, for example, m_oLoginInfo therefore keeps a valid
		// object that now reads as reset. A field added to the class needs a matching line here as
		// well as in the constructor, Marshal and UnMarshal.
		m_qwSaveSeq = 0;
		m_strName = "";
		m_dwCreateTime = 0;
		m_dwLoginTime = 0;
		m_bHasPrintLogoutLog = false;
		m_dwLastLogoutTime = 0;
		m_dwLastSaveTime = 0;
		m_dwLastLeaveGuildTime = 0;
		m_strUniqueID = "";
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_dwHeadImageID = 0;
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
		m_dwExp = 0;
		m_dwUpdateExpTime = 0;
		// Emptied in place rather than replaced, so it stays the instance the constructor created.
		m_oYuanBao.Clear();
		m_qwGold = 0;
		m_dwFightingGrade = 0;
		m_dwArenaFightingGrade = 0;
		m_dwUpdateFightingGradeTime = 0;
        m_btVipLevel = 0;
        m_btLastVipLevel = 0;
		m_oTutorialInfo.Clear();
		m_oAccountGMInfo.Clear();
		m_oLoginInfo.Clear();
		m_oOpenFeature.Clear();
		m_dwLastLevelUpTime = 0;
		m_dwOnlineTime = 0;
		m_bIsNeedReInit = false;
		m_dwHundredsTowersStars = 0;
		m_dwHundredsTowersStarsTime = 0;
		m_dwAbsoluteDayFromCreate = 0;
		m_dwAddChargeTiLi = 0;
		m_dwLastChargeTiliTime = 0;
		m_oCustomVariable.Clear();
		m_dwTotalEnemyHead = 0;
		m_dwDefendHeroID = 0;
		m_oTianTiInfo.Clear();
		m_bIsGMAccount = false;
		m_wLogoutLeftTiLi = 0;
		m_bHideVip = false;
		m_cDefendKaiFengNormalRewardWeekDay = 0;
		m_cDefendKaiFengSpecialRewardWeekDay = 0;
		m_bGotDefendKaiFengSpecialReward = false;
		m_qwDefendKaiFengGuildID = 0;
		m_dwDefendKaiFengResetMonday = 0;
		m_bGotDefendKaiFengNormalReward = false;
		m_bGotDefendKaiFengFinalReward = false;
		m_dwBackupGuildContribution = 0;
		m_bIsReturnYuanBao = false;
		m_bLeaveGuildToday = false;
		m_qwExteralVipChargeRmb = 0;
		m_btAvailableExtraGuildContributionCount = 0;
		m_btGotExtraGuildContributionCount = 0;
		m_oPK3V3Info.Clear();
		m_dwGiveRedPacket = 0;
		m_dwGrabRedPacket = 0;
		m_dwPK3V3HeroID = 0;
		m_oHeadFrameInfo.Clear();
		m_wShenLevel = 0;
		m_dwShenExp = 0;
		m_qwSubChargeFen = 0;
		m_oEliteMatchInfo.Clear();
		m_oMoneyGift.Clear();
		m_dwMoneyGiftResetTime = 0;
		m_dwLastShenLevelUpTime = 0;
		m_wMilitaryLevel = 0;
		m_dwMilitaryExp = 0;
		m_oVecPK2V2HeroID.Clear();
		m_oVecTianTiHeroID.Clear();
	}

	//--- 创建一个新实例
	public override CData CreateData() {
		// Supplies the blank target that Clone decodes into; its nested objects are freshly
		// constructed, so nothing is shared with the source.
		return new AccountSummaryInfo();
	}

	//--- 拷贝
	public override CData Clone() {
		// Copies by a round trip through bytes: a fresh stream, the source encoded into it, then
		// decoded into the new instance. The copy is as deep as the encoding because the target
		// owns its own nested objects. It is correct only while Marshal and UnMarshal list the
		// same fields in the same order.
		COctetsStream os = new COctetsStream();
		CData d = CreateData();
		os.Marshal(this);
		os.UnMarshal(d);
		return d;
	}

	//--- 编码
	public override IOctetsStream Marshal(IOctetsStream os) {
		// The cast requires the concrete COctetsStream; any other IOctetsStream implementation
		// makes it throw InvalidCastException before anything is written.
		COctetsStream so = (COctetsStream)(os);
		// From here the sequence of writes is the binary layout. UnMarshal must read the same
		// fields, with the same types, in the same order. Moving, removing or retyping a field
		// here alone makes every later field decode from the wrong bytes.
		so.Marshal(m_qwSaveSeq);
		so.Marshal(m_strName);
		so.Marshal(m_dwCreateTime);
		so.Marshal(m_dwLoginTime);
		so.Marshal(m_bHasPrintLogoutLog);
		so.Marshal(m_dwLastLogoutTime);
		so.Marshal(m_dwLastSaveTime);
		so.Marshal(m_dwLastLeaveGuildTime);
		so.Marshal(m_strUniqueID);
		so.Marshal(m_wSrcZoneID);
		so.Marshal(m_wBirthZoneID);
		so.Marshal(m_dwHeadImageID);
		so.Marshal(m_eSex);
		so.Marshal(m_wLevel);
		so.Marshal(m_dwExp);
		so.Marshal(m_dwUpdateExpTime);
		// Nested objects such as m_oYuanBao are written inline at this point in the sequence, so
		// their own encoding becomes part of this record's layout.
		so.Marshal(m_oYuanBao);
		so.Marshal(m_qwGold);
		so.Marshal(m_dwFightingGrade);
		so.Marshal(m_dwArenaFightingGrade);
		so.Marshal(m_dwUpdateFightingGradeTime);
		so.Marshal(m_btVipLevel);
		so.Marshal(m_btLastVipLevel);
		so.Marshal(m_oTutorialInfo);
		so.Marshal(m_oAccountGMInfo);
		so.Marshal(m_oLoginInfo);
		// The feature set, like the maps and lists further down, is written at this position
		// through the stream's overload for that collection type.
		so.Marshal(m_oOpenFeature);
		so.Marshal(m_dwLastLevelUpTime);
		so.Marshal(m_dwOnlineTime);
		so.Marshal(m_bIsNeedReInit);
		so.Marshal(m_dwHundredsTowersStars);
		so.Marshal(m_dwHundredsTowersStarsTime);
		so.Marshal(m_dwAbsoluteDayFromCreate);
		so.Marshal(m_dwAddChargeTiLi);
		so.Marshal(m_dwLastChargeTiliTime);
		so.Marshal(m_oCustomVariable);
		so.Marshal(m_dwTotalEnemyHead);
		so.Marshal(m_dwDefendHeroID);
		so.Marshal(m_oTianTiInfo);
		so.Marshal(m_bIsGMAccount);
		so.Marshal(m_wLogoutLeftTiLi);
		so.Marshal(m_bHideVip);
		so.Marshal(m_cDefendKaiFengNormalRewardWeekDay);
		so.Marshal(m_cDefendKaiFengSpecialRewardWeekDay);
		so.Marshal(m_bGotDefendKaiFengSpecialReward);
		so.Marshal(m_qwDefendKaiFengGuildID);
		so.Marshal(m_dwDefendKaiFengResetMonday);
		so.Marshal(m_bGotDefendKaiFengNormalReward);
		so.Marshal(m_bGotDefendKaiFengFinalReward);
		so.Marshal(m_dwBackupGuildContribution);
		so.Marshal(m_bIsReturnYuanBao);
		so.Marshal(m_bLeaveGuildToday);
		so.Marshal(m_qwExteralVipChargeRmb);
		so.Marshal(m_btAvailableExtraGuildContributionCount);
		so.Marshal(m_btGotExtraGuildContributionCount);
		so.Marshal(m_oPK3V3Info);
		so.Marshal(m_dwGiveRedPacket);
		so.Marshal(m_dwGrabRedPacket);
		so.Marshal(m_dwPK3V3HeroID);
		so.Marshal(m_oHeadFrameInfo);
		so.Marshal(m_wShenLevel);
		so.Marshal(m_dwShenExp);
		so.Marshal(m_qwSubChargeFen);
		so.Marshal(m_oEliteMatchInfo);
		so.Marshal(m_oMoneyGift);
		so.Marshal(m_dwMoneyGiftResetTime);
		so.Marshal(m_dwLastShenLevelUpTime);
		so.Marshal(m_wMilitaryLevel);
		so.Marshal(m_dwMilitaryExp);
		so.Marshal(m_oVecPK2V2HeroID);
		// This is the last write. Adding a field after this line leaves the positions of all
		// earlier fields unchanged, while inserting one in the middle shifts everything after it.
		so.Marshal(m_oVecTianTiHeroID);
		// Returns the same stream that was passed in, not the cast copy, so callers can chain
		// further writes.
		return os;
	}

	//--- 解码
	public override IOctetsStream UnMarshal(IOctetsStream os) {
		// Reads fields back in exactly Marshal's order and overwrites this instance in place.
		// Value fields go by ref, while nested objects and collections are passed as the existing
		// instances to be filled, which is why the constructor must have created them.
		COctetsStream so = (COctetsStream)(os);
		// The first value read must be the save sequence, matching the first write in Marshal.
		so.UnMarshal(ref m_qwSaveSeq);
		so.UnMarshal(ref m_strName);
		so.UnMarshal(ref m_dwCreateTime);
		so.UnMarshal(ref m_dwLoginTime);
		so.UnMarshal(ref m_bHasPrintLogoutLog);
		so.UnMarshal(ref m_dwLastLogoutTime);
		so.UnMarshal(ref m_dwLastSaveTime);
		so.UnMarshal(ref m_dwLastLeaveGuildTime);
		so.UnMarshal(ref m_strUniqueID);
		so.UnMarshal(ref m_wSrcZoneID);
		so.UnMarshal(ref m_wBirthZoneID);
		so.UnMarshal(ref m_dwHeadImageID);
		so.UnMarshal(ref m_eSex);
		so.UnMarshal(ref m_wLevel);
		so.UnMarshal(ref m_dwExp);
		so.UnMarshal(ref m_dwUpdateExpTime);
		// No ref here: the YuanBao object this instance already holds is filled, so the field's
		// reference does not change.
		so.UnMarshal(m_oYuanBao);
		so.UnMarshal(ref m_qwGold);
		so.UnMarshal(ref m_dwFightingGrade);
		so.UnMarshal(ref m_dwArenaFightingGrade);
		so.UnMarshal(ref m_dwUpdateFightingGradeTime);
		so.UnMarshal(ref m_btVipLevel);
		so.UnMarshal(ref m_btLastVipLevel);
		so.UnMarshal(m_oTutorialInfo);
		so.UnMarshal(m_oAccountGMInfo);
		so.UnMarshal(m_oLoginInfo);
		so.UnMarshal(m_oOpenFeature);
		so.UnMarshal(ref m_dwLastLevelUpTime);
		so.UnMarshal(ref m_dwOnlineTime);
		so.UnMarshal(ref m_bIsNeedReInit);
		so.UnMarshal(ref m_dwHundredsTowersStars);
		so.UnMarshal(ref m_dwHundredsTowersStarsTime);
		so.UnMarshal(ref m_dwAbsoluteDayFromCreate);
		so.UnMarshal(ref m_dwAddChargeTiLi);
		so.UnMarshal(ref m_dwLastChargeTiliTime);
		so.UnMarshal(m_oCustomVariable);
		so.UnMarshal(ref m_dwTotalEnemyHead);
		so.UnMarshal(ref m_dwDefendHeroID);
		so.UnMarshal(m_oTianTiInfo);
		so.UnMarshal(ref m_bIsGMAccount);
		so.UnMarshal(ref m_wLogoutLeftTiLi);
		so.UnMarshal(ref m_bHideVip);
		so.UnMarshal(ref m_cDefendKaiFengNormalRewardWeekDay);
		so.UnMarshal(ref m_cDefendKaiFengSpecialRewardWeekDay);
		so.UnMarshal(ref m_bGotDefendKaiFengSpecialReward);
		so.UnMarshal(ref m_qwDefendKaiFengGuildID);
		so.UnMarshal(ref m_dwDefendKaiFengResetMonday);
		so.UnMarshal(ref m_bGotDefendKaiFengNormalReward);
		so.UnMarshal(ref m_bGotDefendKaiFengFinalReward);
		so.UnMarshal(ref m_dwBackupGuildContribution);
		so.UnMarshal(ref m_bIsReturnYuanBao);
		so.UnMarshal(ref m_bLeaveGuildToday);
		so.UnMarshal(ref m_qwExteralVipChargeRmb);
		so.UnMarshal(ref m_btAvailableExtraGuildContributionCount);
		so.UnMarshal(ref m_btGotExtraGuildContributionCount);
		so.UnMarshal(m_oPK3V3Info);
		so.UnMarshal(ref m_dwGiveRedPacket);
		so.UnMarshal(ref m_dwGrabRedPacket);
		so.UnMarshal(ref m_dwPK3V3HeroID);
		so.UnMarshal(m_oHeadFrameInfo);
		so.UnMarshal(ref m_wShenLevel);
		so.UnMarshal(ref m_dwShenExp);
		so.UnMarshal(ref m_qwSubChargeFen);
		so.UnMarshal(m_oEliteMatchInfo);
		so.UnMarshal(m_oMoneyGift);
		so.UnMarshal(ref m_dwMoneyGiftResetTime);
		so.UnMarshal(ref m_dwLastShenLevelUpTime);
		so.UnMarshal(ref m_wMilitaryLevel);
		so.UnMarshal(ref m_dwMilitaryExp);
		so.UnMarshal(m_oVecPK2V2HeroID);
		// The final read pairs with the final write in Marshal; a field appended there needs its
		// read appended here.
		so.UnMarshal(m_oVecTianTiHeroID);
		return os;
	}

	//--- 编码成字符串
	public override IStringBuilder MarshalString(IStringBuilder sb) {
		// Builds a readable text form shaped like AccountSummaryInfo{m_qwSaveSeq = ..., m_strName
		// = ..., ...}. It covers only a subset of the fields, leaving out the tutorial, GM, custom
		// variable, PK3V3 info and TianTi data among others, so the text cannot be used to rebuild
		// the object. The cast needs a concrete CStringBuilder.
		CStringBuilder so = (CStringBuilder)(sb);
		so.Marshal("AccountSummaryInfo{");
		// Only the first label lacks a leading comma. Every later label starts with a comma and
		// space, so a field added to this text needs the same prefix.
		so.Marshal("m_qwSaveSeq = ");
		so.Marshal(m_qwSaveSeq);
		so.Marshal(", m_strName = ");
		so.Marshal(m_strName);
		so.Marshal(", m_dwCreateTime = ");
		so.Marshal(m_dwCreateTime);
		so.Marshal(", m_dwLoginTime = ");
		so.Marshal(m_dwLoginTime);
		so.Marshal(", m_dwLastLogoutTime = ");
		so.Marshal(m_dwLastLogoutTime);
		so.Marshal(", m_strUniqueID = ");
		so.Marshal(m_strUniqueID);
		so.Marshal(", m_wSrcZoneID = ");
		so.Marshal(m_wSrcZoneID);
		so.Marshal(", m_wBirthZoneID = ");
		so.Marshal(m_wBirthZoneID);
		so.Marshal(", m_wLevel = ");
		so.Marshal(m_wLevel);
		so.Marshal(", m_dwExp = ");
		so.Marshal(m_dwExp);
		so.Marshal(", m_oYuanBao = ");
		// Nested objects are passed to the builder whole at this point rather than spelled out
		// field by field here.
		so.Marshal(m_oYuanBao);
		so.Marshal(", m_qwGold = ");
		so.Marshal(m_qwGold);
		so.Marshal(", m_dwFightingGrade = ");
		so.Marshal(m_dwFightingGrade);
		so.Marshal(", m_dwArenaFightingGrade = ");
		so.Marshal(m_dwArenaFightingGrade);
		so.Marshal(", m_btVipLevel = ");
		so.Marshal(m_btVipLevel);
		so.Marshal(", m_oLoginInfo = ");
		so.Marshal(m_oLoginInfo);
		so.Marshal(", m_dwOnlineTime = ");
		so.Marshal(m_dwOnlineTime);
		so.Marshal(", m_wLogoutLeftTiLi = ");
		so.Marshal(m_wLogoutLeftTiLi);
		so.Marshal(", m_bHideVip = ");
		so.Marshal(m_bHideVip);
		so.Marshal(", m_cDefendKaiFengNormalRewardWeekDay = ");
		so.Marshal(m_cDefendKaiFengNormalRewardWeekDay);
		so.Marshal(", m_cDefendKaiFengSpecialRewardWeekDay = ");
		so.Marshal(m_cDefendKaiFengSpecialRewardWeekDay);
		so.Marshal(", m_bGotDefendKaiFengSpecialReward = ");
		so.Marshal(m_bGotDefendKaiFengSpecialReward);
		so.Marshal(", m_qwDefendKaiFengGuildID = ");
		so.Marshal(m_qwDefendKaiFengGuildID);
		so.Marshal(", m_dwDefendKaiFengResetMonday = ");
		so.Marshal(m_dwDefendKaiFengResetMonday);
		so.Marshal(", m_bGotDefendKaiFengNormalReward = ");
		so.Marshal(m_bGotDefendKaiFengNormalReward);
		so.Marshal(", m_bGotDefendKaiFengFinalReward = ");
		so.Marshal(m_bGotDefendKaiFengFinalReward);
		so.Marshal(", m_dwBackupGuildContribution = ");
		so.Marshal(m_dwBackupGuildContribution);
		so.Marshal(", m_bIsReturnYuanBao = ");
		so.Marshal(m_bIsReturnYuanBao);
		so.Marshal(", m_bLeaveGuildToday = ");
		so.Marshal(m_bLeaveGuildToday);
		so.Marshal(", m_qwExteralVipChargeRmb = ");
		so.Marshal(m_qwExteralVipChargeRmb);
		so.Marshal(", m_btAvailableExtraGuildContributionCount = ");
		so.Marshal(m_btAvailableExtraGuildContributionCount);
		so.Marshal(", m_btGotExtraGuildContributionCount = ");
		so.Marshal(m_btGotExtraGuildContributionCount);
		so.Marshal(", m_dwGiveRedPacket = ");
		so.Marshal(m_dwGiveRedPacket);
		so.Marshal(", m_dwGrabRedPacket = ");
		so.Marshal(m_dwGrabRedPacket);
		so.Marshal(", m_dwPK3V3HeroID = ");
		so.Marshal(m_dwPK3V3HeroID);
		so.Marshal(", m_oHeadFrameInfo = ");
		so.Marshal(m_oHeadFrameInfo);
		so.Marshal(", m_wShenLevel = ");
		so.Marshal(m_wShenLevel);
		so.Marshal(", m_dwShenExp = ");
		so.Marshal(m_dwShenExp);
		so.Marshal(", m_qwSubChargeFen = ");
		so.Marshal(m_qwSubChargeFen);
		so.Marshal(", m_oEliteMatchInfo = ");
		so.Marshal(m_oEliteMatchInfo);
		so.Marshal(", m_oMoneyGift = ");
		so.Marshal(m_oMoneyGift);
		so.Marshal(", m_dwMoneyGiftResetTime = ");
		so.Marshal(m_dwMoneyGiftResetTime);
		so.Marshal(", m_wMilitaryLevel = ");
		so.Marshal(m_wMilitaryLevel);
		so.Marshal(", m_dwMilitaryExp = ");
		so.Marshal(m_dwMilitaryExp);
		so.Marshal(", m_oVecPK2V2HeroID = ");
		so.Marshal(m_oVecPK2V2HeroID);
		so.Marshal(", m_oVecTianTiHeroID = ");
		so.Marshal(m_oVecTianTiHeroID);
		// Closes the brace opened after the type name; the builder passed in is then returned for
		// chaining.
		so.Marshal("}");
		return sb;
	}
}
