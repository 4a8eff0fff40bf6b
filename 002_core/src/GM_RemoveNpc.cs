/*
 * Removes a unit from the current scene by the ID in the first parameter and returns the result of
 * Scene.RemoveUnit.
 */
using System;
using OBBENOR;
using GameCore;

/// <summary>
/// 立即移走一个单位移走场景武将+RemoveNpc&UnitID  
/// </summary>
public class GM_RemoveNpc : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore pCore = (CCore)pUserData;
		if( oVecStringParam.Length < 1 )
		{
			return false;
		}

		// uint.Parse throws on non-numeric or negative text instead of returning false, and this
		// happens before the scene check.
		uint dwUnitID = uint.Parse( oVecStringParam[0] );
		if( null == pCore.Scene )
			return false;

		return pCore.Scene.RemoveUnit(dwUnitID, -500);
	}

	uint m_dwUnitID = 0;

	public GM_RemoveNpc()
	{

	}

	public override string GetGMFuncName()
	{
		return "RemoveNpc";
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
