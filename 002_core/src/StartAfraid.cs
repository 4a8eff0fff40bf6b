/*
 * AI action with no parameters that calls the unit AI manager's StartAfraid and always reports
 * success; m_dReturn is not set here.
 */
using OBBENOR;
using GameCore;

public class StartAfraid : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        pUnit.UnitAiMgr.StartAfraid();

        return true;
    }
    
    public StartAfraid()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StartAfraid();
    }

    public override string GetActionName()
    {
        return "StartAfraid";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
