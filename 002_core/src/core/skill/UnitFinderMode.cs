/*
 * Lists where skill target searches look: the whole scene, selected targets, battle heroes, the
 * player's own heroes, or a combined search.
 */
using System.ComponentModel;

namespace core.skill
{
    [Description("目标查找模式")]
    public enum UnitFinderMode
    {
        [Description("整个场景查找")]
        Scene = 0,
        [Description("在选中的目标中查找")]
        Selected = 1,
        [Description("在选中的侠客中查找")]
        BattleRole = 2,
        [Description("在玩家自己的侠客中查找")]
        AccountRole = 3,
        [Description("复合查找模式")]
        MultiFinder = 4
    }
}
