/*
 * Gives a script access to its enclosing table. Value returns that TableExpr's Hashtable as of the
 * table's last Execute, and Execute itself does nothing.
 */
using core.script.statement;

namespace core.script.expression
{
    public class ThisExpr : IExpression, IStatement
    {

        TableExpr table;

        public ThisExpr(TableExpr table)
        {
            this.table = table;
        }

        public object Value
        {
            get { return table.Value; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
