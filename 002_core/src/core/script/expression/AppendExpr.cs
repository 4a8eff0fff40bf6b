/*
 * Runtime form of array += expr: Execute fetches the array operand as a List<object> through
 * rt.GetParam, evaluates the right side the same way and appends it, and Value then returns that
 * list.
 */
using System.Collections.Generic;
using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 数组扩充表达式 array += expr.
    /// </summary>
    public class AppendExpr : IExpression
    {
        private IExpression array;
        private IExpression expr;
        private List<object> value = new List<object>();

        public AppendExpr(IExpression array, IExpression expr)
        {
            this.array = array;
            this.expr = expr;
        }

        public object Value
        {
            get { return value; }
        }

        public void Execute(Runtime rt)
        {
            // value is replaced by whatever list the array operand yields, so the append goes into
            // that list, not the one created with this object.
            rt.GetParam(array, out value);
            object temp;
            rt.GetParam(expr, out temp);
            value.Add(temp);
        }
    }
}
