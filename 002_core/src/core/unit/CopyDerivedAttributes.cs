/*
 * Attribute component for a unit whose values start as a copy of another IAttributes plus the
 * owner's RoleItem. Values live in a fixed array indexed by EAttribute: InitValue writes it
 * directly with clamping, while the indexer setter runs OnAttributeChanging and
 * OnAttributeChanged. Init must run before PostInit. Init zeroes the array and hooks the
 * AttributeRule's dying event. PostInit copies the base values, derives final attack, defence and
 * HP, builds the tolerance segments and may add tolerance recovery. Segment and recovery helpers
 * are kept in dictionaries keyed by attribute, which UnInit clears. Heal and BeDamaging pass
 * amounts through handlers that may change or cancel them.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

namespace core.unit
{
    public class CopyDerivedAttributes : IAttributes, IUnitComponent
    {
        private AttributeRule rule = new AttributeRule();
        /// <summary>
        /// One slot for each EAttribute value below 43. The indexer rejects types at or past the
        /// end.
        /// </summary>
        private int[] attributes = new int[43];
        private Dictionary<EAttribute, SegmentalAttribute> segmentalAttributes = new Dictionary<EAttribute, SegmentalAttribute>();
        private Dictionary<EAttribute, RecoverableAttribute> recoverableAttributes = new Dictionary<EAttribute, RecoverableAttribute>();
        /// <summary>
        /// Cached at the end of PostInit; the ATTR_MAX_TOLERANCE getter reads from it.
        /// </summary>
        private SegmentalAttribute toleranceSA;
        private IAttributes baseAttributes;

        public CopyDerivedAttributes(IAttributes baseAttributes)
        {
            this.baseAttributes = baseAttributes;
        }

        /// <summary>
        /// Clamps the value into the type's limits and stores it without firing change events.
        /// Example: with a Max of 100, passing 150 stores 100.
        /// </summary>
        public int InitValue(EAttribute type, int value)
        {
            int realValue = value;
            if (realValue > AttributeProperty.Limits[type].Max)
            {
                realValue = AttributeProperty.Limits[type].Max;
            }
            else if (realValue < AttributeProperty.Limits[type].Min)
            {
                realValue = AttributeProperty.Limits[type].Min;
            }

            attributes[(int)type] = realValue;

            return value;
        }

        public int this[EAttribute type]
        {
            get
            {
                switch (type)
                {
                    // Max tolerance comes from the last tolerance fence rather than from the
                    // array, so the value InitValue stored for it is not what this returns.
                    // Example: fences of 0, 100 and 250 give 250. This needs PostInit to have set
                    // toleranceSA.
                    case EAttribute.ATTR_MAX_TOLERANCE:
                        return toleranceSA.Fences[toleranceSA.Fences.Count - 1];
                    default:
                        if ((int)type < attributes.Length)
                        {
                            return attributes[(int)type];
                        }
                        // Unknown types are logged and read as 0 rather than throwing.
                        CLogProcessor.Instance().LOG_CRI("Unknown attribute {0}", type);
                        return 0;
                }
                
            }
            set
            {
                // No clamping happens here. Writes to types outside the array are dropped without
                // a log.
                if ((int)type < attributes.Length)
                {
                    int realValue = value;
                    // An unchanged value fires no events.
                    if (attributes[(int)type] == realValue)
                    {
                        return;
                    }

                    // A changing handler may cancel the write or replace the value. The
                    // replacement is what gets stored and reported to OnAttributeChanged.
                    if (OnAttributeChanging != null)
                    {
                        var arg = new AttributeChangingArg(type, attributes[(int)type], realValue);
                        OnAttributeChanging(this, arg);

                        if (arg.Cancel)
                        {
                            return;
                        }

                        realValue = arg.NewValue;
                    }

                    var oldValue = attributes[(int)type];
                    attributes[(int)type] = realValue;

                    if (OnAttributeChanged != null)
                    {
                        var arg = new AttributeChangedArg(type, oldValue, realValue);
                        OnAttributeChanged(this, arg);
                    }
                }
            }
        }

        public int GetCurrentSegment(EAttribute type)
        {
            SegmentalAttribute sa;
            if (segmentalAttributes.TryGetValue(type, out sa))
            {
                return sa.CurrentSegment;
            }

            return 0;
        }

        public int GetTotalSegment(EAttribute type)
        {
            SegmentalAttribute sa;
            if (segmentalAttributes.TryGetValue(type, out sa))
            {
                // Fences mark segment boundaries, so N fences make N-1 segments. Example: 0, 100
                // and 250 give 2, while an empty list or an unknown type gives 0.
                return sa.Fences.Count > 0 ? (sa.Fences.Count - 1) : 0;
            }

            return 0;
        }

        public float GetCurrentSegmentPercent(EAttribute type)
        {
            SegmentalAttribute sa;
            if (segmentalAttributes.TryGetValue(type, out sa))
            {
                return sa.CurrentPercent;
            }

            return 0.0f;
        }

        /// <summary>
        /// Reuses the existing segment object for the type, so anything already holding it sees the
        /// new fences.
        /// </summary>
        public SegmentalAttribute SetSegments(EAttribute type, List<int> segments)
        {
            SegmentalAttribute sa;
            if (!segmentalAttributes.TryGetValue(type, out sa))
            {
                sa = new SegmentalAttribute(this, type);
            }
            sa.Fences = segments;
            segmentalAttributes[type] = sa;
            return sa;
        }

        public SegmentalAttribute GetSegmentalAttribute(EAttribute type)
        {
            SegmentalAttribute sa = null;
            segmentalAttributes.TryGetValue(type, out sa);
            return sa;
        }

        public void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue)
        {
            // A non-positive interval or a zero amount adds nothing and leaves any existing
            // recovery for the type as it was.
            if (recoverInterval <= 0 || recoverValue == 0)
                return;

            RecoverableAttribute ra;
            if (!recoverableAttributes.TryGetValue(type, out ra))
            {
                ra = new RecoverableAttribute();
            }

            // A second call for the same type re-initialises the existing object instead of adding
            // another.
            ra.Init(this, type, startInterval, recoverInterval, recoverValue, minValue, maxValue);
            recoverableAttributes[type] = ra;
        }

        public void DelRecovery(EAttribute type)
        {
            RecoverableAttribute ra;
            if (recoverableAttributes.TryGetValue(type, out ra))
            {
                ra.UnInit();
                recoverableAttributes.Remove(type);
            }
        }

        public bool IsDead
        {
            get { return rule.IsDead; }
        }

        public bool IsDying
        {
            get { return rule.IsDying; }
        }

        public event AttributeChangingHandler OnAttributeChanging;
        public event AttributeChangedHandler OnAttributeChanged;
        
        public event DyingHandler OnDying;
        public event HealingHandler OnHealing;
        public event HealedHandler OnHealed;
        public event Action<object, DamagingArg> OnDamaging;

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.Attribute; }
        }

        public CUnit Owner { get; private set; }

        /// <summary>
        /// Zeroes every slot, so an attribute PostInit does not copy, such as ATTR_MAX_HP_PERCENT,
        /// reads 0 unless it is set in between.
        /// </summary>
        public bool Init(CUnit unit)
        {
            Owner = unit;
            for (int i = 0; i < attributes.Length; i++)
                attributes[i] = 0;

            rule.Init(this);
            rule.OnDying += rule_OnDying;
            return true;
        }
        
        /// <summary>
        /// Forwards the rule's dying notice to this component's own OnDying subscribers.
        /// </summary>
        private void rule_OnDying(CUnit unit)
        {
            if (OnDying != null)
            {
                OnDying(unit);
            }
        }

        public void PostInit()
        {
            RoleItem roleItem = Owner.RoleItem;

            #region 根据extraattr中的扩展属性初始化
            // Plain copies from the base attributes, clamped by InitValue and written without
            // change events.
            InitValue(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, baseAttributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK]);
            InitValue(EAttribute.ATTR_PHYSICS_ATTACK_PERCENT, baseAttributes[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, baseAttributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK]);
            InitValue(EAttribute.ATTR_MAGICAL_ATTACK_PERCENT, baseAttributes[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, baseAttributes[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE]);
            InitValue(EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT, baseAttributes[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            InitValue(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, baseAttributes[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE]);
            InitValue(EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT, baseAttributes[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);
            InitValue(EAttribute.ATTR_MAX_TOLERANCE, baseAttributes[EAttribute.ATTR_MAX_TOLERANCE]);
            InitValue(EAttribute.ATTR_TOLERANCE, baseAttributes[EAttribute.ATTR_TOLERANCE]);
            InitValue(EAttribute.ATTR_MORTAL_RATE, baseAttributes[EAttribute.ATTR_MORTAL_RATE]);
            InitValue(EAttribute.ATTR_MORTAL_RESIST_RATE, baseAttributes[EAttribute.ATTR_MORTAL_RESIST_RATE]);
            InitValue(EAttribute.ATTR_MORTAL_AMPLIFY, baseAttributes[EAttribute.ATTR_MORTAL_AMPLIFY]);
            InitValue(EAttribute.ATTR_MORTAL_REDUCTION, baseAttributes[EAttribute.ATTR_MORTAL_REDUCTION]);
            InitValue(EAttribute.ATTR_DASH_RATE, baseAttributes[EAttribute.ATTR_DASH_RATE]);
            InitValue(EAttribute.ATTR_DASH_REDUCTION, baseAttributes[EAttribute.ATTR_DASH_REDUCTION]);
            InitValue(EAttribute.ATTR_DAMAGE_RESIST, baseAttributes[EAttribute.ATTR_DAMAGE_RESIST]);
            InitValue(EAttribute.ATTR_DAMAGE_STRIKE, baseAttributes[EAttribute.ATTR_DAMAGE_STRIKE]);
            InitValue(EAttribute.ATTR_SP, baseAttributes[EAttribute.ATTR_SP]);
            InitValue(EAttribute.ATTR_HEAL, baseAttributes[EAttribute.ATTR_HEAL]);
            InitValue(EAttribute.ATTR_SKILL_ACCELERATION, baseAttributes[EAttribute.ATTR_SKILL_ACCELERATION]);
            InitValue(EAttribute.ATTR_DAMAGE_COEF, baseAttributes[EAttribute.ATTR_DAMAGE_COEF]);
            InitValue(EAttribute.ATTR_BE_HEALED, baseAttributes[EAttribute.ATTR_BE_HEALED]);
			InitValue(EAttribute.ATTR_TOLERANCE_REDUCTION_COEF, baseAttributes[EAttribute.ATTR_TOLERANCE_REDUCTION_COEF]);

            // Each derived total combines the additional and percent values just copied. It goes
            // through the indexer, so change handlers already see it.
            this[EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], this[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], this[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], this[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], this[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);

            #endregion

            #region 根据ai_test。csv中的数据初始化用在pk行为中的AI的常规属性

            // Fences are cumulative. Example: Tolerance1 of 100, Tolerance2 of 150 and Tolerance3
            // of 0 give 0, 100 and 250. A later fence is added only when its own value is
            // positive, and the leading 0 is always present.
            List<int> toleranceFences = new List<int>();
            toleranceFences.Add(0);
            if (roleItem.Tolerance1 > 0)
            {
                toleranceFences.Add(roleItem.Tolerance1);
            }
            if (roleItem.Tolerance2 > 0)
            {
                toleranceFences.Add(roleItem.Tolerance1 + roleItem.Tolerance2);
            }
            if (roleItem.Tolerance3 > 0)
            {
                toleranceFences.Add(roleItem.Tolerance1 + roleItem.Tolerance2 + roleItem.Tolerance3);
            }
            SetSegments(EAttribute.ATTR_TOLERANCE, toleranceFences);

            GetLimitValue toleranceMax = null;
            // Tolerance recovery is added only in offline scenes with a positive recovery speed.
            if (Owner.Core.Scene.IsOfflineScene)
            {
                if (roleItem.ToleranceRecoverySpeed > 0)
                {
                    int type = 18;
                    int startInterval = 3000;
                    int recoverInterval = 100;
                    int recoverValue = roleItem.ToleranceRecoverySpeed;
                    GetLimitValue minValue = () =>
                    {
                        return 0;
                    };
                    if (toleranceMax == null)
                    {
                        // The upper limit is read through the indexer each time it is needed, so
                        // it follows the last tolerance fence rather than a fixed number.
                        toleranceMax = () =>
                        {
                            return this[EAttribute.ATTR_MAX_TOLERANCE];
                        };
                    }


                    this.AddRecovery((EAttribute)type, startInterval, recoverInterval, recoverValue, minValue, toleranceMax);
                }
            }

            InitValue(EAttribute.ATTR_ADDITIONAL_MAX_HP, roleItem.HP);
            // ATTR_MAX_HP_PERCENT is not copied above, so it holds whatever was stored since Init,
            // which is 0 by default.
            this[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT]);
            // Starts the unit at full HP.
            this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];

            InitValue(EAttribute.ATTR_WALK_SPEED, (int)roleItem.WalkSpeed);
            InitValue(EAttribute.ATTR_RUN_SPEED, (int)roleItem.RunSpeed);
            InitValue(EAttribute.ATTR_ROLL_SPEED, (int)roleItem.RollSpeed);
            InitValue(EAttribute.ATTR_SKILL_FORWARD_COEF, 10000);
            // Heal divides this by 10000, so 10000 leaves heals unscaled.
            InitValue(EAttribute.ATTR_HEAL_PERCENT, 10000); 
            #endregion

            // rule.PostInit runs after every value above is set. toleranceSA is cached last, from
            // the tolerance entry that SetSegments stored earlier in this method.
            rule.PostInit();
            this.toleranceSA = this.segmentalAttributes[EAttribute.ATTR_TOLERANCE];
        }

        /// <summary>
        /// toleranceSA stays set after the dictionaries are cleared.
        /// </summary>
        public void UnInit()
        {
            rule.UnInit();

            foreach (var ra in recoverableAttributes.Values)
            {
                ra.UnInit();
            }
            recoverableAttributes.Clear();
            segmentalAttributes.Clear();
        }

        /// <summary>
        /// Returns the change in HP actually made. OnHealed and the heal message carry the computed
        /// amount from before any change handler adjusted it.
        /// </summary>
        public int Heal(int value, CUnit healer, core.script.function.EHealSource sourceType, ushort sourceID, int presentID)
        {
            int realValue = value;
            if (OnHealing != null)
            {
                var arg = new HealingArg(healer, sourceType, sourceID, realValue);
                OnHealing(this, arg);

                if (arg.Cancel)
                {
                    // A cancelled heal returns 0 and sends neither OnHealed nor the heal message.
                    return 0;
                }

                realValue = arg.Value;
            }
            
            // Both scales treat 10000 as 1.0 and truncate. Example: 1000 with ATTR_DAMAGE_COEF at
            // 12000 and ATTR_HEAL_PERCENT at 5000 gives 1200, then 600.
            int addValue = (int)((float)realValue * this[EAttribute.ATTR_DAMAGE_COEF] / 10000.0f);
            float healPercent = this[EAttribute.ATTR_HEAL_PERCENT]/10000.0f;
            addValue = (int)(addValue * healPercent);
            int oldValue = this[EAttribute.ATTR_HP];
            this[EAttribute.ATTR_HP] += addValue;
            int actual1 = this[EAttribute.ATTR_HP] - oldValue;

            if (OnHealed != null)
            {
                var arg = new HealedArg(healer, sourceType, sourceID, addValue);
                OnHealed(this, arg);
            }

            core.message.Message pMsgHeal = new core.skill.SkillHealMessage(healer, Owner, addValue, presentID, sourceType, sourceID);
            Owner.Core.MessageDispatcher.PostMessage(pMsgHeal);
            return actual1;
        }

        /// <summary>
        /// Only lets OnDamaging handlers adjust the amount and returns the result. HP is not
        /// changed here.
        /// </summary>
        public int BeDamaging(uint attackerID, int value, EDamageType type, double presentID, ESkillResult skillResult)
        {
            if (OnDamaging != null)
            {
                var arg = new DamagingArg();
                arg.AttackerID = attackerID;
                arg.Value = value;
                arg.Type = type;
                arg.PresentID = presentID;
                arg.SkillResult = skillResult;


                OnDamaging(this, arg);
                value = arg.Value;
            }

            return value;
        }
    }
}
