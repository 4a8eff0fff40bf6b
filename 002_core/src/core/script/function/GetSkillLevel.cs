/*
 * Script function that reports the level at which a unit has learned a given skill. Init expects a
 * unit and a skill ID; Execute fetches the unit's LearnedSkill component and asks it for that ID's
 * level, which Value returns.
 */
using GameCore;
using core.unit;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "GetSkillLevel",
        Prototype = "GetSkillLevel(var $unit, var $sid)",
        Description = "获得目标已经学会的技能等级",
        Return = "技能等级",
        Parameters = "unit：要获得的目标，sid：要获得的技能ID",
        Example = "GetSkillLevel($caster, 100)")]
    public class GetSkillLevel : IFunction
    {
        private ushort skillLevel;
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Resetting to 0 first means a null unit or a skill ID of 0 reports level 0 instead of
            // the last run's result.
            skillLevel = 0;
            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            ushort skillID;
            rt.GetParam(parameters[1], out skillID);

            if (unit != null && skillID != 0)
            {
                LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

                skillLevel = skill.GetSkillLevel(skillID);
            }
        }

        public object Value
        {
            get { return skillLevel; }
        }

        #endregion
    }
}
