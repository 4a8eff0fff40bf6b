/*
 * Script action with no parameters that calls OnWinCampaign on the room scene controller and
 * reports success; it is the counterpart of FailCampaign.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/WinCampaign")]
public class WinCampaign : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new WinCampaign();
    }

    public override string GetActionName()
    {
        return "WinCampaign";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        // No return value is set, so scripts see only success.
        tpRoom.OnWinCampaign();
        return true;
    }
}
