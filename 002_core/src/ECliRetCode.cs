/// <summary>
/// Gives every result code a client request can come back with a fixed integer, and a display
/// message (mostly Chinese) through a System.ComponentModel.DescriptionAttribute on every member.
/// Values are set explicitly and run without gaps from ECRC_SUCCESS = 0 up to 589. Plain comments
/// group them by feature, and the team, meridian, enchant and queue groups are also bracketed by
/// BEGIN and END members. To turn a code into text, cast the integer to ECliRetCode, find the field
/// of that name by reflection and read the attribute's Description; the trailing // comments never
/// reach that text. Enum members are compile-time constants, so a renumbered value reaches other
/// assemblies only after they are rebuilt.
/// </summary>
public enum ECliRetCode
{
    /// <summary>
    /// Zero is the only value whose text is plain success, so the normal path can test for
    /// ECRC_SUCCESS or the integer 0. Do not treat every non-zero value as a failure, though: 122,
    /// 123 and 124 also carry success wording. An integer with no member here, such as 590, still
    /// casts to ECliRetCode, but its ToString is "590" and no field has that name. A Description
    /// lookup must therefore allow for a missing field or attribute.
    /// </summary>
    [System.ComponentModel.Description("成功")]
    ECRC_SUCCESS=0,

    //通用错误
    [System.ComponentModel.Description("致命错误")]
	ECRC_FAIL=1,								//致命错误
	/// <summary>
	/// Starts the run of general codes 2 to 11, which are not tied to one feature. Their names use
	/// mixed prefixes (LOGOUT_, ACCOUNT_, CROSS_, LOGIN_, TOKEN_, ACTIVATE_) instead of one group
	/// prefix.
	/// </summary>
	[System.ComponentModel.Description("超时")]
	ECRC_TIME_OUT=2,							//请求超时
	/// <summary>
	/// Has exactly the same Description text, "repeat login", as ECRC_LOGIN_FAIL_HAS_LOGIN (9).
	/// Anything that maps the shown text back to a value cannot tell 3 from 9, so compare the
	/// integers.
	/// </summary>
	[System.ComponentModel.Description("重复登录")]
	ECRC_LOGOUT_REPEAT_LOGIN=3,					//重复登录
	/// <summary>
	/// The account-banned result. Later bans on single features have their own codes, such as 380
	/// for the arena and the chat bans from 343 on, so this one covers the whole account.
	/// </summary>
	[System.ComponentModel.Description("帐号被封禁")]
	ECRC_ACCOUNT_FORBID=4,						//帐号被封禁
	/// <summary>
	/// One of two cross-server codes in the general group, together with ECRC_CROSS_SYSTEM_CLOSED
	/// (7). The queue group adds its own cross-server refusals at 152 and 153.
	/// </summary>
	[System.ComponentModel.Description("跨服登录失败")]
	ECRC_CROSS_LOGIN_FAIL=5,					//跨服登录失败
	/// <summary>
	/// The misspelling PALYER is part of the identifier. Enum.Parse or any other lookup by name
	/// must use the name exactly as written.
	/// </summary>
	[System.ComponentModel.Description("最大在线人数已满")]
	ECRC_LOGIN_MAX_PALYER_ERROR=6,              //最大在线人数已满
	/// <summary>
	/// The text says the feature is not supported while on a cross-server. ECRC_SYSTEM_NOT_OPEN
	/// (222) says only that the system is not open, with no cross-server condition.
	/// </summary>
	[System.ComponentModel.Description("跨服不支持该功能")]
	ECRC_CROSS_SYSTEM_CLOSED=7,                 //跨服不支持该功能
	/// <summary>
	/// The name mentions a token, but the Description says the account or password is wrong. A
	/// player sees only the Description text, never the name.
	/// </summary>
	[System.ComponentModel.Description("帐号密码错误")]
	ECRC_TOKEN_ERROR=8,                         //帐号密码错误
	[System.ComponentModel.Description("重复登录")]
	ECRC_LOGIN_FAIL_HAS_LOGIN=9,				//重复登陆
	/// <summary>
	/// Activation-code pair: 10 for a code that is not valid, 11 for a code used a second time. The
	/// redeem-code group 229 to 235 is separate and uses the ECRC_NEWBIE_CARD_ prefix.
	/// </summary>
	[System.ComponentModel.Description("非法激活码")]
	ECRC_ACTIVATE_CODE_ERROR=10,                //非法激活码
	[System.ComponentModel.Description("激活码重复使用")]
	ECRC_ACTIVATE_CODE_DUPLICATE=11,			//重复使用激活码

	//副本错误
	[System.ComponentModel.Description("场景id非法")]
	ECRC_NO_MAP_ID=12,							//场景id非法
	/// <summary>
	/// The dungeon group runs from 12 to 25. This code is for a stage the player's progress has not
	/// reached yet; 12 is for a scene id that is not valid at all.
	/// </summary>
	[System.ComponentModel.Description("进度还没到该关卡")]
	ECRC_NOT_CAN_START_MISSION=13,              //进度还没到该关卡
	/// <summary>
	/// The daily-count limit for stages. Other features have their own daily-limit codes, such as
	/// 179 for the arena, 187 for ECRC_ZHENGBA_ and 364 for daily purchases, so return the code
	/// that belongs to the feature being checked.
	/// </summary>
	[System.ComponentModel.Description("当日次数已用完")]
	ECRC_MISSION_DAY_COUNT_ERROR=14,            //当日次数已用完
	/// <summary>
	/// Minor stages have two refusals: 15 when the stage is played again, 16 when it is reset.
	/// </summary>
	[System.ComponentModel.Description("小关卡不能重复打")]
	ECRC_MINOR_MISSION_ERROR=15,                //小关卡不能重复打
	[System.ComponentModel.Description("小关卡不能重置")]
	ECRC_MINOR_MISSION_RESET_ERROR=16,          //小关卡不能重置
	/// <summary>
	/// Sweeping has two separate preconditions: 17 when the three-star rating is missing, 18 when
	/// the stage has not been cleared.
	/// </summary>
	[System.ComponentModel.Description("扫荡需要三星评价")]
	ECRC_SAODANG_NEED_SAN_XING=17,              //扫荡需要三星评价
	[System.ComponentModel.Description("扫荡需要通关")]
	ECRC_SAODANG_NEED_PASS=18,                  //扫荡需要通关
	/// <summary>
	/// The first of the currency and ticket shortages, 19 to 22: gold, then the premium currency,
	/// then sweep tickets, then stamina.
	/// </summary>
	[System.ComponentModel.Description("金币不足")]
	ECRC_NOT_ENOUGH_GOLD=19,					//金币不足
	/// <summary>
	/// The name says YUANBAO, but the Description says diamonds; the trailing comment keeps the
	/// YUANBAO word. A lookup returns the attribute text. Later codes such as 371 and 464 use the
	/// YUANBAO word in their own text.
	/// </summary>
	[System.ComponentModel.Description("钻石不足")]
	ECRC_NOT_ENOUGH_YUANBAO=20,					//元宝不足
	/// <summary>
	/// A shortage of sweep tickets. It is separate from 221, which says the purchasable sweep
	/// resets are used up.
	/// </summary>
	[System.ComponentModel.Description("扫荡券不足")]
	ECRC_NOT_ENOUGH_SAO_DANG_TICKET=21,			//扫荡券不足
	/// <summary>
	/// 22 is for too little stamina to spend. 23 is for an addition that goes past the allowed
	/// amount. Both are separate from 71, the cap on how many times stamina can be bought.
	/// </summary>
	[System.ComponentModel.Description("体力不足")]
	ECRC_NOT_ENOUGH_TILI=22,					//体力不足
	[System.ComponentModel.Description("增加的体力超限")]
	ECRC_TILI_DELTA_EXCEED=23,					//增加的体力超限
	/// <summary>
	/// Both guard the sign of an amount: 24 when an amount to add is negative, 25 when an amount to
	/// remove is negative. A shortfall of a positive amount is described by the 'not enough' codes
	/// 19 to 22 instead.
	/// </summary>
	[System.ComponentModel.Description("增加的数值为负")]
	ECRC_ADD_NEGATIVE_VALUE=24,					//增加的数值为负
	[System.ComponentModel.Description("减少的数值为负")]
	ECRC_DELETE_NEGATIVE_VALUE=25,				//减少的数值为负

	//item错误
	[System.ComponentModel.Description("该ITEMID不存在")]
	ECRC_ITEM_WRONG_ITEMID=26,					//该ITEMID不存在
	/// <summary>
	/// In the item group 26 to 29, 26 rejects an unknown ITEMID and 27 an unknown GUID. The two
	/// identifiers are checked separately, so return the code for the lookup that actually failed.
	/// </summary>
	[System.ComponentModel.Description("该GUID不存在")]
	ECRC_ITEM_WRONG_GUID=27,					//该GUID不存在
	/// <summary>
	/// A wrong item type, for example an item whose type does not fit the action. It is separate
	/// from 61, the general item-use error.
	/// </summary>
	[System.ComponentModel.Description("错误ITEM类型")]
	ECRC_ITEM_WRONG_ITEMTYPE=28,				//错误ITEM类型
	/// <summary>
	/// The player holds too few of an item. Compare 34, where the shop's stock has run out rather
	/// than the player's.
	/// </summary>
	[System.ComponentModel.Description("该物品数量不足")]
	ECRC_ITEM_NOT_ENOUGH_ITEM=29,				//该物品数量不足

	//商店错误
	[System.ComponentModel.Description("错误的商店类型")]
	ECRC_SHOP_WRONG_SHOPTYPE=30,				//错误的商店类型
	/// <summary>
	/// Shop group 30 to 35. 30 rejects the shop type and 31 rejects the goods id.
	/// </summary>
	[System.ComponentModel.Description("该商品不存在")]
	ECRC_SHOP_WRONG_GOODSID=31,					//该商品不存在
	/// <summary>
	/// 32 is for a goods position that is not valid. 33 is for a position that does not match the
	/// goods at that place.
	/// </summary>
	[System.ComponentModel.Description("商品位置错误")]
	ECRC_SHOP_WRONG_GOODS_POSITION=32,			//商品位置错误
	[System.ComponentModel.Description("商品位置不匹配")]
	ECRC_SHOP_WRONG_POSITION_DISMATCH=33,		//商品位置不匹配

	/// <summary>
	/// The shop's stock of an item is sold out. It is separate from 366, where an item cannot be
	/// bought yet because its time has not come.
	/// </summary>
	[System.ComponentModel.Description("商店中物品已卖光")]
	ECRC_SHOP_NOT_ENOUGH_ITEM=34,				//商店中物品已卖光
	/// <summary>
	/// The shop's refresh count is used up, the last shop code before the hero-growth group starts
	/// at 36.
	/// </summary>
	[System.ComponentModel.Description("商店刷新次数不足")]
	ECRC_SHOP_NOT_ENOUGH_REFRESHCOUNT=35,		//商店刷新次数不足

	//英雄养成错误
	[System.ComponentModel.Description("英雄已达最大星级")]
    ECRC_HERO_MAX_STAR_LEVEL = 36,              //英雄已达最大星级
    /// <summary>
    /// The shortage for hero-growth material. It sits between the maximum-star code 36 and the
    /// star-level-not-found code 38.
    /// </summary>
    [System.ComponentModel.Description("没有足够的侠魂")]
	ECRC_HERO_NOT_ENOUGH_SOUL=37,				//没有足够的侠魂
    /// <summary>
    /// The requested star level does not exist. It is separate from 36, where the hero has already
    /// reached the highest star level.
    /// </summary>
    [System.ComponentModel.Description("不存在该星级")]
	ECRC_HERO_NO_STAR_LEVEL=38,					//不存在该星级
	/// <summary>
	/// The kungfu codes 39 to 47 go in steps: the kungfu does not exist (39), is not owned (40),
	/// cannot be equipped at this level (41), does not belong to this kungfu level (42), and then
	/// the level and compound limits.
	/// </summary>
	[System.ComponentModel.Description("不存在该武学")]
	ECRC_KUNGFU_NO_EXIST=39,					//不存在该武学
	[System.ComponentModel.Description("未获得该武学")]
	ECRC_KUNGFU_NOT_OWN=40,						//未获得该武学
	[System.ComponentModel.Description("当前等级不够装备该武学")]
    ECRC_KUNGFU_CANNOT_EQUIP = 41,              //当前等级不够装备该武学
    /// <summary>
    /// 42 is for a kungfu outside the current kungfu level. 41 is for a player level that is too
    /// low to equip it.
    /// </summary>
    [System.ComponentModel.Description("该武学不属于当前武学等级")]
	ECRC_KUNGFU_NOT_FOR_THIS_LEVEL=42,			//该武学不属于当前武学等级
	[System.ComponentModel.Description("武学等级已达最高级")]
	ECRC_KUNGFU_MAX_LEVEL=43,					//武学等级已达最高级
	/// <summary>
	/// The text says the kungfu is already equipped and the current level cannot hold more. This is
	/// the stop on adding another kungfu at the same level.
	/// </summary>
	[System.ComponentModel.Description("已装备该武学，当前等级不可拥有更多")]
	ECRC_KUNGFU_HAS_EQUIP=44,					//已装备该武学，当前等级不可拥有更多
	/// <summary>
	/// Too few owned kungfu to raise the kungfu level. It is separate from 43, which says the
	/// kungfu level is already at its highest.
	/// </summary>
	[System.ComponentModel.Description("拥有的武学不足，不能够升级武学等级")]
    ECRC_KUNGFU_CANNOT_LEVEL_UP = 45,           //拥有的武学不足，不能够升级武学等级
    /// <summary>
    /// 46 is for too little material to compound a kungfu. 47 is for a kungfu that cannot be
    /// compounded at all.
    /// </summary>
    [System.ComponentModel.Description("武学合成时合成所需材料不足")]
	ECRC_KUNGFU_COMPOUND_NOT_ENOUGH=46,			//武学合成时合成所需材料不足
	[System.ComponentModel.Description("该武学不可被合成")]
	ECRC_KUNGFU_CANNOT_COMPOUND=47,				//该武学不可被合成
	/// <summary>
	/// 48 says there is no experience potion at all. 62 says the experience books are not enough.
	/// Both are about experience items, but their texts differ.
	/// </summary>
	[System.ComponentModel.Description("没有经验药水")]
	ECRC_NO_EXP_MEDICINE=48,					//没有经验药水
	/// <summary>
	/// A general 'hero does not exist'. Several features have their own no-such-hero code, among
	/// them 236, 300 and 521, so the value tells which feature refused even when the texts read
	/// alike.
	/// </summary>
	[System.ComponentModel.Description("不存在该英雄")]
	ECRC_HERO_NOT_EXIST=49,						//不存在该英雄
	/// <summary>
	/// 50 is for a skill that does not exist, 51 for a hero level that is too low, and 52 for too
	/// few skill points. 68 is the opposite case, where skill points are left unspent.
	/// </summary>
	[System.ComponentModel.Description("不存在该技能")]
	ECRC_SKILL_NOT_EXIST=50,					//不存在该技能
	[System.ComponentModel.Description("英雄等级不足")]
	ECRC_HERO_LEVEL_NOT_ENOUGH=51,				//英雄等级不足
	[System.ComponentModel.Description("技能点不足")]
	ECRC_SKILL_POINT_NOT_ENOUGH=52,				//技能点不足
	/// <summary>
	/// The equipment codes 53 to 59 go from the limits (highest quality 53, too little evolve
	/// experience 54) to lookups (not found 55, already equipped 56, mismatch 57) and then refining
	/// (quality too low 58, refining full 59).
	/// </summary>
	[System.ComponentModel.Description("装备品质已达最高")]
	ECRC_EQUIP_QUALITY_MAX=53,					//装备品质已达最高
	[System.ComponentModel.Description("装备进化所需经验不足")]
	ECRC_EQUIP_EXP_NOT_ENOUGH=54,				//装备进化所需经验不足
	[System.ComponentModel.Description("装备不存在")]
	ECRC_EQUIP_NOT_EXIST=55,					//装备不存在
	[System.ComponentModel.Description("装备已装备")]
	ECRC_EQUIP_HAS_EQUIPED=56,					//装备已装备
	[System.ComponentModel.Description("装备不匹配")]
	ECRC_EQUIP_NOT_MATCH=57,					//装备不匹配
	/// <summary>
	/// The quality is too low for strengthening. 53 is the opposite limit, where the quality is
	/// already at its highest.
	/// </summary>
	[System.ComponentModel.Description("装备品质过低，无法强化")]
	ECRC_EQUIP_QUALITY_LOW=58,					//装备品质过低，无法强化
	[System.ComponentModel.Description("此装备炼化已满")]
	ECRC_EQUIP_EXP_MAX=59,						//此装备炼化已满
	/// <summary>
	/// The hero's experience is full. 223 is separate and says the hero's level is full.
	/// </summary>
	[System.ComponentModel.Description("该武侠的经验已满")]
	ECRC_HERO_EXP_MAX=60,						//该武侠的经验已满
	[System.ComponentModel.Description("物品使用错误")]
	ECRC_ITEM_USE_WRONG=61,						//物品使用错误
	[System.ComponentModel.Description("经验书不足")]
	ECRC_EXP_MEDICINE_NOT_ENOUGH=62,			//经验书不足
	/// <summary>
	/// The offering-slot pair: 63 when the offering's part does not match, 64 when the offering can
	/// be used as a replacement.
	/// </summary>
	[System.ComponentModel.Description("祭品部位不对应")]
	ECRC_EQUIP_PART_NOT_MATCH=63,				//祭品部位不对应
	[System.ComponentModel.Description("祭品可用于替换")]
	ECRC_EQUIP_CAN_REPLACE=64,					//祭品可用于替换
	
