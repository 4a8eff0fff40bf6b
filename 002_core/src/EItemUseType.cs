/*
 * Item use purposes: none 0, hero levelling 1, hero evolution 2, enchant refund 3.
 */
using System.ComponentModel;
/// <summary>
/// 物品使用类型
/// </summary>
public enum EItemUseType
{
    [Description("无效值")]
    EIUT_NONE = 0,
    [Description("用于英雄升级")]
    EIUT_HERO_EXP,
    [Description("用于英雄进化")]
    EIUT_HERO_EVOLUTION,
    [Description("用于附魔返还")]
    EIUT_ENCHANT_RETURN,
}
