/*
 * Outcome of an invitation, valued 0 to 5: accepted, refused, timed out, ignored, invitee already
 * in a group, invitee offline.
 */
using System.ComponentModel;
/// <summary>
/// 邀请结果
/// </summary>
public enum EInviteRes
{
    [Description("EINVITE_ACCEPT")]
    EINVITE_ACCEPT = 0,
    [Description("EINVITE_REFUSED")]
    EINVITE_REFUSED,
    [Description("EINVITE_TIMEOUT")]
    EINVITE_TIMEOUT,
    [Description("EINVITE_IGNOR")]
    EINVITE_IGNOR,
    [Description("EINVITE_ROLE_IS_IN_GROUP")]
    EINVITE_ROLE_IS_IN_GROUP,
    [Description("EINVITE_ROLE_NOT_ONLINE")]
    EINVITE_ROLE_NOT_ONLINE,
}
