/*
 * Declares enumerations whose members mostly carry a DescriptionAttribute, holding either the
 * member's own name or a short label, which can be read at run time through reflection. Members
 * without an explicit value take the previous value plus one, starting at zero. Inserting or
 * reordering such members therefore changes the numbers of every member after them, and with them
 * any value already stored or sent.
 */
using System.ComponentModel;

/// <summary>
/// With no explicit values, S is 0, A is 1 and B is 2, so a zero-initialised field reads as
/// EHQ_HERO_S.
/// </summary>
public enum E2V2HeroQuality
{
[Description("EHQ_HERO_S")]
EHQ_HERO_S,
[Description("EHQ_HERO_A")]
EHQ_HERO_A,
[Description("EHQ_HERO_B")]
EHQ_HERO_B,
}

//英雄动态状态
public enum E2V2HeroStatus
{
/// <summary>
/// NORMAL is 0 and HIDE is 1, and the four pick states run from 2 to 5, red before blue.
/// </summary>
[Description("EVHS_NORMAL")]
EVHS_NORMAL,
[Description("EVHS_HIDE")]
EVHS_HIDE,
[Description("EVHS_RED1_PICK")]
EVHS_RED1_PICK,
[Description("EVHS_RED2_PICK")]
EVHS_RED2_PICK,
[Description("EVHS_BLUE1_PICK")]
EVHS_BLUE1_PICK,
[Description("EVHS_BLUE2_PICK")]
EVHS_BLUE2_PICK,
}

//财产类型
public enum EAccountValuesType
{
/// <summary>
/// The values are written out from 0 to 11, so moving a member keeps its number. NONE at 0 is also
/// what an unset field holds.
/// </summary>
[Description("无效值,EAccountValuesType是数值类型，ECurrencyType是商店的货币类型")]
VALUESTYPE_NONE = 0,
[Description("金币")]
VALUESTYPE_GOLD = 1,
[Description("元宝")]
VALUESTYPE_YUANBAO = 2,
[Description("体力")]
VALUESTYPE_TILI = 3,
[Description("经验")]
VALUESTYPE_EXP = 4,
[Description("玩家等级")]
VALUESTYPE_PLAYERLEVEL = 5,
[Description("体力购买次数")]
VALUESTYPE_BUYTILICOUNT = 6,
[Description("竞技场币")]
VALUESTYPE_JINGJIBI = 7,
[Description("远征币")]
VALUESTYPE_YUANZHENGBI = 8,
[Description("帮派币")]
VALUESTYPE_BANGPAIBI = 9,
[Description("神经验")]
VALUESTYPE_SHENEXP = 10,
[Description("玩家神等级")]
VALUESTYPE_PLAYERSHENLEVEL = 11,
}

//组队申请的原因
public enum EApplyQueueReason
{
/// <summary>
/// The implicit values are: first join 0, rejoin after a rejection 1, and cross-server rejoin after
/// a local timeout 2.
/// </summary>
[Description("第一次加入")]
EAQR_FIRST,
[Description("玩家拒绝后，重加入")]
EAQR_REJOIN_FOR_ROLE_REJECT,
[Description("本服超时加入跨服")]
EAQR_REJOIN_CROSS_FOR_LOCAL_TIME_OUT,
}

