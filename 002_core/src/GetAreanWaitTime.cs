/*
 * Script action with no parameters that reads GetAreanWaitTime from the evaluated unit's AI
 * manager and exposes it as the action's numeric return value.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetAreanWaitTime")]
public class GetAreanWaitTime : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetAreanWaitTime();
    }

    public override string GetActionName()
    {
        return "GetAreanWaitTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetAreanWaitTime();

        return true;
    }
}
