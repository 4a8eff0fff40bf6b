/*
 * Client-side helpers for a hero's acupoints and the gemstones inlaid in them, all static and all
 * reading hero and account data from the shared core singleton. The query methods (level,
 * acupoint, inlaid gemstone, suit count and suit ID) read that cached data directly. Unlock,
 * LevelUp, Recycle, Inlay and Extract check the acupoint feature gate and any local preconditions,
 * then send an RPC through the core. Unlock, LevelUp and Recycle each keep a static pending flag:
 * once it is true, further requests of that kind are refused, and nothing in this class sets it
 * back to false.
 */
using System;
using System.Linq;
using OBBENOR;
using GameCore;
using core;
using core.item;
namespace core.unit.develop
{
    public class CAcupoint
    {
        /// <summary>
        ///rpc是否已经返回
        /// </summary>
        public static bool UnlockRpc { get; set; }
        /// <summary>
        ///解锁一个穴位
        /// </summary>
        /// <param name="heroID">英雄templateID</param>
        /// <returns>是否发出请求</returns>
        public static bool Unlock(uint heroID)
        {
            if (UnlockRpc)
            {
                return false;
            }
            CCore core = CSingletonCore.Instance().Core;

            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }

            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            if (hero!=null)
            {
                // The number of acupoints the hero already has selects the unlock row, so the row
                // describes the next acupoint to open. With none unlocked, the lookup uses 0.
                int acupointCount = hero.m_oAcupointInfo.Count;
                AcupointUnlock unlockCfg = core.TableMgr.AcupointUnlockTable.GetAcupointUnlock(acupointCount);
                if (unlockCfg != null)
                {
                    // Every existing acupoint must have reached the row's unlock level. Example:
                    // levels 5, 7 and 4 against an unlock level of 5 fail on the 4 and return
                    // false before any request is built. When no row exists for the count, this
                    // check is skipped and the request is still sent, whereas CanUnlockNext
                    // returns false in that case.
                    foreach (AcupointData ac in hero.m_oAcupointInfo)
                    {
                        if (ac.m_wLevel < unlockCfg.m_wUnlockLevel)
                        {
                            return false;
                        }
                    }
                }
                UnlockAcupointArg rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_UNLOCK_ACUPOINT_ARG) as UnlockAcupointArg;
                rpc.m_dwHeroID = heroID;
                // The pending flag is raised only when CallRpc accepts the message, so a refused
                // send leaves Unlock callable again.
                if (core.CallRpc((uint)eGameMessageType.EGMT_UNLOCK_ACUPOINT_ARG, rpc, false))
                {
                    UnlockRpc = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///是否可以解锁下一个穴位
        /// </summary>
        /// <param name="heroID">英雄templateID</param>
        /// <returns>是否可以解锁</returns>
        public static bool CanUnlockNext(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            if (hero != null)
            {
                // Runs the same level check as Unlock, but sends nothing and never reads or
                // changes UnlockRpc.
                int acupointCount = hero.m_oAcupointInfo.Count;
                AcupointUnlock unlockCfg = core.TableMgr.AcupointUnlockTable.GetAcupointUnlock(acupointCount);
                if (unlockCfg != null)
                {
                    foreach (AcupointData ac in hero.m_oAcupointInfo)
                    {
                        if (ac.m_wLevel < unlockCfg.m_wUnlockLevel)
                        {
                            return false;
                        }
                    }
                }
                // This is reached only when no existing acupoint is below the unlock level, so the
                // result then depends only on whether an unlock row exists.
                return unlockCfg != null;
            }
            return false;
        }

        /// <summary>
        ///rpc是否已经返回
        /// </summary>
        public static bool LevelUpRpc { get; set; }
        /// <summary>
        ///穴位升级
        /// </summary>
        /// <returns>是否发出请求</returns>
        public static bool LevelUp(uint heroID, int index)
        {
            if (LevelUpRpc)
            {
                return false;
            }
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            // The index must be below the number of unlocked acupoints, so a hero with no
            // acupoints can never level one up. The index addresses a position in m_oAcupointInfo.
            if (hero != null && index < hero.m_oAcupointInfo.Count)
            {
                LevelUpAcupointArg rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_LEVEL_UP_ACUPOINT_ARG) as LevelUpAcupointArg;
                rpc.m_dwHeroID = heroID;
                rpc.m_nIndex = index;
                if (core.CallRpc((uint)eGameMessageType.EGMT_LEVEL_UP_ACUPOINT_ARG, rpc, false))
                {
                    LevelUpRpc = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///rpc是否已经返回
        /// </summary>
        public static bool RecycleRpc { get; set; }
        /// <summary>
        ///回收穴位
        /// </summary>
        /// <returns>是否发出请求</returns>
        public static bool Recycle(uint heroID)
        {
            if (RecycleRpc)
            {
                return false;
            }
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            // Recycling needs at least one unlocked acupoint. The request carries only the hero ID
            // and no acupoint index.
            if (hero != null && hero.m_oAcupointInfo.Count > 0)
            {
                RecycleAcupointArg rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_RECYCLE_ACUPOINT_ARG) as RecycleAcupointArg;
                rpc.m_dwHeroID = heroID;
                if (core.CallRpc((uint)eGameMessageType.EGMT_RECYCLE_ACUPOINT_ARG, rpc, false))
                {
                    RecycleRpc = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///获取穴位等级
        /// </summary>
        /// <returns>等级(0代表未开启)</returns>
        public static ushort GetLevel(uint heroID,int index)
        {
            // A missing hero or an index outside the unlocked range gives 0, which the documented
            // return value treats as not opened. Otherwise the stored level is returned.
            AcupointData ac = GetAcupoint(heroID, index);
            if (ac != null)
            {
                return ac.m_wLevel;
            }
            return 0;
        }

        /// <summary>
        ///获取穴位信息
        /// </summary>
        /// <returns>穴位信息</returns>
        public static AcupointData GetAcupoint(uint heroID, int index)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            // Both bounds are checked here, so a negative or too-large index gives null rather
            // than an exception.
            if (hero != null && index >= 0 && hero.m_oAcupointInfo.Count > index)
            {
                return hero.m_oAcupointInfo[index];
            }
            return null;
        }

        /// <summary>
        ///获取穴位上的宝石信息
        /// </summary>
        /// <returns>宝石信息,没有inlayed则返回null</returns>
        public static GemstoneData GetInlaidGemstone(uint heroID,int index)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            if (hero != null && hero.m_oAcupointInfo.Count > index)
            {
                // The acupoint stores only a gemstone GUID. The GemstoneData comes from the
                // account summary's gemstone dictionary, and a GUID not found there gives null.
                uint guid = hero.m_oAcupointInfo[index].m_dwInlaidGuid;
                GemstoneData gemstone;
                if (core.Account.AccountInfo.m_oAccountSummary.m_oGemstones.TryGetValue(guid, out gemstone))
                {
                    return gemstone;
                }
            }
            return null;
        }

        /// <summary>
        ///获取穴位上的宝石信息
        /// </summary>
        /// <returns>宝石信息,没有inlayed则返回null</returns>
        public static GemstoneData GetInlaidGemstone(AcupointData acupoint)
        {
            CCore core = CSingletonCore.Instance().Core;
            uint guid = acupoint.m_dwInlaidGuid;
            // Starts from an acupoint already in hand and hands the GUID lookup to
            // Gemstone.GetGemstone instead of reading the account dictionary here.
            return Gemstone.GetGemstone(guid);
        }

        /// <summary>
        ///获取英雄套装数量
        /// </summary>
        /// <returns>数量</returns>
        public static int GetGemstoneSuitCount(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            // The hero is resolved with GetSingleHero. If no hero is found, the HeroInfo overload
            // returns a count of 0.
            HeroInfo hero = core.Account.GetSingleHero(heroID);
            return GetGemstoneSuitCount(hero);
        }

        /// <summary>
        ///获取英雄套装数量
        /// </summary>
        /// <returns>数量</returns>
        public static int GetGemstoneSuitCount(HeroInfo heroInfo)
        {
            CCore core = CSingletonCore.Instance().Core;
            int num = 0;
            if (heroInfo != null)
            {
                // Counts the inlaid gemstones bound to this hero's template. Acupoints whose GUID
                // is not in the gemstone dictionary are skipped. Example: four acupoints holding
                // two gemstones exclusive to this hero and one exclusive to another hero give 2.
                foreach (AcupointData acupoint in heroInfo.m_oAcupointInfo)
                {
                    uint guid = acupoint.m_dwInlaidGuid;
                    GemstoneData gemstone;
                    if (core.Account.AccountInfo.m_oAccountSummary.m_oGemstones.TryGetValue(guid, out gemstone))
                    {
                        if (gemstone.m_dwExclusiveHeroID == heroInfo.m_dwTemplateID)
                        {
                            ++num;
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        ///获取英雄穿戴的套装ID
        /// </summary>
        /// <returns>英雄穿戴的套装ID</returns>
        public static int GetGemstoneSuitID(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo hero = core.Account.GetRawSingleHero(heroID);
            return GetGemstoneSuitID(hero);
        }

        /// <summary>
        ///获取英雄穿戴的套装ID
        /// </summary>
        /// <returns>英雄穿戴的套装ID</returns>
        public static int GetGemstoneSuitID(HeroInfo heroInfo)
        {
            // -1 stands for no suit. It is returned for a null hero or when no gemstone exclusive
            // to this hero is inlaid.
            int suitID = -1;
            CCore core = CSingletonCore.Instance().Core;
            if (heroInfo != null)
            {
                foreach (AcupointData acupoint in heroInfo.m_oAcupointInfo)
                {
                    uint guid = acupoint.m_dwInlaidGuid;
                    GemstoneData gemstone;
                    if (core.Account.AccountInfo.m_oAccountSummary.m_oGemstones.TryGetValue(guid, out gemstone))
                    {
                        // Keeps the largest suit ID among this hero's exclusive gemstones.
                        // Example: suits 2, 5 and 2 give 5. Gemstones exclusive to other heroes
                        // are ignored even when their suit ID is higher.
                        if (gemstone.m_dwExclusiveHeroID == heroInfo.m_dwTemplateID && gemstone.m_nSuitID > suitID)
                        {
                            suitID = gemstone.m_nSuitID;
                        }
                    }
                }
            }
            return suitID;
        }

        /// <summary>
        ///镶嵌
        /// </summary>
        /// <returns>是否发出请求</returns>
        public static bool Inlay(uint heroID, uint guid)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }
            // Only the feature gate is checked locally, and no pending flag is kept, so repeated
            // calls each send a request. The hero ID and gemstone GUID are sent as given.
            InlayGemstoneArg rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_INLAY_GEMSTONE_ARG) as InlayGemstoneArg;
            rpc.m_dwHeroID = heroID;
            rpc.m_dwGUID = guid;
            if (core.CallRpc((uint)eGameMessageType.EGMT_INLAY_GEMSTONE_ARG, rpc, false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///摘取
        /// </summary>
        /// <returns>是否发出请求</returns>
        public static bool Extract(uint heroID, int index)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_ACUPOINT).isOpened)
            {
                return false;
            }
            ExtractGemstoneArg rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_EXTRACT_GEMSTONE_ARG) as ExtractGemstoneArg;
            rpc.m_dwHeroID = heroID;
            // The index names the acupoint whose gemstone is removed and is sent as given. The
            // result only reports whether CallRpc accepted the message.
            rpc.m_nIndex = index;
            if (core.CallRpc((uint)eGameMessageType.EGMT_EXTRACT_GEMSTONE_ARG, rpc, false))
            {
                return true;
            }
            return false;
        }
    }
}
