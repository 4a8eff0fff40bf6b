/*
 * Loads a table of star-up costs and answers lookups for a given, the next or the top star. Each
 * entry holds, per ID and star level, the gold and the items consumed. The constructor fixes the
 * mode. In continuous mode an ID's stars run 1,2,3… and each list is indexed by star-1. In the
 * other mode stars may skip values, and lookups search the list by its star field. Init must be
 * called before lookups, and several rows with the same ID and star merge into one entry whose
 * item list grows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public class StarCompoundTable
    {
        public enum EContinuousStar
        {
            Yes,
            No,
        }

        public class StarCompoundCfg
        {
            public ushort star;
            public int gold;
            public List<ItemChangeInfo> compoundItems = new List<ItemChangeInfo>();
        }

        /// <summary>
        /// Set at construction and read by Init and every lookup, so the table is always queried in
        /// the same mode it was loaded with.
        /// </summary>
        private EContinuousStar continousStar;

        /// <summary>
        /// Per ID, entries are kept in ascending star order, which GetNextCompound and
        /// GetTopStarCount depend on.
        /// </summary>
        private Dictionary<uint, List<StarCompoundCfg>> weaponStarMap = new Dictionary<uint, List<StarCompoundCfg>>();

        public StarCompoundTable(EContinuousStar continousStar = EContinuousStar.Yes)
        {
            this.continousStar = continousStar;
        }

        public Boolean Init(string filename)
        {
            string content = CSingletonCore.Instance().Core.ReadFile(filename);
            if(content == null || "" == content)
            {
                return false;
            }
            var table = new OBBENOR.TxtTabFile(false);
            if(!table.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }

            int errorCount = 0;
            uint weaponID = 0;
            ushort star = 0;
            int gold = 0;
            for(int i=0; i<table.GetRowCount(); ++i)
            {
                // preWeaponId and preStar hold the previous row's values, so star order is checked
                // only between consecutive rows of the same ID.
                var preWeaponId = weaponID;
                table.GetValue(i, "ID", weaponID, out weaponID);
                // A zero ID is counted as an error, but unlike a zero star the row is still
                // stored, under key 0.
                if(weaponID == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid ID {0} at line {1}", weaponID, i+3);
                    errorCount++;
                }

                List<StarCompoundCfg> list;
                if(!weaponStarMap.TryGetValue(weaponID, out list))
                {
                    list = new List<StarCompoundCfg>();
                    weaponStarMap.Add(weaponID, list);
                }

                var preStar = star;
                // The previous row's star is passed as the default value.
                table.GetValue(i, "Star", star, out star);
                if(star == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid Star {0} at line {1}", star, i+3);
                    errorCount++;
                    continue;
                }
                StarCompoundCfg cfg = null;
                if(continousStar==EContinuousStar.Yes)
                {
                    // The ushort subtraction is done in int, so a lower star gives a negative
                    // difference and is rejected. After star 2 the next row may be 2 or 3, but not
                    // 4 or 1. The first row of a new ID skips this check.
                    if(star != preStar && star - preStar != 1 && preWeaponId == weaponID)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid Star {0} at line {1}", star, i+3);
                        errorCount++;
                        continue;
                    }
                    // One entry is appended per new star, so index star-1 lines up with the star
                    // only when an ID's stars begin at 1.
                    if(list.Count < star)
                    {
                        list.Add(new StarCompoundCfg());
                    }
                    cfg = list[star-1];
                }
                else
                {
                    // Without continuity only a descending star within one ID is rejected; gaps
                    // such as 1,3,5 are accepted.
                    if(star < preStar && preWeaponId == weaponID)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid Star {0} at line {1}", star, i+3);
                        errorCount++;
                        continue;
                    }
                    // A star equal to the last entry's star merges into that entry; any other star
                    // appends a new one. Rows with stars 1,3,3,5 give entries for 1, 3 and 5.
                    if(list.Count == 0 || list[list.Count-1].star != star)
                    {
                        cfg = new StarCompoundCfg();
                        list.Add(cfg);
                    }
                    else
                    {
                        cfg = list[list.Count-1];
                    }
                }

                cfg.star = star;

                // Each row of the same entry overwrites gold, so the last row for a star decides
                // its cost; the previous row's gold is the default value.
                table.GetValue(i, "Gold", gold, out gold);
                cfg.gold = gold;
                var item = new ItemChangeInfo();
                table.GetValue(i, "CompoundItemID", item.m_dwItemID, out item.m_dwItemID);
                table.GetValue(i, "CompoundItemDelta", item.m_wItemDelta, out item.m_wItemDelta);
                // Rows with a zero item ID or a zero amount contribute only gold, no item.
                if(item.m_dwItemID != 0 && item.m_wItemDelta != 0)
                {
                    cfg.compoundItems.Add(item);
                }
            }

            if(errorCount > 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);
            }

            return errorCount == 0;
        }

        
        public StarCompoundCfg GetCompound(uint id, ushort star)
        {
            List<StarCompoundCfg> cfg;
            if(weaponStarMap.TryGetValue(id, out cfg))
            {
                if(continousStar==EContinuousStar.Yes)
                {
                    // Direct index that relies on entry star-1 holding that star; a star above the
                    // highest gives null.
                    if(cfg.Count >= star)
                    {
                        return cfg[star-1];
                    }
                }
                else
                {
                    for(int i=0; i<cfg.Count; ++i)
                    {
                        if(cfg[i].star == star)
                        {
                            return cfg[i];
                        }
                    }
                }
            }

            return null;
        }

        public StarCompoundCfg GetNextCompound(uint id, ushort star)
        {
            List<StarCompoundCfg> cfg;
            if(weaponStarMap.TryGetValue(id, out cfg))
            {
                if(continousStar==EContinuousStar.Yes)
                {
                    // cfg[star] is the entry for star+1, so star 2 returns the star 3 cost; at the
                    // top star the result is null.
                    if(cfg.Count > star)
                    {
                        return cfg[star];
                    }
                }
                else
                {
                    // Returns the first entry above star: with entries 1,3,5, star 3 gives 5 and
                    // star 2 gives 3.
                    for(int i=0; i<cfg.Count; ++i)
                    {
                        if(cfg[i].star > star)
                        {
                            return cfg[i];
                        }
                    }
                }
            }

            return null;
        }

        public List<StarCompoundCfg> GetCompound(uint id)
        {
            List<StarCompoundCfg> cfg;
            if(weaponStarMap.TryGetValue(id, out cfg))
            {
                // The stored list itself is returned, not a copy.
                return cfg;
            }

            return null;
        }

        public ushort GetTopStarCount(uint id)
        {
            var cfg = GetCompound(id);
            if(null != cfg)
            {
                // The last entry holds the highest star because Init keeps each list ascending.
                return cfg[cfg.Count-1].star;
            }

            return 0;
        }
    }
}
