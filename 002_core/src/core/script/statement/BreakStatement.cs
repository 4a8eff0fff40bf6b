/*
 * Raises the runtime's Break flag; FunctionStatement clears it when a call ends.
 */
using core.script;

namespace core.script.statement
{
    public class BreakStatement : IStatement
    {
        #region IStatement Members

        public void Execute(Runtime rt)
        {
            rt.Break = true;
        }

        #endregion
    }
}
