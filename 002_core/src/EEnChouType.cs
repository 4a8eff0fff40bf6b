/*
 * Numbers the chapters of the feud story, from the misty tower at 0 to driving off the mob at 6.
 */
using System.ComponentModel;
/// <summary>
/// 恩仇录剧情类型
/// </summary>
public enum EEnChouType
{
    [Description("烟雨楼")]
    EECT_YYL = 0,
    [Description("策马斡难河")]
    EECT_CM,
    [Description("大闹亲王府")]
    EECT_DN,
    [Description("桃花岛抢亲")]
    EECT_THD,
    [Description("丧子之痛")]
    EECT_SZZT,
    [Description("比武招亲")]
    EECT_BWZQ,
    [Description("怒逐群徒")]
    EECT_NZQT,
    /// <summary>
    /// EECT_COUNT is 7, the chapter count; EECT_INVALID follows it at 8 rather than at a negative
    /// value.
    /// </summary>
    [Description("数量")]
    EECT_COUNT,
    [Description("非法")]
    EECT_INVALID
}
