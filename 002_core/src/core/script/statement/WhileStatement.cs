namespace core.script.statement
{
    /// <summary>
    /// While循环语句
    /// </summary>
    public class WhileStatement : IStatement
    {
        private expression.IExpression condition;
        private IStatement action;

        public WhileStatement(expression.IExpression condition, IStatement action)
        {
            this.condition = condition;
            this.action = action;
        }

        public void Execute(Runtime rt)
        {
            bool cond;
            // Condition is checked before the first pass, so a false start runs the body zero
            // times.
            rt.GetParam(condition, out cond);
            while (cond)
            {
                action.Execute(rt);
                if (rt.Break) break;
                // Clearing Continue lets the next pass run normally after the condition is
                // re-read.
                if (rt.Continue) rt.Continue = false;
                rt.GetParam(condition, out cond);
            }

            // Reset so break and continue affect only this loop, not its enclosing statements; a
            // return keeps Break so it leaves them too.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
