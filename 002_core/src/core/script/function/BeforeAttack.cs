/*
 * Script function that fires the before-attack hooks for an attacker and its target. Execute reads
 * both units and returns if either is null. It then notifies the attacker's learned skill
 * component that it is about to attack, and the target's that it is about to be attacked, in that
 * order. It has no result, so reading Value throws.
 */
using System;

using core.script.statement;
using core.script.expression;
using GameCore;
using core.skill;
using core.unit;
using core.buff;

namespace core.script.function
{
    [Document(Name = "BeforeAttack",
        Prototype = "BeforeAttack(var $caster, var $target)",
        Description = "执行攻击前效果",
        Parameters = "caster: 施法者，target: 目标",
        Example = "Attack($caster, $target)")]
    public class BeforeAttack : IFunction, IExpression, IStatement
    {
        IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit caster;
            rt.GetParam<GameCore.CUnit>(parameters[0], out caster);

            CUnit target;
            rt.GetParam<GameCore.CUnit>(parameters[1], out target);

            // Both units are required; a missing one skips both notifications.
            if (caster == null || target == null)
            {
                return;
            }

            // Either unit may lack a learned skill component, in which case only the other side is
            // notified.
            LearnedSkill skills = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (skills != null)
            {
                skills.OnBeforeAttack(target);
            }

            LearnedSkill targetSkills = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (targetSkills != null)
            {
                targetSkills.OnBeforeBeAttacked(caster);
            }
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
