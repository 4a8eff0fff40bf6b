/*
 * Item kinds with implicit values from none at 0 to the blessing item at 18; unlike several
 * sibling enums, no end or count member closes the list.
 */
using System.ComponentModel;
/// <summary>
/// 物品类型
/// </summary>
public enum EItemType
{
    [Description("无效值")]
    ITEMTYPE_NONE = 0,
    [Description("经验药水")]
    ITEMTYPE_EXP_MEDICINE,
    [Description("体力药水")]
    ITEMTYPE_TILI_MEDICINE,
    [Description("武学")]
    ITEMTYPE_WUXUE,
    [Description("英雄碎片")]
    ITEMTYPE_HERO_FRAGMENT,
    [Description("装备")]
    ITEMTYPE_EQUIP,
    [Description("英雄")]
    ITEMTYPE_HERO,
    [Description("代币")]
    ITEMTYPE_CURRENCY,
    [Description("经脉真气丹")]
    ITEMTYPE_MERIDIAN_AIR,
    [Description("可兑换物品")]
    ITEMTYPE_EXCHANGE,
    [Description("觉醒碎片")]
    ITEMTYPE_AWAKE_FRAGMENT,
    [Description("头像框")]
    ITEMTYPE_HEAD_FRAME,
    /// <summary>
    /// ITEMTYPE_WEAPON is 12 and ITEMTYPE_WEAPON_FRAGMENT 13; fashion and its fragment follow at 14
    /// and 15.
    /// </summary>
    [Description("神兵")]
    ITEMTYPE_WEAPON,
    [Description("神兵碎片")]
    ITEMTYPE_WEAPON_FRAGMENT,
    [Description("时装")]
    ITEMTYPE_FASHION,
    [Description("时装碎片")]
    ITEMTYPE_FASHION_FRAGMENT,
    [Description("神雕等级突破材料")]
    ITEMTYPE_SHENDIAO_TUPO,
    [Description("宝石")]
    ITEMTYPE_GEMSTONE,
    [Description("神佑道具")]
    ITEMTYPE_WEAPONBLESS,
}
