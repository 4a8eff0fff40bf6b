using System.Collections.Generic;
using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 数组(变量)表达式.
    /// 当它求值时, 将逐一对各个元素表达式进行求值, 然后构造出一个List<object>的数组示例作为值返回.
    /// </summary>
    public class ArrayExpr : IExpression
    {
        /// <summary>
        /// 构成数组的所有元素.
        /// </summary>
        private List<IExpression> array = new List<IExpression>();
        /// <summary>
        /// Replaced on every Execute. Holders of an earlier Value keep their own list.
        /// </summary>
        private List<object> values = new List<object>();

        public ArrayExpr()
        {
        }

        public void Add(IExpression expr)
        {
            array.Add(expr);
        }

        public void AddRange(IExpression[] exprs)
        {
            array.AddRange(exprs);
        }

        public object Value
        {
            get { return values; }
        }

        /// <summary>
        /// Elements are evaluated in order. A new list keeps values from earlier runs out of
        /// the result.
        /// </summary>
        public void Execute(Runtime rt)
        {
            List<object> result = new List<object>();
            foreach (IExpression expr in array)
            {
                object temp;
                rt.GetParam(expr, out temp);
                result.Add(temp);
            }
            values = result;
        }
    }
}
