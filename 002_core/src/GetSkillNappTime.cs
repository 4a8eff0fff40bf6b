/*
 * AI action with no script parameters that copies the unit AI manager's GetSkillNappTime value
 * into m_dReturn; execution always returns true.
 */
using OBBENOR;
using GameCore;


public class GetSkillNappTime : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetSkillNappTime();

        return true;
    }

    public GetSkillNappTime()
    {

    }

    public override CActionBase CreateCopy()
    {
        return new GetSkillNappTime();
    }

    public override string GetActionName()
    {
        return "GetSkillNappTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
