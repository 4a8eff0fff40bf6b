/*
 * Own status, set explicitly to 1 to 4: offline, online, ready, cross-server; 0 names no member.
 */
using System.ComponentModel;
/// <summary>
/// 自身状态
/// </summary>
public enum EMemberState
{
    [Description("离线")]
    EMS_OFFLINE = 1,
    [Description("在线")]
    EMS_ONLINE = 2,
    [Description("准备")]
    EMS_READY = 3,
    [Description("跨服")]
    EMS_CROSS = 4, 
}
