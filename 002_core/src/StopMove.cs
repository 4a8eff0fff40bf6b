/*
 * Parameterless action that tells the unit's AI manager to stop moving. It reports success every
 * time and leaves m_dReturn unset.
 */
using OBBENOR; 
using System.Xml.Serialization;

public class StopMove : CUserAction
{
	protected override bool _Execute (IAiUnit pAiUnit)
	{
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		pUnit.UnitAiMgr.StopMove();
		return true;
	}

	public StopMove() : base()
    {
	}

	public override CActionBase CreateCopy()
	{
		StopMove pAStopMove = new StopMove();
		
		return pAStopMove;
	}
	
    public override string GetActionName()
	{
		return "StopMove";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		return true;
	}
};
