/*
 * Parameterless action that asks the unit's AI manager to stop the current skill at once.
 * m_dReturn gets 1 or 0 from the manager's answer, and _Execute always returns true.
 */
using OBBENOR; 
using System.Xml.Serialization;
public class StopSkillImmediately : CUserAction
{
	protected override bool _Execute (IAiUnit pAiUnit)
	{	
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		m_dReturn = pUnit.UnitAiMgr.StopSkillImmediately() ? 1 : 0;
	    return true;
	}

	public StopSkillImmediately() : base()
    {
	}

	public override CActionBase CreateCopy()
	{
		StopSkillImmediately pAStopCastImmediately = new StopSkillImmediately();
		
		return pAStopCastImmediately;
	}
	
    public override string GetActionName()
	{
		return "StopSkillImmediately";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		return true;
	}
};
