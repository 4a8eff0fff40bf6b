/*
 * Script function HitFly launches a unit: it takes the caster from the current cast-skill process,
 * evaluates all five arguments, posts a SkillHitFlyMessage with the landing point and both
 * durations, and then interrupts the target's own skill. Rigid targets receive a UnitRigidMessage
 * instead, and Value reports the distance.
 */
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using static GameCore.CGeometry2D;

namespace core.script.function
{
    [Document(Name = "HitFly", Prototype = "HitFly(var $unit, var $direction, var $distance, var $moveDuration, var $totalDuration)", Description = "击飞目标", Parameters = "unit: 被击飞的目标；direction: 击飞方向；distance: 击飞距离；moveDuration: 击飞时间；totalDuration: 总时间", Example = "HitFly($target, 0, 10, 100, 150)")]
    public class HitFly : IFunction
    {
        private IExpression[] parameters;
        private double distance = 0;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5)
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
            core.process.Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (curProcess is core.process.CastSkillProcess)
            {
                // A server-stage cast makes the call a no-op; any other process leaves the caster
                // null.
                if ((curProcess as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server)
                {
                    return;
                }
                else
                {
                    caster = (curProcess as core.process.CastSkillProcess).Caster;
                }
            }

            // 获取参数
            CUnit target;
            rt.GetParam<CUnit>(parameters[0], out target);
            
            float direction;
            rt.GetParam<float>(parameters[1], out direction);

            // All arguments are read before the target checks, so Value reports this distance even
            // when no message is posted.
            rt.GetParam<double>(parameters[2], out this.distance);

            // Both durations go into the message as given; this code does not relate one to the
            // other.
            float moveDuration, totalDuration;
            rt.GetParam<float>(parameters[3], out moveDuration);
            rt.GetParam<float>(parameters[4], out totalDuration);

            // Targets whose template disallows being launched are ignored.
            if (target == null || target.UnitTemplate.AllowHitFly == false)
            {
                return;
            }

            UnitStatus targetStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (targetStatus != null)
            {
                // 强直状态下收到击飞消息，不作处理，直接发送强直打断消息
                if (targetStatus[EUnitStatus.Rigid])
                {
                    UnitRigidMessage rigidMsg = new UnitRigidMessage(target);
                    target.Core.MessageDispatcher.PostMessage(rigidMsg);
                    return;
                }
            }

            // The landing point is the target's coordinate moved by distance along the facing
            // vector of direction; for distance 10 the target lands 10 units away in that
            // direction.
            FloatVector3 to = CGeometry2D.MoveByVec(target.Position.Coordinate, CGeometry2D.GetFaceVecByAngle((float)direction), (float)distance);

            // 发送击飞消息到目标
            SkillHitFlyMessage msg = new SkillHitFlyMessage(caster, target, to, moveDuration, totalDuration);
            target.Core.MessageDispatcher.PostMessage(msg);

            // 打断英雄目标当前技能释放
            LearnedSkill learnedSkill = target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (learnedSkill != null)
            {
                // Runs only after the hit-fly message has been posted, and only for targets with a
                // LearnedSkill component.
                learnedSkill.InterruptSkill();
            }
        }

        public object Value
        {
            get { return (float)distance; }
        }
    }
}
