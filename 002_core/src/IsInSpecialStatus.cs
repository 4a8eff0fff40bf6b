/*
 * Script condition with no parameters that passes when the unit AI manager's IsInSpecialStatus
 * returns true.
 */
using OBBENOR;
using GameCore;


public class IsInSpecialStatus : CConditionBase
{
    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        // Unlike the sibling checks, a unit that is not a CUnit, or one without an AI manager,
        // makes the condition fail instead of throwing.
        if ( 
            (pUnit == null)
            || (pUnit.UnitAiMgr == null)
            )
        {
            return false;
        }

        return pUnit.UnitAiMgr.IsInSpecialStatus();
    }

    public IsInSpecialStatus()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsInSpecialStatus();
    }

    public override string GetConditionName()
    {
        return "IsInSpecialStatus";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
