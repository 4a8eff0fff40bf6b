/*
 * AI action with no script parameters that stores the unit AI manager's GetRand value in
 * m_dReturn; execution always returns true.
 */
using OBBENOR;
using GameCore;


public class GetRand : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetRand();

        return true;
    }

    public GetRand()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetRand();
    }

    public override string GetActionName()
    {
        return "GetRand";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
