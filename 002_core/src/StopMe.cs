/*
 * AI action with no parameters that calls the unit AI manager's StopMe and always reports success
 * without setting m_dReturn.
 */
using OBBENOR;
using GameCore;



public class StopMe : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        pUnit.UnitAiMgr.StopMe();

        return true;
    }

    public StopMe()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StopMe();
    }

    public override string GetActionName()
    {
        return "StopMe";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
