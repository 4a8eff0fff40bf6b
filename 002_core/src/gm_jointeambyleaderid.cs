/*
 * Command named "JoinTeamByLeaderID": it parses one UInt64 role ID and passes it to
 * RelationProcessor.JoinTeamByRoleID.
 */
using System;
using OBBENOR;

public class GM_JoinTeamByLeaderID : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		// Takes a role ID, unlike JoinTeamByTeamID, which parses a UInt32 team ID.
		pTheCore.RelationProcessor.JoinTeamByRoleID(m_qwRoleID);
		return true;
	}
	
	public GM_JoinTeamByLeaderID()
	{
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "JoinTeamByLeaderID";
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
