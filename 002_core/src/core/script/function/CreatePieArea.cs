/*
 * Script function CreatePieArea evaluates four arguments (center, radius, angle and direction) and
 * builds a PieArea that is returned through Value.
 */
using core.script.expression;
using static GameCore.CGeometry2D;
using core.area;
using core.unit;
using GameCore;

namespace core.script.function
{
    [Document(Name = "CreatePieArea", Prototype = "CreatePieArea(var $center, var $radius, var $angle, var $dir)", Description = "创建扇形区域", Return = "区域对象", Parameters = "center: 圆心，radius: 半径，angle: 角度范围，dir: 方向", Example = "CreatePieArea(GetUnitPos($caster), 20, 120, GetUnitDirection($caster))")]
    public class CreatePieArea : IFunction
    {
        public IArea area;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 4)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // 获取参数，创建区域
            FloatVector3 center;
            rt.GetParam<FloatVector3>(parameters[0], out center);
            double radius;
            rt.GetParam<double>(parameters[1], out radius);
            double angle;
            rt.GetParam<double>(parameters[2], out angle);
            double dir;
            rt.GetParam<double>(parameters[3], out dir);
            // Radius and angle are narrowed to float while direction is truncated to int, so a
            // direction of 45.9 becomes 45; the area is rebuilt on each Execute and Value is null
            // until the first run.
            area = new PieArea(center, (float)radius, (float)angle, (int)dir);
        }

        public object Value
        {
            get { return area; }
        }
    }
}
