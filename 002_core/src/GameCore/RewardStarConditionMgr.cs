/*
 * Keeps a registry of reward-star condition objects keyed by lowercased, trimmed names, and
 * answers whether a condition string is met in a room scene. Init must run before Check. It
 * registers a fixed set of built-in conditions and returns false at the first name collision,
 * keeping those already added. Check parses the string into a function name and an argument array,
 * looks the condition up by name without regard to case, and hands the arguments to that
 * condition's own Check. A parse failure, an unknown name or an unmet condition all yield false.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using core.scene;

namespace GameCore
{
    /// <summary>
    /// 管理所有的RewardStarCondition的类
    /// </summary>
    public class RewardStarConditionMgr
    {
        /// <summary>
        /// Keys are stored lowercased and trimmed by _Register, so every lookup must normalize the
        /// same way before searching.
        /// </summary>
        Dictionary<string, RewardStarCondition> m_oMapRewardStarCondition = new Dictionary<string, RewardStarCondition>();
        CCore m_pCore;
        /// <summary>
        /// 初始化管理类，注册除了用户自定义以外的所有通关条件
        /// </summary>
        public bool Init( CCore pCore )
        {
			m_pCore = pCore ;
            //添加各种前关条件
            //win
           	if( !_Register( new WinCondition() ) )
			{
				return false;
			}

            //NoHeroDead
			if( !_Register( new NoHeroDeadCondition() ) )
			{
				return false;
			}

            //LimitTimeWin
			if( !_Register( new LimitTimeWinCondition() ) )
			{
				return false;
			}

            //WinHP
			if( !_Register( new WinHPCondition() ) )
			{
				return false;
			}
            	
            	
       		//检查云的血量是否达到某个比例
			if( !_Register( new CheckNpcHPCondition() ))
			{
				return false;
			}

            //存活
			if( !_Register( new NpcSurvivalCondition() ) )
			{
				return false;
			}

            //有个Buff
			if( !_Register( new NpcBuffWhenDieCondition() ) )
			{
				return false;
			}

            //交互点被玩家杀死
      		if( !_Register( new CheckNpcKilledByPlayerCondition() ) )
			{
				return false;
			}
      		//检查玩家杀死的目标的数量
      		if( !_Register( new KilledEnemyCountCondition() ) )
			{
				return false;
			}
            //检查玩家杀死的任意敌人的数量
            if (!_Register(new KilledAnyEnemyCountCondition()))
            {
                return false;
            }
      		//检查没有杀死指定的npc的数量
      		if( !_Register( new CKillNoSpecifiedNpcCondition() ) )
			{
				return false;
			}

      		//检查玩家方死亡的英雄的数量
      		if( !_Register( new DeadHeroesCountCondition() ) )
			{
				return false;
			}

            //被击中次数
      		if( !_Register( new HitByNpcCountCondition() ) )
			{
				return false;
			}

            //跟踪点达到
      		if( !_Register( new FollowPointArrivalCondition() ) )
			{
				return false;
			}
      		if( !_Register( new KilledByPlayerCount() ))
			{
				return false ;
			}

			// Reached only when every registration above succeeded.
			return true ;
        }

        /// <summary>
        /// 检查某个通关条件是否满足
        /// </summary>
        /// <param name="strCmd">通关条件的名字，大小写不敏感</param>
        public bool Check(CRoomSceneController pRoomSceneController, string strCmd)
        {
            string funcName;
            string[] args;

            // 解析条件字符串
            if (!OBBENOR.StringUtility.ParseFunc(strCmd, out funcName, out args))
            {
                return false;
            }

            // 提取对应的通关条件
            RewardStarCondition cond = _GetRewardStarCondition(funcName);
            if (cond == null)
            {
                return false;
            }

            // 检查此关卡条件是否达到
            if (!cond.Check(pRoomSceneController, args))
            {   
                return false;
            }

            return true;
        }

        /// <summary>
        /// 提取相应的通关条件
        /// </summary>
        private RewardStarCondition _GetRewardStarCondition(string strConditionName)
        {
            string strContidionName = strConditionName;

            // Lowercasing and trimming here matches _Register, so "KilledByPlayerCount" and "
            // killedbyplayercount " find the same entry.
            strContidionName = strContidionName.ToLower().Trim();

            RewardStarCondition oRewardStarCondition = null;
            if (!m_oMapRewardStarCondition.TryGetValue(strContidionName, out oRewardStarCondition))
            {
                return null;
            }

            return oRewardStarCondition;
        }

        /// <summary>
        /// 注册RewardStarCondition
        /// </summary>
        private bool _Register(RewardStarCondition oRewardStarCondition)
        {
            string strContidionName = oRewardStarCondition.GetName();

            strContidionName = strContidionName.ToLower().Trim();

            RewardStarCondition oRewardStarCondition1 = null;
            // A duplicate name is rejected before Dictionary.Add could throw, so the first
            // instance registered under a name wins.
            if (m_oMapRewardStarCondition.TryGetValue(strContidionName, out oRewardStarCondition1))
            {
                return false;
            }

            m_oMapRewardStarCondition.Add(strContidionName, oRewardStarCondition);

            return true;
        }
    }

}
