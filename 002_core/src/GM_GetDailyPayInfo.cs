/*
 * GM command with no parameters that calls GetInfo on the CCore's daily-pay reward processor. It
 * always reports success with an empty message, and pUserData must be a CCore.
 */
using OBBENOR;
using GameCore;

public class GM_GetDailyPayInfo : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore cCore = pUserData as GameCore.CCore;
        cCore.GetDailyPayRewardProcessor().GetInfo();

        return true;
    }

    public override string GetGMFuncName()
    {
        return "GetDailyPayInfo";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
