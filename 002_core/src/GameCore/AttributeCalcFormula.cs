/*
 * Computes a unit's attribute value from its role's base stats plus level growth, and applies
 * percentage bonuses counted in units of 1/10000. CalcAttribute picks a base value from the
 * RoleItem, multiplying the five additional stats by star level for heroes. It then adds growth
 * read from an AttributeGrowItem. CalcFinalAttributeValue scales an already computed value by a
 * percentage.
 */
namespace GameCore
{
    class AttributeCalcFormula
    {
        public static int CalcAttribute(EAttribute type, int level, int growByStarLevel, RoleItem roleItem, AttributeGrowItem attrGrowItem, ushort wStarLevel)
        {
            // Without a role there is no base stat, so 0 is returned before any growth is added,
            // even when a grow item is given.
            if (roleItem == null)
            {
                return 0;
            }

            bool bIsHero = false;
            if (roleItem.nUnitType == EUnitType.EUT_HERO)
            {
                bIsHero = true;
            }

            int nBasicValue = 0;
            // Growth is read from the slot of eGrowType. The five additional stats switch it to
            // their base stat, so ATTR_ADDITIONAL_MAX_HP reads the ATTR_HP slot, not its own.
            EAttribute eGrowType = type;
            switch (type)
            {
                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    // Only heroes scale by star level. HP 500 at star 3 gives 1500 for a hero, a
                    // non-hero gets 500 whatever its star, and a hero at star 0 gets 0.
                    nBasicValue = roleItem.HP * (bIsHero ? wStarLevel : 1);
                    eGrowType = EAttribute.ATTR_HP;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    nBasicValue = roleItem.PhysicsAttack * (bIsHero ? wStarLevel : 1);
                    eGrowType = EAttribute.ATTR_PHYSICS_ATTACK;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    nBasicValue = roleItem.MagicalAttack * (bIsHero ? wStarLevel : 1);
                    eGrowType = EAttribute.ATTR_MAGICAL_ATTACK;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    nBasicValue = roleItem.PhysicsDefence * (bIsHero ? wStarLevel : 1);;
                    eGrowType = EAttribute.ATTR_PHYSICS_DEFENCE;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    nBasicValue = roleItem.MagicalDefence * (bIsHero ? wStarLevel : 1);;
                    eGrowType = EAttribute.ATTR_MAGICAL_DEFENCE;
                    break;
                case EAttribute.ATTR_MORTAL_RATE:
                    nBasicValue = roleItem.MortalRate;
                    break;
                case EAttribute.ATTR_MORTAL_RESIST_RATE:
                    nBasicValue = roleItem.MortalResistRate;
                    break;
                case EAttribute.ATTR_MORTAL_AMPLIFY:
                    nBasicValue = roleItem.MortalAmplify;
                    break;
                case EAttribute.ATTR_MORTAL_REDUCTION:
                    nBasicValue = roleItem.MortalReduction;
                    break;
                case EAttribute.ATTR_DASH_RATE:
                    nBasicValue = roleItem.DashRate;
                    break;
                case EAttribute.ATTR_DASH_REDUCTION:
                    nBasicValue = roleItem.DashReduction;
                    break;
                case EAttribute.ATTR_DAMAGE_RESIST:
                    nBasicValue = roleItem.DamageResist;
                    break;
                case EAttribute.ATTR_DAMAGE_STRIKE:
                    nBasicValue = roleItem.DamageStrike;
                    break;
                case EAttribute.ATTR_DAMAGE_COEF:
                    nBasicValue = roleItem.DamageCoef;
                    break;
                case EAttribute.ATTR_ROLL_COOL_DOWN:
                    nBasicValue = roleItem.RollCoolDown;
                    break;
                // 治疗效果
                case EAttribute.ATTR_BE_HEALED:
                    nBasicValue = roleItem.BeHealed;
                    break;
                case EAttribute.ATTR_TOLERANCE_REDUCTION_COEF:
                    nBasicValue = roleItem.ToleranceReductionCoef;
                    break;
                // Attributes not listed here have base 0, so their result is growth only.
                default:
                    break;
            }
            // Growth is (level - 1) × grow value × (1 + growByStarLevel/10000), truncated to int.
            // Level 10, grow 20 and growByStarLevel 5000 give 9×20×1.5 = 270. Level 1 or a null
            // grow item adds nothing.
            return nBasicValue + (int)((level - 1) * (attrGrowItem == null ? 0 : attrGrowItem.AttributeGrowValue[(int)eGrowType]) * (1 + growByStarLevel / 10000.0));
        }

        public static int CalcFinalAttributeValue(int basicValue, int percentValue)
        {
            // The product is taken in long so large values don't overflow before the division.
            // 1000 with 2500 gives 1000×12500/10000 = 1250, and a percent of -10000 gives 0.
            return (int)((long)basicValue * (10000L + percentValue) / 10000);
        }
    }
}
