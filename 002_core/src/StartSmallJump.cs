/*
 * AI action that reads a target unit ID, calls the unit AI manager's StartSmallJump for that unit,
 * and stores the bool outcome in m_dReturn.
 */
using OBBENOR;
using GameCore;



public class StartSmallJump : CUserAction
{
    private uint m_dwTargerUnitID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        // True becomes 1.0 and false becomes 0.0; the action reports success regardless.
        m_dReturn = (pUnit.UnitAiMgr.StartSmallJump(m_dwTargerUnitID)) ? 1.0 : 0.0;

        return true;
    }

    public StartSmallJump()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StartSmallJump();
    }

    public override string GetActionName()
    {
        return "StartSmallJump";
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
