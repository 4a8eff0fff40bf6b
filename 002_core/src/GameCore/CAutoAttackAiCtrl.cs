using System;
using core.skill;
using core.message;
using core.process;
using OBBENOR;
using core.unit;
using core;

namespace GameCore
{
	//
	// Summary:
	//     auto attack ai
	public class CAutoAttackAiCtrl : CAiCtrlBase
	{
		//
		// Summary:
		//     last cicle has buffer skill, cast it
		public void CastBufferSkill()
		{
			// Zero means no buffered skill.
			if(NextSkill == 0)
			{
				return;
			}
			
			int nTick = Environment.TickCount;
			// A buffered input older than 500 ms of Environment.TickCount is dropped; subtracting
			// the ticks keeps the test right across the wraparound of the signed tick counter.
			if(nTick - LastBufferTick > 500)
			{
				return;
			}
			
			// The unit is stopped and the running skill cancelled before the buffered skill is
			// cast, so the new cast does not compete with movement or the old skill.
			Core.PathMgr.StopMove(m_pUnit, true);
			CancleSkill();

			// Retargets when the target id is zero, dead or cannot be faced, so CastSkill gets the
			// current TargetUnitID.
			BeforeRealCastSkill();
			
			CastSkill(NextSkill, TargetUnitID);
			
			// Clearing the buffer means one input gives exactly one cast; later skill ends will
			// not replay it.
			NextSkill = 0;
			
			return;
		}
		
		//
		// Summary:
		//     last cicle has buffer charge, route to it
		public void DoBufferCharge()
		{
			if(!this.HasChargePoint)
			{
				return;
			}
			
			int nTick = Environment.TickCount;
			if(nTick - LastBufferTick > 500)
			{
				return;
			}
			
			Core.PathMgr.StopMove(m_pUnit, true);
			CancleSkill();
			
			// The flag is cleared before the charge request so a later skill end does not charge
			// again.
			this.HasChargePoint = false;
			Core.PathMgr.RequestDoubleClickCharge(m_pUnit, CGeometry2D.Point2ToFloatV3(this.ChargePoint));
			
			// Passed with isJoyOrClick false, so OnPlayerOperate posts a PlayerOperateMessage for
			// the double click state.
			this.OnPlayerOperate(EMoveState.MOVE_STATE_DOUBLECLICK, false);
		}
		
		//
		// Summary:
		//     last cicle has buffer move start, deal it
		public void DoBufferStartMove()
		{
			if(!this.HasStartMovePoint)
			{
				return;
			}
			
			int nTick = Environment.TickCount;
			if(nTick - LastBufferTick > 500)
			{
				return;
			}
			
			// Here the skill is cancelled before the stop, the reverse of the other two buffer
			// handlers.
			this.CancleSkill();
			Core.PathMgr.StopMove(m_pUnit, true);
			
			this.HasStartMovePoint = false;
			
			// The start move is carried out by the check timer, which is set to 10 and 25 on the
			// timer manager, not here.
			Core.TimerMgr.SetTimer(this.m_pCheckTimer, "CAutoAttackAiCtrl::DoBufferStartMove, CheckStartMove timer", 10, 25);
		}
		
		//
		// Summary:
		//     have joy cmd, stop
		public void StopSKillAfterOperator()
		{
			if(!this.m_pUnit.UnitAiMgr.HasJoyStick)
			{
				return;
			}
			
			Core.PathMgr.StopMove(m_pUnit, true);
			CancleSkill();
		}
		
		//
		// Summary:
		//     cast a skill if cicle finish
		//
		// Parameters:
		//   autoSteering:
		//     auto steering flag
		public void OnSkillStateChanged(bool autoSteering)
		{
			this.m_pUnit.UnitAiMgr.AutoSteering = autoSteering;
			
			// Auto facing happens only while the joystick is not held, so it never overrides the
			// player's direction.
			if(!this.m_pUnit.UnitAiMgr.IsJoyStickNow)
			{
				this.SelectClosestBattleNpc();
				this.m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.m_pUnit.UnitAiMgr.GetTargetID(), false, false, 0);
			}
			
			// Buffered inputs are consumed only when the current skill can be interrupted and is
			// not the regular skill; otherwise they wait until OnSkillEnd or OnCanMove.
			if(this.m_pUnit.UnitAiMgr.CanInterruptible && !this.m_bIsRegularSkill)
			{
				this.CastBufferSkill();
				this.DoBufferCharge();
				this.DoBufferStartMove();
				
				// A held joystick ends whatever the buffered handlers just started.
				this.StopSKillAfterOperator();
			}
		}
		
		//
		// Summary:
		//     fire skill state change event
		public void CheckUnitDead()
		{
			this.m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
		}
		
