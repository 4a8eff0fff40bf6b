/*
 * Declares a script variable and evaluates its initializer only when the runtime accepts the
 * declaration.
 */
namespace core.script.statement
{
    using core.script;
    using core.script.expression;

    public class VarStatement : IStatement
    {
        IExpression value;

        public VarExpr Variable;

        public VarStatement(VarExpr variable, IExpression value)
        {
            this.Variable = variable;
            this.value = value;
        }

        #region IStatement Members

        public void Execute(Runtime rt)
        {
            Variable.Execute(rt);
            // AddVar first stores null in the slot. A global already holding a non-null value is
            // skipped, and its initializer is not run at all.
            if (rt.AddVar(Variable))
            {
                // Resets the lookup depth so that the assignment below targets the current frame.
                Variable.Depth = 0;
                value.Execute(rt);
                Variable.Value = value.Value;
            }
        }

        #endregion
    }
}
