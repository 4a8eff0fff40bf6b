/*
 * AI action that reads one numeric parameter, a skill ID, and stores the manager's GetSkillRange
 * result for that ID in m_dReturn.
 */
using OBBENOR;
using GameCore;


public class GetSkillRange : CUserAction
{
    private int m_nSkillID = 0;

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetSkillRange(m_nSkillID);

        return true;
    }

    public GetSkillRange()
    {
        m_nSkillID = 0;
    }

    /// <summary>
    /// The copy starts with skill ID 0 until its own _DefineParam runs.
    /// </summary>
    public override CActionBase CreateCopy()
    {
        return new GetSkillRange();
    }

    public override string GetActionName()
    {
        return "GetSkillRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if ( !this.DEFINE_NUMBER_PARAM(out m_nSkillID) )
        {
            return false;
        }

        return true;
    }

}
