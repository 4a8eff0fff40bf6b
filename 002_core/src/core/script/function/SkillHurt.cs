/*
 * Script function SkillHurt makes a target play its hit reaction: it takes the caster from the
 * current cast-skill process, then posts a UnitRigidMessage for rigid targets or a
 * SkillHurtMessage otherwise, and in the latter case interrupts the target's skill.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.process;
using core.message;

namespace core.script.function
{
    [Document(Name = "SkillHurt", Prototype = "SkillHurt(var $target)", Description = "目标播放受击动作", Parameters = "target: 目标", Example = "SkillHurt($target)")]
    public class SkillHurt : IFunction
    {
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // 获取施法者
            CUnit caster = null;
            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // During the server stage of a cast the call does nothing; outside a cast-skill
            // process the message goes out with a null caster.
            if (curProcess is CastSkillProcess)
            {
                if ((curProcess as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return;
                }
                else
                {
                    caster = (curProcess as CastSkillProcess).Caster;
                }
            }

            // 获取参数
            CUnit target;
            rt.GetParam<CUnit>(parameters[0], out target);

            // The target is used without a null check, so the argument must evaluate to a unit.
            UnitStatus targetStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (targetStatus != null
                && targetStatus[EUnitStatus.Rigid])
            {
                UnitRigidMessage rigidMsg = new UnitRigidMessage(target);
                target.Core.MessageDispatcher.PostMessage(rigidMsg);
                return;
            }

            // 发送受击消息到目标
            Message msg = new SkillHurtMessage(caster, target);
            target.Core.MessageDispatcher.PostMessage(msg);

            // 打断英雄目标当前技能释放
            LearnedSkill learnedSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            // Reached only when the target was not rigid, after the hurt message is queued;
            // targets lacking a LearnedSkill component keep their cast.
            if (learnedSkill != null)
            {
                learnedSkill.InterruptSkill();
            }
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