	/// <summary>
	/// Task group 65 to 67: the task was not accepted, the task is not finished, and the task id is
	/// wrong.
	/// </summary>
	[System.ComponentModel.Description("未接取该任务")]
	ECRC_TASK_NOT_AVAIL=65,                     //未接取该任务
	[System.ComponentModel.Description("任务未完成")]
	ECRC_TASK_NOT_FINISH=66,                    //任务未完成
	[System.ComponentModel.Description("错误的任务ID")]
	ECRC_TASK_WRONG_TASKID=67,                  //错误的任务ID
	/// <summary>
	/// Skill points are still left unspent. It is the reverse of 52, where there are not enough
	/// skill points.
	/// </summary>
	[System.ComponentModel.Description("技能点未消耗完")]
	ECRC_SKILL_POINT_EXIST=68,				    //技能点未消耗完
	/// <summary>
	/// The hero's quality is at its highest. The trailing comment uses another word for hero, but
	/// the Description is the text that is shown.
	/// </summary>
	[System.ComponentModel.Description("英雄品质已达最高")]
	ECRC_HERO_QUALITY_MAX=69,				    //武侠品质已达最高

	//configtable错误
	[System.ComponentModel.Description("对应配表错误")]
	ECRC_TABLE_ERROR=70,				        //对应配表错误

	//体力相关
	[System.ComponentModel.Description("购买体力次数超过上限")]
	ECRC_BUYTILICOUNT_EXCEED=71,                //购买体力次数超过上限

	/// <summary>
	/// A hero that is already owned. 72 sits before the hero-change codes 73 and 74.
	/// </summary>
	[System.ComponentModel.Description("英雄已存在")]
	ECRC_HERO_HAS_EXIST=72,					    //英雄已存在
	//切换英雄错误
	[System.ComponentModel.Description("切换英雄失败")]
	ECRC_CHANGE_HERO_FAIL=73,					//切换英雄失败
	/// <summary>
	/// The Description mixes Chinese with the English word "again", so the text shown to the player
	/// contains it literally.
	/// </summary>
	[System.ComponentModel.Description("切换英雄again")]
	ECRC_CHANGE_HERO_AGAIN=74,					//切换英雄again

	//邮件
	[System.ComponentModel.Description("邮件不存在")]
	ECRC_MAIL_NOT_EXIST=75,						//邮件不存在
	/// <summary>
	/// The mail group 75 to 77: the mail does not exist, the mail cannot be deleted, and the mail
	/// has no attachment.
	/// </summary>
	[System.ComponentModel.Description("邮件不可删除")]
	ECRC_MAIL_CAN_NOT_DELETE=76,				//邮件不可删除
	[System.ComponentModel.Description("该邮件不存在附件")]
	ECRC_MAIL_ATTACHMENT_NOT_EXIST=77,			//该邮件不存在附件

	//改名
	[System.ComponentModel.Description("跟现在名字相同")]
	ECRC_ACCOUNT_RENAME_SAME_ERROR=78,			//跟现在名字相同
	/// <summary>
	/// The rename codes 78 to 82: the same name as now, a name that is not allowed, a name that is
	/// taken, a database error, and a name that is too long.
	/// </summary>
	[System.ComponentModel.Description("名字非法")]
	ECRC_ACCOUNT_RENAME_NAME_ERROR=79,			//名字非法
	[System.ComponentModel.Description("名字已存在")]
	ECRC_ACCOUNT_RENAME_NAME_EXIST=80,			//名字已存在
	/// <summary>
	/// Its text, "database error", is exactly the same as ECRC_GUILD_RENAME_DB_ERROR (197). Only
	/// the integer shows whether a player rename or a guild rename failed.
	/// </summary>
	[System.ComponentModel.Description("数据库错误")]
	ECRC_ACCOUNT_RENAME_DB_ERROR=81,			//数据库错误
	/// <summary>
	/// Has no trailing comment, so its meaning comes only from the Description, which says the name
	/// is over the length limit. The guild counterpart is 198.
	/// </summary>
	[System.ComponentModel.Description("玩家名称超过长度限制")]
	ECRC_ACCOUNT_NAME_TOO_LONG=82 ,

	//抽奖
	[System.ComponentModel.Description("抽奖配置错误")]
	ECRC_LOTTERY_CONF_ERROR=83 ,				//抽奖配置错误
	/// <summary>
	/// Lottery codes: 83 for a lottery configuration error, 84 for too few recruit tickets, and 85
	/// for too few special-recruit counts.
	/// </summary>
	[System.ComponentModel.Description("招募令不足")]
	ECRC_LOTTERY_TICKET_NOT_EXIST=84 ,			//招募令不足
	[System.ComponentModel.Description("神招募次数不足")]
	ECRC_LOTTERY_SOUL_COUNT=85 ,				//神招募次数不足
	//队伍相关
	[System.ComponentModel.Description("队伍错误信息开始")]
	ECRC_TEAM_BEGIN=86,				            //队伍错误信息开始
	/// <summary>
	/// The team codes take the values 87 to 119, strictly between the markers ECRC_TEAM_BEGIN (86)
	/// and ECRC_TEAM_END (120). A range test on those two bounds classifies them without listing
	/// each member.
	/// </summary>
	[System.ComponentModel.Description("队伍人数已满")]
	ECRC_TEAM_FULL=87,					        //队伍人数已满
	[System.ComponentModel.Description("角色已经加入了一个队伍")]
	ECRC_TEAM_TARGET_ALREADY_IN_TEAM=88,		    //角色已经加入了一个队伍
	/// <summary>
	/// The name says APPLY_TIMEOUT, but the Description says the team leader refused your request.
	/// Compare 102, where the join application was rejected, and 104, where the invitee did not
	/// answer.
	/// </summary>
	[System.ComponentModel.Description("队长拒绝了你的请求")]
	ECRC_TEAM_APPLY_TIMEOUT=89,				    //队长拒绝了你的请求
	/// <summary>
	/// 90 forbids inviting yourself. 93 is the wider refusal of any team action that targets
	/// yourself.
	/// </summary>
	[System.ComponentModel.Description("不能邀请自己组队")]
	ECRC_TEAM_CANT_INVITE_SELF=90,				//不能邀请自己组队
	/// <summary>
	/// The invite codes come in mirrored pairs for the invitee and the inviter: not online (91 and
	/// 96), already in a team (92 and 105), and in a group (114 and 115).
	/// </summary>
	[System.ComponentModel.Description("你邀请的玩家不在线")]
	ECRC_TEAM_INVITEE_NOT_ONLINE=91,				//你邀请的玩家不在线
	[System.ComponentModel.Description("你邀请的玩家已经在一个队伍中了")]
	ECRC_TEAM_INVITEE_HAS_TEAM=92,				//你邀请的玩家已经在一个队伍中了
	[System.ComponentModel.Description("不能以自己为目标做此操作")]
	ECRC_TEAM_CANT_TARGET_SELF=93,				//不能以自己为目标做此操作
	[System.ComponentModel.Description("目标对象不在队伍中")]
	ECRC_TEAM_TARGET_NOT_IN_TEAM=94,			    //目标对象不在队伍中
	/// <summary>
	/// The leader-only refusal for the team feature. The queue (162), guild group (291) and guild
	/// collection (313) have their own not-leader codes.
	/// </summary>
	[System.ComponentModel.Description("你不是队长，不能做此操作")]
	ECRC_TEAM_YOU_ARE_NOT_LEADER=95,			    //你不是队长，不能做此操作
	[System.ComponentModel.Description("邀请你组队的玩家已下线")]
	ECRC_TEAM_INVITER_NOT_ONLINE=96,			    //邀请你组队的玩家已下线
	[System.ComponentModel.Description("你不在队伍中")]
	ECRC_TEAM_YOU_NOT_IN_TEAM=97,				//你不在队伍中
	[System.ComponentModel.Description("你已经在一个队伍中")]
	ECRC_TEAM_YOU_ALREADY_IN_TEAM=98,			//你已经在一个队伍中
	[System.ComponentModel.Description("队伍不存在")]
	ECRC_TEAM_NOT_EXIST=99,						//队伍不存在
	/// <summary>
	/// The apply-side mirror of the invite codes: the player applying to join is offline (100) or
	/// already in a team (101).
	/// </summary>
	[System.ComponentModel.Description("申请入队的玩家不在线")]
	ECRC_TEAM_APPLY_ROLE_NOT_ONLINE=100,			//申请入队的玩家不在线
	[System.ComponentModel.Description("申请入队的玩家已经有了队伍")]
	ECRC_TEAM_APPLY_ROLE_HAS_TEAM=101,			//申请入队的玩家已经有了队伍
	[System.ComponentModel.Description("入队申请被拒绝")]
	ECRC_TEAM_APPLY_REJECT=102,					//入队申请被拒绝
	[System.ComponentModel.Description("对方拒绝了你的组队邀请")]
	ECRC_TEAM_INVITE_REFUSED=103,				//对方拒绝了你的组队邀请
	[System.ComponentModel.Description("对方没有处理你的组队邀请")]
	ECRC_TEAM_INVITE_TIMEOUT=104,				//对方没有处理你的组队邀请
	[System.ComponentModel.Description("邀请你组队的玩家在别的队伍中")]
	ECRC_TEAM_INVITER_IS_IN_TEAM=105,			//邀请你组队的玩家在别的队伍中
	[System.ComponentModel.Description("队员不在线")]
	ECRC_TEAM_MEMBER_NOT_ONLINE=106,             //队员不在线
	[System.ComponentModel.Description("邀请失败")]
	ECRC_TEAM_INVITE_FAILED=107,			    //邀请失败
	/// <summary>
	/// Has the same text, "invite failed", as 107, with no trailing comment. Only the name,
	/// ERR_TEAM_CROSS_SERVER, tells it apart.
	/// </summary>
	[System.ComponentModel.Description("邀请失败")]
	ECRC_ERR_TEAM_CROSS_SERVER=108,
	/// <summary>
	/// 109 says this player never invited you. 111 says this player never applied.
	/// </summary>
	[System.ComponentModel.Description("该玩家没有邀请过你")]
	ECRC_ERR_TEAM_INVITER_ERROR=109,             //该玩家没有邀请过你
	[System.ComponentModel.Description("队长不在线")]
	ECRC_TEAM_LEADER_NOT_ONLINE=110,             //队长不在线
	[System.ComponentModel.Description("该玩家没有申请过")]
	ECRC_TEAM_NOT_APPLY=111,						//该玩家没有申请过
	/// <summary>
	/// The Description says you are in a dungeon now, while the trailing comment says the action is
	/// not allowed inside a dungeon.
	/// </summary>
	[System.ComponentModel.Description("当前你在副本中")]
	ECRC_TEAM_YOU_IN_MAP_COPY=112,				//副本内不可操作
	/// <summary>
	/// 113 to 115 separate being in a group from being in a team, for yourself, for the invitee and
	/// for the inviter.
	/// </summary>
	[System.ComponentModel.Description("当前你在团队中")]
	ECRC_TEAM_YOU_IN_GROUP = 113,            //当前你在团队中
	[System.ComponentModel.Description("当前被邀请者在团队中")]
	ECRC_TEAM_INVITEE_IN_GROUP = 114,             //当前被邀请者在团队中
	[System.ComponentModel.Description("当前邀请者在团队中")]
	ECRC_TEAM_INVITER_IN_GROUP = 115,             //当前邀请者在团队中
	[System.ComponentModel.Description("没有该英雄")]
	ECRC_TEAM_HERO_ERROR=116,					//没有该英雄
	/// <summary>
	/// 117 refuses the chosen stage. 118 says some player is not ready. 531 later says the same as
	/// 118 with its own value.
	/// </summary>
	[System.ComponentModel.Description("不能选择该关卡")]
	ECRC_TEAM_SELECT_MAP_ERROR=117,				//不能选择该关卡
	[System.ComponentModel.Description("有玩家没有准备好")]
	ECRC_TEAM_NOT_READY_ERROR=118,				//有玩家没有准备好
	[System.ComponentModel.Description("队伍已经在战斗")]
	ECRC_TEAM_IN_BATTLE=119,			        //队伍已经在战斗
	/// <summary>
	/// The end marker of the team range. Its text, like ECRC_TEAM_BEGIN's, is a range label and not
	/// a message for players. A new team code added after this line would fall outside 86 to 120
	/// and escape any range test on those bounds.
	/// </summary>
	[System.ComponentModel.Description("队伍错误信息结束")]
	ECRC_TEAM_END=120,				            //队伍错误信息结束

	//经脉相关
	[System.ComponentModel.Description("经脉错误信息开始")]
	ECRC_MERIDIAN_BEGIN=121,						//经脉错误信息开始
	/// <summary>
	/// Unlike most members, 122 to 124 report success for the meridian steps: energy injected,
	/// acupoint opened, meridian opened. A caller that treats every non-zero code as an error would
	/// show these as failures.
	/// </summary>
	[System.ComponentModel.Description("真气注入成功")]
	ECRC_MERIDIAN_AIR_SUCCESS=122,					//'真气注入成功'
	[System.ComponentModel.Description("穴位打通成功")]
	ECRC_MERIDIAN_ACUPOINT_SUCCESS=123,				//打穴成功
	[System.ComponentModel.Description("经脉打通成功")]
	ECRC_MERIDIAN_SUCCESS=124,						//'经脉打通成功'
	/// <summary>
	/// The meridian failures run from 125 to 130 inside the markers 121 and 131: too few energy
	/// pills, a pill kind that is not unique, all meridians open, missing configuration, a bad
	/// index, and a hero level too low.
	/// </summary>
	[System.ComponentModel.Description("真气丹不足")]
	ECRC_MERIDIAN_AIR_NOT_ENOUGH=125,				//真气丹不足
	[System.ComponentModel.Description("真气丹类别不唯一")]
	ECRC_MERIDIAN_AIR_NOT_UNIQUE=126,				//真气丹类不唯一
	[System.ComponentModel.Description("所有经脉都已打通")]
	ECRC_MERIDIAN_FULL=127,						    //所有经脉都已打通
	[System.ComponentModel.Description("该角色找不到筋脉配置信息")]
	ECRC_MERIDIAN_NO_CONFIG=128,					//该角色找不到筋脉配置信息
	[System.ComponentModel.Description("该角色找不到该索引对应的经脉")]
	ECRC_MERIDIAN_NO_THIS_INDEX=129,				//该角色找不到该索引对应的经脉
	[System.ComponentModel.Description("角色等级不够开启该经脉")]
	ECRC_MERIDIAN_LOW_HERO_LEVEL=130,				//角色等级不够开启该经脉
	/// <summary>
	/// The end marker of the meridian range. Meridian codes must stay between 121 and this value
	/// for a bounds test on the markers to hold.
	/// </summary>
	[System.ComponentModel.Description("经脉错误信息结束")]
	ECRC_MERIDIAN_END=131,							//经脉错误信息结束

