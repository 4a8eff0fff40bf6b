/*
 * GM command "GetChannelBlockInfo" with no parameters: _DefineParam declares none, _ParseParam
 * always succeeds, and _Execute returns true with an empty message.
 */
using GameCore;
using System;
using OBBENOR;

public class GM_GetChannelBlockInfo : CGMFunc
{
	protected override bool _Execute(System.Object pUserData, String strParam, String[] oVecStringParam, out String strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_GetChannelBlockInfo()
	{
	}

	public override String GetGMFuncName()
	{
		return "GetChannelBlockInfo";
	}

	protected override bool _ParseParam()
	{
		return true;
	}

	protected override void _DefineParam()
	{
	}
};
