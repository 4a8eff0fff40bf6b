/*
 * Command named "AcceptApplyTeam": it parses one UInt64 role ID and passes it to the core's
 * RelationProcessor.AcceptApply.
 */
using System;
using OBBENOR;

public class GM_AcceptApplyTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		// pUserData must be a GameCore.CCore, because otherwise the as-cast gives null and the
		// next line throws NullReferenceException.
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.RelationProcessor.AcceptApply(m_qwRoleID);
		return true;
	}
	
	public GM_AcceptApplyTeam()
	{
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "AcceptApplyTeam";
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
