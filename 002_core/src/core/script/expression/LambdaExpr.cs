/*
 * Builds an anonymous script function and snapshots the captured variables into it each time it
 * executes. Execute runs every capture declaration, copies each variable's value into an array in
 * declaration order, and hands that array to the function. Value returns function.Clone() rather
 * than the shared instance.
 */
using core.script.statement;
using core.script.function;

namespace core.script.expression
{
    /// <summary>
    /// 匿名函数
    /// </summary>
    public class LambdaExpr : IExpression, IStatement
    {
        LambdaFunction function;

        public VarStatement[] CapturedVars { get; private set; }

        public VarExpr[] ParamsterNames { get; private set; }

        public LambdaExpr(TableExpr table, VarStatement[] capturedVars, VarExpr[] paramNames, IStatement stmt)
        {
            CapturedVars = capturedVars;
            ParamsterNames = paramNames;

            function = new LambdaFunction(table, capturedVars, paramNames, stmt);
        }

        public object Value
        {
            get { return function.Clone(); }
        }

        public void Execute(Runtime rt)
        {
            // The capture declarations run inside their own scope, which is left again once their
            // values have been copied out.
            rt.EnterScope();

            object[] capturedValue = new object[CapturedVars.Length];
            int index = 0;
            foreach (VarStatement vs in CapturedVars)
            {
                // 执行赋值
                vs.Execute(rt);    

                // 获得值
                capturedValue[index++] = vs.Variable.Value;
            }

            // 捕获的变量 
            function.CapturedValue = capturedValue;
            
            rt.LeaveScope();
        }
    }
   
}
