/*
 * Script action for a room scene controller that returns the scene's WaitBeforeEndTime, or 0 when
 * the room has no scene.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetWaitTimeBeforeEnd")]
public class GetWaitTimeBeforeEnd : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeEnd();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeEnd";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;
        var scene = tpRoom.Scene;
        // A missing scene yields 0 and success instead of a read through null.
        if (scene == null)
        {
            m_dReturn = 0;
            return true;
        }

        m_dReturn = scene.WaitBeforeEndTime;
        return true;
    }
}
