/*
 * Holds the shared types of the game core: ICoreCallBack and ITeamCallBack, which a host
 * implements to receive connection, login, scene, team and debug notifications, plus the enums,
 * small structs and copy interfaces used around them. Most enum members take implicit values, so
 * each number is its position counting on from the previous explicit value. Many members carry
 * System.ComponentModel Description attributes holding display text. The enums after the GameCore
 * namespace closes sit in the global namespace and need no using directive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GameCore
{
	#region CoreCallBack_Interface

	// 回调接口
	public interface ICoreCallBack : OBBENOR.IFileReader, OBBENOR.ILuaCallBack
	{
		/// <summary>
		/// Connection callbacks name the link by a uint TCP link ID and the session by a ulong
		/// session ID, and the session pair is declared separately from the plain connect and close
		/// pair.
		/// </summary>
		void OnConnect(uint dwTcpLinkID, ulong qwSessionID);
		void OnClose(uint dwTcpLinkID, ulong qwSessionID);
		void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID);
		void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID);
		void OnLogout(LogoutInfo oLogoutInfo);
		void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime);
		void OnGetChargeSn(String strChargeSn);

		/// <summary>
		/// Every scene callback passes the scene ID and map ID; only OnLeaveScene also carries an
		/// account ID.
		/// </summary>
		void OnEnterScene(ulong qwSceneID, ushort wMapID);
		void OnAfterEnterScene(ulong qwSceneID, ushort wMapID);
		void OnLeaveScene(ulong qwSceneID, ushort wMapID, ulong qwAccountID);
		void OnStartScene(ulong qwSceneID, ushort wMapID);

		void OnGMCmdAck(EGMMessageType eGMMessageType, String strMessage, bool bResult, String strReason);
		void OnPrintDebugMessage(String strMessage);

		/// <summary>
		/// The current value is unsigned while the delta is a signed int, so a decrease can arrive
		/// as a negative delta next to a non-negative total.
		/// </summary>
		void OnValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta);

		void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo);
		void OnReqAccountBriefInfoListTimerout();

		void HandleEvent(CEvent poEvent);
		void OnWaitReplyTimeout();
		void OnLongWaitReplyTimeout();
		void OnRecvPtc();
		/// <summary>
		/// Because args is a params array, callers may pass any number of format values, including
		/// none.
		/// </summary>
		void ShowTip(string tipFormat, float time, params object[] args);

		void BeginSample(string name);
		void EndSample();
	}
	#endregion

	#region Team_Interface

	/// <summary>
	/// Every team callback carries the team type and a uint team ID, so one implementer can tell
	/// teams of different types apart.
	/// </summary>
	public interface ITeamCallBack
	{
		void OnCreateTeam(ETeamType nTeamType, uint dwTeamID);
		void OnJoinTeam(ETeamType nTeamType, uint dwTeamID, TeamMemberData roTeamMemberData, uint dwTeamPos);
		void OnLeaveTeam(ETeamType nTeamType, uint dwTeamID, ulong qwOldLeaderID, TeamMemberData roTeamMemberData, ELeaveTeamReason nLeaveTeamReason);
		/// <summary>
		/// The reason uses ETeamChangeLeaderReason, whose values start at 1.
		/// </summary>
		void OnChangeLeader(ETeamType nTeamType, uint dwTeamID, ulong qwOldLeaderID, ulong qwNewLeaderID, ETeamChangeLeaderReason nTeamChangeLeaderReason);
		void OnDestroyTeam(ETeamType nTeamType, uint dwTeamID);
	}
	#endregion


	#region Core_Enum

	/// <summary>
	/// Internal, so usable only inside this assembly; its single member is 0 and so is also the
	/// default value.
	/// </summary>
	internal enum EAddMouldBlockReason
	{
		EAMBR_INVALID = 0,
	}

	/// <summary>
	/// Success is 0, so a default-initialised result reads as Success.
	/// </summary>
	public enum EChangeHeroResult
	{
		Success,	//successful,STATE_OUTSIDE
		Again,		//wait for CoolDown
		Fail,		//don't have three hero;
		Wait,		//this hero is waiting now
	}

	[Description("属性来源")]
	public enum EAttributeFrom
	{
		[Description("来自表格")]
		Table,
		[Description("来自施法者")]
		Caster,
		[Description("拷贝施法者的属性值")]
		CopyFromCaster,
	}

	[Description("子弹类型")]
	public enum EBulletActionType
	{
		[Description("朝一个点发射")]
		EBAT_POINTDIR,
		/// <summary>
		/// EBAT_DIRECT is an alias sharing value 0 with EBAT_POINTDIR, so the two compare equal and
		/// which name a conversion to text yields is not fixed; EBAT_BACK continues from 0 and is
		/// 1.
		/// </summary>
		EBAT_DIRECT = EBAT_POINTDIR,
		[Description("回到发射者")]
		EBAT_BACK,
		[Description("多次反射")]
		EBAT_REFLEX,
		[Description("单一目标打了目标就消失")]
		EBAT_TARGET,
	}

	public enum EAiType
	{
		EAT_NPC,
		EAT_BULLET,
		EAT_AUTOATTACK,
		EAT_AUTOPLAY,
		EAT_SKILLCHARGE,
		EAT_ARENAAUTO,
		EAT_POINTWALK
	}

	public enum EAutoPlayState
	{
		EAPS_NOAI,
		EAPS_NOSKILL,
		EAPS_WITHSKILL,
	}

	/// <summary>
	/// The invalid value is 0, so an unset trigger type reads as invalid.
	/// </summary>
	public enum ETriggerTYPE
	{
		TRIGGER_TYPE_INVALID,						// 无效值
		TRIGGER_TYPE_GOLD,							// +铜钱
		TRIGGER_TYPE_EQUIP,							// +装备
		TRIGGER_TYPE_KUNGFU,						// +武学
		TRIGGER_TYPE_HERO_SOUL,						// +武魂
	}

	public enum ELockReason
	{
		ELR_UNITY,
		ELR_CHARGE,
		ELR_SKILL,
		ELR_STOP,
		ELR_SMALLJUMP,
		ELR_OTHER,
	}

	/// <summary>
	/// ENM_INVALID is 0, so a default mode is invalid rather than TCP.
	/// </summary>
	internal enum ENetMode
	{
		ENM_INVALID,
		ENM_TCP,
		ENM_UDP,
	}

	public enum EKungfuGridState
	{
		KUNGFU_GRID_NONE,						//不显示Hint
		KUNGFU_GRID_NO_KUNGFU,					//背包没有装备，拥有武学缺少
		KUNGFU_GRID_NO_EQUIP,					//没有装备，拥有武学足够
		KUNGFU_GRID_NO_EQUIP1,					//没有装备，拥有武学不足
		KUNGFU_GRID_CAN_COMPOUND,				//有装备，可以合成
		KUNGFU_GRID_CAN_COMPOUND1,				//装备等级已满，可以合成
		KUNGFU_GRID_HAS_EQUIP,					//已经拥有装备
		/// <summary>
		/// The end marker is 7 and equals the number of states above it.
		/// </summary>
		KUNGFU_GRID_END,						//结束标记
	}

	/// <summary>
	/// Values are written out explicitly, so moving a member does not change its number; 0 is the
	/// invalid catch-all.
	/// </summary>
	public enum EEventType
	{
		EVENT_INVALID = 0,                      //一切invalid请求
		EVENT_MOVETO = 1,                       //移动
		EVENT_START_MOVE = 2,                   //开始移动
		EVENT_NEW_UNIT = 3,                     //有新角色加入地图
		EVENT_UNIT_LEAVE = 4,                   //角色离开地图
		EVENT_CAST_SKILL = 5,                   //释放技能
		EVENT_CAST_SKILL_END = 6,               //技能停止
		EVENT_SKILL_HIT = 7,                    //技能命中
		EVENT_DOOR_CHANGE = 8,                  //门的状态改变（打开、关闭）
		EVENT_ATTRIBUTE_CHANGED = 9,            //角色的生命、魔法、等级等属性的改变
		EVENT_UNIT_DIED = 10,                   //角色死亡
		EVENT_SCALE_SKILL_TIME = 11,            //技能放慢
		EVENT_SKILL_HURT = 12,					//技能伤害
		EVENT_FINISH_ROOM_SCENE_GROUP = 13,		//某波怪完成
		EVENT_FINISH_ROOM_SCENE_REGION = 14,	//某个房间完成
		/// <summary>
		/// After this member the numbering jumps to 100, leaving 16 through 99 unused, and the two
		/// that follow take 101 and 102.
		/// </summary>
		EVENT_CHAT_MSG_COMING = 15,				//新聊天信息
		/// <summary>
		/// Events the client tests for that this core never raises; they come after the last one,
		/// so every value above stays.
		/// </summary>
		EEventType_Stop = 100, EEventType_BreakMoveOver, EEventType_NotifyDefaultCollision,
	}
	#endregion

	#region Core_Data_Struct

	/// <summary>
	/// Both fields are ushort, so an ID or level above 65535 cannot be held.
	/// </summary>
	public struct DeadNpcBuffData
	{
		public ushort ID;
		public ushort Level;
	}

	/// <summary>
	/// As a struct it is copied by value, but Buffs is a List reference, so copies share one list;
	/// a default instance has Buffs null and both flags false.
	/// </summary>
	public struct DeadNpcData
	{
		public CUnit Unit;
		public uint TemplateID;
		public List<DeadNpcBuffData> Buffs;
		public bool KilledByPlayer;
		public bool IsKilled;
	}
	#endregion

	#region Copy_Interface

	// 复制接口
	internal interface IShallowCopy
	{
		/// <summary>
		/// Returns object, so the copy must be cast back to reach the concrete type's members.
		/// </summary>
		object ShallowCopy();
	}
	#endregion

	#region DeepCopy_Interface

	// 深度复制接口
	internal interface IDeepCopy
	{
		/// <summary>
		/// Kept as a separate interface from IShallowCopy, so a type can offer one copy depth
		/// without the other; it also returns object.
		/// </summary>
		object DeepCopy();
	}
	#endregion

	#region Task
	public enum AnotherType
	{
		NormalPlayer,
		RevengedPlayer,
		NPCRobber
	}
	#endregion
}

#region Core_Enum

/// <summary>
/// ESkillType's Description texts repeat the member names, and ESKILL_TYPE_UNKNOWN at 0 is the
/// default.
/// </summary>
public enum ESkillType
{
	[Description("ESKILL_TYPE_UNKNOWN")]
	ESKILL_TYPE_UNKNOWN = 0,
	[Description("ESKILL_TYPE_XU")]
	ESKILL_TYPE_XU,
	[Description("ESKILL_TYPE_PO")]
	ESKILL_TYPE_PO,
	[Description("ESKILL_TYPE_ZHI")]
	ESKILL_TYPE_ZHI,
	[Description("ESKILL_TYPE_JUE")]
	ESKILL_TYPE_JUE,
	[Description("ESKILL_TYPE_KONG")]
	ESKILL_TYPE_KONG,
	[Description("ESKILL_TYPE_JX")]
	ESKILL_TYPE_JX,
	[Description("ESKILL_TYPE_CHAIN")]
	ESKILL_TYPE_CHAIN,
	[Description("ESKILL_TYPE_FENG")]
	ESKILL_TYPE_FENG,
	/// <summary>
	/// ESKILL_TYPE_END is 9, the number of values before it, UNKNOWN included.
	/// </summary>
	[Description("ESKILL_TYPE_END")]
	ESKILL_TYPE_END,
}

/// <summary>
/// Numbering starts at 1, so EUT_TEN is 2, EUT_ALL is 3, and the default 0 names no member.
/// </summary>
public enum EUpgradeType
{
	[Description("专属装备洗练一次")]
	EUT_ONCE = 1,
	[Description("专属装备洗练10次")]
	EUT_TEN,
	[Description("专属装备洗练所有")]
	EUT_ALL
}

public enum EStarBaoBoxState
{
	[Description("不能打开")]
	ESBBS_CAN_NOT_OPEN = 0,
	[Description("可以打开")]
	ESBBS_CAN_OPEN,
	[Description("已经打开")]
	ESBBS_OPENED
}

#region Summon_Boss_State

public enum ESummonBossDifficulty
{
	[Description("简单")]
	ESBD_SIMPLE = 0,
	[Description("中等")]
	ESBD_NORMAL,
	[Description("困难")]
	ESBD_HARD,
}

#endregion

/// <summary>
/// Descriptions equal the member names; Count is 4, the number of kinds before it.
/// </summary>
public enum EUnlockFeatureType
{
	[Description("Feature")]
	Feature,
	[Description("Level")]
	Level,
	[Description("Chapter")]
	Chapter,
	[Description("Campaign")]
	Campaign,
	[Description("Count")]
	Count,
}

/// <summary>
/// EWST_COUNT is 3 and counts the kinds above it; EWST_INVALID comes after it at 4, so the invalid
/// marker is not 0 and a default value is EWST_YCHG.
/// </summary>
public enum EWuShuangType
{
	[Description("夜闯皇宫")]
	EWST_YCHG,
	[Description("征战大漠")]
	EWST_ZZDM,
	[Description("大闹王府")]
	EWST_DNWF,
	[Description("数量")]
	EWST_COUNT,
	[Description("非法")]
	EWST_INVALID,
}

/// <summary>
/// TASK_STATE_NONE at 0 is the default, and position gives the rest, ending with
/// TASK_STATE_WAIT_REFRESH at 5.
/// </summary>
public enum ETaskState
{
	[Description("无效值")]
	TASK_STATE_NONE,
	[Description("已接")]
	TASK_STATE_ACCEPTED,
	[Description("已完成可发奖励")]
	TASK_STATE_CAN_REWARD,
	[Description("任务结束")]
	TASK_STATE_END,
	[Description("任务删除")]
	TASK_STATE_DELETE,
	[Description("日常任务等待刷新")]
	TASK_STATE_WAIT_REFRESH,
}

/// <summary>
/// TASK_TYPE_END is 4, the count of values before it including NONE.
/// </summary>
public enum ETaskType
{
	[Description("无效值")]
	TASK_TYPE_NONE,
	[Description("主线任务")]
	TASK_TYPE_MAIN,
	[Description("日常任务")]
	TASK_TYPE_DAILY,
	[Description("特殊任务")]
	TASK_TYPE_SPECIAL,
	[Description("结束")]
	TASK_TYPE_END,
}

/// <summary>
/// TASKLINK_TYPE_END is 16; inserting a link type anywhere above it shifts every later value.
/// </summary>
public enum ETaskLinkType
{
	[Description("无效值")]
	TASKLINK_TYPE_NONE,
	[Description("前往关卡")]
	TASKLINK_TYPE_GATE,
	[Description("前往充值界面")]
	TASKLINK_TYPE_RECHARGE,
	[Description("英雄列表界面")]
	TASKLINK_TYPE_HEROLIST,
	[Description("竞技场")]
	TASKLINK_TYPE_ARENA,
	[Description("无双")]
	TASKLINK_TYPE_WUSHUANG,
	[Description("盖世五侠界面")]
	TASKLINK_TYPE_ZHENGBA,
	[Description("培养界面")]
	TASKLINK_TYPE_DEVELOP,
	[Description("桃花迷阵界面")]
	TASKLINK_TYPE_TAOHUA,
	[Description("抽卡界面")]
	TASKLINK_TYPE_LOTTERY,
	[Description("点金界面")]
	TASKLINK_TYPE_DIANJIN,
	[Description("恩仇录界面")]
	TASKLINK_TYPE_ENCHOU,
	[Description("运镖界面")]
	TASKLINK_TYPE_YABIAO,
	[Description("购买体力")]
	TASKLINK_TYPE_BUYHP,
	[Description("开启好友")]
	TASKLINK_TYPE_START_SUMMON_BOSS,
	[Description("参与好友")]
	TASKLINK_TYPE_ENTER_SUMMON_BOSS,
	[Description("结尾")]
	TASKLINK_TYPE_END,
}

/// <summary>
/// Values are positional, for example TASK_FINISH_PASS_GATE is 2, and there is no end marker, so a
/// kind appended after TASK_FINISH_HERO_SUIT changes no existing number while one inserted earlier
/// shifts every later one.
/// </summary>
public enum ETaskFinishType
{
	[Description("无效值")]
	TASK_FINISH_NONE,
	[Description("首次通关关卡")]
	TASK_FINISH_FIRSTPASS_GATE,
	[Description("完成关卡N次")]
	TASK_FINISH_PASS_GATE,
	[Description("人物到达N级")]
	TASK_FINISH_ROLELEVEL,
	[Description("拥有N个武将")]
	TASK_FINISH_HERO,
	[Description("拥有N个M品质的武侠")]
	TASK_FINISH_HERO_WITH_QUALITY,
	[Description("拥有N个M星级的武侠")]
	TASK_FINISH_HERO_WITH_STARS,
	[Description("抽卡N次")]
	TASK_FINISH_DRAW_CARD,
	[Description("获得指定的武侠")]
	TASK_FINISH_SPECIAL_HERO,
	[Description("时间段到达可领奖励")]
	TASK_FINISH_TIME,
	[Description("拥有月卡领取的奖励")]
	TASK_FINISH_MONTHCARD,
	[Description("装备强化N次")]
	TASK_FINISH_STRENGTHEN_EQUIP,
	[Description("技能升级N次")]
	TASK_FINISH_UPGRADE_SKILL,
	[Description("打竞技场N次")]
	TASK_FINISH_ARENA,
	[Description("购买体力N次")]
	TASK_FINISH_BUY_TILI,
	[Description("装备炼化N次")]
	TASK_FINISH_REFINING_EQUIP,
	[Description("劫镖N次")]
	TASK_FINISH_JIEBIAO,
	[Description("护镖N小时")]
	TASK_FINISH_HUBIAO,
	[Description("无双N次")]
	TASK_FINISH_WUSHUANG,
	[Description("盖世武侠N次")]
	TASK_FINISH_ZHENGBA,
	[Description("迷阵关卡N次")]
	TASK_FINISH_TAOHUA,
	[Description("恩仇录N次")]
	TASK_FINISH_ENCHOU,
	[Description("拥有N件某品质的装备")]
	TASK_FINISH_EQUIP_WITH_QUALITY,
	[Description("拥有N件等级为M的装备")]
	TASK_FINISH_EQUIP_WITH_COUNT,
	[Description("技能达到N级")]
	TASK_FINISH_SKILL_LEVEL,
	[Description("点金N次")]
	TASK_FINISH_DIANJIN,
	[Description("点金等级达到N")]
	TASK_FINISH_DIANJIN_LEVEL,
	[Description("总星数达到N")]
	TASK_FINISH_CAMPAIGN_GRADE,
	[Description("竞技场排名到达N")]
	TASK_FINISH_ARENA_RANK,
	[Description("某章节星数达到N")]
	TASK_FINISH_SINGLE_CAMPAIGN_GRADE,
	[Description("vip达到N级")]
	TASK_FINISH_VIP,
	[Description("打通N条经脉")]
	TASK_FINISH_MERIDIANS,
	[Description("打通某个经脉的N个穴位")]
	TASK_FINISH_ACUPOINT,
	[Description("附魔等级达到N级")]
	TASK_FINISH_ENCHANT_LEVEL,
	[Description("附魔N次")]
	TASK_FINISH_ENCHANT_COUNT,
	[Description("百层塔达到N星")]
	TASK_FINISH_HUNDRED_TOWERS_STAR,
	[Description("打N次百层塔")]
	TASK_FINISH_HUNDRED_TOWERS_COUNT,
	[Description("桃花迷阵达到第N关")]
	TASK_FINISH_TAOHUA_GATE,
	[Description("单个英雄战力达到N值")]
	TASK_FINISH_HERO_FIGHTINGGRADE,
	[Description("英雄总战力达到N值")]
	TASK_FINISH_ALL_FIGHTINGGRADE,
	[Description("盖世五侠当日对boss造成伤害达到N值")]
	TASK_FINISH_ZHENGBA_DAMAGE,
	[Description("打通的穴位总数")]
	TASK_FINISH_ACUPOINT_COUNT,
	[Description("天梯赛达到N段N阶")]
	TASK_FINISH_TIANTI_LEVEL,
	[Description("打N次天梯")]
	TASK_FINISH_TIANTI_COUNT,
	[Description("点N次经脉")]
	TASK_FINISH_MERIDIANS_COUNT,
	[Description("切磋N次天梯")]
	TASK_FINISH_TIANTI_QIECUO_COUNT,
	[Description("打N次3V3")]
	TASK_FINISH_BATTLE_FIELD_COUNT,
	[Description("每日分享")]
	TASK_FINISH_SHARE,
	[Description("英雄觉醒")]
	TASK_FINISH_HERO_AWAKE,
	[Description("英雄觉醒个数")]
	TASK_FINISH_HERO_AWAKE_COUNT,
	[Description("守卫开封N次")]
	TASK_FINISH_DEFEND_KAIFENG,
	[Description("开启好友bossN次")]
	TASK_FINISH_START_SUMMON_BOSS,
	[Description("参与好友bossN次")]
	TASK_FINISH_ENTER_SUMMON_BOSS,
	[Description("打N次2V2")]
	TASK_FINISH_PK2V2,
	[Description("内丹脉门全部达到注入进度N")]
	TASK_FINISH_NEIDAN_VEIN_COUNT,
	[Description("内丹穴门全部达到洗练等级N")]
	TASK_FINISH_NEIDAN_HOLE_COUNT,
	[Description("拥有N个好友")]
	TASK_FINISH_HAS_FRIEND,
	[Description("加入帮会")]
	TASK_FINISH_ADD_GUILD,
	[Description("传功N次")]
	TASK_FINISH_CHUAN_GONG,
	[Description("N个缘神境界到M")]
	TASK_FINISH_HERO_SUIT,
}

/// <summary>
/// Starts at 1, so a default value of 0 names no reason; OFFLINE is 2 and TRANSFER is 3.
/// </summary>
public enum ETeamChangeLeaderReason
{
	[Description("队长离开队伍")]
	ETCLR_LEADER_LEAVE = 1,				//离开
	[Description("队长掉线")]
	ETCLR_LEADER_OFFLINE,				//掉线
	[Description("队长转让")]
	ETCLR_LEADER_TRANSFER,				//转让
}

/// <summary>
/// ETT_SYSTEM_TEAM is pinned to 1 and the rest follow, so ETT_COUNT is 5.
/// </summary>
public enum ETeamType
{
	[Description("正常队伍")]
	ETT_NORMAL_TEAM = 0,
	[Description("系统队伍")]
	ETT_SYSTEM_TEAM = 1,
	[Description("副本队伍")]
	ETT_MAP_COPY_TEAM,
	[Description("pk2v2队伍")]
	ETT_PK2V2_TEAM,
	[Description("守卫开封和3V3队伍")]
	ETT_COLLECTION_TEAM,
	[Description("队伍类型数")]
	ETT_COUNT,
}

[Description("特殊状态类型")]
public enum EUnitStatus
{
	[Description("晕眩")]
	Stun = 0,	//不能移动和吟唱技能
	[Description("睡眠")]
	Sleep,		//不能移动和吟唱技能，可以被打醒，并且受到额外伤害
	[Description("沉默")]
	Silence,	//不能使用技能 
	[Description("刚体")]
	Rigid,		//不会被送飞，但自己会跳到目标点
	[Description("恐惧")]
	Dread,		//无法控制单位移动，自动远离
	[Description("坚固（不能击退）")]
	Solid,		//不会被送飞,迈德的霸体
	[Description("冻结（效果同晕眩）")]
	Freeze,
	/// <summary>
	/// Count is 7, the number of statuses above it, and it keeps that meaning only while nothing is
	/// added after it.
	/// </summary>
	[Description("特殊状态总数")]
	Count		//MUST BE THE LAST ONE
};

/// <summary>
/// The invalid state is -1 rather than 0, so a default EUnitState is EUS_IDLE, not invalid.
/// </summary>
public enum EUnitState
{
	[Description("非法值")]
	EUS_INVALID = -1,			// 非法值   
	[Description("空闲")]
	EUS_IDLE = 0,				// 空闲
	[Description("战斗")]
	EUS_BATTLE = 1,				// 战斗
	[Description("死亡")]
	EUS_DEAD = 2,				// 死亡
}

/// <summary>
/// EUT_INVALID at 0 is the default, and EUT_END is 3.
/// </summary>
public enum EUnitType
{
	[Description("无效ID")]
	EUT_INVALID,
	[Description("英雄")]
	EUT_HERO,
	[Description("npc")]
	EUT_NPC,
	[Description("结尾符")]
	EUT_END,
	/// <summary>
	/// A kind the client tests for that no table or protocol of this core carries; it comes after
	/// the end marker, so every value above stays.
	/// </summary>
	EUnitType_LegionBoss = 100,
}

public enum EYaBiaoEvent
{
	[Description("拾取类")]
	EYBE_PICK,
	[Description("推销类")]
	EYBE_SOLD,
	[Description("作战类")]
	EYBE_FIGHT,
}

#endregion
