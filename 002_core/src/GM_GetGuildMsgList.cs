/*
 * Command named "GetGuildMsgList": it takes no arguments and calls
 * GuildProcessor.UpdateGuildMsgList on the core passed as pUserData.
 */
using System;
using OBBENOR;

public class GM_GetGuildMsgList : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.GuildProcessor.UpdateGuildMsgList();
		return true;
	}
	
	public GM_GetGuildMsgList()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "GetGuildMsgList";
	}

	override protected bool _ParseParam()
	{
		// No arguments are declared, so parsing always succeeds.
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
