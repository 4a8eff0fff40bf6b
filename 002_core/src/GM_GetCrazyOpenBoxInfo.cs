/*
 * GM command with no parameters. When run, it asks the CCore's crazy-open-box component for
 * account info and then for global info, in that order, and always returns success.
 */
using OBBENOR;
using GameCore;

public class GM_GetCrazyOpenBoxInfo : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore cCore = pUserData as GameCore.CCore;
        cCore.GetCrazyOpenBox().GetAccountInfo();
        cCore.GetCrazyOpenBox().GetGlobalInfo();

        return true;
    }

    public override string GetGMFuncName()
    {
        return "GetCrazyOpenBoxInfo";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
