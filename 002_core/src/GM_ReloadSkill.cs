/*
 * Reloads one skill through SkillManager.Reload and reports "ReloadSkill OK" or "ReloadSkill Fail"
 * in the message.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_ReloadSkill : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		CCore pCore = (CCore)pUserData;

		// The ID comes from the UInt16 field that _ParseParam fills, not from oVecStringParam, and
		// it is 0 until that runs. The command returns true whatever the reload result.
		bool bRet = pCore.SkillManager.Reload(m_wSkillID);

		strReturnMessage = string.Format( "ReloadSkill {0}", bRet ? "OK" : "Fail" );

		return true;
	}

	ushort m_wSkillID = 0;

	public GM_ReloadSkill()
	{

	}

	public override string GetGMFuncName()
	{
		return "ReloadSkill";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_wSkillID );

		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "UInt16", "m_wSkillID" );
	}
}
