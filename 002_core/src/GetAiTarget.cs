/*
 * Script action with no parameters that stores the value from the unit AI manager's GetAiTarget in
 * its numeric return for the script to use.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetAiTarget")]
public class GetAiTarget : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetAiTarget();
    }

    public override string GetActionName()
    {
        return "GetAiTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetAiTarget();

        return true;
    }
}
