// Stand-in for uLua's LuaInterface.LuaFunction: a Lua function as C# holds it, called with Call(params object[])
// and answering the Lua results as object[]. It is a delegate type so that NLua (which runs the Lua) hands a Lua
// function passed to a C# parameter of this type over as one (LuaScriptMgr registers it with NLua, and does the
// same for object parameters); a host can also make one from a C# lambda to stand for a Lua callback.
using System.Collections.Generic;

namespace LuaInterface
{
    public delegate object[] LuaFunction(params object[] args);

    // The bridge NLua builds a LuaFunction on: calls the NLua function with the arguments and turns Lua functions in
    // the results into LuaFunctions.
    public sealed class LuaFunctionDelegate : NLua.Method.LuaDelegate
    {
        public object[] CallFunction(params object[] args)
        {
            return Wrap(Function.Call(Unwrap(args ?? new object[0])));
        }

        internal static LuaFunction Create(NLua.LuaFunction function)
        {
            if (function == null)
                return null;
            LuaFunctionDelegate d = new LuaFunctionDelegate();
            d.Function = function;
            return d.CallFunction;
        }

        // LuaFunctions made from Lua functions go back to Lua as the functions themselves.
        internal static object[] Unwrap(object[] args)
        {
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                LuaFunction f = args[i] as LuaFunction;
                LuaFunctionDelegate d = f == null ? null : f.Target as LuaFunctionDelegate;
                result[i] = d != null ? d.Function : args[i];
            }
            return result;
        }

        internal static object[] Wrap(object[] values)
        {
            if (values == null)
                return null;
            for (int i = 0; i < values.Length; i++)
            {
                NLua.LuaFunction f = values[i] as NLua.LuaFunction;
                if (f != null)
                    values[i] = Create(f);
            }
            return values;
        }
    }
}

public static class LuaFunctionExtensions
{
    // uLua's LuaFunction.Call.
    public static object[] Call(this LuaInterface.LuaFunction function, params object[] args)
    {
        return function(args ?? new object[0]);
    }
}
