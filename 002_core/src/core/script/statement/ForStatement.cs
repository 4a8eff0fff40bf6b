using core.script.expression;

namespace core.script.statement
{
    /** For循环语句
     */
    public class ForStatement : IStatement
    {
        private IStatement initStmt = null;
        private IExpression endExpr = null;
        private IStatement stepStmt = null;
        private IStatement stmt = null;

        public ForStatement(
            IStatement initStmt, IExpression endExpr, IStatement stepStmt,
            IStatement stmt)
        {
            this.initStmt = initStmt;
            this.endExpr = endExpr;
            this.stepStmt = stepStmt;
            this.stmt = stmt;
        }

        public void Execute(Runtime rt)
        {
            if (initStmt != null)
            {
                initStmt.Execute(rt);
            }
            bool end = true;
            // The condition is tested before the first pass, so a false condition runs the body
            // zero times.
            rt.GetParam<bool>(endExpr, out end);
            while (end)
            {
                stmt.Execute(rt);
                if (rt.Break)
                {
                    break;
                }
                else if (rt.Continue)
                {
                    // Continue is consumed here, and the step still runs before the next condition
                    // test, as in C-like for loops.
                    rt.Continue = false;
                }
                if (stepStmt != null)
                {
                    stepStmt.Execute(rt);
                }
                rt.GetParam<bool>(endExpr, out end);
            }
            // Flags are reset on exit so that a break inside this loop does not also stop an
            // enclosing loop; a return keeps Break so it leaves them too.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
