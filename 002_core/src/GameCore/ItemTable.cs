/*
 * Answers item questions from the core's config tables. Item config and type lookups go straight
 * to the base item table. Three reverse indexes are built lazily on first use and then kept: item
 * to the maps that drop it, item to the shop types that sell it, and the set of items in soul box
 * day-hot lists. Init only stores the core, and it must run before any query, because every lookup
 * reads the core's table manager. Table changes made after an index is built are not reflected in
 * it.
 */
namespace GameCore
{
    using System;
    using System.Collections.Generic;

    public class ItemTable
    {
        private CCore m_pCore;
        /// <summary>
        /// Maps an item ID to map IDs, joined through the drop tables and each map's main drop;
        /// null until first queried.
        /// </summary>
        private Dictionary<uint, List<ushort>> m_oItem2MapID;
        /// <summary>
        /// Maps an item ID to shop type IDs without repeats; null until first queried.
        /// </summary>
        private Dictionary<uint, List<ushort>> m_oItem2ShopID;
        /// <summary>
        /// Holds the distinct item IDs from every soul box day-hot list; null until first queried.
        /// </summary>
        private List<uint> m_oSoulBoxID;

        /// <summary>
        /// Builds the soul box set on the first call; each lookup is a linear scan of the list.
        /// </summary>
        public bool DropInSoulBox(uint fragmentID)
        {
            if (m_oSoulBoxID == null)
            {
                this._InitSoulBoxID();
            }
            return m_oSoulBoxID.Contains(fragmentID);
        }

        /// <summary>
        /// Returns ITEMTYPE_NONE for IDs that have no item config.
        /// </summary>
        public EItemType GetItemTypeByItemID(uint dwItemID)
        {
            ItemConf item = this.GetItem(dwItemID);
            if (item != null)
            {
                return item.m_eItemType;
            }
            return EItemType.ITEMTYPE_NONE;
        }

