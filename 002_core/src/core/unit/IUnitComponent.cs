/*
 * Common contract for unit parts: component kind, owning unit, and setup and teardown hooks.
 */
using GameCore;

namespace core.unit
{
    public interface IUnitComponent
    {
        EUnitComponentType Type { get; }
        CUnit Owner { get; }
        bool Init(CUnit unit);
        void PostInit();
        void UnInit();
    }
}
