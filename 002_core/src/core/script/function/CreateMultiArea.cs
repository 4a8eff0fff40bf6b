/*
 * Combines any number of area arguments into one MultiArea. Init accepts every argument count,
 * including zero. Execute evaluates each argument as an IArea in order and adds it, so a call with
 * no arguments yields an empty MultiArea.
 */
using core.area;
using core.script.expression;

namespace core.script.function
{
    /// <summary>
    /// 创建组合形状
    /// </summary>
    [Document(Name = "CreateMultiArea", Prototype = "CreateMultiArea(...)", Description = "创建多重区域",
        Return = "区域对象", Parameters = "各种区域", Example = "CreateMultiArea(CreateCircleArea(GetUnitPos($caster), 20))")]
    public class CreateMultiArea : IFunction
    {
        private IExpression[] parameters;
        private MultiArea area;

        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return area; }
        }

        public void Execute(core.script.Runtime rt)
        {
            // A fresh MultiArea per Execute keeps shapes from earlier runs out of the result.
            this.area = new MultiArea();

            for (int i = 0; i < parameters.Length; ++i )
            {
                IExpression param = parameters[i];

                IArea shape;
                rt.GetParam(param, out shape);

                area.Add(shape);
            }
        }
    }
}
