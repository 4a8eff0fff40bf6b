/*
 * Why a player left a queue: matched 0, replaced 1, timed out 2, any cancellation 3.
 */
using System.ComponentModel;
/// <summary>
/// 离开排队类型
/// </summary>
public enum ELeaveQueueReason
{
    [Description("排队匹配成功")]
    ELQR_QUEUE_SUCCESS = 0,
    [Description("被覆盖")]
    ELQR_BE_COVERED,
    [Description("排队超时")]
    ELQR_QUEUE_TIME_OUT,
    [Description("各种取消排队")]
    ELQR_CANCEL_QUEUE,
}
