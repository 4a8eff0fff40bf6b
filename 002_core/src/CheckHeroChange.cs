/*
 * Script action for a room scene controller that runs three room checks in a fixed order:
 * CheckHeroChange, then CheckLowHp, then CheckHeroChangeByType.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/CheckHeroChange")]
public class CheckHeroChange : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new CheckHeroChange();
    }

    public override string GetActionName()
    {
        return "CheckHeroChange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;
        tpRoom.CheckHeroChange();
        tpRoom.CheckLowHp();
        // Called with null, the only argument this action supplies to it.
        tpRoom.CheckHeroChangeByType(null);
        return true;
    }
}
