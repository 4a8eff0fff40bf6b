/*
 * Command named "KickoutGuildMember": it parses one UInt64 member ID and passes it to
 * GuildProcessor.KickoutMember.
 */
using System;
using OBBENOR;

public class GM_KickoutGuildMember : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		// pUserData must be a GameCore.CCore, because otherwise this cast gives null and the call
		// below throws NullReferenceException.
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.GuildProcessor.KickoutMember(m_qwMemberID);
		return true;
	}
	
	public GM_KickoutGuildMember()
	{
		m_qwMemberID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "KickoutGuildMember";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwMemberID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwMemberID");
	}

	private ulong m_qwMemberID;
}
