/*
 * Trigger that activates whenever its caster starts casting a skill, passing the CastSkillProcess
 * as the activation value. It subscribes to the caster's learned-skill OnSkillStarted event on
 * install and unsubscribes on uninstall. Both return false when the caster has no LearnedSkill
 * component.
 */
using core.skill;
using core.unit;
using core.process;
using GameCore;

namespace core.trigger
{
    public class SkillStartedTrigger : Trigger
    {
        public CUnit Caster { get; private set; }

        public SkillStartedTrigger(CUnit caster)
            : base(TriggerType.SkillStarted)
        { Caster = caster; }
        
        
        protected override bool OnInstalling()
        {
            LearnedSkill ls = Caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnSkillStarted += ls_OnSkillStarted;
                return true;
            }
            return false;
        }

        void ls_OnSkillStarted(CastSkillProcess obj)
        {
            // Fires on every skill start; nothing here filters by skill.
            Activate(obj);
        }

        protected override bool OnUninstalling()
        {
            LearnedSkill ls = Caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnSkillStarted -= ls_OnSkillStarted;
                return true;
            }
            return false;
        }
    }
}
