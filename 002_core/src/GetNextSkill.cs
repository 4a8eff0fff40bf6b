/*
 * AI action with no script parameters that stores the unit AI manager's GetNextSkill result in
 * m_dReturn and always reports success.
 */
using OBBENOR;
using GameCore;

public class GetNextSkill : CUserAction
{
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires the AI unit to be a CUnit with a UnitAiMgr.
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetNextSkill();

        return true;
    }

    public GetNextSkill()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetNextSkill();
    }

    public override string GetActionName()
    {
        return "GetNextSkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
