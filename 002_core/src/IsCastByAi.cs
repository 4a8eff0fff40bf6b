/*
 * Script condition with no parameters that passes exactly when the unit AI manager's GetIsCastByAi
 * returns true.
 */
using OBBENOR;
using GameCore;




public class IsCastByAi : CConditionBase
{
    protected override bool _Check(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        return pUnit.UnitAiMgr.GetIsCastByAi();
    }

    public IsCastByAi()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsCastByAi();
    }

    public override string GetConditionName()
    {
        return "IsCastByAi";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
