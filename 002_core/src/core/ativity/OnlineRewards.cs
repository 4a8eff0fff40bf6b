/*
 * Online-time rewards, given as an ordered list of tiers per day, each tier unlocking after a
 * number of online minutes. An OnlineRewardsTimer attached to the process manager counts online
 * seconds, starting from the seconds saved in the account's online-rewards info. The account info
 * holds the day count, the current tier index and the seconds, and every query reads it. Claiming,
 * day changes and countdown queries all copy between that info and the timer, so the two stay in
 * step.
 */
using GameCore;

namespace core.ativity
{
    public sealed class OnlineRewards
    {
        GameCore.CCore core;
        OnlineRewardsTimer timer;
        /// <summary>
        /// Day whose table is used when the current day has none.
        /// </summary>
        const ushort DefaultDay = 0;

        public OnlineRewards(GameCore.CCore core)
        {
            this.core = core;
            timer = new OnlineRewardsTimer(core, _GetAccountOnlineRewardsInfo().m_dwLastOnlineSecond);
            this.core.ProcessManager.Attach(timer);
        }

        /// <summary>
        /// Falls back to the default day's table when none exists for the day, and returns null
        /// when the index is past the end of the list.
        /// </summary>
        private OnlineRewardsCfg _GetOnlineRewardsAt(ushort day, ushort index)
        {
            var map = core.TableMgr.OnlineRewardsTable.GetOnlineRewardsMap(day);

            if (map == null)
                map = core.TableMgr.OnlineRewardsTable.GetOnlineRewardsMap(DefaultDay);

            if (map != null && map.m_oOnlineRewardsCfg != null &&
                map.m_oOnlineRewardsCfg.Count > index)
            {
                return map.m_oOnlineRewardsCfg[index];
            }
            else
            {
                return null;
            }
        }

        public OnlineRewardsCfg QueryCurrentRewards()
        {
            var info = _GetAccountOnlineRewardsInfo();
            // The saved index is the tier being worked toward, so QueryNextRewards reads the one
            // after it.
            return _GetOnlineRewardsAt(info.m_wOnlineDayCount, info.m_wLastReceivedIndex);
        }

        public OnlineRewardsCfg QueryNextRewards()
        {
            var info = _GetAccountOnlineRewardsInfo();
            return _GetOnlineRewardsAt(info.m_wOnlineDayCount, (ushort)(info.m_wLastReceivedIndex + 1));
        }

        public bool GetRewards()
        {
            // Claiming needs an existing tier whose countdown has reached zero.
            if (QueryCurrentRewards() != null && CurrentRewardsCountDownInSecond() == 0)
            {
                // Reports the online time to the server before the claim RPC.
                timer.Sync();
                GetOnlineRewardsArg arg = new GetOnlineRewardsArg();
                if (core.CallRpc(704, arg))
                {
                    // Once the RPC is sent, the local state moves to the next tier and restarts
                    // both the saved seconds and the timer at zero.
                    var info = _GetAccountOnlineRewardsInfo();
                    ++info.m_wLastReceivedIndex;
                    info.m_dwLastOnlineSecond = 0;
                    timer.ElapsedSeconds = info.m_dwLastOnlineSecond;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Side effect: copies the timer's seconds into the account info before computing.
        /// </summary>
        public uint CurrentRewardsCountDownInSecond()
        {
            var info = _GetAccountOnlineRewardsInfo();
            info.m_dwLastOnlineSecond = timer.ElapsedSeconds;

            var config = QueryCurrentRewards();
            // Remaining seconds are the tier minutes times 60 minus the elapsed seconds; a
            // 5-minute tier after 200 seconds gives 100, and elapsed time past the tier gives 0.
            if(config != null && info != null && config.m_wMinute * 60 > info.m_dwLastOnlineSecond)
                return (uint)(config.m_wMinute * 60 - info.m_dwLastOnlineSecond);

            return 0;
        }

        /// <summary>
        /// Builds a drop config with one item whose two random count bounds are equal, so the count
        /// is fixed.
        /// </summary>
        public DropConf ConvertOnlineRewardToDropConfig(OnlineRewardsCfg cfg)
        {
            DropConf conf = new DropConf();

            conf.m_nGold     = (int)cfg.m_dwGold;
            // The yuanbao amount is narrowed to ushort.
            conf.m_wYuanBao  = (ushort)cfg.m_dwYuanBao;

            {
                var drop = new DropItemConf();
                drop.m_dwItemID = cfg.m_dwItemID;
                drop.m_wItemNumRand1 = drop.m_wItemNumRand2 = cfg.m_wItemCount;

                conf.m_oVecDropsItem.Add(drop);
            }

            return conf;
        }

        private OnlineRewardsInfo _GetAccountOnlineRewardsInfo()
        {
            return core.Account.AccountInfo.m_oAccountMainData.m_oOnlineRewards;
        }

        /// <summary>
        /// Starts the next day's list from its first tier and zero seconds, and resets the timer to
        /// match.
        /// </summary>
        public void OnDayPassed()
        {
            var info = _GetAccountOnlineRewardsInfo();
            info.m_wOnlineDayCount++;
            info.m_wLastReceivedIndex = 0;
            info.m_dwLastOnlineSecond = 0;
            timer.ElapsedSeconds = info.m_dwLastOnlineSecond;
        }

        public void SyncOnlineTime()
        {
            if(timer!=null)
            {
                timer.Sync();
            }            
        }
    }
}
