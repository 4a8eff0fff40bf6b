using System;
using OBBENOR;

/// <summary>
/// Console command named for the guild apply list; takes no arguments.
/// </summary>
public class GM_GetGuildListForApply : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		// Calls the same UpdateGuildMsgList refresh as GetGuildMsgList, so both commands trigger
		// one request.
		pTheCore.GuildProcessor.UpdateGuildMsgList();
		return true;
	}
	
	public GM_GetGuildListForApply()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "GetGuildListForApply";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
