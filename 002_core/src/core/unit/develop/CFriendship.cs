/*
 * Static checks and requests for the friendship levels between a hero and each partner hero.
 * Levels are stored in the hero's m_oFriendshipBuff dictionary, keyed by the partner's ID. The Can
 * methods test ownership, configuration, the level cap, items and currency against cached account
 * data and tables. PromoteFriendship and DemoteFriendship run their matching check first and send
 * a protocol message through the core only if it passes. _CanPromoteFriendship holds the
 * per-partner promotion rule used both for a single pair and for the any-partner scan.
 */
using GameCore;
using OBBENOR;
using core;
namespace core.unit.develop
{
    public class CFriendship
    {
        /// <summary>
        ///获取英雄缘分等级
        /// </summary>
        /// <returns>等级</returns>
        public static ushort GetFriendshipLevel(uint heroID, uint friendID)
        {
            CCore core = CSingletonCore.Instance().Core;
            CAccount account = core.Account;
            HeroInfo heroInfo = account.GetSingleHero(heroID);
            if (heroInfo == null)
            {
                return 0;
            }
            HeroInfo friendHeroInfo = account.GetSingleHero(friendID);
            if (friendHeroInfo == null)
            {
                return 0;
            }
            
            // Both heroes must be owned. A pair with no stored entry reads as level 0, because
            // TryGetValue leaves ret at its default on a miss.
            ushort ret = 0;
            heroInfo.m_oFriendshipBuff.TryGetValue(friendID, out ret);
            return ret;
        }

        /// <summary>
        ///是否可以合成
        /// </summary>
        public static bool CanPromoteFriendship(uint heroID, uint friendID)
        {
            CCore core = CSingletonCore.Instance().Core;
            CAccount account = core.Account;
            HeroInfo heroInfo = account.GetSingleHero(heroID);
            if (heroInfo == null)
            {
                return false;
            }
            // A hero without a friendship configuration row cannot promote any pair.
            FriendshipCfg friendship = core.TableMgr.FriendshipTable.GetFriendshipCfg(heroID);
            if (friendship == null)
            {
                return false;
            }
            return _CanPromoteFriendship(friendID, core, account, heroInfo);
        }

