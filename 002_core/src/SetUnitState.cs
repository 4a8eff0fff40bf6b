/*
 * Action that hands one string parameter to the unit's AI manager as its new state; _DefineParam
 * reads that string from the string table. It stores 1 in m_dReturn when the manager accepts the
 * state and 0 otherwise, while _Execute itself returns true.
 */
using OBBENOR; 
using System.Xml.Serialization;

public class SetUnitState : CUserAction
{
	private string m_strUnitState;
	

	protected override bool _Execute (IAiUnit pAiUnit)
	{	
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		m_dReturn = pUnit.UnitAiMgr.SetUnitState(m_strUnitState) ? 1 : 0;
		return true;
	}

	public SetUnitState() : base()
    {		
		m_strUnitState = "";	
	}

	public override CActionBase CreateCopy()
	{
		SetUnitState pASetUnitState = new SetUnitState();
		
		return pASetUnitState;
	}
	
    public override string GetActionName()
	{
		return "SetUnitState";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		if(!DEFINE_STRING_PARAM(out m_strUnitState, roStringTable)) return false;
		
		return true;
	}
};
