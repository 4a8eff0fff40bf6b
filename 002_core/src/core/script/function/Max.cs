/*
 * Script function that returns the largest of one or more numeric arguments. Init rejects an empty
 * argument list; Execute reads each argument as a double and keeps a running maximum for Value.
 */
using System;
using core.script.expression;

namespace core.script.function
{
    [Document(
        Name = "Max",
        Prototype = "Max(var $num1, var $num2, ...)",
        Description = "获得多个数字的最大值",
        Return = "最大值",
        Parameters = "需要计算的数字，可以多个",
        Example = "Max(1, 2)")]
    public class Max : IFunction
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
            // Double.MinValue is the most negative double, so any real argument replaces it:
            // Max(3, 7, 5) goes 3, then 7, then stays 7.
            result = Double.MinValue;
            double arg;
            foreach (IExpression e in parameters)
            {
                rt.GetParam(e, out arg);
                // A NaN argument never compares greater, so it is passed over.
                if (arg > result)
                {
                    result = arg;
                }
            }
        }

        private double result = Double.MinValue;

        #endregion
    }
}
