/*
 * Stops auto-play AI for the current hero through UnitAiMgr.StopAutoPlay. It returns false when
 * the account has no current hero and otherwise returns true.
 */
using OBBENOR;
using GameCore;
using core.unit;


/// <summary>
/// 停止AI
/// </summary>
public class GM_StopAuto : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore	pCore = (CCore)pUserData;
		CUnit pHero = pCore.Account.CurHero;
		if (null == pHero)
			return false;

		pHero.UnitAiMgr.StopAutoPlay();

		return true;
	}

	bool m_bOnlyGen = false;

	public GM_StopAuto()
	{

	}

	public override string GetGMFuncName()
	{
		return "StopAuto";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_bOnlyGen );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "bool", "m_bOnlyGen" );
	}
}
