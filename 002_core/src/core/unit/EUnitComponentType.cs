/*
 * Identifies each kind of unit component, as reported by IUnitComponent.Type.
 */
namespace core.unit
{
    public enum EUnitComponentType
    {
        LearnedSkill = 0,
        Attribute = 1,
        CoolDownList = 2,
        BuffList = 3,
        Status = 4,
        DamageShield = 5,
        BoundingBox = 6,
        SkillProtocolSender = 7,
        HitComboRecorder = 8,
        DamageRecorder = 9,
        Storage = 10,
        PassiveBuff = 11,
        ToleranceShield = 12,
        /// <summary>
        /// Count equals the thirteen kinds above it, numbered 0 to 12.
        /// </summary>
        Count = 13
    }
}
