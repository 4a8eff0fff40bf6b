/*
 * AI action that reads a target unit ID as an unsigned number and stores the manager's GetUnitPosZ
 * result for that unit in m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetUnitPosZ : CUserAction
{
    private uint m_dwTargerUnitID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetUnitPosZ(m_dwTargerUnitID);

        return true;
    }

    public GetUnitPosZ()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetUnitPosZ();
    }

    public override string GetActionName()
    {
        return "GetUnitPosZ";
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
