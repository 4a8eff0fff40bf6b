/*
 * Script condition that reads one unsigned target unit ID and asks the evaluated unit's AI manager
 * whether CheckTargetFaction holds for it.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CheckTargetFaction")]
public class CheckTargetFaction : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CheckTargetFaction();
    }

    public override string GetConditionName()
    {
        return "CheckTargetFaction";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Definition fails if the ID can't be read.
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.CheckTargetFaction(m_dwTargerUnitID);
    }

    /// <summary>
    /// Starts at 0 on each new copy and is set only by _DefineParam.
    /// </summary>
    private uint m_dwTargerUnitID;
}
