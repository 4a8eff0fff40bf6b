namespace core.script.statement
{
    /// <summary>
    /// repeat循环
    /// </summary>
    public class RepeatStatement : IStatement
    {
        private IStatement action;
        private expression.IExpression condition;

        public RepeatStatement(IStatement action, expression.IExpression condition)
        {
            this.action = action;
            this.condition = condition;
        }

        public void Execute(Runtime rt)
        {
            // Body always runs at least once; the loop exits when the condition becomes true.
            bool cond = true;
            do
            {
                action.Execute(rt);
                if (rt.Break) break;
                // Continue is cleared here so the condition is still evaluated and looping goes
                // on.
                if (rt.Continue) rt.Continue = false;
                rt.GetParam(condition, out cond);
            } while (!cond);

            // Flags are reset so a break inside this loop does not also stop enclosing blocks or
            // loops; a return keeps Break so it leaves them too.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
