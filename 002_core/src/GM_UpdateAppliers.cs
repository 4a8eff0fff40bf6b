/*
 * Calls FriendProcessor.UpdateAppliers and returns true with an empty message. It takes no
 * parameters and reads nothing back.
 */
using OBBENOR;
using GameCore;

//更新好友申请列表information
public class GM_UpdateAppliers : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        pCore.FriendProcessor.UpdateAppliers();

        return true;
    }

    public GM_UpdateAppliers()
    {
    }

    public override string GetGMFuncName()
    {
        return "UpdateAppliers";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
