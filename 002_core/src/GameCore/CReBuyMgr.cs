/*
 * Handles re-buying stamina and activity experience for past days. Eligibility and prices come
 * from a history dictionary keyed by a day time value. A day qualifies only when it is not today,
 * the feature is open, and the history has an entry for that day. Limits and costs then come from
 * the VIP, buy-cost and global tables. The buy methods and RefreshData only send requests to the
 * server and update nothing locally.
 */
using System.Collections.Generic;
using GameCore;

namespace GameCore
{
    public class CReBuyMgr
    {
        private CCore m_pCore;  // core对象
        public SortedDictionary<uint, TiLiDayBuyInfo> m_pInfo;
        public uint m_dwTiLiFirstTime;
        
        public CReBuyMgr(CCore pCore)
        {
            m_pCore = pCore;
            // m_pInfo refers to the account's dictionary object, so changes made to that object
            // show here. m_dwTiLiFirstTime is a uint copy taken once at construction, so later
            // account changes do not reach it.
            m_pInfo = pCore.Account.m_oAccountInfo.m_oAccountMainData.m_oTiLiHistoryBuyInfo;
            m_dwTiLiFirstTime = pCore.Account.m_oAccountInfo.m_oAccountMainData.m_dwTiLiFirstTime;
        }

        public void SetInfo(CCore pCore)
        {
            
        }

        /// <summary>
        /// 购买体力
        /// </summary>
        public void BuyTiLi(uint dwTime)
        {
            PtcC2GReq_ReBuyTiLi oProtocol = new PtcC2GReq_ReBuyTiLi();
            oProtocol.m_dwTime = dwTime;
            m_pCore.SendProtocol(oProtocol, false);
        }

        /// <summary>
        /// 购买活动经验
        /// </summary>
        public void BuyTaskExp(uint dwTime)
        {
            PtcC2GReq_ReBuyTaskExp oProtocol = new PtcC2GReq_ReBuyTaskExp();
            oProtocol.m_dwTime = dwTime;
            m_pCore.SendProtocol(oProtocol, false);
        }

        /// <summary>
        /// 当前日期可不可以求购
        /// </summary>
        public bool CheckDate(uint dwTime)
        {
            // dwTime is compared directly with GetTimeModDay output, so callers must pass a value
            // in that same form.
            uint dwNow = OBBENOR.CSecTime.GetCurTime().GetTimeModDay();
            // 判断时间合法性
            if (dwTime == dwNow)        // 当前日期不能购买
            {
                return false;
            }

            if (!IsOpen())              // 表示没有到开放日期
            {
                return false;
            }

            // Because this requires the key, callers that pass CheckDate can index m_pInfo[dwTime]
            // without a lookup failure.
            return m_pInfo.ContainsKey(dwTime);
        }

        // 看有没有到开启日期（当前时间 - 创建时间  > 7天）
        public bool IsOpen()
        {
            uint dwNow = OBBENOR.CSecTime.GetCurTime().GetTimeModDay();
            // The first-time check is strict (<), while the creation check below uses <=. A gap of
            // exactly 604800 therefore passes the first check but fails the second. If dwNow is
            // earlier than the stored time, the uint subtraction wraps to a large value and the
            // check passes.
            if (dwNow - m_dwTiLiFirstTime < 604800u)
            {
                return false;
            }

            // The creation time is run through the same GetTimeModDay step as now, so both sides
            // of the subtraction are in matching form.
            uint dwCreate = m_pCore.Account.m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;
            OBBENOR.CSecTime date = new OBBENOR.CSecTime();
            date.SetTime(dwCreate);
            uint dwCreateModDay = date.GetTimeModDay();
            if (dwNow - dwCreateModDay <= 604800u)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当前可购买的体力剩余值
        /// </summary>
        public uint GetLeftTiLiCount(uint dwTime)
        {
            if (CheckDate(dwTime) == false)
            {
                return 0;
            }

            uint dwExistCount = m_pInfo[dwTime].m_dwTiLiCount;
            VipTableCfg cfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(m_pCore.Account.GetVipLevel());
            if (cfg == null)
            {
                return 0;
            }

            // The VIP limit minus the count already bought for that day. For example, a limit of
            // 10 with 3 bought returns 7.
            return cfg.m_wBuyTiLiLimit - dwExistCount;
        }

        /// <summary>
        /// 当前可购买的体力值需要花的元宝数为多少
        /// </summary>
        public uint GetTiLiYuanBao(uint dwTime)
        {
            if (CheckDate(dwTime) == false)
            {
                return 0;
            }

            uint dwExistCount = m_pInfo[dwTime].m_dwTiLiCount;
            // The cost row is looked up by how many have already been bought that day, narrowed to
            // ushort.
            SystemBuyCostCfg cfg = m_pCore.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)dwExistCount);
            if (cfg == null)
            {
                return 0;
            }

            VipTableCfg vipCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(m_pCore.Account.GetVipLevel());
            if (vipCfg == null)
            {
                return 0;
            }

            // 返回比例根据cfg规定的数值进行计算，假设为1.2，则该时间原值的1.2倍元宝购买
            return (uint)(cfg.m_dwTiliCost * m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_fReBuyTiLiYuanBaoRate);
        }

        /// <summary>
        /// 当前可购买的活动经验值是多少的元宝
        /// </summary>
        public uint GetTaskExpYuanBao(uint dwTime)
        {
            if (CheckDate(dwTime) == false)
            {
                return 0;
            }

            // Both rates come from global config row 1.
            float fRate = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_fReBuyExp2YuanBaoRate;
            if (fRate == 0)    // 防止除以0
            {
                return 0;
            }

            uint dwExistCount = m_pInfo[dwTime].m_dwTaskCanBuyExp;
            uint dwShenExistCount = m_pInfo[dwTime].m_dwTaskCanBuyShenExp;
            // With no special experience, the price is the plain experience divided by the rate.
            // Otherwise the two amounts are averaged with integer division first. For example, 301
            // and 100 at rate 2 give 401 / 2 = 200, then 200 / 2 = 100.
            if (dwShenExistCount == 0)
            {
                return (uint)(dwExistCount / fRate);
            }
            else
            {
                return (uint)((dwExistCount + dwShenExistCount) / 2 / fRate);
            }
        }
        
        /// <summary>
        /// 数据发生变化，直接请求服务器
        /// </summary>
        public void RefreshData()
        {
            // The request carries no fields; the reply is expected to refresh the account history
            // that m_pInfo points at.
            PtcC2GReq_GetHistoryBuyInfo p = new PtcC2GReq_GetHistoryBuyInfo();
            m_pCore.SendProtocol(p, false);
        }
    }
}
