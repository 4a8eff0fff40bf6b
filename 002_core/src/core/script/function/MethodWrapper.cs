/*
 * Exposes a reflected .NET method as a script function. A wrapper is built either around a fixed
 * target object or around an expression that is evaluated on every call to supply the target.
 * Execute converts each script argument to the matching entry of paramTypes and invokes the
 * method. Primitive, decimal, string, bool and null results are returned as they are; any other
 * result is wrapped into a script table through ScriptParser.RegisterObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    public class MethodWrapper : IFunction
    {
        private object obj;
        private TableExpr table;
        private IExpression exprObj;
        private MethodInfo method;
        private IExpression[] parameters;
        private Type[] paramTypes;
        private object result;

        public MethodWrapper()
        {
            throw new Exception("Cannot use this directly!");
        }

        /// <summary>
        /// Binds a fixed instance, and obj is then the invocation target on every call.
        /// </summary>
        public MethodWrapper(object obj, MethodInfo method, Type[] paramTypes)
        {
            this.obj = obj;
            this.method = method;
            this.paramTypes = paramTypes;
        }

        /// <summary>
        /// Binds an expression whose value becomes the invocation target at each Execute.
        /// </summary>
        public MethodWrapper(TableExpr table, IExpression exprObj, MethodInfo method, Type[] paramTypes)
        {
            this.table = table;
            this.exprObj = exprObj;
            this.method = method;
            this.paramTypes = paramTypes;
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
            get { return result; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            List<object> args = new List<object>();
            // With no parameters, or an empty array, the method is invoked with an empty argument
            // array.
            if (parameters != null && parameters.Length > 0)
            {
                int index = 0;
                object arg;
                foreach (IExpression param in parameters)
                {
                    rt.GetParam(param, out arg);
                    // paramTypes is indexed by argument position, so it needs at least as many
                    // entries as the call has arguments. Convert.ChangeType adapts each script
                    // value; for example, 3.0 becomes 3 for an int parameter.
                    args.Add(Convert.ChangeType(arg, paramTypes[index++]));
                }
            }

            object target = obj;
            if (exprObj != null)
            {
                // The target is evaluated after the arguments, and again on every call, so it
                // follows the current script value.
                exprObj.Execute(rt);
                target = exprObj.Value;
            }

            object ret = method.Invoke(target, args.ToArray());
            // Null, the numeric primitives, decimal, string and bool go back to the script
            // unwrapped.
            if (ret == null || ret is sbyte || ret is byte || ret is short || ret is ushort || ret is int || ret is uint
                || ret is long || ret is ulong || ret is float || ret is double || ret is decimal || ret is string || ret is bool)
            {
                result = ret;
                return;
            }

            // Any other return value becomes a local-scope table expression, which is executed to
            // produce the script value stored in result.
            TableExpr retTable = ScriptParser.RegisterObject(null, ret, Runtime.EVarScope.Local);
            retTable.Execute(rt);
            result = retTable.Value;
        }
        #endregion
    }
}
