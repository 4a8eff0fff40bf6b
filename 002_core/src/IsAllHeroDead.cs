/*
 * Script condition that asks the account held by the scene's core whether all heroes are dead. On
 * a room controller already marked Win, it is false before the account is asked.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/IsAllHeroDead")]
public class IsAllHeroDead : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new IsAllHeroDead();
    }

    public override string GetConditionName()
    {
        return "IsAllHeroDead";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CRoomSceneController tpRoom = pAiUnit as CRoomSceneController;

        if (tpRoom != null)
        {
            if (tpRoom.Win)
            {
                return false;
            }
        }

        // Any scene controller reaches this check, not only rooms.
        CSceneController tpSRoom = pAiUnit as CSceneController;

        return tpSRoom.Scene.Core.Account.IsAllHeroDead();
    }
}
