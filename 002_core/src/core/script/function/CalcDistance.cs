/*
 * Script function that measures the distance between two positions. Execute reads both arguments
 * as FloatVector3 and stores the result of the 2D geometry helper. Value returns that result, and
 * is 0 before the first Execute.
 */
using core.script.statement;
using core.script.expression;

namespace core.script.function
{
    [Document(Name = "CalcDistance",
        Prototype = "CalcDistance(var $pos1, var $pos2)",
        Description = "计算两坐标点之间的距离",
        Return = "距离数值",
        Parameters = "pos1：位置1，pos2：位置2",
        Example = "CalcDistance(GetUnitPos($caster), GetUnitPos($target))")]
    public class CalcDistance : IFunction, IExpression, IStatement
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
            FloatVector3 pos1;
            rt.GetParam<FloatVector3>(parameters[0], out pos1);

            FloatVector3 pos2;
            rt.GetParam<FloatVector3>(parameters[1], out pos2);

            // The distance is computed by CGeometry2D.Distance and kept until the next Execute.
            distance = GameCore.CGeometry2D.Distance(pos1, pos2);
        }
    }
}
