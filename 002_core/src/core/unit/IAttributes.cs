/*
 * Contract for a unit's attribute component: int values keyed by EAttribute, optional segment
 * splits, timed recovery, and entry points for healing and damage. It also exposes dead and dying
 * flags and events for attribute changes, dying, healing and damage.
 */
using System;
using System.Collections.Generic;
using core.script.function;
using GameCore;

namespace core.unit
{
    public interface IAttributes : IUnitComponent
    {
        int InitValue(EAttribute type, int value);
        int this[EAttribute type] { get; set; }
        int GetCurrentSegment(EAttribute type);
        int GetTotalSegment(EAttribute type);
        float GetCurrentSegmentPercent(EAttribute type);
        SegmentalAttribute SetSegments(EAttribute type, List<int> segments);
        SegmentalAttribute GetSegmentalAttribute(EAttribute type);
        /// <summary>
        /// Minimum and maximum are passed as GetLimitValue callbacks rather than fixed ints.
        /// </summary>
        void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue);
        void DelRecovery(EAttribute type);
        int Heal(int value, CUnit healer, EHealSource sourceType, ushort sourceID, int presentID);
        /// <summary>
        /// Takes the attacker as a numeric ID, whereas Heal takes the healer unit itself.
        /// </summary>
        int BeDamaging(uint attackerID, int value, EDamageType type, double presentID, ESkillResult skillResult);
        bool IsDead { get; }
        bool IsDying { get; }
        event AttributeChangingHandler OnAttributeChanging;
        event AttributeChangedHandler OnAttributeChanged;
        event DyingHandler OnDying;
        event HealingHandler OnHealing;
        event HealedHandler OnHealed;
        event Action<object, DamagingArg> OnDamaging;
    }
}