	//侠义相关
	[System.ComponentModel.Description("侠义错误信息开始")]
	ECRC_ENCHANT_BEGIN=132,							//侠义错误信息开始
	/// <summary>
	/// The name says EQUALITY, but the text says the kungfu level is not valid. 136 says no enchant
	/// configuration exists for that grade.
	/// </summary>
	[System.ComponentModel.Description("武学等级非法")]
	ECRC_ENCHANT_INVALID_EQUALITY=133,				//武学等级非法
	[System.ComponentModel.Description("侠义套装索引值非法")]
	ECRC_ENCHANT_INVALID_SUIT=134,					//侠义套装索引值非法
	/// <summary>
	/// The configuration lookups fail in order of key: the kungfu position (135), then the grade
	/// (136). 140 is for a part that is wrong for the enchant.
	/// </summary>
	[System.ComponentModel.Description("没有找到该武学位置对应的侠义配置")]
	ECRC_ENCHANT_NO_SUCH_KUNGFU_POS=135,			//没有找到该武学位置对应的侠义配置
	[System.ComponentModel.Description("没有找到该品阶对应的侠义配置")]
	ECRC_ENCHANT_NO_SUCH_EQUALITY=136,				//没有找到该品阶对应的侠义配置
	[System.ComponentModel.Description("已达到侠义最高级")]
	ECRC_ENCHANT_MAX_PURIFY_LEVEL=137,				//已达到侠义最高级
	/// <summary>
	/// A pair on the material count: 138 for too little, 139 for too much.
	/// </summary>
	[System.ComponentModel.Description("侠义材料不足")]
	ECRC_ENCHANT_NO_ENOUGH_MATERIALS=138,			//侠义材料不足
	[System.ComponentModel.Description("侠义材料过多")]
	ECRC_ENCHANT_ENOUGH_MATERIALS=139,				//侠义材料过多
	[System.ComponentModel.Description("侠义对应的部位错误")]
	ECRC_ENCHANT_NO_KUNGFU_POS=140,					//侠义对应的部位错误
	/// <summary>
	/// Two level caps on enchanting: it cannot exceed the kungfu level (141) or go past what the
	/// hero level allows (144).
	/// </summary>
	[System.ComponentModel.Description("侠义等级不能超过武学等级")]
	ECRC_ENCHANT_LOW_KUNGFU_LEVEL=141,				//侠义等级不能超过武学等级
	[System.ComponentModel.Description("侠义时找不到英雄模板ID")]
	ECRC_ENCHANT_NO_ROLE_ID=142,					//侠义时找不到英雄模板ID
	/// <summary>
	/// 143 says the enchant is at its maximum for now. 137 says it is at the highest enchant level
	/// overall.
	/// </summary>
	[System.ComponentModel.Description("已经达到当前侠义最大值")]
	ECRC_ENCHANT_CURRENT_MAX=143,					//已经达到当前侠义最大值
	[System.ComponentModel.Description("角色等级不够侠义下一级别")]
	ECRC_ENCHANT_LOW_HERO_LEVEL=144,				//角色等级不够侠义下一级别
	/// <summary>
	/// The sublimation codes 145 to 149: already past the next sublimation level, all sublimation
	/// done, a sublimation configuration error, unmet conditions, and a hero level too low.
	/// </summary>
	[System.ComponentModel.Description("已经超过下一级升华等级")]
	ECRC_ENCHANT_OVER_NEXT_SUBLIMATE_LEVEL=145,		//已经超过下一级升华等级
	[System.ComponentModel.Description("升华已经全部完成")]
	ECRC_ENCHANT_FINISH_ALL_SUBLIMATE=146,			//升华已经全部完成
	[System.ComponentModel.Description("升华等级配置错误")]
	ECRC_ENCHANT_INCORRECT_SUBLIMATE_CONFIG=147,	//升华等级配置错误
	[System.ComponentModel.Description("升华条件不满足")]
	ECRC_ENCHANT_CAN_NOT_SUBLIMATE=148,				//升华条件不满足
	[System.ComponentModel.Description("升华所需英雄等级不满足")]
	ECRC_ENCHANT_LOW_LEVEL_SUBLIMATE=149,			//升华所需英雄等级不满足
	/// <summary>
	/// The end marker of the enchant range 132 to 150. Like the other markers, its text is a range
	/// label.
	/// </summary>
	[System.ComponentModel.Description("侠义错误信息结束")]
	ECRC_ENCHANT_END=150,							//侠义错误信息结束

	//排队功能
	[System.ComponentModel.Description("排队错误码开始")]
	ECRC_QUEUE_BEGIN=151,							//排队错误码开始
	/// <summary>
	/// The first real queue code, right after the marker 151. 152 and 153 refuse signing up and
	/// withdrawing while on a cross-server.
	/// </summary>
	[System.ComponentModel.Description("跨服状态下不可报名")]
	ECRC_QUEUE_APPLY_IN_CROSS=152,					//跨服状态下不可报名
	[System.ComponentModel.Description("跨服状态下不可退出报名")]
	ECRC_QUEUE_CANCEL_IN_CROSS=153,					//跨服状态下不可退出报名
	/// <summary>
	/// The text asks the reader to check the queue type and queue ID, so it is written for people
	/// debugging the request rather than for players.
	/// </summary>
	[System.ComponentModel.Description("未找到指定队列，请检查队列类型和队列ID")]
	ECRC_QUEUE_CANNOT_FIND_QUEUE=154,				//未找到指定队列，请检查队列类型和队列ID
	[System.ComponentModel.Description("玩家等级太低，不能报名")]
	ECRC_QUEUE_LEVEL_TOO_LOW=155,					//玩家等级太低，不能报名
	/// <summary>
	/// The text names a Game Server script check that refused the sign-up. No other queue code
	/// gives this reason.
	/// </summary>
	[System.ComponentModel.Description("Game Server脚本条件检测未通过")]
	ECRC_QUEUE_APPLY_FORBIDDEN_BY_SCRIPT=156,		//Game Server脚本条件检测未通过
	[System.ComponentModel.Description("有队员不在线,不能报名")]
	ECRC_QUEUE_APPLY_TEAMMERBER_OFF_LINE=157,		//有队员不在线,不能报名
	/// <summary>
	/// Level bounds for queuing: 155 for a level too low and 158 for a level over the cap.
	/// </summary>
	[System.ComponentModel.Description("你等级超过上限")]
	ECRC_QUEUE_LEVEL_OVER_LIMIT=158,                //你等级超过上限
	/// <summary>
	/// The name says HAVE_NO_ONE, but the text says you or your team do not meet the requirements.
	/// </summary>
	[System.ComponentModel.Description("你或者你队伍不符合要求")]
	ECRC_QUEUE_HAVE_NO_ONE=159,						//你或者你队伍不符合要求
	[System.ComponentModel.Description("排队单位类型错误")]
	ECRC_QUEUE_ITEM_TYPE_ERROR=160,					//排队单位类型错误
	/// <summary>
	/// 161 to 164 pair 'no team or group' with 'not its leader': team 161 and 162, group 163 and
	/// 164.
	/// </summary>
	[System.ComponentModel.Description("当前没有组队")]
	ECRC_QUEUE_NO_TEAM=161,							//当前没有组队
	[System.ComponentModel.Description("不是队伍队长")]
	ECRC_QUEUE_NOT_TEAM_LEADER=162,					//不是队长
	[System.ComponentModel.Description("当前没有团队")]
	ECRC_QUEUE_NO_GROUP=163,						//当前没有团队
	[System.ComponentModel.Description("不是团队队长")]
	ECRC_QUEUE_NOT_GROUP_LEADER=164,				//不是团队队长
	[System.ComponentModel.Description("当前在团队中，不能报名竞技场")]
	ECRC_QUEUE_YOU_IN_GROUP=165,					//当前在团队中，不能报名竞技场
	[System.ComponentModel.Description("队伍人数超过竞技场需求")]
	ECRC_QUEUE_TEAM_MEMEBER_COUNT_BIG=166,			//队伍人数超过竞技场需求
	/// <summary>
	/// The guild conditions for queuing: you are not in a guild (167), a teammate is in another
	/// guild (168), and you are not a fighting member of the guild (169).
	/// </summary>
	[System.ComponentModel.Description("你不在一个家族中")]
	ECRC_QUEUE_NEED_IN_GUILD=167,					//你不在一个家族中
	[System.ComponentModel.Description("有队友和你不在同一个家族中")]
	ECRC_QUEUE_NOT_IN_SAME_GUILD=168,				//有队友和你不在同一个家族中
	[System.ComponentModel.Description("不是家族战团成员")]
	ECRC_QUEUE_NOT_FIGHT_MEMBER=169,				//不是家族战团成员
	[System.ComponentModel.Description("队伍人数不满足家族战场需求")]
	ECRC_QUEUE_GUILD_BATTLE_MEMBER_ERROR=170,		//队伍人数不满足家族战场需求
	/// <summary>
	/// The queue-state pairs: already queuing (171) against not queuing in that queue (172), and
	/// already matched (173) against not matched (174).
	/// </summary>
	[System.ComponentModel.Description("玩家已经在排队")]
	ECRC_QUEUE_ROLE_HAS_QUEUE=171,					//玩家已经在排队
	[System.ComponentModel.Description("玩家没有在该队列排队")]
	ECRC_QUEUE_ROLE_NO_QUEUE=172,					//玩家没有在该队列排队
	[System.ComponentModel.Description("你已经有匹配成功的队列")]
	ECRC_QUEUE_ROLE_HAS_MATCHED=173,				//你已经有匹配成功的队列
	[System.ComponentModel.Description("你没有匹配成功的队列")]
	ECRC_QUEUE_ROLE_HAS_NO_MATCHED=174,				//你没有匹配成功的队列
	[System.ComponentModel.Description("队伍人数不满足竞技场需求")]
	ECRC_QUEUE_GUILD_ARENA_MEMBER_ERROR=175,		//队伍人数不满足竞技场需求
	/// <summary>
	/// Members in a system team (176) or a system group (177) cannot queue. These are the last
	/// codes before the marker 178.
	/// </summary>
	[System.ComponentModel.Description("有成员在系统队伍中不能排队")]
	ECRC_QUEUE_MEMBER_IN_SYSTEM_TEAM=176,			//有成员在系统队伍中不能排队
	[System.ComponentModel.Description("有成员在系统团队中不能排队")]
	ECRC_QUEUE_MEMBER_IN_SYSTEM_GROUP=177,			//有成员在系统团队中不能排队
	/// <summary>
	/// The end marker of the queue range 151 to 178.
	/// </summary>
	[System.ComponentModel.Description("排队验证错误结束")]
	ECRC_QUEUE_END=178,								//排队验证错误结束

	/// <summary>
	/// The arena codes follow the queue range: no fights left today (179), fight on cooldown (180),
	/// an opponent that is not valid (181).
	/// </summary>
	[System.ComponentModel.Description("今日竞技场挑战次数用尽")]
	ECRC_ARENA_FIGHT_TIMES_NOT_ENOUGH=179,			//今日竞技场挑战次数用尽
	[System.ComponentModel.Description("竞技场挑战未冷却")]
	ECRC_ARENA_FIGHT_CD=180,						//竞技场挑战未冷却
	[System.ComponentModel.Description("匹配的对手不合法")]
	ECRC_ARENA_ILLEGAL_RANK=181,					//匹配的对手不合法
	/// <summary>
	/// The inverse condition: buying extra fights is refused while today's fights are not used up.
	/// 183 says the purchases themselves are used up.
	/// </summary>
	[System.ComponentModel.Description("今日竞技场挑战次数还未用尽，不能购买")]
	ECRC_ARENA_FIGHT_TIMES_ENOUGH=182,				//今日竞技场挑战次数还未用尽，不能购买
	[System.ComponentModel.Description("今日购买次数已用尽")]
	ECRC_ARENA_CANNOT_BUY_FIGHT_TIMES=183,			//今日购买次数已用尽
	[System.ComponentModel.Description("无需重置冷却时间")]
	ECRC_ARENA_NEEDNOT_RESET_CD=184,				//无需重置冷却时间
	/// <summary>
	/// Codes 185 to 188 share the ECRC_ZHENGBA_ prefix: not started, cannot buy because not
	/// started, no times left today, and no purchases left.
	/// </summary>
	[System.ComponentModel.Description("盖世五侠还未开启")]
	ECRC_ZHENGBA_NOT_BEGIN=185,						//盖世五侠还未开启
	[System.ComponentModel.Description("盖世五侠还未开启，无法购买")]
	ECRC_ZHENGBA_CAN_NOT_BUY=186,					//盖世五侠还未开启，无法购买
	[System.ComponentModel.Description("盖世五侠今日次数已用完")]
	ECRC_ZHENGBA_DAY_NO_TIMES=187,					//盖世五侠今日次数已用完
	/// <summary>
	/// The text adds a hint that a higher VIP level gives more purchases, so the client can show it
	/// as it is.
	/// </summary>
	[System.ComponentModel.Description("今日购买次数已用完，提升VIP等级可增加购买次数")]
	ECRC_ZHENGBA_BUY_NO_TIMES=188,					//今日购买次数已用完，提升VIP等级可增加购买次数

	//好友相关
	[System.ComponentModel.Description("用户不存在")]
	ECRC_FRIEND_TARGET_NOT_EXIST=189,				//用户不存在
	/// <summary>
	/// The friend codes: the user does not exist (189), the friend list is full (190), already
	/// applied (191), already friends (192), and adding yourself (193).
	/// </summary>
	[System.ComponentModel.Description("好友数量达上限")]
	ECRC_FRIEND_COUNT_LIMIT=190,					//好友数量达上限
	[System.ComponentModel.Description("已经申请过好友")]
	ECRC_FRIEND_APPLIED_BEFORE=191,					//已经申请过好友
	[System.ComponentModel.Description("已经是好友")]
	ECRC_FRIEND_IS_FRIEND=192,						//已经是好友
	[System.ComponentModel.Description("不能添加自己为好友")]
	ECRC_FRIEND_ADD_SELF=193,						//不能添加自己为好友

	//跨服聊天，家族名字修改

	[System.ComponentModel.Description("世界频道CD中")]
	ECRC_WORLD_MSG_CD=194, //世界频道CD中
	/// <summary>
	/// The guild-rename codes 195 to 198 mirror the player-rename codes 79 to 82. The DB-error
	/// texts of 197 and 81 are the same.
	/// </summary>
	[System.ComponentModel.Description("帮派名字非法")]
	ECRC_GUILD_RENAME_NAME_ERROR=195 , //帮派名字非法
	[System.ComponentModel.Description("帮派名字已存在")]
	ECRC_GUILD_RENAME_NAME_EXIST=196 , //帮派名字已存在
	[System.ComponentModel.Description("数据库错误")]
	ECRC_GUILD_RENAME_DB_ERROR=197 , //数据库错误
	[System.ComponentModel.Description("帮派名称超过长度限制")]
	ECRC_GUILD_NAME_TOO_LONG=198 ,//帮派名称超过长度限制

	//帮会相关
	[System.ComponentModel.Description("帮派祭拜奖励已拿取")]
	ECRC_GUILD_CONSTRUCT_REWARD_TAKEN=199, //帮派祭拜奖励已拿取
    /// <summary>
    /// 199 and 200 are a pair for the guild worship reward: it was already taken, or the progress
    /// is not enough yet.
    /// </summary>
    [System.ComponentModel.Description("帮派祭拜进度不足")]
	ECRC_GUILD_CONSTRUCT_PROGRESS_INADEQUATE=200, //帮派祭拜进度不足
	[System.ComponentModel.Description("已经在帮派中")]
	ECRC_GUILD_ALREADY_IN_GUILD=201,				//已经在帮派中
	/// <summary>
	/// The text sets a 24-hour wait after leaving a guild before creating or joining one. 326
	/// separately says the player left a guild today.
	/// </summary>
	[System.ComponentModel.Description("离开帮派二十四小时之内不能创建或者申请加入帮派")]
	ECRC_GUILD_LEAVE_GUILD_TODAY=202,				//离开帮派二十四小时之内不能创建或者申请加入帮派
	[System.ComponentModel.Description("没有相关权限")]
	ECRC_GUILD_NO_PRIVILEGE=203,					//没有相关权限
	/// <summary>
	/// 204 says the guild is full, 205 that it accepts no one, and 206 that the level is below the
	/// minimum.
	/// </summary>
	[System.ComponentModel.Description("帮派已满")]
	ECRC_GUILD_FULL=204,							//帮派已满
	[System.ComponentModel.Description("帮派不招收任何人")]
	ECRC_GUILD_NO_ACCESS=205,						//帮派不招收任何人
	[System.ComponentModel.Description("低于最小战队等级")]
	ECRC_GUILD_LEVEL_TOO_LOW=206,					//低于最小战队等级
	/// <summary>
	/// Kicking a member is refused while that member takes part in a guild activity.
	/// </summary>
	[System.ComponentModel.Description("正在参加帮派活动，不能踢出帮派")]
	ECRC_GUILD_PARTICIPATE_ACTIVITY=207,			//正在参加帮派活动，不能踢出帮派

