/// <summary>
/// Declares the numeric vocabulary the game core shares: notice categories, NPC kinds, unlockable
/// features, PK modes, item quality tiers, question difficulty, matchmaking queue settings, payment
/// kinds, random modes, rankings, red packet ranks, sex, shop currencies, and skill charge and
/// result kinds. Every member except the five trailing ENpcType kinds carries a
/// System.ComponentModel.Description attribute whose text reflection can read back for display. No
/// type holds state or logic; the integer values, explicit or implied by position, are what other
/// code relies on. Several enums close with a COUNT or END member one past their last real value,
/// for sizing arrays and bounding loops.
/// </summary>
public enum ENoticeType
{
    /// <summary>
    /// No member here has an explicit value, so each is one more than the one before, starting from
    /// NOTICE_TYPE_ROOT = 0. Inserting or removing a member anywhere shifts every later number:
    /// NOTICE_TYPE_MAIN_TASK is 12 only while the twelve members above it stay where they are.
    /// </summary>
    [System.ComponentModel.Description("根节点")]
    NOTICE_TYPE_ROOT,                           //根节点
    [System.ComponentModel.Description("下拉菜单")]
    NOTICE_TYPE_MENU,                           //下拉菜单
    [System.ComponentModel.Description("武侠列表")]
    NOTICE_TYPE_ALL_HEROS,                      //武侠列表
    [System.ComponentModel.Description("单个武侠")]
    NOTICE_TYPE_ONE_HERO,                       //单个武侠
    [System.ComponentModel.Description("英雄召唤")]
    NOTICE_TYPE_HERO_CALLING,                   //英雄召唤
    [System.ComponentModel.Description("武学")]
    NOTICE_TYPE_KUNGFU,                         //武学
    [System.ComponentModel.Description("装备")]
    NOTICE_TYPE_EQUIP,                          //装备
    [System.ComponentModel.Description("修炼")]
    NOTICE_TYPE_EVOLUTION,                      //修炼

    /// <summary>
    /// The blank lines only group the list and skip no numbers, so NOTICE_TYPE_SKILL follows
    /// NOTICE_TYPE_EVOLUTION (7) directly as 8.
    /// </summary>
    [System.ComponentModel.Description("技能升级")]
    NOTICE_TYPE_SKILL,                          //技能升级
    [System.ComponentModel.Description("侠客等级")]
    NOTICE_TYPE_HERO_LEVEL,                     //侠客等级
    [System.ComponentModel.Description("情缘")]
    NOTICE_TYPE_YOKE_SKILL,                     //情缘
    [System.ComponentModel.Description("侠客境界")]
    NOTICE_TYPE_SUIT,                           //侠客境界
    [System.ComponentModel.Description("主线任务")]
    NOTICE_TYPE_MAIN_TASK,                      //主线任务

    [System.ComponentModel.Description("每日任务")]
    NOTICE_TYPE_DAILY_TASK,                     //每日任务
    [System.ComponentModel.Description("活动")]
    NOTICE_TYPE_ACITVITY,                       //活动
    [System.ComponentModel.Description("签到")]
    NOTICE_TYPE_SIGN,                           //签到
    [System.ComponentModel.Description("冒险")]
    NOTICE_TYPE_CHUANGDANG,                     //冒险
    [System.ComponentModel.Description("镖车")]
    NOTICE_TYPE_BIAOCHE,                        //镖车

    [System.ComponentModel.Description("竞技场")]
    NOTICE_TYPE_ARENA,                          //竞技场
    [System.ComponentModel.Description("竞技场战报")]
    NOTICE_TYPE_ARENA_BATTLE_INFO,              //竞技场战报
    [System.ComponentModel.Description("桃花迷阵")]
    NOTICE_TYPE_TAOHUA,                         //桃花迷阵
    [System.ComponentModel.Description("百层塔")]
    NOTICE_TYPE_HUNDREDS_TOWERS,                //百层塔
    [System.ComponentModel.Description("抽卡")]
    NOTICE_TYPE_LOTTERY,                        //抽卡

    /// <summary>
    /// The LOTTERY and SWORDTOMB entries form one block running 22 to 27, with NOTICE_TYPE_LOTTERY
    /// (22) directly above NOTICE_TYPE_NORMAL_LOTTERY (23).
    /// </summary>
    [System.ComponentModel.Description("普通抽奖")]
    NOTICE_TYPE_NORMAL_LOTTERY,                 //普通抽奖
    [System.ComponentModel.Description("免费金币梯抽卡")]
    NOTICE_TYPE_LOTTERY_GOLD_FREE,              //免费金币梯抽卡
    [System.ComponentModel.Description("免费元宝抽卡")]
    NOTICE_TYPE_LOTTERY_YUANBAO_FREE,           //免费元宝抽卡
    [System.ComponentModel.Description("神兵阁抽奖")]
    NOTICE_TYPE_SWORDTOMB_LOTTERY,              //神兵阁抽奖
    [System.ComponentModel.Description("免费神兵阁抽奖")]
    NOTICE_TYPE_SWORDTOMB_FREE,                 //免费神兵阁抽奖

    /// <summary>
    /// Mail and the three chat entries take 28 to 31. An integer kept elsewhere for one of these
    /// kinds names the same member only while the order above it is unchanged.
    /// </summary>
    [System.ComponentModel.Description("邮件")]
    NOTICE_TYPE_MAIL,                           //邮件
    [System.ComponentModel.Description("聊天")]
    NOTICE_TYPE_CHAT,                           //聊天
    [System.ComponentModel.Description("私聊频道")]
    NOTICE_TYPE_CHAT_PRIVATE,                   //私聊频道
    [System.ComponentModel.Description("公会聊天")]
    NOTICE_TYPE_CHAT_GUILD,                     //公会聊天
    [System.ComponentModel.Description("剧情")]
    NOTICE_TYPE_GATE,                           //剧情

