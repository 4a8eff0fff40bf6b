/*
 * Command named "TeamInfo": it takes no arguments and calls RelationProcessor.Print.
 */
using System;
using OBBENOR;

public class GM_TeamInfo : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		// The message stays empty, and the command's effect is whatever Print does.
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.RelationProcessor.Print();
		return true;
	}
	
	public GM_TeamInfo()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "TeamInfo";
	}

	override protected bool _ParseParam()
	{
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
