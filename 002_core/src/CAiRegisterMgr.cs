/*
 * Registers the game's AI building blocks with an AI controller: a fixed list of action objects
 * through RegisterAction, then a fixed list of condition objects through RegisterCondition, each
 * passed as one newly constructed instance. The method stops at the first registration the
 * controller rejects and reports false. Registrations made before that point are not undone here,
 * so a false result can leave the controller partly filled. A null controller is rejected before
 * any call. Several of the registered actions (SetUnitState, StartMove, StopMove,
 * StopSkillAfterThisState, StopSkillImmediately, WanderMove) are defined further on as CUserAction
 * subclasses.
 */
using OBBENOR;

/// <summary>
/// Holds no fields and its one member is static, so it is called on the type and needs no instance.
/// </summary>
public class CAiRegisterMgr
{
	/// <summary>
	/// Returns true only when the controller is non-null and every RegisterAction and
	/// RegisterCondition call below returned true. Because each failure returns at once, an entry
	/// the controller refuses also keeps every entry listed after it from being attempted.
	/// </summary>
	public static bool RegisterAllAi(IAiController pAiController)
	{
		/// 动作
		if (null == pAiController)
		{
			// A null controller yields false rather than an exception, and nothing is registered.
			return false;
		}
		// Actions come first, listed in name order. The order only decides which entry is reached
		// first and where the run of checks stops on a failure, so a new action can go at its
		// place in the name order.
		if (!pAiController.RegisterAction(new AICastSkill()))
		{
			// Each block repeats one shape: construct, register, and return false on refusal. The
			// conditions below keep the same shape with RegisterCondition.
			return false;
		}		
		if (!pAiController.RegisterAction(new ActivatePreGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ActivateStaticNpc()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new AttackNeighbor()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new BeforeWuShuangGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new BeforeWuShuangRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ChangeFollowPoint()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ChangeIsStartRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ChangeUnitSpeed()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CheckHeroChange()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CheckWait2AddWaves()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ClearAiTarget()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CloseAllDoor()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CloseDoor()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CreateNpcGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CreatePreGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CreateRandMoveDest()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new CreateStaticNpc()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new EndOfflineArena()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new FailCampaign()))
		{
			return false;
		}		
		// The Get-prefixed actions run from here through GetWanderRange, each built with its
		// constructor's defaults like every other entry.
		if (!pAiController.RegisterAction(new GetAfterSkillNappTime()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetAiTarget()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetAreanWaitTime()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetBulletSkillID()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetBulletTarget()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetCheckMoveNappIntervalTime()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetCurGroupIndex()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetCurRegionIndex()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetGeneralSkillID()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetGeneralSkillRange()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetHuntRange()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetMoveDestPosX()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetMoveDestPosZ()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetMoveNappRate()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetMoveNappTime()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetNextRegionIndex()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetNextSkill()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetNpcGroupCount()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetRand()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetRegionCount()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetRegionPosX()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetRegionPosY()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetSkillNappRate()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetSkillNappTime()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetSkillRange()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetUnitDistance()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetUnitPosX()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetUnitPosZ()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetWaitTimeBeforeEnd()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetWaitTimeBeforeGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetWaitTimeBeforeRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new GetWanderRange()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new HeroPositionX()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new HeroPositionZ()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new IsTargerUnitDead()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new KillAllNpc()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new MoveBackBeforeCast()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new MoveTo()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new OnFinishRoomSceneGroup()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new OnFinishRoomSceneRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new OpenDoor()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new PlayChat()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new PlayCutScene()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new PlayIdleOnStand()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new RandMoveDestX()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new RandMoveDestZ()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new ReleaseLastAttackPoint()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new RotateToAttackTarget()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SelectAttackTarget()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SelectClosestBattleNpc()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SelectMoveDestPosBySkill()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SelectSkill()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SetHasAttacked()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new SetNpcActivate()))
		{
			return false;
		}		
		// SetUnitState registers with an empty state string. The string it later hands to the
		// unit's AI manager is read by its _DefineParam from the string table.
		if (!pAiController.RegisterAction(new SetUnitState()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new StartAfraid()))
		{
			return false;
		}		
		// StartMove registers with destination 0, 0 and target ID 0. Its _DefineParam reads its
		// three numbers in X, Z, target order.
		if (!pAiController.RegisterAction(new StartMove()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new StartSmallJump()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new StopMe()))
		{
			return false;
		}		
		// StopMove, StopSkillAfterThisState and StopSkillImmediately take no parameters, so the
		// instances registered here need nothing more to run.
		if (!pAiController.RegisterAction(new StopMove()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new StopSkillAfterThisState()))
		{
			return false;
		}		
		if (!pAiController.RegisterAction(new StopSkillImmediately()))
		{
			return false;
		}		
		// WanderMove registers with a range of 0 until its _DefineParam reads its one number.
		if (!pAiController.RegisterAction(new WanderMove()))
		{
			return false;
		}		
		// This is the last action. A false here still returns before any condition is registered.
		if (!pAiController.RegisterAction(new WinCampaign()))
		{
			return false;
		}		
		/// 条件
		if (!pAiController.RegisterCondition(new AlawaysAim()))
		{
			// Conditions use RegisterCondition, a separate call from RegisterAction. If one is
			// rejected, all the actions above stay registered and the remaining conditions are
			// skipped.
			return false;
		}		
		if (!pAiController.RegisterCondition(new AutoSteering()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CanCastSkill()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CanInterruptible()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CanMove()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CanMoveWithoutSkill()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CheckBullet()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CheckCastSkillDistance()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CheckDistance()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CheckTargetFaction()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new CheckTimeLimit()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new HasBattleNpcInArea()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new HasPlayer()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new HasPlayerInArea()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsAllEnemyDead()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsAllHeroDead()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsCastByAi()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsCasting()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsDead()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsFinishThishRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsGroupClear()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsInSpecialStatus()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsLastPointWalkable()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsMissionStart()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsMoveBetweenRegion()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsMoving()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsStopMove()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new IsTooClose()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new RegionClear()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new RegionPreGroupClear()))
		{
			return false;
		}		
		if (!pAiController.RegisterCondition(new RegionStaticNpcClear()))
		{
			return false;
		}		
		// WinOnTimeout is the final registration. A condition appended after it keeps the name
		// order only if its name sorts later.
		if (!pAiController.RegisterCondition(new WinOnTimeout()))
		{
			return false;
		}		
		// Reached only when the controller accepted every action and condition above.
		return true;
	}
};    
