/*
 * Who put a player in a queue: the team leader (0) or the player alone (1).
 */
using System.ComponentModel;
/// <summary>
/// 加入排队类型
/// </summary>
public enum EJoinQueueReason
{
    [Description("队长申请加入")]
    EJQR_LEADER_APPLY = 0,
    [Description("个人申请加入")]
    EJQR_SELF_APPLY,
}