    [System.ComponentModel.Description("关卡宝箱")]
    NOTICE_TYPE_GATE_BOX,                       //关卡宝箱
    [System.ComponentModel.Description("精英关卡宝箱")]
    NOTICE_TYPE_ELITE_GATE_BOX,                 //精英关卡宝箱
    [System.ComponentModel.Description("主题商店")]
    NOTICE_TYPE_THEME_SHOP,                     //主题商店
    [System.ComponentModel.Description("七日活动")]
    NOTICE_TYPE_SEVEN_DAY,                      //七日活动
    [System.ComponentModel.Description("每日福利")]
    NOTICE_TYPE_DAILY_BENEFIT,                  //每日福利
    [System.ComponentModel.Description("主题任务1")]
    NOTICE_TYPE_THEME1_TASK,                    //主题任务1
    [System.ComponentModel.Description("主题任务2")]
    NOTICE_TYPE_THEME2_TASK,                    //主题任务2
    [System.ComponentModel.Description("充值活动")]
    NOTICE_TYPE_RECHARGE_ACTIVITY,              //充值活动
    [System.ComponentModel.Description("首充")]
    NOTICE_TYPE_FIRST_RECHARGE,                 //首充
    [System.ComponentModel.Description("累计充值")]
    NOTICE_TYPE_ACCUMULATIVE_RECHARGE,          //累计充值
    [System.ComponentModel.Description("月卡")]
    NOTICE_TYPE_MONTH_CARD,                     //月卡
    [System.ComponentModel.Description("成长计划")]
    NOTICE_TYPE_GROWTH_PLAY,                    //成长计划
    [System.ComponentModel.Description("成长基金")]
    NOTICE_TYPE_GROWTH_FUND,                    //成长基金
    [System.ComponentModel.Description("全民福利")]
    NOTICE_TYPE_NATIONAL_WELFARE,               //全民福利
    [System.ComponentModel.Description("购买体力")]
    NOTICE_TYPE_BUY_TILI,                       //购买体力
    [System.ComponentModel.Description("大转盘")]
    NOTICE_TYPE_ZHUANPAN,                      //大转盘

    [System.ComponentModel.Description("限时冲级")]
    NOTICE_TYPE_LIMIT_TIME_LEVEL_UP,            //限时冲级
    [System.ComponentModel.Description("冲级任务")]
    NOTICE_TYPE_LEVEL_TASK,                     //冲级任务
    [System.ComponentModel.Description("战力任务")]
    NOTICE_TYPE_FIGHTINGGRADE_TASK,             //战力任务
    [System.ComponentModel.Description("礼包")]
    NOTICE_TYPE_PACKAGE,                        //礼包

    [System.ComponentModel.Description("帮派")]
    NOTICE_TYPE_GUILD,                          //帮派
    [System.ComponentModel.Description("帮派动态")]
    NOTICE_TYPE_GUILD_DYNAMIC,                  //帮派动态
    [System.ComponentModel.Description("帮派活动")]
    NOTICE_TYPE_GUILD_ACTIVITY,                 //帮派活动
    [System.ComponentModel.Description("帮派祭拜")]
    NOTICE_TYPE_GUILD_JIBAI,                    //帮派祭拜
    [System.ComponentModel.Description("守卫开封")]
    NOTICE_TYPE_GUILD_DEFEND_KAIFENG,           //守卫开封
    [System.ComponentModel.Description("商店")]
    NOTICE_TYPE_SHOP,                           //商店

    [System.ComponentModel.Description("VIP")]
    NOTICE_TYPE_VIP,                            //VIP
    [System.ComponentModel.Description("VIP礼包")]
    NOTICE_TYPE_VIP_PACKAGE,                    //VIP礼包
    /// <summary>
    /// NOTICE_TYPE_MERIDIAN_ENCHANT_QIMEN_ROOT is 61 and sits directly before NOTICE_TYPE_ENCHANT,
    /// NOTICE_TYPE_MERIDIAN and NOTICE_TYPE_QIMEN (62 to 64). Its description text names all three
    /// of them.
    /// </summary>
    [System.ComponentModel.Description("侠义经脉奇门入口")]
    NOTICE_TYPE_MERIDIAN_ENCHANT_QIMEN_ROOT,    //侠义经脉奇门入口
    [System.ComponentModel.Description("侠义")]
    NOTICE_TYPE_ENCHANT,                        //侠义
    [System.ComponentModel.Description("经脉")]
    NOTICE_TYPE_MERIDIAN,                       //经脉
    [System.ComponentModel.Description("奇门")]
    NOTICE_TYPE_QIMEN,                          //奇门
    [System.ComponentModel.Description("节日活动-兑换")]
    NOTICE_TYPE_FESTIVL_EXCHANGE,               // 节日活动-兑换

    [System.ComponentModel.Description("等级奖励")]
    NOTICE_TYPE_LEVEL_REWARD,                   // 等级奖励
    [System.ComponentModel.Description("好友")]
    NOTICE_TYPE_FRIEND,                         // 好友

