/*
 * Starts a unit in the current scene walking toward a target X/Z through CCore.StartUnitMove and
 * returns that call's result. The parameters are unit ID, X, Z and an optional state number. Every
 * check returns false before any movement starts. The target is passed to CCore as raw floats,
 * with no conversion here.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_StartMove : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore	pCore = (CCore)pUserData;

		if( oVecStringParam.Length < 3 ) return false; //参数不够

		if( pCore.Scene == null ) return false; //启动寻路时，已经离开房间场景了

		uint dwID = 0;
		if( !uint.TryParse( oVecStringParam[0], out dwID ) ) return false; //单位ID错误

		GameCore.CUnit pUnit = pCore.Scene.GetUnit( dwID );
		if( null == pUnit ) return false; //没有找到走动的武将

		float fX = 0;
		float fZ = 0;
		int nState = 0;
		if( !float.TryParse( oVecStringParam[1], out fX ) ) return false;
		if( !float.TryParse( oVecStringParam[2], out fZ ) ) return false;
		// The fourth value is optional. Without it nState stays 0.
		if( oVecStringParam.Length > 3 )
		{
			if( !int.TryParse( oVecStringParam[3], out nState ) ) return false;
		}

		return pCore.StartUnitMove( pUnit, fX, fZ, nState );
	}

	uint m_dwUnitID = 0;
	float m_fX = 0;
	float m_fZ = 0;
	int m_nState = 0;

	public GM_StartMove()
	{

	}

	public override string GetGMFuncName()
	{
		return "StartMove";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwUnitID );
		PARSE_PARAM( out m_fX );
		PARSE_PARAM( out m_fZ );
		PARSE_PARAM( out m_nState );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "UInt32", "m_dwUnitID" );
		DEFINE_PARAM( "float", "m_fX" );
		DEFINE_PARAM( "float", "m_fZ" );
		DEFINE_PARAM( "Int32", "m_nState" );
	}
}
