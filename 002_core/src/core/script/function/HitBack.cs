/*
 * Script function HitBack knocks a unit back: it works out the caster from the current cast-skill
 * process, filters out targets that cannot be knocked back, then posts a SkillHitBackMessage
 * carrying the destination point and duration. Rigid targets get a UnitRigidMessage instead, and
 * Value reports the distance used.
 */
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
    [Document(Name = "HitBack", Prototype = "HitBack(var $unit, var $direction, var $distance, var $duration)", Description = "击退目标", Parameters = "unit: 被击退的目标；direction: 击退方向；distance: 击退距离；duration: 击退时间", Example = "HitBack($target, 0, 10, 100)")]
    public class HitBack : IFunction
    {
        private IExpression[] parameters;
        private double distance = 0;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 4)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // Reset first so every early return leaves Value at 0 rather than the previous call's
            // distance.
            distance = 0;

            // 获取施法者
            CUnit caster = null;
            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Outside a cast-skill process the caster stays null and the message is sent without
            // one; during the server stage of a cast the call does nothing.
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

            if (target == null || target.UnitTemplate.AllowHitBackword == false)
            {
                return;
            }

            UnitStatus targetStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (targetStatus != null)
            {
                // 固体单位不响应击退
                if (targetStatus[EUnitStatus.Solid])
                {
                    return;
                }

                // 强直状态下收到击退消息，不作处理，直接发送强直打断消息
                if (targetStatus[EUnitStatus.Rigid])
                {
                    UnitRigidMessage rigidMsg = new UnitRigidMessage(target);
                    target.Core.MessageDispatcher.PostMessage(rigidMsg);
                    return;
                }
            }

            // Direction, distance and duration are evaluated only after the target has passed
            // every check.
            double direction;
            rt.GetParam<double>(parameters[1], out direction);

            rt.GetParam<double>(parameters[2], out distance);

            float duration;
            rt.GetParam<float>(parameters[3], out duration);

            // 发送击退消息到目标
            FloatVector3 dest = CGeometry2D.MoveByVec(target.Position.Coordinate, CGeometry2D.GetFaceVecByAngle((float)direction), (float)distance);
            // dest is the target's current coordinate moved along the unit vector of the direction
            // angle by distance, so a distance of 10 pushes the target 10 units that way.
            SkillHitBackMessage msg = new SkillHitBackMessage(caster, target, dest, duration);
            target.Core.MessageDispatcher.PostMessage(msg);
        }

        public object Value
        {
            get { return (float)distance; }
        }
    }
}
