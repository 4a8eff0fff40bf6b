/*
 * Action that asks the unit's AI manager to start moving toward a destination X/Z or a target
 * unit. It stores 1.0 or 0.0 in m_dReturn from the manager's answer, and _Execute returns true
 * even when the move is refused.
 */
using OBBENOR; 
using System.Xml.Serialization;

public class StartMove : CUserAction
{
	// float m_fMoveDestX
	private float m_fMoveDestX;
	// float m_fMoveDestZ
	private float m_fMoveDestZ;
	private uint m_dwTargerUnitID;

	protected override bool _Execute (IAiUnit pAiUnit)
	{	
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		m_dReturn = pUnit.UnitAiMgr.StartMove(m_fMoveDestX, m_fMoveDestZ, m_dwTargerUnitID) ? 1.0f : 0.0f;
		return true;
	}

	public StartMove() : base()
    {		
		m_fMoveDestX = 0.0f;	
		m_fMoveDestZ = 0.0f;
		m_dwTargerUnitID = 0;
	}

	public override CActionBase CreateCopy()
	{
		StartMove pAStartMove = new StartMove();
		
		return pAStartMove;
	}
	
    public override string GetActionName()
	{
		return "StartMove";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		// The three parameters are read in this order, so configured values must come as X, then
		// Z, then target unit ID.
		if(!DEFINE_NUMBER_PARAM(out m_fMoveDestX)) return false;
		if(!DEFINE_NUMBER_PARAM(out m_fMoveDestZ)) return false;
		if(!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID)) return false;


		return true;
	}
};
