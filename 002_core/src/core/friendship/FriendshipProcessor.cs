/*
 * Answers questions about a hero's friendship links for the current account. These include the
 * level caps from the friendship level table, which heroes a hero links to, each link's level, and
 * the total items spent raising those links. Promote and reset requests are passed on to the
 * static CFriendship methods. Every query reads through the CCore given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.unit.develop;
using GameCore;

namespace core.friendship
{
    /// <summary>
    /// 英雄情缘请求处理
    /// </summary>
    public class FriendshipProcessor
    {
        public ushort MaxLevelUpable 
        { 
            get
            {
                // The cap is the lower of the account's m_wShenLevel and the number of rows in the
                // friendship level table.
                return Math.Min(core.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel, (ushort)core.TableMgr.FriendshipLevelTable.GetCount());
            }
        }

        public ushort MaxLevel
        {
            get
            {
                return (ushort)core.TableMgr.FriendshipLevelTable.GetCount();
            }
        }

        public FriendshipProcessor(CCore core)
        {
            this.core = core;
        }

        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty list, not null, when the hero has no friendship config.
        /// </summary>
        public List<uint> GetLinkHeroIDs(uint heroID)
        {
            var cfg  = core.TableMgr.FriendshipTable.GetFriendshipCfg(heroID);
            if (null == cfg)
            {
                return new List<uint>();
            }
            return cfg.m_oFriendships.Select(f => f.m_dwFriendID).ToList();
        }

        /// <summary>
        /// TryGetValue leaves level at 0 when the link has no entry, so an unlinked or unpromoted
        /// pair reads as level 0.
        /// </summary>
        public ushort GetLinkHeroLevel(HeroInfo heroInfo, uint linkHeroID)
        {
            ushort level = 0;
            heroInfo.m_oFriendshipBuff.TryGetValue(linkHeroID, out level);
            return level;
        }

        /// <summary>
        /// For each linked hero, adds the first compound item's m_wItemDelta for every level from 1
        /// up to the current link level. Levels with no config row are skipped. For example, a link
        /// at level 2 with deltas 5 and 8 counts as 13.
        /// </summary>
        public uint GetConsumedItemCount(uint heroID)
        {
            uint consumedCount = 0;
            var heroInfo = core.Account.GetSingleHero(heroID);
            var linkHeroIDs = GetLinkHeroIDs(heroID);
            for (int i = 0, ii = linkHeroIDs.Count; i < ii; ++i)
            {
                var linkHeroID = linkHeroIDs[i];
                var level = GetLinkHeroLevel(heroInfo, linkHeroID);
                for (ushort j = 1; j <= level; ++j)
                {
                    var levelCfg = core.TableMgr.FriendshipLevelTable.GetFriendshipLevelCfg(j);
                    if (null == levelCfg)
                    {
                        continue;
                    }
                    consumedCount += levelCfg.m_oCompoundItem[0].m_wItemDelta;
                }
            }
            return consumedCount;
        }

        public bool RequestPromoteFriendship(uint heroID, uint linkHeroID)
        {
            return CFriendship.PromoteFriendship(heroID, linkHeroID);
        }

        /// <summary>
        /// The result of CFriendship.DemoteFriendship is returned directly to the caller.
        /// </summary>
        public bool RequestResetFriendship(uint heroID, bool useItem)
        {
            return CFriendship.DemoteFriendship(heroID, useItem);
        }

        private CCore core;
    }
}
