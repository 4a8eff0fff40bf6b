/*
 * Supplies named actions and conditions that run against an AI unit, in two groups. The first
 * group casts the unit to CRoomSceneController and drives room regions, doors and NPC groups; the
 * rest cast it to CUnit and delegate to its UnitAiMgr. Each class pairs its name with a CreateCopy
 * that returns a fresh instance with zeroed fields, and a _DefineParam that reads its numeric
 * arguments in field order. Actions that produce a value write it to m_dReturn, while conditions
 * return their test from _Check.
 */
using System;
using OBBENOR;
using GameCore;

/// <summary>
/// Takes one number, the region index, and forwards it to the controller's CloseDoor; _Execute
/// returns true after the call.
/// </summary>
public class CloseDoor:CUserAction
{
	int m_nRegionIndex;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.CloseDoor(m_nRegionIndex);
		return true;
	}
	/// <summary>
	/// The copy is built with the default constructor, so its region index is zero rather than this
	/// instance's value.
	/// </summary>
	public override CActionBase CreateCopy()
	{
		return new CloseDoor();
	}
	public override string GetActionName()
	{
		return "CloseDoor";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		// Fails the whole definition as soon as the first argument cannot be read as a number.
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		return true;
	}
	public CloseDoor()
	{
	}
}

/// <summary>
/// Reads region index then group index; the order of the two DEFINE_NUMBER_PARAM calls fixes the
/// argument order, so swapping them would swap the meaning of the config values.
/// </summary>
public class CreateNpcGroup:CUserAction
{
	int m_nRegionIndex;
	int m_nGroupIndex;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.CreateNpcGroup(m_nRegionIndex, m_nGroupIndex);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new CreateNpcGroup();
	}
	public override string GetActionName()
	{
		return "CreateNpcGroup";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
		{
			return false; 
		}
		return true;
	}
	public CreateNpcGroup()
	{
	}
}

/// <summary>
/// Same one-argument shape as CloseDoor, forwarding the region index to the controller's
/// CreateStaticNpc.
/// </summary>
public class CreateStaticNpc:CUserAction
{
	int m_nRegionIndex;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.CreateStaticNpc(m_nRegionIndex);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new CreateStaticNpc();
	}
	public override string GetActionName()
	{
		return "CreateStaticNpc";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		return true;
	}
	public CreateStaticNpc()
	{
	}
}

public class GetNpcGroupCount:CUserAction
{
	int m_nRegionIndex;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		// The controller's group count for the region becomes the action's value in m_dReturn,
		// separate from the true that _Execute returns.
		m_dReturn = roomSceneController.GetNpcGroupCount(m_nRegionIndex);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetNpcGroupCount();
	}
	public override string GetActionName()
	{
		return "GetNpcGroupCount";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		return true;
	}
	public GetNpcGroupCount()
	{
	}
}

/// <summary>
/// Takes no arguments and returns the controller's RegionCount through m_dReturn.
/// </summary>
public class GetRegionCount:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		m_dReturn = roomSceneController.RegionCount;
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetRegionCount();
	}
	public override string GetActionName()
	{
		return "GetRegionCount";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetRegionCount()
	{
	}
}

/// <summary>
/// A condition rather than an action: the region index is read once and each _Check asks
/// HasPlayerInRegion for it.
/// </summary>
public class HasPlayer:CConditionBase
{
	int m_nRegionIndex;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		return roomSceneController.HasPlayerInRegion(m_nRegionIndex);
	}
	public override CConditionBase CreateCopy()
	{
		return new HasPlayer();
	}
	public override string GetConditionName()
	{
		return "HasPlayer";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		return true;
	}
	public HasPlayer()
	{
	}
}

public class KillAllNpc:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		// Goes through the controller's Scene rather than the controller itself, and takes no
		// arguments.
		roomSceneController.Scene.KillAllNpc();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new KillAllNpc();
	}
	public override string GetActionName()
	{
		return "KillAllNpc";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public KillAllNpc()
	{
	}
}

