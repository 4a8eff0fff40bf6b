/*
 * Callback given the dying unit itself, used by IAttributes.OnDying.
 */
using GameCore;

namespace core.unit
{
    public delegate void DyingHandler(CUnit unit);
}
