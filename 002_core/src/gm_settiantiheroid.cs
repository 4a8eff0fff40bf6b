/*
 * Command named "SetTianTiHeroID": it parses one string, has StringUtility.ToArray fill a uint
 * list from it with ' ' as separator, and passes the whole list to
 * TianTiProcessor.SetTianTiHeroID.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class GM_SetTianTiHeroID : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		List<uint> heroIDList = new List<uint>();
		StringUtility.ToArray(m_strHeroList, ' ', heroIDList);
		// Unlike SetPK3V3HeroID, every ID is passed, and an empty list is passed as it is.
		pTheCore.TianTiProcessor.SetTianTiHeroID(heroIDList);
		return true;
	}
	
	public GM_SetTianTiHeroID()
	{
		m_strHeroList="";
	}
	
	public override string GetGMFuncName()
	{
		return "SetTianTiHeroID";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_strHeroList);
		return true;
	}
	
	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strHeroList");
	}

	private string m_strHeroList;
}
