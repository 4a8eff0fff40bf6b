/*
 * Script condition for a room scene controller whose truth comes from the room's WinOnTimeout.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/WinOnTimeout")]
public class WinOnTimeout : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new WinOnTimeout();
    }

    public override string GetConditionName()
    {
        return "WinOnTimeout";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;
        // Other unit types give false instead of being queried.
        if (tpRoom == null)
        {
            return false;
        }
        return tpRoom.WinOnTimeout();
    }
}
