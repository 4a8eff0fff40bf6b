/*
 * AI action with no parameters that calls the unit AI manager's TryPlayIdle and always reports
 * success; m_dReturn is not set here.
 */
using OBBENOR;
using GameCore;

public class PlayIdleOnStand : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        pUnit.UnitAiMgr.TryPlayIdle();

        return true;
    }

    public PlayIdleOnStand()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new PlayIdleOnStand();
    }

    public override string GetActionName()
    {
        return "PlayIdleOnStand";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
