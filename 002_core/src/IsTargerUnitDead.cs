/*
 * AI action, not a condition, that reads a target unit ID and stores the manager's
 * IsTargerUnitDead result for it in m_dReturn; execution always reports success.
 */
using OBBENOR;
using GameCore;

public class IsTargerUnitDead : CUserAction
{
    private uint m_dwTargerUnitID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.IsTargerUnitDead(m_dwTargerUnitID);

        return true;
    }

    public IsTargerUnitDead()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new IsTargerUnitDead();
    }

    public override string GetActionName()
    {
        return "IsTargerUnitDead";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Definition fails if the target ID cannot be read.
        if ( !this.DEFINE_NUMBER_PARAM(out m_dwTargerUnitID) )
        {
            return false;
        }

        return true;
    }

}
