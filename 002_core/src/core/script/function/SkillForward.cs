/*
 * Script function SkillForward moves a caster forward: it evaluates the distance, duration,
 * direction and pass-through flag, may scale the distance by the caster's forward coefficient, and
 * posts a SkillForwardMessage with the destination. Value reports the distance after any scaling.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using static GameCore.CGeometry2D;
using core.process;

namespace core.script.function
{
    [Document(Name = "SkillForward", Prototype = "SkillForward(var $caster, var $distance, var $duration, var $dir, var $forwardThrough)", Description = "技能前移", Parameters = "caster: 施法者，distance: 前移距离，duration: 前移时间，dir: 方向，forwardThrough: 是否穿越目标", Example = "SkillForward($caster, 10, 1000, 0, false)")]
    public class SkillForward : IFunction
    {
        private double distance;

        private IExpression[] parameters;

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
            // 获取参数
            CUnit caster;
            rt.GetParam<CUnit>(parameters[0], out caster);
            rt.GetParam<double>(parameters[1], out this.distance);
            float duration;
            rt.GetParam<float>(parameters[2], out duration);
            double direction;
            rt.GetParam<double>(parameters[3], out direction);
            bool forwardThrough;
            rt.GetParam<bool>(parameters[4], out forwardThrough);

            IAttributes attrCom = caster.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            // The coefficient is stored in ten-thousandths, so 10000 means no change and is
            // skipped; scaling also needs a current cast-skill process whose skill allows the
            // forward distance to change.
            if (attrCom != null && attrCom[EAttribute.ATTR_SKILL_FORWARD_COEF] != 10000)
            {
                CastSkillProcess curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess as CastSkillProcess;
                if (curProcess != null && curProcess.Skill.CanChangeForward)
                {
                    // For example, a coefficient of 15000 turns a distance of 10 into 10 × 1.5 =
                    // 15, and 5000 turns it into 5.
                    distance = distance * ((double)attrCom[EAttribute.ATTR_SKILL_FORWARD_COEF] / (double)10000);
                }
            }

            CGeometry2D.CPoint from = new CPoint(caster.Position.Coordinate);

            // The destination is the caster's coordinate moved by the possibly scaled distance
            // along the facing vector for direction.
            FloatVector3 dest = CGeometry2D.MoveByVec(caster.Position.Coordinate, 
                CGeometry2D.GetFaceVecByAngle((float)direction), (float)distance);

            // 发送前移消息
            SkillForwardMessage msg = new SkillForwardMessage(caster, dest, duration, forwardThrough);
            caster.Core.MessageDispatcher.PostMessage(msg);
        }

        public object Value
        {
            get { return (float)distance; }
        }
    }
}
