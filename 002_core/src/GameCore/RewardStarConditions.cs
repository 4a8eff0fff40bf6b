/*
 * Defines reward-star conditions. Each one reports a name for registration and tests a parsed
 * argument array against counters read from the room scene. They compare kill counts, dead-hero
 * counts, hit counts and follow-point arrivals with a threshold or an inclusive range taken from
 * the arguments. Conditions using UInt32.Parse throw on malformed numbers.
 * FollowPointArrivalCondition and KilledByPlayerCount use TryParse instead, log a critical message
 * and substitute defaults.
 */
using System;
using core;
using core.unit;

namespace GameCore
{
	#region 在通关条件中添加的击杀npc的死亡数量的检查条件 
	/// <summary>
    /// 击杀npc的死亡数量
    /// </summary>
	public class KilledEnemyCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "KilledEnemyCountCondition";
		}

		/// <summary>
		/// 检查击杀的目标的数量的通关条件
		/// </summary>
		/// <param name="Args">通关条件的参数</param>
		/// <param name="pRoomSceneController">通关条件检查的上下文</param>
		/// <returns>通关条件的检查返回值是满足或者不满足</returns>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// Args[0] is the NPC id and Args[1] the minimum kill count; extra arguments are
			// ignored. For example, "1001","3" passes once the scene reports 3 or more kills of
			// NPC 1001.
			if (Args.Length >= 2)
			{
				UInt32 npcID = UInt32.Parse(Args[0]);
				UInt32 killedCount = UInt32.Parse(Args[1]);

				//击杀的数量只调用一个接口，不要用低阶的接口连续调用
				UInt32 killed = pRoomSceneController.Scene.GetKilledNpcCount(npcID, false);

				return killed >= killedCount;
			}

			return false;
		}
	}
	#endregion

	#region 在通关条件中添加的击杀任意敌人数量的检查条件 
    public class KilledAnyEnemyCountCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "KilledAnyEnemyCountCondition";
        }

        /// <summary>
        /// 检查击杀的任意数量的敌人的通关条件
        /// </summary>
        /// <param name="Args">通关条件的参数</param>
        /// <param name="pRoomSceneController">通关条件检查的上下文</param>
        /// <returns>通关条件的检查返回值是满足或者不满足</returns>
        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            // Only Args[0] is read, as the minimum. The count comes from the GetKilledNpcCount
            // overload that takes no NPC id, so "5" passes at 5 or more.
            if (Args.Length >= 1)
            {
                UInt32 killedCount = UInt32.Parse(Args[0]);

                UInt32 killed = pRoomSceneController.Scene.GetKilledNpcCount(true);

                return killed >= killedCount;
            }

            return false;
        }
    }
	#endregion

	#region 在通关条件中添加无杀死没有杀死指定npc时 达到条件
	/// <summary>
    /// 没有击杀指定的npc
    /// </summary>
	public class CKillNoSpecifiedNpcCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "KillNoSpecifiedNpc";
		}

		/// <summary>
		/// 检查没有击杀指定npc的通关条件
		/// </summary>
		/// <param name="Args">通关条件的参数</param>
		/// <param name="pRoomSceneController">通关条件检查的上下文</param>
		/// <returns>通关条件的检查返回值是满足或者不满足</returns>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// Exactly one argument, the NPC id, is accepted; any other count fails without
			// querying the scene.
			if( Args.Length != 1 )
			{
				return false;
			}
			else
			{
				UInt32 npcID = UInt32.Parse( Args[0] ) ;

				//击杀的数量只调用一个接口，不要用低阶的接口连续调用
				UInt32 killed = pRoomSceneController.Scene.GetKilledNpcCount( npcID, false );

				// Passes only when the scene reports zero kills of that NPC; a single kill fails
				// it.
				if( killed != 0) 
				{
					return false ;
				}
				else
				{
					return true ;
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// 死亡的英雄的数量
	/// </summary>
	public class DeadHeroesCountCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "DeadHeroesCount" ;
		}
		
		/// <summary>
		/// 检查死亡的英雄的数量
		/// </summary>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			if( Args.Length != 1 )
			{
				return false ;
			}
			else
			{
				// Args[0] is the largest number of dead heroes still allowed, so "1" passes with 0
				// or 1 dead and fails with 2.
				UInt32 maxDeadCount = UInt32.Parse( Args[0] ) ;
				
				UInt32 totalHeroCnt = 0;
				
				// Every entry of the account's BattleHeros list is inspected. An entry without an
				// Attributes component is not counted as dead.
				for( int i = 0 ; i < pRoomSceneController.Scene.Core.Account.BattleHeros.Count ; ++i )
				{
					CUnit hero = pRoomSceneController.Scene.Core.Account.BattleHeros[i] as CUnit ;
					Attributes attrCmpt = hero.GetComponent( core.unit.EUnitComponentType.Attribute ) as Attributes ;
					
					if( attrCmpt != null )
					{
						if( attrCmpt.IsDead )
						{
							totalHeroCnt++ ;
						}
					}
				}
				
				return totalHeroCnt <= maxDeadCount ;
			}
		}
	}
	
	/// <summary>
	/// 被指定NPC击中次数的范围
	/// </summary>
	public class HitByNpcCountCondition : RewardStarCondition 
	{
		public override string GetName()
		{
			return "HitByNpcCount";
		}

		/// <summary>
		/// 检查被指定NPC击中次数的通关条件
		/// </summary>
		/// <param name="Args">通关条件的参数</param>
		/// <param name="pRoomSceneController">通关条件检查的上下文</param>
		/// <returns>通关条件的检查返回值是满足或者不满足</returns>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
			// Expects the NPC id, a low bound and a high bound, with the range inclusive at both
			// ends.
			if( Args.Length != 3)
			{
				return false;
			}

			UInt32 npcID = UInt32.Parse( Args[0] );
			uint lowBound = uint.Parse(Args[1]);
			uint highBound = uint.Parse(Args[2]);
			
			// An inverted range such as "1001","5","2" can never match, so it fails before the
			// scene is queried.
			if (lowBound > highBound)
			    return false;
			
			UInt32 hitbyCount = pRoomSceneController.Scene.GetHitByNpcCount(npcID);
			
			// For example, bounds 0 and 2 accept 0, 1 or 2 hits and reject 3.
			if (hitbyCount < lowBound || hitbyCount > highBound)
			{
				return false;
			}

			return true;
		}
	}
		
	/// <summary>
	///  跟踪点达到次数
	/// </summary>
	public class FollowPointArrivalCondition : RewardStarCondition
	{
		public override string GetName()
		{
			return "FollowPointArrival";
		}

		/// <summary>
		/// 检查跟踪点达到的次数的通关条件
		/// </summary>
		/// <param name="Args">通关条件的参数</param>
		/// <param name="pRoomSceneController">通关条件检查的上下文</param>
		/// <returns>通关条件的检查返回值是满足或者不满足</returns>
		public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
		{
            // The count and both bounds start at 0. With an argument count other than 2 or 3, the
            // final test becomes 0 >= 0 && 0 <= 0, so the condition returns true after logging.
            UInt32 arriveCount = 0;

            int lowBound = 0;
            int highBound = 0;
            
            if (Args.Length == 3)
            {
            
                UInt32 npcID = 0;
                
                // Unreadable values fall back after logging: the NPC id to 0, the low bound to 0
                // and the high bound to int.MaxValue. An unreadable bound therefore widens the
                // range instead of failing.
                if (!UInt32.TryParse(Args[0], out npcID))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition npcID err");
                    npcID = 0;
                }
                
                if (!int.TryParse(Args[1], out lowBound))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound err");
                    lowBound = 0;
                }
                
                if (!int.TryParse(Args[2], out highBound))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition highBound err");
                    highBound = int.MaxValue;
                }
                
                if( lowBound > highBound )
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound bigger than highBound err");
                    return false;
                }
                
                arriveCount = pRoomSceneController.Scene.GetFollowPointArrivalCount(npcID);
			}
            
            else if (Args.Length == 2)
            {
                // With two arguments both are bounds, and the count comes from the
                // GetFollowPointArrivalCount overload that takes no NPC id.
                if (!int.TryParse(Args[0], out lowBound))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound err");
                    lowBound = 0;
                }
                
                if (!int.TryParse(Args[1], out highBound))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition highBound err");
                    highBound = int.MaxValue;
                }
                
                if (lowBound > highBound)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition lowBound bigger than highBound err");
                    return false;
                }
                
                arriveCount = pRoomSceneController.Scene.GetFollowPointArrivalCount();
            }
            
            else
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("FollowPointArrivalCondition arg count err");
            }

			// The unsigned count and the signed bounds are both widened to long for comparison, so
			// a negative low bound admits every count.
			return arriveCount >= lowBound && arriveCount <= highBound;
		}
	}

    /// <summary>
    /// NPC被玩家击杀数量
    /// </summary>
    public class KilledByPlayerCount : RewardStarCondition 
    {
        public override string GetName()
        {
            return "KilledByPlayerCount";
        }

        /// <summary>
        /// 检查NPC被玩家击杀的通关条件
        /// </summary>
        /// <param name="Args">通关条件的参数</param>
        /// <param name="pRoomSceneController">通关条件检查的上下文</param>
        /// <returns>通关条件的检查返回值是满足或者不满足</returns>
        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            // Args[0] is the NPC id, Args[1] the bound, and the optional Args[2] selects the
            // comparison; fewer than two arguments fail.
            if (Args.Length < 2) 
            {
                return false;
            }

            UInt32 npcID = 0;
            
            // An unreadable id or bound is logged and replaced by 0.
            if (!UInt32.TryParse(Args[0], out npcID))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount npcID err");
                npcID = 0;
            }
            
            UInt32 bound = 0;
            
            if (!UInt32.TryParse(Args[1], out bound))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount bound err");
                bound = 0;
            }

            UInt32 killedByPlayer = pRoomSceneController.Scene.GetKilledNpcCount(npcID, true);
            
            UInt32 lessArg = 0;
            
            // A missing Args[2] leaves lessArg at 0, and a failed TryParse also sets it to 0, so
            // both cases mean strictly less than.
            if (Args.Length > 2 && !UInt32.TryParse(Args[2], out lessArg))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("KilledByPlayerCount lessArg err");
            }
            // Codes 0 to 4 select <, <=, ==, >=, >. For example, bound 2 with code 1 passes at 0,
            // 1 or 2 kills.
            if( lessArg == 0 )
            {
                return killedByPlayer < bound;
            }
            else if( lessArg == 1)
            {
                return killedByPlayer <= bound ;
            }
            else if (lessArg == 2)
            {
                return killedByPlayer == bound;
            }
            else if (lessArg == 3)
            {
                return killedByPlayer >= bound;
            }
            else if (lessArg == 4)
            {
                return killedByPlayer > bound;
            }
            
            // Any code above 4 fails whatever the count.
            return false;
        }
    }
}
