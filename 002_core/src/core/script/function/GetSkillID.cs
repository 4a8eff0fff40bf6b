/*
 * Script function with no arguments that reports the ID of the skill being cast by the core's
 * current process. Init accepts any argument list; Execute reads the skill off a CastSkillProcess
 * and stores its ID for Value.
 */
using GameCore;
using core.process;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "GetSkillID",
        Prototype = "GetSkillID()",
        Description = "获得当前正在运行的技能ID",
        Return = "技能ID",
        Example = "GetSkillID()")]
    public class GetSkillID : IFunction
    {
        private ushort skillID;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            return true;
        }

        public void Execute(Runtime rt)
        {
            Skill skill = null;

            if (skill == null)
            {
                Process current = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
                // When the current process is not a skill cast, Execute returns early and skillID
                // keeps the ID from the last successful run, or 0 before any.
                if (!(current is CastSkillProcess))
                {
                    return;
                }
                skill = (current as CastSkillProcess).Skill;
            }

            skillID = skill.ID;
        }

        public object Value
        {
            get { return skillID; }
        }

        #endregion
    }
}
