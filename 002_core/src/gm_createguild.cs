/*
 * Command named "CreateGuild": it parses one string as the guild name and calls
 * GuildProcessor.CreateGuild with it.
 */
using System;
using OBBENOR;

public class GM_CreateGuild : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		// Only the name comes from the command, while the other three arguments are fixed at 0 and
		// two empty strings.
		pTheCore.GuildProcessor.CreateGuild(m_strName, 0, "", "");
		return true;
	}
	
	public GM_CreateGuild()
	{
		m_strName="";
	}
	
	public override string GetGMFuncName()
	{
		return "CreateGuild";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_strName);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strName");
	}

	private string m_strName;
}
