using System.Collections.Generic;
using core.script.expression;
using System.Collections;

namespace core.script.statement
{
    /** 遍历循环语句
     */
    public class ForeachStatement : IStatement
    {
        private VarExpr variable = null;
        private IStatement stmt = null;
        private IExpression expr = null;
        
        public ForeachStatement(VarExpr variable, IExpression expr, IStatement stmt)
        {
            this.variable = variable;
            this.expr = expr;
            this.stmt = stmt;
        }

        public void Execute(Runtime rt)
        {
            IEnumerable enumer;
            // The collection is evaluated once before the loop; changes made by the body to the
            // source expression do not re-enumerate it.
            rt.GetParam<IEnumerable>(expr, out enumer);
            variable.Execute(rt);
            foreach (object value in enumer)
            {
                rt.AddVar(variable, value);
                stmt.Execute(rt);
                if (rt.Break)
                {
                    break;
                }
                else if (rt.Continue)
                {
                    // Continue is cleared here so the next iteration runs normally, while Break
                    // ends the loop.
                    rt.Continue = false;
                }
            }
            // Both flags are cleared on exit so an enclosing loop does not see this loop's break
            // or continue; a return keeps Break so it leaves the enclosing loops too.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
