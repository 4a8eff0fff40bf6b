/*
 * Enumerates the guild events that are turned into text records, valued 0 to 15 by implicit
 * numbering, so a member inserted anywhere but the end shifts every later value.
 */
using System.ComponentModel;
/// <summary>
/// 帮派消息类型 用于生成字符串记录
/// </summary>
public enum EGuildMsgType
{
    [Description("进入公会")]
    EGMT_GUILD_ENTER,
    [Description("离开公会")]
    EGMT_GUILD_LEAVE,
    [Description("踢出公会")]
    EGMT_GUILD_KICKOUT,
    /// <summary>
    /// Whatever its name suggests, this value is labeled worship; it is 3.
    /// </summary>
    [Description("祭拜")]
    EGMT_GUILD_CONSTRUCT,
    [Description("提升为副帮主")]
    EGMT_GUILD_PROMOTE,
    [Description("撤销副帮主")]
    EGMT_GUILD_DEGRADE,
    [Description("转让帮主")]
    EGMT_GUILD_TRANSFER_LEADER,
    [Description("创建帮派")]
    EGMT_GUILD_CREATE,
    [Description("守卫开封")]
    EGMT_GUILD_DEFEND_KAIFENG,
    [Description("守卫开封团队奖励")]
    EGMT_GUILD_DEFEND_KAIFENG_SPECIAL,
    [Description("帮派Boss最终奖励")]
    EGMT_GUILD_BOSS_FINAL_DROP,
    [Description("开启答题")]
    EGMT_GUILD_START_ANSWER_QUESTION,
    [Description("开启帮派Boss")]
    EGMT_GUILD_START_GUILD_BOSS,
    [Description("回答问题")]
    EGMT_GUILD_ANSWER_QUESTION,
    [Description("发红包")]
    EGMT_GUILD_RED_PACKET,
    /// <summary>
    /// The last value, 15, records funds being added for guild-war challenges.
    /// </summary>
    [Description("增加帮派战挑战资金")]
    EGMT_GUILD_ADD_CHALLENGE_YUANBAO,
}