		//
		// Summary:
		//     cicle has a skill, buffer it
		//
		// Parameters:
		//   skillID:
		//     buffer skill id
		public void ChangeNextSkill(ushort skillID)
		{
			// A new skill input replaces any buffered charge or start move, so only the latest
			// input of the three kinds stays live.
			this.LastBufferTick = Environment.TickCount;
			this.NextSkill = skillID;
			
			this.HasChargePoint = false;
			this.HasStartMovePoint = false;
		}
		
		//
		// Summary:
		//     select target again
		public void SelectNewTarget()
		{
			this.TargetUnitID = this.SelectClosestBattleNpc();
			
			this.m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.TargetUnitID, false, false, 0);
		}
		
		//
		// Summary:
		//     check is target dead
		public bool IsTargetDead(uint dwTargetUnitID)
		{
			if(dwTargetUnitID == 0)
			{
				return true;
			}
			
			if(Core.Scene == null)
			{
				return true;
			}
			
			// The lookup uses the TargetUnitID property, not the parameter; both are equal only
			// when called with TargetUnitID.
			CUnit target = Core.Scene.GetUnit(TargetUnitID);
			if(target != null)
			{
				IAttributes attributes = (target.GetComponent(EUnitComponentType.Attribute) as IAttributes);
				if(attributes.IsDead)
				{
					return true;
				}

				return false;
			}

			// A unit no longer in the scene counts as dead.
			return true;
		}
		
		//
		// Summary:
		//     before real cast skill
		public void BeforeRealCastSkill()
		{
			if(this.TargetUnitID == 0)
			{
				this.SelectNewTarget();
				return;
			}
			
			if(Core.Scene != null && this.IsTargetDead(this.TargetUnitID))
			{
				SelectNewTarget();
				return;
			}
			
			// RotateBeforeCastSkill returning false means the target could not be faced, so the
			// nearest enemy is picked instead.
			if(!this.m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.TargetUnitID, false, false, 0))
			{
				this.SelectNewTarget();
			}
		}
		
		//
		// Summary:
		//     when you operate character player
		//
		// Parameters:
		//   ems:
		//     moving state, stand or walk or .......
		//
		//   isJoyOrClick:
		//     do you use joy or click mouse ?
		public void OnPlayerOperate(EMoveState ems, bool isJoyOrClick)
		{
			this.m_pUnit.UnitAiMgr.FireEvent("OnUserOperator");
			
			// Stand states and joystick or click input fire only the event; other states also post
			// a message.
			if (ems != EMoveState.MOVE_STATE_STAND && !isJoyOrClick)
			{
				Message msg = new PlayerOperateMessage(m_pUnit, ems);
				m_pUnit.Core.MessageDispatcher.PostMessage(msg);
			}
		}
		
		//
		// Summary:
		//     set a flag
		public void OnSkillStart(bool isRegular)
		{
			this.m_bIsRegularSkill = isRegular;
		}
		
		//
		// Summary:
		//     cast skill
		public bool CastSkill(uint dwSkillID, uint dwTargetUnitID)
		{
			// Set before the cast attempt, so it stays true even when the cast fails.
			this.m_bIsCastByAI = true;
			
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			
			// A null process means the learned skill component refused the cast; SkillProcess then
			// keeps its previous value.
			CastSkillProcess skill = learned.CastSkill((ushort)dwSkillID);
			if(skill == null)
			{
				return false;
			}
			
			m_pUnit.UnitAiMgr.SkillProcess = skill;
			
			return true;
		}
		
		//
		// Summary:
		//     can I cast a skill ?
		public bool CanCastSkill()
		{
			if(!this.m_pUnit.CanMove)
			{
				return false;
			}
			
			//not check so many thing
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			if(learned != null && !learned.CanCast((ushort)this.m_pUnit.RoleItem.RegularSkill))
			{
				return false;
			}
			
			// A running exclusive skill blocks casting even when the unit can move.
			if(learned != null && learned.ExclusiveSkill != null)
			{
				return false;
			}
			
			return true;
		}
		
		//
		// Summary:
		//     on can move change
		public void OnCanMove()
		{
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			
			// With an exclusive skill running, buffered inputs are consumed only if it can be
			// interrupted; without one they are consumed at once.
			if (learned != null && learned.ExclusiveSkill != null)
			{
				if(this.m_pUnit.UnitAiMgr.CanInterruptible)
				{
					this.CastBufferSkill();
					this.DoBufferCharge();
					this.DoBufferStartMove();
				}

				return;
			}

			this.CastBufferSkill();
			this.DoBufferCharge();
			this.DoBufferStartMove();
		}
		
		//
		// Summary:
		//     on skill end [active end or passitve end a skill]
		public void OnSkillEnd()
		{
			this.m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
			
			// A hit rush movement is stopped at skill end so the unit does not keep sliding.
			if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
			{
				Core.PathMgr.StopMove(m_pUnit, true);
			}
			
			this.CastBufferSkill();
			this.DoBufferCharge();
			this.DoBufferStartMove();
			// Reset after the buffer handlers so they still see the state of the skill that just
			// ended.
			this.IsRegularSkill = false;
		}
		
		//
		// Summary:
		//     when I hit another one [checked damage]
		public void OnSkillHit()
		{
		}
		
		//
		// Summary:
		//     check skill before all double click
		public bool CheckSKillBeforeDoubleClick()
		{
			if (m_pUnit.UnitAiMgr.SkillProcess == null)
				return false;

			if(this.m_pUnit.UnitAiMgr.CanInterruptible)
			{
				return this.m_pUnit.UnitAiMgr.StopSkillImmediately();
			}
		
			// When not interruptible, the skill is stopped for a double click only while cast time
			// remains; the && skips the stop otherwise.
			return m_pUnit.UnitAiMgr.SkillProcess.CastTimeLeft != 0 && 
				this.m_pUnit.UnitAiMgr.StopSkillImmediately();
		}
		
		//
		// Summary:
		//     check skill before cast
		public bool CheckSkillBeforeCast()
		{
			if (m_pUnit.UnitAiMgr.SkillProcess == null)
				return false;
			
			// Only an interruptible regular skill is stopped before a new cast.
			return this.IsRegularSkill && 
				this.m_pUnit.UnitAiMgr.CanInterruptible && 
				this.m_pUnit.UnitAiMgr.StopSkillImmediately();
		}
		

		private bool m_bIsCastByAI = false;
		
		//
		// Summary:
		//     target unit id
		public uint TargetUnitID
		{
			get
			{
				return this.m_nTargetUnitID;
			}
			set
			{
				this.m_nTargetUnitID = value;
			}
		}

		private uint m_nTargetUnitID;
		
		//
		// Summary:
		//     buffer skill
		public ushort NextSkill
		{
			get
			{
				return this.m_wNextSkill;
			}
			set
			{
				this.m_wNextSkill = value;
			}
		}
		private ushort m_wNextSkill;
		
		//
		// Summary:
		//     has charge flag
		public bool HasChargePoint
		{
			get
			{
				return this.m_bHasChargePoint;
			}
			set
			{
				this.m_bHasChargePoint = value;
			}
		}
		private bool m_bHasChargePoint;
		
		//
		// Summary:
		//     has move start flag
		public bool HasStartMovePoint
		{
			get
			{
				return this.m_bHasStartMovePoint;
			}
			set
			{
				this.m_bHasStartMovePoint = value;
			}
		}
		private bool m_bHasStartMovePoint;
		
		//
		// Summary:
		//     buffered move start point
		public CGeometry2D.CPoint StartMovePoint
		{
			get
			{
				return this.m_oStartMovePoint;
			}
			set
			{
				this.m_oStartMovePoint = value;
			}
		}
		CGeometry2D.CPoint m_oStartMovePoint = new CGeometry2D.CPoint();
		
		//
		// Summary:
		//     buffered charge point
		public CGeometry2D.CPoint ChargePoint
		{
			get
			{
				return this.m_oChargePoint;
			}
			set
			{
				this.m_oChargePoint = value;
			}
		}
		CGeometry2D.CPoint m_oChargePoint = new CGeometry2D.CPoint();

		//
		// Summary:
		//     tick of the last buffered input
		public int LastBufferTick
		{
			get
			{
				return this.m_nLastBufferTick;
			}
			set
			{
				this.m_nLastBufferTick = value;
			}
		}
		private int m_nLastBufferTick;
		
		//
		// Summary:
		//     current skill is the regular skill or not
		public bool IsRegularSkill
		{
			get
			{
				return this.m_bIsRegularSkill;
			}
			set
			{
				this.m_bIsRegularSkill = value;
			}
		}
		private bool m_bIsRegularSkill;

		private CAutoAttackCheckStandTimer m_pCheckTimer = new CAutoAttackCheckStandTimer();
		
		//
		// Summary:
		//     return if skill cast by AI
		public bool IsCastByAI
		{
			get
			{
				return this.m_bIsCastByAI;
			}
			set
			{
				this.m_bIsCastByAI = value;
			}
		}
		
		public CAutoAttackAiCtrl(CUnit pUnit) : base(pUnit)
		{}
		
		// Fun: Init
		// Desc: Only call once
		//       Unit initial routine should call this fun
		public bool Init()
		{
			// Only logs; initialisation carries on even where the map forbids the auto attack AI.
			if(Core.Scene.MapLogic.m_bNotAllowedAutoAttackAi == true)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ai change wrong in 4 v x");
			}
			if (!m_pUnit.UnitAiMgr.CreateAi("autoattack"))
			{
				return false;
			}
			
			if (!m_pUnit.UnitAiMgr.StartAi())
			{
				return false;
			}

			// The check timer is bound only after the AI is created and started, so a failed Init
			// leaves it unbound.
			m_pCheckTimer.Bind(this);
			
			return true;
		}
		
		// Fun: UnInit
		// Desc: Only call once
		//       Unit uninitial routine should call this fun
		public void UnInit()
		{
			// The timer is killed before the AI is removed so it cannot fire on a unit without an
			// AI.
			Core.TimerMgr.KillTimer(m_pCheckTimer);
			m_pUnit.UnitAiMgr.RemoveAi();
		}
		
		//
		// Summary:
		//     select nearly npc
		public uint SelectClosestBattleNpc(bool needDeadUnit = false)
		{
			if(this.Core.Scene == null)
			{
				this.m_nTargetUnitID = 0;
				return m_nTargetUnitID;
			}
			
			CGeometry2D.CPoint centerPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
			// Starting value far above any expected distance, so the first valid enemy always
			// wins.
			float distance = 100000000;
			uint dwUnitID = 0;
			foreach (CUnit target in this.Core.Scene.GetAllUnits())
			{
				if (this.m_pUnit.GetRelation(target) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
				{
					continue;
				}
				
				if (!needDeadUnit && target.UnitState == EUnitState.EUS_DEAD)
				{
					continue;
				}
				
				if (target.UnitType == EUnitType.EUT_NPC && target.NpcType == ENpcType.ENT_TRAP)
				{
					continue;
				}
				
				if (target.UnitType == EUnitType.EUT_NPC && target.NpcType == ENpcType.ENT_BULLET)
				{
					continue;
				}
				
				if(!target.UnityHasInit)
				{
					continue;
				}
				
				CGeometry2D.CPoint targetPoint = CGeometry2D.FloatV3ToPoint2(target.Position.Coordinate);
				float targetDistance = (float)CGeometry2D.Distance(centerPoint, targetPoint);
				if(target.UnitID == this.m_pUnit.UnitAiMgr.PriorityAttack)
				{
					//priority attack may not the closest one
					//but must choose it
					targetDistance = -1;
				}
				
				if (targetDistance < distance)
				{
					dwUnitID = target.UnitID;
					distance = targetDistance;
				}
			}
			
			// Zero is stored when no enemy qualifies.
			this.m_nTargetUnitID = dwUnitID;
			
			return dwUnitID;
		}
		
		//
		// Summary:
		//     select nearly npc by direction
		public uint SelectClosestDirBattleNpcInRange(float fRange)
		{
			if(this.Core.Scene == null)
			{
				this.m_nTargetUnitID = 0;
				return m_nTargetUnitID;
			}
			
			CGeometry2D.CPoint faceVec = CGeometry2D.GetFaceVecByAngle(this.m_pUnit.UnitAiMgr.JoyStickAngle);
			CGeometry2D.CPoint centerPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
			float dirDistance = 100000000;
			uint dwUnitID = 0;
			foreach (CUnit target in this.Core.Scene.GetAllUnits())
			{
				if (this.m_pUnit.GetRelation(target) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
				{
					continue;
				}
				
				if (target.UnitState == EUnitState.EUS_DEAD)
				{
					continue;
				}
				
				if (target.UnitType == EUnitType.EUT_NPC && target.NpcType == ENpcType.ENT_TRAP)
				{
					continue;
				}
				
				if (target.UnitType == EUnitType.EUT_NPC && target.NpcType == ENpcType.ENT_BULLET)
				{
					continue;
				}
				
				if(!target.UnityHasInit)
				{
					continue;
				}
				
				CGeometry2D.CPoint targetPoint = CGeometry2D.FloatV3ToPoint2(target.Position.Coordinate);
				
				// Ranked by angle off the joystick facing, not by distance; distance only filters
				// by fRange.
				float targetDirDistance = CGeometry2D.GetAngle(new CGeometry2D.CLine(centerPoint, centerPoint + faceVec), targetPoint);
				float targetDistance = (float)CGeometry2D.Distance(centerPoint, targetPoint);
				if(targetDistance > fRange)
				{
					continue;
				}
				
				if(target.UnitID == this.m_pUnit.UnitAiMgr.PriorityAttack)
				{
					//priority attack may not the closest one
					//but must choose it
					targetDirDistance = -1;
				}
				
				if (targetDirDistance < dirDistance)
				{
					dwUnitID = target.UnitID;
					dirDistance = targetDirDistance;
				}
			}
			
			this.m_nTargetUnitID = dwUnitID;
			
			return dwUnitID;
		}
		
		
		//
		// Summary:
		//     cancel current skill
		public void CancleSkill()
		{
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			
			if (learned != null)
			{
				learned.CancelSkill();
			}
			
			return;
		}
	}
}
