/*
 * Builds a RingArea from a center point and inner and outer radii. Init requires exactly three
 * arguments. Execute evaluates them in that order and replaces area with a new RingArea, which
 * Value returns.
 */
using core.area;
using core.script;
using core.script.expression;

namespace core.script.function
{
    /// <summary>
    /// 创建环形区域
    /// </summary>
    [Document(Name = "CreateRingArea", Prototype = "CreateRingArea(var $center, var $innerRadius, var $outerRadius)",
        Description = "创建环形区域", Return = "区域对象", Parameters = "center: 圆心，innerRadius: 内半径, outerRadius: 外半径",
        Example = "CreateRingArea(GetUnitPos($caster), 20, 40)")]
    public class CreateRingArea : IFunction
    {
        /// <summary>
        /// Public, and read back through Value; null until the first Execute.
        /// </summary>
        public IArea area = null;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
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
            float innerRadius;
            rt.GetParam(parameters[1], out innerRadius);
            float outerRadius;
            rt.GetParam(parameters[2], out outerRadius);

            // The radii are passed as read with no ordering check, e.g. (pos, 20, 40) gives inner
            // 20 and outer 40.
            area = new RingArea(center, innerRadius, outerRadius);
        }

        public object Value
        {
            get { return area; }
        }
    }
}