    [System.ComponentModel.Description("侠义升华")]
    NOTICE_TYPE_SUBLIMATE,                      // 侠义升华
    [System.ComponentModel.Description("限时等级商品")]
    NOTICE_TYPE_LIMIT_LEVEL_GOODS,              // 限时等级商品
    [System.ComponentModel.Description("七日购买礼包")]
    NOTICE_TYPE_BUY_PACKAGE,                    // 七日购买
    [System.ComponentModel.Description("觉醒")]
    NOTICE_TYPE_AWAKE,                          // 觉醒
    /// <summary>
    /// NOTICE_TYPE_AWAKE_STEP is 72 and follows NOTICE_TYPE_AWAKE (71). A single value stands for
    /// all steps, because the enum itself holds no step number.
    /// </summary>
    [System.ComponentModel.Description("觉醒步骤")]
    NOTICE_TYPE_AWAKE_STEP,                     // 觉醒-第几步
    [System.ComponentModel.Description("专属装备")]
    NOTICE_TYPE_EXCLUSIVE_EQUIP,                // 专属装备
    [System.ComponentModel.Description("专属武学")]
    NOTICE_TYPE_EXCLUSIVE_KUNGFU,               // 专属武学
    [System.ComponentModel.Description("神兵")]
    NOTICE_TYPE_WEAPON,                         // 神兵
    [System.ComponentModel.Description("神兵升星")]
    NOTICE_TYPE_WEAPON_STAR,                    // 神兵升星
    [System.ComponentModel.Description("神兵升级")]
    NOTICE_TYPE_WEAPON_LEVEL,                   // 神兵升级
    [System.ComponentModel.Description("神兵精工")]
    NOTICE_TYPE_WEAPON_JG,                      // 神兵精工
    [System.ComponentModel.Description("节日任务")]
    NOTICE_TYPE_FESTIVAL_TASK,  // 节日任务
    [System.ComponentModel.Description("时装")]
    NOTICE_TYPE_FASHION,        // 时装
    [System.ComponentModel.Description("情义")]
    NOTICE_TYPE_FRIENDSHIP,     // 情义
    [System.ComponentModel.Description("神雕单人副本宝箱")]
    NOTICE_TYPE_SHEN_DIAO_GATE_BOX,     //神雕单人副本宝箱入口
    [System.ComponentModel.Description("神雕等级突破")]
    NOTICE_TYPE_SHEN_DIAO_LEVEL_TUPO,   //神雕等级突破
    [System.ComponentModel.Description("神雕等级限时礼包")]
    NOTICE_TYPE_SHEN_LEVEL_GOODS,   //神雕限时礼包等级购买
    [System.ComponentModel.Description("神兵神铸")]
    NOTICE_TYPE_WEAPON_GODCAST,    //神兵神铸
    [System.ComponentModel.Description("神兵神佑")]
    NOTICE_TYPE_WEAPON_GODBLESS,   //神兵神佑
    /// <summary>
    /// NOTICE_TYPE_NEIDAN_MAIN (87) and NOTICE_TYPE_NEIDAN_DEVELOP (88) sit next to each other. The
    /// attribute on 88 lists three actions, while the enum gives them one value between them.
    /// </summary>
    [System.ComponentModel.Description("内丹总入口")]
    NOTICE_TYPE_NEIDAN_MAIN,        //内丹总入口
    [System.ComponentModel.Description("内丹培养（升层、注入、洗练）")]
    NOTICE_TYPE_NEIDAN_DEVELOP,     //内丹升层、注入、洗练
    /// <summary>
    /// NOTICE_TYPE_TILIWEEKCARD (89) has attribute text but no trailing comment. Like every member
    /// here, its number comes only from its position.
    /// </summary>
    [System.ComponentModel.Description("体力周卡")]
    NOTICE_TYPE_TILIWEEKCARD,
    [System.ComponentModel.Description("累计充值2")]
    NOTICE_TYPE_ACCUMULATIVE_RECHARGE2,  // 累计充值2

    /// <summary>
    /// NOTICE_TYPE_BREAK_THROUGH is 91, the last real notice kind.
    /// </summary>
    [System.ComponentModel.Description("升华")]
    NOTICE_TYPE_BREAK_THROUGH,        // 升华

    /// <summary>
    /// NOTICE_TYPE_END is 92, one past the last real kind, so it equals the number of kinds from
    /// NOTICE_TYPE_ROOT onward. That makes it usable as a per-kind array length or a loop bound. A
    /// kind added directly above it raises it by one and keeps this true.
    /// </summary>
    [System.ComponentModel.Description("结束")]
    NOTICE_TYPE_END,
};

/// <summary>
/// NPC categories with explicit values 0 to 7 for the kinds closed by ENT_END. ENT_INVALID_NPC = 0
/// is what default(ENpcType) yields, so an NPC kind that was never set reads as this member.
/// </summary>
public enum ENpcType
{
    [System.ComponentModel.Description("普通NPC")]
    ENT_INVALID_NPC = 0,                // 普通NPC
    [System.ComponentModel.Description("普通NPC")]
    ENT_NORMAL_NPC = 1,                // 普通NPC
    [System.ComponentModel.Description("精英NPC")]
    ENT_ELITE_NPC = 2,                 // 精英NPC
    [System.ComponentModel.Description("Boss")]
    ENT_BOSS = 3,                          // Boss
    [System.ComponentModel.Description("子弹NPC")]
    ENT_BULLET = 4,                    // 子弹NPC
    [System.ComponentModel.Description("随从NPC")]
    ENT_FOLLOW = 5,                     // 随从NPC
    [System.ComponentModel.Description("陷阱NPC")]
    ENT_TRAP = 6,                       // 陷阱NPC
    /// <summary>
    /// ENT_END = 7 bounds only the first eight members. The five declared after it start at 100 and
    /// continue by position: ENpcType_PVPObj 101, ENT_NETPLAYER 102, eNT_BirthObj 103, eNT_DropObj
    /// 104. A loop or array built up to ENT_END leaves them out, and a Description lookup on them
    /// finds no attribute.
    /// </summary>
    [System.ComponentModel.Description("结尾符")]
    ENT_END = 7,               // 结尾符

    /// <summary>
    /// Kinds the client tests for that no table or protocol of this core carries; they come after
    /// the end marker, so every value above stays.
    /// </summary>
    ENpcType_Guard = 100, ENpcType_PVPObj, ENT_NETPLAYER, eNT_BirthObj, eNT_DropObj,
}

