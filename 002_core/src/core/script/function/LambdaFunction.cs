/*
 * Runs a script closure as an undoable function whose Undo does nothing. The four-argument
 * constructor fixes captured variables, parameter names and body; Init binds the call's argument
 * expressions; CapturedValue must be set, one value per captured variable by index, before Do. Do
 * evaluates arguments, opens a scope holding captured values and parameters, runs the body, takes
 * the runtime's ReturnValue as the result and closes the scope.
 */
using System;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    public class LambdaFunction : UndoableFunction
    {
        private TableExpr table;
        public VarStatement[] CapturedVars { get; private set; }
        private VarExpr[] paramNames;
        private IExpression[] paramValues;
        private IStatement stmt;
        private object result;
        public object[] CapturedValue { get; set; }

        /// <summary>
        /// The parameterless constructor throws, so every instance has to come from the
        /// four-argument constructor or from Clone.
        /// </summary>
        public LambdaFunction()
        {
            throw new Exception("Cannot use this directly!");
        }

        public LambdaFunction(TableExpr table, VarStatement[] capturedVars, VarExpr[] paramNames, IStatement stmt)
        {
            this.table = table;
            CapturedVars = capturedVars;
            this.paramNames = paramNames;
            this.stmt = stmt;
        }

        public override void Do(Runtime rt)
        {
            // Arguments are read in the caller's scope before the new scope is entered.
            object[] args = new object[paramNames.Length];
            for (int i = 0; i < paramNames.Length; ++i)
            {
                paramValues[i].Execute(rt);
                args[i] = paramValues[i].Value;
            }

            rt.EnterScope();

            //加入被捕获的变量
            for (int i = 0; i < CapturedVars.Length; ++i)
            {
                // Captured values are matched to CapturedVars by index; when AddVar reports
                // success the variable's Depth is set to 0.
                if (rt.AddVar(CapturedVars[i].Variable, CapturedValue[i]))
                {
                    CapturedVars[i].Variable.Depth = 0;
                }
            }

            //加入参数
            for (int i = 0; i < paramNames.Length; ++i)
            {
                paramNames[i].Execute(rt);
                rt.AddVar(paramNames[i], args[i]);
            }

            stmt.Execute(rt);
            // Clearing Break and Return stops a return inside the body from ending the caller's
            // statements too.
            rt.Break = false;
            rt.Return = false;
            result = rt.ReturnValue;
            rt.LeaveScope();
        }

        public override void Undo(Runtime rt)
        {
        }

        public override bool Init(IExpression[] parameters)
        {
            // With no declared parameters any argument count passes, but Do evaluates only
            // paramNames.Length of them, so extra arguments never run; otherwise the counts must
            // match exactly.
            if (paramNames.Length > 0 && parameters.Length != paramNames.Length)
            {
                return false;
            }
            paramValues = parameters;
            return true;
        }

        public override object Value
        {
            get { return result; }
        }

        public override object Clone()
        {
            // The clone shares the captured variables, names, body, bound arguments and
            // CapturedValue array with this instance.
            return new LambdaFunction(table, CapturedVars, paramNames, stmt) 
            { 
                paramValues = paramValues, 
                result = result, 
                CapturedValue = CapturedValue
            };
        }
    }
}
