/*
 * Requests a sex change for the account, passing m_dwSex, the UInt32 that _ParseParam fills, cast
 * straight to ESex. It returns true once the request is made.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_SetSex : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;
        // The cast assumes pCore.Account is a CAccount. Any other type throws
        // InvalidCastException.
        CAccount pAccount = (CAccount)pCore.Account;
        
        //请求改变性别
        pAccount.ReqSetSex((ESex)m_dwSex);
        
        return true;
    }
    
    uint m_dwSex = 0;
    
    public GM_SetSex()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "SetSex";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwSex );

		return true;
	}

	protected override void _DefineParam()
	{
       	DEFINE_PARAM( "UInt32", "m_dwSex");
    }
}