	/// <summary>
	/// Codes for daily counters that are used up: skill-point purchases (208), arena cooldown
	/// resets (209), and uses of the 'money house' (210).
	/// </summary>
	[System.ComponentModel.Description("今日购买技能点次数已用尽")]
	ECRC_BUY_SKILL_POINT_TIMES_NOT_ENOUGH=208,		//今日购买技能点次数已用尽
	[System.ComponentModel.Description("今日重置竞技场冷却次数已用尽")]
	ECRC_RESET_ARENA_CD_TIMES_NOT_ENOUGH=209,		//今日重置竞技场冷却次数已用尽
	[System.ComponentModel.Description("今日钱庄使用次数不足")]
	ECRC_DIANJIN_NOT_ENOUGH=210,					//今日钱庄使用次数不足
	[System.ComponentModel.Description("帮派贡献点不足")]
	ECRC_CONTRIBUTION_NOT_ENOUGH=211,				//帮派贡献点不足

	/// <summary>
	/// The box codes have an order: 212 for no such box, 213 when an earlier box is not opened yet,
	/// 214 when this box is already open. So boxes open one after another.
	/// </summary>
	[System.ComponentModel.Description("没有该宝箱")]
	ECRC_CAMPAIGN_NO_BAO_BOX=212,					//没有该宝箱
	[System.ComponentModel.Description("前面宝箱还没打开")]
	ECRC_CAMPAIGN_NOT_OPEN_PRE_BAO_BOX=213,			//前面宝箱还没打开
	[System.ComponentModel.Description("该已打开宝箱")]
	ECRC_CAMPAIGN_HAS_OPENED_BAO_BOX=214,			//该已打开宝箱

	//---------------VIP相关-----------------------
	[System.ComponentModel.Description("vip等级不够")]
	ECRC_VIP_LEVEL_NOT_ENOUGH=215,				//vip等级不够
	/// <summary>
	/// Daily sign-in already done. It sits in the VIP block with the package and charge codes 217
	/// to 220.
	/// </summary>
	[System.ComponentModel.Description("今日已签到")]
	ECRC_TODAY_SIGNED=216,						//今日已签到
	[System.ComponentModel.Description("已购买该礼包")]
	ECRC_ALREADY_BUY_THE_PACKAGE=217,			//已购买该礼包
	[System.ComponentModel.Description("已领取")]
	ECRC_ALREADY_RECEIVE=218,					//已领取
	[System.ComponentModel.Description("充值数量不够")]
	ECRC_NOT_ENOUGH_CHARGE=219,					//充值数量不够
	[System.ComponentModel.Description("VIP等级错误")]
	ECRC_VIP_LEVEL_ERROR=220,					//VIP等级错误
	/// <summary>
	/// The trailing comment adds that the limit is on the total number of purchasable sweep resets,
	/// which the Description leaves out.
	/// </summary>
	[System.ComponentModel.Description("扫荡重置次数已经使用完")]
	ECRC_RESET_SAO_DANG_COUNT_ERROR=221,		//扫荡重置次数已经使用完（总共可购买的扫荡重置次数）
	/// <summary>
	/// A general 'system not open'. Many features also have their own not-open code, for example
	/// 355, 409 and 548.
	/// </summary>
	[System.ComponentModel.Description("系统未开放")]
	ECRC_SYSTEM_NOT_OPEN=222,					//系统未开放
	[System.ComponentModel.Description("英雄等级已满")]
	ECRC_HERO_LEVEL_FULL=223,					//英雄等级已满
	[System.ComponentModel.Description("装备等级已满")]
	ECRC_EQUIP_LEVEL_FULL=224,					//装备等级已满
	/// <summary>
	/// The scene-entry refusals: player level too low (225), 神雕 level too low (226), and no hero
	/// (227).
	/// </summary>
	[System.ComponentModel.Description("玩家等级不够")]
	ECRC_ENTER_SCENE_LEVEL_ERROR=225,				//玩家等级不够
	[System.ComponentModel.Description("玩家神雕等级不够")]
	ECRC_ENTER_SCENE_SHEN_DIAO_LEVEL_ERROR=226,		//玩家神雕等级不够
	[System.ComponentModel.Description("没有英雄")]
	ECRC_ENTER_SCENE_HERO_ERROR=227,				//没有英雄


//	整点红包领取，错误返回“重新登录可领取”-------
	[System.ComponentModel.Description("重新登录可领取")]
	ECRC_RELOGIN_RECEIVE=228,						//重新登录可领取
//兑换码
	[System.ComponentModel.Description("兑换码非法")]
	ECRC_NEWBIE_CARD_INVALID=229,			//兑换码非法
	/// <summary>
	/// Redeem-code checks: used (230), expired (231), total limit (232), daily limit (233), wrong
	/// gift type (234), and an unsupported operating system (235).
	/// </summary>
	[System.ComponentModel.Description("兑换码使用过")]
	ECRC_NEWBIE_CARD_USED=230,				//兑换码使用过
	[System.ComponentModel.Description("兑换码已过期")]
	ECRC_NEWBIE_CARD_OUT_OF_DATE=231,		//兑换码已过期
	[System.ComponentModel.Description("兑换次数限制")]
	ECRC_NEWBIE_CARD_LIMIT=232,				//兑换次数限制
	[System.ComponentModel.Description("今日兑换次数限制")]
	ECRC_NEWBIE_CARD_LIMIT_TODAY=233,		//今日兑换次数限制
	[System.ComponentModel.Description("兑换码类型错误")]
	ECRC_NEWBIE_CARD_GIFT_TYPE_INVALID=234,	//兑换码类型错误
	[System.ComponentModel.Description("您使用的系统不能兑换")]
	ECRC_NEWBIE_CARD_INVALID_OS=235,		//您使用的系统不能兑换
//	传功相关
	[System.ComponentModel.Description("没有获得该英雄")]
	ECRC_NO_SUCH_HERO=236,					//没有获得该英雄
	/// <summary>
	/// The inherit step is not allowed, following 236, where the hero has not been obtained.
	/// </summary>
	[System.ComponentModel.Description("不允许进行传功")]
	ECRC_INHERIT_NOT_ALLOW=237,				//不允许进行传功
//	百层塔相关
	[System.ComponentModel.Description("当前无需重置")]
	ECRC_TOWERS_NO_NEED_RESET=238,			//当前无需重置
	/// <summary>
	/// The tower codes run from 238 to 263. Resetting is refused when there is nothing to reset
	/// (238), when the reset is not valid (239), or past the daily number of resets (240).
	/// </summary>
	[System.ComponentModel.Description("重置无效")]
	ECRC_TOWERS_INVALID_RESET=239,			//重置无效
	[System.ComponentModel.Description("超过每日重置次数")]
	ECRC_TOWERS_OVER_RESET=240,				//超过每日重置次数
	/// <summary>
	/// At the top floor of the tower. 256 is separate and says the highest floor reachable directly
	/// has been reached.
	/// </summary>
	[System.ComponentModel.Description("已达百层塔最高层")]
	ECRC_TOWERS_REACH_TOP=241,				//已达百层塔最高层
	[System.ComponentModel.Description("无效的百层塔地图")]
	ECRC_TOWERS_INVALID_MAP_ID=242,			//无效的百层塔地图
	[System.ComponentModel.Description("所需星星不足")]
	ECRC_TOWERS_NOT_ENOUGH_STARS=243,		//所需星星不足
	[System.ComponentModel.Description("无效的购买选项")]
	ECRC_TOWERS_INVALID_BUFF_INDEX=244,		//无效的购买选项
	[System.ComponentModel.Description("无效的宝箱等级")]
	ECRC_TOWERS_INVALID_BOX_LEVEL=245,		//无效的宝箱等级
	/// <summary>
	/// Box rewards in the tower cannot be claimed twice. 245 rejects the box level before that
	/// check.
	/// </summary>
	[System.ComponentModel.Description("不能重复领取宝箱")]
	ECRC_TOWERS_DUPLICATE_BOX=246,			//不能重复领取宝箱
	[System.ComponentModel.Description("保存的随机BUFF出错")]
	ECRC_TOWERS_INCORRECT_BUFF_LIST=247,	//保存的随机BUFF出错
	[System.ComponentModel.Description("该挑战地图未配置奖励")]
	ECRC_TOWERS_NO_AWARD_CONFIG=248,		//该挑战地图未配置奖励
	[System.ComponentModel.Description("当前层已经购买过buff")]
	ECRC_TOWERS_ALREADY_BUY_BUFF=249,		//当前层已经购买过buff
	/// <summary>
	/// The text says the reset counts and reset costs in the configuration do not agree, which
	/// points to a configuration problem rather than a player action.
	/// </summary>
	[System.ComponentModel.Description("重置次数和重置费用配置不一致")]
	ECRC_TOWERS_NO_MATCH=250,				//重置次数和重置费用配置不一致
	[System.ComponentModel.Description("百层塔中创建掉落包失败")]
	ECRC_TOWERS_CREATE_DROP_FAILED=251,		//百层塔中创建掉落包失败
	/// <summary>
	/// The text asks the player to wait for the next ranking update, because the account has no
	/// rank yet.
	/// </summary>
	[System.ComponentModel.Description("该账号暂不存在名次，请等待下一次更新")]
	ECRC_TOWERS_NO_CURRENT_RANK=252,		//该账号暂不存在名次，请等待下一次更新
	[System.ComponentModel.Description("跳跃此层所需战力不够")]
	ECRC_TOWERS_LOW_FIGHTING_GRADE=253,		//跳跃此层所需战力不够
	[System.ComponentModel.Description("当前挑战地图进入失败")]
	ECRC_TOWERS_CAN_NOT_CHALLENGE=254,		//当前挑战地图进入失败
	[System.ComponentModel.Description("无效的DropID")]
	ECRC_TOWERS_INVALID_DROP_ID=255,		//无效的DropID
	[System.ComponentModel.Description("已经到达可直达的最高层")]
	ECRC_TOWERS_ALREADY_WIN_TOP=256,		//已经到达可直达的最高层
	[System.ComponentModel.Description("无效层")]
	ECRC_TOWERS_INVALID_LAYER=257,			//无效层
	/// <summary>
	/// The tower sweep refusals: sweep not allowed now (258), not on the first run of the day
	/// (259), and no sweep chances left (262).
	/// </summary>
	[System.ComponentModel.Description("当前不能扫荡")]
	ECRC_TOWERS_CAN_NOT_SAO_DANG=258,		//当前不能扫荡
	[System.ComponentModel.Description("每日第一次不能扫荡")]
	ECRC_TOWERS_NOT_FOR_THE_FIRST=259,		//每日第一次不能扫荡
	/// <summary>
	/// The system-choice rule: 260 when it cannot be used now, and 261 because it can be used only
	/// once per challenge.
	/// </summary>
	[System.ComponentModel.Description("当前不能使用系统选择")]
	ECRC_TOWERS_CAN_NOT_SYSTEM_CHOOSE=260,	//当前不能使用系统选择
	[System.ComponentModel.Description("一次挑战中只能使用一次系统选择")]
	ECRC_TOWERS_ALREADY_USE_SYSTEM_CHOOSE=261,//一次挑战中只能使用一次系统选择
	[System.ComponentModel.Description("没有扫荡机会了")]
	ECRC_TOWERS_NOT_SAO_DANG_CHANCE=262,	//没有扫荡机会了
	[System.ComponentModel.Description("上一次没有成功购买属性")]
	ECRC_TOWERS_NOT_BUY_ATTR_SUCCESSFUL=263,	//上一次没有成功购买属性
//	基金相关
	[System.ComponentModel.Description("基金只能购买一次")]
	ECRC_FUND_ONLY_ONCE=264,			//基金只能购买一次
	/// <summary>
	/// The name spells ENGOUTH as written, so lookups by name must match it exactly. The fund codes
	/// run from 264 to 271.
	/// </summary>
	[System.ComponentModel.Description("基金领取所需等级不够")]
	ECRC_FUND_LEVEL_NOT_ENGOUTH=265,	//基金领取所需等级不够
	/// <summary>
	/// Two separate 'already claimed' codes: 266 for a fund reward and 267 for a welfare reward for
	/// everyone.
	/// </summary>
	[System.ComponentModel.Description("基金奖励不能重复领取")]
	ECRC_FUND_ALREADY_GET_PRIZE=266,	//基金奖励不能重复领取
	[System.ComponentModel.Description("全民福利不能重复领取")]
	ECRC_FUND_ALREADY_GET_WELFARE=267,	//全民福利不能重复领取
	/// <summary>
	/// Welfare rewards also depend on how many players bought the fund (268), not only on the
	/// claimant.
	/// </summary>
	[System.ComponentModel.Description("购买基金的人数不足以领取该福利")]
	ECRC_FUND_NOT_ENOUGH_PEOPLE=268,	//购买基金的人数不足以领取该福利
	[System.ComponentModel.Description("缺少该全民福利的配置")]
	ECRC_FUND_NO_WELFARE_CONFIG=269,	//缺少该全民福利的配置
	[System.ComponentModel.Description("基金未购买")]
	ECRC_FUND_NOT_BUY=270,				//基金未购买
	[System.ComponentModel.Description("购买基金所需vip等级不够")]
	ECRC_FUND_LOW_VIP_LEVEL=271,		//购买基金所需vip等级不够
//	兑换相关
	[System.ComponentModel.Description("兑换值不足")]
	ECRC_EXCHANGE_VALUE_NOT_ENOUGH=272,	//兑换值不足
	/// <summary>
	/// Too little activity points. It is a separate shortfall from 272, the exchange value.
	/// </summary>
	[System.ComponentModel.Description("活跃度不足")]
	ECRC_ACTIVITY_NOT_ENOUGH=273,	//活跃度不足

	// vip礼包 start
	[System.ComponentModel.Description("已经购买该等级VIP礼包")]
	ECRC_HAS_BUY_VIP_PACKAGE=274,			//已经购买该等级VIP礼包
	/// <summary>
	/// The VIP package states: bought already (274), not bought (275), claimed already (276), and a
	/// package that is not valid (277).
	/// </summary>
	[System.ComponentModel.Description("没有购买该等级VIP礼包")]
	ECRC_NOT_BUY_VIP_PACKAGE=275,			//没有购买该等级VIP礼包
	[System.ComponentModel.Description("已经领取该等级VIP礼包")]
	ECRC_HAS_GOT_VIP_PACKAGE=276,			//已经领取该等级VIP礼包
	[System.ComponentModel.Description("礼包非法")]
	ECRC_VIP_PACKAGE_ERROR=277,				//礼包非法
	/// <summary>
	/// The name spells CHAGE. The text says the charge minimum has not been reached.
	/// </summary>
	[System.ComponentModel.Description("还没到充值下线")]
	ECRC_CHAGE_PACKAGE_NOT_ENOUGH=278,		//还没到充值下线
	// vip礼包 end

	// 充值礼包 start
	[System.ComponentModel.Description("已经领取首充礼包")]
	ECRC_HAS_GAVE_CHAGE_PACKAGE=279,		//已经领取首充礼包
	/// <summary>
	/// 280 is for a total charge that is too low, and 281 for a total-charge package that was
	/// already claimed. 282 says the package does not exist.
	/// </summary>
	[System.ComponentModel.Description("累计充值不够")]
	ECRC_SUM_CHARGE_YUAN_BAO_COUNT=280,	//累计充值不够
	[System.ComponentModel.Description("已经领取该礼包")]
	ECRC_HAS_GAVE_SUM_CHARGE_PACKAGE=281,	//已经领取该累计充值礼包
	[System.ComponentModel.Description("没有该礼包")]
	ECRC_NO_SUM_PACKAGE=282,				//没有该礼包
	// 充值礼包 end

