/*
 * Client-side cache of the player's shop state. It wraps the persisted ShopBagDBData, which holds
 * each shop type's goods, the theme shop id and last-open times, plus a per-shop update-time map.
 * It answers which shops exist, are VIP-locked, are sold out or deserve a notice. Init must run
 * first: it stores the core reference and the bag data that every other method reads, and it
 * collects the theme shop ids from the shop table. The Send methods only issue remote calls; the
 * Update and Handle methods write results back into the bag and its timestamps.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using core.unit;
using core.skill;
using core.script;
using core;
using GameCore;


namespace GameCore
{
    public class CShopBag
    {
        /// <summary>
        /// Core reference set by Init; used for table lookups, server time, the account and
        /// outgoing calls.
        /// </summary>
        CCore m_roCore;
        /// <summary>
        /// Bag data handed to Init; every shop lookup and update goes through its m_oShopTypes and
        /// m_oLastOpenShop maps.
        /// </summary>
        ShopBagDBData m_oShopBagDBData;
        /// <summary>
        /// Maps a shop type id to the second count at which this class last stored data for that
        /// shop. Init and UpdateShopBag fill it, and _IsToTimeUpdateShopGoods reads it.
        /// </summary>
        Dictionary<UInt16, UInt32> m_oMapShopUpdateTime = new Dictionary<UInt16, UInt32>();
        /// <summary>
        /// Ids of the shop types flagged m_bIsThemeShop in the shop table. They are in ascending id
        /// order because the table is a SortedDictionary, and GetNextThemeShop indexes into this
        /// list.
        /// </summary>
        private List<UInt16> m_oThemeShopID = new List<ushort>();
        public CShopBag()
        {
        }
        /// <summary>
        /// The finalizer only drops the core reference.
        /// </summary>
        ~CShopBag()
        {
            m_roCore = null;
        }

        /// <summary>
        /// Id of the latest VIP-locked shop added by HandleShopListChange. This class sets it but
        /// never clears it; callers reset it through NewSpecialShopWaitNotify.
        /// </summary>
        private UInt16 m_wNewSpecialShopWaitNotify;
        private UInt32 m_dwStartServerDay = 0;

        /// <summary>
        /// Plain storage; nothing in this class reads StartServerDay or FirstZoneStartServerDay.
        /// </summary>
        public UInt32 StartServerDay
        {
            get { return m_dwStartServerDay; }
            set { m_dwStartServerDay = value; }
        }
        public UInt32 FirstZoneStartServerDay { get; set; }
        /// <summary>
        /// Always returns true. Keys already in the update-time map are left alone, so only shops
        /// seen for the first time get the current time as their stamp.
        /// </summary>
        public bool Init(ShopBagDBData stItemBagData, CCore roCore)
        {

            m_roCore = roCore;
            m_oShopBagDBData = stItemBagData;

            CSecTime oCurTime = CSecTime.GetCurTime();
            foreach (var onePair in m_oShopBagDBData.m_oShopTypes)
            {
                if (false == m_oMapShopUpdateTime.ContainsKey(onePair.Key))
                {
                    m_oMapShopUpdateTime.Add(onePair.Key, oCurTime.GetTimeSec());
                }
            }

            {
                // Walking the SortedDictionary yields ids in ascending order, which fixes the
                // order that GetNextThemeShop rotates through.
                SortedDictionary<ushort, SShopTypeConf> oAllShopConf = m_roCore.TableMgr.ShopTable.GetAllSShopTypeConf();
                foreach (var oneShopConf in oAllShopConf)
                {
                    if (oneShopConf.Value.m_bIsThemeShop)
                    {
                        m_oThemeShopID.Add(oneShopConf.Key);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Only sends the request; local bag state is not touched.
        /// </summary>
        public void SendOpenShopReq(UInt16 wShopTypeID)
        {
            ShopOpenReqArg stArg = new ShopOpenReqArg();
            stArg.m_wShopTypeID = wShopTypeID;
            m_roCore.CallRpc(205u, stArg, false);
        }

        //发送刷新商店
        public void SendRefreshShopGoodsReq(UInt16 wShopTypeID)
        {
            RefreshShopReqArg stArg = new RefreshShopReqArg();
            stArg.m_wShopTypeID = wShopTypeID;
            m_roCore.CallRpc(207u, stArg, false);
        }

        /// <summary>
        /// Sends the shop, goods id, slot and count as given, with wCount defaulting to 1. The
        /// local bag changes only when UpdateShopBagItem or UpdateShopBag is called.
        /// </summary>
        public void SendShopBuyGoodsReq(UInt16 wShopTypeID, UInt16 wGoodsID, Byte btPosition, UInt16 wCount = 1)
        {
            ShopBuyItemReqArg stArg = new ShopBuyItemReqArg();
            stArg.m_wShopTypeID = wShopTypeID;
            stArg.m_wGoodsID = wGoodsID;
            stArg.m_btPosition = btPosition;
            stArg.m_wCount = wCount;
            m_roCore.CallRpc(206u, stArg, false);
        }

        /// <summary>
        /// Stores the data under the theme shop id currently held in the bag, so it follows
        /// whichever theme the bag last recorded.
        /// </summary>
        public bool UpdateThemeShopGoods(ShopTypeDBData stShopTypeData) {
            return UpdateShopBag(m_oShopBagDBData.m_wThemeShopID, stShopTypeData);
        }

        /// <summary>
        /// Replaces or adds the shop's data and stamps it with the rough server time, so a later
        /// _IsToTimeUpdateShopGoods sees the shop as recorded. Always returns true.
        /// </summary>
        public bool UpdateShopBag(UInt16 wShopTypeID, ShopTypeDBData stShopTypeData)
        {
            if (m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                m_oShopBagDBData.m_oShopTypes[wShopTypeID] = stShopTypeData;
            }
            else
            {
                m_oShopBagDBData.m_oShopTypes.Add(wShopTypeID, stShopTypeData);
            }

            UInt32 dwCurTimeSec = m_roCore.GetRoughCurrentServerTime();
            if (m_oMapShopUpdateTime.ContainsKey(wShopTypeID))
            {
                m_oMapShopUpdateTime[wShopTypeID] = dwCurTimeSec;
            }
            else
            {
                m_oMapShopUpdateTime.Add(wShopTypeID, dwCurTimeSec);
            }
            return true;
        }

        /// <summary>
        /// With bAdd the shop is inserted or overwritten, and only a first insert of a VIP-locked
        /// shop (see IsSpecialShop) is recorded in m_wNewSpecialShopWaitNotify. Without bAdd the
        /// shop is removed if present. The update-time map is not touched either way, so a shop
        /// that is removed and added again keeps its earlier stamp.
        /// </summary>
        public void HandleShopListChange(UInt16 wShopTypeID, bool bAdd, ShopTypeDBData oGoodsToSell)
        {
            if (bAdd)
            {
                if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
                {
                    m_oShopBagDBData.m_oShopTypes.Add(wShopTypeID, oGoodsToSell);

                    if (IsSpecialShop(wShopTypeID))
                    {
                        m_wNewSpecialShopWaitNotify = wShopTypeID;
                    }
                }
                else
                {
                    m_oShopBagDBData.m_oShopTypes[wShopTypeID] = oGoodsToSell;
                }
            }
            else
            {
                if (true == m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
                {
                    m_oShopBagDBData.m_oShopTypes.Remove(wShopTypeID);
                }
            }
        }

        public UInt16 NewSpecialShopWaitNotify
        {
            get { return m_wNewSpecialShopWaitNotify; }
            set { m_wNewSpecialShopWaitNotify = value; }
        }

        /// <summary>
        /// Returns false when the shop is unknown or btPos is past the end of its goods list.
        /// Otherwise it subtracts wCount from that slot's remaining buy count. Example: a slot with
        /// m_wBuyCount 5 and wCount 2 ends at 3, and IsShopSoldOut keeps treating the slot as
        /// available until the count reaches 0.
        /// </summary>
        public bool UpdateShopBagItem(UInt16 wShopTypeID, Byte btPos, UInt16 wCount)
        {
            if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return false;
            }

            ShopTypeDBData oShopTypeData = m_oShopBagDBData.m_oShopTypes[wShopTypeID];

            if (oShopTypeData.m_oShopGoods.Count() > btPos)
            {
                oShopTypeData.m_oShopGoods[btPos].m_wBuyCount -= wCount;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether GetShopToShow should ask the server to reopen a shop. A shop with no
        /// config yields false, a configured shop with no stamp in m_oMapShopUpdateTime yields
        /// true, and a shop that already has a stamp yields false.
        /// </summary>
        private bool _IsToTimeUpdateShopGoods(UInt16 wShopTypeID)
        {
            SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (null == oShopTypeConf)
            {
                return false;
            }


            uint dwCurTimeSec = m_roCore.GetRoughCurrentServerTime();

            DateTime oCurTime = CSecTime.ToDateTime(dwCurTimeSec);
            UInt32 dwCurTimeUChar = Convert.ToUInt32(oCurTime.Hour);

            if (false == m_oMapShopUpdateTime.ContainsKey(wShopTypeID))
            {
                return true;
            }

            DateTime oLastTime = CSecTime.ToDateTime(m_oMapShopUpdateTime[wShopTypeID]);
            UInt32 dwLastTimeUChar = Convert.ToUInt32(oLastTime.Hour);
         
            if (dwCurTimeUChar != dwLastTimeUChar && false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as one owned shop passes IsSpecialShop; an empty bag gives false.
        /// </summary>
        public bool IsContainSpecialShop()
        {
            foreach (var onePair in m_oShopBagDBData.m_oShopTypes)
            {
                if (IsSpecialShop(onePair.Key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A shop counts as special when its config exists and its required VIP level is above the
        /// account's current level. Example: a requirement of 5 with VIP 3 is special, but at VIP 5
        /// it is not. An id with no config is never special.
        /// </summary>
        public bool IsSpecialShop(UInt16 wShopTypeID)
        {
            SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (null != oShopTypeConf && oShopTypeConf.m_btVipLevelReq > m_roCore.Account.GetVipLevel())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the IsSpecialShop test inline to every owned shop and returns the matches in the
        /// bag dictionary's order.
        /// </summary>
        public List<UInt16> GetSpecialShopList()
        {
            List<UInt16> desList = new List<UInt16>();

            foreach (var onePair in m_oShopBagDBData.m_oShopTypes)
            {
                SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(onePair.Key);
                if (null != oShopTypeConf && oShopTypeConf.m_btVipLevelReq > m_roCore.Account.GetVipLevel())
                {
                    desList.Add(onePair.Key);
                }
            }

            return desList;
        }

        public List<UInt16> GetShopList()
        {
            List<UInt16> desList = new List<UInt16>();

            foreach (var onePair in m_oShopBagDBData.m_oShopTypes)
            {
                desList.Add(onePair.Key);
            }

            return desList;
        }

        /// <summary>
        /// Returns the configured refresh count, or 0 for an unknown shop id.
        /// </summary>
        public UInt16 GetMaxRefreshCount(UInt16 wShopTypeID)
        {
            SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (null != oShopTypeConf)
            {
                return oShopTypeConf.m_wRefreshCount;
            }

            return 0;
        }

        public ShopTypeDBData GetShopData(UInt16 wShopTypeID)
        {
            if (m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return m_oShopBagDBData.m_oShopTypes[wShopTypeID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the display list in the bag's slot order, pairing each slot with its goods config
        /// and with the item config of that goods' item. An unknown shop returns an empty list and
        /// sends nothing. For a known shop without a stored update stamp, SendOpenShopReq is also
        /// called after the list is built.
        /// </summary>
        public List<CShopGoods> GetShopToShow(UInt16 wShopTypeID)
        {
            List<CShopGoods> desList = new List<CShopGoods>();

            if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return desList;
            }

            ShopTypeDBData oShopTypeData = m_oShopBagDBData.m_oShopTypes[wShopTypeID];
            for (int i = 0; i < oShopTypeData.m_oShopGoods.Count; ++i)
            {
                ShopGoodsData oShopGoodsData = oShopTypeData.m_oShopGoods[i];
                SShopGoodsConf oShopGoodsConf = m_roCore.TableMgr.ShopGoodsTable.GetSShopGoodsConf(oShopGoodsData.m_wGoodsID);

                ItemConf stItemConf = m_roCore.ItemTableMgr.GetItem(oShopGoodsConf.m_dwItemID);
                CShopGoods oShopGoods = new CShopGoods(oShopGoodsData, oShopGoodsConf, stItemConf);
                desList.Add(oShopGoods);
            }

            if (_IsToTimeUpdateShopGoods(wShopTypeID))
            {
                SendOpenShopReq(wShopTypeID);
            }

            return desList;
        }

        /// <summary>
        /// Unlike GetShopToShow, this ignores the bag and lists every goods entry configured for
        /// the shop type, in ascending goods id order. Each entry gets a fresh ShopGoodsData
        /// carrying only the goods id, so per-player fields such as the buy count stay at their
        /// defaults.
        /// </summary>
        public List<CShopGoods> GetShopGoods(UInt16 wShopTypeID)
        {
            List<CShopGoods> desList = new List<CShopGoods>();

            SortedDictionary<UInt16, SShopGoodsConf> oAllShopGoodtConf = m_roCore.TableMgr.ShopGoodsTable.GetAllSShopGoodsConf();
            foreach (var oneShopGoodsPair in oAllShopGoodtConf)
            {
                SShopGoodsConf oShopGoodConf = oneShopGoodsPair.Value;
                if (oShopGoodConf.m_wShopTypeID == wShopTypeID)
                {
                    ItemConf stItemConf = m_roCore.ItemTableMgr.GetItem(oShopGoodConf.m_dwItemID);

                    ShopGoodsData oShopGoodsData = new ShopGoodsData();
                    oShopGoodsData.m_wGoodsID = oneShopGoodsPair.Key;

                    CShopGoods oShopGoods = new CShopGoods(oShopGoodsData, oShopGoodConf, stItemConf);
                    desList.Add(oShopGoods);
                }
            }

            return desList;
        }

        public UInt16 GetThemeShopID()
        {
            return m_oShopBagDBData.m_wThemeShopID;
        }

        /// <summary>
        /// Returns the theme shops for the next three days as pairs of (shop id, days ahead),
        /// rotating through m_oThemeShopID by the account's creation day. Example: four theme shops
        /// and creation day 10 give indices 11%4=3, 12%4=0 and 13%4=1, paired with offsets 1, 2 and
        /// 3. Relies on Init having filled the theme shop list.
        /// </summary>
        public List<KeyValuePair<UInt16, UInt16>> GetNextThemeShop()
        {
            List<KeyValuePair<UInt16, UInt16>> oRetThemeShopID = new List<KeyValuePair<UInt16, UInt16>>();

            UInt32 dwCreateDay = m_roCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate ;
            int a1_index = (int)(m_oThemeShopID.Count > 0 ? (dwCreateDay + 1) % m_oThemeShopID.Count : 0);
            oRetThemeShopID.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[a1_index], 1));
            int a2_index = (int)(m_oThemeShopID.Count > 0 ? (dwCreateDay + 2) % m_oThemeShopID.Count : 0);
            oRetThemeShopID.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[a2_index], 2));
            int a3_index = (int)(m_oThemeShopID.Count > 0 ? (dwCreateDay + 3) % m_oThemeShopID.Count : 0);
            oRetThemeShopID.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[a3_index], 3));
          

            return oRetThemeShopID;
        }


        /// <summary>
        /// Returns true when the shop has no config, is not in the bag, or has no slot with a buy
        /// count above 0. A shop with an empty goods list therefore counts as sold out.
        /// </summary>
        public bool IsShopSoldOut(UInt16 wShopID)
        {
            SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopID);
            if (null == oShopTypeConf)
            {
                return true;
            }

            if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopID))
            {
                return true;
            }

            List<ShopGoodsData> oShopGoodsList = m_oShopBagDBData.m_oShopTypes[wShopID].m_oShopGoods;

            for (int i = 0; i < oShopGoodsList.Count; ++i)
            {
                if (oShopGoodsList[i].m_wBuyCount > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Seconds left before the shop expires: living time in minutes times 60, minus the seconds
        /// since its last auto update. For 30 minutes with 600 s elapsed this gives 1200. Once
        /// expired it returns 0.
        /// </summary>
        public UInt32 GetShopLastTime(UInt16 wShopID)
        {
            SShopTypeConf oShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopID);
            if (null == oShopTypeConf)
            {
                return 0;
            }


            ShopTypeDBData oShopTypeData = GetShopData(wShopID);
            if (null == oShopTypeData)
            {
                return 0;
            }

            UInt32 dwLivingSec = oShopTypeConf.m_wLivingTime * 60u;
            // If the stored update time were ahead of the rough server time, the unsigned
            // subtraction would wrap to a very large value and the method would return 0.
            UInt32 dwElapsedSec = m_roCore.GetRoughCurrentServerTime() - oShopTypeData.m_dwLastAutoUpdateTime;
            return dwElapsedSec >= dwLivingSec ? 0u : dwLivingSec - dwElapsedSec;
        }

        /// <summary>
        /// Inserts or replaces the time a shop was last opened; the three notice checks compare
        /// against these values.
        /// </summary>
        public void UpdateLastOpenThemeShop(UInt16 wShopID, UInt32 dwLastOpenShop)
        {
            if (m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wShopID))
            {
                m_oShopBagDBData.m_oLastOpenShop[wShopID] = dwLastOpenShop;
            }
            else
            {
                m_oShopBagDBData.m_oLastOpenShop.Add(wShopID, dwLastOpenShop);
            }
        }

        /// <summary>
        /// Allows the theme shop notice when the theme shop has never been opened, or was last
        /// opened before the most recent 05:00 reset. The reset is worked out from the hour, minute
        /// and second fields of the current time.
        /// </summary>
        public bool CanThemeShopNotice()
        {
            UInt32 dwLastAutoUpdateTime = 0;
            CSecTime oCurTime = m_roCore.GetRoughCurrentServerSecTime();
            UInt32 dwCreateDay = m_roCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate ;
            // Before 05:00 the code finds the coming 05:00 and subtracts a day. Example: at
            // 03:20:10 the three terms add 3600 + 2340 + 50 = 5990 seconds to reach 05:00:00, then
            // taking off 86400 lands on the previous day's 05:00.
            if (oCurTime.GetAbsoluteHoursAfterDay() < 5)
            {
                dwLastAutoUpdateTime = oCurTime.GetTimeSec() + (5 - oCurTime.GetAbsoluteHoursAfterDay() - 1) * 3600 + (60 - oCurTime.GetAbsoluteMinutesAfterHour() - 1) * 60 + 60 - oCurTime.GetAbsoluteSecondsAfterMinute() - 24 * 3600;
            }
            else
            {
                // From 05:00 on, the reset is today's. Example: at 07:15:30 the code subtracts
                // 2*3600 + 15*60 + 30 = 8130 seconds and lands on 05:00:00.
                dwLastAutoUpdateTime = oCurTime.GetTimeSec() - (oCurTime.GetAbsoluteHoursAfterDay() - 5) * 3600 - oCurTime.GetAbsoluteMinutesAfterHour() * 60 - oCurTime.GetAbsoluteSecondsAfterMinute();
            }


            UInt16 wThemeShopID = GetThemeShopID();
            if (false == m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wThemeShopID))
            {
                return true;
            }


            if (dwLastAutoUpdateTime > m_oShopBagDBData.m_oLastOpenShop[wThemeShopID])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks the shop type with a positive m_wApprearNeedTili; if several qualify, the loop
        /// keeps the highest id because the table is sorted ascending. Returns false when none is
        /// configured or the bag lacks it. Returns true when it was never opened or its last auto
        /// update is later than its last open.
        /// </summary>
        public bool CanBlackMarketNotice()
        {
            UInt16 wThemeShopID = 0;
            SortedDictionary<ushort, SShopTypeConf> oAllShopTypeConf = m_roCore.TableMgr.ShopTable.GetAllSShopTypeConf();
            foreach (var oneShopType in oAllShopTypeConf)
            {
                if (oneShopType.Value.m_wApprearNeedTili > 0)
                {
                    wThemeShopID = oneShopType.Key;
                }
            }

            if (0 == wThemeShopID)
            {
                return false;
            }

            if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wThemeShopID))
            {
                return false;
            }

            if (false == m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wThemeShopID))
            {
                return true;
            }

            if (m_oShopBagDBData.m_oShopTypes[wThemeShopID].m_dwLastAutoUpdateTime > m_oShopBagDBData.m_oLastOpenShop[wThemeShopID])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the CanBlackMarketNotice rule to the shop id in global config entry 1's
        /// m_wNormalShopID; an id of 0 means no notice.
        /// </summary>
        public bool CanShopNotice()
        {

            UInt16 wThemeShopID = m_roCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wNormalShopID;
            if (0 == wThemeShopID)
            {
                return false;
            }

            if (false == m_oShopBagDBData.m_oShopTypes.ContainsKey(wThemeShopID))
            {
                return false;
            }

            if (false == m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wThemeShopID))
            {
                return true;
            }

            if (m_oShopBagDBData.m_oShopTypes[wThemeShopID].m_dwLastAutoUpdateTime > m_oShopBagDBData.m_oLastOpenShop[wThemeShopID])
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns false only when SendProtocol reports failure; the bag is not changed locally.
        /// </summary>
        public bool ChangeThemeShopReq(UInt16 wThemeShopID)
        {
            PtcC2GReq_ChangeThemeShop oPtc = new PtcC2GReq_ChangeThemeShop();
            oPtc.m_wThemeShopID = wThemeShopID;
            if(false == m_roCore.SendProtocol(oPtc, false))
            {
                return false;
            }
            return true;
        }
    }

}
