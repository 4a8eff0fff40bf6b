/*
 * Enforces attribute limits and keeps derived attributes in step for one unit's IAttributes. Init
 * hooks the changing event, which clamps each new value, and the changed event. The changed
 * handler posts an AttributeChangedMessage, then recomputes dependent stats, refills tolerance
 * after a delay and detects death. PostInit must run after Init to cache the tolerance segmental
 * attribute; UnInit unhooks both events.
 */
using System;
using GameCore;
using core;
using core.message;
using core.utility;

namespace core.unit
{
    public class AttributeRule
    {
        /// <summary>
        /// Null until PostInit; while it is null, the tolerance cases skip their fence updates.
        /// </summary>
        SegmentalAttribute tolerance;
        public IAttributes Attributes { get; private set; }
        public AttributeRule()
        {

        }

        public bool Init(IAttributes attr)
        {
            if (attr == null)
            {
                return false;
            }
            // Init resets both death flags, so a rule that is initialised again starts alive.
            IsDead = false;
            IsDying = false;
            Attributes = attr;
            Attributes.OnAttributeChanging += Attributes_OnAttributeChanging;
            Attributes.OnAttributeChanged += Attributes_OnAttributeChanged;
            return true;
        }

        public void PostInit()
        {
            tolerance = Attributes.GetSegmentalAttribute(EAttribute.ATTR_TOLERANCE);
        }

        public void UnInit()
        {
            Attributes.OnAttributeChanging -= Attributes_OnAttributeChanging;
            Attributes.OnAttributeChanged -= Attributes_OnAttributeChanged;
        }

        void Attributes_OnAttributeChanging(object sender, AttributeChangingArg e)
        {
            // The new value is first clamped to the attribute's global limits, and then HP and
            // tolerance are capped by their current maximum. For example, HP 1200 with ATTR_MAX_HP
            // 1000 is stored as 1000.
            int value = e.NewValue;
            if (value > AttributeProperty.Limits[e.Attribute].Max)
            {
                value = AttributeProperty.Limits[e.Attribute].Max;
            }
            else if (value < AttributeProperty.Limits[e.Attribute].Min)
            {
                value = AttributeProperty.Limits[e.Attribute].Min;
            }
            switch (e.Attribute)
            {
                case EAttribute.ATTR_HP:
                    if (value > Attributes[EAttribute.ATTR_MAX_HP])
                    {
                        value = Attributes[EAttribute.ATTR_MAX_HP];
                    }
                    break;
                case EAttribute.ATTR_TOLERANCE:
                    if (value > Attributes[EAttribute.ATTR_MAX_TOLERANCE])
                    {
                        value = Attributes[EAttribute.ATTR_MAX_TOLERANCE];
                    }
                    break;
            }
            e.NewValue = value;
        }

        void Attributes_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            AttributeChangedMessage message =
                new AttributeChangedMessage(Attributes, e.Attribute, e.OldValue, e.NewValue);
            // Every change is posted as a message before any derived value is updated.
            Attributes.Owner.Core.MessageDispatcher.PostMessage(message);