public class OnFinishRoomSceneGroup:CUserAction
{
	/// <summary>
	/// The single argument is a total count handed to OnFinishRoomSceneGroup, not a region index.
	/// </summary>
	int m_nTotalFinishGroupCount;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.OnFinishRoomSceneGroup(m_nTotalFinishGroupCount);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new OnFinishRoomSceneGroup();
	}
	public override string GetActionName()
	{
		return "OnFinishRoomSceneGroup";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nTotalFinishGroupCount))
		{
			return false; 
		}
		return true;
	}
	public OnFinishRoomSceneGroup()
	{
	}
}

public class OnFinishRoomSceneRegion:CUserAction
{
	/// <summary>
	/// Its argument is a region ID, passed unchanged to OnFinishRoomSceneRegion.
	/// </summary>
	int m_nRegionID;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.OnFinishRoomSceneRegion(m_nRegionID);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new OnFinishRoomSceneRegion();
	}
	public override string GetActionName()
	{
		return "OnFinishRoomSceneRegion";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionID))
		{
			return false; 
		}
		return true;
	}
	public OnFinishRoomSceneRegion()
	{
	}
}

/// <summary>
/// Counterpart of CloseDoor with the same single region-index argument.
/// </summary>
public class OpenDoor:CUserAction
{
	int m_nRegionIndex;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		roomSceneController.OpenDoor(m_nRegionIndex);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new OpenDoor();
	}
	public override string GetActionName()
	{
		return "OpenDoor";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		return true;
	}
	public OpenDoor()
	{
	}
}

/// <summary>
/// Condition reading region index then group index, in that order, and returning the controller's
/// RegionClear result.
/// </summary>
public class RegionClear:CConditionBase
{
	int m_nRegionIndex;
	int m_nGroupIndex;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
		return roomSceneController.RegionClear(m_nRegionIndex, m_nGroupIndex);
	}
	public override CConditionBase CreateCopy()
	{
		return new RegionClear();
	}
	public override string GetConditionName()
	{
		return "RegionClear";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
		{
			return false; 
		}
		return true;
	}
	public RegionClear()
	{
	}
}

/// <summary>
/// From here the classes cast the unit to CUnit and call its UnitAiMgr instead of a room
/// controller.
/// </summary>
public class AICastSkill:CUserAction
{
	int m_nSkillID;
	uint m_dwTargerUnitID;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		// The cast result is stored as 1 for true and 0 for false; the int skill ID is cast to
		// UInt32, so -1 would become 4294967295.
		m_dReturn = (pUnit.UnitAiMgr.CastSkill((UInt32)m_nSkillID, m_dwTargerUnitID) ? 1 : 0);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new AICastSkill();
	}
	public override string GetActionName()
	{
		return "AICastSkill";
	}
	/// <summary>
	/// Skill ID first, then the target unit ID read into a uint field.
	/// </summary>
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nSkillID))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
		{
			return false; 
		}
		return true;
	}
	public AICastSkill()
	{
	}
}

public class CanCastSkill:CConditionBase
{
	/// <summary>
	/// Unlike AICastSkill's int, the skill ID here is a ushort, so the argument is read into a
	/// 16-bit field.
	/// </summary>
	ushort m_wSkillID;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		return pUnit.UnitAiMgr.CanCastSkill(m_wSkillID);
	}
	public override CConditionBase CreateCopy()
	{
		return new CanCastSkill();
	}
	public override string GetConditionName()
	{
		return "CanCastSkill";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_wSkillID))
		{
			return false; 
		}
		return true;
	}
	public CanCastSkill()
	{
	}
}

public class CanMove:CConditionBase
{
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		// Reads the unit's own CanMove property rather than going through UnitAiMgr.
		return pUnit.CanMove;
	}
	public override CConditionBase CreateCopy()
	{
		return new CanMove();
	}
	public override string GetConditionName()
	{
		return "CanMove";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public CanMove()
	{
	}
}

/// <summary>
/// Same argument pair and order as AICastSkill, but the int skill ID goes uncast to
/// CheckCastSkillDistance.
/// </summary>
public class CheckCastSkillDistance:CConditionBase
{
	int m_nSkillID;
	uint m_dwTargerUnitID;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		return pUnit.UnitAiMgr.CheckCastSkillDistance(m_nSkillID, m_dwTargerUnitID);
	}
	public override CConditionBase CreateCopy()
	{
		return new CheckCastSkillDistance();
	}
	public override string GetConditionName()
	{
		return "CheckCastSkillDistance";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nSkillID))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
		{
			return false; 
		}
		return true;
	}
	public CheckCastSkillDistance()
	{
	}
}

