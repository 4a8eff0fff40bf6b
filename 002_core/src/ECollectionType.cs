/*
 * Names two collection kinds with fixed values 0 and 1, each carrying a Description of the same
 * name.
 */
using System.ComponentModel;
/// <summary>
/// 集合类型
/// </summary>
public enum ECollectionType
{
    [Description("COLLECTION_DEFEND_KAIFENG")]
    COLLECTION_DEFEND_KAIFENG = 0,
    [Description("COLLECTION_BATTLE_FIELD")]
    COLLECTION_BATTLE_FIELD = 1,
}
