/*
 * Sets whether the current hero is shown in the scene through UnitAiMgr.HideInScene. It fails when
 * the account has no current hero or when the optional first parameter is not an integer.
 */
using OBBENOR;
using GameCore;

public class GM_HideMe : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore pCore = (CCore)pUserData;
		CUnit pHero = pCore.Account.CurHero;
		if( null == pHero )
		{
			return false;
		}
		int nIdx = 0;
		if( oVecStringParam.Length > 0)
		{
			if (!int.TryParse(oVecStringParam[0], out nIdx))
				return false;
		}
		// Only 0 maps to false. Any other integer, such as 1 or -3, maps to true, and a missing
		// parameter leaves nIdx at 0, which gives false.
		bool bShow = nIdx == 0 ? false : true;
		pHero.UnitAiMgr.HideInScene(bShow);
		return true;
	}

	int m_nIdx = 0;

	public GM_HideMe()
	{

	}

	public override string GetGMFuncName()
	{
		return "HideMe";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_nIdx );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "Int32", "m_nIdx" );
	}
}
