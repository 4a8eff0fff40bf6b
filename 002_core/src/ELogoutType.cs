/*
 * Logout causes: -1 is invalid and normal is 0, then relay-server shutdown, scene error, banned
 * account and full login queue at 1 to 4.
 */
using System.ComponentModel;
/// <summary>
/// 登出类型
/// </summary>
public enum ELogoutType
{
    [Description("非法值")]
    ELT_INVALID = -1,
    [Description("ELT_NORMAL")]
    ELT_NORMAL = 0,
    [Description("relayserver关闭")]
    ELT_RELAY_SERVER_CLOSE,
    [Description("场景错误")]
    ELT_SCENE_ERROR,
    [Description("帐号被封禁")]
    ELT_ACCOUNT_FORBID,
    [Description("服务器排队队列已满")]
    ELT_LOGOUT_QUEUE_FULL,
}
