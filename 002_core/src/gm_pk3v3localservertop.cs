/*
 * Command named "PK3V3LocalServerTop": it takes the same account ID and count pair as
 * PK3V3AllServerTop but passes them to PK3V3Processor.ReqPK3V3LocalServerTop.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_PK3V3LocalServerTop : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.PK3V3Processor.ReqPK3V3LocalServerTop(m_qwAccountID, m_dwCount);
		return true;
	}
	
	public GM_PK3V3LocalServerTop()
	{
		m_qwAccountID = 0;
		m_dwCount = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "PK3V3LocalServerTop";
	}

	override protected bool _ParseParam()
	{
		// The account ID is read before the count, matching the order in _DefineParam.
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
