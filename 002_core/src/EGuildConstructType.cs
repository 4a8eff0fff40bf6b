/*
 * Three guild construction tiers, normal, greater and full effort, valued 0 to 2.
 */
using System.ComponentModel;
/// <summary>
/// 帮派建设类型
/// </summary>
public enum EGuildConstructType
{
    [Description("普通建设")]
    ECCT_NORMAL,
    [Description("大力建设")]
    ECCT_DALI,
    [Description("全力建设")]
    ECCT_QUANLI,
}
