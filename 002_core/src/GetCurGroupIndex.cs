/*
 * Script action with no parameters that reads GetCurGroupIndex from the unit's AI manager, not
 * from a room controller, and exposes it as the numeric return.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetCurGroupIndex")]
public class GetCurGroupIndex : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetCurGroupIndex();
    }

    public override string GetActionName()
    {
        return "GetCurGroupIndex";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetCurGroupIndex();

        return true;
    }
}
