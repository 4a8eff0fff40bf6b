/*
 * Command named "TianTiAllServerTop": it parses a UInt64 account ID and a UInt32 count, in that
 * order, and passes both to TianTiProcessor.ReqTianTiAllServerTop.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_TianTiAllServerTop: CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.TianTiProcessor.ReqTianTiAllServerTop(m_qwAccountID, m_dwCount);
		return true;
	}
	
	public GM_TianTiAllServerTop()
	{
		// Both start at 0 and keep that value until _ParseParam assigns them.
		m_qwAccountID = 0;
		m_dwCount = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "TianTiAllServerTop";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwAccountID);
		PARSE_PARAM(out m_dwCount);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwAccountID");
		DEFINE_PARAM("UInt32", "m_dwCount");
	}

	private ulong m_qwAccountID;
	private uint m_dwCount;
}
