/*
 * Runs a GM info lookup through CCore.FindGMInfo with a filter built from the optional first
 * parameter. _ParseParam separately fills m_strFind from a string parameter.
 */
using OBBENOR;
using GameCore;

public class GM_GmList : CGMFunc
{
    protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
    {
        strReturnMessage = "";
        CCore	pCore = (CCore)pUserData;
        // With no parameter an empty filter is passed. Otherwise the first value is wrapped in
        // asterisks, so "move" becomes "*move*".
        if( oVecStringParam.Length < 1 )
        {
            pCore.FindGMInfo("");
        }
        else
            pCore.FindGMInfo("*" + oVecStringParam[0] + "*");

        return true;
    }
    
    string	m_strFind = "";
    
    public GM_GmList()
    {
        
    }

    public override string GetGMFuncName()
    {
        return "GmList";
    }
	
	protected override bool _ParseParam()
	{
        PARSE_PARAM( out m_strFind );
	
		return true;
	}

	protected override void _DefineParam()
	{
		DEFINE_PARAM( "string", "m_strFind" );
    }
    
}
