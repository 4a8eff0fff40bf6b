/*
 * AI action that reads a target unit ID as an unsigned number and stores the manager's
 * GetUnitDistance result for that unit in m_dReturn.
 */
using OBBENOR;
using GameCore;


public class GetUnitDistance : CUserAction
{
    private uint m_dwTargerUnitID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetUnitDistance(m_dwTargerUnitID);

        return true;
    }

    public GetUnitDistance()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetUnitDistance();
    }

    public override string GetActionName()
    {
        return "GetUnitDistance";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // A failed read of the target ID makes the definition fail.
        if ( !this.DEFINE_NUMBER_PARAM(out m_dwTargerUnitID) )
        {
            return false;
        }

        return true;
    }

}
