/*
 * Runs NPC AI. CNpcAiCtrl.Init picks an AI script by scene and NPC type, selects main skill list
 * 0, creates one CAiPollCtrl timer per AiTimeInfo of the NPC's config, starts them all, and then
 * starts the AI. Each poll timer checks its conditions and runs its effects until its effect
 * budget is spent. Skills come from a priority queue first and then from a cycling main list.
 * Every successful AI cast sets a cooldown flag that CAiSkillCoolDownTimer clears later, and
 * CanCastSkill reads that flag. UnInit stops the polls before removing the AI.
 */
using System.Collections.Generic;
using System;
using core.skill;
using core.process;
using OBBENOR;
using core.unit;
using core;

namespace GameCore
{
	/// <summary>
	/// Timer for one AiTimeInfo entry: on each tick where every condition passes for the owning
	/// unit, it executes all the effects and counts one firing, stopping itself once the count
	/// reaches m_dwEffectCount.
	/// </summary>
	class CAiPollCtrl : CTimer
	{
		private CNpcAiCtrl m_pUnitAiCtrl =null;
		AiTimeInfo m_pAiTimeInfo = null;
		/// <summary>
		/// Firings so far; only a new instance resets it, which is how ResetPoll restarts the
		/// budget.
		/// </summary>
		private uint m_dwCurEffectCount = 0;
		
		public CAiPollCtrl(AiTimeInfo pAiTimeInfo, CNpcAiCtrl pUnitAiCtrl)
		{
			m_pAiTimeInfo = pAiTimeInfo;
			m_pUnitAiCtrl = pUnitAiCtrl;
			
			m_dwCurEffectCount = 0;
		}
		
		/// <summary>
		/// Runs one evaluation immediately, outside the timer schedule; if the effects run, it uses
		/// up one firing like a timed tick.
		/// </summary>
		public void OnDead()
		{
			this.OnTimer();
		}
		
		public override void OnTimer()
		{
			// With no scene, account or current hero the tick is skipped without counting.
			if(CSingletonCore.Instance().Core.Scene == null)
			{
				return;
			}
			
			if(CSingletonCore.Instance().Core.Account == null)
			{
				return;
			}

			if(CSingletonCore.Instance().Core.Account.CurHero == null)
			{
				return;
			}

			// Handles a budget that is already spent, such as an OnDead call after polling has
			// stopped.
			if(m_dwCurEffectCount >= m_pAiTimeInfo.m_dwEffectCount)
			{
				this.StopPoll();
				return;
			}
			
			// Conditions are ANDed: the first one that fails ends this tick with no effect and no
			// count change.
			for(int i=0; i<m_pAiTimeInfo.m_oVecAiCondition.Count;++i)
			{
				CAiCondition pAiCondition = m_pAiTimeInfo.m_oVecAiCondition[i];
				if(pAiCondition.Check(this.m_pUnitAiCtrl.Unit) == false)
				{
					return;
				}
			}
			
			for(int i=0; i<m_pAiTimeInfo.m_oVecAiEffect.Count;++i)
			{
				CAiEffect pAiEffect = m_pAiTimeInfo.m_oVecAiEffect[i];
				pAiEffect.Execute(this.m_pUnitAiCtrl.Unit);
			}
			
			// Example: with m_dwEffectCount 1, the first successful firing raises the count to 1
			// and stops the timer.
			++m_dwCurEffectCount;
			if(m_dwCurEffectCount >= m_pAiTimeInfo.m_dwEffectCount)
			{
				this.StopPoll();
			}
		}
		
		/// <summary>
		/// Stops the timer first, then, for a nonzero effect count, registers it at the
		/// condition-check interval with uint.MaxValue repeats, leaving OnTimer to stop it when the
		/// budget runs out; a zero count leaves the entry idle but still returns true.
		/// </summary>
		public bool StartPoll()
		{
			this.StopPoll();
			
			if(m_pAiTimeInfo.m_dwEffectCount == 0)
			{
				return true;
			}
			
			if (!m_pUnitAiCtrl.Unit.Core.TimerMgr.SetTimer(this, 
				"CAiPollCtrl Timer", 
				m_pAiTimeInfo.m_dwCheckConditionIntervalTime, 
				uint.MaxValue))
			{
				return false;
			}
			
			return true;
		}
		
