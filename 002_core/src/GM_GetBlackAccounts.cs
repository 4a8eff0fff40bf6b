/*
 * Builds a text report from FriendProcessor.GetBlackDetails and returns it through
 * strReturnMessage, one "accountID name" line per entry. It takes no parameters.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

//查看黑名单information
public class GM_GetBlackAccounts : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        List<ClientFriendNode> vecNode = pCore.FriendProcessor.GetBlackDetails();

        // An empty list leaves the message empty and still returns true. Two entries give, for
        // example, "1001 A\n1002 B\n".
        for (int i = 0; i < vecNode.Count; ++i)
        {
            strReturnMessage = strReturnMessage + vecNode[i].m_qwAccountID + " " + vecNode[i].m_strName + "\n";
        }

        return true;
    }

    public GM_GetBlackAccounts()
    {
    }

    public override string GetGMFuncName()
    {
        return "GetBlackAccounts";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
