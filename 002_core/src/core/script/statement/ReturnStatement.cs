using core.script.expression;

namespace core.script.statement
{
    /** 返回语句
     */
    public class ReturnStatement : IStatement
    {
        private IExpression result;

        public ReturnStatement(IExpression result)
        {
            this.result = result;
        }

        public void Execute(Runtime rt)
        {
            if (result != null)
            {
                result.Execute(rt);
                rt.ReturnValue = result.Value;
            }
            else
            {
                rt.ReturnValue = null;
            }
            // Break and Return are set so that enclosing loops stop after a return and the function
            // is left; a missing result expression yields a null return value.
            rt.Break = true;
            rt.Return = true;
        }
    }
}
