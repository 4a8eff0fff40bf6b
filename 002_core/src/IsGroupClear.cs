/*
 * Script condition taking a region index and a group index that passes when the unit AI manager's
 * IsGroupClear reports true for that pair.
 */
using OBBENOR;
using GameCore;


public class IsGroupClear : CConditionBase
{
    private int m_nRegionIndex = 0;
    private int m_nGroupIndex = 0;

    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        return pUnit.UnitAiMgr.IsGroupClear(m_nRegionIndex, m_nGroupIndex);
    }

    public IsGroupClear()
    {

    }

    public override CConditionBase CreateCopy()
    {
        return new IsGroupClear();
    }

    public override string GetConditionName()
    {
        return "IsGroupClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Parameters are read in order, region index first and then group index, so script
        // arguments must follow that order.
        if (!this.DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        if (!this.DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }
        return true;
    }

}
