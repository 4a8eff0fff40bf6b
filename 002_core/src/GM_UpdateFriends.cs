/*
 * Calls FriendProcessor.UpdateFriends and returns true with an empty message. It takes no
 * parameters and reads nothing back.
 */
using OBBENOR;
using GameCore;

public class GM_UpdateFriends : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        pCore.FriendProcessor.UpdateFriends();

        return true;
    }

    public GM_UpdateFriends()
    {
    }

    public override string GetGMFuncName()
    {
        return "UpdateFriends";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
