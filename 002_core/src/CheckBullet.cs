/*
 * Script condition with no parameters whose result is the CheckBullet answer from the AI manager
 * of the unit being evaluated; the condition adds no logic of its own.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CheckBullet")]
public class CheckBullet : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CheckBullet();
    }

    public override string GetConditionName()
    {
        return "CheckBullet";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.CheckBullet();
    }
}
