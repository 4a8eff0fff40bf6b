/*
 * Script function that returns the smallest of one or more numeric arguments. Init rejects an
 * empty argument list; Execute reads each argument as a double and keeps a running minimum for
 * Value.
 */
using core.script.expression;

namespace core.script.function
{
    [Document(
        Name = "Min",
        Prototype = "Min(var $num1, var $num2, ...)",
        Description = "获得多个数字的最小值",
        Return = "最小值",
        Parameters = "需要计算的数字，可以多个",
        Example = "Min(1, 2, 3, 4)")]
    public class Min : IFunction
    {
        private IExpression[] parameters;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length == 0)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            // Starting from double.MaxValue lets the first real argument always win: Min(4, 1, 3)
            // goes 4, then 1, then stays 1.
            result = double.MaxValue;
            double arg;
            foreach (IExpression e in parameters)
            {
                rt.GetParam(e, out arg);
                // A NaN argument never compares smaller, so it is passed over.
                if (arg < result)
                {
                    result = arg;
                }
            }
        }
        private double result = double.MaxValue;
        #endregion
    }
}