            switch (e.Attribute)
            {
                case EAttribute.ATTR_MAX_TOLERANCE:
                    if (tolerance == null)
                    {
                        break;
                    }
                    // The last fence follows the maximum tolerance.
                    tolerance.SetFence(tolerance.Fences.Count - 1, e.NewValue);
                    break;
                case EAttribute.ATTR_TOLERANCE_PERCENT:
                    if (tolerance == null || tolerance.Fences.Count <= 2)
                    {
                        break;
                    }
                    // Fence 2 is scaled from its current value. A fence of 400 with percent 5000
                    // becomes 200, and a second change then scales that 200.
                    int val = tolerance.Fences[2];
                    tolerance.SetFence(2, (int)(val * (float)e.NewValue / 10000));
                    break;

                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    // Each additional stat and its percent combine as additional × (1 +
                    // percent/10000), so 1000 with 2000 gives 1200. Changing either side
                    // recomputes the final stat; for HP, current HP is then set to the new
                    // maximum.
                    Attributes[EAttribute.ATTR_MAX_HP] = (int)(e.NewValue * (1 + Attributes[EAttribute.ATTR_MAX_HP_PERCENT]/10000.0));
                    Attributes[EAttribute.ATTR_HP] = Attributes[EAttribute.ATTR_MAX_HP];
                    break;
                case EAttribute.ATTR_MAX_HP_PERCENT:
                    Attributes[EAttribute.ATTR_MAX_HP] = (int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAX_HP] * (1 + e.NewValue/10000.0));
                    Attributes[EAttribute.ATTR_HP] = Attributes[EAttribute.ATTR_MAX_HP];
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    Attributes[EAttribute.ATTR_PHYSICS_ATTACK] = (int)(e.NewValue * (1 + Attributes[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]/10000.0));
                    break;
                case EAttribute.ATTR_PHYSICS_ATTACK_PERCENT:
                    Attributes[EAttribute.ATTR_PHYSICS_ATTACK] = (int)(Attributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] * (1 + e.NewValue/10000.0));
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    Attributes[EAttribute.ATTR_PHYSICS_DEFENCE] = (int)(e.NewValue * (1 + Attributes[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]/10000.0));
                    break;
                case EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT:
                    Attributes[EAttribute.ATTR_PHYSICS_DEFENCE] = (int)(Attributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] * (1 + e.NewValue/10000.0));
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    Attributes[EAttribute.ATTR_MAGICAL_ATTACK] = (int)(e.NewValue * (1 + Attributes[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]/10000.0));
                    break;
                case EAttribute.ATTR_MAGICAL_ATTACK_PERCENT:
                    Attributes[EAttribute.ATTR_MAGICAL_ATTACK] = (int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] * (1 + e.NewValue/10000.0));
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    Attributes[EAttribute.ATTR_MAGICAL_DEFENCE] = (int)(e.NewValue * (1 + Attributes[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]/10000.0));
                    break;
                case EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT:
                    Attributes[EAttribute.ATTR_MAGICAL_DEFENCE] = (int)(Attributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] * (1 + e.NewValue/10000.0));
                    break;
                case EAttribute.ATTR_TOLERANCE:
                    // Only a drop from above 0 to 0 or below starts recovery; further changes
                    // while already at 0 do not.
                    if (e.NewValue > 0 || e.OldValue <= 0)
                        break;

                    // The recovery delay defaults to 3000 unless the role sets a positive
                    // ToleranceRecoveryTime.
                    uint time = 3000;
                    if ((sender as IAttributes).Owner.RoleItem.ToleranceRecoveryTime > 0)
                    {
                        time = (uint)(sender as IAttributes).Owner.RoleItem.ToleranceRecoveryTime;
                    }
                    // A one-shot timer refills tolerance to whatever the maximum is when it fires.
                    GeneralTimer timer = new GeneralTimer(Attributes.Owner.Core, () =>
                    {
                        Attributes[EAttribute.ATTR_TOLERANCE] = Attributes[EAttribute.ATTR_MAX_TOLERANCE];
                    }, time, 1, 0);
                    timer.Install();

                    break;
                case EAttribute.ATTR_MAX_HP:
                    // A higher maximum adds the same amount to HP, so 1000 to 1200 takes HP from
                    // 800 to 1000. A lower maximum only caps HP, so 1000 to 600 takes HP from 800
                    // to 600.
                    if (e.NewValue > e.OldValue)
                    {
                        Attributes[EAttribute.ATTR_HP] += e.NewValue - e.OldValue;
                    }
                    else if (Attributes[EAttribute.ATTR_HP] > e.NewValue)
                    {
                        Attributes[EAttribute.ATTR_HP] = e.NewValue;
                    }
                    break;
                case EAttribute.ATTR_HP:
                    // Death is detected only on the crossing from positive to 0 or below, so the
                    // message and OnDying fire once per death.
                    if (e.NewValue <= 0 && e.OldValue > 0)
                    {
                        // IsDying is true only while the OnDying handlers run, and IsDead stays
                        // true until Init runs again.
                        IsDying = true;
                        IsDead = true;
                        UnitDiedMessage diedMessage = new UnitDiedMessage(Attributes.Owner);
                        Attributes.Owner.Core.MessageDispatcher.PostMessage(diedMessage);
                        if (OnDying != null)
                        {
                            OnDying(Attributes.Owner);
                        }
                        IsDying = false;
                    }
                    break;

            }
        }

        public event DyingHandler OnDying;

        public bool IsDead { get; private set; }

        public bool IsDying { get; private set; }
    }
}
