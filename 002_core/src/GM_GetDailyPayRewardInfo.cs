/*
 * GM command "GetDailyPayRewardInfo" that takes no parameters. It calls GetReward, not GetInfo, on
 * the CCore's daily-pay reward processor and always returns success with an empty message.
 */
using OBBENOR;
using GameCore;

public class GM_GetDailyPayRewardInfo : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore cCore = pUserData as GameCore.CCore;
        cCore.GetDailyPayRewardProcessor().GetReward();

        return true;
    }

    public override string GetGMFuncName()
    {
        return "GetDailyPayRewardInfo";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
