/*
 * Callback given the status component, which status flag changed, and a bool value.
 */
namespace core.unit
{
    public delegate void StatusChangedHandler(UnitStatus status, EUnitStatus type, bool value);
}
