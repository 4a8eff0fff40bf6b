using System.Linq;
using core.script.statement;
using core.script.function;
using System.Collections;
using System.Collections.Generic;

namespace core.script.expression
{
    /// <summary>
    /// Represents table[key] in a script as an assignable expression. When the table expression
    /// yields a function, Execute calls it with the key as its only argument; otherwise Execute
    /// evaluates the key. Value then looks the key up in the resulting dictionary and picks an
    /// overload by Parameters length when the entry is an arity map. Assigning null removes the
    /// key, assigning onto a stored ILValueExpr writes through it, and any other assignment
    /// replaces the entry.
    /// </summary>
    public class TableVarExpr : IExpression, IStatement, ILValueExpr
    {
        IExpression table;

        IExpression key;

        public IExpression[] Parameters { get; set; }

        public TableVarExpr(IExpression table, IExpression key)
        {
            this.table = table;
            this.key = key;
        }

        public object Value
        {
            get
            {
                if (table == null)
                {
                    return null;
                }
                object t = table.Value;
                // When the table expression yields a function, that function's result is returned
                // instead of a lookup, because the key was passed to it as its argument.
                if (t is IFunction)
                {
                    return (t as IFunction).Value;
                }
                if (t is TableExpr)
                {
                    t = (t as TableExpr).Value;
                }
                if (t is IDictionary)
                {
                    var v = (t as IDictionary)[key.Value];
                    if (v is Dictionary<int, IFunction>)
                    {
                        // A single overload is returned whatever the argument count. Otherwise the
                        // entry is chosen by Parameters length; for example, two parameters select
                        // key 2.
                        if ((v as Dictionary<int, IFunction>).Count == 1)
                        {
                            return (v as Dictionary<int, IFunction>).First().Value;
                        }
                        int length = Parameters.Length;
                        v = (v as Dictionary<int, IFunction>)[length];
                    }
                    return v;
                }
                return null;
            }
            set
            {
                // Assigning null deletes the key from the table's current dictionary rather than
                // storing null.
                if (value == null)
                {
                    (table.Value as IDictionary).Remove(key.Value);
                }
                else if ((table.Value as IDictionary)[key.Value] is ILValueExpr)
                {
                    // A stored ILValueExpr such as a FieldWrapper receives the value, so the
                    // assignment changes the wrapped target rather than replacing the table entry.
                    ILValueExpr lve = (table.Value as IDictionary)[key.Value] as ILValueExpr;
                    lve.Value = value;
                }
                else
                {
                    (table.Value as IDictionary)[key.Value] = value;
                }
            }
        }

        public void Execute(Runtime rt)
        {
            table.Execute(rt);
            // In the function case the key becomes the call's only argument and the call runs now,
            // so Value can return its result.
            if (table.Value is IFunction)
            {
                // 初始化函数
                (table.Value as IFunction).Init(new IExpression[] { key });
                // 执行
                (table.Value as IFunction).Execute(rt);
            }
            else
            {
                key.Execute(rt);
            }
        }
    }
}
