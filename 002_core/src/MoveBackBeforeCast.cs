/*
 * AI action that reads a target unit ID, asks the unit AI manager to MoveBackBeforeCast relative
 * to that unit, and stores the outcome in m_dReturn.
 */
using OBBENOR;
using GameCore;


public class MoveBackBeforeCast : CUserAction
{
    private uint m_dwTargerUnitID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        // The bool outcome is mapped to 1.0 or 0.0, while the action itself reports success either
        // way.
        m_dReturn = (pUnit.UnitAiMgr.MoveBackBeforeCast(m_dwTargerUnitID)) ? 1.0 : 0.0;

        return true;
    }

    public MoveBackBeforeCast()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new MoveBackBeforeCast();
    }

    public override string GetActionName()
    {
        return "MoveBackBeforeCast";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if ( !this.DEFINE_NUMBER_PARAM(out m_dwTargerUnitID) )
        {
            return false;
        }

        return true;
    }

}