//属性字段定义
public enum EAttribute
{
/// <summary>
/// ATTR_LEVEL is 0 and each member adds one, ending with ATTR_END at 43. That equals the number of
/// attributes before it, so ATTR_END can size an array indexed by attribute. Adding an attribute
/// anywhere except just before ATTR_END shifts every later value.
/// </summary>
[Description("等级")]
ATTR_LEVEL,
[Description("最大气血")]
ATTR_MAX_HP,
[Description("最大气血附加值")]
ATTR_ADDITIONAL_MAX_HP,
/// <summary>
/// Values on a per-ten-thousand scale: 2500 here means maximum HP raised by 25%. The same scale
/// holds for every member marked this way.
/// </summary>
[Description("最大气血加成(万分比)")]
ATTR_MAX_HP_PERCENT,
[Description("当前气血")]
ATTR_HP,
[Description("外功攻击")]
ATTR_PHYSICS_ATTACK,
[Description("外功攻击附加值")]
ATTR_ADDITIONAL_PHYSICS_ATTACK,
[Description("外功攻击加成(万分比)")]
ATTR_PHYSICS_ATTACK_PERCENT,
[Description("内功攻击")]
ATTR_MAGICAL_ATTACK,
[Description("内功攻击附加值")]
ATTR_ADDITIONAL_MAGICAL_ATTACK,
[Description("内功攻击加成(万分比)")]
ATTR_MAGICAL_ATTACK_PERCENT,
[Description("外功防御")]
ATTR_PHYSICS_DEFENCE,
[Description("外功防御附加值")]
ATTR_ADDITIONAL_PHYSICS_DEFENCE,
[Description("外功防御加成(万分比)")]
ATTR_PHYSICS_DEFENCE_PERCENT,
[Description("内功防御")]
ATTR_MAGICAL_DEFENCE,
[Description("内功防御附加值")]
ATTR_ADDITIONAL_MAGICAL_DEFENCE,
[Description("内功防御加成(万分比)")]
ATTR_MAGICAL_DEFENCE_PERCENT,
[Description("最大耐受值")]
ATTR_MAX_TOLERANCE,
[Description("耐受值")]			//耐受值为0时，眩晕
ATTR_TOLERANCE,
[Description("暴击概率(万分比)")]
ATTR_MORTAL_RATE,
[Description("暴击抵抗(万分比)")]
ATTR_MORTAL_RESIST_RATE,
[Description("暴伤加深(万分比)")]
ATTR_MORTAL_AMPLIFY,
[Description("暴伤减免(万分比)")]
ATTR_MORTAL_REDUCTION,
[Description("闪避概率(万分比)")]
ATTR_DASH_RATE,
[Description("闪避减免(万分比)")]
ATTR_DASH_REDUCTION,
[Description("伤害抗性(万分比)")]
ATTR_DAMAGE_RESIST,
[Description("伤害穿透(万分比)")]
ATTR_DAMAGE_STRIKE,
[Description("当前SP")]		//SP为内力值，>0时，可以释放技能
ATTR_SP,
[Description("治疗加成")]      //治疗对人物的影响系数
ATTR_HEAL,
[Description("技能加速度")]	//影响技能间隔，值越高说明加速度越快
ATTR_SKILL_ACCELERATION,
[Description("伤害系数")]		  //伤害系数，作为系数影响所有伤害的结果，作用于，每个攻击技能
ATTR_DAMAGE_COEF,
[Description("行走速度")]
ATTR_WALK_SPEED,
[Description("跑步速度")]
ATTR_RUN_SPEED,
[Description("翻滚速度")]
ATTR_ROLL_SPEED,
[Description("翻滚冷却")]
ATTR_ROLL_COOL_DOWN,
[Description("被治疗加成")]	//治疗对人物的影响系数
ATTR_BE_HEALED,
[Description("耐受值削减系数")]
ATTR_TOLERANCE_REDUCTION_COEF,
[Description("技能前移系数")]
ATTR_SKILL_FORWARD_COEF,
[Description("战斗力系数")]						//最后战斗力的系数 战斗力=原算法*系数
ATTR_FIGHTING_GRADE_COEF,

[Description("治疗加成系数")]
ATTR_HEAL_PERCENT,

[Description("SP恢复系数")]
ATTR_SP_RECOVER_PERCENT,

[Description("耐受值系数，只针对第二段")]
ATTR_TOLERANCE_PERCENT,

[Description("附加战斗力")]							//装备，经脉，秘籍 额外附加的完整值
ATTR_ADDITIONAL_FIGHTING_GRADE,
  
[Description("人物单独所有的属性")]
ATTR_END,
}

//英雄养成平衡类型
public enum EBalanceType
{
/// <summary>
/// Remain at 0 is also what an unset field holds.
/// </summary>
[Description("不变")]
Remain = 0,
[Description("清空")]
Empty = 1,
[Description("升满")]
Full = 2,
[Description("指定等级")]
Specified = 3,
[Description("Most")]
Most = 4,
[Description("Least")]
Least = 5,
}

//战斗关系
public enum EBattleRelation
{
[Description("战斗关系中立")]
BATTLE_RELATION_NEUTRAL = 0,
[Description("战斗关系友好")]
BATTLE_RELATION_AMICABLE = 1,
[Description("战斗关系敌对")]
BATTLE_RELATION_OPPOSITE = 2,
}

/// <summary>
/// Values start at 1, so 0, which is the default of an unset field, matches no member.
/// </summary>
public enum EBreakThroughType
{
[Description("英雄碎片")]
BREAK_TROUGH_FRAME = 1,
[Description("通用材料")]
BREAK_TROUGH_COMMON = 2,
}

