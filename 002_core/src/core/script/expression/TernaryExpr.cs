/*
 * Evaluates a conditional expression. Execute converts the condition to bool through the runtime,
 * evaluates only the chosen branch, and stores that branch's value in a field that Value returns
 * afterwards.
 */
using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 三目条件表达式
    /// </summary>
    public class TernaryExpr : IExpression, IStatement
    {
        // if condition表达式 
        private IExpression ifExpr;
        // then表达式
        private IExpression thenExpr;
        // else表达式
        private IExpression elseExpr;

        // 执行之后保存结果
        private object result;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ifExpr"></param>
        /// <param name="thenExpr"></param>
        /// <param name="elseExpr"></param>
        public TernaryExpr(IExpression ifExpr, IExpression thenExpr, IExpression elseExpr)
        {
            this.ifExpr = ifExpr;
            this.thenExpr = thenExpr;
            this.elseExpr = elseExpr;
        }

        /// <summary>
        /// 执行表达式
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
            bool flag;
            // Only the selected branch is evaluated, so side effects in the other branch never
            // happen; for example, a true condition runs thenExpr alone.
            rt.GetParam<bool>(ifExpr, out flag);
            if (flag)
            {
                rt.GetParam<object>(thenExpr, out result);
            }
            else
            {
                rt.GetParam<object>(elseExpr, out result);
            }
        }

        /// <summary>
        /// 执行之后的结果
        /// </summary>
        public object Value
        {
            get
            {
                // Holds the result of the last Execute, and is null before any Execute.
                return result;
            }
        }

    }
}
