/*
 * Command named "ReqQueueList": it takes no arguments and calls TianTiProcessor.ReqQueueList.
 */
using System;
using OBBENOR;

public class GM_ReqQueueList : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.TianTiProcessor.ReqQueueList();
		return true;
	}
	
	public GM_ReqQueueList()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "ReqQueueList";
	}

	override protected bool _ParseParam()
	{
		// Nothing is declared to parse, so this returns true at once.
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