	// 月卡 start
	[System.ComponentModel.Description("月卡过期")]
	ECRC_MONTH_CARD_EXPIRE=283,				//月卡过期
	/// <summary>
	/// The monthly card: expired (283) or already claimed today (284). 285 is the same daily check
	/// for the lifetime card.
	/// </summary>
	[System.ComponentModel.Description("月卡今天已经领取")]
	ECRC_MONTH_CARD_TODAY_USED=284,			//月卡今天已经领取
	// 月卡 end

	// 终身卡 start
	[System.ComponentModel.Description("终身卡今天已经领取")]
	ECRC_FOREVER_CARD_TODAY_USED=285,	 //终身卡今天已经领取
	// 终身卡 end

	//Boss相关
	[System.ComponentModel.Description("不在队伍中")]
	ECRC_GUILD_NOT_IN_GROUP=286,		//不在队伍中
	/// <summary>
	/// The guild boss groups: 286 for not in a group, 287 for already in one, 288 for no such
	/// group, 289 for a group that is not public, and 290 for a full group.
	/// </summary>
	[System.ComponentModel.Description("已经在队伍中")]
	ECRC_GUILD_IN_GROUP=287,		//已经在队伍中
	[System.ComponentModel.Description("队伍不存在")]
	ECRC_GUILD_GROUP_NOT_EXIST=288,		//队伍不存在
	[System.ComponentModel.Description("不是公开队伍")]
	ECRC_GUILD_GROUP_NOT_PUBLIC=289,		//不是公开队伍
	[System.ComponentModel.Description("队伍已满")]
	ECRC_GUILD_GROUP_FULL=290,		//队伍已满
	[System.ComponentModel.Description("您不是队长")]
	ECRC_GUILD_NOT_GROUP_LEADER=291,	//您不是队长
	/// <summary>
	/// The level of 30 is written into the text. Nothing in this enum ties it to a setting, so
	/// changing the limit elsewhere leaves this message unchanged.
	/// </summary>
	[System.ComponentModel.Description("30级以上才能创建队伍")]
	ECRC_GUILD_GROUP_LEVEL_TOO_LOW=292,		//30级以上才能创建队伍
	[System.ComponentModel.Description("对方不在线")]
	ECRC_GUILD_INVITEE_NOT_ONLINE=293,		//队员不在线
	/// <summary>
	/// Defeated already today. 321 is the opposite state, not defeated.
	/// </summary>
	[System.ComponentModel.Description("今天已击退")]
	ECRC_GUILD_ALREADY_DEFENSE=294,		//今天已击退
	[System.ComponentModel.Description("今天不能单人挑战")]
	ECRC_GUILD_CANOT_SINGLE_CHALLENGE_TODAY=295,	//今天不能单人挑战
	/// <summary>
	/// The text allows group challenges only on Saturday. Single challenges are refused on some
	/// days by 295.
	/// </summary>
	[System.ComponentModel.Description("只有星期六能组队挑战")]
	ECRC_GUILD_CANOT_GROUP_CHALLENGE_TODAY=296,		//只有星期六能组队挑战
	/// <summary>
	/// Conditions for starting a group challenge: every member is ready (297), the group is full
	/// (301), and every member is in town (304).
	/// </summary>
	[System.ComponentModel.Description("所有成员处于准备状态才可开始挑战")]
	ECRC_GUILD_NOT_ALL_READY=297,		//所有成员处于准备状态才可开始挑战
	[System.ComponentModel.Description("没有加入帮派")]
	ECRC_GUILD_NOT_IN_GUILD=298,								//没有加入帮派
	/// <summary>
	/// The text says only ranks from elder up can create invite-only groups.
	/// </summary>
	[System.ComponentModel.Description("长老以上职位才能创建邀请队伍")]
	ECRC_GUILD_MEMBER_CANNOT_CREATE_PRIVATE_GROUP=299,		//长老以上职位才能创建邀请队伍
	[System.ComponentModel.Description("没有此英雄")]
	ECRC_GUILD_NO_SUCH_HERO=300,								//没有此英雄
	[System.ComponentModel.Description("队伍必须满员才能组队挑战")]
	ECRC_GUILD_GROUP_NOT_FULL=301,							//队伍必须满员才能组队挑战
	[System.ComponentModel.Description("正在组队挑战")]
	ECRC_GUILD_GROUP_CHALLENGING=302,                       //正在组队挑战
	[System.ComponentModel.Description("已经挑战通过")]
	ECRC_GUILD_GROUP_CHALLENGED=303,                        //已经挑战通过
	[System.ComponentModel.Description("所有成员都在城镇才可开始挑战")]
	ECRC_GUILD_NOT_ALL_IN_HOME=304,                         //所有成员都在城镇才可开始挑战
	[System.ComponentModel.Description("队伍名字已经存在")]
	ECRC_GUILD_GROUP_NAME_EXIST=305,     //队伍名字已经存在
	[System.ComponentModel.Description("队伍名字不能为空")]
	ECRC_GUILD_GROUP_NAME_EMPTY=306,		//队伍名字不能为空
	/// <summary>
	/// 307 and 308 have exactly the same texts as 305 and 306. Only the names, COLLECTION against
	/// GROUP, tell which kind of group the name check was for.
	/// </summary>
	[System.ComponentModel.Description("队伍名字已经存在")]
	ECRC_GUILD_COLLECTION_NAME_EXIST=307,	//队伍名字已经存在
	[System.ComponentModel.Description("队伍名字不能为空")]
	ECRC_GUILD_COLLECTION_NAME_EMPTY=308,	//队伍名字不能为空
	/// <summary>
	/// The collection codes 309 to 316 repeat the group codes for a second kind of group, and many
	/// texts are the same (already in, not in, does not exist, full, not leader).
	/// </summary>
	[System.ComponentModel.Description("已经在队伍中")]
	ECRC_GUILD_ALREADY_IN_COLLECTION=309,	//已经在队伍中
	[System.ComponentModel.Description("没有在队伍中")]
	ECRC_GUILD_NOT_IN_COLLECTION=310,	//没有在队伍中
	[System.ComponentModel.Description("队伍不存在")]
	ECRC_GUILD_COLLECTION_NOT_EXIST=311,	//队伍不存在
	[System.ComponentModel.Description("队伍已满")]
	ECRC_GUILD_COLLECTION_FULL=312,		//队伍已满
	[System.ComponentModel.Description("您不是队长")]
	ECRC_GUILD_COLLECTION_NOT_LEADER=313,	//不是队长
	[System.ComponentModel.Description("队员不存在")]
	ECRC_GUILD_COLLECTION_MEMBER_NOT_EXIST=314,	//队员不存在
	[System.ComponentModel.Description("对方不在线")]
	ECRC_GUILD_COLLECTION_NOT_ONLINE=315,	//对方不在线
	[System.ComponentModel.Description("不在邀请列表中")]
	ECRC_GUILD_NOT_IN_INVITE_LIST=316,	//不在邀请列表中
	/// <summary>
	/// The defence event has two refusals: not open (317) and a missing map (318). 324 and 325 add
	/// a group that is still matching and a guild level that is too low.
	/// </summary>
	[System.ComponentModel.Description("守卫开封没有开放")]
	ECRC_GUILD_DEFEND_KAIFENG_NOT_OPEN=317,	//守卫开封没有开放
	[System.ComponentModel.Description("守卫开封地图不存在")]
	ECRC_GUILD_DEFEND_KAIFENG_NO_MAP=318,	//守卫开封地图不存在
	[System.ComponentModel.Description("不是公开队伍")]
	ECRC_GUILD_COLLECTION_NOT_PUBLIC=319,	//不是公开队伍
	[System.ComponentModel.Description("额外奖励已领取")]
	ECRC_GUILD_GOT_SPECIAL_REWARD=320,	//额外奖励已领取
	[System.ComponentModel.Description("未击退")]
	ECRC_GUILD_KAIFENG_NOT_DEFEND=321,	//未击退
	/// <summary>
	/// Too many vice leaders. It is the only guild rank-count limit in this enum.
	/// </summary>
	[System.ComponentModel.Description("副帮主数量超出限制")]
	ECRC_GUILD_TOO_MANY_VICE_LEADER=322,	//副帮主数量超出限制
	[System.ComponentModel.Description("对方没有加入任何帮派")]
	ECRC_GUILD_INVITEE_NOT_IN_GUILD=323,	//对方没有加入任何帮派
	[System.ComponentModel.Description("队伍正在匹配")]
	ECRC_GUILD_KAIFENG_MATCHING=324,		//队伍正在匹配
	[System.ComponentModel.Description("帮派等级太低")]
	ECRC_GUILD_KAIFENG_LEVEL_TOO_LOW=325,	//帮派等级太低
	[System.ComponentModel.Description("今天离开帮派")]
	ECRC_LEAVE_GUILD_TODAY=326,			//今天离开帮派
	/// <summary>
	/// Disbanding is allowed only when a single member is left.
	/// </summary>
	[System.ComponentModel.Description("只有一个会员的时候才能解散帮会")]
	ECRC_GUILD_DISMISS_ONE_MEMBER=327,		//只有一个会员的时候才能解散帮会
	/// <summary>
	/// The text says the guild-mail limit resets at 5 a.m. each day. 346 and 348 state the same
	/// reset time for chat bans.
	/// </summary>
	[System.ComponentModel.Description("每天发邮件次数超过限制，凌晨5点重置")]
	ECRC_GUILD_SEND_MAIL_EXCEED_MAX_LIMIT=328,		//每天发邮件次数超过限制，凌晨5点重置
	[System.ComponentModel.Description("邮件标题或者内容过长")]
	ECRC_GUILD_MAIL_TOO_LONG=329, //邮件标题或者内容过长

	/// <summary>
	/// A dungeon cooldown. Despite its name, 331 shows text saying the battle power is not enough.
	/// </summary>
	[System.ComponentModel.Description("副本cd中")]
	ECRC_MAP_COOL_DOWN_TIME=330 ,		//副本cd中
	/// <summary>
	/// From here down to 351, and again around 541 to 543, the separating comma stands at the start
	/// of the next attribute line instead of after the value. Any member inserted in these
	/// stretches must still have exactly one comma between it and its neighbours.
	/// </summary>
	[System.ComponentModel.Description("战力不够")]
	ECRC_MAP_BATTLE_ERROR=331			 //战力不够



	,[System.ComponentModel.Description("今天天梯赛还没开始")]
	ECRC_TIANTI_NO_SEASON=332			 //今天天梯赛还没开始
	,[System.ComponentModel.Description("今天天梯赛还没对外开放")]
	ECRC_TIANTI_NOT_OPEN=333			 //今天天梯赛还没对外开放
	,[System.ComponentModel.Description("英雄列表空")]
	ECRC_TIANTI_SET_HERO_LIST_NO_HERO=334   //英雄列表空
	,[System.ComponentModel.Description("英雄列表太大")]
	ECRC_TIANTI_SET_HERO_LIST_TOO_MANY_HERO=335		//英雄列表太大
	,[System.ComponentModel.Description("英雄不存在")]
	ECRC_TIANTI_SET_HERO_LIST_HERO_ERROR=336		//英雄不存在
	,[System.ComponentModel.Description("没有出战英雄")]
	ECRC_TIANTI_APPLY_QUEUE_NO_HERO=337				//没有出战英雄
	,[System.ComponentModel.Description("出战英雄错误")]
	ECRC_TIANTI_APPLY_QUEUE_HERO_ERROR=338			//出战英雄错误

	,[System.ComponentModel.Description("没有可修炼武学")]
	ECRC_CANT_AUTO_ADD_KUNGFU=339			//没有可修炼武学
	,[System.ComponentModel.Description("没有可升级技能")]
	ECRC_CANT_AUTO_SKILL_LEVELUP=340		//没有可升级技能

	,[System.ComponentModel.Description("该玩家正在被挑战")]
	ECRC_ARENA_IN_BATTLE=341		//该玩家正在被挑战
	,[System.ComponentModel.Description("对方不在线")]
	ECRC_OBJECT_NOT_ONLINE=342				//对方不在线
	,[System.ComponentModel.Description("对方目前处于禁言状态，请稍后再试")]
	ECRC_OBJECT_FORBID_TALK_ALREADY=343				//对方目前处于禁言状态，请稍后再试
	,[System.ComponentModel.Description("您的至尊等级和对方一样或比对方低，无法禁言")]
	ECRC_OBJECT_VIP_LEVEL_HIGHER=344				//您的vip等级和对方一样或比对方低，无法禁言
	,[System.ComponentModel.Description("您不是至尊，没有禁言权限")]
	ECRC_NO_FORBID_TALK_RIGHT=345				//您不是vip，没有禁言权限
	,[System.ComponentModel.Description("您今天禁言次数已用完, 凌晨5点重置")]
	ECRC_FORBID_COUNT_FINISH=346				//您今天禁言次数已用完, 凌晨5点重置
	,[System.ComponentModel.Description("禁言CD中，请稍后再试")]
	ECRC_FORBID_TALK_CD=347				//禁言CD中，请稍后再试
	,[System.ComponentModel.Description("由于您长期扰乱游戏秩序，今天已无法世界发言，凌晨5点重置")]
	ECRC_FORBID_TALK_EXCEED_LIMIT=348				//由于您长期扰乱游戏秩序，今天已无法世界发言，凌晨5点重置
	,[System.ComponentModel.Description("您被 [ff0000][b]至尊%d[/b][-] [ffff00][b]%s[/b][-] 禁言，还有 %d 分钟解禁")]
	ECRC_FORBID_TALK_BY_PLAYER=349			 	 //您被 [ff0000][b]至尊%d[/b][-]  [ffff00][b]%s[/b][-] 禁言，还有 %d 分钟解禁
	,[System.ComponentModel.Description("您的至尊等级超越禁言玩家，已恢复世界聊天功能")]
	ECRC_FORBID_TALK_REMOVE=350			 	 //您的vip等级超越禁言玩家，已恢复世界聊天功能


	//----------帮会Boss相关 Start--------------------
	,[System.ComponentModel.Description("Boss未被击杀")]
	ECRC_GUILD_BOSS_NOT_DEAD=351,				//Boss未被击杀
	/// <summary>
	/// The guild boss codes run from 351 to 363: not killed (351), reward taken (352), already
	/// killed (353), and the hero is dead and must be changed (354).
	/// </summary>
	[System.ComponentModel.Description("奖励已经领取")]
	ECRC_GUILD_BOSS_REWARD_TAKEN=352,			//奖励已经领取
	[System.ComponentModel.Description("Boss已经被击杀")]
	ECRC_GUILD_BOSS_IS_DEAD=353,				//Boss已经被击杀
	[System.ComponentModel.Description("英雄已经死亡，请更换英雄")]
	ECRC_GUILD_BOSS_HERO_DEAD=354,				//英雄已经死亡，请更换英雄
	/// <summary>
	/// Three states in order: not open (355), not started (356), already started (357), then
	/// finished (358). 359 refuses starting to players without the right.
	/// </summary>
	[System.ComponentModel.Description("帮派高手没有开放")]
	ECRC_GUILD_BOSS_NOT_OPEN=355,				//帮派高手没有开放
	[System.ComponentModel.Description("帮派高手没有开启")]
	ECRC_GUILD_BOSS_NOT_START=356,				//帮派高手没有开启
	[System.ComponentModel.Description("帮派高手已经开启")]
	ECRC_GUILD_BOSS_ALREADY_START=357,			//帮派高手已经开启
	[System.ComponentModel.Description("帮派高手已经结束")]
	ECRC_GUILD_BOSS_FINISHED=358,				//帮派高手已经结束
	[System.ComponentModel.Description("您没有权限开启帮派高手")]
	ECRC_GUILD_BOSS_START_PERMISSION_DENIED=359,//您没有权限开启帮派高手
	/// <summary>
	/// The Descriptions say guild boss, while the trailing comments say only boss. 360 is for no
	/// refresh and 361 for no initialisation.
	/// </summary>
	[System.ComponentModel.Description("帮派Boss没有刷新")]
	ECRC_GUILD_BOSS_NOT_REFRESH=360,			//Boss没有刷新
	[System.ComponentModel.Description("帮派Boss没有初始化")]
	ECRC_GUILD_BOSS_NOT_INIT=361,				//Boss没有初始化
	/// <summary>
	/// A boss unlocks only after the previous master is defeated. 363 adds a guild level that is
	/// too low.
	/// </summary>
	[System.ComponentModel.Description("击败前置高手才可开启")]
	ECRC_GUILD_BOSS_NOT_ACTIVE=362,			//击败前置高手才可开启
	[System.ComponentModel.Description("帮派等级太低")]
	ECRC_GUILD_BOSS_LEVEL_TOO_LOW=363,		//帮派等级太低
	//----------帮会Boss相关 End-----------------------

