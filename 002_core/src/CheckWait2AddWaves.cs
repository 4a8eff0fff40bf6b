/*
 * Script action with no parameters that has the room scene controller run CheckWait2AddWaves and
 * then reports success to the script; no return value is set.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/CheckWait2AddWaves")]
public class CheckWait2AddWaves : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new CheckWait2AddWaves();
    }

    public override string GetActionName()
    {
        return "CheckWait2AddWaves";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        tpRoom.CheckWait2AddWaves();
        return true;
    }
}
