/*
 * Script condition with no parameters that passes through the AutoSteering flag of the evaluated
 * unit's AI manager, so the condition holds exactly while that flag is set.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/AutoSteering")]
public class AutoSteering : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new AutoSteering();
    }

    public override string GetConditionName()
    {
        return "AutoSteering";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.AutoSteering;
    }
}
