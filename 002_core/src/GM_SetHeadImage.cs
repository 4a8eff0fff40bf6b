/*
 * Requests that the account's head image change to m_dwHeadImageID, a UInt32 that _ParseParam
 * fills. It returns true once the request call is made and takes no positional arguments.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_SetHeadImage : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
		strReturnMessage = "";
		CCore pCore = (CCore)pUserData;
		// The cast assumes pCore.Account is a CAccount. Any other type throws InvalidCastException
		// here.
		CAccount pAccount = (CAccount)pCore.Account;
        
		//请求改变头像
		pAccount.ReqSetHeadImage( m_dwHeadImageID );
        
        return true;
    }
    
    uint m_dwHeadImageID = 0;
    
    public GM_SetHeadImage()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "SetHeadImage";
    }
    
    protected override bool _ParseParam()
	{
		PARSE_PARAM( out m_dwHeadImageID );

		return true;
	}

	protected override void _DefineParam()
	{
       	DEFINE_PARAM( "UInt32", "m_dwHeadImageID");
    }
}
