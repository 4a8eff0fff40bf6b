/*
 * Command named "ChangeTeamName": it parses one string and passes it to
 * RelationProcessor.ChangeTeamName.
 */
using System;
using OBBENOR;

public class GM_ChangeTeamName : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.RelationProcessor.ChangeTeamName(m_strTeamName);
		return true;
	}
	
	public GM_ChangeTeamName()
	{
		// Set to an empty string so the field is not null before _ParseParam runs.
		m_strTeamName = "";
	}
	
	public override string GetGMFuncName()
	{
		return "ChangeTeamName";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_strTeamName);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strTeamName");
	}

	private string m_strTeamName;
}
