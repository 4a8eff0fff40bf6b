/*
 * Script function SkillDown knocks a target down: unless the current cast-skill process is in its
 * server stage, it evaluates caster, target and duration, posts a SkillDownMessage and interrupts
 * the target's skill. Targets whose template disallows it are ignored, and rigid targets get a
 * UnitRigidMessage instead.
 */
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
    [Document(Name = "SkillDown", Prototype = "SkillDown(var $caster, var $target, var $duration)", Description = "击倒目标", Parameters = "caster: 施法者；target: 被击倒目标；duration: 时间", Example = "SkillDown($caster, $target, 100)")]
    public class SkillDown : IFunction
    {
        private CUnit caster;
        private CUnit target;
        private float duration;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (curProcess is CastSkillProcess && (curProcess as CastSkillProcess).Stage == SkillSource.Server)
            {
                return;
            }

            // 获取参数
            rt.GetParam<CUnit>(parameters[0], out caster);
            rt.GetParam<CUnit>(parameters[1], out target);
            // All three arguments are read before the checks, so Value returns this duration even
            // when nothing is posted.
            rt.GetParam<float>(parameters[2], out duration);

            if (target == null || target.UnitTemplate.AllowHitDown == false)
            {
                return;
            }

            // A target without a Status component skips the rigid check and is knocked down
            // directly.
            UnitStatus targetStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (targetStatus != null)
            {
                // 强直状态下收到击倒消息，不作处理，直接发送强直打断消息
                if (targetStatus[EUnitStatus.Rigid])
                {
                    UnitRigidMessage rigidMsg = new UnitRigidMessage(target);
                    target.Core.MessageDispatcher.PostMessage(rigidMsg);
                    return;
                }
            }

            // 发送击倒消息到目标
            SkillDownMessage msg = new SkillDownMessage(caster, target, duration);
            target.Core.MessageDispatcher.PostMessage(msg);

            // 打断英雄目标当前技能释放
            LearnedSkill learnedSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill != null)
            {
                // Runs only after the knock-down message has been posted, and only for targets
                // with a LearnedSkill component.
                learnedSkill.InterruptSkill();
            }
        }

        public object Value
        {
            get { return duration; }
        }
    }
}
