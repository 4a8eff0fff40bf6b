using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// Singleton expression whose Value is null and whose Execute does nothing. Use Instance,
    /// because the constructor is private.
    /// </summary>
    public class NullExpr : IExpression, IStatement
    {
        public static readonly NullExpr Instance = new NullExpr();

        private NullExpr() { }

        public object Value
        {
            get { return null; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
