// Stand-in for uLua's LuaScriptMgr, running Lua 5.4 through the NuGet package NLua (its CLR package is loaded, so
// scripts reach C# with import). Scripts are files under {Application.persistentDataPath}/Lua, which is also Lua's
// package.path for require. Strings cross between Lua and C# as UTF-8, as uLua's do.
//   Start()            runs main.lua
//   Update()           calls the Lua global Update(deltaTime) if the scripts define it
//   ApplicationPause() calls the Lua global OnApplicationPause(paused) if defined
//   ReloadGlobalLua()  runs main.lua again
//   Destroy()          closes the Lua state
// Lua errors come out as NLua's LuaScriptException. Like uLua's, the class is in the global namespace.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using LuaInterface;
using UnityEngine;

public class LuaScriptMgr
{
    public static LuaScriptMgr Instance;

    public NLua.Lua lua;

    public LuaScriptMgr()
    {
        Instance = this;
        lua = new NLua.Lua();
        lua.State.Encoding = Encoding.UTF8;
        lua.LoadCLRPackage();
        lua.RegisterLuaDelegateType(typeof(LuaFunction), typeof(LuaFunctionDelegate));
        HandFunctionsToObjectParameters();
        lua["package.path"] = Path.Combine(Folder, "?.lua") + ";" + lua["package.path"];
    }

    private static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "Lua"); }
    }

    // NLua hands a Lua function passed to an object parameter over as its own NLua.LuaFunction; uLua hands over a
    // LuaFunction, which the callers cast to. NLua has no setting for it, so its extractor for object is wrapped.
    private void HandFunctionsToObjectParameters()
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        object translator = typeof(NLua.Lua).GetProperty("Translator", flags).GetValue(lua);
        object checker = translator.GetType().GetField("typeChecker", flags).GetValue(translator);
        IDictionary extractors = (IDictionary)checker.GetType().GetField("_extractValues", flags).GetValue(checker);
        ObjectExtractor wrapper = new ObjectExtractor();
        wrapper.m_inner = (Delegate)extractors[typeof(object)];
        Type extractValue = typeof(NLua.Lua).Assembly.GetType("NLua.Method.ExtractValue");
        extractors[typeof(object)] = Delegate.CreateDelegate(extractValue, wrapper, "Extract");
    }

    private sealed class ObjectExtractor
    {
        public Delegate m_inner;

        public object Extract(KeraLua.Lua state, int stackPos)
        {
            object value = m_inner.DynamicInvoke(state, stackPos);
            NLua.LuaFunction f = value as NLua.LuaFunction;
            return f != null ? LuaFunctionDelegate.Create(f) : value;
        }
    }

    public void Start()
    {
        DoFile("main.lua");
    }

    public void Update()
    {
        if (IsFuncExists("Update"))
            CallLuaFunction("Update", Time.deltaTime);
    }

    public void ApplicationPause(bool paused)
    {
        if (IsFuncExists("OnApplicationPause"))
            CallLuaFunction("OnApplicationPause", paused);
    }

    public void ReloadGlobalLua()
    {
        DoFile("main.lua");
    }

    public void Destroy()
    {
        if (lua != null)
        {
            lua.Dispose();
            lua = null;
        }
        if (Instance == this)
            Instance = null;
    }

    public object[] DoString(string chunk)
    {
        return LuaFunctionDelegate.Wrap(lua.DoString(chunk));
    }

    // A file name relative to the Lua folder; ".lua" may be left off.
    public object[] DoFile(string fileName)
    {
        string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(Folder, fileName);
        if (!File.Exists(path) && File.Exists(path + ".lua"))
            path += ".lua";
        return LuaFunctionDelegate.Wrap(lua.DoFile(path));
    }

    public LuaFunction GetLuaFunction(string name)
    {
        return LuaFunctionDelegate.Create(Find(name) as NLua.LuaFunction);
    }

    public bool IsFuncExists(string name)
    {
        return Find(name) is NLua.LuaFunction;
    }

    // A global by name, or a field of nested tables ("Module.func"); null where a step is missing.
    private object Find(string path)
    {
        string[] parts = path.Split('.');
        object value = lua[parts[0]];
        for (int i = 1; i < parts.Length && value != null; i++)
        {
            NLua.LuaTable table = value as NLua.LuaTable;
            value = table == null ? null : table[parts[i]];
        }
        return value;
    }

    // The function's results, or null when no such function is defined.
    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaFunction f = GetLuaFunction(name);
        return f == null ? null : f.Call(args);
    }
}
