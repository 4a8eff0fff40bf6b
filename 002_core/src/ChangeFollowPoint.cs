/*
 * Script action with no parameters that calls ChangeFollowPoint on the unit's AI manager and
 * stores the outcome as its numeric return, 1 for true and 0 for false.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/ChangeFollowPoint")]
public class ChangeFollowPoint : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new ChangeFollowPoint();
    }

    public override string GetActionName()
    {
        return "ChangeFollowPoint";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.ChangeFollowPoint() ? 1 : 0;

        return true;
    }
}
