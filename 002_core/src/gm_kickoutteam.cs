/*
 * Command named "KickoutTeam": it parses one UInt64 role ID and passes it to
 * RelationProcessor.KickoutTeam.
 */
using System;
using OBBENOR;

public class GM_KickoutTeam : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.RelationProcessor.KickoutTeam(m_qwRoleID);
		return true;
	}
	
	public GM_KickoutTeam()
	{
		m_qwRoleID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "KickoutTeam";
	}

	override protected bool _ParseParam()
	{
		// Reads the single declared UInt64 argument into m_qwRoleID.
		PARSE_PARAM(out m_qwRoleID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwRoleID");
	}

	private ulong m_qwRoleID;
}
