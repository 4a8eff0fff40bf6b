/*
 * Parameterless predicate type; callers get only a bool result back.
 */
namespace core.trigger
{
    public delegate bool TimerTriggerCondition();
}
