/*
 * GM command "Close" that takes no parameters; when run, it calls Close on the CCore passed as
 * user data and always reports success with an empty message.
 */
using OBBENOR;
using GameCore;

public class GM_Close : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore cCore = pUserData as GameCore.CCore;

        cCore.Close();
        return true;
    }

    public override string GetGMFuncName()
    {
        return "Close";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