/// <summary>
/// Takes no arguments and leaves m_dReturn untouched; only the change made inside UnitAiMgr
/// matters.
/// </summary>
public class CreateRandMoveDest:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		pUnit.UnitAiMgr.CreateRandMoveDest();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new CreateRandMoveDest();
	}
	public override string GetActionName()
	{
		return "CreateRandMoveDest";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public CreateRandMoveDest()
	{
	}
}

/// <summary>
/// Getter pattern shared by the following actions: no arguments, and the UnitAiMgr result is copied
/// into m_dReturn.
/// </summary>
public class GetCheckMoveNappIntervalTime:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetCheckMoveNappIntervalTime();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetCheckMoveNappIntervalTime();
	}
	public override string GetActionName()
	{
		return "GetCheckMoveNappIntervalTime";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetCheckMoveNappIntervalTime()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetGeneralSkillID through m_dReturn.
/// </summary>
public class GetGeneralSkillID:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetGeneralSkillID();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetGeneralSkillID();
	}
	public override string GetActionName()
	{
		return "GetGeneralSkillID";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetGeneralSkillID()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetHuntRange through m_dReturn.
/// </summary>
public class GetHuntRange:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetHuntRange();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetHuntRange();
	}
	public override string GetActionName()
	{
		return "GetHuntRange";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetHuntRange()
	{
	}
}

/// <summary>
/// Returns the X of the move destination through m_dReturn.
/// </summary>
public class GetMoveDestPosX:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetMoveDestPosX();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetMoveDestPosX();
	}
	public override string GetActionName()
	{
		return "GetMoveDestPosX";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetMoveDestPosX()
	{
	}
}

/// <summary>
/// Z partner of GetMoveDestPosX, also through m_dReturn.
/// </summary>
public class GetMoveDestPosZ:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetMoveDestPosZ();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetMoveDestPosZ();
	}
	public override string GetActionName()
	{
		return "GetMoveDestPosZ";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetMoveDestPosZ()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetMoveNappRate through m_dReturn.
/// </summary>
public class GetMoveNappRate:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetMoveNappRate();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetMoveNappRate();
	}
	public override string GetActionName()
	{
		return "GetMoveNappRate";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetMoveNappRate()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetMoveNappTime through m_dReturn.
/// </summary>
public class GetMoveNappTime:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetMoveNappTime();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetMoveNappTime();
	}
	public override string GetActionName()
	{
		return "GetMoveNappTime";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetMoveNappTime()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetWanderRange through m_dReturn.
/// </summary>
public class GetWanderRange:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetWanderRange();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new GetWanderRange();
	}
	public override string GetActionName()
	{
		return "GetWanderRange";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public GetWanderRange()
	{
	}
}

public class HasBattleNpcInArea:CConditionBase
{
	/// <summary>
	/// The range is read once as a float and passed to HasBattleNpcInArea at each check.
	/// </summary>
	float m_fBattleAreaRange;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		return pUnit.UnitAiMgr.HasBattleNpcInArea(m_fBattleAreaRange);
	}
	public override CConditionBase CreateCopy()
	{
		return new HasBattleNpcInArea();
	}
	public override string GetConditionName()
	{
		return "HasBattleNpcInArea";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_fBattleAreaRange))
		{
			return false; 
		}
		return true;
	}
	public HasBattleNpcInArea()
	{
	}
}

public class HasPlayerInArea:CConditionBase
{
	/// <summary>
	/// The float argument, stored as m_fHuntRange, goes to HasPlayerInArea at each check.
	/// </summary>
	float m_fHuntRange;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		return pUnit.UnitAiMgr.HasPlayerInArea(m_fHuntRange);
	}
	public override CConditionBase CreateCopy()
	{
		return new HasPlayerInArea();
	}
	public override string GetConditionName()
	{
		return "HasPlayerInArea";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_fHuntRange))
		{
			return false; 
		}
		return true;
	}
	public HasPlayerInArea()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's GetHeroPositionX through m_dReturn.
