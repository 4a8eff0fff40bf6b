/*
 * Damage shield kinds: physical, magical, or Both, which covers the two.
 */
using System.ComponentModel;

namespace core.unit
{
    [Description("伤害盾类型")]
    public enum EShieldType
    {
        [Description("物理（外功）盾")]
        Physical = 0,
        [Description("魔法（内功）盾")]
        Magical = 1,
        [Description("完全盾")]
        Both = 2
    }
}
