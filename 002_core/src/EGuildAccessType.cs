/*
 * Sets how a guild takes new members: approval needed 0, open entry 1, closed to everyone 2.
 */
using System.ComponentModel;
/// <summary>
/// 帮派进入类型
/// </summary>
public enum EGuildAccessType
{
    [Description("需要验证加入")]
    EGAT_NEED_APPROVE,
    [Description("无需验证加入")]
    EGAT_NEED_NOT_APPROVE,
    [Description("不招收任何人")]
    EGAT_NO_ACCESS,
}
