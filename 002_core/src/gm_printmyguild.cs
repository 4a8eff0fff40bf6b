/*
 * Command named "PrintMyGuild" that declares no arguments.
 */
using System;
using OBBENOR;

public class GM_PrintMyGuild : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}
	
	public GM_PrintMyGuild()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "PrintMyGuild";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
