/*
 * Script function CreateCircleArea builds a CircleArea from a center point and radius evaluated at
 * Execute time and exposes it as Value for later script calls.
 */
using core.script.expression;
using static GameCore.CGeometry2D;
using core.area;

namespace core.script.function
{
    [Document(Name = "CreateCircleArea", Prototype = "CreateCircleArea(var $center, var $radius)", Description = "创建圆形区域", Return = "区域对象", Parameters = "center: 圆心，radius: 半径", Example = "CreateCircleArea(GetUnitPos($caster), 20)")]
    public class CreateCircleArea : IFunction
    {
        public FloatVector3 center;
        public double radius;

        private IExpression[] parameters;
        public IArea area;

        public bool Init(IExpression[] parameters)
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
            // 获取参数
            rt.GetParam<FloatVector3>(parameters[0], out center);
            rt.GetParam<double>(parameters[1], out radius);
            // The double radius is narrowed to float; a new area is built on every Execute, so
            // Value returns the latest one and is null before the first run.
            area = new CircleArea(center, (float)radius);
        }

        public object Value
        {
            get { return area; }
        }
    }
}
