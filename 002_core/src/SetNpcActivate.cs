/*
 * AI action with no parameters that calls the unit AI manager's SetNpcActivate and always reports
 * success; m_dReturn is not set here.
 */
using OBBENOR;
using GameCore;

public class SetNpcActivate : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        pUnit.UnitAiMgr.SetNpcActivate();

        return true;
    }

    public SetNpcActivate()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new SetNpcActivate();
    }

    public override string GetActionName()
    {
        return "SetNpcActivate";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
