using core.script.statement;
using core.script.function;

namespace core.script.expression
{
    /// <summary>
    /// 代表函数调用的表达式
    /// </summary>
    public class FunctorExpr : IExpression, IStatement
    {
        /// <summary>
        /// 函数
        /// </summary>
        IFunction functor;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="functor">传入函数</param>
        public FunctorExpr(IFunction functor) {
            // Wraps an already resolved function so it can be passed around as a value.
            this.functor = functor;
        }

        /// <summary>
        /// 返回函数
        /// </summary>
        public object Value
        {
            // Yields the function object itself, not its result; calling it is left to the caller.
            get { return functor; }   
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
        }
    }
}
