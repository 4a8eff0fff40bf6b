/*
 * Tracks an account's DianJin state: it sends purchase requests to the server by RPC, works out
 * gold yield and YuanBao cost from config tables, and clears the daily count once the configured
 * flush time has passed. The state lives in the account's m_oAccountDianJinInfo, which all methods
 * read through m_pCore. GetAccountDianJinInfo and GetMaxDianJinCount run _UpdateDianJinState
 * first, so they see a refreshed day; the other getters read the stored values as they are.
 * UpdateDianJinState replaces the stored object as a whole, and DianJInResultMessage carries a
 * result through the message system.
 */
namespace GameCore
{
    using core.message;
    using System.Collections.Generic;
    using System.Linq;
    using OBBENOR;

    /// <summary>
    /// Message tagged MessageType.DianJinResult that carries one DianJinRes to whatever handles
    /// that message type.
    /// </summary>
    public class DianJInResultMessage : Message
    {
        public DianJinRes m_oDianJinRes;

        public DianJInResultMessage(DianJinRes oDianJinRes)
            : base(MessageType.DianJinResult)
        {
            this.m_oDianJinRes = oDianJinRes;
        }
    }

    public class DianJinProcessor
    {
        /// <summary>
        /// Offset in seconds, set once in the constructor, that _UpdateDianJinState subtracts from
        /// both timestamps before comparing days.
        /// </summary>
        private int DIAN_JIN_FLUSH_TIME;
        private CCore m_pCore;
        public uint m_dwDianJinMaxCount = 6;
        private List<DianJinRes> m_oDianJinrRecord = new List<DianJinRes>();

        public DianJinProcessor(CCore pCore)
        {
            this.m_pCore = pCore;
            // Multiplies m_wEveryDayFlushTime from global config 1 by 0xE10 (3600); a value of 5
            // gives 18000.
            this.DIAN_JIN_FLUSH_TIME = 0xE10 * pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEveryDayFlushTime;
        }

        public bool DianJin(uint dwCount = 1)
        {
            DianJinArg msg = new DianJinArg();
            msg.m_dwCount = dwCount;
            // True is returned without waiting for or checking any reply, so it does not report
            // whether the purchase went through.
            this.m_pCore.CallRpc(406, msg, false);
            return true;
        }

        public uint GetDianJinGoldCount(uint dwDianJinCount)
        {
            uint num = 0;
            uint num2 = 0;
            uint num3 = 0;

            // Each of the dwDianJinCount purchases adds the rate of the last config entry whose
            // key is at or below the level. With keys 1→100, 10→200, 20→300 and level 15, a pass
            // yields 200, so a count of 3 gives 600.
            for (num3 = 0; num3 < dwDianJinCount; num3++)
            {
                foreach (var info in this.m_pCore.TableMgr.DianJinCfgTable.GetAllDianJinCfg())
                {
                    // _GetDianJinLevel returns the account level whatever exp is passed, so
                    // uiRoleLevel is the same on every pass.
                    uint uiRoleLevel = this._GetDianJinLevel(this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo.m_dwDianJinExp + (num3 * this.m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwDianJinExp));
                    if (uiRoleLevel < info.Key)
                    {
                        // Stops at the first key above the level, so the pick relies on the table
                        // yielding keys in ascending order.
                        break;
                    }
                    num2 = info.Value.m_dwDianJinRate;
                }
                // If no key is at or below the level, num2 keeps its previous value, which is 0 on
                // the first pass.
                num += num2;
            }
            return num;
        }

        public AccountDianJinInfo GetAccountDianJinInfo()
        {
            // Runs the daily reset first, so the returned object has a count that belongs to the
            // current day.
            this._UpdateDianJinState();
            return this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo;
        }

        public uint GetCurDianJinExp()
        {
            return this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo.m_dwDianJinExp;
        }

        public uint GetDianJinLevel()
        {
            return this._GetDianJinLevel(this.GetCurDianJinExp());
        }

