/*
 * AI action that takes one numeric script parameter, a region index, and stores the X value the
 * unit AI manager gives for that region in m_dReturn.
 */
using OBBENOR;
using GameCore;


public class GetRegionPosX : CUserAction
{
    private int m_nRegionIndex = 0;
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        m_dReturn = pUnit.UnitAiMgr.GetRegionPosX(m_nRegionIndex);

        return true;
    }

    public GetRegionPosX()
    {

    }

    public override CActionBase CreateCopy()
    {
        return new GetRegionPosX();
    }

    public override string GetActionName()
    {
        return "GetRegionPosX";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // If the region index cannot be read, the whole definition fails.
        if ( !this.DEFINE_NUMBER_PARAM(out m_nRegionIndex) )
        {
            return false;
        }

        return true;
    }

}
