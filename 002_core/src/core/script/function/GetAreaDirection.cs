/*
 * Script function that reads the direction of the area given as its single argument. Init keeps
 * the one argument expression, Execute resolves the area through the runtime and copies its
 * Direction, and Value returns that float.
 */
using core.script.expression;

namespace core.script.function
{
    [Document(
        Name = "GetAreaDirection",
        Prototype = "GetAreaDirection(var $area)",
        Description = "获得作用区域的方向",
        Return = "方向float",
        Parameters = "area：作用区域",
        Example = "GetAreaDirection($lastArea)")]
    public class GetAreaDirection : IFunction
    {
        private IExpression[] parameters;
              
        private float direction;

        #region IFunction 成员

        public object Value
        {
            get 
            { 
                return direction;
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

            // When the argument resolves to null, direction is not touched, so Value repeats the
            // last direction read, or 0 if none has been.
            if (area != null)
            {
                direction = area.Direction;
            }
        }

        #endregion
    }
}
