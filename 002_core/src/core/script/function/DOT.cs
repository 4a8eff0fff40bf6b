/*
 * Applies one tick of damage from a buff to the unit that carries it and reports the resulting HP
 * change. Execute reads five script arguments and lets a damage shield on the owner absorb part of
 * the damage. The rest goes through the owner's attribute damage handling and is taken off HP. It
 * then posts a BuffDOTMessage and hands that message to the caster's buff list, walking up through
 * owners, and to the victim's buff list.
 */
using GameCore;
using core.message;
using core.buff;
using System;
using core.unit;
using core.script.expression;
using core.script.statement;
using core.process;
using core.skill;

namespace core.script.function
{
    //DOT伤害
    [Document(
        Name = "DOT",
        Prototype = "DOT(var $buff, var $damage, var $damageType, var $presentID, var $skillResult)",
        Description = "buff专用dot伤害",
        Return = "目标的HP变化",
        Parameters = "buff: buff对象，damage: 伤害值，damageType: EDamageType伤害类型，presentID: 表现ID，skillResult: ESkillResult技能结果",
        Example = "DOT($buff, 100, EDamageType.Physical, 110, ESkillResult.Mortal"
        )]
    public class DOT : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Difference of new HP minus old HP from the last completed run, so damage shows up as a
        /// negative number.
        /// </summary>
        private int hpChanged = 0;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5)
                return false;

            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            IBuffWrapper buffWrapper;
            rt.GetParam(parameters[0], out buffWrapper);

            int damage;
            rt.GetParam(parameters[1], out damage);

            EDamageType damageType;
            rt.GetParam(parameters[2], out damageType);

            double presentID;
            rt.GetParam(parameters[3], out presentID);

            ESkillResult skillResult;
            rt.GetParam(parameters[4], out skillResult);

            if (buffWrapper == null || buffWrapper.Owner == null)
                return;

            DamageShield ds = buffWrapper.Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (ds != null)
            {
                // The damage left after absorption overwrites damage, so BeDamaging below only
                // sees what got through the shield.
                ds.AbsorbDamage(damageType, damage, out damage);
            }

            IAttributes attr = buffWrapper.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                // BeDamaging's return value replaces damage and is both subtracted from HP and
                // sent in the message.
                damage = attr.BeDamaging(buffWrapper.AddByUnitID, damage, damageType, presentID, skillResult);
                int oldHp = attr[EAttribute.ATTR_HP];
                attr[EAttribute.ATTR_HP] = attr[EAttribute.ATTR_HP] - damage;
                // Read back after the write: with HP 500 and final damage 120, HP becomes 380 and
                // hpChanged is -120.
                hpChanged = attr[EAttribute.ATTR_HP] - oldHp;

                BuffDOTMessage bm = new BuffDOTMessage(buffWrapper, damage, damageType, (int)presentID, skillResult);
                buffWrapper.Owner.Core.MessageDispatcher.PostMessage(bm);

                CUnit caster = buffWrapper.AddByUnit;
                int depth = 0;
                // Walks from the buff's adder up through its owners, checking at most five units;
                // only the first one that has a BuffList is notified.
                for (; caster != null && depth++ < 5; caster = caster.Owner)
                {
                    BuffList casterbl = caster.GetComponent(EUnitComponentType.BuffList) as BuffList;
                    if (casterbl != null)
                    {
                        casterbl.OnBuffAttack(bm, 0);
                        break;
                    }
                }

                buffWrapper.BuffList.OnBuffBeAttacked(bm);
            }
        }

        public Object Value
        {
            get { return hpChanged; }
        }

        #endregion
    }
}
