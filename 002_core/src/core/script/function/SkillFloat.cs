/*
 * Script function SkillFloat lifts a target into the air: unless the current cast-skill process is
 * in its server stage, it evaluates caster, target and duration, posts a SkillFloatMessage and
 * interrupts the target's skill. Targets whose template disallows floating are ignored, and rigid
 * targets receive a UnitRigidMessage instead.
 */
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
    [Document(Name = "SkillFloat", Prototype = "SkillFloat(var $caster, var $target, var $duration)", Description = "浮空目标", Parameters = "caster: 施法者；target: 被浮空目标；duration: 时间", Example = "SkillFloat($caster, $target, 100)")]
    public class SkillFloat : IFunction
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
            // Arguments are read before any check, so Value returns this duration even if no
            // message is posted.
            rt.GetParam<float>(parameters[2], out duration);

            if (target == null || target.UnitTemplate.AllowHitFloat == false)
            {
                return;
            }

            // Without a Status component the rigid check is skipped and the float message goes
            // out.
            UnitStatus targetStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (targetStatus != null)
            {
                // 强直状态下收到浮空消息，不作处理，直接发送强直打断消息
                if (targetStatus[EUnitStatus.Rigid])
                {
                    UnitRigidMessage rigidMsg = new UnitRigidMessage(target);
                    target.Core.MessageDispatcher.PostMessage(rigidMsg);
                    return;
                }
            }

            // 发送浮空消息到目标
            SkillFloatMessage msg = new SkillFloatMessage(caster, target, duration);
            target.Core.MessageDispatcher.PostMessage(msg);

            // 打断英雄目标当前技能释放
            LearnedSkill learnedSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill != null)
            {
                // Reached only after the float message is queued, and only for targets that own a
                // LearnedSkill component.
                learnedSkill.InterruptSkill();
            }
        }

        public object Value
        {
            get { return duration; }
        }
    }
}
