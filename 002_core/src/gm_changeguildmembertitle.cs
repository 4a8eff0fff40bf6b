/*
 * Command named "ChangeGuildMemberTitle": it parses a UInt64 member ID and an Int32 title,
 * converts the title to EGuildTitleType and calls GuildProcessor.ChangeMemberTitle.
 */
using System;
using OBBENOR;

public class GM_ChangeGuildMemberTitle : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		// Enum.ToObject does not check that the value is a defined member, so an undefined number
		// like 42 still becomes an EGuildTitleType.
		EGuildTitleType title = (EGuildTitleType)Enum.ToObject(typeof(EGuildTitleType), m_nTitle);
		pTheCore.GuildProcessor.ChangeMemberTitle(m_qwMemberID, title);
		return true;
	}
	
	public GM_ChangeGuildMemberTitle()
	{
		m_qwMemberID = 0;
		m_nTitle = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "ChangeGuildMemberTitle";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwMemberID);
		PARSE_PARAM(out m_nTitle);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwMemberID");
		DEFINE_PARAM("Int32", "m_nTitle");
	}

	private ulong m_qwMemberID;
	private int m_nTitle;
}
