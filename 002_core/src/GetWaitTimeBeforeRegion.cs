/*
 * Script action with no parameters whose numeric return is always 0. It reads nothing from the
 * unit, so every run gives the same result.
 */
using GameCore;
using OBBENOR;

[GEClass("ActionCode_脚本代码/GetWaitTimeBeforeRegion")]
public class GetWaitTimeBeforeRegion : CUserAction
{
    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeRegion();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(OBBENOR.IAiUnit pAiUnit)
    {
        m_dReturn = 0;
        return true;
    }
}
