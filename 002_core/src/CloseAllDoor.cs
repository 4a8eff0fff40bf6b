/*
 * Script action with no parameters that calls CloseAllDoor on the room scene controller it runs on
 * and reports success without setting a return value.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/CloseAllDoor")]
public class CloseAllDoor : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new CloseAllDoor();
    }

    public override string GetActionName()
    {
        return "CloseAllDoor";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        tpRoom.CloseAllDoor();
        return true;
    }
}
