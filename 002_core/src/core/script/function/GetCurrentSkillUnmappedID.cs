/*
 * Reports the skill ID before mapping for the skill being cast, read from the current process when
 * it is a CastSkillProcess.
 */
using System;
using core.script.expression;
using core.process;
using GameCore;

namespace core.script.function
{
    //获得技能映射前的ID
    [Document(
         Name = "GetCurrentSkillUnmappedID",
         Prototype = "GetCurrentSkillUnmappedID()",
         Description = "获得技能映射前的ID",
         Return = "映射前的技能ID",
         Example = "GetCurrentSkillUnmappedID()"
         )]
    public class GetCurrentSkillUnmappedID : IFunction
    {
		ushort skillID;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public Object Value
        {
            get { return skillID; }
        }

        public void Execute(Runtime rt)
        {
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // Under any other process skillID is left as it was, so Value repeats the last ID
            // read, or 0 before any.
            if (process is CastSkillProcess)
            {
				skillID = (process as CastSkillProcess).UnmappedSkillID;
            }
        }

        #endregion
    }
}
