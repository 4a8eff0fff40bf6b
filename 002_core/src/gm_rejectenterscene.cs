/*
 * Command named "RejectEnterScene": it parses the same UInt64 scene ID and bool cross-server flag
 * as AcceptEnterScene and passes them to TianTiProcessor.RejectEnterScene.
 */
using System;
using OBBENOR;

public class GM_RejectEnterScene : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		pTheCore.TianTiProcessor.RejectEnterScene(m_qwSceneID, m_bIsCrossServer);
		return true;
	}
	
	public GM_RejectEnterScene()
	{
		m_qwSceneID = 0;
		m_bIsCrossServer = false;
	}
	
	public override string GetGMFuncName()
	{
		return "RejectEnterScene";
	}

	override protected bool _ParseParam()
	{
		// The scene ID is read before the flag, matching the _DefineParam order.
		PARSE_PARAM(out m_qwSceneID);
		PARSE_PARAM(out m_bIsCrossServer);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwSceneID");
		DEFINE_PARAM("bool", "m_bIsCrossServer");
	}

	private ulong m_qwSceneID;
	private bool m_bIsCrossServer;
}
