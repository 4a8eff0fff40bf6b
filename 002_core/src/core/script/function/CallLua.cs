/*
 * Script function that calls a function by name, preferring Lua. The first argument is the name.
 * If the core has a Lua function of that name, the remaining arguments are evaluated and passed to
 * it, and its first return value becomes Value. Otherwise the script parser is asked for a
 * function of that name taking the remaining arguments, which is then initialised, run and read.
 */
using System.Linq;
using core.script.statement;
using core.script.expression;
using System.Collections.Generic;
using GameCore;

namespace core.script.function
{
    [Document(Name = "CallLua",
        Prototype = "CallLua(var $functionName, ...)",
        Description = "调用Lua脚本",
        Return = "Lua返回结果",
        Parameters = "functionName: Lua脚本函数名，...：参数",
        Example = "CallLua(\"LuaAttack\", $caster, $target, $damage, $type, $present, $result)")]
    public class CallLua : IFunction, IExpression, IStatement
    {
        IExpression[] exprs;
        private object result;

        public CallLua()
        {
        }

        public bool Init(IExpression[] parameters)
        {
            this.exprs = parameters;
            // At least the name argument is required, so an empty list fails Init.
            return exprs.Length > 0;
        }

        public void Execute(Runtime rt)
        {
            string luaFunName;
            rt.GetParam<string>(exprs[0], out luaFunName);

            // Reset so that a missing function or an empty Lua return leaves Value null.
            result = null;

            CCore core = CSingletonCore.Instance().Core;
            if (core.IsLuaFunctionExists(luaFunName))
            {
                List<object> results = new List<object>();
                foreach (var expr in exprs.Skip(1))
                {
                    object value;
                    rt.GetParam<object>(expr, out value);
                    results.Add(value);
                }
                var vs = core.CallLuaFunction(luaFunName, results.ToArray());
                if (vs != null && vs.Length > 0)
                {
                    result = vs[0];
                }
            }
            else
            {
                // The arity is the argument count minus the name; for example, CallLua("f", a, b)
                // looks for f with 2 parameters.
                IFunction func = rt.Parser.GetFunction(luaFunName, exprs.Length-1);
                if (func != null)
                {
                    func.Init(exprs.Skip(1).ToArray());
                    func.Execute(rt);
                    // Some functions throw when Value is read. That exception is swallowed and
                    // Value stays null.
                    try
                    {
                        result = func.Value;
                    }
                    catch
                    {
                    }
                }
            }
        }

        public object Value
        {
            get { return result; }
        }
    }
}
