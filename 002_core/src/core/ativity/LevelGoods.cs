/*
 * Level-gated goods that open as the player's level rises, each configured level bought once
 * within a time window after the player reaches it. Availability checks read the level goods table
 * and the account summary's bought levels and level-up times. Purchases are recorded by a handler
 * registered with the message dispatcher in the constructor, which adds the level carried by a
 * bought message to the bought set.
 */
using core.message;
using GameCore;
using System;

namespace core.ativity
{
    public sealed class LevelGoods
    {
        public enum ErrorCode
        {
            LevelTooLow,    // 购买等级不到
            NoSuchReward,   // 没有这个等级的物品
            HasBought,      // 已经购买了
            Expired,        // 购买时间过了
            OK,             // 可以购买
        }

        GameCore.CCore core;

        public LevelGoods(GameCore.CCore core)
        {
            this.core = core;
            // From here on, each LevelGoodsBought message dispatched runs Buy and updates the
            // bought set.
            core.MessageDispatcher.InsertHandler(MessageType.LevelGoodsBought, Buy, 0);
        }

        /// <summary>
        /// Checks run in order: level, then config, then bought set; a level above the player's
        /// reports LevelTooLow even when no goods exist for it.
        /// </summary>
        public ErrorCode CanBuy(ushort level)
        {
            if (core.Account.GetLevel() < level)
            {
                return ErrorCode.LevelTooLow;
            }

            LevelGoodsCfg config = core.TableMgr.LevelGoodsTable.GetLevelGoodsCfg(level);
            if (config == null)
            {
                return ErrorCode.NoSuchReward;
            }

            if (core.Account.AccountInfo.m_oAccountSummary.m_oLevelGoods.m_oBoughtLevels.Contains(level))
            {
                return ErrorCode.HasBought;
            }

            return ErrorCode.OK;
        }

        /// <summary>
        /// True when any configured level passes CanBuy, and false for an empty or missing table.
        /// </summary>
        public bool CanBuyAny()
        {
            var map = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (map == null)
                return false;

            foreach (var kvp in map)
            {
                ErrorCode error = CanBuy(kvp.Value.m_wLevel);
                if (error == ErrorCode.OK)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 来判断红点
        /// </summary>
        public bool HasNewLevelGoods(int dwOldLevel, int currentLevel)
        {
            var map = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (map == null)
                return false;

            foreach (var kvp in map)
            {
                if(dwOldLevel < kvp.Value.m_wLevel && kvp.Value.m_wLevel <= currentLevel)
                {
                    return true;
                }
            }

            return false;
        }

        public uint GetRemainSecond(ushort level)
        {
            return GetRemainSecond(core.TableMgr.LevelGoodsTable.GetLevelGoodsCfg(level));
        }

        /// <summary>
        /// Deadline is the time the player reached the level plus the limit in minutes; with a
        /// level-up time of 1000 and 30 minutes it is 2800, and at 2000 the result is 800.
        /// </summary>
        private uint GetRemainSecond(LevelGoodsCfg config)
        {
            if (config == null)
                return 0;

            // Level-up times are indexed from zero, so level N reads entry N-1; a level not yet in
            // the list gives 0.
            int index = config.m_wLevel - 1;
            var oLevelupTime = core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime;
            if (index >= core.Account.AccountInfo.m_oAccountSummary.m_oLevelupTime.Count)
                return 0;

            var deadline = oLevelupTime[index] + config.m_dwLimitedMinutes * 60;
            var now = OBBENOR.CSecTime.GetCurTime().GetTimeSec();
            if (deadline <= now)
                return 0;

            return deadline - now;
        }

        /// <summary>
        /// 获取最新的可购买的配置
        /// </summary>
        public LevelGoodsCfg GetLatestCanBuyConfig()
        {
            var cfgMap = core.TableMgr.LevelGoodsTable.GetAllLevelGoodsCfg();
            if (cfgMap == null)
                return null;

            int level = core.Account.GetLevel();
            LevelGoodsCfg config = null;
            foreach (var kvp in cfgMap)
            {
                if (level >= kvp.Value.m_wLevel)
                {
                    config = kvp.Value;
                }
                else
                {
                    // This early return assumes the table enumerates in ascending level order.
                    return config;
                }
            }

            return config;
        }

        /// <summary>
        /// bonus的最大时间
        /// </summary>
        public uint GetLongestRemainSecond()
        {
            return GetRemainSecond(GetLatestCanBuyConfig());
        }

        /// <summary>
        /// Ignores any message that is not a LevelGoodsBoughtMessage.
        /// </summary>
        private void Buy(core.message.Message msg)
        {
            if (msg is LevelGoodsBoughtMessage)
            {
                var castMessage = msg as LevelGoodsBoughtMessage;
                core.Account.AccountInfo.m_oAccountSummary.m_oLevelGoods.m_oBoughtLevels.Add(castMessage.Level);
            }
        }
    }

    /// <summary>
    /// Message carrying the bought level to the handler registered in LevelGoods.
    /// </summary>
    public class LevelGoodsBoughtMessage : Message
    {
        public LevelGoodsBoughtMessage(ushort level)
            : base(MessageType.LevelGoodsBought)
        {
            Level = level;
        }

        public ushort Level
        {
            get;
            private set;
        }
    }
}
