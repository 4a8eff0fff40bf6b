/*
 * Command named "ChangeTeamLeader": it parses one UInt64 role ID and passes it to
 * RelationProcessor.ChangeTeamLeader.
 */
using System;
using OBBENOR;

public class GM_ChangeTeamLeader : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		// This command does not check that the ID is nonzero before the call.
		pTheCore.RelationProcessor.ChangeTeamLeader(m_qwRoleID);
		return true;
	}
	
	public GM_ChangeTeamLeader()
	{
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "ChangeTeamLeader";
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
