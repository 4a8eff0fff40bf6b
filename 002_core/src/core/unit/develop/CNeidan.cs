/*
 * Client-side logic for the account's neidan collection. Neidan records live in the account
 * summary's store, which this class reads and updates. For most upgrade kinds (level up, vein up,
 * hole refine) a Can... method checks preconditions and costs against config tables and returns an
 * ECliRetCode. Matching Get... methods expose the same costs for display, a send method issues the
 * request to the server, and an On... handler applies the server's confirmed result to the cached
 * NeidanData. Buying pairs CanBuyNeidan and BuyNeidan with OnGiveNeidan, and HoleChange keeps or
 * discards a pending refine result. Neidans, veins and holes are addressed by 1-based ids mapped
 * to list indexes, and hole config rows are keyed as veinID * 100 + holeIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GameCore;

namespace core.unit.develop
{
    /// <summary>
    /// All neidan state is read from the account summary through m_poCore on each call, so the
    /// class keeps little of its own beyond the last vein-up gain.
    /// </summary>
    public class CNeidan
    {
        /// <summary>
        /// Gives access to the account, item bag, task bag, config tables and network sending; set
        /// once by the constructor.
        /// </summary>
        private CCore m_poCore = null;
        private int maxVeinCount = 3;
        private int maxHoleCount = 5;

        /// <summary>
        /// Attribute gain from the most recent OnVeinUp, keyed by attribute. OnVeinUp fills it and
        /// GetLastVeinUpAttr hands it out, then replaces it with an empty map.
        /// </summary>
        private SortedDictionary<EAttribute, uint> m_oVeinDiffAttr = new SortedDictionary<EAttribute, uint>();

        public CNeidan(CCore poCore)
        {
            m_poCore = poCore;
        }

        /// <summary>
        /// Stores a copy of a server-supplied neidan at slot dwNeidanID - 1. When the id is exactly
        /// one past the current count it appends, so a store of 2 given id 3 gains a third entry.
        /// When the slot already exists, it is overwritten. An id further ahead, such as 5 for a
        /// store of 2, is ignored, so the list never gets gaps. Cloning means later changes to
        /// oNeidanData by the caller do not reach the stored record.
        /// </summary>
        public void OnGiveNeidan(uint dwNeidanID, NeidanData oNeidanData)
        {
            List<NeidanData> oNeidanStore = m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
            if (oNeidanStore.Count == dwNeidanID - 1)
            {
                oNeidanStore.Add(oNeidanData.Clone() as NeidanData);
            }
            else if (oNeidanStore.Count >= dwNeidanID)
            {
                oNeidanStore[(int)dwNeidanID - 1] = oNeidanData.Clone() as NeidanData;
            }
        }

        /// <summary>
        /// The next neidan to buy is numbered store count + 1, and its config row gives the price.
        /// Checks run in the order items, gold, yuanbao, and the first shortfall decides the code
        /// returned.
        /// </summary>
        public ECliRetCode CanBuyNeidan()
        {
            List<NeidanData> oNeidanStore = m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
            uint dwNeidanNum = (uint)oNeidanStore.Count;

            NeidanGenarateCfg oCfg = m_poCore.TableMgr.NeidanGenarateTable.GetNeidanGenarateCfg(dwNeidanNum + 1);
            // No generate row for count + 1 means the table offers no further neidan, reported as
            // having reached the maximum.
            if (oCfg == null)
            {
                return ECliRetCode.ECRC_NEIDAN_GOT_MAX;
            }

            // Every listed item must be held in at least its required count; one short item
            // rejects the purchase.
            foreach (ItemChangeInfo oItemChangeInfo in oCfg.m_oItems)
            {
                if (m_poCore.Account.ItemBag.GetItemCount(oItemChangeInfo.m_dwItemID) < oItemChangeInfo.m_wItemDelta)
                {
                    return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
                }
            }

            // The gold cost is cast to ulong so it can be compared with the account's gold total.
            if (m_poCore.Account.GetGold() < (ulong)oCfg.m_nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }

            if (m_poCore.Account.GetYuanBao() < oCfg.m_dwYuanbao)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Lists (item id, count) pairs for the next purchase, read from the same config row
        /// CanBuyNeidan checks. Returns an empty list when no further neidan can be bought.
        /// </summary>
        public List<KeyValuePair<uint, uint>> GetBuyNeidanItems()
        {
            List<KeyValuePair<uint, uint>> oRetList = new List<KeyValuePair<uint, uint>>();

            List<NeidanData> oNeidanStore = m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
            uint dwNeidanNum = (uint)oNeidanStore.Count;

            NeidanGenarateCfg oCfg = m_poCore.TableMgr.NeidanGenarateTable.GetNeidanGenarateCfg(dwNeidanNum + 1);
            if (oCfg == null)
            {
                return oRetList;
            }

            foreach (ItemChangeInfo oItemChangeInfo in oCfg.m_oItems)
            {
                oRetList.Add(new KeyValuePair<uint, uint>(oItemChangeInfo.m_dwItemID, (uint)oItemChangeInfo.m_wItemDelta));
            }

            return oRetList;
        }

        /// <summary>
        /// Gold price of the next neidan. Returns 0 when no config row exists, so 0 can also mean
        /// nothing is left to buy.
        /// </summary>
        public uint GetBuyNeidanGold()
        {
            List<NeidanData> oNeidanStore = m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
            uint dwNeidanNum = (uint)oNeidanStore.Count;

            NeidanGenarateCfg oCfg = m_poCore.TableMgr.NeidanGenarateTable.GetNeidanGenarateCfg(dwNeidanNum + 1);
            if (oCfg == null)
            {
                return 0;
            }

            return (uint)oCfg.m_nGold;
        }

        /// <summary>
        /// Yuanbao price of the next neidan, taken from the same count + 1 row. Returns 0 when the
        /// row is missing.
        /// </summary>
        public uint GetBuyNeidanYuanbao()
        {
            List<NeidanData> oNeidanStore = m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
            uint dwNeidanNum = (uint)oNeidanStore.Count;

            NeidanGenarateCfg oCfg = m_poCore.TableMgr.NeidanGenarateTable.GetNeidanGenarateCfg(dwNeidanNum + 1);
            if (oCfg == null)
            {
                return 0;
            }

            return oCfg.m_dwYuanbao;
        }

        /// <summary>
        /// Sends the purchase as a one-way protocol rather than an RPC and leaves the local store
        /// untouched. OnGiveNeidan is the method in this class that adds the bought neidan to the
        /// store.
        /// </summary>
        public void BuyNeidan(uint dwNeidanID)
        {
            PtcC2GReq_BuyNeidan oPtc = (PtcC2GReq_BuyNeidan)m_poCore.GetSendProtocolTemplate(1444u);
            oPtc.m_dwNeidanID = dwNeidanID;
            m_poCore.SendProtocol(oPtc, false);
        }


        /// <summary>
        /// Validates raising a neidan from its current level to level + 1. Checks run in order:
        /// feature unlocked, neidan exists, a level row for level + 1 exists, the required task is
        /// not still in progress, then items, gold and yuanbao. A missing row for the next level is
        /// reported as a table error.
        /// </summary>
        public ECliRetCode CanNeidanLevelUp(uint dwNeidanID)
        {
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return ECliRetCode.ECRC_NEIDAN_NOT_OPEN;
            }
            
            NeidanData oNeidanData =  _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            NeidanLevelCfg oCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel + 1);
            if (oCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            // 检查任务
            NeidanTaskCfg oTaskCfg = m_poCore.TableMgr.NeidanTaskTable.GetNeidanTaskCfg(dwNeidanID);
            // A neidan with no task config has no task gate. TryGetValue leaves wTaskID at 0 when
            // the next level needs no task, and 0 skips the check. Only a task held in the
            // accepted state blocks; a task not found in the task bag, or in any other state, lets
            // the check pass.
            if (oTaskCfg != null)
            {
                UInt16 wTaskID = 0;
                oTaskCfg.m_oNeedTask.TryGetValue(oNeidanData.m_dwLevel + 1, out wTaskID);
                if (wTaskID > 0)
                {
                    TaskShowData oTask = m_poCore.Account.TaskBag.GetTaskByTaskID(wTaskID);
                    if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_ACCEPTED)
                    {
                        return ECliRetCode.ECRC_TASK_NOT_FINISH;
                    }
                }
            }

            // 检查物品
            foreach (ItemChangeInfo oItemChangeInfo in oCfg.m_oItems)
            {
                if (m_poCore.Account.ItemBag.GetItemCount(oItemChangeInfo.m_dwItemID) < oItemChangeInfo.m_wItemDelta)
                {
                    return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
                }
            }

            if (m_poCore.Account.GetGold() < (ulong)oCfg.m_nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }

            if (m_poCore.Account.GetYuanBao() < oCfg.m_dwYuanbao)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Returns at most one task id: the one the task config ties to level + 1, whatever that
        /// task's current state. Returns an empty list when the neidan or config is missing or no
        /// task is needed.
        /// </summary>
        public List<uint> GetLevelUpTasks(uint dwNeidanID)
        {
            List<uint> oRetList = new List<uint>();

            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return oRetList;
            }

            NeidanTaskCfg oTaskCfg = m_poCore.TableMgr.NeidanTaskTable.GetNeidanTaskCfg(dwNeidanID);
            if (oTaskCfg != null)
            {
                UInt16 wTaskID = 0;
                oTaskCfg.m_oNeedTask.TryGetValue(oNeidanData.m_dwLevel + 1, out wTaskID);
                if (wTaskID > 0)
                {
                    oRetList.Add(wTaskID);
                }
            }

            return oRetList;
        }

        /// <summary>
        /// Config for the next level. Returns null when the neidan is unknown or already at the
        /// last configured level.
        /// </summary>
        public NeidanLevelCfg GetLevelUpCfg(uint dwNeidanID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return null;
            }

            NeidanLevelCfg oCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel + 1);
            return oCfg;
        }

        /// <summary>
        /// (item id, count) pairs needed for the next level, from the same level + 1 row
        /// CanNeidanLevelUp checks. Returns empty on any failed lookup.
        /// </summary>
        public List<KeyValuePair<uint, uint>> GetLevelUpItems(uint dwNeidanID)
        {
            List<KeyValuePair<uint, uint>> oRetList = new List<KeyValuePair<uint, uint>>();

            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return oRetList;
            }

            NeidanLevelCfg oCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel + 1);
            if (oCfg == null)
            {
                return oRetList;
            }

            foreach (ItemChangeInfo oItemChangeInfo in oCfg.m_oItems)
            {
                oRetList.Add(new KeyValuePair<uint, uint>(oItemChangeInfo.m_dwItemID, (uint)oItemChangeInfo.m_wItemDelta));
            }

            return oRetList;
        }

        /// <summary>
        /// Gold cost of the next level, or 0 when the neidan or the level + 1 row is missing.
        /// </summary>
        public uint GetLevelUpGold(uint dwNeidanID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            NeidanLevelCfg oCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel + 1);
            if (oCfg == null)
            {
                return 0;
            }

            return (uint)oCfg.m_nGold;
        }

        /// <summary>
        /// Yuanbao cost of the next level, or 0 when the neidan or the level + 1 row is missing.
        /// </summary>
        public uint GetLevelUpYuanbao(uint dwNeidanID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            NeidanLevelCfg oCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel + 1);
            if (oCfg == null)
            {
                return 0;
            }

            return oCfg.m_dwYuanbao;
        }

        /// <summary>
        /// Issues the level-up RPC. The local level is raised by OnLevelUp, not here.
        /// </summary>
        public void LevelUp(uint dwNeidanID)
        {
            NeidanLevelUpArg oArg = (NeidanLevelUpArg)m_poCore.GetSendProtocolTemplate(1445u);
            oArg.m_dwNeidanID = dwNeidanID;
            m_poCore.CallRpc(1445u, oArg, false);
        }

        /// <summary>
        /// Applied on the server's confirmation and adds exactly one level per call, so it must run
        /// once per confirmed level-up. Unknown ids are ignored.
        /// </summary>
        public void OnLevelUp(uint dwNeidanID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData != null)
            {
                ++oNeidanData.m_dwLevel;
            }
        }

        /// <summary>
        /// Vein upgrades move a vein's value along a chain in the vein config, where
        /// m_oCurrentVeinCfg maps each current value to its cost and the next value. The cap comes
        /// from the neidan's current level row, not the next one. For example, a vein at 30 with a
        /// cap of 30 returns VEIN_VALUE_MAX until the neidan levels up.
        /// </summary>
        public ECliRetCode CanNeidanVeinUp(uint dwNeidanID, uint dwVeinID)
        {
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return ECliRetCode.ECRC_NEIDAN_NOT_OPEN;
            }
            
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            // Vein ids are 1-based. Because the id is unsigned, the first test catches only 0; ids
            // past the vein count are also rejected before indexing.
            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return ECliRetCode.ECRC_FAIL;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 本命悬丹当前等级cfg
            NeidanLevelCfg oNeidanLevelCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel);
            if (oNeidanLevelCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            // 已经满值
            if (oNDVeinData.m_dwVeinValue >= oNeidanLevelCfg.m_dwVeinValueMax)
            {
                return ECliRetCode.ECRC_NEIDAN_VEIN_VALUE_MAX;
            }

            // The vein config is keyed by vein id alone, so every neidan shares the same chain for
            // a given vein slot.
            NeidanVeinCfg oVeinCfg = m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(dwVeinID);
            if (oVeinCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            NeidanVeinValueCfg oCurrentVeinCfg = null;
            // The current value must appear as a key in the chain. A value missing from the table
            // is a table error rather than a maxed vein.
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oCurrentVeinCfg);
            if (oCurrentVeinCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }
            // A chain entry whose next value is not above the current value marks the chain's end,
            // which is also reported as max.
            if (oCurrentVeinCfg.m_dwNextVeinValue <= oNDVeinData.m_dwVeinValue)
            {
                return ECliRetCode.ECRC_NEIDAN_VEIN_VALUE_MAX;
            }

            // 检查物品
            if (m_poCore.Account.ItemBag.GetItemCount(oCurrentVeinCfg.m_dwItemID) < oCurrentVeinCfg.m_wItemCount)
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }

            if (m_poCore.Account.GetGold() < (ulong)oCurrentVeinCfg.m_nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }

            if (m_poCore.Account.GetYuanBao() < oCurrentVeinCfg.m_dwYuanbao)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        
        /// <summary>
        /// Repeats the lookups of CanNeidanVeinUp without the feature and cap checks. A capped vein
        /// can therefore still return the cost of its current chain entry.
        /// </summary>
        public List<KeyValuePair<uint, uint>> GetVeinUpItems(uint dwNeidanID, uint dwVeinID)
        {
            List<KeyValuePair<uint, uint>> oRetList = new List<KeyValuePair<uint, uint>>();

            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return oRetList;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return oRetList;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 本命悬丹当前等级cfg
            NeidanLevelCfg oNeidanLevelCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel);
            if (oNeidanLevelCfg == null)
            {
                return oRetList;
            }

            NeidanVeinCfg oVeinCfg = m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(dwVeinID);
            if (oVeinCfg == null)
            {
                return oRetList;
            }

            NeidanVeinValueCfg oCurrentVeinCfg = null;
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oCurrentVeinCfg);
            if (oCurrentVeinCfg == null)
            {
                return oRetList;
            }

            oRetList.Add(new KeyValuePair<uint, uint>(oCurrentVeinCfg.m_dwItemID, (uint)oCurrentVeinCfg.m_wItemCount));

            return oRetList;
        }

        /// <summary>
        /// Gold cost of the vein's current chain entry, found with the same lookups as
        /// GetVeinUpItems. Returns 0 on any failed lookup.
        /// </summary>
        public uint GetVeinUpGold(uint dwNeidanID, uint dwVeinID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 0;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 本命悬丹当前等级cfg
            NeidanLevelCfg oNeidanLevelCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel);
            if (oNeidanLevelCfg == null)
            {
                return 0;
            }

            NeidanVeinCfg oVeinCfg = m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(dwVeinID);
            if (oVeinCfg == null)
            {
                return 0;
            }

            NeidanVeinValueCfg oCurrentVeinCfg = null;
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oCurrentVeinCfg);
            if (oCurrentVeinCfg == null)
            {
                return 0;
            }

            return (uint)oCurrentVeinCfg.m_nGold;
        }

        /// <summary>
        /// Yuanbao cost of the vein's current chain entry. Returns 0 when any lookup fails.
        /// </summary>
        public uint GetVeinUpYuanbao(uint dwNeidanID, uint dwVeinID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 0;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 本命悬丹当前等级cfg
            NeidanLevelCfg oNeidanLevelCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel);
            if (oNeidanLevelCfg == null)
            {
                return 0;
            }

            NeidanVeinCfg oVeinCfg = m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(dwVeinID);
            if (oVeinCfg == null)
            {
                return 0;
            }

            NeidanVeinValueCfg oCurrentVeinCfg = null;
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oCurrentVeinCfg);
            if (oCurrentVeinCfg == null)
            {
                return 0;
            }

            return oCurrentVeinCfg.m_dwYuanbao;
        }

        /// <summary>
        /// Cap on every vein's value at the neidan's current level. Returns 0 when the neidan or
        /// its level row is missing.
        /// </summary>
        public uint GetVeinMaxValue(uint dwNeidanID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            // 本命悬丹当前等级cfg
            NeidanLevelCfg oNeidanLevelCfg = m_poCore.TableMgr.NeidanLevelTable.GetNeidanLevelCfg(oNeidanData.m_dwLevel);
            if (oNeidanLevelCfg == null)
            {
                return 0;
            }

            return oNeidanLevelCfg.m_dwVeinValueMax;
        }

        /// <summary>
        /// Issues the vein-up RPC. The vein value changes only when OnVeinUp runs.
        /// </summary>
        public void VeinUp(uint dwNeidanID, uint dwVeinID)
        {
            NeidanVeinUpArg oArg = (NeidanVeinUpArg)m_poCore.GetSendProtocolTemplate(1446u);
            oArg.m_dwNeidanID = dwNeidanID;
            oArg.m_dwVeinID = dwVeinID;
            m_poCore.CallRpc(1446u, oArg, false);
        }

        /// <summary>
        /// Applies one confirmed vein-up. It moves the vein to the chain's next value, records the
        /// attribute gain for GetLastVeinUpAttr, and opens any holes whose required vein value has
        /// now been reached.
        /// </summary>
        public void OnVeinUp(uint dwNeidanID, uint dwVeinID)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return;
            }

            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];
            
            NeidanVeinCfg oVeinCfg = m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(dwVeinID);
            if (oVeinCfg == null)
            {
                return;
            }

            NeidanVeinValueCfg oCurrentVeinCfg = null;
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oCurrentVeinCfg);
            if (oCurrentVeinCfg == null)
            {
                return;
            }

            // 增加脉值
            oNDVeinData.m_dwVeinValue = oCurrentVeinCfg.m_dwNextVeinValue;

            // The old multiplier must be read from the entry for the previous value, before the
            // vein value is used to look up the new entry.
            uint dwOldAttrMulti = oCurrentVeinCfg.m_dwAttrMulti;

            // 计算变化属性
            NeidanVeinValueCfg oNewVeinCfg = null;
            // The new value must also be a key in the chain. If it is missing, the value is still
            // advanced, but no gain is recorded and no holes are opened.
            oVeinCfg.m_oCurrentVeinCfg.TryGetValue(oNDVeinData.m_dwVeinValue, out oNewVeinCfg);
            if (oNewVeinCfg == null)
            {
                return;
            }
            // The gain per attribute is the per-step amount times the rise in multiplier. For
            // example, an m_oAttrOnce entry of 5 with multipliers 2 then 4 records 5 * 2 = 10.
            uint dwDiffAttrMulti = oNewVeinCfg.m_dwAttrMulti - dwOldAttrMulti;
            // Clearing drops any gain not yet collected by GetLastVeinUpAttr, so only the latest
            // vein-up is reported.
            m_oVeinDiffAttr.Clear();
            foreach (KeyValuePair<EAttribute, uint> oAttr in oVeinCfg.m_oAttrOnce)
            {
                m_oVeinDiffAttr.Add(oAttr.Key, oAttr.Value * dwDiffAttrMulti);
            }

            //开启穴位
            uint k = 0;
            foreach (NDHoleData oHole in oNDVeinData.m_oHole)
            {
                ++k;
                if (!oHole.m_bOpen)
                {
                    var temp = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + k);
                    if (temp != null)
                    {
                        if (oNDVeinData.m_dwVeinValue >= temp.m_dwNeedVeinValue)
                        {
                            oHole.m_bOpen = true;
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// The standard refine check forwards with bXinzi false, so an unsaved refine result blocks
        /// a new refine.
        /// </summary>
        public ECliRetCode CanNeidanHoleRefine(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes)
        {
            return CanNeidanHoleRefineForNotice(dwNeidanID, dwVeinID, dwHoleIndex, dwTimes, false);
        }

        /// <summary>
        /// Validates refining one open hole dwTimes times. With bXinzi false, any non-zero value in
        /// m_oAttrChange must first be kept or discarded through HoleChange. The cost tier is
        /// chosen by the hole's attribute sum. Refining is refused once every capped attribute has
        /// reached its per-level cap times the neidan level.
        /// </summary>
        public ECliRetCode CanNeidanHoleRefineForNotice(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes, bool bXinzi)
        {
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return ECliRetCode.ECRC_NEIDAN_NOT_OPEN;
            }
            
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return ECliRetCode.ECRC_FAIL;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 检查穴位信息
            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return ECliRetCode.ECRC_FAIL;
            }
            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];

            if (!oNDHoleData.m_bOpen)
            {
                return ECliRetCode.ECRC_NEIDAN_HOLE_LOCKED;
            }

            // 检查洗炼次数
            if (dwTimes <= 0)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            // 检查洗炼属性
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttrChange)
            {
                if (bXinzi)
                    break;

                if (kv.Value != 0)
                {
                    return ECliRetCode.ECRC_NEIDAN_HOLE_REFINE_CHANGE_FIRST;
                }
            }

            // 计算属性总值
            int dwAttrSum = 0;
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttr)
            {
                dwAttrSum += kv.Value;
            }

            // The hole's config row gives both the refine cost table id and the per-level
            // attribute caps.
            NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if (oHoleCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            // 洗炼消耗
            NeidanRefineCostCfgs oCostCfgs = m_poCore.TableMgr.NeidanRefineCostTable.GetNeidanRefineCostCfgs(oHoleCfg.m_dwRefineCostID);
            if (oCostCfgs == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            SortedDictionary<int, NeidanRefineCostCfg> oAttrCostCfg = oCostCfgs.m_oAttrCost;
            if (oAttrCostCfg.Count <= 0)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            // 当前属性处于的等级
            var kvs = oAttrCostCfg.First();
            NeidanRefineCostCfg oCostCfg = kvs.Value;
            foreach( var v in oAttrCostCfg)
            {
                if (v.Key > dwAttrSum)
                { 
                    break; 
                }
                oCostCfg = v.Value;
            }

            // 达到当前等级所有属性最大值?

            // 属性最大值
            SortedDictionary<EAttribute, uint> oAttrMaxValue = new SortedDictionary<EAttribute, uint>();
            foreach (KeyValuePair<EAttribute, uint> kv in oHoleCfg.m_oAttrMaxOnce)
            {
                oAttrMaxValue.Add(kv.Key, kv.Value * oNeidanData.m_dwLevel);
            }

            // The hole counts as maxed only when every capped attribute is at or above its cap,
            // and the first attribute below its cap ends the scan. A hole config with no capped
            // attributes leaves bAllAttrMax true, so refining is refused.
            bool bAllAttrMax = true;
            foreach (KeyValuePair<EAttribute, uint> kv in oAttrMaxValue)
            {
                // An attribute missing from m_oAttr counts as 0.
                int nAttrValue = 0;
                oNDHoleData.m_oAttr.TryGetValue(kv.Key, out nAttrValue);
                if (nAttrValue < (int)kv.Value)
                {
                    bAllAttrMax = false;
                    break;
                }
            }
            if (bAllAttrMax)
            {
                return ECliRetCode.ECRC_NEIDAN_HOLE_REFINE_REACH_MAX;
            }

            // 检查物品
            if (m_poCore.Account.ItemBag.GetItemCount(oCostCfg.m_oItem.m_dwItemID) < oCostCfg.m_oItem.m_wItemDelta * dwTimes)
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }

            // The gold cost is multiplied by the refine count before the cast to ulong.
            if (m_poCore.Account.GetGold() < (ulong)(oCostCfg.m_nGold * dwTimes))
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }

            // Here the cast applies to the per-refine yuanbao before the multiply, so the product
            // is computed in ulong.
            if (m_poCore.Account.GetYuanBao() < (ulong)oCostCfg.m_dwYuanbao * dwTimes)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Repeats the hole validation and tier selection of CanNeidanHoleRefineForNotice, without
        /// the feature, pending-change or max checks. Returns the tier's item with its count
        /// multiplied by dwTimes, or an empty list on any failed lookup.
        /// </summary>
        public List<KeyValuePair<uint, uint>> GetHoleRefineItems(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes)
        {
            List<KeyValuePair<uint, uint>> oRetList = new List<KeyValuePair<uint, uint>>();

            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return oRetList;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return oRetList;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 检查穴位信息
            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return oRetList;
            }
            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];

            if (!oNDHoleData.m_bOpen)
            {
                return oRetList;
            }

            // 检查洗炼次数
            if (dwTimes <= 0)
            {
                return oRetList;
            }

            // 计算属性总值
            int dwAttrSum = 0;
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttr)
            {
                dwAttrSum += kv.Value;
            }

            NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if (oHoleCfg == null)
            {
                return oRetList;
            }

            // 洗炼消耗
            NeidanRefineCostCfgs oCostCfgs = m_poCore.TableMgr.NeidanRefineCostTable.GetNeidanRefineCostCfgs(oHoleCfg.m_dwRefineCostID);
            if (oCostCfgs == null)
            {
                return oRetList;
            }

            SortedDictionary<int, NeidanRefineCostCfg> oAttrCostCfg = oCostCfgs.m_oAttrCost;
            if (oAttrCostCfg.Count <= 0)
            {
                return oRetList;
            }

            // 当前属性处于的等级
            var kvs = oAttrCostCfg.First();
            NeidanRefineCostCfg oCostCfg = kvs.Value;
            foreach (var v in oAttrCostCfg)
            {
                if (v.Key > dwAttrSum)
                {
                    break;
                }
                oCostCfg = v.Value;
            }

            oRetList.Add(new KeyValuePair<uint, uint>(oCostCfg.m_oItem.m_dwItemID, oCostCfg.m_oItem.m_wItemDelta * dwTimes));

            return oRetList;
        }

        /// <summary>
        /// Gold for dwTimes refines at the tier the current attribute sum falls in. Returns 0 on a
        /// bad id, a locked hole, zero times or a missing table row.
        /// </summary>
        public uint GetHoleRefineGold(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 0;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 检查穴位信息
            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return 0;
            }
            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];

            if (!oNDHoleData.m_bOpen)
            {
                return 0;
            }

            // 检查洗炼次数
            if (dwTimes <= 0)
            {
                return 0;
            }

            // 计算属性总值
            int dwAttrSum = 0;
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttr)
            {
                dwAttrSum += kv.Value;
            }

            NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if (oHoleCfg == null)
            {
                return 0;
            }

            // 洗炼消耗
            NeidanRefineCostCfgs oCostCfgs = m_poCore.TableMgr.NeidanRefineCostTable.GetNeidanRefineCostCfgs(oHoleCfg.m_dwRefineCostID);
            if (oCostCfgs == null)
            {
                return 0;
            }

            SortedDictionary<int, NeidanRefineCostCfg> oAttrCostCfg = oCostCfgs.m_oAttrCost;
            if (oAttrCostCfg.Count <= 0)
            {
                return 0;
            }

            // 当前属性处于的等级
            var kvs = oAttrCostCfg.First();
            NeidanRefineCostCfg oCostCfg = kvs.Value;
            foreach (var v in oAttrCostCfg)
            {
                if (v.Key > dwAttrSum)
                {
                    break;
                }
                oCostCfg = v.Value;
            }

            return (uint)oCostCfg.m_nGold * dwTimes;
        }

        /// <summary>
        /// Yuanbao for dwTimes refines, using the same tier walk as the other refine cost getters.
        /// Returns 0 on any failed check.
        /// </summary>
        public uint GetHoleRefineYuanbao(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 0;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 检查穴位信息
            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return 0;
            }
            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];

            if (!oNDHoleData.m_bOpen)
            {
                return 0;
            }

            // 检查洗炼次数
            if (dwTimes <= 0)
            {
                return 0;
            }

            // 计算属性总值
            int dwAttrSum = 0;
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttr)
            {
                dwAttrSum += kv.Value;
            }

            NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if (oHoleCfg == null)
            {
                return 0;
            }

            // 洗炼消耗
            NeidanRefineCostCfgs oCostCfgs = m_poCore.TableMgr.NeidanRefineCostTable.GetNeidanRefineCostCfgs(oHoleCfg.m_dwRefineCostID);
            if (oCostCfgs == null)
            {
                return 0;
            }

            SortedDictionary<int, NeidanRefineCostCfg> oAttrCostCfg = oCostCfgs.m_oAttrCost;
            if (oAttrCostCfg.Count <= 0)
            {
                return 0;
            }

            // 当前属性处于的等级
            var kvs = oAttrCostCfg.First();
            NeidanRefineCostCfg oCostCfg = kvs.Value;
            foreach (var v in oAttrCostCfg)
            {
                if (v.Key > dwAttrSum)
                {
                    break;
                }
                oCostCfg = v.Value;
            }

            return oCostCfg.m_dwYuanbao * dwTimes;
        }

        /// <summary>
        /// Refine level of the tier the hole's attribute sum falls in, chosen the same way as the
        /// refine cost; no refine count is involved. Returns 0 on any failed lookup.
        /// </summary>
        public uint GetHoleRefineLevel(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 0;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 0;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            // 检查穴位信息
            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return 0;
            }
            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];

            if (!oNDHoleData.m_bOpen)
            {
                return 0;
            }

            // 计算属性总值
            int dwAttrSum = 0;
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttr)
            {
                dwAttrSum += kv.Value;
            }

            NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if (oHoleCfg == null)
            {
                return 0;
            }

            // 洗炼消耗
            NeidanRefineCostCfgs oCostCfgs = m_poCore.TableMgr.NeidanRefineCostTable.GetNeidanRefineCostCfgs(oHoleCfg.m_dwRefineCostID);
            if (oCostCfgs == null)
            {
                return 0;
            }

            SortedDictionary<int, NeidanRefineCostCfg> oAttrCostCfg = oCostCfgs.m_oAttrCost;
            if (oAttrCostCfg.Count <= 0)
            {
                return 0;
            }

            // 当前属性处于的等级
            var kvs = oAttrCostCfg.First();
            NeidanRefineCostCfg oCostCfg = kvs.Value;
            foreach (var v in oAttrCostCfg)
            {
                if (v.Key > dwAttrSum)
                {
                    break;
                }
                oCostCfg = v.Value;
            }

            return oCostCfg.m_dwRefineLevel;
        }

        /// <summary>
        /// Returns the hole's stored attribute map itself rather than a copy, so edits by the
        /// caller change the cached data. An unknown neidan yields a new empty map.
        /// </summary>
        public SortedDictionary<EAttribute, int> GetHoleRefineAttr(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }


            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];
            if (oNDVeinData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }


            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];
            if (oNDHoleData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }

            return oNDHoleData.m_oAttr;
        }

        /// <summary>
        /// Pending refine results for a hole, as set by OnHoleRefine and waiting for HoleChange.
        /// The stored map is returned directly.
        /// </summary>
        public SortedDictionary<EAttribute, int> GetHoleRefineAttrChange(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }


            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];
            if (oNDVeinData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }


            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];
            if (oNDHoleData == null)
            {
                return new SortedDictionary<EAttribute, int>();
            }

            return oNDHoleData.m_oAttrChange;
        }

        /// <summary>
        /// Requests dwTimes refines of one hole. The rolled result arrives in OnHoleRefine and
        /// stays pending until HoleChange keeps or discards it.
        /// </summary>
        public void HoleRefine(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, uint dwTimes)
        {
            NeidanHoleRefineArg oArg = (NeidanHoleRefineArg)m_poCore.GetSendProtocolTemplate(1447u);
            oArg.m_dwNeidanID = dwNeidanID;
            oArg.m_dwVeinID = dwVeinID;
            oArg.m_dwHoleIndex = dwHoleIndex;
            oArg.m_dwTimes = dwTimes;
            
            m_poCore.CallRpc(1447u, oArg, false);
        }

        /// <summary>
        /// Replaces the hole's pending changes with the server's roll. Entries from an earlier roll
        /// are cleared first, so only this result's keys remain. Entries are copied one by one, so
        /// the caller's dictionary is not kept.
        /// </summary>
        public void OnHoleRefine(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, SortedDictionary<EAttribute, int> oAttrChange)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return;
            }


            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];
            if (oNDVeinData == null)
            {
                return;
            }


            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];
            if (oNDHoleData == null)
            {
                return;
            }

            oNDHoleData.m_oAttrChange.Clear();

            foreach (KeyValuePair<EAttribute, int> kv in oAttrChange)
            {
                oNDHoleData.m_oAttrChange.Add(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Asks the server to keep (bSave true) or discard the pending refine result for a hole.
        /// OnHoleChange applies the same decision locally.
        /// </summary>
        public void HoleChange(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, bool bSave)
        {
            NeidanHoleChangeArg oArg = (NeidanHoleChangeArg)m_poCore.GetSendProtocolTemplate(1134u);
            oArg.m_dwNeidanID = dwNeidanID;
            oArg.m_dwVeinID = dwVeinID;
            oArg.m_dwHoleIndex = dwHoleIndex;
            oArg.m_bSave = bSave;
            
            m_poCore.CallRpc(1134u, oArg, false);
        }

        /// <summary>
        /// With bSave, each pending delta is added to the hole's attribute, creating the attribute
        /// when absent; an attribute of 50 with a change of -8 becomes 42. In both cases every
        /// pending entry is set to 0 rather than removed, and the refine check treats zeros as no
        /// pending change.
        /// </summary>
        public void OnHoleChange(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex, bool bSave)
        {
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return;
            }


            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];
            if (oNDVeinData == null)
            {
                return;
            }


            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];
            if (oNDHoleData == null)
            {
                return;
            }

            // ToList takes a snapshot because the loop writes to m_oAttrChange, which would
            // otherwise break the running enumerator.
            foreach (KeyValuePair<EAttribute, int> kv in oNDHoleData.m_oAttrChange.ToList())
            {
                if (bSave)
                {
                    // 保存原来的属性
                    if (oNDHoleData.m_oAttr.ContainsKey(kv.Key))
                    {
                        oNDHoleData.m_oAttr[kv.Key] = oNDHoleData.m_oAttr[kv.Key] + kv.Value;
                    }
                    else
                    {
                        oNDHoleData.m_oAttr.Add(kv.Key, kv.Value);
                    }                 
                }

                // 清除变化属性
                oNDHoleData.m_oAttrChange[kv.Key] = 0;
            }
        }

        /// <summary>
        /// Percentage progress of a vein's holes toward their attribute caps. For each attribute,
        /// caps from every hole's config (per-level cap times neidan level) and current values from
        /// every hole, open or not, are summed. The function adds sum * 100 / cap for each capped
        /// attribute and divides the total by the number of capped attributes. For example, caps of
        /// 200 and 100 with sums of 100 and 100 give (50 + 100) / 2 = 75.
        /// </summary>
        public uint GetVeinPerc(uint dwNeidanID, uint dwVeinID)
        {
            uint dwRetPerc = 0;

            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return dwRetPerc;
            }
            
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return dwRetPerc;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return dwRetPerc;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            if(oNDVeinData == null)
            {
                return dwRetPerc;
            }

            // 计算属性
            SortedDictionary<EAttribute, uint> oHoleAttrSum = new SortedDictionary<EAttribute, uint>();

            // 属性最大值
            SortedDictionary<EAttribute, uint> oAttrMaxValue = new SortedDictionary<EAttribute, uint>();
            
            // i tracks the 1-based hole index used in the config key. A missing config for any
            // hole makes the whole vein report 0.
            uint i = 1;
            foreach (NDHoleData oHole in oNDVeinData.m_oHole)
            {
                NeidanHoleCfg oHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + i);
                if(oHoleCfg == null)
                {
                    return dwRetPerc;
                }

                SortedDictionary<EAttribute, uint> oAttrMaxOnce = oHoleCfg.m_oAttrMaxOnce;
                foreach(KeyValuePair<EAttribute, uint> kv in oAttrMaxOnce)
                {
                    if (oAttrMaxValue.ContainsKey(kv.Key))
                    {
                        oAttrMaxValue[kv.Key] = oAttrMaxValue[kv.Key] + kv.Value * oNeidanData.m_dwLevel;
                    }
                    else
                    {
                        oAttrMaxValue.Add(kv.Key, kv.Value * oNeidanData.m_dwLevel);
                    }
                }

                foreach (KeyValuePair<EAttribute, int> kv in oHole.m_oAttr)
                {
                    if (oHoleAttrSum.ContainsKey(kv.Key))
                    {
                        oHoleAttrSum[kv.Key] = oHoleAttrSum[kv.Key] + (uint)kv.Value;
                    }
                    else
                    {
                        oHoleAttrSum.Add(kv.Key, (uint)kv.Value);
                    }
                }

                ++i;
            }

            // When no hole lists a capped attribute there is nothing to divide by, so 0 is
            // returned.
            if (oAttrMaxValue.Count == 0)
            {
                return dwRetPerc;
            }

            foreach(KeyValuePair<EAttribute, uint> kv in oAttrMaxValue)
            {
                // An attribute with a cap but no values on any hole contributes 0 yet still counts
                // in the divisor. Each term truncates before the final division.
                if (oHoleAttrSum.ContainsKey(kv.Key))
                {
                    dwRetPerc += oHoleAttrSum[kv.Key] * 100 / kv.Value;
                }
            }
            dwRetPerc /= (uint)oAttrMaxValue.Count;
            
            return dwRetPerc;
        }

        /// <summary>
        /// Attribute level of a hole. For each capped attribute the level is value / per-level cap
        /// + 1, and the hole's level is the lowest of these. With caps 40 and 30 and values 90 and
        /// 50, the levels are 3 and 2, so 2 is returned. Every failure path returns 1 rather than
        /// 0.
        /// </summary>
        public uint GetHoleAttrLevel(uint dwNeidanID, uint dwVeinID, uint dwHoleIndex)
        {
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return 1;
            }
            
            NeidanData oNeidanData = _GetNeidanData(dwNeidanID);
            if (oNeidanData == null)
            {
                return 1;
            }

            if (dwVeinID <= 0 || dwVeinID > oNeidanData.m_oVein.Count)
            {
                return 1;
            }
            NDVeinData oNDVeinData = oNeidanData.m_oVein[(int)dwVeinID - 1];

            if (oNDVeinData == null)
            {
                return 1;
            }

            if (dwHoleIndex <= 0 || dwHoleIndex > oNDVeinData.m_oHole.Count)
            {
                return 1;
            }

            NDHoleData oNDHoleData = oNDVeinData.m_oHole[(int)dwHoleIndex - 1];
            if (oNDHoleData == null || !oNDHoleData.m_bOpen)
            {
                return 1;
            }

            // 本命悬丹当前等级cfg
            NeidanHoleCfg oNeidanHoleCfg = m_poCore.TableMgr.NeidanHoleTable.GetNeidanHoleCfg(dwVeinID * 100 + dwHoleIndex);
            if(oNeidanHoleCfg == null)
            {
                return 1;
            }
            
            SortedDictionary<EAttribute, uint> oAttrMaxValue = oNeidanHoleCfg.m_oAttrMaxOnce;
            
            uint dwCurrentHoleAttrLevel = 0;
            foreach (KeyValuePair<EAttribute, uint> kv in oAttrMaxValue)
            {
                uint dwHoleAttrLevel = 0;
                // An attribute absent from the hole is treated as 0, giving level 1.
                if (oNDHoleData.m_oAttr.ContainsKey(kv.Key))
                {
                    dwHoleAttrLevel = (uint)oNDHoleData.m_oAttr[kv.Key] / kv.Value;
                }
                ++dwHoleAttrLevel;

                // 0 means no attribute has been seen yet. Each level is at least 1 after the
                // increment, so the first attribute always sets it and later ones can only lower
                // it.
                if (dwCurrentHoleAttrLevel == 0)
                {
                    dwCurrentHoleAttrLevel = dwHoleAttrLevel;
                } 
                else if (dwCurrentHoleAttrLevel > dwHoleAttrLevel)
                {
                    dwCurrentHoleAttrLevel = dwHoleAttrLevel;
                }
            }

            // Reached only when the hole config lists no capped attributes.
            if (dwCurrentHoleAttrLevel == 0)
            {
                dwCurrentHoleAttrLevel = 1;
            }
            return dwCurrentHoleAttrLevel;
        }

        /// <summary>
        /// Hands out the gain from the last OnVeinUp once. A non-empty map is returned and the
        /// field is swapped for a new empty map, so a second call returns an empty map. The
        /// returned object is the one OnVeinUp filled, and later vein-ups no longer touch it.
        /// </summary>
        public SortedDictionary<EAttribute, uint> GetLastVeinUpAttr()
        {
            SortedDictionary<EAttribute, uint> ret = m_oVeinDiffAttr;
            if (ret.Count == 0)
            {
                return ret;
            }

            m_oVeinDiffAttr = new SortedDictionary<EAttribute, uint>();

            return ret;
        }

        /// <summary>
        /// Gets the neidan attribute totals by asking m_poCore.CallPrivateMethod to run a method
        /// named GetNeidanAttr on the account's HeroDevelop object, with the account summary and an
        /// output dictionary as arguments. The dictionary is read afterwards and copied into a
        /// SortedDictionary, so results come back ordered by attribute.
        /// </summary>
        public SortedDictionary<EAttribute, uint> GetNeidanAttr()
        {
            Dictionary<EAttribute, uint> oNeidanAttr = new Dictionary<EAttribute, uint>();
            AccountSummary oSummary = m_poCore.Account.AccountInfo.m_oAccountSummary;
            m_poCore.CallPrivateMethod(m_poCore.Account.HeroDevelop, "GetNeidanAttr", null, oSummary, oNeidanAttr);

            SortedDictionary<EAttribute, uint> oRetNeidanAttr = new SortedDictionary<EAttribute, uint>();
            foreach (KeyValuePair<EAttribute, uint> kv in oNeidanAttr)
            {
                oRetNeidanAttr.Add(kv.Key, kv.Value);
            }

            return oRetNeidanAttr;
        }

        /// <summary>
        /// Returns the account summary's store list itself, where index i holds neidan id i + 1.
        /// </summary>
        public List<NeidanData> GetAllNeiDanData()
        {
            return m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore;
        }

        /// <summary>
        /// Public access to the id lookup; returns null for 0 or for ids beyond the store.
        /// </summary>
        public NeidanData GetNeiDanData(uint dwNeidanID)
        {
            return _GetNeidanData(dwNeidanID);
        }

        /// <summary>
        /// Maps a 1-based neidan id to its store slot, so id 1 is index 0. Both 0 and ids past the
        /// store count return null instead of indexing the list.
        /// </summary>
        private NeidanData _GetNeidanData(uint dwNeidanID)
        {
            if(dwNeidanID == 0)
            {
                return null;
            }

            if (dwNeidanID <= m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore.Count)
            {
                return m_poCore.Account.AccountInfo.m_oAccountSummary.m_oNeidanStore[(int)dwNeidanID - 1];
            }

            return null;
        }
    }
}