	[System.ComponentModel.Description("今日购买次数已用尽")]
	ECRC_DAY_BUY_COUNT_NOT_ENOUGH=364,		//今日购买次数已用尽
	/// <summary>
	/// The charge return was already given. It is the only return code of its kind here.
	/// </summary>
	[System.ComponentModel.Description("已经充值返还")]
	ECRC_RETURN_YUANBAO_ALREADY=365,                            //已经充值返还

	// 神秘商店某商品限时购买
	[System.ComponentModel.Description("该物品未到可购买时间")]
	ECRC_SHOP_GOOD_CAN_NOT_BUY=366,                             // 该物品暂不可购买
	/// <summary>
	/// An empty name. It is separate from the rename codes 79 and 195, which reject names that are
	/// not allowed.
	/// </summary>
	[System.ComponentModel.Description("名字不能为空")]
	ECRC_NAME_CAN_NOT_BE_EMPTY=367,                             // 名字不能为空

	/// <summary>
	/// A seven-day red envelope before its time (368), or already claimed (372).
	/// </summary>
	[System.ComponentModel.Description("7天奖励红包时间未到")]
	ECRC_7_DAY_HONG_BAO_TIME_ERROR=368,                     //7天奖励红包时间未到
	[System.ComponentModel.Description("当前没有活动")]
	ECRC_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE_TIME_ERROR=369,                           //当前没有活动
	/// <summary>
	/// 370 and 372 have the same text, "already claimed". Only the value tells the festival package
	/// from the seven-day red envelope.
	/// </summary>
	[System.ComponentModel.Description("已经领取")]
	ECRC_HAS_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE=370,                      //已经领取
	[System.ComponentModel.Description("消耗元宝不够")]
	ECRC_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE_YUANBAO_ERROR=371,                    //消耗元宝不够
	[System.ComponentModel.Description("已经领取")]
	ECRC_HAS_GIVE_7_DAY_HONG_BAO_TIME_ERROR=372,                    //已经领取

	/// <summary>
	/// 373 has the same text, "the other side is not online", as 293, 315 and 342.
	/// </summary>
	[System.ComponentModel.Description("对方不在线")]
	ECRC_TARGET_NOT_ONLINE=373,								        //对方不在线


	// 切磋
	[System.ComponentModel.Description("请先在比武界面中设置好自己的比武阵容")]
	ECRC_TIANTI_NO_HERO = 374,				         		        // 请先在比武界面中设置好自己的比武阵容
	/// <summary>
	/// The sparring codes 374 to 379. Level 18 is written into the texts of 375, for you, and 376,
	/// for the target.
	/// </summary>
	[System.ComponentModel.Description("18级以上才开启切磋")]
	ECRC_SELF_LEVEL_TOO_LOW = 375,							        // 18级以上才开启切磋
	[System.ComponentModel.Description("只能邀请18级以上的切磋")]
	ECRC_TARGET_LEVEL_TOO_LOW = 376,						        // 只能邀请18级以上的切磋
	[System.ComponentModel.Description("对方正在战斗中，换个朋友切磋吧")]
	ECRC_TARGET_IS_FIGHTING = 377,					                // 对方正在战斗中，换个朋友切磋吧
	[System.ComponentModel.Description("对方取消了切磋邀请")]
	ECRC_TARGET_CANCEL_INVITE = 378,								// 对方取消了切磋邀请
    /// <summary>
    /// The text speaks of the seconds left, but the Description holds no placeholder for the
    /// number.
    /// </summary>
    [System.ComponentModel.Description("切磋冷却中，还剩多少秒")]
	ECRC_INVITE_FIGHT_CD = 379,										// 切磋冷却中，还剩多少秒

	// 华山论剑
	[System.ComponentModel.Description("您的账号异常，暂时被禁止参加华山论剑")]
	ECRC_CAN_NOT_PLAY_ARENA = 380,									// 您的账号异常，暂时被禁止参加华山论剑

	/// <summary>
	/// The guild quiz: only the leader and vice leaders can start it (381). Then it is running
	/// (382), finished (383), not open (384), or the guild level is too low (385).
	/// </summary>
	[System.ComponentModel.Description("帮主和副帮主才能开启答题")]
	ECRC_START_QUESTION_PERMISSION_DENIED = 381,					//帮主和副帮主才能开启答题
	[System.ComponentModel.Description("答题已经开启")]
	ECRC_QUESTION_RUNNING = 382,									//答题已经开启
	[System.ComponentModel.Description("答题已经完毕")]
	ECRC_QUESTION_FINISHED = 383,									//答题已经完毕，输赢已经产生
	[System.ComponentModel.Description("答题未开放")]
	ECRC_QUESTION_NOT_OPEN = 384,									//答题未开启
	[System.ComponentModel.Description("帮派等级太低")]
	ECRC_QUESTION_LEVEL_TOO_LOW = 385,								//帮派等级太低
	/// <summary>
	/// The text fixes the daily quiz limit at ten questions. It is written into the string and does
	/// not follow any setting.
	/// </summary>
	[System.ComponentModel.Description("每天最多只能回答十道题")]
	ECRC_QUESTION_ANSWER_LIMIT = 386,								//每天最多只能回答十道题
    /// <summary>
    /// The guild red packets run from 387 to 396: balance too low (387), amount too small (388),
    /// and amount below the packet count (389).
    /// </summary>
    [System.ComponentModel.Description("红包余额不足")]
	ECRC_RED_PACKET_NOT_ENOUGH = 387,							    //红包余额不足
    /// <summary>
    /// The minimum of 100 in the text is literal. Sending 80 would get this code, while 100 passes
    /// this check.
    /// </summary>
    [System.ComponentModel.Description("红包金额不能少于100元宝")]
	ECRC_RED_PACKET_TOO_SMALL = 388,							    //红包金额不能少于100元宝
	/// <summary>
	/// The amount may not be lower than the number of packets. For example, 120 split into 150
	/// packets fails here, and 120 into 100 packets does not.
	/// </summary>
	[System.ComponentModel.Description("红包金额不能少于红包个数")]
	ECRC_RED_PACKET_SMALLER_FRACTION = 389,						    //红包金额不能少于红包个数
	[System.ComponentModel.Description("红包已经被抢完")]
	ECRC_RED_PACKET_FINISHED = 390,								    //红包已经被抢完
	[System.ComponentModel.Description("红包已经抢过")]
	ECRC_RED_PACKET_GRABED = 391,								    //红包已经抢过
	/// <summary>
	/// The text says the count must be more than one. So the smallest allowed count is 2, which
	/// fits the name SMALLER_THAN_TWO.
	/// </summary>
	[System.ComponentModel.Description("红包个数必须大于1个")]
	ECRC_RED_PACKET_FRACTION_SMALLER_THAN_TWO = 392,			    //红包个数必须大于1个
	/// <summary>
	/// The packet count may not exceed the number of guild members. 394 to 396 cover a wrong
	/// recipient, yourself as recipient, and a recipient who has left.
	/// </summary>
	[System.ComponentModel.Description("红包个数不能多余帮派成员数")]
	ECRC_RED_PACKET_MORE_THAN_MEMBER_COUNT = 393,				    //红包个数不能多余帮派成员数
	[System.ComponentModel.Description("不是指定的人")]
	ECRC_RED_PACKET_NO_PERMISSION = 394,						    //不是指定的人
	[System.ComponentModel.Description("不能发红包给自己")]
	ECRC_RED_PACKET_NO_SELF = 395,									// 不能发红包给自己
	[System.ComponentModel.Description("该帮众已退帮")]
	ECRC_RED_PACKET_NOT_IN_GUILD = 396,								//该帮众已退帮

	//3v3比武
	[System.ComponentModel.Description("今天3v3赛还没开始")]
	ECRC_PK3V3_NO_SEASON = 397,			 //今天3v3赛还没开始
	/// <summary>
	/// The 3v3 codes: no season today (397), not open yet (398), and the same hero twice in one
	/// team (399).
	/// </summary>
	[System.ComponentModel.Description("今天3v3赛还没对外开放")]
	ECRC_PK3V3_NOT_OPEN = 398,			 //今天3v3赛还没对外开放
	[System.ComponentModel.Description("队伍里不能有相同的英雄")]
	ECRC_PK3V3_SAME_HERO = 399,	//队伍里有相同的英雄

	/// <summary>
	/// Awakening limits: skill level at its maximum (400), and refining at its maximum, with a hint
	/// to upgrade the weapon (401).
	/// </summary>
	[System.ComponentModel.Description("技能等级已达上限")]
	ECRC_AWAKE_SKILL_LEVEL_MAX  = 400 , // 技能等级已达上限
	[System.ComponentModel.Description("属性洗练已达最大值，请升级神兵")]
	ECRC_AWAKE_EQUIP_VALUE_MAX = 401,	//属性洗练已达最大值，请升级神兵

	/// <summary>
	/// 402 to 406 repeat the texts of the ladder hero-list codes 334 to 338 for 3v3. Only the value
	/// tells the two modes apart.
	/// </summary>
	[System.ComponentModel.Description("英雄列表空")]
	ECRC_PK3V3_SET_HERO_LIST_NO_HERO = 402,   //英雄列表空
	[System.ComponentModel.Description("英雄列表太大")]
	ECRC_PK3V3_SET_HERO_LIST_TOO_MANY_HERO = 403,		//英雄列表太大
	[System.ComponentModel.Description("英雄不存在")]
	ECRC_PK3V3_SET_HERO_LIST_HERO_ERROR = 404,		//英雄不存在
	[System.ComponentModel.Description("没有出战英雄")]
	ECRC_PK3V3_APPLY_QUEUE_NO_HERO = 405,				//没有出战英雄
	[System.ComponentModel.Description("出战英雄错误")]
	ECRC_PK3V3_APPLY_QUEUE_HERO_ERROR = 406,			//出战英雄错误
	//试炼任务
	[System.ComponentModel.Description("任务已完成，副本不可进入")]
	ECRC_RELATION_TASK_FINISHED = 407,			//任务已完成，副本不可进入

	/// <summary>
	/// The player name was not found. It is separate from 189, which says the friend target does
	/// not exist.
	/// </summary>
	[System.ComponentModel.Description("该玩家不存在")]
	ECRC_NO_ACCOUNT_NAME = 408, //该玩家不存在

	//帮派战
	[System.ComponentModel.Description("帮派战没有开启")]
	ECRC_GUILD_WAR_NOT_OPEN = 409,										//帮派战没有开启
	/// <summary>
	/// The guild war codes run from 409 to 440, starting with no permission to enter (410) and a
	/// failure to create the scene (411).
	/// </summary>
	[System.ComponentModel.Description("没有权限进入帮派战")]
	ECRC_GUILD_WAR_NO_PERMISSION = 410,									//没有权限进入帮派战
	[System.ComponentModel.Description("创建场景失败")]
	ECRC_GUILD_WAR_CREATE_SCENE_FAILED = 411,							//创建场景失败
	/// <summary>
	/// Betting rules: not on a round your own guild plays in (412), only once (413), a target that
	/// is not valid (414), and a wrong amount (415).
	/// </summary>
	[System.ComponentModel.Description("不能下注自己帮会参与的晋级赛")]
	ECRC_GUILD_WAR_GAMBLE_RELEVANT_GUILD = 412,							//不能下注自己帮会参与的晋级赛
	[System.ComponentModel.Description("已经下注")]
	ECRC_GUILD_WAR_ALREADY_GAMBLE = 413,								//已经下注
	[System.ComponentModel.Description("不能下注此帮派")]
	ECRC_GUILD_WAR_GAMBLE_TARGET_INVALID = 414,							//不能下注此帮派
	[System.ComponentModel.Description("下注元宝错误")]
	ECRC_GUILD_WAR_GAMBLE_YUANBAO_INVALID = 415,						//下注元宝错误
	[System.ComponentModel.Description("帮派地图ID非法")]
	ECRC_GUILD_WAR_MAP_INVALID = 416,									//帮派地图ID非法
	[System.ComponentModel.Description("没有权限挑战")]
	ECRC_GUILD_WAR_NO_PERMISSION_CHALLENGE = 417,							//没有权限挑战
	/// <summary>
	/// Challenge rules: not your own guild (418), the same zone only (419), and only once (423).
	/// 424 is for having no challenge.
	/// </summary>
	[System.ComponentModel.Description("不能挑战自己帮派")]
	ECRC_GUILD_WAR_CHALLENGE_SELF = 418,								//不能挑战自己帮派
	[System.ComponentModel.Description("挑战的帮派不在同一个战区")]
	ECRC_GUILD_WAR_NOT_SAME_ZONE = 419,									//挑战的帮派不在同一个战区
	[System.ComponentModel.Description("帮派战总决赛已经结束")]
	ECRC_GUILD_WAR_FINAL = 420,											//帮派战总决赛已经结束
	[System.ComponentModel.Description("帮派战进行中")]
	ECRC_GUILD_WAR_RUNNING = 421,										//帮派战进行中
	[System.ComponentModel.Description("不能挑战此帮派")]
	ECRC_GUILD_WAR_CANNOT_CHALLENGE = 422,								//不能挑战此帮派
	[System.ComponentModel.Description("已经挑战")]
	ECRC_GUILD_WAR_ALREADY_CHALLENGE = 423,								//已经挑战
	[System.ComponentModel.Description("没有挑战帮派")]
	ECRC_GUILD_WAR_NOT_CHALLENGE = 424,									//没有挑战帮派
	[System.ComponentModel.Description("没有奖励额度了")]
	ECRC_GUILD_WAR_NO_MORE_REWARD_AMOUNT = 425,							//没有奖励额度了
	[System.ComponentModel.Description("没有权限调整奖励额度")]
	ECRC_GUILD_WAR_NO_PERMISSION_REWARD_AMOUNT = 426,					//没有权限调整奖励额度
	/// <summary>
	/// Together with 428, this fixes the reward amount to the range 1 to 5. A value of 0 gets 427
	/// and a value of 6 gets 428, which fits the names GREATER_THAN_ZERO and LESS_THAN_SIX.
	/// </summary>
	[System.ComponentModel.Description("奖励额度最少为1")]
	ECRC_GUILD_WAR_REWARD_AMOUNT_GREATER_THAN_ZERO = 427,				//奖励额度最少为1
	[System.ComponentModel.Description("奖励额度最大为5")]
	ECRC_GUILD_WAR_REWARD_AMOUNT_LESS_THAN_SIX = 428,					//奖励额度最大为5
	[System.ComponentModel.Description("没有进入战区")]
	ECRC_GUILD_WAR_NOT_IN_ZONE = 429,									//没有进入战区
	[System.ComponentModel.Description("下注没有开放")]
	ECRC_GUILD_WAR_GAMBLE_NOT_OPEN = 430,								//下注没有开放
	[System.ComponentModel.Description("挑战没有开放")]
	ECRC_GUILD_WAR_CHALLENGE_NOT_OPEN = 431,							//挑战没有开放
	/// <summary>
	/// The 48 hours in the text are two days, which fits AFTER_TWO_DAYS. The same wait applies to
	/// betting (432), fighting (433) and adding challenge money (434).
	/// </summary>
	[System.ComponentModel.Description("加入帮派48小时才可以参与投注")]
	ECRC_GUILD_WAR_GAMBLE_AFTER_TWO_DAYS = 432,							//加入帮派48小时才可以参与投注
	[System.ComponentModel.Description("加入帮派48小时才可以参与帮派战")]
	ECRC_GUILD_WAR_FIGHT_AFTER_TWO_DAYS = 433,							//加入帮派48小时才可以参与帮派战


