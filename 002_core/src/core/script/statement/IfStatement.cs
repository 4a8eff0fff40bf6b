/*
 * Evaluates a condition, then runs the then statement when it is true, otherwise the else
 * statement if one was given.
 */
namespace core.script.statement
{
    /// <summary>
    /// if语句
    /// </summary>
    public class IfStatement : IStatement
    {
        private expression.IExpression condition;
        private IStatement thenStatement;
        private IStatement elseStatement;

        public IfStatement() { }

        public IfStatement(expression.IExpression condition, IStatement thenStatement, IStatement elseStatement)
        {
            this.condition = condition;
            this.thenStatement = thenStatement;
            this.elseStatement = elseStatement;
        }

        public void Execute(Runtime rt)
        {
            condition.Execute(rt);
            // The condition must yield a bool: the cast throws InvalidCastException otherwise,
            // before either branch runs.
            bool cond = (bool)condition.Value;

            if (cond)
            {
                thenStatement.Execute(rt);
            }
            else
            {
                // A null else makes a false condition do nothing.
                if (elseStatement != null)
                {
                    elseStatement.Execute(rt);
                }
            }
        }
    }
}
