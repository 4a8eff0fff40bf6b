/*
 * Host callbacks: a tick count for AI, and Lua access to set globals, run files or strings, and
 * call functions.
 */
namespace OBBENOR
{
	public interface IAiCallBack
	{
		int GetTickCount();
	}

	public interface ILuaCallBack
	{
		bool SetLuaGlobalVariable(string strVariableName, object val);
		object[] CallLuaFunction(string strFuncName, params object[] oArgs);
		object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs);
		bool DoLuaFile(string strLuaFile);
		object[] DoLuaString(string strLua);
		bool IsLuaFunctionExists(string name);
	}
}
