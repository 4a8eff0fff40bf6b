/*
 * Enumerates the kinds of trigger events. Each has an explicit fixed integer, running without gaps
 * from 0 to 23.
 */
namespace core.trigger
{
    public enum TriggerType
    {
        Timer = 0,
        AttributeChanged = 1,
        AttributeChanging = 2,
        AttributeRange = 3,
        EnteredScene = 4,
        LeavingScene = 5,
        UnitDied = 6,
        Probability = 7,
        UnitStatusChanged = 8,
        SkillBeforeHit = 9,
        SkillHit = 10,
        SkillBeforeBeHit = 11,
        SkillBeHit = 12,
        BuffStarting = 13,
        BuffStarted = 14,
        BuffStopped = 15,
        KillUnit = 16,
        BeforeBeHealed = 17,
        BeHealed = 18,
        SkillStarted = 19,
        BeforeBeDamaged = 20,
        BeKilled = 21,
        HeroChanging = 22,
        HeroChanged = 23,
        /// <summary>
        /// Count is 24, one past the last event, so it equals the number of real event kinds.
        /// </summary>
        Count = 24
    }
}
