/*
 * Guild titles: invalid is -1, then member 0, elder 1, vice leader 2 and leader 3.
 */
using System.ComponentModel;
/// <summary>
/// 服务器帮派头衔类型
/// </summary>
public enum EGuildTitleType
{
    [Description("非法")]
    EGTT_INVALID = -1,
    [Description("成员")]
    EGTT_MEMBER = 0,
    [Description("长老")]
    EGTT_ZHANG_LAO,
    [Description("副帮主")]
    EGTT_VICE_LEADER,
    [Description("帮主")]
    EGTT_LEADER,
}