/// <summary>
/// Feature identifiers numbered explicitly from 1 to 60 with no gaps and no zero member, so
/// default(EOpenFeature) is 0 and names no feature. There is no end or count member, so any range
/// check must use FEATURE_MERIDIAN_TL = 60 directly.
/// </summary>
public enum EOpenFeature
{
    [System.ComponentModel.Description("经脉")]
    FEATURE_MERIDIAN = 1,          // 经脉
    [System.ComponentModel.Description("附魔")]
    FEATURE_ENCHANT = 2,           // 附魔
    [System.ComponentModel.Description("华山论剑")]
    FEATURE_LUNJIAN = 3,           // 华山论剑
    [System.ComponentModel.Description("天下无双")]
    FEATURE_WUSHUANG = 4,          // 天下无双
    [System.ComponentModel.Description("恩仇录")]
    FEATURE_ENCHOULU = 5,          // 恩仇录
    [System.ComponentModel.Description("盖世武侠")]
    FEATURE_GAISHIWUXIA = 6,       // 盖世武侠
    [System.ComponentModel.Description("桃花")]
    FEATURE_TAOHUA = 7,            // 桃花
    [System.ComponentModel.Description("商店")]
    FEATURE_SHOP = 8,              // 商店
    [System.ComponentModel.Description("培养-武学")]
    FEATURE_WUXUE = 9,             // 培养中武学
    [System.ComponentModel.Description("培养-装备")]
    FEATURE_EQUIP = 10,            // 培养中装备
    [System.ComponentModel.Description("培养-升星")]
    FEATURE_STAR = 11,             // 培养中升星
    [System.ComponentModel.Description("培养-情缘")]
    FEATURE_QINGYUAN = 12,         // 培养中情缘
    [System.ComponentModel.Description("主线任务")]
    FEATURE_TASK = 13,             // 主线任务
    [System.ComponentModel.Description("日常任务")]
    FEATURE_DAILY_TASK = 14,       // 日常任务
    [System.ComponentModel.Description("精英关卡")]
    FEATURE_ELITE_CAMPAIGN = 15,    // 精英关卡
    [System.ComponentModel.Description("黑市")]
    FEATURE_BLACK_MARKET = 16,     // 黑市
    [System.ComponentModel.Description("玲珑阁")]
    FEATURE_LINGLONGGE = 17,       // 玲珑
    [System.ComponentModel.Description("押镖")]
    FEATURE_YABIAO = 18,           // 押镖
    [System.ComponentModel.Description("好友")]
    FEATURE_FRIEND = 19,           // 好友
    [System.ComponentModel.Description("帮派")]
    FEATURE_GUILD = 20,            // 帮派
    [System.ComponentModel.Description("培养界面-技能升级")]
    FEATURE_SKILL_LEVELUP = 21,    // 培养界面中的技能升级
    [System.ComponentModel.Description("培养界面-英雄境界")]
    FEATURE_HERO_JINGJIE = 22,     // 培养界面中的英雄境界
    [System.ComponentModel.Description("培养界面-提升等级")]
    FEATURE_HERO_LEVELUP = 23,     // 培养界面中的英雄等级
    [System.ComponentModel.Description("招募")]
    FEATURE_RECRUITMENT = 24,      // 英雄招募
    [System.ComponentModel.Description("辅助控制")]
    FEATURE_OPERATION_ASSIST = 25,      // 辅助操作控制
    [System.ComponentModel.Description("托管控制")]
    FEATURE_OPERATION_AUTO = 26,      // 托管操作控制
    [System.ComponentModel.Description("章节宝箱")]
    FEATURE_CHAPTER_BOX = 27,      // 章节宝箱
    /// <summary>
    /// FEATURE_NEXT_BATTLE = 28 gates a single button, per its description, rather than a whole
    /// screen. Feature values here can guard a button as well as a module.
    /// </summary>
    [System.ComponentModel.Description("推关战斗结束，是否开放‘下一关’按钮")]
    FEATURE_NEXT_BATTLE = 28,      // 推关的下一关按钮

    [System.ComponentModel.Description("钱庄")]
    FEATURE_MONEY_SHOP = 29,       // 钱庄
    [System.ComponentModel.Description("登录送英雄")]
    FEATURE_GIVE_HERO = 30,        // 登录送英雄
    [System.ComponentModel.Description("精炼材料1")]
    FEATURE_REFINING_MATERIAL1 = 31,// 精炼材料1
    [System.ComponentModel.Description("精炼材料2")]
    FEATURE_REFINING_MATERIAL2 = 32,// 精炼材料2
    [System.ComponentModel.Description("精炼材料3")]
    FEATURE_REFINING_MATERIAL3 = 33,// 精炼材料3
    [System.ComponentModel.Description("精炼材料4")]
    FEATURE_REFINING_MATERIAL4 = 34,// 精炼材料4
    [System.ComponentModel.Description("精炼材料获取按钮")]
    FEATURE_GET_REFINING_MATERIALS = 35,
    [System.ComponentModel.Description("精炼材料一键放入")]
    FEATURE_SET_REFINING_MATERIALS = 36,
    [System.ComponentModel.Description("炼化按钮")]
    FEATURE_REFINING = 37,
    [System.ComponentModel.Description("百层塔")]
    FEATURE_HUNDREDS_TOWERS = 38,   // 百层塔

    [System.ComponentModel.Description("天梯赛")]
    FEATURE_TIANTI = 39,           //天梯赛

    [System.ComponentModel.Description("关卡挑战失败时的三个前往按钮界面")]
    FEATURE_CAMPAIGN_FAILED = 40,           //关卡挑战失败时的三个前往按钮界面

