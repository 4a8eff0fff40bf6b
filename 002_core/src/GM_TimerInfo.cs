using OBBENOR;
using GameCore;

/// <summary>
/// 所有计时器的信息
/// </summary>
public class GM_TimerInfo : CGMFunc
{
	/// <summary>
	/// Builds the timer and AI summaries and returns both in strReturnMessage.
	/// </summary>
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore pCore = (CCore)pUserData;

		string strTimer = pCore.TimerMgr.ToString();

		string strAi = pCore.AiController.ToString();
		strReturnMessage = strTimer + "\n" + strAi;
		return true;
	}

	public GM_TimerInfo()
	{

	}

	public override string GetGMFuncName()
	{
		return "TimerInfo";
	}

	protected override bool _ParseParam()
	{
		return true;
	}

	protected override void _DefineParam()
	{
	}
}
