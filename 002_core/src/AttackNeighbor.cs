/*
 * Script action with no parameters that asks the unit's AI manager to AttackNeighbor and exposes
 * the outcome as its numeric return value.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/AttackNeighbor")]
public class AttackNeighbor : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new AttackNeighbor();
    }

    public override string GetActionName()
    {
        return "AttackNeighbor";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        // true becomes 1 and false becomes 0.
        m_dReturn = tpUnit.UnitAiMgr.AttackNeighbor() ? 1 : 0;

        return true;
    }
}