        /// <summary>
        /// Rule shared by both promotion checks: the partner must be owned, the current level must
        /// be below the account's m_wShenLevel, the next level must be configured, every compound
        /// item must be held in the required amount, and gold must cover the cost. Example: at
        /// level 2 with m_wShenLevel 3, the level 3 row is checked; at level 3 the cap alone
        /// returns false.
        /// </summary>
        private static bool _CanPromoteFriendship(uint friendID, CCore core, CAccount account, HeroInfo heroInfo)
        {
            HeroInfo friendHeroInfo = account.GetSingleHero(friendID);
            if (friendHeroInfo==null)
            {
                return false;
            }
            ushort currentFriendshipLevel = 0;
            heroInfo.m_oFriendshipBuff.TryGetValue(friendID, out currentFriendshipLevel);
            if (currentFriendshipLevel >= account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel)
            {
                return false;
            }
            FriendshipLevelCfg nextFriendChipLevelCfg = core.TableMgr.FriendshipLevelTable.GetFriendshipLevelCfg((ushort)(currentFriendshipLevel + 1));

            if (nextFriendChipLevelCfg == null)
            {
                return false;
            }
            // One item short of its amount ends the check. Each entry is compared on its own, so
            // an item listed twice is checked per entry rather than against the sum.
            for (int i = 0; i < nextFriendChipLevelCfg.m_oCompoundItem.Count; ++i)
            {
                if (account.ItemBag.GetItemCount(nextFriendChipLevelCfg.m_oCompoundItem[i].m_dwItemID) 
                    < nextFriendChipLevelCfg.m_oCompoundItem[i].m_wItemDelta)
                {
                    return false;
                }
            }

            if (account.GetGold() < (ulong)nextFriendChipLevelCfg.m_nGold)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 缘分升级
        /// </summary>
        public static bool PromoteFriendship(uint heroID, uint friendID)
        {
            if (!CanPromoteFriendship(heroID, friendID))
            {
                return false;
            }

            CCore core = CSingletonCore.Instance().Core;

            // Uses SendProtocol rather than CallRpc and keeps no pending flag, so each call that
            // passes the check sends another request.
            PtcC2GReq_PromoteFriendship rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_PROMOTE_FRIENDSHIP) as PtcC2GReq_PromoteFriendship;
            rpc.m_dwHeroID = heroID;
            rpc.m_dwFriendID = friendID;
            if (core.SendProtocol(rpc, false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否可以缘分升级
        /// </summary>
        public static bool CanPromoteFriendship(uint dwTemplateID)
        {
            CCore core = CSingletonCore.Instance().Core;
            CAccount account = core.Account;

            // A hero for which HeroDevelop.CanHeroNotice is false is rejected before any
            // friendship data is read.
            if (!account.HeroDevelop.CanHeroNotice(dwTemplateID))
            {
                return false;
            }

            HeroInfo heroInfo = account.GetSingleHero(dwTemplateID);

            if (heroInfo == null)
            {
                return false;
            }

            FriendshipCfg friendship = core.TableMgr.FriendshipTable.GetFriendshipCfg(dwTemplateID);
            if (friendship == null)
            {
                return false;
            }

            // Returns true as soon as any configured partner passes the shared rule, so the answer
            // is whether at least one pair can be promoted.
            foreach (FriendshipsCfg friendshipInfo in friendship.m_oFriendships)
            {
                if(_CanPromoteFriendship(friendshipInfo.m_dwFriendID, core, account, heroInfo))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///是否可以降级
        /// </summary>
        public static bool CanDemoteFriendship(uint heroID, bool bUseItem)
        {
            CCore core = CSingletonCore.Instance().Core;
            CAccount account = core.Account;
            HeroInfo heroInfo = account.GetSingleHero(heroID);
            if (heroInfo == null)
            {
                return false;
            }                        
            // Demotion costs come from global configuration row 1. bUseItem chooses between paying
            // with the demote item and paying with yuanbao, and only the chosen cost is checked.
            GlobalCfg globalCfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (globalCfg == null)
            {
                return false;
            }
            if (bUseItem)
            {
                if (account.ItemBag.GetItemCount(globalCfg.m_dwDemoteFriendshipItemID) 
                    < globalCfg.m_dwDemoteFriendshipItemCount)
                {
                    return false;
                }
            }
            else
            {
                if (account.GetYuanBao() < globalCfg.m_dwDemoteFriendshipYuanbao)
                {
                    return false;
                }
            }

            FriendshipCfg friendship = core.TableMgr.FriendshipTable.GetFriendshipCfg(heroID);
            if (friendship == null)
            {
                return false;
            }
            // After the cost check, demotion also needs at least one configured partner with a
            // stored level above 0. No partner is named in the request, so which pair changes is
            // not chosen here.
            foreach (FriendshipsCfg friendshipInfo in friendship.m_oFriendships)
            {
                ushort nLevel = 0;
                if (heroInfo.m_oFriendshipBuff.TryGetValue(friendshipInfo.m_dwFriendID, out nLevel) && nLevel > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool DemoteFriendship(uint heroID, bool bUseItem)
        {
            if (!CanDemoteFriendship(heroID, bUseItem))
            {
                return false;
            }

            CCore core = CSingletonCore.Instance().Core;

            PtcC2GReq_DemoteFriendship rpc = core.GetSendProtocolTemplate((uint)eGameMessageType.EGMT_DEMOTE_FRIENDSHIP) as PtcC2GReq_DemoteFriendship;
            rpc.m_dwHeroID = heroID;
            rpc.m_bUseItem = bUseItem;
            if (core.SendProtocol(rpc, false))
            {
                return true;
            }
            return false;
        }
    }
}
