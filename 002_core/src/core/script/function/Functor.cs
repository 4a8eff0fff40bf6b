/*
 * Lets a script call a function that is only known at run time: an expression is evaluated to an
 * IFunction, which is then initialised with the call's arguments and executed. Init only stores
 * the arguments, and Execute does the resolving. Value forwards to the function resolved by the
 * latest Execute, so Value is read after Execute.
 */
using System;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    public class Functor : IFunction
    {
        private IExpression functorExpr;
        private IFunction functor;
        private IExpression[] parameters;

        public Functor()
        {
            throw new Exception("Cannot use this directly!");
        }

        public Functor(IExpression expr)
        {
            functorExpr = expr;
        }

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return functor.Value; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // These two expression kinds get the arguments assigned before they run. Any other
            // expression is executed without them.
            if (functorExpr is DelayFunctionFinder)
                (functorExpr as DelayFunctionFinder).Parameters = parameters;
            else if (functorExpr is TableVarExpr)
                (functorExpr as TableVarExpr).Parameters = parameters;

            functorExpr.Execute(rt);
            functor = functorExpr.Value as IFunction;
            functor.Init(parameters);
            functor.Execute(rt);
        }
        #endregion
    }
}
