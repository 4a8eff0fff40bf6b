/*
 * Trigger that activates each time its target is hit by a skill, passing the attacker, the damage
 * and the skill ID in a container. It subscribes to the target's learned-skill OnBeHit event.
 */
using core.unit;
using core.skill;
using core.script;

namespace core.trigger
{
    public class SkillBeHitTrigger : Trigger
    {
        public GameCore.CUnit Target { get; private set; }

        public SkillBeHitTrigger(GameCore.CUnit target)
            : base(TriggerType.SkillBeHit)
        { Target = target; }

        private void ls_OnBeHit(SkillHitMessage msg)
        {
            var o = msg;
            // Only these three keys are set; the message's target and result are not passed on.
            CAnyContainer container = new CAnyContainer();
            container["Attacker"] = o.Caster;
            container["Damage"] = o.Damage;
            container["SkillID"] = o.Skill.ID;

            Activate(container);
        }

        /// <summary>
        /// Install and uninstall both return false when the target has no LearnedSkill component.
        /// </summary>
        protected override bool OnInstalling()
        {
            LearnedSkill lskills = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (lskills != null)
            {
                lskills.OnBeHit += ls_OnBeHit;
                return true;
            }
            return false;
        }

        protected override bool OnUninstalling()
        {
            LearnedSkill lskills = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (lskills != null)
            {
                lskills.OnBeHit -= ls_OnBeHit;
                return true;
            }
            return false;
        }
    }
}
