/*
 * Script function that measures the gap between two units' bounding circles. Execute starts from
 * the distance between their position coordinates and subtracts each unit's bounding box radius
 * when it has one. Negative gaps are clamped to 0. Value returns that gap, or -1 when either unit
 * is null.
 */
using core.script.statement;
using core.script.expression;
using GameCore;
using core.unit;

namespace core.script.function
{
    [Document(Name = "CalcUnitDistance",
        Prototype = "CalcUnitDistance(var $unit1, var $unit2)",
        Description = "计算两Unit之间的距离，即中心点距离减去两个包围盒半径，如果有重叠，距离算作0",
        Return = "距离数值",
        Parameters = "unit1: 单位1，unit2: 单位2",
        Example = "CalcUnitDistance($caster, $target)")]
    public class CalcUnitDistance : IFunction, IExpression, IStatement
    {
        IExpression[] parameters;
        double distance;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return distance; }
        }

        public void Execute(Runtime rt)
        {
            // -1 marks a missing unit, because a computed result is never negative after the
            // clamp.
            distance = -1;
            CUnit unit1;
            rt.GetParam<CUnit>(parameters[0], out unit1);

            CUnit unit2;
            rt.GetParam<CUnit>(parameters[1], out unit2);

            if (unit1 == null || unit2 == null)
            {
                return;
            }

            distance = GameCore.CGeometry2D.Distance(unit1.Position.Coordinate, unit2.Position.Coordinate);

            BoundingBox bb1 = unit1.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            BoundingBox bb2 = unit2.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            if (bb1 != null)
            {
                distance -= bb1.Radius;
            }
            if (bb2 != null)
            {
                distance -= bb2.Radius;
            }
            // Overlapping units report 0; for example, centres 3 apart with radii 2 and 2 give -1,
            // which is clamped to 0.
            if (distance < 0)
            {
                distance = 0;
            }
        }
    }
}
