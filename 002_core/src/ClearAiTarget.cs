/*
 * Script action with no parameters that asks the unit's AI manager to ClearTarget and returns 1 if
 * it reports true, 0 otherwise.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ClearAiTarget")]
public class ClearAiTarget : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new ClearAiTarget();
    }

    public override string GetActionName()
    {
        return "ClearAiTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.ClearTarget() ? 1 : 0;

        return true;
    }
}
