/*
 * Keeps a client-side view of an item bag, grouped first by item type and then by item ID, inside
 * a data object handed to Init together with the core. Init must run first, because every other
 * method reads that data or uses the core's item table to map an item ID to its type. Server
 * change notices go through OnItemBagChange into the private add and delete helpers, which edit
 * counts and guid lists in place. The two request methods only send protocols through the core and
 * change nothing locally.
 */
namespace GameCore
{
    using System;
    using System.Collections.Generic;

    public class CItemBag
    {
        private CCore m_pCore;
        private ItemBagDBData m_oItemBagDBData;

        public CItemBag()
        {
        }

        ~CItemBag()
        {
        }

        /// <summary>
        /// Adds wItemDelta to the stack for dwItemID and creates the type group and the item entry
        /// when they are absent. A zero delta is a no-op that reports success, and an item whose
        /// type resolves to ITEMTYPE_NONE fails.
        /// </summary>
        private bool _AddItem(uint dwItemID, ushort wItemDelta, List<uint> guids)
        {
            if (wItemDelta == 0)
            {
                return true;
            }
            EItemType type = this.m_pCore.ItemTableMgr.GetItemTypeByItemID(dwItemID);
            if (type == EItemType.ITEMTYPE_NONE)
            {
                return false;
            }
            ItemTypeDBData data = null;
            if (this.m_oItemBagDBData.m_oItemTypes.ContainsKey(type))
            {
                data = this.m_oItemBagDBData.m_oItemTypes[type];
            }
            else
            {
                data = new ItemTypeDBData();
                this.m_oItemBagDBData.m_oItemTypes[type] = data;
            }
            ItemDBData data2 = null;
            if (data.m_oItems.ContainsKey(dwItemID))
            {
                data2 = data.m_oItems[dwItemID];
                if (guids != null)
                {
                    data2.m_oGUIDs.AddRange(guids);
                }
                if ((data2.m_dwItemNum + wItemDelta) < uint.MaxValue)
                {
                    data2.m_dwItemNum += wItemDelta;
                }
                else
                {
                    data2.m_dwItemNum = uint.MaxValue;
                }
                return true;
            }
            data2 = new ItemDBData {
                m_dwItemID = dwItemID,
                m_dwItemNum = (ushort)wItemDelta
            };
            data.m_oItems[dwItemID] = data2;
            return true;
        }

        /// <summary>
        /// Subtracts wItemDelta from the stack and removes the listed guids from it. Fails when the
        /// type is unknown or when the bag has no such type group or item; a zero delta succeeds
        /// without any change.
        /// </summary>
        private bool _DelItem(uint dwItemID, ushort wItemDelta, List<uint> guids)
        {
            if (wItemDelta == 0)
            {
                return true;
            }
            EItemType type = this.m_pCore.ItemTableMgr.GetItemTypeByItemID(dwItemID);
            if (type == EItemType.ITEMTYPE_NONE)
            {
                return false;
            }
            if (!this.m_oItemBagDBData.m_oItemTypes.ContainsKey(type))
            {
                return false;
            }
            ItemTypeDBData data = this.m_oItemBagDBData.m_oItemTypes[type];
            if (!data.m_oItems.ContainsKey(dwItemID))
            {
                return false;
            }
            ItemDBData data2 = this.m_oItemBagDBData.m_oItemTypes[type].m_oItems[dwItemID];
            if (guids != null)
            {
                data2.m_oGUIDs.RemoveAll(delegate (uint g) {
                    return guids.Contains(g);
                });
            }
            // Removing as many as held, or more, drops the entry: count 3 minus 5 removes the
            // item. The type group stays in the bag even when it becomes empty.
            if (data2.m_dwItemNum > wItemDelta)
            {
                data2.m_dwItemNum -= wItemDelta;
            }
            else
            {
                data2.m_dwItemNum = 0;
                data.m_oItems.Remove(dwItemID);
            }
            return true;
        }

        public uint GetItemCount(EItemType eItemType, uint dwItemID)
        {
            ItemDBData itemDBData = this.GetItemDBData(eItemType, dwItemID);
            if (itemDBData == null)
            {
                return 0;
            }
            return itemDBData.m_dwItemNum;
        }

        /// <summary>
        /// An ID missing from the item table yields 0, the same result as an item the bag does not
        /// hold.
        /// </summary>
        public uint GetItemCount(uint dwItemID)
        {
            ItemConf item = this.m_pCore.ItemTableMgr.GetItem(dwItemID);
            if (item == null)
            {
                return 0;
            }
            return this.GetItemCount(item.m_eItemType, dwItemID);
        }

