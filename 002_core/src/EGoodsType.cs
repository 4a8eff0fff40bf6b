/*
 * Sorts goods into broad classes with implicit values: none 0, fragment 1, martial art 2,
 * equipment 3, money item 4, potion 5, other 6.
 */
using System.ComponentModel;
/// <summary>
/// 物品大类
/// </summary>
public enum EGoodsType
{
    [Description("无效值")]
    GOODSTYPE_NONE = 0,
    [Description("碎片")]
    GOODSTYPE_FRAGMENT,
    [Description("武功心法")]
    GOODSTYPE_WUGONG,
    [Description("装备")]
    GOODSTYPE_EQUIP,
    [Description("金钱道具")]
    GOODSTYPE_GOLDITEM,
    [Description("药水")]
    GOODSTYPE_MEDICINE,
    [Description("其他")]
    GOODSTYPE_OHTER
}
