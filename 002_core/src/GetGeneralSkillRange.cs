/*
 * Script action with no parameters that copies the unit AI manager's GetGeneralSkillRange value
 * into the action's numeric return for scripts to compare against.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetGeneralSkillRange")]
public class GetGeneralSkillRange : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetGeneralSkillRange();
    }

    public override string GetActionName()
    {
        return "GetGeneralSkillRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetGeneralSkillRange();

        return true;
    }
}
