/*
 * Script function Print: Init accepts any non-empty parameter list, and Execute evaluates every
 * parameter after the first through the Runtime, in order. Value is always null.
 */
using core.script.expression;
using System.Collections.Generic;
using System.Linq;

namespace core.script.function
{
    public class Print : IFunction
    {
        IExpression[] exprs;

        public bool Init(IExpression[] parameters)
        {
            exprs = parameters;
            return exprs.Length > 0;
        }

        public void Execute(Runtime rt)
        {
            List<object> values = new List<object>();
            foreach (IExpression expr in exprs.Skip(1))
            {
                object param;
                rt.GetParam(expr, out param);
                values.Add(param);
            }
        }

        public object Value
        {
            get { return null; }
        }
    }
}
