/*
 * Script action with no parameters that reads GetCurRegionIndex from the unit's AI manager, not
 * from a room controller, and exposes it as the numeric return.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetCurRegionIndex")]
public class GetCurRegionIndex : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetCurRegionIndex();
    }

    public override string GetActionName()
    {
        return "GetCurRegionIndex";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetCurRegionIndex();

        return true;
    }
}
