/*
 * Defines the star-award conditions checked for a room battle. Each subclass pairs a fixed name
 * with a Check that reads the CRoomSceneController's scene state and the condition's string
 * arguments. The time and HP checks log and fail on missing or unparsable arguments. The NPC
 * checks require an exact argument count and pass the parsed IDs to the scene's own checks.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core;
using GameCore;

namespace GameCore
{
    // 根据规则，所有可用的星级获得条件如下：
    // 关卡通关
    // 时间LimitTimeWin:100|*
    // 无英雄阵亡NoHeroDead
    // 我方半血及以上（胜利包含该条件）WinHP
    // 特定NPC死亡时产生BUFF	NpcBuffWhenDie:101|*
    // 特定NPC存活NpcSurvival:101|*
    // 检查Npc特定状态(血量，隐身，昏迷等)CheckNpcHP|CheckNpcHp:101|*
    // 杀死特定类型NPC（幻阵）CheckNpcKilledByPlayerCondition：101|*
    // 只有胜利、时间、战败这三条是固定条件，其他条件可以后来无限扩充

    public abstract class RewardStarCondition
    {
        /// <summary>
        /// Check returns whether the star was earned in the given room scene; Args holds that
        /// condition's string arguments.
        /// </summary>
        public abstract string GetName();
        public abstract bool Check(CRoomSceneController pRoomSceneController, string[] Args);
    }

    public class WinCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "Win";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            return pRoomSceneController.Win;
        }
    }

    public class NoHeroDeadCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "NoHeroDead";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            // True only when the battle statistics record no dead heroes.
            if (pRoomSceneController.Scene.BattleStatisticalData.HeroDeadCount == 0)
            {
                return true;
            }

            return false;
        }
    }

    public class LimitTimeWinCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "LimitTimeWin";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            // Args[0] is a number of minutes; missing or non-numeric input is logged and fails the
            // star.
            if (Args.Length <= 0)
            {
                CLogProcessor.Instance().LOG_CRI("LimitTimeWin::Check, Arg error!");
                return false;
            }

            uint uiLimitSceondTime = 0;
            try
            {
                uiLimitSceondTime = UInt32.Parse(Args[0]);
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("LimitTimeWin::Check, Arg error!");
                return false;
            }

            // Minutes become seconds and are subtracted from the map's keep time to get the
            // allowed seconds. Example: keep time 600 and argument 5 give 600 − 300 = 300, so more
            // than 300000 ticks since the battle began fails the check.
            uiLimitSceondTime = uiLimitSceondTime * 60;

            //这个配置条件为多少分钟
            uiLimitSceondTime = pRoomSceneController.Scene.MapCfg.m_dwKeepTime - uiLimitSceondTime;

            UInt32 uiCurrentTickCount = pRoomSceneController.Scene.Core.FrameBeginTime;
            UInt32 uiBeginTime = pRoomSceneController.Scene.BattleStatisticalData.BeginTickCount;

            // If the begin tick is later than the current tick, no spent time is computed and the
            // check passes.
            if (uiBeginTime <= uiCurrentTickCount)
            {
                UInt32 uiSpentTime = uiCurrentTickCount - uiBeginTime;

                if (uiSpentTime > (uiLimitSceondTime * 1000))
                {
                    return false;
                }

                return true;
            }

            return true;
        }
    }

    public class WinHPCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "HP";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            if (Args.Length <= 0)
            {
                CLogProcessor.Instance().LOG_CRI("WinHPCondition::Check, Arg error!");
                return false;
            }

            double uiPercentage = 0;
            try
            {
                // Args[0] is a percent, so 50 becomes 0.5.
                uiPercentage = double.Parse(Args[0]);
                uiPercentage = uiPercentage / 100;
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("WinHPCondition::Check, Arg error!");
                return false;
            }

            Int32 uiCurrentHp = 0;
            Int32 uiMaxHp = 0;
            // Sums current and max HP over all battle heroes and compares the ratio to the
            // threshold. The 0.00001 margin lets a ratio equal to the threshold pass despite
            // rounding. Example: 300/1000 and 400/1000 give 0.35, which fails a threshold of 50.
            List<CUnit> lHeroes = pRoomSceneController.Scene.Core.Account.BattleHeros;
            for (int i = 0; i < lHeroes.Count; i++)
            {
                core.unit.IAttributes iAttrs = lHeroes[i].GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

                uiCurrentHp += iAttrs[EAttribute.ATTR_HP];
                uiMaxHp += iAttrs[EAttribute.ATTR_MAX_HP];
            }
            double hpPercentage = (double)(uiCurrentHp * 1.0)/( uiMaxHp*1.0);

            if (hpPercentage < uiPercentage - 0.00001)
            {
                return false;
            }

            return true;
        }
    }

    //特定NPC死亡时产生BUFF
    public class NpcBuffWhenDieCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "NpcBuffWhenDie";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            // The wrong argument count returns false. The numbers are parsed without a catch, so a
            // non-numeric argument throws instead of failing quietly.
            if( Args.Length != 3 )
                return false;
            // Arguments are map config ID, NPC type and battle buff ID, handed to the scene's
            // check.
            uint dwMapCfgID = UInt32.Parse( Args[0] );
            UInt16 wNpcType = UInt16.Parse( Args[1] );
            UInt16 wBattleBuffID = UInt16.Parse( Args[2] );
            return pRoomSceneController.Scene.CheckNpcBuffWhenDie( dwMapCfgID, wNpcType, wBattleBuffID );
        }
    }

    //特定NPC存活
    public class NpcSurvivalCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "NpcSurvival";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            if( Args.Length != 1 )
                return false;
            // The single argument is the map config ID whose survival the scene checks.
            uint dwMapCfgID = UInt32.Parse( Args[0] );
            return pRoomSceneController.Scene.CheckNpcSurvival( dwMapCfgID );
        }
    }

    //检查Npc特定状态(血量，隐身，昏迷等)
    public class CheckNpcHPCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "CheckNpcHP";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            if( Args.Length != 2 )
                return false;
            // Arguments are map config ID and an HP value, compared by the scene.
            uint dwMapCfgID = UInt32.Parse( Args[0] );
            Int32 iHP = Int32.Parse( Args[1] );
            return pRoomSceneController.Scene.CheckNpcHP( dwMapCfgID, iHP );
        }
    }

    //杀死特定类型NPC（幻阵）
    public class CheckNpcKilledByPlayerCondition : RewardStarCondition
    {
        public override string GetName()
        {
            return "CheckNpcKilledByPlayerCondition";
        }

        public override bool Check(CRoomSceneController pRoomSceneController, string[] Args)
        {
            if( Args.Length != 1 )
                return false;
            uint dwMapCfgID = UInt32.Parse( Args[0] );
            return pRoomSceneController.Scene.CheckNpcKilledByPlayer(dwMapCfgID);
        }
    }

}
