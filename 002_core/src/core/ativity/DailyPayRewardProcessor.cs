/*
 * Tracks one daily pay-reward activity: whether it is open, how many payments have been made
 * against how many are needed, and whether the current season's reward has been claimed. GetInfo
 * and GetReward only send RPCs; UpdateInfo and UpdateRewardInfo apply the matching replies. Claim
 * status lives in a season-keyed dictionary supplied by the caller, so it is shared with and
 * mutated for its owner. CanGetReward reads from both the counters and that dictionary, so
 * UpdateInfo must have run for the current season first.
 */
using GameCore;
using System.Collections.Generic;

namespace core.ativity
{
    public sealed class DailyPayRewardProcessor
    {
        private CCore m_poCore = null;
        /// <summary>
        /// Season id to claim record; entries are added by UpdateInfo and never removed here.
        /// </summary>
        private SortedDictionary<uint, DailyPayRewardData> m_pRewardInfo    = null;
        /// <summary>
        /// Season of the last info reply; every dictionary lookup uses it, and it starts at 0.
        /// </summary>
        private uint                                       m_dwSeasonID     = 0;

        /// <summary>
        /// 活动是否开启
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 上次领取的结果
        /// </summary>
        public ECliRetCode LastGetRewardResult { get; private set; }

        /// <summary>
        /// 活动剩余时间
        /// </summary>
        public uint RemainTime { get; set; }

        /// <summary>
        /// 已经领取的次数
        /// </summary>
        public uint PayCount { get; private set; }

        /// <summary>
        /// 需要领取的次数
        /// </summary>
        public uint NeedPayCount { get; private set; }

        /// <summary>
        /// 领取掉落Id
        /// </summary>
        public uint DropID { get; private set; }

        public DailyPayRewardProcessor(CCore poCore, SortedDictionary<uint, DailyPayRewardData> poInfo)
        {
            m_poCore         = poCore;
            m_pRewardInfo    = poInfo;
            m_dwSeasonID     = 0;

            IsOpen           = false;
            PayCount         = 0;
            NeedPayCount     = 0;
            DropID           = 0;
            RemainTime       = 0;
        }

        public void GetInfo()
        {
            // The argument object comes from the core's template for RPC 1464 and is sent
            // unchanged.
            GetDailyPayRewardInfoArg         roArg = (GetDailyPayRewardInfoArg)m_poCore.GetSendProtocolTemplate(1464);
           
            m_poCore.CallRpc(1464, roArg);
        }
        public void UpdateInfo(GetDailyPayRewardInfoRes poRes)
        {
            m_dwSeasonID       = poRes.m_dwSeasonID;
            PayCount           = poRes.m_dwPayCount;
            NeedPayCount       = poRes.m_dwNeedPayCount;
            DropID             = poRes.m_dwDropID;
            RemainTime         = poRes.m_dwRemainTime;
            
            //保存领取信息
            DailyPayRewardData oRewardData;
            // Creates a record the first time a season is seen, so the claim flag below always has
            // somewhere to go.
            if(!m_pRewardInfo.TryGetValue(m_dwSeasonID, out oRewardData))
            {
                oRewardData = new DailyPayRewardData();
                m_pRewardInfo[m_dwSeasonID] = oRewardData;
            }

            oRewardData.m_bHasGotReward     = poRes.m_bHasGotReward;
        }

        /// <summary>
        /// 是否可以领取
        /// </summary>
        public uint CanGetReward(uint dwNeedPayCount)
        {
            if(PayCount < dwNeedPayCount)
            {
                return 0;
            }

            if(!_HasGotReward())
            {
                return 1;
            }

            return 2;
        }
        
        /// <summary>
        /// Reports a season with no record as already claimed, so nothing can be claimed before
        /// UpdateInfo has run.
        /// </summary>
        private bool _HasGotReward()
        {
            DailyPayRewardData oRewardData;
            return ((!m_pRewardInfo.TryGetValue(m_dwSeasonID, out oRewardData)) || oRewardData.m_bHasGotReward);
        }

        public void GetReward()
        {
            GetDailyPayRewardArg             roArg = (GetDailyPayRewardArg)m_poCore.GetSendProtocolTemplate(1465);
            
            m_poCore.CallRpc(1465, roArg);
        }
        /// <summary>
        /// Always stores the result code; the claim flag and IsOpen change only on success and only
        /// when the season already has a record.
        /// </summary>
        public void UpdateRewardInfo(GetDailyPayRewardRes roRes)
        {
            LastGetRewardResult = roRes.m_eResult;
            DailyPayRewardData oRewardData;
            if((LastGetRewardResult == ECliRetCode.ECRC_SUCCESS) && (m_pRewardInfo.TryGetValue(m_dwSeasonID, out oRewardData)))
            {
                oRewardData.m_bHasGotReward     = true;
                IsOpen                          = false;
            }
        }
    }
}
