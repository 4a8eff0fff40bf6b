/*
 * Martial-art slots in which each slot's number equals its value, KUNGFU_POS1 at 1 through
 * KUNGFU_POS6 at 6; none is 0.
 */
using System.ComponentModel;
/// <summary>
/// 武学槽位置
/// </summary>
public enum EKungfuPos
{
    [Description("无效值")]
    KUNGFU_POS_NONE = 0,

    [Description("武学槽1")]
    KUNGFU_POS1,
    [Description("武学槽2")]
    KUNGFU_POS2,
    [Description("武学槽3")]
    KUNGFU_POS3,
    [Description("武学槽4")]
    KUNGFU_POS4,
    [Description("武学槽5")]
    KUNGFU_POS5,
    [Description("武学槽6")]
    KUNGFU_POS6,

    /// <summary>
    /// KUNGFU_POS_END, at 7, lies one past the last slot.
    /// </summary>
    [Description("武学槽数量")]
    KUNGFU_POS_END
}
