/*
 * Script condition with no parameters that holds when the evaluated unit's AI manager answers true
 * to AiCanInterruptible, which is called directly on that manager.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CanInterruptible")]
public class CanInterruptible : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CanInterruptible();
    }

    public override string GetConditionName()
    {
        return "CanInterruptible";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.AiCanInterruptible();
    }
}
