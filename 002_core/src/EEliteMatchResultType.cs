/*
 * Gives the outcome of an elite match: no player 0, win 1, lose 2, all 3.
 */
using System.ComponentModel;
/// <summary>
/// 精英战比赛结束结果类型
/// </summary>
public enum EEliteMatchResultType
{
    [Description("NoPlayer")]
    NoPlayer = 0,
    [Description("Win")]
    Win,
    [Description("Lose")]
    Lose,
    [Description("All")]
    All,
}
