/*
 * Holds a unit's integer attributes and the rules for setting them, and turns them into combat
 * results. Values live in a fixed array indexed by the attribute enum. Maximum tolerance is
 * instead read from the last fence of the tolerance segments. Init must run first because it sets
 * Owner and zeroes every slot. PostInit then fills values from robot data or growth formulas,
 * builds the tolerance segments and caches them. Writes through the indexer raise changing and
 * changed events, while InitValue writes directly with clamping. Heal and BeDamaging route amounts
 * through subscribers before returning them.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary> 属性包 </summary>
    public class Attributes : core.unit.IAttributes, core.unit.IUnitComponent
    {
        /// <summary> 比例计算的分母 </summary>
        public const int PercentBase = 10000;

        private core.unit.UnitStatus unitStatus;
        private core.unit.SegmentalAttribute toleranceSA;

        public CUnit Owner { get; private set; }

        /// <summary>
        /// One slot per attribute, indexed by (int)EAttribute; indices at or past 43 are logged on
        /// read and ignored on write.
        /// </summary>
        private int[] attributes = new int[43];
        /// <summary>
        /// Attributes split into segments by ascending fence values; PostInit always creates the
        /// ATTR_TOLERANCE entry.
        /// </summary>
        private Dictionary<EAttribute, core.unit.SegmentalAttribute> segmentalAttributes = new Dictionary<EAttribute, core.unit.SegmentalAttribute>();
        private Dictionary<EAttribute, core.unit.RecoverableAttribute> recoverableAttributes = new Dictionary<EAttribute, core.unit.RecoverableAttribute>();
        private core.unit.AttributeRule rule = new core.unit.AttributeRule();

        public core.unit.EUnitComponentType Type
        {
            get
            {
                return core.unit.EUnitComponentType.Attribute;
            }
        }

        public int this[EAttribute index]
        {
            get
            {
                switch (index)
                {
                    // Maximum tolerance is not stored in the array; it is the last fence, so
                    // fences [0, 150, 300] give 300, and no segments give 0.
                    case EAttribute.ATTR_MAX_TOLERANCE:
                        if (toleranceSA != null)
                            return toleranceSA.Fences[toleranceSA.Fences.Count - 1];
                        else
                            return 0;

                    default:
                        if ((int)index < attributes.Length)
                            return attributes[(int)index];

                        CLogProcessor.Instance().LOG_CRI("Unknown attribute {0}", index);
                        break;
                }

                return 0;
            }
            set
            {
                if ((int)index < attributes.Length)
                {
                    int value2 = value;
                    // Writing an unchanged value returns early, so neither event fires.
                    if (attributes[(int)index] == value2)
                    {
                        return;
                    }
                    // Changing subscribers may cancel the write or replace the value being stored.
                    if (OnAttributeChanging != null)
                    {
                        var acArg = new core.unit.AttributeChangingArg(index, attributes[(int)index], value2);
                        OnAttributeChanging(this, acArg);
                        if (acArg.Cancel)
                        {
                            return;
                        }
                        value2 = acArg.NewValue;
                    }
                    int old = attributes[(int)index];
                    attributes[(int)index] = value2;

                    // Changed subscribers receive the value before the write and the value
                    // actually stored.
                    if (OnAttributeChanged != null)
                    {
                        var acdArg = new core.unit.AttributeChangedArg(index, old, value2);
                        OnAttributeChanged(this, acdArg);
                    }
                }
        }

        }
        /// <summary>
        /// Clamps to the configured limits for the attribute and writes straight to the array
        /// without raising events, so it suits initialisation; with Max 100, a value of 150 stores
        /// and returns 100. Every attribute passed here needs an entry in AttributeProperty.Limits.
        /// </summary>
        public int InitValue(EAttribute type, int value)
        {
            int newValue = value;
            if (newValue > core.unit.AttributeProperty.Limits[type].Max)
                newValue = core.unit.AttributeProperty.Limits[type].Max;
            else if (newValue < core.unit.AttributeProperty.Limits[type].Min)
                newValue = core.unit.AttributeProperty.Limits[type].Min;

            attributes[(int)type] = newValue;
            return newValue;
        }

        public int GetCurrentSegment(EAttribute type)
        {
            core.unit.SegmentalAttribute seg;
            if (segmentalAttributes.TryGetValue(type, out seg))
                return seg.CurrentSegment;

            return 0;
        }

        public int GetTotalSegment(EAttribute type)
        {
            core.unit.SegmentalAttribute seg;
            // The segment count is one less than the fence count, so fences [0, 50, 100] give 2; a
            // missing or empty fence list gives 0.
            if (segmentalAttributes.TryGetValue(type, out seg) && seg.Fences.Count > 0)
                return seg.Fences.Count - 1;

            return 0;
        }
        /// <summary> 获取当前断的Top,Bottom之间的百分比 </summary>
        public float GetCurrentSegmentPercent(EAttribute type)
        {
            core.unit.SegmentalAttribute seg;
            if (segmentalAttributes.TryGetValue(type, out seg))
                return seg.CurrentPercent;

            return 0.0f;
        }
        public event core.unit.AttributeChangingHandler OnAttributeChanging;
        public event core.unit.AttributeChangedHandler OnAttributeChanged;
        public event core.unit.DyingHandler OnDying;
        public event core.unit.HealingHandler OnHealing;
        public event core.unit.HealedHandler OnHealed;
        public event Action<object, core.unit.DamagingArg> OnDamaging;

        /// <summary> 单元死亡 </summary>
        public bool IsDead
        {
            get
            {
                return rule.IsDead;
            }
        }

        /// <summary> EUnitDieState.UDS_DYING </summary>
        public bool IsDying
        {
            get
            {
                return rule.IsDying;
            }
        }

        // Make the AttributeSet able to manage segmental attribute.
        public core.unit.SegmentalAttribute SetSegments(EAttribute type, List<int> fences)
        {
            core.unit.SegmentalAttribute sa;
            // An existing SegmentalAttribute object is reused with new fences, so anything holding
            // it, such as toleranceSA, keeps seeing current data.
            if (!segmentalAttributes.TryGetValue(type, out sa))
            {
                sa = new core.unit.SegmentalAttribute(this, type);
            }
            sa.Fences = fences;
            segmentalAttributes[type] = sa;

            return sa;
        }
        public core.unit.SegmentalAttribute GetSegmentalAttribute(EAttribute type)
        {
            core.unit.SegmentalAttribute ret = null;
            segmentalAttributes.TryGetValue(type, out ret);

            return ret;
        }

        // Make the AttributeSet to be able to recover an attribute. 
        public void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, core.unit.GetLimitValue minValue, core.unit.GetLimitValue maxValue)
        {
            // A non-positive interval or a zero amount registers nothing and leaves any existing
            // recovery for this attribute unchanged.
            if (recoverInterval <= 0 || recoverValue == 0)
                return;

            core.unit.RecoverableAttribute recovery;
            // An existing recovery is re-initialised in place instead of being replaced.
            if (!recoverableAttributes.TryGetValue(type, out recovery))
            {
                recovery = new core.unit.RecoverableAttribute();
            }

            recovery.Init(this, type, startInterval, recoverInterval, recoverValue, minValue, maxValue);
            recoverableAttributes[type] = recovery;
        }
        public void DelRecovery(EAttribute type)
        {
            core.unit.RecoverableAttribute recovery;
            if (recoverableAttributes.TryGetValue(type, out recovery))
            {
                // The recovery is shut down before it is dropped from the map.
                recovery.UnInit();
                recoverableAttributes.Remove(type);
            }
        }

        #region IUnitComponent 接口
        public bool Init(CUnit unit)
        {
            Owner = unit;
            // Every slot is reset to 0 before the rule and PostInit fill it.
            for (int idx = 0; idx < attributes.Length; ++idx)
            {
                attributes[idx] = 0;
            }

            rule.Init(this);
            // Dying notices from the rule are forwarded to this object's OnDying subscribers.
            rule.OnDying += rule_OnDying;

            return true;
        }

        void rule_OnDying(CUnit unit)
        {
            if (OnDying != null)
            {
                OnDying(unit);
            }
        }



        public void PostInit()
        {
            // 狩魔者守护单元的属性
            if ((null != Owner.HeroInfo) && (null != Owner.HeroInfo.m_oRobotAttr) &&
                (Owner.HeroInfo.m_oRobotAttr.Count > 0))
            {
                _InitRobotAttr();
            }
            else
            {
                _InitNormalAttr();

                if (Owner.RoleItem.nUnitType == EUnitType.EUT_HERO)
                {
                    Owner.Core.GetAccount().HeroDevelop.AddHeroDevelop(Owner);
                }
            }

            var roleItem = Owner.RoleItem;
            // Movement speeds come from the role item for both paths, and the four ratio
            // attributes start at PercentBase, which is 100%.
            InitValue(EAttribute.ATTR_WALK_SPEED, (int)roleItem.WalkSpeed);
            InitValue(EAttribute.ATTR_RUN_SPEED, (int)roleItem.RunSpeed);
            InitValue(EAttribute.ATTR_ROLL_SPEED, (int)roleItem.RollSpeed);
            InitValue(EAttribute.ATTR_SKILL_FORWARD_COEF, PercentBase);
            InitValue(EAttribute.ATTR_HEAL_PERCENT, PercentBase);
            InitValue(EAttribute.ATTR_SP_RECOVER_PERCENT, PercentBase);
            InitValue(EAttribute.ATTR_TOLERANCE_PERCENT, PercentBase);

            // The rule is post-initialised only after all starting values are written.
            rule.PostInit();

            unitStatus = Owner.GetComponent(core.unit.EUnitComponentType.Status) as core.unit.UnitStatus;

            // Both init paths call SetSegments for ATTR_TOLERANCE, so this lookup finds an entry.
            toleranceSA = segmentalAttributes[EAttribute.ATTR_TOLERANCE];
        }
        public void UnInit()
        {
            // Recoveries are stopped before their map is cleared, then segments are dropped.
            rule.UnInit();

            foreach (var it in recoverableAttributes.Values)
            {
                it.UnInit();
            }
            recoverableAttributes.Clear();

            segmentalAttributes.Clear();

            unitStatus = null;
        }

        #endregion

        // 设置守护属性
        private void _InitRobotAttr()
        {
            SortedDictionary<EAttribute, int> robotAttributes = Owner.HeroInfo.m_oRobotAttr;

            foreach (var pair in robotAttributes)
            {
                // Maximum tolerance is skipped here because it is carried by the tolerance fences
                // built below.
                if (pair.Key != EAttribute.ATTR_MAX_TOLERANCE)
                {
                    InitValue(pair.Key, pair.Value);
                    // HP starts equal to maximum HP, so the unit begins at full health.
                    if (pair.Key == EAttribute.ATTR_MAX_HP)
                    {
                        InitValue(EAttribute.ATTR_HP, pair.Value);
                    }
                }
            }

            // 变身后的输入属性
            InitValue(EAttribute.ATTR_LEVEL, Owner.HeroInfo.m_wLevel);

            // Tolerance is split into two equal halves; a robot maximum of 301 gives fences [0,
            // 150, 301] through integer division. The map must contain ATTR_MAX_TOLERANCE or this
            // indexer throws.
            List<int> fences = new List<int>();
            fences.Add(0);
            fences.Add(robotAttributes[EAttribute.ATTR_MAX_TOLERANCE] / 2);
            fences.Add(robotAttributes[EAttribute.ATTR_MAX_TOLERANCE]);
            SetSegments(EAttribute.ATTR_TOLERANCE, fences);
        }

        // 设置主角武将属性
        private void _InitNormalAttr()
        {
            RoleItem roleItem = Owner.RoleItem;

            InitAttrWithGrowValue();
            InitValue(EAttribute.ATTR_LEVEL, roleItem.Level);
            InitValue(EAttribute.ATTR_SP, roleItem.SP);
            // Current tolerance starts at the sum of the three parts, which equals the last fence.
            InitValue(EAttribute.ATTR_TOLERANCE, roleItem.Tolerance1 + roleItem.Tolerance2 + roleItem.Tolerance3);
            InitValue(EAttribute.ATTR_SKILL_ACCELERATION, PercentBase);
            InitValue(EAttribute.ATTR_FIGHTING_GRADE_COEF, roleItem.FightingGradeCoef);

            // Fences are cumulative, and zero parts add no fence; Tolerance1=100, Tolerance2=0,
            // Tolerance3=50 give [0, 100, 150]. All zeros give [0], so maximum tolerance reads 0.
            List<int> fences = new List<int>();
            fences.Add(0);
            if (roleItem.Tolerance1 > 0)
            {
                fences.Add(roleItem.Tolerance1);
            }
            if (roleItem.Tolerance2 > 0)
            {
                fences.Add(roleItem.Tolerance1 + roleItem.Tolerance2);
            }
            if (roleItem.Tolerance3 > 0)
            {
                fences.Add(roleItem.Tolerance1 + roleItem.Tolerance2 + roleItem.Tolerance3);
            }
            SetSegments(EAttribute.ATTR_TOLERANCE, fences);

            // Tolerance regenerates only in offline scenes with a positive recovery speed.
            if (Owner.Core.Scene.IsOfflineScene)
            {
                if (roleItem.ToleranceRecoverySpeed > 0)
                {
                    var attrType = EAttribute.ATTR_TOLERANCE;
                    // These are passed to AddRecovery as the start interval (3000) and the recover
                    // interval (100), with the recovery speed as the amount added each step.
                    int intervalMS = 3000;
                    int recoverInterval = 100;
                    int recoverValue = roleItem.ToleranceRecoverySpeed;
                    core.unit.GetLimitValue minValue = () => 0;
                    // The upper bound is a lambda, so it reads the current last tolerance fence
                    // each time instead of a fixed number.
                    core.unit.GetLimitValue maxValue = () => this[EAttribute.ATTR_MAX_TOLERANCE];
                    this.AddRecovery(attrType, intervalMS, recoverInterval, recoverValue, minValue, maxValue);
                }
            }
        }


        // 根据属性成长计算属性
        private void InitAttrWithGrowValue()
        {
            RoleItem roleItem = Owner.RoleItem;

            // Without a hero, hero info or growth entry, formulas run with level 0, a null growth
            // item, star ratio 0 and the role item's star level.
            bool bCanCalc = CanCalcAttribute();
            int level;
            AttributeGrowItem attrGrowItem;
            int starRatio = 0;
            ushort starLevel = roleItem.StarLevel;
            if (bCanCalc)
            {
                attrGrowItem = Owner.Core.AttributeGrowMgr.GetAttributeGrowItem(Owner.RoleItem.ID);
                level = Owner.HeroInfo.m_wLevel;
                starLevel = Owner.HeroInfo.m_wStarLevel;

                var evolutionCfg = Owner.Core.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(Owner.HeroInfo.m_wStarLevel);

                // A missing evolution entry leaves the star ratio at 0.
                if (evolutionCfg != null)
                {
                    starRatio = (int)evolutionCfg.m_dwGrowRate;
                }
            }
            else
            {
                level = 0;
                attrGrowItem = null;
            }

            // Every slot except the six listed is computed by the formula; roll speed is set later
            // in PostInit.
            for (int i = 0; i < attributes.Length; i++)
            {
                    //这个东西，尽量避免用魔数，可能会导致和flash不一致
                    ////最大血量，物攻，法攻，物防，法防是根据等级成长值计算的
                if ((int)EAttribute.ATTR_MAX_HP != i
                    && (int)EAttribute.ATTR_PHYSICS_ATTACK != i
                    && (int)EAttribute.ATTR_MAGICAL_ATTACK != i
                    && (int)EAttribute.ATTR_PHYSICS_DEFENCE != i
                    && (int)EAttribute.ATTR_MAGICAL_DEFENCE != i
                    && (int)EAttribute.ATTR_ROLL_SPEED != i)
                {

                    InitValue((EAttribute)i, AttributeCalcFormula.CalcAttribute((EAttribute)i, level, starRatio, roleItem, attrGrowItem, starLevel));
                }
            }

            // The five excluded stats are combined from their additional and percent attributes.
            // They go through the indexer, so they raise change events and are not clamped to the
            // limits, unlike InitValue.
            this[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], this[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], this[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            this[EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], this[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            this[EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(this[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], this[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);
            // HP is overwritten with the final maximum HP, replacing whatever the loop computed
            // for it.
            this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];
        }

        //是否能根据武将等级和属性成长计算属性
        private bool CanCalcAttribute()
        {
            // All three checks must pass: the owner is a hero, it has hero info, and a growth
            // entry exists for its role ID.
            if (Owner.UnitType != EUnitType.EUT_HERO)
            {
                return false;
            }

            if (null == Owner.HeroInfo)
            {
                return false;
            }

            var attrGrowItem = Owner.Core.AttributeGrowMgr.GetAttributeGrowItem(Owner.RoleItem.ID);
            if (null == attrGrowItem)
            {
                return false;
            }
            return true;
        }

        #region 战斗相关

        // 增加血量
        public int Heal(int value, CUnit healer, core.script.function.EHealSource sourceType, ushort sourceID, int presentID)
        {
            int realValue = value;
            // Healing subscribers may cancel the heal, which returns 0, or rewrite the amount.
            if (OnHealing != null)
            {
                var arg = new core.unit.HealingArg(healer, sourceType, sourceID, realValue);
                OnHealing(this, arg);
                if (arg.Cancel)
                {
                    return 0;
                }
                realValue = arg.Value;
            }

            // 治疗的有效量
            int segValue = (int)(realValue * (float)(this[EAttribute.ATTR_DAMAGE_COEF]) / 10000);
            float healPercent = this[EAttribute.ATTR_HEAL_PERCENT] * 1.0f / 10000;
            segValue = (int)(segValue * healPercent);

            int baseValue = this[EAttribute.ATTR_HP];
            // This write goes through the indexer, so change subscribers may alter the stored HP;
            // the return value is the actual HP difference measured afterward.
            this[EAttribute.ATTR_HP] += segValue;

            // 仅仅是治疗的有效量
            realValue = this[EAttribute.ATTR_HP] - baseValue;


            if (OnHealed != null)
            {
                // OnHealed and the dispatched heal message carry the scaled amount, not the
                // measured HP difference.
                var arg = new core.unit.HealedArg(healer, sourceType, sourceID, segValue);
                OnHealed(this, arg);
            }

            var message = new core.skill.SkillHealMessage(healer, Owner, segValue, presentID, sourceType, sourceID);
            Owner.Core.MessageDispatcher.PostMessage(message);

            return realValue;
        }

        // 受创(有副作用，被监听到攻击时执行)
        public int BeDamaging(uint attackerID, int value, EDamageType type, double presentID, ESkillResult skillResult)
        {
            // HP is not changed here; subscribers may rewrite the damage value, and the final
            // value is returned. Without subscribers the input comes back unchanged.
            if (OnDamaging != null)
            {
                var arg = new core.unit.DamagingArg();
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

        #endregion
    }
}
