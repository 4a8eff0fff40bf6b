/*
 * Builds a text report from FriendProcessor.GetFriendDetails and returns it through
 * strReturnMessage, one "accountID name" line per entry. It takes no parameters.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

//查看好友information
public class GM_GetFriends : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        List<ClientFriendNode> vecNode = pCore.FriendProcessor.GetFriendDetails();

        // An empty list leaves the message empty and still returns true. Two entries give, for
        // example, "1001 A\n1002 B\n".
        for (int i = 0; i < vecNode.Count; ++i)
        {
            strReturnMessage = strReturnMessage + vecNode[i].m_qwAccountID + " " + vecNode[i].m_strName + "\n";
        }

        return true;
    }

    public GM_GetFriends()
    {
    }

    public override string GetGMFuncName()
    {
        return "GetFriends";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
