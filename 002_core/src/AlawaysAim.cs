/*
 * Script condition with no parameters that reports the AlwaysAim answer from the AI manager of the
 * unit being evaluated.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/AlawaysAim")]
public class AlawaysAim : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new AlawaysAim();
    }

    public override string GetConditionName()
    {
        return "AlawaysAim";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        // A unit without an AI manager counts as not aiming rather than being queried.
        if (tpUnit.UnitAiMgr == null)
        {
            return false;
        }

        return tpUnit.UnitAiMgr.AlwaysAim();
    }
}
