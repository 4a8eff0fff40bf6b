/*
 * Command named "ReqFlushPK3V3Rank": it takes no arguments and calls
 * PK3V3Processor.ReqFlushPK3V3Rank on the core.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_ReqFlushPK3V3Rank : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.PK3V3Processor.ReqFlushPK3V3Rank();
		return true;
	}
	
	public GM_ReqFlushPK3V3Rank()
	{
	}
	
	public override string GetGMFuncName()
	{
		return "ReqFlushPK3V3Rank";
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
