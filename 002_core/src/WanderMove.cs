/*
 * Action that makes the unit wander within a configured range around its birth position. It passes
 * the birth X and Z, not the current position. The range is its only parameter, and m_dReturn is
 * not set.
 */
using OBBENOR; 
using System.Xml.Serialization;

public class WanderMove : CUserAction
{	
	// float m_fWanderRange
	private float m_fWanderRange;


	protected override bool _Execute (IAiUnit pAiUnit)
	{	
		GameCore.CUnit pUnit = pAiUnit as GameCore.CUnit;
		pUnit.UnitAiMgr.WanderMove(pUnit.BirthPos.m_fX, pUnit.BirthPos.m_fZ, m_fWanderRange);
		return true;
	}

	public WanderMove() : base()
    {		
		m_fWanderRange = 0.0f;		
	}

	public override CActionBase CreateCopy()
	{
		WanderMove pAWanderMove = new WanderMove();
		
		return pAWanderMove;
	}
	
    public override string GetActionName()
	{
		return "WanderMove";
	}
	
	protected override bool _DefineParam(CStringTable roStringTable)
	{		
		if(!DEFINE_NUMBER_PARAM(out m_fWanderRange)) return false;

		return true;
	}
};
