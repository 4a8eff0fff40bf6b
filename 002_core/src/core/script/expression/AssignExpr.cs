using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 赋值表达式 
    /// </summary>
    public class AssignExpr : IExpression, IStatement
    {
        // 左边
        IExpression variable;
        // 右边
        IExpression value;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="variable">左边</param>
        /// <param name="value">右边</param>
        public AssignExpr(IExpression variable, IExpression value)
        {
            this.variable = variable;
            this.value = value;
        }

        /// <summary>
        /// 返回左边的值
        /// </summary>
        public object Value
        {
            // Reading this after Execute yields the value that was just assigned.
            get { return variable.Value; }   
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
            // 执行表达式
            variable.Execute(rt); 
            // Both sides run before the store, so the left side's target is resolved first and the
            // right side's value is taken after it; the left side must implement ILValueExpr.
            value.Execute(rt);
            // 赋值
            (variable as ILValueExpr).Value = value.Value;
        }
    }
}
