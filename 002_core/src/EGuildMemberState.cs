/*
 * Guild member states: offline 0, online 1, cross-server 2, awaiting approval 3.
 */
using System.ComponentModel;

/// <summary>
/// 成员状态
/// </summary>
public enum EGuildMemberState
{
    [Description("离线")]
    EGMS_OFFLINE,
    [Description("在线")]
    EGMS_ONLINE,
    [Description("跨服")]
    EGMS_CROSS,
    [Description("待审批")]
    EGMS_WAIT_APPROVAL,
}
