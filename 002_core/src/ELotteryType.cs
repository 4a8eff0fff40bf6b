/*
 * Draw kinds come in single and ten-draw pairs valued 1 to 8, for tickets, diamonds, the soul box
 * and the sword tomb; none is 0.
 */
using System.ComponentModel;
/// <summary>
/// 抽奖类型
/// </summary>
public enum ELotteryType
{
    [Description("无效值")]
    ELT_LOTTERY_NONE = 0,
    [Description("抽奖券单次抽奖")]
    ELT_USE_GOLD_ONCE,
    [Description("抽奖券10次抽奖")]
    ELT_USE_GOLD_TEN,
    [Description("钻石单次抽奖")]
    ELT_USE_YUANBAO_ONCE,
    [Description("钻石10次抽奖")]
    ELT_USE_YUANBAO_TEN,
    [Description("魂匣单次抽奖")]
    ELT_SOUL_BOX_ONCE,
    [Description("魂匣10次抽奖")]
    ELT_SOUL_BOX_TEN,
    [Description("剑冢单次抽奖")]
    ELT_SWORD_TOMB_ONCE,
    [Description("剑冢10次抽奖")]
    ELT_SWORD_TOMB_TEN,
    /// <summary>
    /// The fifty-draw option, 9, exists only for the sword tomb; ELT_LOTTERY_END follows it at 10.
    /// </summary>
    [Description("剑冢50次抽奖")]
    ELT_SWORD_TOMB_FIFTY,
    [Description("结尾")]
    ELT_LOTTERY_END,
}