		public bool StopPoll()
		{
			m_pUnitAiCtrl.Unit.Core.TimerMgr.KillTimer(this);
			return true;
		}
	}
	
	/// <summary>
	/// One-shot timer armed by _SetAiSkillCoolDown; when it fires it clears the owner's cooldown
	/// flag, so CanCastSkill can pass again.
	/// </summary>
	class CAiSkillCoolDownTimer : CTimer
	{
		CNpcAiCtrl m_pUnitAiCtrl = null;
		
		public CAiSkillCoolDownTimer(CNpcAiCtrl pUnitAiCtrl)
		{
			m_pUnitAiCtrl = pUnitAiCtrl;
		}
		
		public override void OnTimer()
		{
			m_pUnitAiCtrl.IsAiSkillCoolDown = false;
		}
	}
	public class CNpcAiCtrl : CAiCtrlBase
	{
		/// <summary>
		/// Timer length used after every successful AI cast.
		/// </summary>
		const uint AI_SKILL_COOLDOWN_TIME = 2000;
		
		/// <summary>
		/// Holds one poll controller per config AiTimeInfo, at the same index, which ResetPoll
		/// relies on when it rebuilds an entry.
		/// </summary>
		List<CAiPollCtrl> m_oVecAiPollCtrl = new List<CAiPollCtrl>();
		
		/// <summary>
		/// Set by SelectAttackTarget; the target side of HpCheck and DistanceCheck reads it, and
		/// both return false while it is null.
		/// </summary>
		private CUnit m_pNextAttackTarget = null;
		/// <summary>
		/// FIFO of skills tried before the main list: SelectSkill drops the head when it cannot be
		/// cast, and _OnCastSkill drops it when it is cast.
		/// </summary>
		private List<uint> m_oVecPrioritySkillID = new List<uint>();
		/// <summary>
		/// Names are stored trimmed and lower-cased, so lookups ignore case and surrounding spaces.
		/// </summary>
		private OBBENOR.SortedSet<string> m_oSetOpenBranch = new OBBENOR.SortedSet<string>();
		private AiCfg m_pAiCfg = null;
		/// <summary>
		/// Index of the active main skill list; m_nNextMainSkillIndex is the position of the skill
		/// expected next and resets to 0 whenever the list changes.
		/// </summary>
		private int m_nCurMainSkillListSeq = 0;
		private int m_nNextMainSkillIndex = 0;
		
		private bool m_bIsAiSkillCoolDown = false;
		
		public bool IsAiSkillCoolDown
		{
			get
			{
				return m_bIsAiSkillCoolDown;
			}
			set
			{
				m_bIsAiSkillCoolDown = value;
			}
		}
		
		public uint TargetUnitID
		{
			get
			{
				return m_nTargetUnitID;
			}
			set
			{
				m_nTargetUnitID = value;
			}
		}

		private uint m_nTargetUnitID;
		
		public AiCfg AiCfg
		{
			get
			{
				return m_pAiCfg;
			}
		}

		private Random m_oRdSeed = new Random();

		CAiSkillCoolDownTimer m_oAiSkillCoolDownTimer = null;
		
		public CNpcAiCtrl(CUnit pUnit) : base(pUnit)
		{
			m_bIsAiSkillCoolDown = false;
			m_pNextAttackTarget = null;
			
			m_oAiSkillCoolDownTimer = new CAiSkillCoolDownTimer(this);
		}
		
		/// <summary>
		/// Stops every poll timer before dropping the controllers and removing the AI, so no poll
		/// fires afterwards.
		/// </summary>
		public void UnInit()
		{
			for(int i=0;i<m_oVecAiPollCtrl.Count;++i)
			{
				StopPoll(i);
			}
			
			m_oVecAiPollCtrl.Clear();
			m_pUnit.UnitAiMgr.RemoveAi();
		}
		
