/*
 * Two guild-war rankings: by score (0) and by kills (1).
 */
using System.ComponentModel;
/// <summary>
/// 帮派战排行榜类型
/// </summary>
public enum EGuildWarRankType
{
    [Description("分数排行榜")]
    GUILD_WAR_RANK_SCORE,
    [Description("击杀排行榜")]
    GUILD_WAR_RANK_KILL,
}
