/*
 * Script function that teaches a unit a skill at a given level. Execute first checks the core's
 * current process, then reads the unit, skill ID and level and passes ID and level to the unit's
 * LearnedSkill component; Value is always null.
 */
using GameCore;
using core.process;
using core.unit;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "LearnSkill",
        Prototype = "LearnSkill(var $unit, var $id, var $level)",
        Description = "学习技能",
        Parameters = "unit: 目标；id: 技能id；level: 技能等级",
        Example = "LearnSkill($target, 1, 1)")]
    public class LearnSkill : IFunction
    {
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public object Value
        {
            get { return null; }
        }

        public bool Init(expression.IExpression[] parameters)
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
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Nothing is learned while the current process is a CastSkillProcess at the Server
            // stage; any other process, or none, goes ahead.
            if (p is CastSkillProcess && (p as CastSkillProcess).Stage == 
                SkillSource.Server)
            {
                return;
            }

            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            ushort id;
            rt.GetParam(parameters[1], out id);
            ushort level;
            rt.GetParam(parameters[2], out level);
            // The ID and level are read as ushort before being handed to LearnSkill on the
            // component.
            LearnedSkill learnedSkill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            learnedSkill.LearnSkill(id, level);
        }

        #endregion
    }
}
