using core.script.statement;
using core.script.function;
using System.Collections.Generic;

namespace core.script.expression
{
    /// <summary>
    /// Holds a script table as key expressions mapped to unevaluated entries and materialises it
    /// into a Hashtable on Execute. Each entry is a FieldWrapper, another expression, or a
    /// Dictionary from parameter count to function expression. Execute evaluates every key, then
    /// stores the wrapper itself, the expression's value, or a new Dictionary from arity to
    /// IFunction. Value returns that Hashtable, so it reflects only the latest Execute.
    /// </summary>
    public class TableExpr : IExpression, IStatement
    {
        /// <summary>
        /// 当前的值
        /// </summary>
        System.Collections.Hashtable values = new System.Collections.Hashtable();

        /// <summary>
        /// 保存表达式表格
        /// </summary>
        Dictionary<IExpression, object> table = new Dictionary<IExpression, object>();

        public TableExpr()
        {
        }

        /// <summary>
        /// 获取值，返回的值是执行了Execute之后的
        /// </summary>
        public virtual object Value
        {
            get { return values; }
        }

        public bool ContainsKey(IExpression key)
        {
            return table.ContainsKey(key);
        }

        public bool TryGetValue(IExpression key, out object value)
        {
            return table.TryGetValue(key, out value);
        }

        /// <summary>
        /// 索引，这个只能在脚本加载的时候加索引
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual object this[IExpression key]
        {
            get { return table[key]; }
            set { table[key] = value; }
        }

        /// <summary>
        /// 执行表中的所有表达式，并保存结果
        /// </summary>
        /// <param name="rt"></param>
        public virtual void Execute(Runtime rt)
        {
            // Rebuilding from empty keeps entries from an earlier run from lingering. The stored
            // keys are evaluated key values, not the key expressions.
            values.Clear();

            foreach (var kv in table)
            {
                // Each key is executed before use, so its Value is current when it becomes the
                // Hashtable key.
                kv.Key.Execute(rt);

                // The FieldWrapper itself is stored, not its current value, so later reads and
                // writes through it reach the live field.
                if (kv.Value is FieldWrapper)
                {
                    // 字段值封装类
                    values[kv.Key.Value] = kv.Value;
                }
                else if (kv.Value is IExpression)
                {
                    // 表达式
                    (kv.Value as IExpression).Execute(rt);
                    values[kv.Key.Value] = (kv.Value as IExpression).Value;
                }
                else
                {
                    // 方法体
                    values[kv.Key.Value] = new Dictionary<int, IFunction>();
                    // Any other entry is treated as a per-arity overload map; for example, {1:
                    // f(a), 2: f(a, b)} becomes {1: IFunction, 2: IFunction} under the same key.
                    Dictionary<int, IExpression> dic = kv.Value as Dictionary<int, IExpression>;
                    foreach (var v in dic)
                    {
                        v.Value.Execute(rt);
                        (values[kv.Key.Value] as Dictionary<int, IFunction>)[v.Key] = v.Value.Value as IFunction;
                    }
                }
            }
        }   
    }
}
