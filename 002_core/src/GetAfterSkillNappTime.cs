/*
 * Script action with no parameters that copies the AI manager's GetNappTimeAfterSkill value into
 * its numeric return, so scripts can read it from the action's result.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetAfterSkillNappTime")]
public class GetAfterSkillNappTime : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetAfterSkillNappTime();
    }

    public override string GetActionName()
    {
        return "GetAfterSkillNappTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        m_dReturn = tpUnit.UnitAiMgr.GetNappTimeAfterSkill();

        return true;
    }
}
