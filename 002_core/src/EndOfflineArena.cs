/*
 * Script action with no parameters that runs on an arena scene controller, not a room one. It
 * calls that controller's OnEndOfflineArena and then reports success.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/EndOfflineArena")]
public class EndOfflineArena : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new EndOfflineArena();
    }

    public override string GetActionName()
    {
        return "EndOfflineArena";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CArenaSceneController tpRoom = pAiUnit as CArenaSceneController;

        tpRoom.OnEndOfflineArena();
        return true;
    }
}
