/*
 * Starts auto-play AI for the current hero through UnitAiMgr.StartAutoPlay, with a flag for robot
 * skills. It returns false when there is no current hero.
 */
using OBBENOR;
using GameCore;
using core.unit;


/// <summary>
/// 启动AI
/// </summary>
public class GM_StartAuto : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		strReturnMessage = "";
		CCore	pCore = (CCore)pUserData;
		CUnit pHero = pCore.Account.CurHero;
		if (null == pHero)
			return false;

		// Robot skills default to on, and only an explicit first parameter of 0 turns them off. A
		// missing parameter, "1" or "5" keeps them on, while "x" returns false.
		bool bUsingRobotSkill = true;
		if( oVecStringParam.Length > 0)
		{
			int nParam = 0;
			if (!int.TryParse(oVecStringParam[0], out nParam))
				return false;

			if (nParam == 0)
				bUsingRobotSkill = false;
		}

		pHero.UnitAiMgr.StartAutoPlay(bUsingRobotSkill);
		return true;
	}

	bool m_bOnlyGen = false;

	public GM_StartAuto()
	{

	}

	public override string GetGMFuncName()
	{
		return "StartAuto";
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
