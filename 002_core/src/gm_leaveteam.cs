/*
 * Command named "LeaveTeam": it takes no arguments and calls RelationProcessor.LeaveTeam.
 */
using System;
using OBBENOR;

public class GM_LeaveTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		// Returns true with an empty message after the call, whatever LeaveTeam did.
		pTheCore.RelationProcessor.LeaveTeam();
		return true;
	}
	
	public GM_LeaveTeam()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "LeaveTeam";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
