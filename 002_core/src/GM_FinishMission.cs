/*
 * Registers a parameterless "FinishMission" command that finishes the current campaign's mission.
 * It returns the campaign's own result, and any arguments are ignored.
 */
using GameCore;
using OBBENOR;

public class GM_FinishMission : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        return core.GetCampaign().FinishMission();
    }

    public GM_FinishMission()
    {
    }

    public override string GetGMFuncName()
    {
        return "FinishMission";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
