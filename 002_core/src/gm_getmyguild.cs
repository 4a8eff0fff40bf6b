/*
 * Command named "GetMyGuild": it takes no arguments and calls GuildProcessor.UpdateMyGuild on the
 * core.
 */
using System;
using OBBENOR;

public class GM_GetMyGuild : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		// The core comes from pUserData, and a value that is not a CCore gives null here.
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.GuildProcessor.UpdateMyGuild();
		return true;
	}
	
	public GM_GetMyGuild()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "GetMyGuild";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
