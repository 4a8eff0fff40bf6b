/*
 * Command named "LeaveGuild": it takes no arguments and calls GuildProcessor.LeaveGuild.
 */
using System;
using OBBENOR;

public class GM_LeaveGuild : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.GuildProcessor.LeaveGuild();
		return true;
	}
	
	public GM_LeaveGuild()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "LeaveGuild";
	}

	override protected bool _ParseParam()
	{
		// There is nothing to parse, so this always reports success.
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
