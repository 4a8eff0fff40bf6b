/*
 * Classifies skill damage as physical (0), magical (1) or mixed (2), with implicit values counting
 * up from 0.
 */
using System.ComponentModel;
/// <summary>
/// 技能伤害类型:物理,魔法,或者混合
/// </summary>
[Description("伤害类型")]
public enum EDamageType
{
    [Description("物理（外功）伤害")]
    Physical = 0,
    [Description("魔法（内功）伤害")]
    Magical,
    [Description("混合伤害:物理魔法各占一半")]
    Mixture,
}
