/*
 * Script action for a room scene controller that returns the map config's m_wFightStartTime scaled
 * by 1000, or 0 when there is no scene.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetWaitTimeBeforeGroup")]
public class GetWaitTimeBeforeGroup : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeGroup();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeGroup";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;
        var scene = tpRoom.Scene;
        if (scene == null)
        {
            m_dReturn = 0;
            return true;
        }

        // The multiplication turns the config value into the returned figure; for example, 3
        // becomes 3000.
        m_dReturn = 1000 * scene.MapCfg.m_wFightStartTime;
        return true;
    }
}
