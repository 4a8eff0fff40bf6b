/*
 * Tracks the client's view of a box-opening event, split into a per-account season record and a
 * global open count. Requests go out as RPCs or protocols through CCore. The matching Update
 * methods store the server's replies: they record the last result codes and copy counts and
 * claimed global reward thresholds into the season dictionary supplied by the caller. Whether the
 * event is open is decided separately, from local time config through GetSeasonID, while the
 * stored season and day IDs come only from server replies.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public sealed class CrazyOpenBoxProcessor
    {
        private CCore m_pCore;
        private UInt32 m_dwSeasonID;
        private UInt32 m_dwTodayID;
        /// <summary>
        /// Keyed by season ID. The dictionary passed to the constructor is used directly, so
        /// entries added here are visible to its owner.
        /// </summary>
        private SortedDictionary<uint, CrazyOpenBoxData> m_poCrazyOpenBoxInfo;

        public UInt32 GlobalCount { get; private set; }
        public ECliRetCode LastGetGlobalResult { get; private set; }
        public ECliRetCode LastOpenBoxResult { get; private set; }
        public BattleDropInfo LastOpenBoxDropInfo { get; private set; }

        public CrazyOpenBoxProcessor(CCore pCore, SortedDictionary<uint, CrazyOpenBoxData> poCrazyOpenBoxInfo)
        {
            m_pCore = pCore;
            m_poCrazyOpenBoxInfo = poCrazyOpenBoxInfo;
        }

        public Boolean IsOpen()
        {
            // Open exactly when GetSeasonID finds a running window, since the unsigned ID is 0
            // only when no window matched.
            if (GetSeasonID() <= 0)
            {
                return false;
            }
            return true;
        }

        public UInt32 GetSeasonID()
        {
            OBBENOR.CSecTime oCurrentTime = m_pCore.GetRoughCurrentServerSecTime();
            SortedDictionary<uint, CrazyOpenBoxTimeCfg> poData = m_pCore.TableMgr.CrazyOpenBoxTimeTable.GetAllCrazyOpenBoxTimeCfg();

            foreach(KeyValuePair<uint, CrazyOpenBoxTimeCfg> kv in poData)
            {
                CrazyOpenBoxTimeCfg pObj = kv.Value;
                if (pObj != null)
                {
                    OBBENOR.CSecTime oBeginTime = new OBBENOR.CSecTime();
                    oBeginTime.SetTime(pObj.m_strBeginTime);

                    OBBENOR.CSecTime oEndTime = new OBBENOR.CSecTime();
                    oEndTime.SetTime(pObj.m_strEndTime);
                    // Both bounds are exclusive, and windows are checked in ascending config ID
                    // order. The first match wins, and 0 means no window contains the current
                    // time.
                    if(oCurrentTime > oBeginTime && oCurrentTime < oEndTime)
                    {
                        return pObj.m_dwID;
                    }
                }
            }

            return 0;
        }

        public void GetAccountInfo()
        {
            GetCrazyOpenBoxInfoArg oArg = (GetCrazyOpenBoxInfoArg)m_pCore.GetSendProtocolTemplate(1458u);
            m_pCore.CallRpc(1458u, oArg, false);
        }

        public void GetGlobalInfo()
        {
            GetCrazyOpenBoxInfoArg oArg = (GetCrazyOpenBoxInfoArg)m_pCore.GetSendProtocolTemplate(1457u);
            m_pCore.CallRpc(1457u, oArg, false);
        }

        public void UpdateGlobalInfo(GetCrazyOpenBoxGlobalInfoRes oRes)
        {
            GlobalCount = oRes.m_dwGlobalOpenBoxCount;
        }

        public void UpdateAccountInfo(GetCrazyOpenBoxAccountInfoRes oRes)
        {
            // A failed reply leaves the season, day and counts untouched.
            if( oRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                m_dwSeasonID = oRes.m_dwSeasonID;
                m_dwTodayID = oRes.m_dwDailyID;
                CrazyOpenBoxData pObj = null;
                if(!m_poCrazyOpenBoxInfo.TryGetValue(m_dwSeasonID, out pObj))
                {
                    pObj = new CrazyOpenBoxData();
                    m_poCrazyOpenBoxInfo[m_dwSeasonID] = pObj;
                }

                // Only today's count is overwritten, so counts for other day IDs stay. The claimed
                // reward set is replaced as a whole.
                pObj.m_oDailyOpenBoxCountMap[m_dwTodayID] = oRes.m_dwDailyOpenBoxCount;
                pObj.m_oHasGotOpenBoxGlobalRewardSet = oRes.m_oHasGotOpenBoxGlobalRewardSet;
            }
        }

        public UInt32 GetDailyCount()
        {
            CrazyOpenBoxData pObj = null;
            // Returns 0 until an account reply has set a season and day that have a stored count.
            if (m_poCrazyOpenBoxInfo.TryGetValue(m_dwSeasonID, out pObj))
            {
                UInt32 dwCount = 0;
                if (pObj.m_oDailyOpenBoxCountMap.TryGetValue(m_dwTodayID, out dwCount) )
                {
                    return dwCount;
                }
            }
            return 0;
        }

        public void OpenBox(UInt32 dwCount)
        {
            CrazyOpenBoxOpenBoxArg oArg = (CrazyOpenBoxOpenBoxArg)m_pCore.GetSendProtocolTemplate(1459u);
            oArg.m_dwOpenBoxCount = dwCount;
            m_pCore.CallRpc(1459u, oArg, false);
        }

        public void UpdateOpenBoxInfo(CrazyOpenBoxOpenBoxRes oRes)
        {
            LastOpenBoxResult = oRes.m_eResult;
            // The result code is always updated, but drop info only on success, so after a failure
            // LastOpenBoxDropInfo still holds the previous drop.
            if(oRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                LastOpenBoxDropInfo = oRes.m_oDropInfo;
            }
        }

        public void GetGlobalReward(UInt32 dwGlobalCount)
        {
            // Skips sending when the threshold is already in this season's claimed set; whether
            // the threshold has been reached is not checked here.
            if(_HasGotGlobalReward(dwGlobalCount))
            {
                return;
            }
            PtcC2BReq_GetCrazyOpenBoxGlobalReward oPtc = (PtcC2BReq_GetCrazyOpenBoxGlobalReward)m_pCore.GetSendProtocolTemplate(1461u);
            oPtc.m_dwGlobalCount = dwGlobalCount;
            m_pCore.SendProtocol(oPtc, false);
        }

        /// <summary>
        /// Returns 0 when GlobalCount is below dwCount, 1 when it is reached but not claimed, and 2
        /// when it is claimed. Example: with GlobalCount 500, a dwCount of 300 that is not in the
        /// claimed set gives 1, and a dwCount of 800 gives 0 whatever has been claimed.
        /// </summary>
        public UInt32 CanGetGlobalReward(UInt32 dwCount)
        {
            if(!_CanGetGlobalReward(dwCount))
            {
                return 0;
            }

            if (!_HasGotGlobalReward(dwCount))
            {
                return 1;
            }
            
            return 2;
        }

        private Boolean _CanGetGlobalReward(UInt32 dwCount)
        {
            if (GlobalCount < dwCount)
            {
                return false;
            }
            return true;
        }

        private Boolean _HasGotGlobalReward(UInt32 dwCount)
        {
            CrazyOpenBoxData pObj = null;
            // False when there is no record for the stored season ID.
            return m_poCrazyOpenBoxInfo.TryGetValue(m_dwSeasonID, out pObj) && pObj.m_oHasGotOpenBoxGlobalRewardSet.Contains(dwCount);
        }

        public void UpdateGlobalRewardInfo(ECliRetCode oResult, UInt32 dwSeasonID, OBBENOR.SortedSet<UInt32> oHasGotOpenBoxGlobalRewardSet)
        {
            LastGetGlobalResult = oResult;
            // The result is kept even on failure. On success, the stored season ID switches to
            // dwSeasonID and that season's claimed set is replaced.
            if (oResult == ECliRetCode.ECRC_SUCCESS)
            {
                m_dwSeasonID = dwSeasonID;
                CrazyOpenBoxData pObj = null;
                if (!m_poCrazyOpenBoxInfo.TryGetValue(m_dwSeasonID, out pObj))
                {
                    pObj = new CrazyOpenBoxData();
                    m_poCrazyOpenBoxInfo[m_dwSeasonID] = pObj;
                }

                pObj.m_oHasGotOpenBoxGlobalRewardSet = oHasGotOpenBoxGlobalRewardSet;
            }
        }
    }
}
