/*
 * Command named "ApplySingleQueue": it parses a UInt16 queue config ID and passes it to
 * TianTiProcessor.ApplySingleQueue.
 */
using System;
using OBBENOR;

public class GM_ApplySingleQueue : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.TianTiProcessor.ApplySingleQueue(m_wQueueCfgID);
		return true;
	}
	
	public GM_ApplySingleQueue()
	{
		m_wQueueCfgID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "ApplySingleQueue";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wQueueCfgID);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wQueueCfgID");
	}

	/// <summary>
	/// Declared as UInt16 in _DefineParam, matching this ushort field's range of 0 to 65535.
	/// </summary>
	private ushort m_wQueueCfgID;
}
