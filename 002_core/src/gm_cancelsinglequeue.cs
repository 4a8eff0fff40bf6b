/*
 * Command named "CancelSingleQueue": it parses the same UInt16 queue config ID as ApplySingleQueue
 * and passes it to TianTiProcessor.CancelSingleQueue.
 */
using System;
using OBBENOR;

public class GM_CancelSingleQueue : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;
		
		pTheCore.TianTiProcessor.CancelSingleQueue(m_wQueueCfgID);
		return true;
	}
	
	public GM_CancelSingleQueue()
	{
		// This default holds until _ParseParam assigns the parsed ID.
		m_wQueueCfgID = 0;
	}
	
	public override string GetGMFuncName()
	{
		return "CancelSingleQueue";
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

	private ushort m_wQueueCfgID;
}
