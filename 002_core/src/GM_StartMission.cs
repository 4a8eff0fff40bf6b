/*
 * Starts a campaign mission through the campaign processor's StartMission with a map ID and a list
 * of hero IDs. For example, "12 101 102" gives map 12 with heroes 101 and 102. The command returns
 * false when no parameter is given; otherwise it returns StartMission's result.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartMission : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        if( oVecStringParam.Length < 1 )
            return false;

        // Convert.ToUInt16 throws on non-numeric text or values outside 0–65535 instead of
        // returning false.
        ushort mapid = Convert.ToUInt16( oVecStringParam[0] );

        //英雄列表
        List<uint> heroList = new List<uint>();
		// Index 0 is the map ID, so hero IDs start at index 1, and an empty list is passed when
		// only the map is given. uint.Parse throws on a bad hero ID.
		int i = 1;
		for (i = 1; i < oVecStringParam.Length; i++)
        {
            heroList.Add(uint.Parse(oVecStringParam[i]));
        }

        return pCore.GetCampaign().StartMission( mapid, heroList );
    }

    ushort m_wMapID = 0;
    string m_strHeroList = "";
    
    public GM_StartMission()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "StartMission";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_wMapID );
        PARSE_PARAM( out m_strHeroList );

		return true;
	}

	protected override void _DefineParam()
	{
       	DEFINE_PARAM( "UInt16", "m_wMapID");
        DEFINE_PARAM( "string", "m_strHeroList" );
    }

    
    
}