    [System.ComponentModel.Description("魂匣")]
    FEATURE_SOUL_BOX = 41,                  // 魂匣
    /// <summary>
    /// FEATURE_WEAPON = 42 is the 神兵阁 entry. The weapon feature itself uses FEATURE_REAL_WEAPON =
    /// 52, as that member's description says, so a check for the weapon feature tests 52, not 42.
    /// </summary>
    [System.ComponentModel.Description("神兵阁")]
    FEATURE_WEAPON = 42,                    // 神兵阁

    [System.ComponentModel.Description("世界频道发送消息")]
    FEATURE_WORLD_SEND_MESSAGE = 43,        //世界频道发送消息，控制世界消息在指定等级(想开放的功能模块等级)发布

    [System.ComponentModel.Description("装备一键强化")]
    FEATURE_ONE_CLICK_ENHANCE = 44,         //装备一键强化

    [System.ComponentModel.Description("技能一键升级")]
    FEATURE_ONE_CLICK_SKILL_UPGRADE = 45,   //技能一键升级

    [System.ComponentModel.Description("双倍掉落")]
    FEATURE_DOUBLE_DROP = 46,               //双倍掉落

    [System.ComponentModel.Description("取名")]
    FEATURE_ACCOUNT_NAME = 47,        // 帐号取名

    [System.ComponentModel.Description("侠义一键提升")]
    FEATURE_ONE_CLICK_ENCHANT = 48,  // 侠义一键提升

    [System.ComponentModel.Description("传功")]
    FEATURE_CHUAN_GONG = 49,        //传功

    [System.ComponentModel.Description("熔炉商店")]
    FEATURE_RONG_LU_SHOP = 50,         // 熔炉商店

    [System.ComponentModel.Description("PK3V3")]
    FEATURE_PK3V3 = 51,         //3v3
    [System.ComponentModel.Description("神兵，FEATURE_WEAPON已经被占用了……")]
    FEATURE_REAL_WEAPON = 52,    // 神兵

    [System.ComponentModel.Description("情义")]
    FEATURE_FRIENDSHIP = 53,    //情义

    [System.ComponentModel.Description("神雕副本")]
    FEATURE_SHEN_DIAO = 54,     //神雕副本

    [System.ComponentModel.Description("好友Boss")]
    FEATURE_SUMMON_BOSS = 55,   //好友Boss

    [System.ComponentModel.Description("穴位")]
    FEATURE_ACUPOINT = 56,  // 穴位

    [System.ComponentModel.Description("内丹")]
    FEATURE_NEIDAN = 57, // 内丹

    [System.ComponentModel.Description("升华")]
    FEATURE_BREAK_THROUGH = 58, // 升华

    [System.ComponentModel.Description("阵营战")]
    FEATURE_CAMPAIGN_WAR = 59, // 阵营战

    [System.ComponentModel.Description("通络")]
    FEATURE_MERIDIAN_TL = 60, // 通络
};

/// <summary>
/// Values run 0 to 5 by position. Count = 5 equals the number of modes before it, so it can size an
/// array indexed by the mode value, for example one slot each for PK1V1 through PK2V2Streak.
/// </summary>
public enum EPKType
{
    [System.ComponentModel.Description("PK1V1")]
    PK1V1 = 0,         //PK1V1
    [System.ComponentModel.Description("PK2V2")]
    PK2V2,             //PK2V2
    [System.ComponentModel.Description("PK3V3")]
    PK3V3,             //PK3V3
    [System.ComponentModel.Description("PK2V2Score")]
    PK2V2Score,        //PK2V2Score
    [System.ComponentModel.Description("PK2V2Streak")]
    PK2V2Streak,       //PK2V2Streak
    [System.ComponentModel.Description("Count")]
    Count,             //Count
};

