/*
 * Command named "AnswerTeamInvite": it parses the inviter's UInt64 role ID and an Int32 result
 * code, then hands both to RelationProcessor.AnswerTeamInvite.
 */
using System;
using OBBENOR;

public class GM_AnswerTeamInvite : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		// The plain cast to EInviteRes does no range check, so any Int32, such as 99, reaches
		// AnswerTeamInvite as an enum value.
		pTheCore.RelationProcessor.AnswerTeamInvite(m_qwInviterRoleID, (EInviteRes)m_nResult);
		return true;
	}
	
	public GM_AnswerTeamInvite()
	{
		m_qwInviterRoleID = 0;
		m_nResult = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "AnswerTeamInvite";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwInviterRoleID);
		PARSE_PARAM(out m_nResult);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwInviterRoleID");
		DEFINE_PARAM("Int32", "m_nResult");
	}

	private ulong m_qwInviterRoleID;
	private int m_nResult;
}
