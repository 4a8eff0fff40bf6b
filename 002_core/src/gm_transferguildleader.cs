/*
 * Command named "TransferGuildLeader": it parses one UInt64 new-leader ID and passes it to
 * GuildProcessor.TransferGuildLeader.
 */
using System;
using OBBENOR;

public class GM_TransferGuildLeader : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		// Returns true after the call, so the caller sees success whatever TransferGuildLeader
		// did.
		pTheCore.GuildProcessor.TransferGuildLeader(m_qwNewLeaderID);
		return true;
	}
	
	public GM_TransferGuildLeader()
	{
		m_qwNewLeaderID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "TransferGuildLeader";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwNewLeaderID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwNewLeaderID");
	}

	private ulong m_qwNewLeaderID;
}
