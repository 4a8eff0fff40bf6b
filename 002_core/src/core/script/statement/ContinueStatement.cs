/*
 * Raises the runtime's Continue flag; unlike Break, FunctionStatement leaves it set.
 */
using core.script;

namespace core.script.statement
{
    public class ContinueStatement : IStatement
    {
        #region IStatement Members

        public void Execute(Runtime rt)
        {
            rt.Continue = true;
        }

        #endregion
    }
}
