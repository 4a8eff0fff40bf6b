/*
 * Script condition that ignores the unit it is checked on and reads MissionStart from the scene of
 * the singleton core, counting a missing scene as not started.
 */
using GameCore;
using core;
using OBBENOR;

[GEClass("ConditionCode_条件代码/IsMissionStart")]
public class IsMissionStart : OBBENOR.CConditionBase
{
    public override OBBENOR.CConditionBase CreateCopy()
    {
        return new IsMissionStart();
    }

    public override string GetConditionName()
    {
        return "IsMissionStart";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(OBBENOR.IAiUnit pAiUnit)
    {
        CCore core = CSingletonCore.Instance().Core;
        return core.Scene != null?core.Scene.MissionStart:false;
    }
}
