/*
 * Starts an arena fight through the arena processor's StartArena. The first parameter is the rank
 * and each further parameter is a hero ID, so "3 101 102" gives rank 3 with heroes 101 and 102. A
 * missing first parameter returns false; otherwise the result of StartArena is returned.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartArena : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        if( oVecStringParam.Length < 1 )
            return false;

        // Non-numeric rank text makes Convert.ToInt32 throw instead of returning false.
        uint rank = (uint)Convert.ToInt32( oVecStringParam[0] );

        //英雄列表
        List<uint> heroList = new List<uint>();
		// Index 0 holds the rank, so hero IDs start at index 1. With a single parameter the hero
		// list is empty. uint.Parse throws on any hero ID that is not a valid uint.
		int i = 1;
		for (i = 1; i < oVecStringParam.Length; i++)
        {
            heroList.Add(uint.Parse(oVecStringParam[i]));
        }
        
		return pCore.GetArena().StartArena(rank, heroList);
    }
    
    uint m_dwRank = 0;
    string m_strHeroList = "";
    
    public GM_StartArena()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "StartArena";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwRank );
        PARSE_PARAM( out m_strHeroList );

		return true;
	}

	protected override void _DefineParam()
	{
       	DEFINE_PARAM( "UInt32", "m_dwRank" );
        DEFINE_PARAM( "string", "m_strHeroList" );
    }
}
