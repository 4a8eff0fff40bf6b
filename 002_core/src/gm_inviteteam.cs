/*
 * Command named "InviteTeam": it parses one UInt64 role ID and passes it to
 * RelationProcessor.TeamInvite.
 */
using System;
using OBBENOR;

public class GM_InviteTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.RelationProcessor.TeamInvite(m_qwRoleID);
		return true;
	}
	
	public GM_InviteTeam()
	{
		// Stays 0 until _ParseParam assigns the parsed role ID.
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "InviteTeam";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwRoleID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwRoleID");
	}

	private ulong m_qwRoleID;
}
