/*
 * Hero pick and ban status: normal 0, red ban 1, blue ban 2, red pick 3, blue pick 4.
 */
using System.ComponentModel;
/// <summary>
/// 英雄状态
/// </summary>
public enum EHeroStatus
{
    [Description("正常")]
    EHS_NORMAL,
    [Description("红方Ban")]
    EHS_RED_BAN,
    [Description("蓝方Ban")]
    EHS_BLUE_BAN,
    [Description("红方Pick")]
    EHS_RED_PICK,
    [Description("蓝方Pick")]
    EHS_BLUE_PICK,
}