        public uint GetDianJinSpendYuanBaoCount(uint dwCount)
        {
            uint num = 0;
            uint num2 = 0;

            for (num2 = 0; num2 < dwCount; num2++)
            {
                // Prices each purchase after those already made today: with a count of 2 and
                // dwCount 3, keys 3, 4 and 5 are looked up.
                uint key = this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo.m_dwDianJinCount + num2 + 1;
                SystemBuyCostCfg systemBuyCostCfg = this.m_pCore.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)key);
                if (systemBuyCostCfg == null)
                {
                    // Counts beyond the table reuse the price of its last entry; an empty table
                    // makes Last throw.
                    systemBuyCostCfg = this.m_pCore.TableMgr.SystemBuyCostTable.GetAllSystemBuyCostCfg().Last<KeyValuePair<ushort, SystemBuyCostCfg>>().Value;
                }
                num += systemBuyCostCfg.m_dwDianJinSpendYuanBao;
            }
            return num;
        }

        public uint GetMaxDianJinCount()
        {
            // Runs the daily reset before reading the VIP limit, although the limit itself depends
            // only on the VIP level.
            this._UpdateDianJinState();
            VipTableCfg vipTableCfg = this.m_pCore.TableMgr.VipTable.GetVipTableCfg(this.m_pCore.Account.GetVipLevel());
            return vipTableCfg.m_dwDianJinCount;
        }

        public uint GetNextDianJinExp()
        {
            SortedDictionary<uint, DianJinLevel> allDianJinLevel = this.m_pCore.TableMgr.DianJinLevelTable.GetAllDianJinLevel();
            if (allDianJinLevel.Count == 0)
            {
                return 0;
            }
            // SortedDictionary yields entries in ascending key order, so this returns the first
            // threshold above the current exp; if every threshold has been reached, it returns the
            // current exp itself.
            foreach (var entry in allDianJinLevel)
            {
                if (this.GetCurDianJinExp() < entry.Value.m_dwDianJinExp)
                {
                    return entry.Value.m_dwDianJinExp;
                }
            }
            return this.GetCurDianJinExp();
        }

        public uint _GetDianJinLevel(uint dwDianJinExp)
        {
            return this.m_pCore.Account.GetLevel();
        }

        public void _UpdateDianJinState()
        {
            AccountDianJinInfo accountDianJinInfo = this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo;
            CSecTime time = new CSecTime();
            CSecTime time2 = null;
            CSecTime time3 = new CSecTime();
            CSecTime time4 = new CSecTime();
            time2 = this.m_pCore.GetRoughCurrentServerSecTime();
            // A zero timestamp is stamped with the current time, so the first call never resets.
            if (accountDianJinInfo.m_dwLastDianJinTime == 0)
            {
                time.SetTime(time2.GetTimeSec());
                accountDianJinInfo.m_dwLastDianJinTime = time.GetTimeSec();
            }
            else
            {
                time.SetTime(accountDianJinInfo.m_dwLastDianJinTime);
            }
            // Both times are moved back by the flush offset, so the day change falls at the flush
            // time and not at the point GetTimeModDay would use on its own.
            time3.SetTime(time.GetTimeSec() - (uint)this.DIAN_JIN_FLUSH_TIME);
            time4.SetTime(time2.GetTimeSec() - (uint)this.DIAN_JIN_FLUSH_TIME);
            if (time3.GetTimeModDay() != time4.GetTimeModDay())
            {
                // A new period clears the count and the per-purchase list and stamps the current
                // time, so later calls in the same period do not reset again.
                accountDianJinInfo.m_dwDianJinCount = 0;
                accountDianJinInfo.m_oVecDianJinInfo.Clear();
                accountDianJinInfo.m_dwLastDianJinTime = time2.GetTimeSec();
            }
        }

        public void UpdateDianJinState(AccountDianJinInfo roAccountDianJinInfo)
        {
            // Stores the given object itself, so later changes made through either reference are
            // shared.
            this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo = roAccountDianJinInfo;
        }

        public List<DianJinRes> DianJinrRecord
        {
            get
            {
                // Returns the live list, not a copy, so a caller's changes are seen by every other
                // holder.
                return this.m_oDianJinrRecord;
            }
        }
    }
}