/// <summary>
/// Quality tiers with explicit values 0 to 58, plus QUALITY_END implied as 59. Because values rise
/// in the listed order, comparing two qualities as numbers ranks them in that order: QUALITY_PURPLE
/// (5) &lt; QUALITY_ORANGE (8) &lt; QUALITY_RED (12) &lt; QUALITY_GLOD (17).
/// </summary>
public enum EQuality
{
    /// <summary>
    /// QUALITY_NONE is also default(EQuality), so an unset quality reads as none rather than white;
    /// white starts at 1.
    /// </summary>
    [System.ComponentModel.Description("无效值")]
    QUALITY_NONE = 0,             // 无效值
    [System.ComponentModel.Description("白")]
    QUALITY_WHITE = 1,             //白
    [System.ComponentModel.Description("绿")]
    QUALITY_GREEN = 2,          //绿
    [System.ComponentModel.Description("蓝")]
    QUALITY_BLUE = 3,               //蓝
    /// <summary>
    /// Each base color is followed by its +n steps at the next values, so a step is the base value
    /// plus n: 蓝+1 is QUALITY_BLUE (3) + 1 = 4.
    /// </summary>
    [System.ComponentModel.Description("蓝+1")]
    QUALITY_BLUE1 = 4,              //蓝+1
    [System.ComponentModel.Description("紫")]
    QUALITY_PURPLE = 5,         //紫
    [System.ComponentModel.Description("紫+1")]
    QUALITY_PURPLE1 = 6,        //紫+1
    [System.ComponentModel.Description("紫+2")]
    QUALITY_PURPLE2 = 7,            //紫+2
    [System.ComponentModel.Description("橙")]
    QUALITY_ORANGE = 8,         //橙
    [System.ComponentModel.Description("橙+1")]
    QUALITY_ORANGE1 = 9,            //橙+1
    [System.ComponentModel.Description("橙+2")]
    QUALITY_ORANGE2 = 10,               //橙+2
    [System.ComponentModel.Description("橙+3")]
    QUALITY_ORANGE3 = 11,               //橙+3
    [System.ComponentModel.Description("红")]
    QUALITY_RED = 12,               //红
    [System.ComponentModel.Description("红+1")]
    QUALITY_RED1 = 13,              //红+1
    [System.ComponentModel.Description("红+2")]
    QUALITY_RED2 = 14,              //红+2
    [System.ComponentModel.Description("红+3")]
    QUALITY_RED3 = 15,              //红+3
    [System.ComponentModel.Description("红+4")]
    QUALITY_RED4 = 16,              //红+4
    /// <summary>
    /// QUALITY_GLOD through QUALITY_GLOD5 take 17 to 22. By the base-plus-step rule, 金+3 is 17 + 3
    /// = 20, which is QUALITY_GLOD3.
    /// </summary>
    [System.ComponentModel.Description("金")]
    QUALITY_GLOD = 17,               //金
    [System.ComponentModel.Description("金+1")]
    QUALITY_GLOD1 = 18,               //金+1
    [System.ComponentModel.Description("金+2")]
    QUALITY_GLOD2 = 19,               //金+2
    [System.ComponentModel.Description("金+3")]
    QUALITY_GLOD3 = 20,               //金+3
    [System.ComponentModel.Description("金+4")]
    QUALITY_GLOD4 = 21,               //金+4
    [System.ComponentModel.Description("金+5")]
    QUALITY_GLOD5 = 22,               //金+5
    /// <summary>
    /// Gray runs 23 to 26 and black 27 to 30. QUALITY_BLACK3 = 30 is the highest value that has
    /// color text.
    /// </summary>
    [System.ComponentModel.Description("灰")]
    QUALITY_GRAY = 23,        //灰
    [System.ComponentModel.Description("灰+1")]
    QUALITY_GRAY1 = 24,        //灰+1
    [System.ComponentModel.Description("灰+2")]
    QUALITY_GRAY2 = 25,            //灰+2
    [System.ComponentModel.Description("灰+3")]
    QUALITY_GRAY3 = 26,            //灰+3
    [System.ComponentModel.Description("黑")]
    QUALITY_BLACK = 27,            //黑
    [System.ComponentModel.Description("黑+1")]
    QUALITY_BLACK1 = 28,               //黑+1
    [System.ComponentModel.Description("黑+2")]
    QUALITY_BLACK2 = 29,               //黑+2
    [System.ComponentModel.Description("黑+3")]
    QUALITY_BLACK3 = 30,               //黑+3