	[System.ComponentModel.Description("加入帮派48小时才可以增加挑战元宝")]
	ECRC_GUILD_WAR_ADD_CHALLENGE_YUANBAO_AFTER_TWO_DAYS = 434,	//加入帮派48小时才可以增加挑战元宝
	[System.ComponentModel.Description("帮主或者副帮主才能改名")]
	ECRC_GUILD_RENAME_PERMISSION_DENIED = 435,				    //帮主或者副帮主才能改名
	/// <summary>
	/// A challenge amount of zero is refused. 437 covers adding challenge money before that is
	/// open.
	/// </summary>
	[System.ComponentModel.Description("元宝不能为0")]
	ECRC_GUILD_CHALLENGE_YUANBAO_ZERO = 436,					//元宝不能为0
	[System.ComponentModel.Description("增加挑战资金未开放")]
	ECRC_GUILD_ADD_CHALLENGE_YUANBAO_NOT_OPEN = 437,			//增加挑战资金未开放

	/// <summary>
	/// The time-based refusals in the guild war: a tactics-discussion period (438) and a round
	/// about to close (439).
	/// </summary>
	[System.ComponentModel.Description("现在是战术讨论时间")]
	ECRC_GUILD_WAR_READY_TIME = 438,								//现在是战术讨论时间

	[System.ComponentModel.Description("帮派战本轮即将关闭")]
	ECRC_GUILD_WAR_SECTION_WILL_CLOSE = 439,						//帮派战本轮即将关闭

	/// <summary>
	/// The text tells the player that this gate is full and to use another gate.
	/// </summary>
	[System.ComponentModel.Description("当前门内人数已满，请进入其他门")]
	ECRC_GUILD_WAR_SCENE_COUNT_LIMIT = 440,							//当前门内人数已满，请进入其他门

	/// <summary>
	/// The weapon codes 441 to 448: level full (441), weapon level already at the team level (442),
	/// stars full (443), and stars that need a breakthrough (444).
	/// </summary>
	[System.ComponentModel.Description("神兵等级已满")]
	ECRC_WEAPON_LEVEL_FULL = 441,			//神兵等级已满
	[System.ComponentModel.Description("神兵等级已到达战队等级")]
	ECRC_WEAPON_PLAYER_LEVEL_NOT_ENGOUH = 442,	//神兵等级已到达战队等级
	[System.ComponentModel.Description("神兵星级已满")]
	ECRC_WEAPON_STAR_FULL = 443,			//神兵星级已满
	[System.ComponentModel.Description("神兵星级需要突破")]
	ECRC_WEAPON_STAR_NEED_BREAK_THROUGH = 444,			//神兵星级需要突破
	[System.ComponentModel.Description("神兵不存在")]
	ECRC_WEAPON_NO_WEAPON = 445,			//神兵不存在
	/// <summary>
	/// God-casting needs the right material (446) and stops at full level (447). 448 rejects a
	/// blessing item that is not valid.
	/// </summary>
	[System.ComponentModel.Description("神兵神铸材料不匹配")]
	ECRC_WEAPON_NOT_COMMONITEM = 446,		//神兵神铸材料不匹配
	[System.ComponentModel.Description("神兵神铸等级已满")]
	ECRC_WEAPON_GODCAST_FULL = 447,		    //神兵神铸等级已满
	[System.ComponentModel.Description("神兵神佑道具无效")]
	ECRC_WEAPON_GODBLESS_ITEM_INVALID = 448,		//神兵神佑道具无效

	[System.ComponentModel.Description("时装星级已满")]
	ECRC_FASHION_STAR_FULL = 449,			//时装星级已满

	/// <summary>
	/// World-wide chat: no loudspeaker item (450), or a channel cooldown (451). 194 is the cooldown
	/// for the world channel.
	/// </summary>
	[System.ComponentModel.Description("没有全服喇叭")]
	ECRC_NO_ALL_SERVER_ITEM = 450,							//没有全服喇叭
	[System.ComponentModel.Description("全服频道CD中")]
	ECRC_ALL_SERVER_MSG_CD = 451,							//全服频道CD中

	/// <summary>
	/// The wheel event: not open (452), or too little currency (453).
	/// </summary>
	[System.ComponentModel.Description("转盘没有对外开放")]
	ECRC_DROP_ZHUAN_PAN_NOT_OPEN = 452,						//转盘没有对外开放
	[System.ComponentModel.Description("转盘元宝不够")]
	ECRC_DROP_ZHUAN_PAN_YUANBAO_ERROR = 453,				//转盘元宝不够

	[System.ComponentModel.Description("英雄还没有觉醒")]
	ECRC_HERO_NOT_AWAKE = 454,								//英雄还没有觉醒
	[System.ComponentModel.Description("已经购买VIP周礼包")]
	ECRC_HAS_BUY_VIP_WEEK_PACKAGE = 455,		//已经购买VIP周礼包
	[System.ComponentModel.Description("购买活动副本需要先通关")]
	ECRC_FESTIVAL_CAMPAIGN_NEED_PASS = 456,		//购买活动副本需要先通关
	/// <summary>
	/// 457 and 466 have the same text, "friendship at the highest level", while the trailing
	/// comment of 466 speaks of a higher tier. Only the value tells them apart.
	/// </summary>
	[System.ComponentModel.Description("情义已经达到最高等级")]
	ECRC_FRIENDSHIP_MAX_LEVEL = 457,						//情义已经达到最高等级
	[System.ComponentModel.Description("神雕地图非法")]
	ECRC_SHEN_DIAO_MAP_ID_ERROR = 458,						//神雕地图非法
	/// <summary>
	/// The text requires at least 4 heroes. With 3 heroes this code comes back.
	/// </summary>
	[System.ComponentModel.Description("神雕英雄少于4")]
	ECRC_SHEN_DIAO_HERO_ERROR = 459,						//神雕英雄少于4
	[System.ComponentModel.Description("神雕还没开放")]
	ECRC_SHEN_DIAO_NOT_OPEN = 460,							//神雕还没开放
	[System.ComponentModel.Description("神雕地图打开次数错误")]
	ECRC_SHEN_DIAO_OPEN_COUNT_ERROR = 461,					//神雕地图打开次数错误
	[System.ComponentModel.Description("现在无法进入该地图")]
	ECRC_SHEN_DIAO_CAN_NOT_ENTER = 462,						//现在无法进入该地图
	[System.ComponentModel.Description("不能购买神雕额外奖励次数")]
	ECRC_SHEN_DIAO_BUY_EXTRA_REWARD_COUNT_ERROR = 463,		//不能购买神雕额外奖励次数
	/// <summary>
	/// Its text says the premium currency is short, using the YUANBAO word, unlike the diamonds
	/// text of 20.
	/// </summary>
	[System.ComponentModel.Description("元宝不足")]
	ECRC_SHEN_DIAO_BUY_EXTRA_REWARD_YUAN_BAO_ERROR = 464,	//元宝不足
	[System.ComponentModel.Description("购买次数不足")]
	ECRC_SHEN_DIAO_BUY_EXTRA_REWARD_BUY_COUNT_ERROR = 465,	//购买次数不足
	[System.ComponentModel.Description("情义已经达到最高等级")]
	ECRC_FRIENDSHIP_MAX_SHEN_LEVEL = 466,					//神情义已经达到最高等级
	[System.ComponentModel.Description("神兵不能被熔炼")]
	ECRC_WEAPON_NOT_DECOMPOSE = 467,						//神兵不能被熔炼
	[System.ComponentModel.Description("无法进行神突破")]
	ECRC_SHEN_TU_PO_ERROR = 468,							//无法进行神突破
	/// <summary>
	/// General count codes: too few (469) and over the maximum (470). Neither is tied to a feature.
	/// </summary>
	[System.ComponentModel.Description("次数不足")]
	ECRC_COUNT_NOT_ENOUGH_ERROR = 469,						//次数不足
	[System.ComponentModel.Description("超过最大次数限制")]
	ECRC_COUNT_EXCEED_MAX_ERROR = 470,						//超过最大次数限制

	[System.ComponentModel.Description("今日比赛还没开放")]
	ECRC_PK_NOT_OPEN = 471,									//今日比赛还没开放

	/// <summary>
	/// 472 and 473 have the same text, no hero selected. 473's name speaks of giving up a box, so
	/// only the value tells them apart. 474 says a box cannot be claimed.
	/// </summary>
	[System.ComponentModel.Description("PK2V2未选择英雄")]
	ECRC_PK2V2_NOT_ENOUGH_HERO = 472,						//PK2V2未选择英雄
	[System.ComponentModel.Description("PK2V2未选择英雄")]
	ECRC_PK2V2_GIVEUP_BAOBOX = 473,							//PK2V2未选择英雄
	[System.ComponentModel.Description("PK2V2不能领取宝箱")]
	ECRC_PK2V2_CANT_GET_BAOBOX = 474,						//PK2V2不能领取宝箱

	/// <summary>
	/// The Description is the identifier itself. A Description lookup for 475 returns the string
	/// ECRC_BUY_NO_ITEM.
	/// </summary>
	[System.ComponentModel.Description("ECRC_BUY_NO_ITEM")]
	ECRC_BUY_NO_ITEM = 475,			 //ECRC_BUY_NO_ITEM

	/// <summary>
	/// Title codes: taken already (476), or on cooldown (477).
	/// </summary>
	[System.ComponentModel.Description("称号已经被占用")]
	ECRC_ELITE_TITLE_CHOOSED = 476,							//称号已经被占用
	[System.ComponentModel.Description("称号CD中")]
	ECRC_ELITE_TITLE_CD = 477,								//称号CD中

	/// <summary>
	/// The elite match runs from 478 to 488, plus 512: closed (478), no division found (479), and
	/// full (480).
	/// </summary>
	[System.ComponentModel.Description("精英战尚未开启")]
	ECRC_ELITE_MATCH_CLOSE = 478,							//精英战尚未开启
	[System.ComponentModel.Description("找不到战区")]
	ECRC_ELITE_MATCH_DIVISION_NOT_FOUND = 479,				//找不到战区
	[System.ComponentModel.Description("精英赛名额已满")]
	ECRC_ELITE_MATCH_PLAYER_FULL = 480,						//精英赛名额已满
	[System.ComponentModel.Description("精英赛没有选择英雄")]
	ECRC_ELITE_MATCH_PLAYER_HERO_EMPTY = 481,				//精英赛没有选择英雄
	[System.ComponentModel.Description("精英赛没有晋级")]
	ECRC_ELITE_MATCH_PLAYER_NOT_QUALIFIED = 482,			//精英赛没有晋级
	/// <summary>
	/// Once the match starts, players can neither enter nor leave.
	/// </summary>
	[System.ComponentModel.Description("精英赛已开始，不允许进入，不允许离开")]
	ECRC_ELITE_MATCH_STARTED = 483,							//精英赛已开始，不允许进入，不允许离开
	/// <summary>
	/// Only the player themself or the first place may remove someone from the match.
	/// </summary>
	[System.ComponentModel.Description("只有自己或者第一名可以踢人")]
	ECRC_ELITE_MATCH_REMOVE_NOT_ALLOWED = 484,				//只有自己或者第一名可以踢人
	[System.ComponentModel.Description("找不到玩家")]
	ECRC_ELITE_MATCH_PLAYER_NOT_FOUND = 485,				//找不到玩家
	/// <summary>
	/// This code has no ELITE prefix and says only that the match is not over, so other features
	/// may return it too.
	/// </summary>
	[System.ComponentModel.Description("比赛尚未结束")]
	ECRC_BATTLE_NOT_FINISH = 486,							//比赛尚未结束
	[System.ComponentModel.Description("注册已关闭")]
	ECRC_ELITE_MATCH_REGISTRATION_CLOSE = 487,				//注册已关闭
	[System.ComponentModel.Description("瞻仰达到上限")]
	ECRC_ELITE_MATCH_RESPECT_OUT_OF_LIMIT = 488,			//瞻仰达到上限

	/// <summary>
	/// The summon-boss codes run from 489 to 511. Only one boss can be summoned at a time.
	/// </summary>
	[System.ComponentModel.Description("同一时间只能召唤一个Boss")]
	ECRC_ALREADY_START_SUMMON_BOSS = 489,					//同一时间只能召唤一个Boss
	[System.ComponentModel.Description("讨伐不存在")]
	ECRC_SUMMON_BOSS_NOT_EXIST = 490,						//讨伐不存在
	[System.ComponentModel.Description("已经领取过开启奖励")]
	ECRC_ALREADY_TAKE_START_REWARD = 491,					//已经领取过开启奖励
	[System.ComponentModel.Description("已经领取过参与奖励")]
	ECRC_ALREADY_TAKE_ENTER_REWARD = 492,					//已经领取过参与奖励
	/// <summary>
	/// Reward rules: the starting reward needs a win (493) and the starter (494), and the joining
	/// reward needs a participant (495). 491 and 492 reject claiming twice.
	/// </summary>
	[System.ComponentModel.Description("讨伐成功才能领取奖励")]
	ECRC_SUMMON_BOSS_NOT_WIN = 493,							//讨伐成功才能领取奖励
	[System.ComponentModel.Description("开启者才能领取开启奖励")]
	ECRC_SUMMON_BOSS_NOT_OWNER = 494,						//开启者才能领取开启奖励
	[System.ComponentModel.Description("参与者才能领取参与奖励")]
	ECRC_SUMMON_BOSS_NOT_ENTER = 495,						//参与者才能领取参与奖励
	/// <summary>
	/// Exactly four heroes are needed, which matches the '少于4' rule of 459 for another mode.
	/// </summary>
	[System.ComponentModel.Description("需要四个英雄")]
	ECRC_SUMMON_BOSS_NEED_FOUR_HERO = 496,					//需要四个武侠
	[System.ComponentModel.Description("讨伐结束")]
	ECRC_SUMMON_BOSS_FINISH = 497,							//讨伐结束
	[System.ComponentModel.Description("没有邀请")]
	ECRC_SUMMON_BOSS_NOT_INVITE = 498,						//没有邀请
	[System.ComponentModel.Description("参与玩家过多")]
	ECRC_SUMMON_BOSS_TOO_MANY_FRIEND = 499,					//参与玩家过多
	/// <summary>
	/// Rate limits: entering too often (500), starting too often (501), starts used up (502), and
	/// joins used up (503).
	/// </summary>
	[System.ComponentModel.Description("进入场景太频繁")]
	ECRC_SUMMON_BOSS_ENTER_TOO_FREQUENTLY = 500,			//进入场景太频繁
	[System.ComponentModel.Description("开启场景太频繁")]
	ECRC_SUMMON_BOSS_START_TOO_FREQUENTLY = 501,			//开启场景太频繁
	[System.ComponentModel.Description("开启次数已用完")]
	ECRC_SUMMON_BOSS_START_TOO_MANY = 502,					//开启次数已用完
	[System.ComponentModel.Description("参与次数已用完")]
	ECRC_SUMMON_BOSS_ENTER_TOO_MANY = 503,					//参与次数已用完
	[System.ComponentModel.Description("没有此难度")]
	ECRC_SUMMON_BOSS_NO_DIFFICULTY = 504,					//没有此难度
	[System.ComponentModel.Description("已经使用过英雄")]
	ECRC_SUMMON_BOSS_USED_HERO = 505,						//已经使用过英雄
	/// <summary>
	/// The text caps joined summons at five at once, which fits the name ENTER_FIVE_MAP.
	/// </summary>
	[System.ComponentModel.Description("同时最多只能加入5个讨伐")]
	ECRC_SUMMON_BOSS_ENTER_FIVE_MAP = 506,					//同时最多只能加入5个讨伐
	[System.ComponentModel.Description("没有所需道具")]
	ECRC_SUMMON_BOSS_NO_START_ITEM = 507,					//没有所需道具
	[System.ComponentModel.Description("购买次数超过限制")]
	ECRC_SUMMON_BOSS_BUY_TOO_MANY_COUNT = 508,				//购买次数超过限制
	[System.ComponentModel.Description("没有资格领取参与奖励")]
	ECRC_SUMMON_BOSS_ENTER_REWARD_NO_QUALIFICATION = 509,	//没有资格领取参与奖励
	[System.ComponentModel.Description("没有额外奖励")]
	ECRC_SUMMON_BOSS_NO_EXTRA_REWARD = 510,					//没有额外奖励
	/// <summary>
	/// Rewards cannot be claimed once maintenance has begun.
	/// </summary>
	[System.ComponentModel.Description("开始维护不能领取奖励")]
	ECRC_SUMMON_BOSS_FRIEND_CLOSE = 511,					//开始维护不能领取奖励
	/// <summary>
	/// Belongs to the elite match by name, though it is numbered right after the summon-boss block.
	/// </summary>
	[System.ComponentModel.Description("进错门了")]
	ECRC_ELITE_MATCH_WRONG_GAME_INDEX = 512,				//进错门了

