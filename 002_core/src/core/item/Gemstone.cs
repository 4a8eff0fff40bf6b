/*
 * Static helpers for the account's gemstones: attribute lists, lookups into the owned gemstones
 * and config tables, and lock, unlock, decompose and show requests sent through CCore. Every
 * method reaches the core through CSingletonCore, and owned gemstones are read from the account
 * summary's dictionary keyed by guid. The decompose paths group gemstones by item id into two
 * parallel dictionaries before passing them to the item bag's decompose request, and record in
 * DecmposedCount how many were sent.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

namespace core.item
{
    public class Gemstone
    {
        /// <summary>
        /// Number of gemstones in the latest decompose request built here: 1 for a single one, the
        /// list size for a batch. An empty batch returns before setting it.
        /// </summary>
        public static int DecmposedCount { get; private set; }

        /// <summary>
        /// Each common attribute's m_nValue caps the level used: with acupointLevel 5 and m_nValue
        /// 3 the table is read at level 3. A missing level or attribute gives 0, and a null
        /// gemstone gives an empty list.
        /// </summary>
        public static List<EffectItem> GetCommonAttributes(GemstoneData gemstone, ushort acupointLevel)
        {
            List<EffectItem> attr = new List<EffectItem>();
            if (gemstone != null)
            {
                CCore core = CSingletonCore.Instance().Core;
                foreach (AttributeData data in gemstone.m_oCommonAttributes)
                {
                    ushort level = (ushort)Math.Min(acupointLevel, data.m_nValue);
                    EffectItem ef = new EffectItem();
                    ef.nAttrType = data.m_eAttrType;
                    ef.dwEffectValue = (uint)core.GemstoneAttrLevelTable.GetAttr(level, data.m_eAttrType);
                    attr.Add(ef);
                }
            }
            return attr;
        }

        /// <summary>
        /// Suit effects for a given piece count come straight from the suit table; a null table
        /// result gives an empty list.
        /// </summary>
        public static List<EffectItem> GetExclusiveAttributes(int suitID, int count)
        {
            List<EffectItem> attr = new List<EffectItem>();
            CCore core = CSingletonCore.Instance().Core;
            List<AttributeData> exList = core.GemstoneSuitTable.GetAttr(suitID, count);
            if (exList != null)
            {
                foreach (AttributeData data in exList)
                {
                    EffectItem ef = new EffectItem();
                    ef.nAttrType = data.m_eAttrType;
                    ef.dwEffectValue = (uint)data.m_nValue;
                    attr.Add(ef);
                }
            }
            return attr;
        }

        /// <summary>
        /// Null when the account holds no gemstone with that guid.
        /// </summary>
        public static GemstoneData GetGemstone(uint guid)
        {
            CCore core = CSingletonCore.Instance().Core;
            GemstoneData data;
            if (core.Account.AccountInfo.m_oAccountSummary.m_oGemstones.TryGetValue(guid, out data))
            {
                return data;
            }
            return null;
        }

        /// <summary>
        /// -1 when the item has no index config.
        /// </summary>
        public static int GetIndex(uint itemID)
        {
            CCore core = CSingletonCore.Instance().Core;
            GemstoneIndexCfg cfg = core.TableMgr.GemstoneIndexTable.GetGemstoneIndexCfg(itemID);
            if (cfg != null)
            {
                return cfg.m_nIndex;
            }
            return -1;
        }

        /// <summary>
        /// Fills the lock request's send template with the guid and sends it as an RPC; Unlock does
        /// the same with the unlock protocol.
        /// </summary>
        public static bool Lock(uint guid)
        {
            CCore core = CSingletonCore.Instance().Core;
            LockGemstoneArg arg = core.GetSendProtocolTemplate((uint)EGCProtocol.EGC_C2G_REQ_LOCK_GEMSTONE) as LockGemstoneArg;
            arg.m_dwGUID = guid;
            if (core.CallRpc((uint)EGCProtocol.EGC_C2G_REQ_LOCK_GEMSTONE, arg))
            {
                return true;
            }
            return false;
        }

        public static bool Unlock(uint guid)
        {
            CCore core = CSingletonCore.Instance().Core;
            UnlockGemstoneArg arg = core.GetSendProtocolTemplate((uint)EGCProtocol.EGC_C2G_REQ_UNLOCK_GEMSTONE) as UnlockGemstoneArg;
            arg.m_dwGUID = guid;
            if (core.CallRpc((uint)EGCProtocol.EGC_C2G_REQ_UNLOCK_GEMSTONE, arg))
            {
                return true;
            }
            return false;
        }

        private static Dictionary<uint, int> heroSuitMap;
        /// <summary>
        /// Builds the hero-to-suit map lazily on the first call and never refreshes it. When a hero
        /// is listed under several suits, the first one seen wins and a conflict is logged. The
        /// result is -1 when the map has no entry for the hero.
        /// </summary>
        public static int GetHeroSuitID(uint heroID)
        {
            if (heroSuitMap == null)
            {
                heroSuitMap = new Dictionary<uint, int>();
                CCore core = CSingletonCore.Instance().Core;
                SortedDictionary<int, GemstoneHeroCfg> hero = core.TableMgr.GemstoneHeroTable.GetAllGemstoneHeroCfg();
                foreach (GemstoneHeroCfg cfg in hero.Values)
                {
                    foreach (GemstoneHeroSuitCfg info in cfg.m_oHeroCfg)
                    {
                        int id = 0;
                        if (heroSuitMap.TryGetValue(info.m_dwHeroID, out id))
                        {
                            if (id != info.m_nSuitID)
                            {
                                CLogProcessor.Instance().LOG_CRI("Hero %u has different gemstone suit id: %d and %d", id, info.m_nSuitID);
                            }
                        }
                        else
                        {
                            heroSuitMap.Add(info.m_dwHeroID, info.m_nSuitID);
                        }
                    }
                }
            }
            int ret = -1;
            if (!heroSuitMap.TryGetValue(heroID, out ret))
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Returns six flags in acupoint order; a slot is true when that acupoint's inlaid gemstone
        /// is owned and exclusive to this hero. The hero must be in the account, and the list has
        /// room for six acupoints only.
        /// </summary>
        public static List<bool> GetOwnedSuitComponents(uint heroID)
        {
            List<bool> comp = new List<bool>();
            int i;
            for (i = 0; i < 6; ++i)
            {
                comp.Add(false);
            }
            CAccount act = CSingletonCore.Instance().Core.GetAccount();
            HeroInfo hero = act.GetSingleHero(heroID);
            List<AcupointData> data = hero.m_oAcupointInfo;
            for (i = 0; i < data.Count; ++i)
            {
                GemstoneData gemstone = GetGemstone(data[i].m_dwInlaidGuid);
                if ( gemstone != null && gemstone.m_dwExclusiveHeroID == heroID)
                {
                    comp[i] = true;
                }
            }
            return comp;
        }

        /// <summary>
        /// Wraps one gemstone in the same two dictionaries the batch path builds: its item id maps
        /// to a count of 1 and to a list holding its guid. The guid must be owned, since
        /// GetGemstone's result is used directly.
        /// </summary>
        public static bool DecomposeGemstone(uint guid)
        {
            SortedDictionary<uint, ushort> itemCountDict = new SortedDictionary<uint, ushort>();
            SortedDictionary<uint, List<uint>> itemGUIDDict = new SortedDictionary<uint, List<uint>>();
            List<uint> guids = new List<uint>();
            uint itemid = GetGemstone(guid).m_dwItemID;
            guids.Add(guid);
            itemCountDict.Add(itemid, 1);
            itemGUIDDict.Add(itemid, guids);
            DecmposedCount = 1;
            CCore core = CSingletonCore.Instance().Core;
            return core.Account.ItemBag.ItemDecomposeReq(itemCountDict, itemGUIDDict);
        }

        /// <summary>
        /// Picks owned gemstones of that index whose quality is at most the given one, that aren't
        /// locked and aren't inlaid (inlaid hero id 0); quality 3 takes qualities 0 to 3.
        /// GetIndex's -1 never equals a uint index, so gemstones with no index config are never
        /// picked.
        /// </summary>
        public static bool DecomposeGemstones(uint index, byte quality)
        {
            CCore core = CSingletonCore.Instance().Core;
            SortedDictionary<uint, GemstoneData> all = core.Account.AccountInfo.m_oAccountSummary.m_oGemstones;
            List<uint> GUIDs = new List<uint>();
            foreach (KeyValuePair<uint, GemstoneData> pair in all)
            {
                if (GetIndex(pair.Value.m_dwItemID) == index)
                {
                    if (pair.Value.m_btQuality <= quality)
                    {
                        if (pair.Value.m_bLocked==false)
                        {
                            if (pair.Value.m_dwInlaidHeroID == 0)
                            {
                                GUIDs.Add(pair.Value.m_dwGUID);
                            }
                        }
                    }
                }
            }
            return DecomposeGemstones(GUIDs);
        }

        /// <summary>
        /// Groups guids by item id into a count and a guid list per item: guids A and B of item 10
        /// and C of item 20 give counts {10: 2, 20: 1} and lists {10: [A, B], 20: [C]}. An empty
        /// list returns false without sending.
        /// </summary>
        private static bool DecomposeGemstones(List<uint> guids)
        {
            if (guids.Count < 1)
            {
                return false;
            }
            DecmposedCount = guids.Count;
            SortedDictionary<uint, ushort> countDict = new SortedDictionary<uint, ushort>();
            SortedDictionary<uint, List<uint>> itemGUIDDict = new SortedDictionary<uint, List<uint>>();
            for (int i = 0; i < guids.Count; ++i)
            {
                uint guid = guids[i];
                uint itemid = GetGemstone(guid).m_dwItemID;
                if (!countDict.ContainsKey(itemid))
                {
                    countDict.Add(itemid, 0);
                }
                if (!itemGUIDDict.ContainsKey(itemid))
                {
                    itemGUIDDict.Add(itemid, new List<uint>());
                }
                countDict[itemid]++;
                itemGUIDDict[itemid].Add(guid);
            }
            CCore core = CSingletonCore.Instance().Core;
            return core.Account.ItemBag.ItemDecomposeReq(countDict, itemGUIDDict);
        }

        /// <summary>
        /// Clears the new mark on every owned gemstone of that index locally first, then tells the
        /// server; the send result isn't checked.
        /// </summary>
        public static void ShowGemstones(int index)
        {
            CCore core = CSingletonCore.Instance().Core;
            SortedDictionary<uint, GemstoneData> all = core.Account.AccountInfo.m_oAccountSummary.m_oGemstones;
            foreach (KeyValuePair<uint, GemstoneData> pair in all)
            {
                if (GetIndex(pair.Value.m_dwItemID) == index)
                {
                    pair.Value.m_bNew = false;
                }
            }
            PtcC2GNtf_ShowGemstones ptc = core.GetSendProtocolTemplate((uint)EGCProtocol.EGC_C2G_SHOW_GEMSTONES) as PtcC2GNtf_ShowGemstones;
            ptc.m_nIndex = index;
            core.SendProtocol(ptc);
        }
    }
}