    /// <summary>
    /// Values 31 to 58 use their own member name as the description and name no color. They fill
    /// the range up to QUALITY_END, so a value such as 40 still converts to a named member.
    /// </summary>
    [System.ComponentModel.Description("QUALITY_31")]
    QUALITY_31 = 31,
    [System.ComponentModel.Description("QUALITY_32")]
    QUALITY_32 = 32,
    [System.ComponentModel.Description("QUALITY_33")]
    QUALITY_33 = 33,
    [System.ComponentModel.Description("QUALITY_34")]
    QUALITY_34 = 34,
    [System.ComponentModel.Description("QUALITY_35")]
    QUALITY_35 = 35,
    [System.ComponentModel.Description("QUALITY_36")]
    QUALITY_36 = 36,
    [System.ComponentModel.Description("QUALITY_37")]
    QUALITY_37 = 37,
    [System.ComponentModel.Description("QUALITY_38")]
    QUALITY_38 = 38,
    [System.ComponentModel.Description("QUALITY_39")]
    QUALITY_39 = 39,
    [System.ComponentModel.Description("QUALITY_40")]
    QUALITY_40 = 40,
    [System.ComponentModel.Description("QUALITY_41")]
    QUALITY_41 = 41,
    [System.ComponentModel.Description("QUALITY_42")]
    QUALITY_42 = 42,
    [System.ComponentModel.Description("QUALITY_43")]
    QUALITY_43 = 43,
    [System.ComponentModel.Description("QUALITY_44")]
    QUALITY_44 = 44,
    [System.ComponentModel.Description("QUALITY_45")]
    QUALITY_45 = 45,
    [System.ComponentModel.Description("QUALITY_46")]
    QUALITY_46 = 46,
    [System.ComponentModel.Description("QUALITY_47")]
    QUALITY_47 = 47,
    [System.ComponentModel.Description("QUALITY_48")]
    QUALITY_48 = 48,
    [System.ComponentModel.Description("QUALITY_49")]
    QUALITY_49 = 49,
    [System.ComponentModel.Description("QUALITY_50")]
    QUALITY_50 = 50,
    [System.ComponentModel.Description("QUALITY_51")]
    QUALITY_51 = 51,
    [System.ComponentModel.Description("QUALITY_52")]
    QUALITY_52 = 52,
    [System.ComponentModel.Description("QUALITY_53")]
    QUALITY_53 = 53,
    [System.ComponentModel.Description("QUALITY_54")]
    QUALITY_54 = 54,
    [System.ComponentModel.Description("QUALITY_55")]
    QUALITY_55 = 55,
    [System.ComponentModel.Description("QUALITY_56")]
    QUALITY_56 = 56,
    [System.ComponentModel.Description("QUALITY_57")]
    QUALITY_57 = 57,
    [System.ComponentModel.Description("QUALITY_58")]
    QUALITY_58 = 58,
    
    
    /// <summary>
    /// QUALITY_END has no explicit value and follows QUALITY_58, so it is 59, one past every
    /// defined value including QUALITY_NONE. A value from 0 up to but not including QUALITY_END is
    /// in range, and adding tiers after 58 moves this bound with them.
    /// </summary>
    [System.ComponentModel.Description("结束符")]
    QUALITY_END ,   //结束符
};
/// <summary>
/// Three difficulty levels numbered 0 to 2 by position. There is no count member, and
/// QUESTION_SIMPLE is the default value.
/// </summary>
public enum EQuestionDifficult
{
    [System.ComponentModel.Description("QUESTION_SIMPLE")]
    QUESTION_SIMPLE = 0,
    [System.ComponentModel.Description("QUESTION_NORMAL")]
    QUESTION_NORMAL,
    [System.ComponentModel.Description("QUESTION_DIFFICULTY")]
    QUESTION_DIFFICULTY,
};
/// <summary>
/// EQIT_ROLE is 0 and EQIT_TEAM is 1. EQIT_COUNT = 2 equals the number of queue entry kinds, so it
/// can size a per-kind array.
/// </summary>
public enum EQueueItemType
{
    [System.ComponentModel.Description("个人进行排队")]
    EQIT_ROLE = 0,     // 个人进行排队
    [System.ComponentModel.Description("组队形式进行排队")]
    EQIT_TEAM,     // 组队形式进行排队
    [System.ComponentModel.Description("总数")]
    EQIT_COUNT,     // 总数
};
/// <summary>
/// EQMT_COUNT = 2 counts the two match types before it, in the same pattern as EQueueItemType.
/// </summary>
public enum EQueueMatchType
{
    [System.ComponentModel.Description("EQMT_SINGLE")]
    EQMT_SINGLE = 0,     //EQMT_SINGLE
    [System.ComponentModel.Description("EQMT_DOUBLE")]
    EQMT_DOUBLE,     //EQMT_DOUBLE
    [System.ComponentModel.Description("EQMT_COUNT")]
    EQMT_COUNT,     //EQMT_COUNT
};
/// <summary>
/// EQP_FIRST_LOCAL = 0 is the default priority. EQP_COUNT = 3 counts the three priorities before
/// it.
/// </summary>
public enum EQueuePriority
{
    [System.ComponentModel.Description("EQP_FIRST_LOCAL")]
    EQP_FIRST_LOCAL = 0,     //EQP_FIRST_LOCAL
    [System.ComponentModel.Description("EQP_FROCE_CROSS")]
    EQP_FROCE_CROSS,     //EQP_FROCE_CROSS
    [System.ComponentModel.Description("EQP_NOT_CROSS")]
    EQP_NOT_CROSS,     //EQP_NOT_CROSS
    [System.ComponentModel.Description("EQP_COUNT")]
    EQP_COUNT,     //EQP_COUNT
};
/// <summary>
/// EQT_INVALID = 0 takes the zero slot, so EQT_COUNT = 7 counts it too: six real queue kinds at 1
/// to 6 plus the invalid one. An array of length EQT_COUNT indexed by the type therefore covers 0
/// to 6.
/// </summary>
public enum EQueueType
{
    [System.ComponentModel.Description("无效")]
    EQT_INVALID = 0,     // 无效
    [System.ComponentModel.Description("单人天梯赛")]
    EQT_SINGLE,     // 单人天梯赛
    [System.ComponentModel.Description("组队赛")]
    EQT_TEAM,     // 组队赛
    [System.ComponentModel.Description("帮派组队赛")]
    EQT_GUILD_TEAM,     // 帮派组队赛
    [System.ComponentModel.Description("3v3赛")]
    EQT_PK3V3,     // 3v3赛
    [System.ComponentModel.Description("神雕副本")]
    EQT_SHEN_DIAO, // 神雕副本
    /// <summary>
    /// EQT_PK2V2 is 6, after EQT_SHEN_DIAO (5), so list order and not team size decides each
    /// number. A kind added before EQT_COUNT raises EQT_COUNT by one.
    /// </summary>
    [System.ComponentModel.Description("2v2赛")]
    EQT_PK2V2, // 2v2赛
    [System.ComponentModel.Description("总数")]
    EQT_COUNT,     // 总数
};
/// <summary>
/// Payment kinds numbered 0 to 9 by position, with no count member. The zero value, ECT_YUANBAO, is
/// a real charge kind, so an unset ERMBChargeType reads as a yuanbao charge.
/// </summary>
public enum ERMBChargeType
{
    [System.ComponentModel.Description("充元宝")]
    ECT_YUANBAO = 0,    //充元宝
    [System.ComponentModel.Description("月卡")]
    ECT_MONTH_CARD,     //月卡
    [System.ComponentModel.Description("终身卡")]
    ECT_FOREVER_CARD,   //终身卡
    [System.ComponentModel.Description("购买体力")]
    ECT_TILI,           //购买体力
    [System.ComponentModel.Description("购买限时等级礼包")]
    ECT_LEVEL_GOODS,    //购买限时等级礼包
    [System.ComponentModel.Description("冲红包")]
    ECT_RED_PACKET,     //冲红包
    [System.ComponentModel.Description("购买体力")]
    ECT_REBUY_YIYUAN_TILI,   //购买体力
    [System.ComponentModel.Description("购买限时神等级礼包")]
    ECT_SHEN_LEVEL_GOODS,    //购买限时神等级礼包
    [System.ComponentModel.Description("购买人民币礼包")]
    ECT_MONEY_GIFT,          //购买人民币礼包
    [System.ComponentModel.Description("体力周卡")]
    ECT_TILI_WEEK_CARD,      //体力周卡
};
/// <summary>
/// Two random modes: ERM_FAKE_RAND = 0, which is also the default, and ERM_REAL_RAND = 1.
/// </summary>
public enum ERandMode
{
    [System.ComponentModel.Description("ERM_FAKE_RAND")]
    ERM_FAKE_RAND = 0,     // ERM_FAKE_RAND
    [System.ComponentModel.Description("ERM_REAL_RAND")]
    ERM_REAL_RAND,     // ERM_REAL_RAND
};
/// <summary>
/// Ranking kinds with ERT_RANK_NONE = 0 as the default. The real rankings run 1 to 11 by position.
/// </summary>
public enum ERankType
{
    [System.ComponentModel.Description("无效值")]
    ERT_RANK_NONE = 0,                  //无效值
    [System.ComponentModel.Description("总战力排名")]
    ERT_RANK_FIGHTINGGRADE,             //总战力排名
    [System.ComponentModel.Description("战队等级排名")]
    ERT_RANK_LEVEL,                     //战队等级排名
    [System.ComponentModel.Description("竞技场排名")]
    ERT_RANK_ARENA,                     //竞技场排名
    [System.ComponentModel.Description("争霸单次伤害排名")]
    ERT_RANK_ZHENGBA_MAX_DAMAGE,        //争霸单次伤害排名
    [System.ComponentModel.Description("争霸总伤害排名")]
    ERT_RANK_ZHENGBA_ALL_DAMAGE,    //争霸总伤害排名
    [System.ComponentModel.Description("帮派排名")]
    ERT_RANK_GUILD,                     //帮派排名
    [System.ComponentModel.Description("百层塔星星数排名")]
    ERT_RANK_TOWERS_STARS,              //百层塔星星数排名
    [System.ComponentModel.Description("天梯排名")]
    ERT_RANK_TIANTI,       //天梯排名
    [System.ComponentModel.Description("帮会BOSS总伤害")]
    ERT_RANK_GUILDBOSS,       //帮会BOSS总伤害
    [System.ComponentModel.Description("帮会BOSS总伤害")]
    ERT_RANK_ELITE_WATCHING,       //帮会BOSS总伤害
    [System.ComponentModel.Description("疯狂开宝箱排名")]
    ERT_RANK_CRAZY_OPEN_BOX,       //疯狂开宝箱排名
    /// <summary>
    /// ERT_RANK_END is 12, one past ERT_RANK_CRAZY_OPEN_BOX (11). An array of length ERT_RANK_END
    /// indexed by rank type has an unused slot 0 for ERT_RANK_NONE.
    /// </summary>
    [System.ComponentModel.Description("结尾")]
    ERT_RANK_END,
};
/// <summary>
/// Four red packet leaderboards numbered 0 to 3: guild give and grab at 0 and 1, then server give
/// and grab at 2 and 3. There is no count member.
/// </summary>
public enum ERedPacketRankType
{
    [System.ComponentModel.Description("本帮发放榜")]
    RED_PACKET_GUILD_GIVE_RANK = 0,     // 本帮发放榜
    [System.ComponentModel.Description("本帮领取榜")]
    RED_PACKET_GUILD_GRAB_RANK,     // 本帮领取榜
    [System.ComponentModel.Description("本服发放榜")]
    RED_PACKET_SERVER_GIVE_RANK,     // 本服发放榜
    [System.ComponentModel.Description("本服领取榜")]
    RED_PACKET_SERVER_GRAB_RANK,     // 本服领取榜
};
/// <summary>
/// ESEX_INVALIDE = 0 is the default, so an unset sex is neither male nor female. The real values
/// are 1 to 3.
/// </summary>
public enum ESex
{
    [System.ComponentModel.Description("ESEX_INVALIDE")]
    ESEX_INVALIDE = 0,      //ESEX_INVALIDE
    [System.ComponentModel.Description("ESEX_MALE")]
    ESEX_MALE,      //ESEX_MALE
    [System.ComponentModel.Description("ESEX_FEMALE")]
    ESEX_FEMALE,    //ESEX_FEMALE
    [System.ComponentModel.Description("ESEX_MIDDLE")]
    ESEX_MIDDLE,    //ESEX_MIDDLE
};
/// <summary>
/// CURRENCYTYPE_NONE = 0 is the default, and the real currencies are 1 to 4. CURRENCYTYPE_CURRENCY
/// is a single value covering the various tokens, so the enum alone cannot tell one token from
/// another.
/// </summary>
public enum EShopCurrencyType
{
    [System.ComponentModel.Description("无效值")]
    CURRENCYTYPE_NONE = 0,      //无效值
    [System.ComponentModel.Description("金币")]
    CURRENCYTYPE_GOLD,      //金币
    [System.ComponentModel.Description("元宝")]
    CURRENCYTYPE_YUANBAO,       //元宝
    [System.ComponentModel.Description("各种代币")]
    CURRENCYTYPE_CURRENCY,       //各种代币
    [System.ComponentModel.Description("贡献点")]
    CURRENCYTYPE_CONTRIBUTION,       //贡献点
};

