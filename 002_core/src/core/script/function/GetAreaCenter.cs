/*
 * Script function that reads the center point of the area given as its single argument. Init
 * stores the one argument expression, Execute resolves it through the runtime and copies the
 * area's Center, and Value returns the last stored point.
 */
using core.script.expression;

namespace core.script.function
{
    [Document(
        Name = "GetAreaCenter",
        Prototype = "GetAreaCenter(var $carea)",
        Description = "获得作用区域的中心点坐标",
        Return = "位置信息FloatVector3",
        Parameters = "area：作用区域",
        Example = "GetAreaCenter($lastArea)")]
    public class GetAreaCenter : IFunction
    {
        private FloatVector3 center;
        private IExpression[] parameters;

        #region IFunction 成员

        public object Value
        {
            get 
            {
                return center;
            }
        }

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            core.area.IArea area;
            rt.GetParam(parameters[0], out area);

            // A null area leaves center unchanged, so Value keeps the point from the previous run,
            // or the field's default if no run succeeded.
            if (area != null)
            {
                center = area.Center;
            }
        }

        #endregion
    }
}
