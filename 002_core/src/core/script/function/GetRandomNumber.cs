/*
 * Script function that draws an integer in [min, max) from the core's shared Random. Init expects
 * exactly two argument expressions; Execute reads both as doubles, orders them, truncates them to
 * int and stores the draw as a double for Value.
 */
using System;
using GameCore;


namespace core.script.function
{
    [Document(
        Name = "GetRandomNumber",
        Prototype = "GetRandomNumber(var $min, var $max)",
        Description = "获得随机数",
        Return = "大于或等于min，并小于max的数字，即取值范围是[min, max)",
        Parameters = "min：最小值（含），max：最大值（不含）",
        Example = "GetRandomNumber(0, 100)")]
    public class GetRandomNumber : IFunction
    {
        private double result = 0;
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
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
            double min, max;
            rt.GetParam(parameters[0], out min);
            rt.GetParam(parameters[1], out max);
            // The swap lets callers pass the bounds in either order, and truncation cannot reverse
            // them afterwards, so Random.Next never gets a minValue above maxValue.
            if (min > max)
            {
                double tmp = min;
                min = max;
                max = tmp;
            }
            
            Random rd = CSingletonCore.Instance().Core.rd;
             
            // The casts truncate toward zero: bounds 2.7 and 10.9 become Next(2, 10), giving 2 to
            // 9; equal bounds return that bound.
            int ret = rd.Next((int)min, (int)max);
           
            result = ret;
        }

        public object Value
        {
            get { return result; }
        }

        #endregion
    }   
}
