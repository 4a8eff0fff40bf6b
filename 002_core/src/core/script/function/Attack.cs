/*
 * Script function that applies one hit from a caster to a target and reports the target's HP
 * change as its Value. Init accepts exactly six parameters. Execute does nothing unless the
 * current process is a CastSkillProcess outside its server stage. It then scales the base damage
 * by two caster-versus-target coefficients, lets a damage shield absorb part of it and passes the
 * rest through the target's attributes. Finally it lowers HP, posts a SkillHitMessage and notifies
 * the learned-skill components of both units.
 */
using core.process;
using core.script.expression;
using core.skill;
using core.unit;
using GameCore;
using System;

namespace core.script.function
{
    [Document(Name = "Attack", Prototype = "Attack(var $caster, var $target, var $damage, var $damageType, var $presentID, var $skillResult)", Description = "攻击目标", Return = "目标的HP变化", Parameters = "caster: 施法者，target: 目标，damage: 伤害值，damageType: EDamageType伤害类型，presentID: 表现ID，skillResult: ESkillResult技能结果", Example = "Attack($caster, $target, 100, EDamageType.Physical, 110, ESkillResult.Mortal)")]
    public class Attack : IFunction
    {
        private IExpression[] parameters;
        private int hpChanged;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 6) // 目标, 基础伤害, 伤害类型（物理，火，水，电），表现ID（用于区分远近程物理伤害，火球和火刺都是火系伤害，但是表现不同）
                return false;

            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Reset here so that every early return leaves Value at 0.
            hpChanged = 0;
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess; // 攻击只在施法时作用，因此检查施法状态
            if (!(process is CastSkillProcess))
            {
                return;
            }
            CastSkillProcess castSkillProcess = process as CastSkillProcess;
            if (castSkillProcess.Stage == SkillSource.Server) // 服务器端的伤害在协议包中记录，因此在这里只做客户端处理
            {
                return;
            }
            CUnit caster, target;
            rt.GetParam(parameters[0], out caster);
            rt.GetParam(parameters[1], out target);
            if ((caster == null) || (target == null))
                return;

            int damage;
            rt.GetParam(parameters[2], out damage);
            EDamageType damageType;
            rt.GetParam(parameters[3], out damageType);

            double presentID;
            rt.GetParam(parameters[4], out presentID);
            ESkillResult result;
            rt.GetParam(parameters[5], out result);

            int tmp = damage;
            float coef = caster.GetRestrictionCoef(target);
            float qy_coef = caster.GetQingYuanRestrictionCoef(target);
            // Both coefficients multiply the base damage and the cast to int truncates; for
            // example, 10 with coefficients 1.25 and 1.0 becomes 12.
            damage = (int)(damage * coef * qy_coef);

            DamageShield shield = target.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (shield != null)
            {
                // The shield writes the remaining damage back into damage, so only what it lets
                // through reaches the attributes.
                shield.AbsorbDamage(damageType, damage, out damage);
            }

            IAttributes attribute = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attribute != null)
            {
                damage = attribute.BeDamaging(caster.UnitID, damage, damageType, presentID, result);

                int oldHP = attribute[EAttribute.ATTR_HP];

                attribute[EAttribute.ATTR_HP] = attribute[EAttribute.ATTR_HP] - damage;
                // Measured from the stored HP before and after the write, so it reflects the value
                // the attribute actually holds; a hit that takes HP from 100 to 70 yields -30.
                hpChanged = attribute[EAttribute.ATTR_HP] - oldHP;

                // presentID is read as a double and truncated to int for the message.
                SkillHitMessage msg = new SkillHitMessage(caster, target, castSkillProcess.Skill, castSkillProcess.SkillLevel, damage, damageType, (int)presentID, result);
                caster.Core.MessageDispatcher.PostMessage(msg);

                // The caster's hook runs before the target's, and both receive the same message.
                LearnedSkill learned = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                if (learned != null)
                {
                    learned.OnAttack(msg, 0);
                }

                LearnedSkill targetLearned = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                targetLearned = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                if (targetLearned != null)
                {
                    targetLearned.OnBeAttacked(msg);
                }
            }
        }

        public object Value { get { return hpChanged; } }
    }
}
