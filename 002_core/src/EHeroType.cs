using System.ComponentModel;
/// <summary>
/// 英雄类型
/// </summary>
public enum EHeroType
{
	/// <summary>
	/// The invalid type is zero so a default hero has no type; the valid types are 1 to 3.
	/// </summary>
	[Description("EHERO_TYPE_INVALIDE")]
    EHERO_TYPE_INVALIDE,	// 无效类型
    [Description("EHERO_TYPE_PHYSICS")]
    EHERO_TYPE_PHYSICS,		// 力量型
    [Description("EHERO_TYPE_AGILITY")]
    EHERO_TYPE_AGILITY,		// 灵巧型
    [Description("EHERO_TYPE_CONTROL")]
    EHERO_TYPE_CONTROL,		// 控制型

    /// <summary>
    /// EHERO_TYPE_END equals 4 and bounds the valid types; add new types before it.
    /// </summary>
    [Description("EHERO_TYPE_END")]
    EHERO_TYPE_END, //结束位

    /// <summary>
    /// Kinds the client tests for that no table or protocol of this core carries; they come after
    /// the end marker, so every value above stays.
    /// </summary>
    Monster = 100, Ghost, Spirit, Shadow,
    Small, Mid, Big,
}
