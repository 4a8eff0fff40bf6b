using System;
using OBBENOR;

/// <summary>
/// Console command that requests the list of guilds open to apply to; takes no arguments.
/// </summary>
public class GM_GetGuildListForApply : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.GuildProcessor.UpdateGuildListForApply();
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
