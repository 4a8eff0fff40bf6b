/*
 * Sends a PtcC2GNtf_StartServerAI protocol through the current hero's core, carrying m_dwRoleID, a
 * UInt32 that _ParseParam fills. It returns false when there is no current hero.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_serverai : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;
		CUnit pHero = pCore.Account.CurHero;
		if( null == pHero )
            return false;

        PtcC2GNtf_StartServerAI pPtc = new PtcC2GNtf_StartServerAI();
		// The ID sent is the parsed parameter, not the hero's own ID, so 0 is sent until
		// _ParseParam sets it.
		pPtc.m_dwUnitID = m_dwRoleID;
		pHero.Core.SendProtocol( pPtc, false );
        
        return true;
    }
    
    uint m_dwRoleID = 0;
    
    public GM_serverai()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "serverai";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwRoleID );

		return true;
	}

	protected override void _DefineParam()
	{
       	DEFINE_PARAM( "UInt32", "m_dwRoleID");
    }
}
