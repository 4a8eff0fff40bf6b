/*
 * Decides, for each unlock-feature config, whether it is unlocked and whether its reward has been
 * claimed. Unlocking is checked by feature flag, level, chapter or campaign mission, against
 * account data. A claim goes out as an RPC only when the feature is unlocked and the reward is
 * unclaimed. RefreshUnlockFeatureDate splits every config into three cached lists: claimed,
 * claimable and locked. The getters and IsUnlockAll read these caches, so call it first, or call
 * CanNotice, which refreshes.
 */
using System.Collections.Generic;
using OBBENOR;

namespace core.ativity
{
    public sealed class UnlockFeature
    {
        private GameCore.CCore core;
        /// <summary>
        /// Holds the config count from the last refresh; it is 0 before any refresh.
        /// </summary>
        private int mAllFeatureNumber = 0;

        /// <summary>
        /// Holds features that are unlocked and whose reward has been given.
        /// </summary>
        private List<UnlockFeatureCfg> mUnlockedFeatureList = new List<UnlockFeatureCfg>();
        private List<UnlockFeatureCfg> mLockedFeatureList = new List<UnlockFeatureCfg>();
        /// <summary>
        /// Holds features that are unlocked but whose reward is still unclaimed.
        /// </summary>
        private List<UnlockFeatureCfg> mUnlockedRewardFeatureList = new List<UnlockFeatureCfg>();

        public UnlockFeature(GameCore.CCore core)
        {
            this.core = core;
        }

        /// <summary>
        /// An unknown ID or an unlock type not handled in the switch counts as locked.
        /// </summary>
        public bool IsFeatureUnlock(uint id)
        {
            var isUnlock = false;
            var cfg = core.TableMgr.UnlockFeatureTable.GetUnlockFeatureCfg(id);
            if (cfg != null)
            {
                switch (cfg.m_eUnlockType)
                {
                    case EUnlockFeatureType.Feature:
                        isUnlock = core.Account.IsFeatureOpened(cfg.m_eFeatureType).isOpened;
                        break;
                    case EUnlockFeatureType.Level:
                        // The player's level must reach m_nParam1; with m_nParam1 20, the feature
                        // unlocks at level 20.
                        isUnlock = core.Account.GetLevel() >= cfg.m_nParam1;
                        break;
                    case EUnlockFeatureType.Chapter:
                        isUnlock = core.GetCampaign().ChapterHasAccomplished(cfg.m_nParam1, cfg.m_nParam2);    
                        break;
                    case EUnlockFeatureType.Campaign:
                    {
                        // The three params resolve to a map ID. A mission with no status record
                        // stays locked.
                        var mapID = core.ChapterMgr.GetMapID(cfg.m_nParam1, cfg.m_nParam2, cfg.m_nParam3);
                        var missionStatus = core.GetCampaign().GetCampaignMissionStatus(mapID);
                        if (missionStatus != null)
                        {
                            isUnlock = missionStatus.m_btAccomplished > 0;
                        }
                    }
                        break;
                }
            }
      
            return isUnlock;
        }

        public bool IsRewardGiven(uint id)
        {
            var givenIDs = core.Account.AccountInfo.m_oAccountMainData.m_oUnlockFeature.m_oGivenIDs;
            return givenIDs.Contains(id);
        }

        public bool GetReward(uint id)
        {
            // This guard keeps locked or already-claimed features from reaching the server;
            // otherwise the CallRpc result is returned.
            if (!IsFeatureUnlock(id) || IsRewardGiven(id))
            {
                return false;
            }

            GetUnlockFeatureRewardsArg arg = new GetUnlockFeatureRewardsArg();
            arg.m_dwID = id;
            return core.CallRpc((ushort) GameCore.ERPCFunctionID.EMT_RFID_GetUnlockFeatureRewards, arg);
        }

        public bool CanGetAnyReward()
        {
            // A null table counts as nothing to claim. The loop returns on the first unlocked,
            // unclaimed entry.
            var cfgs = core.TableMgr.UnlockFeatureTable.GetAllUnlockFeatureCfg();
            if (cfgs == null)
            {
                return false;
            }

            foreach (var pair in cfgs)
            {
                var isUnlock = IsFeatureUnlock(pair.Key);
                var isGiven = IsRewardGiven(pair.Key);
                if (isUnlock && !isGiven)
                {
                    return true;
                }
            }

            return false;
        }

        public void RefreshUnlockFeatureDate()
        {
            // All three lists are cleared so that entries from an earlier refresh do not linger or
            // duplicate.
            mUnlockedFeatureList.Clear();
            mUnlockedRewardFeatureList.Clear();
            mLockedFeatureList.Clear();
            var allUnLockFeatureCfgs = core.TableMgr.UnlockFeatureTable.GetAllUnlockFeatureCfg();
            mAllFeatureNumber = allUnLockFeatureCfgs.Count;
            foreach (var pair in allUnLockFeatureCfgs)
            {
                if (IsFeatureUnlock(pair.Key))
                {
                    if (IsRewardGiven(pair.Key))
                    {
                        mUnlockedFeatureList.Add(pair.Value);
                    }
                    else
                    {
                        mUnlockedRewardFeatureList.Add(pair.Value);
                    }
                }
                else
                {
                    mLockedFeatureList.Add(pair.Value);
                }
            }
        }

        /// <summary>
        /// This returns the cached list instance itself; the next refresh clears and refills it.
        /// </summary>
        public List<UnlockFeatureCfg> GetUnlockedFeatureList()
        {
            return mUnlockedFeatureList;
        }
        
        public List<UnlockFeatureCfg> GetUnlockedRewardFeatureList()
        {
            return mUnlockedRewardFeatureList;
        }

        public List<UnlockFeatureCfg> GetLockedFeatureList()
        {
            return mLockedFeatureList;
        }

        public bool CanNotice()
        {
            RefreshUnlockFeatureDate();
            return mUnlockedRewardFeatureList.Count > 0;
        }

        public bool IsUnlockAll()
        {
            // "All" means unlocked and rewarded. Before the first refresh both counts are 0, so
            // this returns true.
            return mUnlockedFeatureList.Count == mAllFeatureNumber; 
        }
    }
}
