/*
 * Numbers equipment slots: none is 0 and the six parts run from weapon at 1 to headwear at 6.
 */
using System.ComponentModel;
/// <summary>
/// 装备部位
/// </summary>
public enum EEquipPart
{
    [Description("无效值")]
    EQUIP_PART_NONE = 0,
    [Description("武器")]
    EQUIP_PART_WEAPON,
    [Description("防具")]
    EQUIP_PART_ARMOR,
    [Description("护腕")]
    EQUIP_PART_HAND,
    [Description("护腿")]
    EQUIP_PART_TROUSERS,
    [Description("项链")]
    EQUIP_PART_NECKLACE,
    [Description("头饰")]
    EQUIP_PART_HELMET,

    /// <summary>
    /// EQUIP_PART_END is 7, so a range from EQUIP_PART_WEAPON up to but excluding it covers exactly
    /// the six parts.
    /// </summary>
    [Description("结束")]
    EQUIP_PART_END
}
