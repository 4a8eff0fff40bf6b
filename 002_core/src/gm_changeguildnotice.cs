/*
 * Command named "ChangeGuildNotice": it parses one string and passes it to
 * GuildProcessor.ChangeNotice.
 */
using System;
using OBBENOR;

public class GM_ChangeGuildNotice : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		// The notice text reaches ChangeNotice exactly as parsed, and this command makes no length
		// or content check.
		pTheCore.GuildProcessor.ChangeNotice(m_strNotice);
		return true;
	}
	
	public GM_ChangeGuildNotice()
	{
		m_strNotice="";
	}
	
	public override string GetGMFuncName()
	{
		return "ChangeGuildNotice";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_strNotice);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strNotice");
	}

	private string m_strNotice;
}
