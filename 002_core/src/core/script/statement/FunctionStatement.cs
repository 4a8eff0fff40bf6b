/*
 * A script function that is a statement and an expression at once. Init binds the argument
 * expressions after checking their count, and must run before Execute because the argument arrays
 * are unset until then. Execute evaluates the arguments, opens a frame, declares the parameters as
 * locals, runs the body, then stores the runtime's ReturnValue as this expression's Value and
 * closes the frame.
 */
namespace core.script.statement
{
    using core.script;
    using core.script.expression;
    using core.script.function;

    public class FunctionStatement : IFunction, IStatement, IExpression
    {
        VarExpr[] paramNames;
        IExpression[] paramValues;
        object[] values;
        object result;

        public IStatement Statement { get; set; }

        public FunctionStatement(string name, VarExpr[] paramNames, IStatement stmt)
        {
            this.paramNames = paramNames;
            Statement = stmt;
        }

        #region IStatement Members

        public void Execute(Runtime rt)
        {
            // Arguments are evaluated before EnterScope, so Depth 0 still refers to the caller's
            // frame while they run.
            for (int i = 0; i < paramValues.Length; ++i)
            {
                paramValues[i].Execute(rt);
                values[i] = paramValues[i].Value;
            }

            rt.EnterScope();
            for (int i = 0; i < paramNames.Length; ++i)
            {
                paramNames[i].Execute(rt);
                // Parameters are declared as locals of the new frame in order, so parameter i is
                // paired with argument i.
                rt.AddVar(paramNames[i], values[i]);
            }

            Statement.Execute(rt);
            // Read before LeaveScope. A body that never returns yields whatever ReturnValue held
            // before the call.
            Value = rt.ReturnValue;
            rt.LeaveScope();
            rt.Break = false;
            rt.Return = false;
        }

        #endregion

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            // On a count mismatch the previous binding, if any, is kept and false is returned.
            if (parameters.Length != paramNames.Length)
            {
                return false;
            }
            paramValues = parameters;
            values = new object[parameters.Length];
            return true;
        }

        #endregion

        #region IExpression Members


        public object Value
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        #endregion
    }

}
