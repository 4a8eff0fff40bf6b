/*
 * Script condition with no parameters. It casts the evaluated AI unit to a CUnit and returns
 * whatever that unit's AI manager reports from CanMoveWithoutSkill.
 */
using GameCore;
using OBBENOR;

[GEClass("ConditionCode_条件代码/CanMoveWithoutSkill")]
public class CanMoveWithoutSkill : CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new CanMoveWithoutSkill();
    }

    public override string GetConditionName()
    {
        return "CanMoveWithoutSkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;
        return tpUnit.UnitAiMgr.CanMoveWithoutSkill();
    }
}
