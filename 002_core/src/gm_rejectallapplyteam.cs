/*
 * Command named "RejectAllApplyTeam": it takes no arguments and calls
 * RelationProcessor.RejectAllApply, unlike RejectApplyTeam, which takes a role ID.
 */
using System;
using OBBENOR;

public class GM_RejectAllApplyTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.RelationProcessor.RejectAllApply();
		return true;
	}
	
	public GM_RejectAllApplyTeam()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "RejectAllApplyTeam";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
