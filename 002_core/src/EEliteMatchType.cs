/*
 * Numbers elite-match rounds: the two groups, the final and the third-place match run 0 to 3, and
 * Count, at 4, equals that number.
 */
using System.ComponentModel;
/// <summary>
/// 精英战比赛类型
/// </summary>
public enum EEliteMatchType
{
    [Description("第一小组")]
    Group1 = 0,
    [Description("第二小组")]
    Group2,
    [Description("决赛")]
    Final,
    [Description("季军赛")]
    ThirdPlace,
    [Description("Count")]
    Count,
}
