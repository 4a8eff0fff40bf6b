/*
 * Parameterless action that asks the unit's AI manager to stop the current skill once its present
 * state ends. The manager's answer goes into m_dReturn as 1 or 0, while _Execute itself always
 * returns true.
 */
using OBBENOR; 
using System.Xml.Serialization;

public class StopSkillAfterThisState : CUserAction
{
	protected override bool _Execute (IAiUnit pAiUnit)
	{	
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		m_dReturn = pUnit.UnitAiMgr.StopSkillAfterThisState() ? 1 : 0;
	    return true;
	}
	
	public StopSkillAfterThisState() : base()
    {
	}

	public override CActionBase CreateCopy()
	{
		StopSkillAfterThisState pAStopCastAfterThisState = new StopSkillAfterThisState();
		
		return pAStopCastAfterThisState;
	}
	
    public override string GetActionName()
	{
		return "StopSkillAfterThisState";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		return true;
	}
};
