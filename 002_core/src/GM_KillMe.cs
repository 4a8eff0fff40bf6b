/*
 * Kills the current hero by setting its HP attribute to 0 through the hero's attribute component.
 * It takes no parameters and returns false when there is no current hero.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

/// <summary>
/// 杀死自己
/// </summary>
public class GM_KillMe : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore pCore = (CCore)pUserData;
		CUnit pHero = pCore.Account.CurHero;
		if( null == pHero )
			return false;

		// The as-cast yields null if the component is not an IAttributes, and the indexer on the
		// next line then has no object.
		IAttributes pAtt = pHero.GetComponent( EUnitComponentType.Attribute ) as IAttributes;
		pAtt[EAttribute.ATTR_HP] = 0;

		return true;
	}

	public GM_KillMe()
	{

	}

	public override string GetGMFuncName()
	{
		return "KillMe";
	}

	protected override bool _ParseParam()
	{
		return true;
	}

	protected override void _DefineParam()
	{
	}
}
