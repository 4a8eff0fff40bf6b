/*
 * Trigger that activates each time its target lands a skill hit, passing the hit's target, caster,
 * result, damage, skill ID and level in a container. It hooks the target's learned-skill OnHit
 * event while installed.
 */
using core.unit;
using core.script;
using core.skill;
using core.utility;
using GameCore;

namespace core.trigger
{
    public class SkillHitTrigger : Trigger
    {
        public GameCore.CUnit Target { get; private set; }
        
        public SkillHitTrigger(GameCore.CUnit target)
            : base(TriggerType.SkillHit)
        { Target = target; }

        private void ls_OnHit(SkillHitMessage msg)
        {
            var o = msg;
            CAnyContainer container = new CAnyContainer();
            // Target, caster, result and damage are each stored under a capitalized and a
            // lowercase key, so either spelling finds the same value. SkillID and SkillLevel have
            // one spelling each.
            container["Target"] = o.Target;
            container["target"] = o.Target;
            container["Caster"] = o.Caster;
            container["caster"] = o.Caster;
            container["Result"] = o.Result;
            container["result"] = o.Result;
            container["Damage"] = o.Damage;
            container["damage"] = o.Damage;
            container["SkillID"] = o.Skill.ID;
            container["SkillLevel"] = o.Level;
            
            Activate(container);
        }

        protected override bool OnInstalling()
        {
            // Returns false, with nothing hooked, when the target has no LearnedSkill component.
            LearnedSkill lskills = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (lskills != null)
            {
                lskills.OnHit += ls_OnHit;
                return true;
            }
            return false;
        }

        protected override bool OnUninstalling()
        {
            LearnedSkill lskills = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (lskills != null)
            {
                lskills.OnHit -= ls_OnHit;
                return true;
            }
            return false;
        }
    }
}
