/*
 * Indexing expression array[index] that can be read or assigned: Execute evaluates both operands,
 * then Value reads or writes the List<object> element at the index converted with Convert.ToInt32.
 */
using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 用于表示数组取值表达式 array[index].
    /// </summary>
    public class ArrayVarExpr : IExpression, ILValueExpr
    {
        /// <summary>
        /// 表示从中取值的数组.
        /// </summary>
        private IExpression array;

        /// <summary>
        /// 表示取值的位置.
        /// </summary>
        private IExpression index;

        public ArrayVarExpr(IExpression array, IExpression index)
        {
            this.array = array;
            this.index = index;
        }

        public object Value
        {
            get 
            {
                // Convert.ToInt32 rounds a fractional index to the nearest even integer, so 2.5
                // reads element 2. A value that is not a List<object> makes the cast null and
                // throws NullReferenceException, and an index past the end throws
                // ArgumentOutOfRangeException.
                return (array.Value as System.Collections.Generic.List<object>)[System.Convert.ToInt32(index.Value)];
            }
            set 
            {
                (array.Value as System.Collections.Generic.List<object>)[System.Convert.ToInt32(index.Value)] = value;
            }
        }

        /// <summary>
        /// Only the operands are evaluated here; read or assign Value after this call so it uses
        /// their current results.
        /// </summary>
        public void Execute(Runtime rt)
        {
            array.Execute(rt);
            index.Execute(rt);
        }
    }
}
