/*
 * Builds a SectorArea from a center, inner and outer radii, an angle range and a direction. Init
 * requires exactly five arguments. Execute evaluates them in argument order and replaces area with
 * a new SectorArea, which Value returns.
 */
using core.area;
using core.script.expression;
using core.script;

namespace core.script.function
{
    /// <summary>
    /// 创建扇环形区域
    /// </summary>
    [Document(Name = "CreateSectorArea", Prototype = "CreateSectorArea(var $center, var $innerRadius, var $outerRadius, var $angle, var $dir)",
        Description = "创建扇环形区域", Return = "区域对象", Parameters = "center: 圆心，innerRadius: 内半径, outerRadius: 外半径，angle: 角度范围，dir: 方向", Example = "CreateSectorArea(GetUnitPos($caster), 20, 40, 120, GetUnitDirection($caster))")]
    public class CreateSectorArea : IFunction
    {
        /// <summary>
        /// Public and null until the first Execute.
        /// </summary>
        public IArea area = null;
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            FloatVector3 center;
            rt.GetParam(parameters[0], out center);
            float outerRadius, angle;
            int direction;
            float innerRadius;
            rt.GetParam(parameters[1], out innerRadius);
            rt.GetParam(parameters[2], out outerRadius);
            rt.GetParam(parameters[3], out angle);
            // The direction is read as an int while the radii and angle are floats; for example
            // (pos, 20, 40, 120, dir) gives radii 20 and 40 with an angle range of 120 about dir.
            rt.GetParam(parameters[4], out direction);

            area = new SectorArea(center, innerRadius, outerRadius, angle, direction);
        }

        public object Value
        {
            get { return area; }
        }
    }
}
