/*
 * Command named "SetPK3V3HeroID": it parses one string, has StringUtility.ToArray fill a uint list
 * from it with ' ' as separator, and passes the first entry to PK3V3Processor.SetPK3V3HeroID.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_SetPK3V3HeroID : CGMFunc
{
	override protected bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		GameCore.CCore pTheCore = pUserData as GameCore.CCore;

		List<uint> heroIDList = new List<uint>();
		StringUtility.ToArray(m_strHeroList, ' ', heroIDList);
		// Only element 0 is used, so if the list holds [3, 7, 9] then only 3 is passed, and an
		// empty list throws ArgumentOutOfRangeException.
		pTheCore.PK3V3Processor.SetPK3V3HeroID(heroIDList[0]);
		return true;
	}
	
	public GM_SetPK3V3HeroID()
	{
		m_strHeroList = "";
	}
	
	public override string GetGMFuncName()
	{
		return "SetPK3V3HeroID";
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
