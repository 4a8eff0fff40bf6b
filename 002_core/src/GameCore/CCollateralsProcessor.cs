/*
 * Tracks each hero's collaterals progress: a tier index plus the cost spent in that tier, stored
 * in HeroInfo.m_oCollateralsInfo. It checks upgrade and exchange requests before sending them as
 * RPCs, and it computes the attribute bonuses the progress grants. Config is always reached the
 * same way: the hero's template ID gives a RoleTableMgr role, its CollateralsRoleID gives a
 * NewCollateralsCfg, and that config's m_oDataCfgMap holds per-tier data keyed by index.
 * _InitCollateralsInfo and _CheckNextCollaterals change the shared hero state, and only
 * CanDoCollateralsUp and GetCurrentCollateralsIndex run them. The other getters read the stored
 * values as they are. Attribute totals give finished tiers their full value, pro-rate the current
 * tier by cost, and reach callers either through a callback or as a list with the additional
 * attributes renamed.
 */
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// Keeps no progress data of its own; all progress lives on HeroInfo objects from the account,
    /// and every tier value comes from the core's config tables.
    /// </summary>
    public class CCollateralsProcessor
    {
        /// <summary>
        /// AddCollateralsRelatedAttr calls this once per attribute entry and may pass the same
        /// attribute more than once (node part, then award part), so the receiver must add up the
        /// values rather than overwrite them.
        /// </summary>
        public delegate void AddFunc(EAttribute eAttr, uint dwValue);

        /// <summary>
        /// Both references are stored without null checks, and almost every method dereferences
        /// them.
        /// </summary>
        public CCollateralsProcessor(CAccount account, CCore core)
        {
            m_poCore = core;
            m_poAccount = account;
        }

        #region 私有方法

        /// <summary>
        /// 初始化英雄经脉信息
        /// </summary>
        private void _InitCollateralsInfo(HeroInfo roHeroInfo)
        {
            // An index of zero means progress was never started, so the hero is put into tier 1
            // with no spending; a hero already at index 1 or above is left as is, costs included.
            if (roHeroInfo.m_oCollateralsInfo.m_dwIndex <= 0)
            {
                roHeroInfo.m_oCollateralsInfo.m_dwIndex = 1;      // 初始化成一级
                roHeroInfo.m_oCollateralsInfo.m_dwCurrentCost = 0;      // 当前花费经脉气数为0
                roHeroInfo.m_oCollateralsInfo.m_dwTotalCost = 0;        // 总共花费经脉气数为0
            }
        }
        /// <summary>
        /// Returns null if either the role row or its collaterals config is missing, so callers
        /// need only one null check.
        /// </summary>
        private NewCollateralsCfg _GetCollateralsCfg(uint dwTemplateID)
        {
            RoleItem poRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (poRoleItem == null)
            {
                return null;
            }

            NewCollateralsCfg poCfg = m_poCore.NewCollateralsTableMgr.GetNewCollateralsCfg(poRoleItem.CollateralsRoleID);
            if (poCfg == null)
            {
                return null;
            }

            return poCfg;
        }

        /// <summary>
        /// Tier keys are the same index values stored on the hero, which _InitCollateralsInfo
        /// starts at 1; a missing role, config or key all return null.
        /// </summary>
        private NewCollateralsDataCfg _GetCollateralsDataCfgByIndex(uint dwTemplateID, uint dwIndex)
        {
            NewCollateralsCfg poSpriteCfg = _GetCollateralsCfg(dwTemplateID);
            if (poSpriteCfg == null)
            {
                return null;
            }
            NewCollateralsDataCfg poDataCfg;
            if (!poSpriteCfg.m_oDataCfgMap.TryGetValue(dwIndex, out poDataCfg))
            {
                return null;
            }
            
            return poDataCfg;
        }

        /// <summary>
        /// Uses the stored index without calling _InitCollateralsInfo, so for a hero still at index
        /// 0 it looks up key 0.
        /// </summary>
        private NewCollateralsDataCfg _GetCurrentCollateralsDataCfg(uint dwTemplateID)
        {
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return null;
            }
            return _GetCollateralsDataCfgByIndex(dwTemplateID, poHeroInfo.m_oCollateralsInfo.m_dwIndex);
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 是否可以经脉升级
        /// </summary>
        public ECliRetCode CanDoCollateralsUp(uint dwTemplateID)
        {
            // A missing global row is reported as a config error before the hero is looked up; the
            // row supplies the currency item ID checked below.
            GlobalCfg poGlobalCfg = m_poCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (poGlobalCfg == null)
            {
                return ECliRetCode.ECRC_COLLATERALS_CONFIG_NOT_EXIST;
            }

            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }

            // Order matters: init makes the index at least 1, the auto-advance may then move to
            // the next tier and zero the current cost, and only after that is the tier config
            // read. The later checks therefore judge the advanced tier, and these changes stay on
            // the hero even when an error is returned.
            _InitCollateralsInfo(poHeroInfo);
            _CheckNextCollaterals(poHeroInfo);
            NewCollateralsDataCfg poDataCfg = _GetCurrentCollateralsDataCfg(dwTemplateID);
            if (poDataCfg == null)
            {
                return ECliRetCode.ECRC_COLLATERALS_CONFIG_NOT_EXIST;
            }

            // The hero's level must reach the level the current tier requires.
            if (poHeroInfo.m_wLevel < poDataCfg.m_dwHeroLevel)
            {
                return ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH;
            }

            // A filled tier that could not auto-advance (no next tier, or the hero's level is too
            // low for it) ends here; e.g. cost 30 of total 30 returns cannot-up.
            if (poHeroInfo.m_oCollateralsInfo.m_dwCurrentCost >= poDataCfg.m_dwTotalCost)
            {
                return ECliRetCode.ECRC_COLLATERALS_CANNOT_UP;
            }

            // A tier whose per-step cost is zero is treated as not upgradable; otherwise the bag
            // must hold at least one step's cost, e.g. 5 held against a cost of 10 fails.
            uint dwCount = m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_CURRENCY, poGlobalCfg.m_dwCollateralsItemID);
            uint dwNeedCount = poDataCfg.m_dwCost;
            if (dwNeedCount <= 0 || dwCount < dwNeedCount)
            {
                return ECliRetCode.ECRC_COLLATERALS_ITEM_NOT_ENOUGH;
            }

            // 判断经脉是否已经开满
            if (!_IsMeridianFull(dwTemplateID, poHeroInfo.m_oCollateralsInfo.m_dwIndex))
            {
                // _IsMeridianFull is false while the current tier index is not below the opened
                // level that HeroDevelop reports.
                return ECliRetCode.ECRC_COLLATERALS_CURRENT_MERIDIAN_NOT_FULL;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// 执行经脉升级
        /// </summary>
        /// <param name="dwRoleID"></param>
        public ECliRetCode DoCollateralsUp(uint dwRoleID)
        {
            // The argument is passed on as the template ID. Success means only that the checks
            // passed and the request was sent; the hero data changes only through whatever handles
            // the reply.
            ECliRetCode eRetCode = CanDoCollateralsUp(dwRoleID);
            if (eRetCode != ECliRetCode.ECRC_SUCCESS)
            {
                return eRetCode;
            }

            // The template is fetched with the same protocol ID that is passed to CallRpc, and it
            // is cast straight to the upgrade argument type.
            CollateralsUpArg oArg = (CollateralsUpArg)m_poCore.GetSendProtocolTemplate(1512u);
            oArg.m_dwRoleID = dwRoleID;
            m_poCore.CallRpc(1512u, oArg, false);

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// 经脉兑换
        /// </summary>
        private ECliRetCode _CanDoCollateralsExchange(uint dwExchangeCount)
        {
            // A request for zero exchanges is rejected before any config is read.
            if (dwExchangeCount <= 0)
            {
                return ECliRetCode.ECRC_FAIL;
            }

            GlobalCfg poGlobalCfg = m_poCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (poGlobalCfg == null)
            {
                return ECliRetCode.ECRC_COLLATERALS_CONFIG_NOT_EXIST;
            }

            uint dwCount = m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_MERIDIAN_AIR, 1100);
            // The required amount grows linearly: a per-exchange count of 10 with dwExchangeCount
            // 3 needs 30 units of the fixed item in ITEMTYPE_MERIDIAN_AIR.
            uint dwNeedCount = poGlobalCfg.m_dwCollateralsItemExchangeCount * dwExchangeCount;
            if (dwCount < dwNeedCount)
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// 执行经脉兑换
        /// </summary>
        public ECliRetCode DoCollateralsExchange(uint dwExchangeCount)
        {
            // Same pattern as the upgrade: validate locally, then send the exchange request
            // without waiting for the result.
            ECliRetCode eRetCode = _CanDoCollateralsExchange(dwExchangeCount);
            if (eRetCode != ECliRetCode.ECRC_SUCCESS)
            {
                return eRetCode;
            }

            CollateralsExChangeItemArg oArg = (CollateralsExChangeItemArg)m_poCore.GetSendProtocolTemplate(1513u);
            oArg.m_dwItemCount = dwExchangeCount;
            m_poCore.CallRpc(1513u, oArg, false);

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// 经脉是否能被提升
        /// </summary>
        public bool CanCollateralasForNotice(uint dwTemplateID)
        {
            // Runs the full upgrade check, so asking only for a notice flag can still normalize or
            // auto-advance the hero's stored progress.
            ECliRetCode eRetCode = CanDoCollateralsUp(dwTemplateID);
            if (eRetCode == ECliRetCode.ECRC_SUCCESS)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取所有的属性
        /// </summary>
        public void AddCollateralsRelatedAttr(HeroInfo oHeroInfo, AddFunc fAddFunc)
        {
            // Null input gives no callbacks rather than an error, and so do a missing role or
            // config below.
            if (fAddFunc == null || oHeroInfo == null)
            {
                return;
            }
            RoleItem roleItem = m_poCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
            if (roleItem == null)
            {
                return;
            }
            NewCollateralsCfg poCfg = m_poCore.NewCollateralsTableMgr.GetNewCollateralsCfg(roleItem.CollateralsRoleID);
            if (poCfg == null)
            {
                return;
            }

            // The loop stops at the first entry in enumeration order whose key is above the hero's
            // index; entries after that point are not visited.
            foreach (KeyValuePair<uint, NewCollateralsDataCfg> kvp in poCfg.m_oDataCfgMap)
            {
                uint collateralsIndex = kvp.Key;        // 经脉层级
                NewCollateralsDataCfg poDataCfg = kvp.Value;

                bool isAdd = false;     // 是否要加经脉奖励
                uint collateralsCount = 0;
                // temp is the number of steps in a tier, e.g. total 30 at a cost of 10 gives 3;
                // the division needs a nonzero m_dwCost.
                uint temp = poDataCfg.m_dwTotalCost / poDataCfg.m_dwCost;

                // 达成升级条件为小于当前经脉升级下标则代表不是升级中经脉
                if (collateralsIndex < oHeroInfo.m_oCollateralsInfo.m_dwIndex)
                {
                    collateralsCount = temp;        // 已经达成 则为最大值
                    isAdd = true;   // 加上结点奖励
                }
                else if (collateralsIndex == oHeroInfo.m_oCollateralsInfo.m_dwIndex)
                {
                    // For the tier in progress, integer division counts only whole steps: a
                    // current cost of 25 at a cost of 10 counts 2.
                    collateralsCount = oHeroInfo.m_oCollateralsInfo.m_dwCurrentCost / poDataCfg.m_dwCost;       // 升级中经脉
                }
                else
                {
                    // 未升级 则属性不计算
                    break;
                }

                foreach (KeyValuePair<EAttribute, uint> item in poDataCfg.m_oAttributeDict)
                {
                    // The attribute is pro-rated by the steps done; multiplying before dividing
                    // keeps precision, e.g. 90 * 2 / 3 = 60, and any remainder is cut off.
                    fAddFunc(item.Key, item.Value * collateralsCount / temp);
                }
                // Award attributes are added only for tiers below the current index; the current
                // tier gets none here, even when its cost is full.
                if (isAdd)
                {
                    foreach (KeyValuePair<EAttribute, uint> item in poDataCfg.m_oAwardAttributeDict)
                    {
                        fAddFunc(item.Key, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// bIsAward chooses award attributes instead of node attributes, and bIsMax counts the
        /// current tier as complete; indices above the hero's index add nothing.
        /// </summary>
        private void _AddCollateralsRelatedAttrByIndex(Dictionary<EAttribute, uint> oAttrDict, HeroInfo oHeroInfo, uint dwIndex, bool bIsAward, bool bIsMax = false)
        {
            if (dwIndex > oHeroInfo.m_oCollateralsInfo.m_dwIndex)
            {
                return;
            }

            NewCollateralsDataCfg poDataCfg = _GetCollateralsDataCfgByIndex(oHeroInfo.m_dwTemplateID, dwIndex);
            if (poDataCfg == null)
            {
                return;
            }

            uint collateralsCount = 0;      // 计算后的拥有的个数
            uint temp = poDataCfg.m_dwTotalCost / poDataCfg.m_dwCost;       // 这一层级的最大值
            // Tiers already passed, and any tier when bIsMax is set, use the full step count, so
            // their node attributes come out at full value.
            if (dwIndex < oHeroInfo.m_oCollateralsInfo.m_dwIndex || bIsMax)
            {
                collateralsCount = temp;        // 已经达成 则为最大值
            }
            else
            {
                collateralsCount = oHeroInfo.m_oCollateralsInfo.m_dwCurrentCost / poDataCfg.m_dwCost;       // 经脉升级中

                // 未升级 则属性不计算
                if (oHeroInfo.m_oCollateralsInfo.m_dwCurrentCost < poDataCfg.m_dwTotalCost)
                {
                    // For the current tier, the award is held back until its cost reaches the
                    // total, while node attributes are still pro-rated; bIsMax skips this check.
                    if (bIsAward)       // 未达成就跳过金手指计算
                    {
                        return;
                    }
                }
            }

            if (!bIsAward)      // 计算结点
            {
                foreach (KeyValuePair<EAttribute, uint> item in poDataCfg.m_oAttributeDict)
                {
                    _AddAttrDict(oAttrDict, item.Key, item.Value * collateralsCount / temp);
                }
            }
            else           // 计算金手指
            {
                foreach (KeyValuePair<EAttribute, uint> item in poDataCfg.m_oAwardAttributeDict)
                {
                    _AddAttrDict(oAttrDict, item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Values for an attribute already present are added to the existing entry, so several
        /// tiers can add up to one total.
        /// </summary>
        private void _AddAttrDict(Dictionary<EAttribute, uint> oAttrDict, EAttribute type, uint value)
        {
            if (oAttrDict.ContainsKey(type))
            {
                oAttrDict[type] += value;
                return;
            }

            oAttrDict.Add(type, value);
        }

        /// <summary>
        /// Returns null for an unknown hero, but GetCollateralsAttrByIndex returns an empty list
        /// for one, so callers have to handle both.
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCurrentCollateralsAttr(uint dwTemplateID)
        {
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return null;
            }
            return GetCollateralsAttrByIndex(dwTemplateID, poHeroInfo.m_oCollateralsInfo.m_dwIndex);
        }

        /// <summary>
        /// Counts the current tier as complete; with bIsAward true it returns that tier's award
        /// attributes instead of its node attributes.
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCurrentCollateralsMaxAttr(uint dwTemplateID, bool bIsAward = false)
        {
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return null;
            }
            return GetCollateralsAttrByIndex(dwTemplateID, poHeroInfo.m_oCollateralsInfo.m_dwIndex, bIsAward, true);
        }

        public List<KeyValuePair<EAttribute, uint>> GetCollateralsTotalAttr(uint dwTemplateID)
        {
            List<KeyValuePair<EAttribute, uint>> oList = new List<KeyValuePair<EAttribute, uint>>();
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return oList;
            }

            Dictionary<EAttribute, uint> oDict = new Dictionary<EAttribute, uint>();
            // Adds node and award attributes for every tier from 1 up to the stored index; a
            // stored index of 0 skips the loop and gives an empty list. Unlike
            // AddCollateralsRelatedAttr, this includes the current tier's award once its cost is
            // full.
            for (uint i = 1; i <= poHeroInfo.m_oCollateralsInfo.m_dwIndex; ++i)
            {
                _AddCollateralsRelatedAttrByIndex(oDict, poHeroInfo, i, false);
                _AddCollateralsRelatedAttrByIndex(oDict, poHeroInfo, i, true);
            }
            _ParseAttrDictToList(oDict, oList);

            return oList;
        }

        public List<KeyValuePair<EAttribute, uint>> GetCollateralsAttrByIndex(uint dwTemplateID, uint dwIndex, bool bIsAward = false, bool bIsMax = false)
        {
            List<KeyValuePair<EAttribute, uint>> oList = new List<KeyValuePair<EAttribute, uint>>();
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return oList;
            }

            Dictionary<EAttribute, uint> oDict = new Dictionary<EAttribute, uint>();
            _AddCollateralsRelatedAttrByIndex(oDict, poHeroInfo, dwIndex, bIsAward, bIsMax);
            _ParseAttrDictToList(oDict, oList);

            return oList;
        }

        /// <summary>
        /// Each additional attribute is renamed to its base attribute, but entries are not merged,
        /// so a base key and its additional key both produce list entries for the same attribute.
        /// </summary>
        private void _ParseAttrDictToList(Dictionary<EAttribute, uint> roAttrDict, List<KeyValuePair<EAttribute, uint>> roAttrltList)
        {
            foreach (KeyValuePair<EAttribute, uint> roAttr in roAttrDict)
            {
                EAttribute eAttr = roAttr.Key;
                switch (eAttr)
                {
                    case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                        eAttr = EAttribute.ATTR_MAX_HP;
                        break;
                    case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                        eAttr = EAttribute.ATTR_MAGICAL_ATTACK;
                        break;
                    case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                        eAttr = EAttribute.ATTR_MAGICAL_DEFENCE;
                        break;
                    case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                        eAttr = EAttribute.ATTR_PHYSICS_ATTACK;
                        break;
                    case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                        eAttr = EAttribute.ATTR_PHYSICS_DEFENCE;
                        break;
                }
                roAttrltList.Add(new KeyValuePair<EAttribute, uint>(eAttr, roAttr.Value));
            }
        }

        /// <summary>
        /// 判断经脉是否开满
        /// </summary>
        /// <returns>true-开满 false-没开满</returns>
        private bool _IsMeridianFull(uint dwTemplateID, uint dwIndex)
        {
            // These starting values are always overwritten by the out parameters of
            // CalculateMeridianInfo.
            uint dwNow = 1;		      // 当前开启等级
            uint dwTotal = 1;	      // 总开启等级
            int iXOffset = 0;
            int iYOffset = 0;
            m_poAccount.HeroDevelop.CalculateMeridianInfo(dwTemplateID, out dwNow, out dwTotal, out iXOffset, out iYOffset);
            // Full only when the tier index is below the opened level, e.g. index 2 against an
            // opened level of 3 is full, and index 3 against 3 is not.
            if (dwIndex >= dwNow)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves forward at most one tier per call, and only if the current tier's cost is full,
        /// the next index exists in the map, and the hero's level meets the next tier's
        /// requirement. It resets the current cost but leaves m_dwTotalCost unchanged.
        /// </summary>
        private void _CheckNextCollaterals(HeroInfo poHeroInfo)
        {
            NewCollateralsCfg poCfg = _GetCollateralsCfg(poHeroInfo.m_dwTemplateID);
            if (poCfg == null)
            {
                return;
            }

            NewCollateralsDataCfg poDataCfg;
            if (!poCfg.m_oDataCfgMap.TryGetValue(poHeroInfo.m_oCollateralsInfo.m_dwIndex, out poDataCfg))
            {
                return;
            }

            // TryGetValue can succeed with a null value stored in the map, so both outcomes are
            // guarded.
            if (poDataCfg == null)
            {
                return;
            }

            if (poHeroInfo.m_oCollateralsInfo.m_dwCurrentCost >= poDataCfg.m_dwTotalCost)
            {
                uint nextIndex = poHeroInfo.m_oCollateralsInfo.m_dwIndex + 1;

                NewCollateralsDataCfg nexDatatCfg;
                if (!poCfg.m_oDataCfgMap.TryGetValue(nextIndex, out nexDatatCfg))
                {
                    return;
                }

                if (nexDatatCfg == null)
                {
                    return;
                }


                // 条件达到自动升级
                if (poHeroInfo.m_wLevel >= nexDatatCfg.m_dwHeroLevel)
                {
                    ++poHeroInfo.m_oCollateralsInfo.m_dwIndex;
                    poHeroInfo.m_oCollateralsInfo.m_dwCurrentCost = 0;
                }

            }
        }

        /// <summary>
        /// 当前经脉等级
        /// </summary>
        public uint GetCurrentCollateralsIndex(uint dwTemplateID)
        {
            // Unlike the plain getters, this normalizes the hero first, so its result can be one
            // higher than the stored value it read; 0 means the hero was not found.
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return 0;
            }

            _InitCollateralsInfo(poHeroInfo);
            _CheckNextCollaterals(poHeroInfo);

            return poHeroInfo.m_oCollateralsInfo.m_dwIndex;
        }

        /// <summary>
        /// 当前经脉最大等级
        /// </summary>
        public uint GetCurrentCollateralsMaxIndex(uint dwTemplateID)
        {
            // Gives the number of configured tiers; this equals the highest index only when the
            // keys run from 1 to N without gaps.
            NewCollateralsCfg poCfg = _GetCollateralsCfg(dwTemplateID);
            if (poCfg == null)
            {
                return 0;
            }
            return (uint)poCfg.m_oDataCfgMap.Count;
        }

        /// <summary>
        /// 当前经脉进度
        /// </summary>
        public uint GetCurrentCollateralsCount(uint dwTemplateID)
        {
            // Returns the stored spending without normalization, so it can still show a full tier
            // that the next index call would advance and reset.
            HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (poHeroInfo == null)
            {
                return 0;
            }
            return poHeroInfo.m_oCollateralsInfo.m_dwCurrentCost;
        }

        /// <summary>
        /// 上升一次经脉需要的过脉气数
        /// </summary>
        public uint GetCurrentCollaterlasPerCount(uint dwTemplateID)
        {
            // Per-step cost of the stored tier; 0 when the hero or config is missing, and it is
            // read without normalization.
            NewCollateralsDataCfg poDataCfg = _GetCurrentCollateralsDataCfg(dwTemplateID);
            if (poDataCfg == null)
            {
                return 0;
            }
            return poDataCfg.m_dwCost;
        }

        /// <summary>
        /// 升满当前经脉需要的最大经气数
        /// </summary>
        public uint GetCurrentCollaterlasTotalCount(uint dwTemplateID)
        {
            // Full cost of the stored tier; together with the per-step cost this gives the step
            // count the attribute code divides by.
            NewCollateralsDataCfg poDataCfg = _GetCurrentCollateralsDataCfg(dwTemplateID);
            if (poDataCfg == null)
            {
                return 0;
            }
            return poDataCfg.m_dwTotalCost;
        }

        /// <summary>
        /// Lookups by explicit index read the config only and ignore the hero's progress; a missing
        /// entry gives 0.
        /// </summary>
        public uint GetCollaterlasTotalCountByIndex(uint dwTemplateID, uint dwIndex)
        {
            NewCollateralsDataCfg poDataCfg = _GetCollateralsDataCfgByIndex(dwTemplateID, dwIndex);
            if (poDataCfg == null)
            {
                return 0;
            }
            return poDataCfg.m_dwTotalCost;
        }

        public string GetCollateralsName(uint dwTemplateID, uint dwIndex)
        {
            // A missing tier gives an empty string, so an absent name cannot be told apart from an
            // empty one.
            NewCollateralsDataCfg poDataCfg = _GetCollateralsDataCfgByIndex(dwTemplateID, dwIndex);
            if (poDataCfg == null)
            {
                return string.Empty;
            }
            return poDataCfg.m_strName;
        }

        public string GetCollateralsDescription(uint dwTemplateID, uint dwIndex)
        {
            // Same fallback as the name lookup: an empty string when the role, config or tier is
            // missing.
            NewCollateralsDataCfg poDataCfg = _GetCollateralsDataCfgByIndex(dwTemplateID, dwIndex);
            if (poDataCfg == null)
            {
                return string.Empty;
            }
            return poDataCfg.m_strDescription;
        }

        public uint GetCollateralsHeroLevel(uint dwTemplateID, uint dwIndex)
        {
            // This is the same level that CanDoCollateralsUp checks and that _CheckNextCollaterals
            // needs before auto-advancing.
            NewCollateralsDataCfg poDataCfg = _GetCollateralsDataCfgByIndex(dwTemplateID, dwIndex);
            if (poDataCfg == null)
            {
                return 0;
            }
            return poDataCfg.m_dwHeroLevel;
        }
        #endregion

        #region 成員变量

        /// <summary>
        /// Set once in the constructor; the core gives the config tables and RPC sending, and the
        /// account gives the heroes, the item bag and HeroDevelop.
        /// </summary>
        CCore m_poCore;
        CAccount m_poAccount;

        #endregion
    }
}
