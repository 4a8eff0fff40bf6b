/*
 * Calls FriendProcessor.UpdateBlackList and returns true with an empty message. It takes no
 * parameters and reads nothing back.
 */
using OBBENOR;
using GameCore;

public class GM_UpdateBlackAccounts : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        pCore.FriendProcessor.UpdateBlackList();

        return true;
    }

    public GM_UpdateBlackAccounts()
    {
    }

    public override string GetGMFuncName()
    {
        return "UpdateBlackAccounts";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
