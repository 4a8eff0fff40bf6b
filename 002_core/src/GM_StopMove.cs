/*
 * Stops a unit in the current scene through CCore.StopUnitMove, given its unit ID as the first
 * parameter. The count, scene, ID and lookup checks each return false before the stop call; after
 * that, StopUnitMove's result is returned.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_StopMove : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		CCore	pCore = (CCore)pUserData;
		strReturnMessage = "";

		if( oVecStringParam.Length < 1 ) return false; //参数不够

		if( pCore.Scene == null ) return false; //启动寻路时，已经离开房间场景了

		uint dwID = 0;
		if( !uint.TryParse( oVecStringParam[0], out dwID ) ) return false; //单位ID错误

		GameCore.CUnit pUnit = pCore.Scene.GetUnit( dwID );
		if( null == pUnit ) return false; //没有找到走动的武将

		return pCore.StopUnitMove( pUnit, true );
	}

	uint m_dwUnitID = 0;

	public GM_StopMove()
	{

	}

	public override string GetGMFuncName()
	{
		return "StopMove";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwUnitID );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "UInt32", "m_dwUnitID" );
	}
}
