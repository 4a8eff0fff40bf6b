/*
 * Command named "JoinTeamByTeamID": it parses one UInt32 team ID and passes it to
 * RelationProcessor.JoinTeamByTeamID.
 */
using System;
using OBBENOR;

public class GM_JoinTeamByTeamID : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.RelationProcessor.JoinTeamByTeamID(m_dwTeamID);
		return true;
	}
	
	public GM_JoinTeamByTeamID()
	{
		m_dwTeamID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "JoinTeamByTeamID";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_dwTeamID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwTeamID");
	}

	/// <summary>
	/// A 32-bit ID, narrower than the 64-bit role IDs that the other team commands take.
	/// </summary>
	private uint m_dwTeamID;
}