		/// <summary>
		/// A zero AiCfgID or an already uninitialised AI manager counts as success with no AI set
		/// up. A missing config or any failed step returns false, and the steps already done stay
		/// in place.
		/// </summary>
		public bool Init()
		{
			if(m_pUnit.RoleItem.AiCfgID == 0)
				return true;

			if(m_pUnit.UnitAiMgr != null && m_pUnit.UnitAiMgr.IsUnInit)
            {     
				return true;
            }
			
			m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
			if(this.m_pAiCfg == null)
			{
				return false;
			}
			
			if (Core.Scene != null && Core.Scene.IsOnlineScene)
			{
				if (!m_pUnit.UnitAiMgr.CreateAi("npcnoaction"))
				{
					return false;
				}
			}
			else if (m_pUnit.NpcType == ENpcType.ENT_TRAP)
			{
				if (!m_pUnit.UnitAiMgr.CreateAi("npctrapai"))
				{
					return false;
				}
			}
			else
			{
				if (!m_pUnit.UnitAiMgr.CreateAi("npccommonai"))
				{
					return false;
				}
			}
			
			// Ignored if the config has no skill lists; SelectSkill then returns 0 from the main
			// list.
			ChangeMainSkillList(0);

			for(int i=0; i<m_pAiCfg.m_oVecAiTimeInfo.Count; ++i)
			{
				m_oVecAiPollCtrl.Add(new CAiPollCtrl(m_pAiCfg.m_oVecAiTimeInfo[i], this));
			}
			
			for(int i=0; i<m_pAiCfg.m_oVecAiTimeInfo.Count; ++i)
			{
				if(!this.StartPoll(i))
				{
					return false;
				}
			}

			if (!m_pUnit.UnitAiMgr.StartAi())
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Iterates over an array copy, so an effect that changes m_oVecAiPollCtrl during OnDead,
		/// for instance through ResetPoll, does not disturb the enumeration.
		/// </summary>
		public void DoOnDead()
		{
			if(m_oVecAiPollCtrl == null)
				return;
			if(m_oVecAiPollCtrl.Count == 0)
				return;
			
			CAiPollCtrl[] oVecAiPollCtrl = m_oVecAiPollCtrl.ToArray();
			foreach(CAiPollCtrl pAiPollCtrl in oVecAiPollCtrl)
			{
				if(pAiPollCtrl == null)
					continue;
				
				pAiPollCtrl.OnDead();
			}
		}
		
		public bool StartPoll(int nIndex)
		{
			if(nIndex >= m_oVecAiPollCtrl.Count)
			{
				return false;
			}
			
			return m_oVecAiPollCtrl[nIndex].StartPoll();
		}
		
		public bool StopPoll(int nIndex)
		{
			if(nIndex >= m_oVecAiPollCtrl.Count)
			{
				return false;
			}
			
			return m_oVecAiPollCtrl[nIndex].StopPoll();
		}
		
		/// <summary>
		/// Replaces the controller with a fresh one, zeroing its firing count, and then starts it;
		/// an index at or past the end returns false.
		/// </summary>
		public bool ResetPoll(int nIndex)
		{
			StopPoll(nIndex);
			
			if(nIndex < m_oVecAiPollCtrl.Count)
			{
				m_oVecAiPollCtrl[nIndex] = new CAiPollCtrl(m_pAiCfg.m_oVecAiTimeInfo[nIndex], this);
			}
			
			return StartPoll(nIndex);
		}
		
		/// <summary>
		/// Stores the chosen id and resolves it to the unit that HpCheck and DistanceCheck then
		/// use.
		/// </summary>
		public UInt32 SelectAttackTarget()
		{
			if(this.Core.Scene == null)
			{
				return 0;
			}
			
			m_nTargetUnitID = SelectClosestBattleNpc();
			m_pNextAttackTarget = this.Core.Scene.GetUnit(m_nTargetUnitID);
			
			return m_nTargetUnitID;
		}
		
		/// <summary>
		/// Returns the nearest live, initialised enemy that is neither a trap nor a bullet, or 0 if
		/// there is none; it writes m_nTargetUnitID only when there is no scene.
		/// </summary>
		public uint SelectClosestBattleNpc()
		{
			if(this.Core.Scene == null)
			{
				this.m_nTargetUnitID = 0;
				return m_nTargetUnitID;
			}
			
			CGeometry2D.CPoint centerPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
			float distance = 100000000;
			uint dwUnitID = 0;
			foreach (CUnit target in this.Core.Scene.GetAllUnits())
			{
				// While IsMeiHuo is set, hostility is judged by MeiHuoCaster's relations instead
				// of this unit's.
				if (this.m_pUnit.UnitAiMgr.IsMeiHuo)
				{
					if (this.m_pUnit.UnitAiMgr.MeiHuoCaster.GetRelation(target) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
					{
						continue;
					}	
				}
				else
				{
					if (this.m_pUnit.GetRelation(target) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
					{
						continue;
					}
				}
				
				// Self is excluded explicitly, because relations may come from MeiHuoCaster rather
				// than this unit.
				if(this.m_pUnit.UnitID == target.UnitID)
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
				float targetDistance = (float)CGeometry2D.Distance(centerPoint, targetPoint);
				// A distance of -1 beats every real distance, so the priority unit wins whenever
				// it passes the filters: at 30 away it still beats another unit at 2.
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
			
			return dwUnitID;
		}
		
		/// <summary>
		/// Only the priority head is examined per call, and a head that cannot be cast is dropped
		/// before falling through. From the main list it returns the expected skill if castable,
		/// otherwise the first castable entry, otherwise 0. Example: list [5,7,9] with next index 1
		/// and 7 not castable returns 5, and the index stays 1.
		/// </summary>
		public UInt32 SelectSkill()
		{
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

			if(m_oVecPrioritySkillID.Count > 0)
			{
				if(learned.CanCast((ushort)this.m_oVecPrioritySkillID[0]))
				{
					return m_oVecPrioritySkillID[0];
				}
				else
				{
					m_oVecPrioritySkillID.RemoveAt(0);
				}
			}
			

			if(m_nCurMainSkillListSeq >= m_pAiCfg.m_oSkillList.Count)
			{
				return 0;
			}

			List<uint> pSkillList = m_pAiCfg.m_oSkillList[m_nCurMainSkillListSeq];
			if(this.m_nNextMainSkillIndex >= pSkillList.Count)
			{
				return 0;
			}
			
			//current is reset,loop choose
			if(learned.CanCast((ushort)pSkillList[this.m_nNextMainSkillIndex]))
			{
				return pSkillList[this.m_nNextMainSkillIndex];
			}
			
			//can not, choose first castable one
			int nCanUseIndex = -1;
			for(int i=0; i<pSkillList.Count; ++i)
			{
				if(learned.CanCast((ushort)pSkillList[i]))
				{
					nCanUseIndex = i;
					break;
				}
			}
			
			if(nCanUseIndex == -1)
			{
				return 0;
			}
			
			return pSkillList[nCanUseIndex];
		}
		
		/// <summary>
		/// An index past the list count returns false and changes nothing.
		/// </summary>
		public bool ChangeMainSkillList(int nMainSkillListSeq)
		{
			if(nMainSkillListSeq >= m_pAiCfg.m_oSkillList.Count)
			{
				return false;
			}

			this.m_nCurMainSkillListSeq = nMainSkillListSeq;
			this.m_nNextMainSkillIndex = 0;

			return true;
		}

		public void OnSkillStateChanged()
		{
			this.m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
		}
		
		/// <summary>
		/// Draws 0..100 inclusive: rate 30 passes on 31 of 101 draws, rate 100 or more always
		/// passes, and a negative rate never passes.
		/// </summary>
		public bool RandCheck(int rate)
		{
			int nRate = m_oRdSeed.Next(101);
			return nRate <= rate;
		}
		
		/// <summary>
		/// selfOrTarget true checks this unit, false the last selected target; greateOrLess true
		/// means strictly above. Example: HP 250 of 1000 gives 25, so HpCheck(true, false, 30) is
		/// true.
		/// </summary>
		public bool HpCheck(bool selfOrTarget, bool greateOrLess, float rate)
		{
			CUnit pCheckUnit = selfOrTarget?this.m_pUnit : this.m_pNextAttackTarget;
			if(pCheckUnit == null)
			{
				return false;
			}
			
			IAttributes pIAttributes = pCheckUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			
			float nRate = (pIAttributes[EAttribute.ATTR_HP] * 100) / pIAttributes[EAttribute.ATTR_MAX_HP];
			if(greateOrLess)
			{
				return nRate > rate;
			}
			else
			{
				return nRate < rate;
			}
		}
		
		/// <summary>
		/// Uses strict comparison between the two positions' distance and rate; with no target it
		/// returns false.
		/// </summary>
		public bool DistanceCheck(bool greateOrLess, float rate)
		{
			if(this.m_pNextAttackTarget == null)
			{
				return false;
			}
			
			float distance = (float)CGeometry2D.Distance(this.m_pUnit.Position.Coordinate, this.m_pNextAttackTarget.Position.Coordinate);

			if(greateOrLess)
			{
				return distance > rate;
			}
			else
			{
				return distance < rate;
			}
		}
		
		/// <summary>
		/// Every cast gets the same AI_SKILL_COOLDOWN_TIME, armed as a single-shot timer.
		/// </summary>
		void _SetAiSkillCoolDown(uint dwSkillID)
		{
			IsAiSkillCoolDown = true;
			Core.TimerMgr.SetTimer(m_oAiSkillCoolDownTimer, "m_oAiSkillCoolDownTimer", AI_SKILL_COOLDOWN_TIME, 1);
		}
		
		/// <summary>
		/// Advances the sequence after a cast: it pops the priority head if that head was cast, or
		/// advances the main index cyclically if the expected entry was cast. A fallback skill
		/// leaves the index unchanged, so the expected entry is retried next time. Example: a list
		/// of 3 at index 2 wraps to 0.
		/// </summary>
		bool _OnCastSkill(uint dwSkillID, uint dwTargetUnitID)
		{
			this._SetAiSkillCoolDown(dwSkillID);
			
			if(this.m_oVecPrioritySkillID.Count > 0 &&
				this.m_oVecPrioritySkillID[0] == dwSkillID)
			{
				this.m_oVecPrioritySkillID.RemoveAt(0);
				return true;
			}

			if(this.m_nCurMainSkillListSeq >= m_pAiCfg.m_oSkillList.Count)
			{
				return false;
			}

			List<uint> pSkillList = m_pAiCfg.m_oSkillList[m_nCurMainSkillListSeq];
			if(this.m_nNextMainSkillIndex >= pSkillList.Count)
			{
				return false;
			}
			
			if(pSkillList[this.m_nNextMainSkillIndex] == dwSkillID)
			{
				this.m_nNextMainSkillIndex = (this.m_nNextMainSkillIndex + 1) % pSkillList.Count;
				return true;
			}
			
			return false;
		}
		
		public void ClearPrioritySkill()
		{
			m_oVecPrioritySkillID.Clear();
		}
		
		/// <summary>
		/// Rejects ids the unit has no real skill for; with bOnce set, an id already queued is not
		/// added again.
		/// </summary>
		public bool InsertPrioritySkillID(uint dwSkillID, bool bOnce=false)
		{
			Skill pSkill = m_pUnit.GetRealSkill((ushort)dwSkillID);
			if(pSkill == null)
			{
				return false;
			}
			
			if(bOnce)
			{
				if(m_oVecPrioritySkillID.Contains(dwSkillID))
				{
					return false;
				}
			}
			
			m_oVecPrioritySkillID.Add(dwSkillID);
			
			return true;
		}
		
		/// <summary>
		/// Normalised the same way as in HasBranch and CloseBranch so all three agree; returns true
		/// in every case.
		/// </summary>
		public bool OpenBranch(string strBranch)
		{
			m_oSetOpenBranch.Add(strBranch.Trim().ToLower());
			return true;
		}
		
		public bool HasBranch(string strBranch)
		{
			strBranch = strBranch.Trim().ToLower();
			
			if(!m_oSetOpenBranch.Contains(strBranch))
			{
				return false;
			}
			
			return true;
		}
		
		public bool CloseBranch(string strBranch)
		{
			strBranch = strBranch.Trim().ToLower();
			
			if(!m_oSetOpenBranch.Contains(strBranch))
			{
				return false;
			}
			
			m_oSetOpenBranch.Remove(strBranch);
			return true;
		}
	
		/// <summary>
		/// Faces the AI manager's current target, then casts through LearnedSkill; only a
		/// successful cast records the process and updates the cooldown and the skill sequence.
		/// </summary>
		public bool CastSkill(uint dwSkillID, uint dwTargetUnitID)
		{
			this.m_pUnit.UnitAiMgr.RotateBeforeCastSkill(this.m_pUnit.UnitAiMgr.GetAiTarget(), true, false, 0);
			
			LearnedSkill learned = m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			
			CastSkillProcess skill = learned.CastSkill((ushort)dwSkillID);
			if(skill == null)
			{
				return false;
			}
			
			m_pUnit.UnitAiMgr.SkillProcess = skill;
			
			this._OnCastSkill(dwSkillID, dwTargetUnitID);
			
			return true;
		}
		
		/// <summary>
		/// Blocks during the post-cast cooldown and while the unit cannot move.
		/// </summary>
		public bool CanCastSkill()
		{
			if(IsAiSkillCoolDown == true)
			{
				return false;
			}
			
			if(!this.m_pUnit.CanMove)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// When the target is closer than 1, it looks for a path toward the point mirrored through
		/// this unit, away from the target, passing 1.25 minus the distance (0.85 at distance 0.4),
		/// and walks to the first path point. It returns false with no target, no nearby target, no
		/// path, or a first point under 0.2 away.
		/// </summary>
		public bool MoveBackBeforeCast(uint targetID)
		{
			if(Core.Scene == null)
			{
				return false;
			}
			
			CUnit targetUnit = this.Core.Scene.GetUnit(targetID);
			if(targetUnit == null)
			{
				return false;
			}
			
			CGeometry2D.CPoint fromPoint = CGeometry2D.FloatV3ToPoint2(this.m_pUnit.Position.Coordinate);
			CGeometry2D.CPoint toPoint = CGeometry2D.FloatV3ToPoint2(targetUnit.Position.Coordinate);
			
			if(CGeometry2D.Distance(fromPoint, toPoint) >= 1)
			{
				return false;
			}
			
			// Coincident positions give no direction, so x is nudged by 0.1 to make toPoint -
			// fromPoint nonzero.
			if(CGeometry2D.Distance(fromPoint, toPoint) <= 0.001f)
			{
				fromPoint.x += 0.1;
			}
			
			List<CGeometry2D.CPoint> pPathLst;
			Core.Scene.GetNavigate().FindDirectPath(fromPoint, 
				fromPoint - (toPoint - fromPoint),
				out pPathLst, 
				1.25f - ((float)CGeometry2D.Distance(fromPoint, toPoint)), 
				true);
			
			if(pPathLst == null || pPathLst.Count == 0)
			{
				return false;
			}

			if(CGeometry2D.Distance(fromPoint, pPathLst[0]) < 0.2f)
			{
				return false;
			}
			
			Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, CGeometry2D.Point2ToFloatV3(pPathLst[0]), EMoveState.MOVE_STATE_WALK, true, 1, false, true, false);
			
			return true;
		}

		/// <summary>
		/// Next(100) yields 0..99: 0-8 gives 1.2 (9%), 9-35 gives 1.15 (27%), 36-45 gives 1.1,
		/// 46-55 gives 1, 56-65 gives 0.9 (10% each), 66-92 gives 0.85 (27%), and 93-99 gives 0.8
		/// (7%).
		/// </summary>
		public void ChangeUnitSpeed()
		{
			int nRand = m_oRdSeed.Next(100);
			
			if (nRand <= 8)
			{
				m_pUnit.UnitSpeedXiShu = 1.2f;
			}
			else if(nRand<=35)
			{
				m_pUnit.UnitSpeedXiShu = 1.15f;
			}
			else if(nRand<=45)
			{
				m_pUnit.UnitSpeedXiShu = 1.1f;
			}
			else if(nRand<=55)
			{
				m_pUnit.UnitSpeedXiShu = 1;
			}
			else if(nRand<=65)
			{
				m_pUnit.UnitSpeedXiShu = 0.9f;
			}
			else if(nRand<=92)
			{
				m_pUnit.UnitSpeedXiShu = 0.85f;
			}
			else
			{
				m_pUnit.UnitSpeedXiShu = 0.8f;
			}
		}
		
		/// <summary>
		/// Movement is stopped only when the skill ends while the unit is in the HITRUSH move
		/// state.
		/// </summary>
		public void OnSkillEnd()
		{
			if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
			{
				Core.PathMgr.StopMove(m_pUnit, true);
			}
		}
	}
}
