/*
 * Command named "ReqFlushTianTiRank": it takes no arguments and calls
 * TianTiProcessor.ReqFlushTianTiRank on the core.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_ReqFlushTianTiRank : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.TianTiProcessor.ReqFlushTianTiRank();
		return true;
	}
	
	public GM_ReqFlushTianTiRank()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "ReqFlushTianTiRank";
	}

	override protected bool _ParseParam()
	{
		// There are no parameters, so this parse step always returns true.
		return true;
	}
	
	override protected void _DefineParam()
	{
	}
}
