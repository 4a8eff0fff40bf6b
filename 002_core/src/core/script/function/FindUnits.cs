/*
 * Script function that gathers units for a skill. Candidates from the finder are dropped if dead,
 * outside the area (allowing for their bounding radius) or rejected by the condition function,
 * which is called with the caster and the unit. If more than limit remain, the sort function, when
 * given, orders them before the list is cut to the first limit units. An optional seventh
 * parameter is called once with the surviving list, and Value is the final array.
 */
using core.area;
using core.script.expression;
using core.skill;
using core.unit;
using GameCore;
using System;
using System.Collections.Generic;

namespace core.script.function
{
    [Document(Name = "FindUnits", Prototype = "FindUnits(var $aster, var $area, var $finder, var $limit, var $cond, var $sort)", Description = "查找目标", Return = "找到的目标对象集合", Parameters = "$caster: 施法者，area: 查找范围，finder: 查找方式，limit: 目标个数上限，cond: 目标选择函数，sort: 目标排序函数", Example = "FindUnits($caster, $lastArea, CreateSceneFinder($caster), 100, DefaultSelectCondition, null)")]
    public class FindUnits : IFunction
    {
        CUnit[] values;

        IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 6 && parameters.Length != 7)
                return false;
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            List<CUnit> units = new List<CUnit>();
            CUnit caster = null;
            IArea area = null;
            IUnitFinder finder = null;
            int limit = 0;
            IFunction cond = null;
            IFunction sortFunction = null;
            IFunction iterate = null;
            rt.GetParams(parameters, ref caster, ref area, ref finder, ref limit, ref cond, ref sortFunction);
            if (parameters.Length > 6)
                rt.GetParam(parameters[6], out iterate);

            foreach (CUnit u in finder.Find())
            {
                IAttributes attribute = u.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                BoundingBox bb = u.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                if (attribute.IsDead)
                    continue;
                // Units without a BoundingBox are tested as points with radius 0.
                if (area.Contains(u.Position.Coordinate, (bb == null) ? 0 : bb.Radius))
                {
                    if (caster.Core.SkillManager.Parser.CallFunction<bool>(cond, rt, new object[] { caster, u }))
                        units.Add(u);
                }
            }

            // The list is trimmed only when it is over the limit. Example: five matches with limit
            // 3 are sorted (if a sort function exists) and the last two dropped, while three or
            // fewer matches keep the finder's order unsorted.
            if (units.Count > limit)
            {
                if (sortFunction != null)
                    units.Sort((x, y) => caster.Core.SkillManager.Parser.CallFunction<int>(sortFunction, rt, new object[] { x, y }));
                units.RemoveRange(limit, units.Count - limit);
            }

            // The iterate function is skipped when the result is empty.
            if (units.Count != 0 && iterate != null)
                caster.Core.SkillManager.Parser.CallFunction<object>(iterate, rt, new object[] { units });

            values = units.ToArray();
        }

        public object Value { get { return values; } }
    }
}
