/*
 * Script condition that reads one unsigned target unit ID and holds when the unit's AI manager
 * answers true to CheckDistance for that ID.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CheckDistance")]
public class CheckDistance : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CheckDistance();
    }

    public override string GetConditionName()
    {
        return "CheckDistance";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return  tpUnit.UnitAiMgr.CheckDistance(m_dwTargerUnitID);
    }

    /// <summary>
    /// Filled only by _DefineParam; a fresh copy from CreateCopy holds 0.
    /// </summary>
    private uint m_dwTargerUnitID;
}
