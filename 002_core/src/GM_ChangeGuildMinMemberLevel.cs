/*
 * Command named "ChangeGuildMinMemberLevel" that declares one UInt32 argument and parses it into
 * m_dwNewLevel.
 */
using System;
using OBBENOR;

public class GM_ChangeGuildMinMemberLevel : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}
	
	public GM_ChangeGuildMinMemberLevel()
	{
		m_dwNewLevel = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "ChangeGuildMinMemberLevel";
	}

	override protected bool _ParseParam()
	{
		// Assigns the parsed UInt32 to m_dwNewLevel, replacing the constructor's 0.
		PARSE_PARAM(out m_dwNewLevel);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwNewLevel");
	}

	private uint m_dwNewLevel;
}
