/*
 * Script action with no parameters that calls OnFailCampaign on the room scene controller and
 * reports success; it sets no return value.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/FailCampaign")]
public class FailCampaign : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new FailCampaign();
    }

    public override string GetActionName()
    {
        return "FailCampaign";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        // Counterpart of WinCampaign, which calls OnWinCampaign instead.
        tpRoom.OnFailCampaign();
        return true;
    }
}