/// <summary>
/// The Description on the enum type labels the whole set, separately from the per-member texts.
/// Values run 0 to 3, and ESCT_SPEED is the default.
/// </summary>
[System.ComponentModel.Description("冲锋类型")]
public enum ESkillChargeType
{
    [System.ComponentModel.Description("固定速度冲锋")]
    ESCT_SPEED = 0,             // 固定速度冲锋
    [System.ComponentModel.Description("固定时间冲锋")]
    ESCT_TIME,              // 固定时间冲锋
    [System.ComponentModel.Description("自由冲锋")]
    ESCT_FREE,              // 自由冲锋
    [System.ComponentModel.Description("固定时间定点冲锋")]
    ESCT_STATICPOS_TIME,    // 固定时间定点冲锋
};
/// <summary>
/// Explicit values 0 to 3 fix each result regardless of member order. Success = 0 is also
/// default(ESkillResult), so an unset result reads as a plain success rather than a miss.
/// </summary>
[System.ComponentModel.Description("技能结果")]
public enum ESkillResult
{
    [System.ComponentModel.Description("成功")]
    Success = 0,        // 成功
    [System.ComponentModel.Description("暴击")]
    Mortal = 1,         // 暴击
    [System.ComponentModel.Description("未命中")]
    Miss = 2,           // 未命中
    [System.ComponentModel.Description("躲闪")]
    Dodge = 3,          // 躲闪
};
