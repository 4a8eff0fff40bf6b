/*
 * Returns the combat power stored in a unit's HeroInfo, or 0 when the unit has no HeroInfo.
 */
using System;
using core.script.expression;
using core.skill;
using GameCore;
using core.unit;
using core.unit.develop;

namespace core.script.function
{
    [Document(
         Name = "GetFightingGrade",
         Prototype="GetFightingGrade(var $unit)",
         Description = "获得指定目标的战力",
         Return="战力值",
         Parameters="unit：需要获得的目标",
         Example = "GetFightingGrade($caster)")]
    public class GetFightingGrade : IFunction
    {
        private uint grade = 0;
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Reset first so a unit without HeroInfo does not inherit the previous call's grade.
            grade = 0;

            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit.HeroInfo != null)
            {
                // m_dwFightingGrade is copied as uint and boxed as uint by Value.
                grade = unit.HeroInfo.m_dwFightingGrade;
            }
        }

        public Object Value
        {
            get { return grade; }
        }
    }

}