/// </summary>
public class HeroPositionX:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetHeroPositionX();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new HeroPositionX();
	}
	public override string GetActionName()
	{
		return "HeroPositionX";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public HeroPositionX()
	{
	}
}

/// <summary>
/// Z partner of HeroPositionX, through m_dReturn.
/// </summary>
public class HeroPositionZ:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.GetHeroPositionZ();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new HeroPositionZ();
	}
	public override string GetActionName()
	{
		return "HeroPositionZ";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public HeroPositionZ()
	{
	}
}

public class IsDead:CConditionBase
{
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		// Asks UnitAiMgr rather than the unit directly.
		return pUnit.UnitAiMgr.IsDead();
	}
	public override CConditionBase CreateCopy()
	{
		return new IsDead();
	}
	public override string GetConditionName()
	{
		return "IsDead";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public IsDead()
	{
	}
}

/// <summary>
/// Takes the skill ID and target unit ID pair in the same order as CheckCastSkillDistance.
/// </summary>
public class IsLastPointWalkable:CConditionBase
{
	int m_nSkillID;
	uint m_dwTargerUnitID;
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		return pUnit.UnitAiMgr.IsLastPointWalkable(m_nSkillID, m_dwTargerUnitID);
	}
	public override CConditionBase CreateCopy()
	{
		return new IsLastPointWalkable();
	}
	public override string GetConditionName()
	{
		return "IsLastPointWalkable";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_nSkillID))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
		{
			return false; 
		}
		return true;
	}
	public IsLastPointWalkable()
	{
	}
}

public class IsMoving:CConditionBase
{
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		// Answered by UnitAiMgr's IsMoving, with no arguments.
		return pUnit.UnitAiMgr.IsMoving();
	}
	public override CConditionBase CreateCopy()
	{
		return new IsMoving();
	}
	public override string GetConditionName()
	{
		return "IsMoving";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public IsMoving()
	{
	}
}

public class IsStopMove:CConditionBase
{
	protected override bool _Check(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		// Answered by UnitAiMgr's IsStopMove, with no arguments.
		return pUnit.UnitAiMgr.IsStopMove();
	}
	public override CConditionBase CreateCopy()
	{
		return new IsStopMove();
	}
	public override string GetConditionName()
	{
		return "IsStopMove";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public IsStopMove()
	{
	}
}

public class IsTooClose:CConditionBase
{
	protected override bool _Check(IAiUnit pAiUnit)
	{
		return true;
	}
	public override CConditionBase CreateCopy()
	{
		return new IsTooClose();
	}
	public override string GetConditionName()
	{
		return "IsTooClose";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public IsTooClose()
	{
	}
}

/// <summary>
/// X then Z are read as floats when parameters are defined, so each execution moves toward that
/// same point.
/// </summary>
public class MoveTo:CUserAction
{
	float m_fMoveDestX;
	float m_fMoveDestZ;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		pUnit.UnitAiMgr.MoveTo(m_fMoveDestX, m_fMoveDestZ);
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new MoveTo();
	}
	public override string GetActionName()
	{
		return "MoveTo";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if(!DEFINE_NUMBER_PARAM(out m_fMoveDestX))
		{
			return false; 
		}
		if(!DEFINE_NUMBER_PARAM(out m_fMoveDestZ))
		{
			return false; 
		}
		return true;
	}
	public MoveTo()
	{
	}
}

/// <summary>
/// Returns UnitAiMgr's RandMoveDestX through m_dReturn.
/// </summary>
public class RandMoveDestX:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.RandMoveDestX();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new RandMoveDestX();
	}
	public override string GetActionName()
	{
		return "RandMoveDestX";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public RandMoveDestX()
	{
	}
}

/// <summary>
/// Z partner of RandMoveDestX, through m_dReturn.
/// </summary>
public class RandMoveDestZ:CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		CUnit pUnit = (pAiUnit as CUnit);
		m_dReturn = pUnit.UnitAiMgr.RandMoveDestZ();
		return true;
	}
	public override CActionBase CreateCopy()
	{
		return new RandMoveDestZ();
	}
	public override string GetActionName()
	{
		return "RandMoveDestZ";
	}
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		return true;
	}
	public RandMoveDestZ()
	{
	}
}
