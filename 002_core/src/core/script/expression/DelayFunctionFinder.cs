/*
 * Resolves a script function by name only when first executed, not when parsed. Execute asks the
 * parser for the function matching the name and parameter count and caches it. Value then returns
 * that cached function, which is null before the first Execute.
 */
using core.script.statement;
using core.script.function;

namespace core.script.expression
{
    /// <summary>
    /// 延迟脚本函数查找器
    /// </summary>
    public class DelayFunctionFinder : IExpression, IStatement
    {

        ScriptParser parser;
        IFunction functor;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        public DelayFunctionFinder(string name, ScriptParser parser) {
            Name = name;
            this.parser = parser;
            this.functor = null;
        }

        /// <summary>
        /// 获取函数名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 获取和设置参数表
        /// </summary>
        public IExpression[] Parameters { get; set; }

        /// <summary>
        /// 获取函数
        /// </summary>
        public object Value
        {
            get { return functor;}
        }

        /// <summary>
        /// 执行函数查找
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
            // The lookup runs once and later executions reuse the cached function. A null result
            // is retried on the next Execute.
            if (functor == null)
            {
                // A null parameter list counts as zero arguments, so overloads are told apart by
                // arity; for example, f(a, b) looks up size 2.
                int size = (Parameters == null ? 0 : Parameters.Length);
                functor = parser.GetFunction(Name, size);
            }
        }
    }
}
