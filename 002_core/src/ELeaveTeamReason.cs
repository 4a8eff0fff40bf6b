/*
 * Why a member left a team, numbered 1 to 6 from normal leave to self-cancel; 0, the default of an
 * unset field, names no member.
 */
using System.ComponentModel;
/// <summary>
/// 队员离开队伍的原因
/// </summary>
public enum ELeaveTeamReason
{
    [Description("ETLEAVE_NORMAL")]
    ETLEAVE_NORMAL=1,
    [Description("ETLEAVE_KICKOUT")]
    ETLEAVE_KICKOUT,
    [Description("ETLEAVE_DISBAND")]
    ETLEAVE_DISBAND,
    [Description("ETLEAVE_OFFLINE")]
    ETLEAVE_OFFLINE,
    [Description("ETLEAVE_TEAMMATCH")]
    ETLEAVE_TEAMMATCH,
    [Description("ETLEAVE_SELF_CANCEL")]
    ETLEAVE_SELF_CANCEL,
}
