/*
 * AI action with no script parameters that copies the unit AI manager's GetSkillNappRate value
 * into m_dReturn; execution always returns true.
 */
using OBBENOR;
using GameCore;


public class GetSkillNappRate : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetSkillNappRate();

        return true;
    }

    public GetSkillNappRate()
    {

    }

    public override CActionBase CreateCopy()
    {
        return new GetSkillNappRate();
    }

    public override string GetActionName()
    {
        return "GetSkillNappRate";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
