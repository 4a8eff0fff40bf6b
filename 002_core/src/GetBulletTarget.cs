/*
 * Script action with no parameters that sets its numeric return to the GetTargetID value from the
 * unit's AI manager.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetBulletTarget")]
public class GetBulletTarget : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetBulletTarget();
    }

    public override string GetActionName()
    {
        return "GetBulletTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        // The ID is handed back as it is, with no check on whether a target exists.
        m_dReturn = tpUnit.UnitAiMgr.GetTargetID();

        return true;
    }
}