//关卡类型
public enum ECampaignMissionType
{
/// <summary>
/// INVALID at 0 means an unset field reads as invalid, and the real kinds run from 1 to 7.
/// </summary>
[Description("无效")]
ECMT_INVALID,
[Description("小关卡")]
ECMT_MINOR,
[Description("大关卡")]
ECMT_MAJOR,
[Description("BOSS关卡")]
ECMT_BOSS,
[Description("新手村")]
ECMT_BEGIN_MAP,
[Description("觉醒专用")]
ECMT_AWAKE,
[Description("节日活动副本")]
ECMT_FESTIVAL_CAMPAIGN,
/// <summary>
/// This member is 7. The members after it restart at 100 and count up, so ECMT_MapRewardStar is 101
/// and ECMT_HORSERACE is 104.
/// </summary>
[Description("神雕单人副本")]
ECMT_SINGLE_SHEN_DIAO_MAP_COPY,
/// <summary>
/// Kinds the client tests for that no table or protocol of this core carries; they come after the
/// last one, so every value above stays.
/// </summary>
EC_CT_DAILY_SHEN_HOU = 100, ECMT_MapRewardStar, ECMT_MapKillCount, ECMT_NoMove, ECMT_HORSERACE,
}


public enum ECastSkillResult
{
/// <summary>
/// SkillNotFound is 0, so a result left at its default reads as a failure, never as OK, which is 8.
/// </summary>
[Description("SkillNotFound")]
SkillNotFound = 0,

[Description("Casting")]
Casting = 1,

[Description("SkillNotLearned")]
SkillNotLearned = 2,

[Description("NoEnoughSP")]
NoEnoughSP = 3,

[Description("CasterDead")]
CasterDead = 4,

[Description("BuffStatusOrMoveState")]
BuffStatusOrMoveState = 5,

[Description("Coolling")]
Coolling = 6,

[Description("OutOfLimits")]
OutOfLimits = 7,

[Description("OK")]
OK = 8,
}

//场景区域的阵营
public enum ECellCamp
{
/// <summary>
/// INVALID is -1 so that 0 stays for neutral, and an unset field therefore reads as neutral, not
/// invalid.
/// </summary>
[Description("ECC_INVALID")]
ECC_INVALID = -1,
[Description("ECC_NEUTRAL")]
ECC_NEUTRAL = 0,
[Description("ECC_RED")]
ECC_RED = 1,
[Description("ECC_BLUE")]
ECC_BLUE = 2,
};

//场景区域的类型
public enum ECellType
{
/// <summary>
/// The values run explicitly from 0 to 6, and an unset field reads as a normal cell.
/// </summary>
[Description("ECT_NORMAL")]
ECT_NORMAL =0 ,
[Description("ECT_GUARD")]
ECT_GUARD=1,
[Description("ECT_POST")]
ECT_POST=2,
[Description("ECT_INN")]
ECT_INN=3,
[Description("ECT_ARSENAL")]
ECT_ARSENAL=4,
[Description("ECT_GATE")]
ECT_GATE=5,
[Description("ECT_FINAL")]
ECT_FINAL=6,
};

//聊天频道
public enum EChatChannel
{
/// <summary>
/// The channels are numbered from 0 to 14 with no gaps.
/// </summary>
[Description("世界频道")]
CC_WORLD = 0,
[Description("帮派频道")]
CC_GUILD = 1,
[Description("私聊频道")]
CC_PRIVATE = 2,
[Description("系统频道")]
CC_SYSTEM = 3,
[Description("组队频道")]
CC_TEAM = 4,
[Description("守卫开封队伍频道")]
CC_GROUP = 5,
[Description("场景频道")]
CC_SCENE = 6,
[Description("3v3队友频道")]
CC_PK3V3 = 7,
[Description("全服频道")]
CC_ALL_SERVER = 8,
[Description("帮派战斗频道")]
CC_GUILD_BATTLE = 9,
[Description("神雕组队频道")]
CC_SHEN_DIAO_TEAM = 10,
[Description("2v2队友频道")]
CC_PK2V2 = 11,
[Description("elite battle频道")]
CC_ELITE_IN_BATTLE = 12,
[Description("好友召唤Boss")]
CC_SUMMON_BOSS = 13,
[Description("阵营战")]
CC_CAMP = 14,

/// <summary>
/// TOTAL is 15, one past the last channel, so it can bound loops or size arrays over channels. It
/// must be raised whenever a channel is added before it.
/// </summary>
[Description("频道总数")]
CC_TOTAL = 15,
};