	//穴位
	[System.ComponentModel.Description("穴位已经达到最高等级")]
	ECRC_ACUPOINT_LEVEL_FULL = 513,							//穴位已经达到最高等级
	/// <summary>
	/// Acupoint and gem codes: level full (513), locked (514), nothing to recycle (515), gem not
	/// found (516), and gem locked (517).
	/// </summary>
	[System.ComponentModel.Description("穴位未解锁")]
	ECRC_ACUPOINT_LOCKED = 514,								//穴位未解锁
	[System.ComponentModel.Description("穴位不可回收")]
	ECRC_ACUPOINT_NOTHING_TO_RECYCLED = 515,				//穴位不可回收
	[System.ComponentModel.Description("宝石没找到")]
	ECRC_GEMSTONE_NOT_FOUND = 516,							//宝石没找到
	[System.ComponentModel.Description("宝石锁定")]
	ECRC_GEMSTONE_LOCKED = 517,								//宝石锁定

	//英雄榜3v3
	[System.ComponentModel.Description("3v3上次没完成惩罚一些时间")]
	ECRC_3V3_NO_FINISH = 518,								//3v3上次没完成惩罚一些时间

	//英雄对战
	[System.ComponentModel.Description("已经ban了英雄")]
	ECRC_CHAMPION_ALREADY_BAN = 519 ,						//已经ban了英雄
	/// <summary>
	/// The champion draft: already banned (519) or already picked (520), no such hero (521), a
	/// wrong hero count (522), and the pick timed out (523).
	/// </summary>
	[System.ComponentModel.Description("已经pick了英雄")]
	ECRC_CHAMPION_ALREADY_PICK = 520,						//已经pick了英雄
	[System.ComponentModel.Description("没有此英雄")]
	ECRC_CHAMPION_NO_HERO = 521,							//没有此英雄
	[System.ComponentModel.Description("英雄数量错误")]
	ECRC_CHAMPION_INVALID_HERO_COUNT = 522,					//英雄数量错误
	[System.ComponentModel.Description("选择超时")]
	ECRC_CHAMPION_PICK_TIMEOUT = 523,						//选择超时
	[System.ComponentModel.Description("没有开放")]
	ECRC_CHAMPION_NOT_OPEN = 524,							//没有开放
	/// <summary>
	/// Watching is refused when the audience is full (525) or not allowed at this time (526).
	/// </summary>
	[System.ComponentModel.Description("观展人数已满")]
	ECRC_CHAMPION_WATCH_FULL = 525,								//观展人数已满
	[System.ComponentModel.Description("现在不能观战")]
	ECRC_CHAMPION_CAN_NOT_WATCH = 526,							//现在不能观展


	//连理枝
	[System.ComponentModel.Description("非法缘神")]
	ECRC_PK2V2_INVALID_HERO = 527 ,							//非法缘神
	/// <summary>
	/// 2v2 picks: already picked (528), not selected (529), and taken by someone else (530).
	/// </summary>
	[System.ComponentModel.Description("已经选了缘神")]
	ECRC_PK2V2_ALREADY_PICK = 528,							//已经选了缘神
	[System.ComponentModel.Description("没有选择缘神")]
	ECRC_PK2V2_NOT_SELECT = 529 ,							//没有选择缘神
	[System.ComponentModel.Description("已经被别人选中")]
	ECRC_PK2V2_ALREADY_SELECT = 530,						//已经被别人选中
	/// <summary>
	/// Same meaning as ECRC_TEAM_NOT_READY_ERROR (118) with a separate value. Compare the values,
	/// not the names.
	/// </summary>
	[System.ComponentModel.Description("队伍中有队员未准备")]
	ECRC_TEAM_NOT_READY = 531 ,								//队伍中有队员未准备
	[System.ComponentModel.Description("玩家仍在战斗场景中")]
	ECRC_IN_GAME_SCENE = 532 ,								//玩家仍在战斗场景中
	/// <summary>
	/// A refusal that takes effect within five minutes of an invite. The length is written into the
	/// text.
	/// </summary>
	[System.ComponentModel.Description("五分钟内拒绝邀请")]
	ECRC_TEAM_INVITE_FIVEMIN = 533,							//五分钟内拒绝邀请

	//离开玩法的惩罚时间
	[System.ComponentModel.Description("逃跑惩罚时间内不能进行匹配")]
	ECRC_FROZEN_TIME = 534,									//逃跑惩罚时间内不能进行匹配

	//内丹
	[System.ComponentModel.Description("内丹数量已满")]
	ECRC_NEIDAN_GOT_MAX = 535, 								//内丹数量已满
	/// <summary>
	/// Neidan states: not open (536), vein progress full (537), hole locked (538), and layers full
	/// (541).
	/// </summary>
	[System.ComponentModel.Description("内丹未开放")]
	ECRC_NEIDAN_NOT_OPEN = 536,	 							//内丹未开放
	[System.ComponentModel.Description("内丹脉进度已满")]
	ECRC_NEIDAN_VEIN_VALUE_MAX = 537,	 	 	 			//内丹脉进度已满
	[System.ComponentModel.Description("内丹门还未激活")]
	ECRC_NEIDAN_HOLE_LOCKED = 538 ,							//内丹门还未激活
	/// <summary>
	/// A new refine is refused until the player decides whether to keep the last result. 540 stops
	/// refining at the attribute cap.
	/// </summary>
	[System.ComponentModel.Description("内丹上次洗练还未确认是否保留")]
	ECRC_NEIDAN_HOLE_REFINE_CHANGE_FIRST = 539 ,			//内丹上次洗练还未确认是否保留
	[System.ComponentModel.Description("内丹洗练已达属性上限")]
	ECRC_NEIDAN_HOLE_REFINE_REACH_MAX = 540	 , 				//内丹洗练已达属性上限
	/// <summary>
	/// Has no trailing comma because the next member begins with a comma. Keep that when moving
	/// lines.
	/// </summary>
	[System.ComponentModel.Description("内丹层数已满")]
	ECRC_NEIDAN_LEVEL_MAX = 541								//内丹层数已满

	//体力周卡
	,[System.ComponentModel.Description("体力周卡已过期")]
	ECRC_TILIWEEKCARD_EXPIRED = 542							//体力周卡已过期
	,[System.ComponentModel.Description("体力周卡今日已领")]
	ECRC_TILIWEEKCARD_TODAY_GOT = 543						//体力周卡今日已领

	//升华
	,[System.ComponentModel.Description("升华已到上限")]
	ECRC_BREAK_THROUGH_MAX = 544 ,							//升华已到上限
	/// <summary>
	/// 544 is for the cap, 545 for a layer reward already taken, and 547 for too few layers. 546
	/// needs more hero stars.
	/// </summary>
	[System.ComponentModel.Description("升华层奖励已经领取")]
	ECRC_BREAK_THROUGH_AWARD_GOT = 545 ,					//升华层奖励已经领取
	[System.ComponentModel.Description("缘神星级不够")]
	ECRC_HERO_STAR_NOT_ENOUGH = 546,						//缘神星级不够
    [System.ComponentModel.Description("升华层数不足")]
	ECRC_BREAK_THROUGH_LAYER_NOT_ENOUGH = 547,				//升华层数不足

    //阵营战
	[System.ComponentModel.Description("阵营战未开放")]
	ECRC_CAMP_WAR_NOT_OPEN = 548 ,									//阵营战未开放
	/// <summary>
	/// The camp war codes run from 548 to 580. 549 is for a failure to create the scene.
	/// </summary>
	[System.ComponentModel.Description("阵营战创建场景失败")]
	ECRC_CAMP_WAR_CREATE_SCENE_FAILED = 549 ,						//阵营战创建场景失败
	[System.ComponentModel.Description("没有指定阵营")]
	ECRC_CAMP_WAR_NO_CAMP = 550 ,									//没有指定阵营
	/// <summary>
	/// Camp choice: no permission (551), already chosen (552), a camp that is not valid (553), not
	/// chosen (558), and outside the choosing period (559).
	/// </summary>
	[System.ComponentModel.Description("没有权限选择阵营")]
	ECRC_CAMP_WAR_NO_PERMISSION_REGISTER = 551 ,					//没有权限选择阵营
	[System.ComponentModel.Description("已经选择了阵营")]
	ECRC_CAMP_WAR_ALREADY_REGISTER  = 552 ,							//已经选择了阵营
	[System.ComponentModel.Description("非法的阵营")]
	ECRC_CAMP_WAR_INVALID_CAMP = 553 ,								//非法的阵营
	[System.ComponentModel.Description("该服务器没开启阵营战")]
	ECRC_CAMP_WAR_INVALID_ZONE = 554 ,								//该服务器没开启阵营战
	[System.ComponentModel.Description("非法的据点")]
	ECRC_CAMP_WAR_INVALID_CELL = 555 ,								//非法的据点
	[System.ComponentModel.Description("已经占领")]
	ECRC_CAMP_WAR_ALREADY_OCCUPY = 556 ,							//已经占领
	[System.ComponentModel.Description("没有帮派不能参加")]
	ECRC_CAMP_WAR_NO_GUILD = 557 ,									//没有帮派不能参加
	[System.ComponentModel.Description("没有选择阵营")]
	ECRC_CAMP_WAR_NOT_REGISTER = 558 ,								//没有选择阵营
	[System.ComponentModel.Description("不是选择阵营的时间")]
	ECRC_CAMP_WAR_NOT_REGISTER_TIME = 559 ,							//不是选择阵营的时间
	/// <summary>
	/// Time-based refusals: not fighting time (560), the final boss only in the second week (561),
	/// and the war not over (562).
	/// </summary>
	[System.ComponentModel.Description("不是战斗时间")]
	ECRC_CAMP_WAR_NOT_FIGHT_TIME = 560 ,							//不是战斗时间
	[System.ComponentModel.Description("第二周才能打最终Boss")]
	ECRC_CAMP_WAR_SECOND_WEEK_FINAL_BOSS = 561 ,					//第二周才能打最终Boss
	[System.ComponentModel.Description("阵营战没有结束")]
	ECRC_CAMP_WAR_NOT_FINISH = 562 ,								//阵营战没有结束
	/// <summary>
	/// Has the same text as 562, "camp war not over", while the name says the player did not take
	/// part. Use the value to tell them apart.
	/// </summary>
	[System.ComponentModel.Description("阵营战没有结束")]
	ECRC_CAMP_WAR_NOT_PARTICIPATE = 563 ,							//阵营战没有结束
	[System.ComponentModel.Description("已经领取奖励")]
	ECRC_CAMP_WAR_ALREADY_TAKE_REWARD = 564 ,						//已经领取奖励
	[System.ComponentModel.Description("不可见")]
	ECRC_CAMP_WAR_NOT_VISIBLE = 565 ,								//不可见
	[System.ComponentModel.Description("不可攻击")]
	ECRC_CAMP_WAR_NOT_ATTACK = 566 ,								//不可攻击
	[System.ComponentModel.Description("没有占领")]
	ECRC_CAMP_WAR_NOT_OCCUPY = 567 ,								//没有占领
	[System.ComponentModel.Description("被地方占领了关隘")]
	ECRC_CAMP_WAR_OCCUPY_GATE = 568 ,								//被地方占领了关隘
	/// <summary>
	/// The name RED goes with the 正派 camp and BLUE with 邪派. Each text asks the player to pick the
	/// other camp.
	/// </summary>
	[System.ComponentModel.Description("选择正派的帮派过多，请选择邪派")]
	ECRC_CAMP_WAR_TOO_MANY_RED_GUILD = 569 ,						//选择正派的帮派过多，请选择邪派
	[System.ComponentModel.Description("选择邪派的帮派过多，请选择正派")]
	ECRC_CAMP_WAR_TOO_MANY_BLUE_GUILD = 570 ,						//选择邪派的帮派过多，请选择正派
	[System.ComponentModel.Description("阵营战功能未开放")]
	ECRC_CAMP_WAR_FEATURE_NOT_OPEN = 571 ,							//阵营战功能未开放

	/// <summary>
	/// The text reports zero damage, which this enum counts as a camp war result.
	/// </summary>
	[System.ComponentModel.Description("伤害是0")]
	ECRC_CAMP_WAR_ZERO_DAMAGE = 572 ,	//伤害是0
	[System.ComponentModel.Description("疯狂开宝箱未开启")]
	ECRC_CRAZY_OPEN_BOX_NOT_OPEN = 573 ,							//疯狂开宝箱未开启
	/// <summary>
	/// Has no trailing comment, and its text says the server-wide box count is too low to claim.
	/// 575's text is only the event name.
	/// </summary>
	[System.ComponentModel.Description("疯狂开宝箱全服开箱数量为满足领奖要求")]
	ECRC_CRAZY_OPEN_BOX_GLOBAL_COUNT_NOT_ENOUGH = 574,
	[System.ComponentModel.Description("疯狂开宝箱")]
	ECRC_CRAZY_OPEN_BOX_HAS_GOT_REWARD = 575,						//疯狂开宝箱

	/// <summary>
	/// The daily charge event: the start condition is not met (576), or today's charge is too low
	/// (577).
	/// </summary>
	[System.ComponentModel.Description("惊喜时刻不满足活动开启条件")]
	ECRC_DAILY_PAY_REWARD_NOT_MATCH_CONDITION = 576,  //惊喜时刻不满足活动开启条件
	[System.ComponentModel.Description("惊喜时刻当日充值不足")]
	ECRC_DAILY_PAY_REWARD_PAY_COUNT_NOT_ENOUGH = 577, //惊喜时刻当日充值不足

	/// <summary>
	/// Revive codes: the hero is not dead (578), too few revives (579), and revives that cannot be
	/// bought (580).
	/// </summary>
	[System.ComponentModel.Description("阵营战英雄未阵亡")]
	ECRC_CAMP_WAR_HERO_NOT_DEAD = 578 ,							//阵营战英雄未阵亡
	[System.ComponentModel.Description("阵营战复活次数不足")]
	ECRC_CAMP_WAR_NOT_ENOUGH_REVIVE_TIMES = 579 ,				//阵营战复活次数不足
	[System.ComponentModel.Description("无法购买阵营战复活次数")]
	ECRC_CAMP_WAR_CANNOT_BUY_REVIVE_TIMES = 580 ,				//无法购买阵营战复活次数

	/// <summary>
	/// General reward codes: a value too low (581), already claimed (582), and a reward that does
	/// not exist (583).
	/// </summary>
	[System.ComponentModel.Description("所需数值不足")]
	ECRC_VALUE_NOT_ENNOUGH = 581 ,								//所需数值不足
	[System.ComponentModel.Description("奖励已领")]
	ECRC_PACKAGE_HAS_GOT = 582,									//奖励已领
	[System.ComponentModel.Description("奖励不存在")]
	ECRC_PACKAGE_NOT_EXIST = 583,								//奖励不存在

	//通络相关
	[System.ComponentModel.Description("通络配置不存在")]
	ECRC_COLLATERALS_CONFIG_NOT_EXIST = 584 ,					//通络配置不存在
	/// <summary>
	/// The codes 584 to 589 cover a missing configuration (584), too few pills (585), everything
	/// full (586), and the current layer full (587).
	/// </summary>
	[System.ComponentModel.Description("通络丹不足")]
	ECRC_COLLATERALS_ITEM_NOT_ENOUGH = 585 ,					//通络丹不足
	[System.ComponentModel.Description("通络全满")]
	ECRC_COLLATERALS_ALL_FULL = 586 ,							//通络全满
	[System.ComponentModel.Description("当前层通络全满")]
	ECRC_COLLATERALS_CURRENT_FULL = 587 ,						//当前层通络全满
	/// <summary>
	/// The current meridian is not yet full. This presumably has to be done before a step that
	/// needs the meridian to be full.
	/// </summary>
	[System.ComponentModel.Description("当前经脉未满")]
	ECRC_COLLATERALS_CURRENT_MERIDIAN_NOT_FULL = 588 ,			//当前经脉未满
	/// <summary>
	/// The last member, with no trailing comma. A new member after it needs a comma here and the
	/// next free value, 590, to keep the numbering without gaps.
	/// </summary>
	[System.ComponentModel.Description("当前层通络全满无法通络")]
	ECRC_COLLATERALS_CANNOT_UP = 589 ,							//当前层通络全满无法通络
}
