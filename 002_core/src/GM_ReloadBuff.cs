/*
 * Reloads buff data through BuffManager.Reload and reports "ReloadBuff OK" or "ReloadBuff Fail" in
 * the message.
 */
using OBBENOR;
using GameCore;

public class GM_ReloadBuff : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		CCore pCore = (CCore)pUserData;

		bool bRet = pCore.BuffManager.Reload();
		strReturnMessage = string.Format( "ReloadBuff {0}", bRet ? "OK" : "Fail" );

		// Returns true whatever the reload result; the outcome appears only in the message text.
		return true;
	}

	public GM_ReloadBuff()
	{

	}

	public override string GetGMFuncName()
	{
		return "ReloadBuff";
	}

	protected override bool _ParseParam()
	{
		return true;
	}

	protected override void _DefineParam()
	{
	}
}
