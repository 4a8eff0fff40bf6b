/*
 * Command named "RejectApplyTeam": it parses one UInt64 role ID and passes it to
 * RelationProcessor.RejectApply, mirroring AcceptApplyTeam.
 */
using System;
using OBBENOR;

public class GM_RejectApplyTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.RelationProcessor.RejectApply(m_qwRoleID);
		return true;
	}
	
	public GM_RejectApplyTeam()
	{
		// Stays 0 unless _ParseParam assigns a parsed value.
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "RejectApplyTeam";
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
