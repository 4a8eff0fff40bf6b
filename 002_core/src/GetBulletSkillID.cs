/*
 * Script action with no parameters that sets its numeric return to the GetSkillID value from the
 * unit's AI manager.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetBulletSkillID")]
public class GetBulletSkillID : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetBulletSkillID();
    }

    public override string GetActionName()
    {
        return "GetBulletSkillID";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        CUnit tpUnit = pAiUnit as CUnit;

        // The value is returned as it is; no lookup or conversion happens here.
        m_dReturn = tpUnit.UnitAiMgr.GetSkillID();

        return true;
    }
}
