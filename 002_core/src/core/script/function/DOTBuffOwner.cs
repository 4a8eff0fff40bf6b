/*
 * Damages every unit in the scene that carries a given buff, optionally only when a given caster
 * added it. Execute does nothing while the current process is a cast-skill process in its Server
 * stage. Otherwise it reads six arguments and scans all scene units. For each match it lets a
 * damage shield absorb part of the damage, lowers HP, posts a BuffDOTMessage and notifies the
 * caster's and the victim's buff lists. Unlike DOT, the damage is not passed through the attribute
 * damage handler, and Value is always null.
 */
using GameCore;
using core.message;
using core.buff;
using System;
using System.Collections.Generic;
using core.unit;
using core.script.expression;
using core.script.statement;
using core.process;
using core.skill;

namespace core.script.function
{
    //DOTBuffOwner伤害
    [Document(
        Name = "DOTBuffOwner",
        Prototype = "DOTBuffOwner(var $casterid, var $buffid, var $damage, var $damageType, var $presentID, var $skillResult)",
        Description = "对指定casterid的unit释放的指定buffid的buff的拥有者造成dot伤害",
        Parameters = "casterid: buff施法者unit的id（填0代表任何施法者的buf都将造成伤害），buffid: buff的id，damage: 伤害值，damageType: EDamageType伤害类型，presentID: 表现ID，skillResult: ESkillResult技能结果",
        Example = "DOTBuffOwner($casterid, 11621, 100, EDamageType.Physical, 110, ESkillResult.Mortal"
        )]
    public class DOTBuffOwner : IFunction
    {
        private IExpression[] parameters;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 6)
                return false;

            this.parameters = parameters;
            return true;
        }
        public void Execute(Runtime rt)
        {
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // The skip applies only to a CastSkillProcess in the Server stage; any other process
            // type, or any other stage, runs the damage.
            if (process is CastSkillProcess)
            {
                if ((process as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return ;
                }    
            }

            uint casterid = 0;
            ushort buffid = 0;
            int damage = 0;
            EDamageType damageType = EDamageType.Physical;
            double presentID = 0;
            ESkillResult skillResult = ESkillResult.Success;
            // Arguments fill in declaration order: casterid, buffid, damage, damageType,
            // presentID, skillResult.
            rt.GetParams(parameters, ref casterid, ref buffid, ref damage, ref damageType, ref presentID, ref skillResult);

            ICollection<CUnit> unitlist = CSingletonCore.Instance().Core.Scene.GetAllUnits();
            IEnumerator<CUnit> iter = unitlist.GetEnumerator();
            while (iter.MoveNext())
            {
                CUnit unit = iter.Current;
                BuffList bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                {
                    // FindBuffByID returns a single wrapper, so each unit takes damage at most
                    // once per call.
                    IBuffWrapper buffWrapper = bl.FindBuffByID(buffid);
                    if (buffWrapper != null && buffWrapper.Owner != null)
                    {
                        // A casterid of 0 accepts a buff from any adder; otherwise AddByUnitID
                        // must equal it.
                        if (casterid == 0 || buffWrapper.AddByUnitID == casterid)
                        {
                            DamageShield ds = buffWrapper.Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
                            int unitDamage = damage;

                            if (ds != null)
                            {
                                // The shield writes into this unit's own copy, so every matched
                                // unit starts from the script value.
                                ds.AbsorbDamage(damageType, damage, out unitDamage);
                            }

                            IAttributes attr = buffWrapper.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                            if (attr != null)
                            {
                                // HP drops by the shield-reduced amount: with damage 100 and two
                                // matches, one whose shield absorbs 30, those units lose 70 and
                                // 100.
                                attr[EAttribute.ATTR_HP] = attr[EAttribute.ATTR_HP] - unitDamage;
                                // presentID is read as a double and truncated to int for the
                                // message.
                                BuffDOTMessage bm = new BuffDOTMessage(buffWrapper, unitDamage, damageType, (int)presentID, skillResult);
                                buffWrapper.Owner.Core.MessageDispatcher.PostMessage(bm);

                                CUnit caster = buffWrapper.AddByUnit;
                                int depth = 0;
                                // Same caster walk as DOT: at most five units from the adder
                                // upward, stopping at the first one with a BuffList.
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
                    }
                }
            }
        }

        public Object Value
        {
            get { return null; }
        }

        #endregion
    }
}
