/*
 * GM command "AccountRename": _ParseParam reads one string into m_strAccountName, and _Execute
 * passes it to ReqRename on the account of the CCore given as pUserData, returning true with an
 * empty message.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AccountRename : CGMFunc
{
    private String  m_strAccountName;  //账号名字
    protected override bool _Execute(System.Object pUserData, String strParam, String[] oVecStringParam, out String strReturnMessage)
    {
        strReturnMessage = "";
        CAccount pAccount = (pUserData as CCore).Account;
        pAccount.ReqRename(m_strAccountName);
        return true;
    }

    public GM_AccountRename()
    {
        m_strAccountName = "";
    }

    public override String GetGMFuncName()
    {
        return "AccountRename";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM( out m_strAccountName);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strAccountName");
    }
};
