/*
 * Script condition with no parameters for an arena scene controller that holds exactly when the
 * arena's IsAllEnemyDead reports true.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/IsAllEnemyDead")]
public class IsAllEnemyDead : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new IsAllEnemyDead();
    }

    public override string GetConditionName()
    {
        return "IsAllEnemyDead";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        // Uses an arena controller, unlike the room-based conditions.
        CArenaSceneController tpRoom = pAiUnit as CArenaSceneController;
        return tpRoom.IsAllEnemyDead();
    }
}
