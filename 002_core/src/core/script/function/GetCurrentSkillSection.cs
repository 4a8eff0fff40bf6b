/*
 * Reports which section the skill being cast has reached, read from the current process when it is
 * a CastSkillProcess.
 */
using System;
using core.script.expression;
using core.process;
using GameCore;

namespace core.script.function
{
	//获得当前正在运行到技能哪一阶段
    [Document(
         Name = "GetCurrentSkillSection",
        Prototype="GetCurrentSkillSection()",
		 Description = "获得当前正在运行到技能哪一阶段",
         Return = "技能阶段数",
         Example = "GetCurrentSkillSection()")]
    public class GetCurrentSkillSection : IFunction
    {
		private int section;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public void Execute(Runtime rt)
        {
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Under any other process section is not touched, so Value keeps the last value read,
            // or 0 before any.
            if (process is CastSkillProcess)
            {
				section = (process as CastSkillProcess).CurrentSection;
			}
        }

        public Object Value
        {
            get { return section; }
        }

        #endregion
	}
}
