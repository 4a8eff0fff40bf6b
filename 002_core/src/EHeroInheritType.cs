/*
 * Picks what inheritance carries over: basic 0, awakening 1, all 2.
 */
using System.ComponentModel;
/// <summary>
/// 传承类型：继承英雄培养时获得的的等阶和属性培养
/// </summary>
public enum EHeroInheritType
{
    [Description("基本属性")]
    BASIC,
    [Description("觉醒属性")]
    AWAKE,
    [Description("全部属性")]
    ALL,
}
