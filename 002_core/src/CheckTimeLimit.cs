/*
 * Script condition with no parameters that returns the evaluated unit's CheckTimeLimit answer from
 * its AI manager, so the condition's truth is decided entirely there.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CheckTimeLimit")]
public class CheckTimeLimit : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CheckTimeLimit();
    }

    public override string GetConditionName()
    {
        return "CheckTimeLimit";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.CheckTimeLimit();
    }
}
