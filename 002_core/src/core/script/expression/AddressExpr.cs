/*
 * Pass-through expression: Execute runs the wrapped expression, and Value returns that
 * expression's value unchanged.
 */
using core.script.statement;

namespace core.script.expression
{
    public class AddressExpr : IExpression
    {
        private IExpression expr;

        public AddressExpr(IExpression expr)
        {
            this.expr = expr;
        }

        public object Value
        {
            get { return expr.Value; }
        }

        public void Execute(Runtime rt)
        {
            expr.Execute(rt);
        }
    }
}
