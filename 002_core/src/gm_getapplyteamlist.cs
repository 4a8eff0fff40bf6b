/*
 * Command named "GetApplyTeamList": it takes no arguments and calls
 * RelationProcessor.GetApplyTeamList.
 */
using System;
using OBBENOR;

public class GM_GetApplyTeamList : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.RelationProcessor.GetApplyTeamList();
		return true;
	}
	
	public GM_GetApplyTeamList()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "GetApplyTeamList";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	/// <summary>
	/// Declares no parameters, so the command is used with no arguments.
	/// </summary>
	override protected void _DefineParam()
	{
	}
}
