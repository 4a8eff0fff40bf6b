/*
 * Script condition with no parameters that passes exactly when the unit AI manager's IsCasting
 * returns true.
 */
using OBBENOR;
using GameCore;

public class IsCasting : CConditionBase
{
    protected override bool _Check(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        return pUnit.UnitAiMgr.IsCasting();
    }

    public IsCasting()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsCasting();
    }

    public override string GetConditionName()
    {
        return "IsCasting";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
