/*
 * Same level-gated goods as LevelGoods, keyed to the account's shen level instead of the ordinary
 * level. Checks use the shen tables and the summary's shen bought levels and shen level-up times.
 * A handler for ShenLevelGoodsBought messages, registered in the constructor, adds bought levels
 * to the shen bought set.
 */
using core.message;
using GameCore;
using System;

namespace core.ativity
{
    public sealed class ShenLevelGoods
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

        public ShenLevelGoods(GameCore.CCore core)
        {
            this.core = core;
            // Each ShenLevelGoodsBought message dispatched after this runs Buy.
            core.MessageDispatcher.InsertHandler(MessageType.ShenLevelGoodsBought, Buy, 0);
        }

        /// <summary>
        /// Order is shen level, then config, then bought set; a level above the player's reports
        /// LevelTooLow before any config lookup.
        /// </summary>
        public ErrorCode CanBuy(ushort level)
        {
            if (core.Account.GetShenLevel() < level)
            {
                return ErrorCode.LevelTooLow;
            }

            // The shen table returns the same config type as ordinary level goods.
            LevelGoodsCfg config = core.TableMgr.ShenLevelGoodsTable.GetLevelGoodsCfg(level);
            if (config == null)
            {
                return ErrorCode.NoSuchReward;
            }

            if (core.Account.AccountInfo.m_oAccountSummary.m_oShenLevelGoods.m_oBoughtLevels.Contains(level))
            {
                return ErrorCode.HasBought;
            }

            return ErrorCode.OK;
        }

        /// <summary>
        /// False for a missing or empty table; true once any level passes CanBuy.
        /// </summary>
        public bool CanBuyAny()
        {
            var map = core.TableMgr.ShenLevelGoodsTable.GetAllLevelGoodsCfg();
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
            var map = core.TableMgr.ShenLevelGoodsTable.GetAllLevelGoodsCfg();
            if (map == null)
                return false;

            foreach (var kvp in map)
            {
                if (dwOldLevel < kvp.Value.m_wLevel && kvp.Value.m_wLevel <= currentLevel)
                {
                    return true;
                }
            }

            return false;
        }

        public uint GetRemainSecond(ushort level)
        {
            return GetRemainSecond(core.TableMgr.ShenLevelGoodsTable.GetLevelGoodsCfg(level));
        }

        /// <summary>
        /// The deadline is the shen level-up time plus the minute limit times 60; a time of 500
        /// with 10 minutes gives 1100, and at 1000 the result is 100.
        /// </summary>
        private uint GetRemainSecond(LevelGoodsCfg config)
        {
            if (config == null)
                return 0;

            // Entry N-1 of the shen level-up times belongs to shen level N; a missing entry gives
            // 0.
            int index = config.m_wLevel - 1;
            var oLevelupTime = core.Account.AccountInfo.m_oAccountSummary.m_oShenLevelupTime;
            if (index >= core.Account.AccountInfo.m_oAccountSummary.m_oShenLevelupTime.Count)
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
            var cfgMap = core.TableMgr.ShenLevelGoodsTable.GetAllLevelGoodsCfg();
            if (cfgMap == null)
                return null;

            int level = core.Account.GetShenLevel();
            LevelGoodsCfg config = null;
            foreach (var kvp in cfgMap)
            {
                if (level >= kvp.Value.m_wLevel)
                {
                    config = kvp.Value;
                }
                else
                {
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
        /// Only ShenLevelGoodsBoughtMessage instances change the bought set.
        /// </summary>
        private void Buy(core.message.Message msg)
        {
            if (msg is ShenLevelGoodsBoughtMessage)
            {
                var castMessage = msg as ShenLevelGoodsBoughtMessage;
                core.Account.AccountInfo.m_oAccountSummary.m_oShenLevelGoods.m_oBoughtLevels.Add(castMessage.Level);
            }
        }
    }

    /// <summary>
    /// Message carrying the shen level bought to ShenLevelGoods.
    /// </summary>
    public class ShenLevelGoodsBoughtMessage : Message
    {
        public ShenLevelGoodsBoughtMessage(ushort level)
            : base(MessageType.ShenLevelGoodsBought)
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
