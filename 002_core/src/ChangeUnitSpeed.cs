/*
 * Script action with no parameters that asks the unit's AI manager to ChangeUnitSpeed and sets its
 * numeric result to 1.0 when that call reports true, and to 0.0 otherwise.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ChangeUnitSpeed")]
public class ChangeUnitSpeed : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new ChangeUnitSpeed();
    }

    public override string GetActionName()
    {
        return "ChangeUnitSpeed";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.ChangeUnitSpeed() ? 1.0f : 0.0f;

        return true;
    }
}
