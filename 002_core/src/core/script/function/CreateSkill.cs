/*
 * Adds a timed section to a skill registered in the core's SkillManager. Execute finds the skill
 * by id; when it is found, Execute reads the start time and action, builds a SkillSection, appends
 * it, and then registers any next-skill ids. With four or more arguments the third is the
 * next-skill list and the fourth the action. With three, the third is the action and the list
 * stays empty. An unknown id leaves Value null and reads no further arguments.
 */
using System;
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 创建技能
    /// </summary>
    [Document(Name = "CreateSkill", Prototype = "CreateSkill(var $sid, var $startTime, var $action)",
        Description = "创建技能", Parameters = "sid：技能ID，startTime：开始时间，action：技能效果", Example = "CreateSkill(101, 0, <>(var $caster){})")]
    public class CreateSkill : IFunction
    {
        private IExpression[] parameters;
        private GameCore.Skill skill;

        /// <summary>
        /// The argument count is not checked here; Execute reads sid, start time and action, with an
        /// optional next-skill list before the action when four arguments are given.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return skill; }
        }

        public void Execute(core.script.Runtime rt)
        {
            skill = null;

            ushort sid;
            rt.GetParam(parameters[0], out sid);

            skill = GameCore.CSingletonCore.Instance().Core.SkillManager.Find(sid);
            if (skill != null)
            {
                uint startTime;
                rt.GetParam(parameters[1], out startTime);

                List<object> nextSkillList = new List<object>();
                IFunction action;
                if (parameters.Length > 3)
                {
                    rt.GetParam(parameters[2], out nextSkillList);
                    rt.GetParam(parameters[3], out action);
                }
                else
                {
                    rt.GetParam(parameters[2], out action);
                }

                SkillSection section = new SkillSection();
                section.StartTime = startTime;
                section.Action = action;

                skill.AddSection(section);

                for (int i = 0; i < nextSkillList.Count; ++i)
                {
                    // Convert.ChangeType turns each list entry, whatever numeric type the script
                    // produced, into a ushort, e.g. 102 becomes skill id 102; a value outside 0 to
                    // 65535 throws OverflowException.
                    ushort nextSID = (ushort)Convert.ChangeType(nextSkillList[i], typeof(ushort));
                    skill.AddNextSkill(nextSID);
                }
            }
        }
    }
}