        public ItemDBData GetItemDBData(EItemType eType, uint dwItemID)
        {
            ItemTypeDBData itemTypeDBData = this.GetItemTypeDBData(eType);
            if (itemTypeDBData == null)
            {
                return null;
            }
            if (itemTypeDBData.m_oItems.ContainsKey(dwItemID))
            {
                return itemTypeDBData.m_oItems[dwItemID];
            }
            return null;
        }

        public ItemTypeDBData GetItemTypeDBData(EItemType eType)
        {
            if (this.m_oItemBagDBData.m_oItemTypes.ContainsKey(eType))
            {
                return this.m_oItemBagDBData.m_oItemTypes[eType];
            }
            return null;
        }

        /// <summary>
        /// Returns null when the bag has no group for the type, but an empty list when the group
        /// exists with no items. Entries whose CItem.Init lookup fails are left out.
        /// </summary>
        private List<CItem> GetItemListByTypeToShow(EItemType eItemType)
        {            
            if (!this.m_oItemBagDBData.m_oItemTypes.ContainsKey(eItemType))
            {
                return null;
            }
            ItemTypeDBData data = this.m_oItemBagDBData.m_oItemTypes[eItemType];
            
            List<CItem> list = new List<CItem>();
            foreach (KeyValuePair<uint, ItemDBData> pair in data.m_oItems)
            {
                CItem item = new CItem(this.m_pCore);
                if (item.Init(pair.Value))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Always returns true. It stores the references without checking them, so a null data
        /// object fails at its first use.
        /// </summary>
        public bool Init(ItemBagDBData stItemBagData, CCore pCore)
        {
            this.m_pCore = pCore;
            this.m_oItemBagDBData = stItemBagData;
            return true;
        }

        public bool ItemCompoundReq(uint dwItemID, uint guid = 0)
        {
            PtcC2GReq_ItemCompound obj2 = new PtcC2GReq_ItemCompound();
            obj2.m_dwItemID = dwItemID;
            obj2.m_dwGuid = guid;
            PtcC2GReq_ItemCompound protocol = obj2;
            return this.m_pCore.SendProtocol(protocol, false);
        }

        /// <summary>
        /// A null guid map is replaced with an empty one, so the decompose protocol always carries
        /// a map.
        /// </summary>
        public bool ItemDecomposeReq(SortedDictionary<uint, ushort> oItems, SortedDictionary<uint, List<uint>> guidMap = null)
        {
            
            if (guidMap == null)
            {
                guidMap = new SortedDictionary<uint, List<uint>>();
            }
            PtcC2GReq_ItemDecompose obj2 = new PtcC2GReq_ItemDecompose();
            obj2.m_oItems = oItems;
            obj2.m_oGuidMap = guidMap;
            PtcC2GReq_ItemDecompose protocol = obj2;
            return this.m_pCore.SendProtocol(protocol, false);
        }

        /// <summary>
        /// Applies every addition before any deletion. The guid list for each entry is looked up by
        /// item ID and stays null when absent, which makes the helpers skip guid handling. The
        /// helpers' success results are ignored.
        /// </summary>
        public void OnItemBagChange(PtcG2CNtf_ItemChange stItemChangeNtf)
        {
            for (int i = 0; i < stItemChangeNtf.m_oItemAdd.Count; i++)
            {
                List<uint> guids = null;
                stItemChangeNtf.m_oGuidAdd.TryGetValue(stItemChangeNtf.m_oItemAdd[i].m_dwItemID, out guids);
                this._AddItem(stItemChangeNtf.m_oItemAdd[i].m_dwItemID, stItemChangeNtf.m_oItemAdd[i].m_wItemDelta, guids);
            }
            for (int j = 0; j < stItemChangeNtf.m_oItemDel.Count; j++)
            {
                List<uint> list2 = null;
                stItemChangeNtf.m_oGuidAdd.TryGetValue(stItemChangeNtf.m_oItemDel[j].m_dwItemID, out list2);
                this._DelItem(stItemChangeNtf.m_oItemDel[j].m_dwItemID, stItemChangeNtf.m_oItemDel[j].m_wItemDelta, list2);
            }
        }

        /// <summary>
        /// Replaces the whole group for the type with the response data instead of merging, so
        /// items missing from the response vanish from that group.
        /// </summary>
        public bool UpdateItemBag(EItemType m_eItemType, ItemReqRes stItemBagRes)
        {
            this.m_oItemBagDBData.m_oItemTypes[m_eItemType] = stItemBagRes.m_oItemTypeDBData;
            return true;
        }
    }
}
