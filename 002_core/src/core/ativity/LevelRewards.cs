/*
 * Buyable level rewards, each configured level bought once for a yuanbao price. CanBuy checks
 * level, config, bought state and balance in that order, and the bulk checks loop CanBuy over
 * every configured level. Buy only sends the purchase RPC after CanBuy passes; no bought state is
 * recorded locally here.
 */
using GameCore;

namespace core.ativity
{
    public sealed class LevelRewards
    {
        public enum ErrorCode
        {
            LevelTooLow,    // 购买等级不到
            NoSuchReward,   // 没有这个等级的物品
            HasBought,      // 已经购买了
            NoEnoughYuanBao,// 元宝不够
            OK,             // 可以购买
        }

        GameCore.CCore core;

        public LevelRewards(GameCore.CCore core)
        {
            this.core = core;
        }

        /// <summary>
        /// Bought levels come from the account main data, unlike level goods, which use the
        /// summary.
        /// </summary>
        public ErrorCode CanBuy(ushort level)
        {
            if (core.Account.GetLevel() < level)
            {
                return ErrorCode.LevelTooLow;
            }

            LevelRewardsCfg config = core.TableMgr.LevelRewardsTable.GetLevelRewardsCfg(level);
            if (config == null)
            {
                return ErrorCode.NoSuchReward;
            }

            if (core.Account.AccountInfo.m_oAccountMainData.m_oLevelRewards.m_oBoughtLevels.Contains(level))
            {
                return ErrorCode.HasBought;
            }

            // The balance is checked last, so an already bought level reports HasBought even when
            // yuanbao is short.
            if (core.Account.GetYuanBao() < config.m_dwPrice)
            {
                return ErrorCode.NoEnoughYuanBao;
            }

            return ErrorCode.OK;
        }

        /// <summary>
        /// The table is enumerated without a null check, so it must be loaded.
        /// </summary>
        public bool CanBuyAny()
        {
            var map = core.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            foreach (var kvp in map)
            {
                ErrorCode error = CanBuy(kvp.Value.m_wLevel);
                if (error == ErrorCode.OK)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A level above the player's reports LevelTooLow, so any unreached reward makes this
        /// false; an empty table makes it true.
        /// </summary>
        public bool HasBoughtAll()
        {
            var map = core.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            foreach (var kvp in map)
            {
                ErrorCode error = CanBuy(kvp.Value.m_wLevel);
                if(error != ErrorCode.HasBought)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends RPC 723 with the level and returns whether the call went out, not whether the
        /// purchase was granted.
        /// </summary>
        public bool Buy(ushort level)
        {
            if (CanBuy(level) != ErrorCode.OK)
                return false;

            BuyLevelRewardArg arg = new BuyLevelRewardArg();
            arg.m_wLevel = level;

            if (core.CallRpc(723, arg))
            {
                return true;
            }

            return false;
        }
    }
}
