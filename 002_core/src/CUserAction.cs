using OBBENOR;

/// <summary>
/// Base of the game's AI actions: hands the run-time data's unit (a CUnit or a scene controller)
/// to the action, as CConditionBase.Check does for conditions.
/// </summary>
public abstract class CUserAction : CActionBase
{
    protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
    {
        return _Execute(roAiRunTimeData.GetAiUnit());
    }

    protected abstract bool _Execute(IAiUnit pAiUnit);
}