        /// <summary>
        /// Joins two temporary indexes: item to drop IDs, and main drop ID to maps. If item 500 is
        /// in drops 7 and 9, map 101 has main drop 7, and maps 102 and 103 have main drop 9, the
        /// result is 500 → [101, 102, 103]. Drop key 0 and main drop 0 are skipped. Repeats are
        /// kept, so an item listed twice in one drop lists that drop's maps twice.
        /// </summary>
        private void _InitItem2MapID()
        {
            if (this.m_oItem2MapID == null)
            {
                this.m_oItem2MapID = new Dictionary<uint, List<ushort>>();
                Dictionary<uint, List<ushort>> dictionary = new Dictionary<uint, List<ushort>>();
                foreach (KeyValuePair<ushort, DropAbstractConf> pair in this.m_pCore.TableMgr.DropTable.GetAllAbstractCfg())
                {
                    if (pair.Key != 0)
                    {
                        for (int i = 0; i < pair.Value.m_oVecDropsItem.Count; i++)
                        {
                            if (!dictionary.ContainsKey(pair.Value.m_oVecDropsItem[i].m_dwItemID))
                            {
                                dictionary.Add(pair.Value.m_oVecDropsItem[i].m_dwItemID, new List<ushort>());
                            }
                            dictionary[pair.Value.m_oVecDropsItem[i].m_dwItemID].Add(pair.Key);
                        }
                    }
                }
                Dictionary<ushort, List<ushort>> dictionary2 = new Dictionary<ushort, List<ushort>>();
                foreach (KeyValuePair<ushort, MapAbstractCfg> pair2 in this.m_pCore.TableMgr.MapCfgTable.GetAllAbstractCfg())
                {
                    if (pair2.Value.m_wMainDropID != 0)
                    {
                        if (!dictionary2.ContainsKey(pair2.Value.m_wMainDropID))
                        {
                            dictionary2.Add(pair2.Value.m_wMainDropID, new List<ushort>());
                        }
                        dictionary2[pair2.Value.m_wMainDropID].Add(pair2.Key);
                    }
                }
                foreach (KeyValuePair<uint, List<ushort>> pair3 in dictionary)
                {
                    // Every dropped item gets an entry, even when none of its drops is a map's
                    // main drop; such an entry holds an empty list.
                    if (!this.m_oItem2MapID.ContainsKey(pair3.Key))
                    {
                        this.m_oItem2MapID.Add(pair3.Key, new List<ushort>());
                    }
                    for (int j = 0; j < pair3.Value.Count; j++)
                    {
                        if (dictionary2.ContainsKey(pair3.Value[j]))
                        {
                            List<ushort> list = dictionary2[pair3.Value[j]];
                            for (int k = 0; k < list.Count; k++)
                            {
                                this.m_oItem2MapID[pair3.Key].Add(list[k]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts only goods with a fixed position above 0 in a non-theme shop. Each goods entry's
        /// shop type must exist in the shop table, because the indexer throws KeyNotFoundException
        /// otherwise.
        /// </summary>
        private void _InitItem2ShopID()
        {
            if (this.m_oItem2ShopID == null)
            {
                this.m_oItem2ShopID = new Dictionary<uint, List<ushort>>();
                SortedDictionary<ushort, SShopTypeConf> dictionary = this.m_pCore.TableMgr.ShopTable.GetAllSShopTypeConf();
                SortedDictionary<ushort, SShopGoodsAbstractConf> dictionary2 = this.m_pCore.TableMgr.ShopGoodsTable.GetAllAbstractCfg();
                foreach (KeyValuePair<ushort, SShopGoodsAbstractConf> pair in dictionary2)
                {
                    if ((pair.Value.m_btFixPosition > 0) && !dictionary[pair.Value.m_wShopTypeID].m_bIsThemeShop)
                    {
                        if (this.m_oItem2ShopID.ContainsKey(pair.Value.m_dwItemID))
                        {
                            // Keeps each shop type once per item, even when several goods entries
                            // sell the same item there.
                            if (!this.m_oItem2ShopID[pair.Value.m_dwItemID].Contains(pair.Value.m_wShopTypeID))
                            {
                                this.m_oItem2ShopID[pair.Value.m_dwItemID].Add(pair.Value.m_wShopTypeID);
                            }
                        }
                        else
                        {
                            this.m_oItem2ShopID.Add(pair.Value.m_dwItemID, new List<ushort>(new ushort[] { pair.Value.m_wShopTypeID }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Contains check stores each ID once, at the cost of a linear scan for every ID added.
        /// </summary>
        private void _InitSoulBoxID()
        {
            if (this.m_oSoulBoxID == null)
            {
                this.m_oSoulBoxID = new List<uint>();
                foreach (KeyValuePair<string, SoulBoxConf> pair in this.m_pCore.TableMgr.SoulBoxTable.GetAllSoulBoxConf())
                {
                    foreach (uint num in pair.Value.m_oDayHot)
                    {
                        if (!this.m_oSoulBoxID.Contains(num))
                        {
                            this.m_oSoulBoxID.Add(num);
                        }
                    }
                }
            }
        }

        public bool Init(CCore pCore)
        {
            this.m_pCore = pCore;
            return true;
        }

        public ItemConf GetItem(uint dwItemID)
        {
            return this.m_pCore.TableMgr.BaseItemTable.GetItemConf(dwItemID);
        }

        /// <summary>
        /// Returns the cached list itself, so changes made by a caller alter the index. An unknown
        /// item gets a fresh empty list on each call.
        /// </summary>
        public List<ushort> GetMapsByItemID(uint dwItemID)
        {
            if (this.m_oItem2MapID == null)
            {
                this._InitItem2MapID();
            }
            if (this.m_oItem2MapID.ContainsKey(dwItemID))
            {
                return this.m_oItem2MapID[dwItemID];
            }
            return new List<ushort>();
        }

        /// <summary>
        /// Same caching and sharing as GetMapsByItemID, applied to the shop index.
        /// </summary>
        public List<ushort> GetShopsByItemID(uint dwItemID)
        {
            if (this.m_oItem2ShopID == null)
            {
                this._InitItem2ShopID();
            }
            if (this.m_oItem2ShopID.ContainsKey(dwItemID))
            {
                return this.m_oItem2ShopID[dwItemID];
            }
            return new List<ushort>();
        }
    }
}
