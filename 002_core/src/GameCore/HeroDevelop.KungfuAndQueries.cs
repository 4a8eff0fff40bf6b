/*
 * Answers interface queries about a hero's kungfu slots, equipment, attributes, fighting grade,
 * evolution costs and unlocked skills, and sends learn, level-up and compound requests to the
 * server. Most kungfu queries take the same path: find the hero in the account, read its role
 * config, use m_wKungfuNumber to reach a kungfu grow config, then pick a list of kungfu IDs keyed
 * by the hero's kungfu level cast to EQuality, where slot n reads element n - 1. The results are
 * compared against the hero's equipped kungfu map and the item bag. GetHeroFightingGrade is the
 * only place here that fills the shared attrsRecordMap (through GetAttributeValues) and the
 * allHeroFightingGrade cache, so GetSingleAttrValue and GetHeroFightingGradeForU3D read values
 * from earlier grading calls. The request methods only build an argument object and return
 * CallRpc's result.
 */
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public partial class HeroDevelop
    {
        /// <summary>
        /// Returns one pair per kungfu slot, from KUNGFU_POS1 up to but not including
        /// KUNGFU_POS_END, in slot order. The key is the kungfu ID configured for that slot at the
        /// hero's current kungfu level. The value is true only when the hero's slot holds that
        /// exact ID, so an empty slot and a slot holding another ID both give false. Any missing
        /// config gives null rather than an empty list.
        /// </summary>
        public List<KeyValuePair<uint, bool>> GetKungfuState(HeroInfo oHeroInfo)
        {
            // 获取武学组配置
            RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (null == oRoleTableCfg)
                return null;

            KungfuGrowCfg oKungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(oRoleTableCfg.m_wKungfuNumber);
            if (null == oKungfuGrowCfg)
                return null;

            // The kungfu level is reused as an EQuality key. If no ID list exists for that level,
            // the method returns null here, so the indexer below never throws for a missing key.
            if (!oKungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)oHeroInfo.m_wKungfuLevel))
                return null;

            // 武学格子是从1开始的
            List<KeyValuePair<uint, bool>> KungfuStates = new List<KeyValuePair<uint, bool>>();
            for (ushort nGridIndex = (ushort)EKungfuPos.KUNGFU_POS1; nGridIndex < (ushort)EKungfuPos.KUNGFU_POS_END; nGridIndex++)
            {
                // Slots are numbered from 1 and the list from 0. For KUNGFU_POS1 this reads
                // element 0, so the list must have an entry for every slot.
                uint dwKungfuID = oKungfuGrowCfg.m_oKungfuIDMap[(EQuality)oHeroInfo.m_wKungfuLevel][nGridIndex - 1];

                // ContainsKey is checked first so the dictionary indexer is never used on an empty
                // slot.
                if (oHeroInfo.m_oKungfuInfo.ContainsKey((EKungfuPos)nGridIndex) && oHeroInfo.m_oKungfuInfo[(EKungfuPos)nGridIndex] == dwKungfuID)
                    KungfuStates.Add(new KeyValuePair<uint, bool>(dwKungfuID, true));
                else
                    KungfuStates.Add(new KeyValuePair<uint, bool>(dwKungfuID, false));
            }

            return KungfuStates;
        }

        /// <summary>
        /// 计算出每个位置是否有武学
        /// key:为第几个武学
        /// value:为 一个键值对 其中 的 key-- 武学Id，value-- 该武学的状态
        /// </summary>
        /// <param name="dwTemplateID"></param>
        /// <returns></returns>
        public List<KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>> ComputeKungfuGridState(uint dwTemplateID)
        {
            // sortedDictKungfu collects one entry per slot during the first loop. allKungfu is
            // filled from it by the ordering pass at the end and is what gets returned.
            List<KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>> sortedDictKungfu = new List<KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>>();
            // 用普通的list进行最后的排序
            List<KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>> allKungfu = new List<KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>>();

            // 得确保Hero在自己的队伍中
            HeroInfo hero = m_poAccount.GetSingleHero(dwTemplateID);
            // Only heroes the account owns are handled. An unowned hero, and each missing config
            // below, make the whole result null.
            if (null == hero)
                return null;

            // 找到英雄的配置表
            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(hero.m_dwTemplateID);
            if (null == roleTableCfg)
                return null;

            KungfuGrowCfg kungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(roleTableCfg.m_wKungfuNumber);
            if (null == kungfuGrowCfg)
                return null;

            // 确保配置中有该等级的武学
            if (!kungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)hero.m_wKungfuLevel))
                return null;

            // 首先确定武学是否被装备
            for (ushort nGridIndex = (ushort)EKungfuPos.KUNGFU_POS1; nGridIndex < (ushort)EKungfuPos.KUNGFU_POS_END; nGridIndex++)
            {
                // 当前等级该孔对应的武学
                uint dwKungfuID = kungfuGrowCfg.m_oKungfuIDMap[(EQuality)hero.m_wKungfuLevel][nGridIndex - 1];

                // 已经装备在该孔上了
                if (hero.m_oKungfuInfo.ContainsKey((EKungfuPos)nGridIndex) && hero.m_oKungfuInfo[(EKungfuPos)nGridIndex] == dwKungfuID)
                {
                    // If the configured kungfu is already in this slot, the state is HAS_EQUIP.
                    // The continue skips the kungfu config lookup and the bag and level checks for
                    // this slot.
                    sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_HAS_EQUIP)));
                    continue;
                }

                // 获取武学配置
                KungfuCfg kungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
                // A missing kungfu config for any unequipped slot discards the slots already built
                // and returns null.
                if (null == kungfuCfg)
                    return null;

                // 理论上，Hero的武学有两种情况，一种是有武学但是没有装备，另一种是没有武学,看配置表是否可以合成
                uint itemNum = m_poAccount.ItemBag.GetItemCount(dwKungfuID);
                // The hero owns the kungfu but has not equipped it. The hero's level against
                // m_wNeedLevel picks the state. For example, a level 20 hero with a need level of
                // 25 gets NO_EQUIP1, and at level 25 or more it gets NO_EQUIP.
                if (itemNum > 0)
                {
                    if (hero.m_wLevel < kungfuCfg.m_wNeedLevel)
                    {
                        sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_NO_EQUIP1)));
                    }
                    else
                    {
                        sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_NO_EQUIP)));
                    }
                }
                else
                {
                    // 这里由于武学都可以合成的，只要给与相应的数量
                    ECliRetCode eRetCanCompoundKungfuCode = CanCompoundKungfu(dwKungfuID);
                    // The kungfu is not owned. If CanCompoundKungfu succeeds, the level check
                    // picks CAN_COMPOUND1 (too low) or CAN_COMPOUND. Any other result, including
                    // too little gold or missing materials, marks the slot NO_KUNGFU.
                    if (ECliRetCode.ECRC_SUCCESS == eRetCanCompoundKungfuCode)
                    {
                        if (hero.m_wLevel < kungfuCfg.m_wNeedLevel)
                        {
                            sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_CAN_COMPOUND1)));
                        }
                        else
                        {
                            sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_CAN_COMPOUND)));
                        }
                    }
                    else
                    {
                        sortedDictKungfu.Add(new KeyValuePair<EKungfuPos, KeyValuePair<uint, EKungfuGridState>>((EKungfuPos)nGridIndex, new KeyValuePair<uint, EKungfuGridState>(dwKungfuID, EKungfuGridState.KUNGFU_GRID_NO_KUNGFU)));
                    }
                }                
            }

            // 将顺序按武学的下标递增存储
            for (int i = (int)EKungfuPos.KUNGFU_POS1; i < (int)EKungfuPos.KUNGFU_POS_END; i++)
            {
                // For each slot number i, this takes the entries whose position equals i. Each
                // slot was added once, so the result has one entry per slot in ascending slot
                // order.
                for (int j = 0; j < sortedDictKungfu.Count; j++)
                {
                    if (i == (int)sortedDictKungfu[j].Key)
                    {
                        allKungfu.Add(sortedDictKungfu[j]);
                    }
                }
            }
            return allKungfu;
        }

        // 武学是否可以合成
        public ECliRetCode CanCompoundKungfu(uint dwKungfuID)
        {
            // Checks run in a fixed order and the first failure is returned: the kungfu exists, it
            // has a recipe, the recipe lists match in length, every material is in the bag, and
            // then gold. Whether the kungfu item itself is already owned is not checked here.
            KungfuCfg oKungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
            if (null == oKungfuCfg)
                return ECliRetCode.ECRC_KUNGFU_NO_EXIST;

            // An empty material list means this kungfu cannot be compounded.
            if (0 == oKungfuCfg.m_oKungfuCompound.Count)
                return ECliRetCode.ECRC_KUNGFU_CANNOT_COMPOUND;

            // m_oKungfuCompound holds material item IDs and m_oKungfuCount holds the amount needed
            // at the same index. Lists of different lengths return ECRC_FAIL before any indexing.
            if (oKungfuCfg.m_oKungfuCompound.Count != oKungfuCfg.m_oKungfuCount.Count)
                return ECliRetCode.ECRC_FAIL;

            for (int nIndex = 0, nLen = (int)oKungfuCfg.m_oKungfuCompound.Count; nIndex < nLen; nIndex++)
            {
                // Example: materials [A, B] with counts [2, 1] and a bag holding A = 3 and B = 0.
                // A passes and B fails, so COMPOUND_NOT_ENOUGH is returned before gold is checked.
                if (m_poAccount.ItemBag.GetItemCount(oKungfuCfg.m_oKungfuCompound[nIndex]) < (uint)oKungfuCfg.m_oKungfuCount[nIndex])
                    return ECliRetCode.ECRC_KUNGFU_COMPOUND_NOT_ENOUGH;
            }

            // Gold is checked only after all materials pass. The configured cost is widened to
            // ulong to compare with GetGold.
            if (m_poAccount.GetGold() < (ulong)oKungfuCfg.m_nCost)
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;

            return ECliRetCode.ECRC_SUCCESS;
        }


        // 是否可以自动升级英雄封印等级
        public bool CanAutoUpgradeHero(uint dwTemplateId)
        {
            // The result depends only on whether the bag's exp-medicine item group holds at least
            // one entry. Count() here is the LINQ count over m_oItems.
            if (m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_EXP_MEDICINE).m_oItems.Count() == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the cached grade without recomputing it. TryGetValue leaves grade at 0 for a hero
        /// that has not been graded through GetHeroFightingGrade.
        /// </summary>
        public int GetHeroFightingGradeForU3D(uint dwTemplateID)
        {
            int grade = 0;
            allHeroFightingGrade.TryGetValue(dwTemplateID, out grade);
            return grade;
        }
        // 获取英雄战力
        public int GetHeroFightingGrade(uint dwTemplateID)
        {
            int dwFightingGrade = 0;

            // An unowned hero returns 0 and leaves attrsRecordMap and the grade cache unchanged.
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);

            if (null == oHeroInfo)
                return dwFightingGrade;

            dwFightingGrade = GetHeroFightingGrade(oHeroInfo);

            return dwFightingGrade;
        }
        /// <summary>
        /// Recomputes the hero's attributes into the shared attrsRecordMap, runs the
        /// CalcFightingGrade script with the hero as its only argument, and stores the result under
        /// the template ID. If GetAttributeValues returns false because the role is missing, the
        /// map keeps its earlier contents.
        /// </summary>
        public int GetHeroFightingGrade(HeroInfo oHeroInfo)
        {
            double dwFightingGrade = 0;

            GetAttributeValues(oHeroInfo, attrsRecordMap);

            // Each call passes the script a clone of the manager's runtime rather than the shared
            // instance itself.
            core.script.Runtime runtime = m_poCore.FightingGradeMgr.Runtime.Clone() as core.script.Runtime;

            // The script result is typed as int. It passes through a double local and is cast back
            // to int for the cache and the return value.
            dwFightingGrade = m_poCore.FightingGradeMgr.Parser.CallFunction<int>("CalcFightingGrade", runtime, new object[] { oHeroInfo });

            // Upserts the cache, so a repeated call for the same template ID overwrites the
            // earlier grade.
            if (allHeroFightingGrade.ContainsKey(oHeroInfo.m_dwTemplateID))
            {
                allHeroFightingGrade[oHeroInfo.m_dwTemplateID] = (int)dwFightingGrade;
            }
            else
            {
                allHeroFightingGrade.Add(oHeroInfo.m_dwTemplateID, (int)dwFightingGrade);
            }

            return (int)dwFightingGrade;
        }

        // 获取英雄的所有表中的属性
        public bool GetAttributeValues(HeroInfo oHeroInfo, Dictionary<EAttribute, int> oAttrDict)
        {
            // The role is looked up through RoleTableMgr, not through TableMgr.RoleTable, which
            // the kungfu methods use.
            RoleItem oRoleInfo = m_poCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
            if (null == oRoleInfo)
                return false;

            // The dictionary passed in is cleared and every EAttribute up to ATTR_END is seeded
            // with 0. Callers therefore lose old contents, and the indexer writes below never hit
            // a missing key. When the role is missing, the method returns false before clearing,
            // so the old contents stay.
            oAttrDict.Clear();

            for (int nIndex = 0; nIndex < (int)EAttribute.ATTR_END; nIndex++)
            {
                oAttrDict.Add((EAttribute)nIndex, 0);
            }

            int nLevel = oHeroInfo.m_wLevel;
            ushort wStarLevel = oHeroInfo.m_wStarLevel;

            int nFactor = 0;
            // 获取属性增长成长表
            AttributeGrowItem oAttributeGrowTmp = m_poCore.AttributeGrowMgr.GetAttributeGrowItem(oHeroInfo.m_dwTemplateID);

            // 处理英雄等阶带来的属性影响
            // 从属性增长表读取增长系数
            HeroEvolutionCfg oEvolutionCfg = m_poCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(wStarLevel);
            // With no evolution config for the hero's star level, nFactor stays 0 for every
            // attribute formula below.
            if (null != oEvolutionCfg)
            {
                nFactor = (int)oEvolutionCfg.m_dwGrowRate;
            }

            // 计算加成属性部分--初始化基础属性
            for (int nIndex = 0; nIndex < (int)EAttribute.ATTR_END; nIndex++)
            {
                // Each attribute's base value comes from the hero's level, the evolution factor,
                // the role data, the growth item and the star level. The growth item is passed as
                // fetched, with no null check here.
                oAttrDict[(EAttribute)nIndex] = AttributeCalcFormula.CalcAttribute((EAttribute)nIndex, nLevel, nFactor, oRoleInfo, oAttributeGrowTmp, wStarLevel);
            }

            // 根据解锁武学技能提升英雄的属性
            Dictionary<EAttribute, uint> unlockAttrList = new Dictionary<EAttribute, uint>();
            // Kungfu unlock bonuses are collected into a separate dictionary. The two flags are
            // passed to GetHeroAttr as they stand.
            GetHeroAttr(oHeroInfo, unlockAttrList, false, true);

            foreach (var kungfuUnlockAttr in unlockAttrList)
            {
                // Bonuses are added on top of the base values, each uint converted to int. Every
                // key already exists because the dictionary was seeded above.
                oAttrDict[kungfuUnlockAttr.Key] += (int)kungfuUnlockAttr.Value;
            }

            // 这里需要注：需要注意装备以及武学的加成属性和加成百分比是分开的。最后再计算最终属性。
            oAttrDict[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(oAttrDict[EAttribute.ATTR_ADDITIONAL_MAX_HP], oAttrDict[EAttribute.ATTR_MAX_HP_PERCENT]);
            oAttrDict[EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(oAttrDict[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], oAttrDict[EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            oAttrDict[EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(oAttrDict[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], oAttrDict[EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            oAttrDict[EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(oAttrDict[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], oAttrDict[EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            oAttrDict[EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(oAttrDict[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], oAttrDict[EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);

            // 这里也不同，申明Hp的时候只申明了最终的最大生命值，因此改变最大生命值必须重置最后被赋的生命值
            oAttrDict[EAttribute.ATTR_HP] = oAttrDict[EAttribute.ATTR_MAX_HP];

            return true;
        }


        //获取单个属性值
        public int GetSingleAttrValue(EAttribute type)
        {
            // Uses the dictionary indexer, so a key that is not in attrsRecordMap throws. After a
            // successful GetAttributeValues, every attribute below ATTR_END is present.
            return attrsRecordMap[type];
        }

        // 获取英雄技能等级
        public int GetTotalSkillLevel(uint dwTemplateID)
        {
            int nTotalLevel = 0;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return nTotalLevel;

            // Adds the m_wSkillLevel of every entry in the hero's skill list. For example, levels
            // 3, 1 and 2 give 6. An unowned hero gives 0.
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; i++)
            {
                nTotalLevel += oHeroInfo.m_oSkillLevel[i].m_wSkillLevel;
            }

            return nTotalLevel;
        }

        // 获取武学技能个数
        public uint GetKungfuNum(uint dwKungfuID)
        {
            // Counts by item type and ID together, unlike the other bag counts in this file, which
            // pass only an item ID.
            return m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, dwKungfuID);
        }

        /// <summary>
        /// 比较两个物品的优先级。优先级是这个武将的装备按品阶排序
        /// </summary>
        public int Compare(KeyValuePair<uint, uint> oParam1, KeyValuePair<uint, uint> oParam2)
        {
            // 按品阶排序
            if (oParam1.Value > oParam2.Value) return 1;

            // 按品阶排序
            if (oParam1.Value < oParam2.Value) return -1;

            // Orders pairs by Value (quality), lowest first. List.Sort is not stable, so pairs
            // with equal quality may not keep their bag order.
            return 0;
        }

        // 得到装备的物品
        public List<KeyValuePair<uint, uint>> GetCanRefiningItems(uint dwTemplateID, uint iEquipPart)
        {
            // The caller's raw number is cast directly to EEquipPart without a range check.
            EEquipPart eEquipPart = (EEquipPart)iEquipPart;

            // 装备，按装备品阶排序，从低到高进行排序
            List<KeyValuePair<uint, uint>> ResultList = new List<KeyValuePair<uint, uint>>();
            ItemTypeDBData oItemInfo = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_EQUIP);
            if (null == oItemInfo)
                return ResultList;

            // The hero is read straight from the account's hero list. It must have an entry for
            // the requested part in m_oEquipInfo, otherwise the result is empty.
            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
                return ResultList;

            HeroInfo oHeroInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];
            if (!oHeroInfo.m_oEquipInfo.ContainsKey(eEquipPart))
                return ResultList;

            RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == oRoleTableCfg)
                return ResultList;

            // 没有部位限定的装备
            List<KeyValuePair<uint, uint>> tempList = new List<KeyValuePair<uint, uint>>();
            // 背包中的所有装备
            SortedDictionary<uint, ItemDBData> itemList = oItemInfo.m_oItems;
            // Each bag equipment entry is filtered by item config, hero type, equip config and
            // part. The item ID and the equip quality are kept as a pair.
            foreach (KeyValuePair<uint, ItemDBData> singleItem in itemList)
            {
                // Items with no item config are skipped. The next check also skips items whose
                // hero type is neither the hero's own type nor 0, which marks equipment open to
                // any hero type.
                ItemConf oItemCfg = m_poCore.TableMgr.BaseItemTable.GetItemConf(singleItem.Value.m_dwItemID);
                if (null == oItemCfg)
                    continue;

                // 不是这个职业的装备
                if (oItemCfg.m_eHeroType != oRoleTableCfg.m_eHeroType && (int)oItemCfg.m_eHeroType != 0) // 表示没有职业限定的
                    continue;

                // Items with no equip config are skipped. Only items for the requested part, or
                // with no part (EQUIP_PART_NONE), pass the check after this.
                EquipCfg oEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(singleItem.Value.m_dwItemID);
                if (null == oEquipCfg)
                    continue;

                // 这里显示所有可以装备的物品，如果是飞刀则没有部位限定 
                if (oEquipCfg.m_eEquipPart != eEquipPart && oEquipCfg.m_eEquipPart != EEquipPart.EQUIP_PART_NONE)
                    continue;

                // Items with no part go to tempList and are placed after the part-specific ones.
                // For example, a matching helmet of quality 3 and a no-part item of quality 1 come
                // out helmet first, then the no-part item.
                if (oEquipCfg.m_eEquipPart == EEquipPart.EQUIP_PART_NONE)
                {
                    // key-- 已有物品的ID, value -- 是该物品的品阶
                    tempList.Add(new KeyValuePair<uint, uint>(singleItem.Value.m_dwItemID, (uint)oEquipCfg.m_eEquipQuality));
                }
                else
                {
                    ResultList.Add(new KeyValuePair<uint, uint>(singleItem.Value.m_dwItemID, (uint)oEquipCfg.m_eEquipQuality));
                }
            }

            // 排序
            tempList.Sort(Compare); 
            // Each group is sorted by quality separately, so the part-specific items stay ahead of
            // the no-part items whatever their quality.
            ResultList.Sort(Compare);

            // key-- 物品的ID, value -- 是该物品的数量
            List<KeyValuePair<uint, uint>> allResultList = new List<KeyValuePair<uint, uint>>();
            // 对应部位的装备排在前面
            for (int i = 0; i < ResultList.Count; i++)
            {
                // The quality value is replaced by the stack count. The count is read with the
                // item ID as the key into itemList, so this lookup needs the bag dictionary to be
                // keyed by item ID.
                allResultList.Add(new KeyValuePair<uint, uint>(ResultList[i].Key, itemList[ResultList[i].Key].m_dwItemNum));
            }

            // 没有部位限定的装备
            for (int i = 0; i < tempList.Count; i++)
            {
                allResultList.Add(new KeyValuePair<uint, uint>(tempList[i].Key, itemList[tempList[i].Key].m_dwItemNum));
            }

            return allResultList;
        }

        // 得到装备id
        public uint GetHeroEquipID(uint dwTemplateID, uint iEquipPart, uint iQuality)
        {
            // Casts the raw part and quality numbers to their enums and uses the typed overload.
            return GetHeroEquipID(dwTemplateID, (EEquipPart)iEquipPart, (EQuality)iQuality);
        }

        // 得到装备id
        public uint GetHeroEquipID(uint dwTemplateID, EEquipPart eEquipPart, EQuality eQuality = EQuality.QUALITY_WHITE)
        {
            // Lookup chain: role config, then the hero equip table through m_wEquipNumber, then
            // the quality entry, then the field for the part. A miss at any step returns 0.
            RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == oRoleTableCfg)
                return 0;

            HeroEquipCfg heroEquipCfg = m_poCore.TableMgr.HeroEquipTable.GetHeroEquipCfg(oRoleTableCfg.m_wEquipNumber);
            if (null == heroEquipCfg)
                return 0;

            if (!heroEquipCfg.m_oQualityEquip.ContainsKey(eQuality))
                return 0;

            // Only the six listed parts have their own field. Any other part, including
            // EQUIP_PART_NONE, returns 0.
            switch (eEquipPart)
            {
                case EEquipPart.EQUIP_PART_ARMOR:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwArmor;
                case EEquipPart.EQUIP_PART_HAND:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwHand;
                case EEquipPart.EQUIP_PART_HELMET:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwHelmet;
                case EEquipPart.EQUIP_PART_NECKLACE:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwNecklace;
                case EEquipPart.EQUIP_PART_TROUSERS:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwTrousers;
                case EEquipPart.EQUIP_PART_WEAPON:
                    return heroEquipCfg.m_oQualityEquip[eQuality].m_dwWeapon;
                default:
                    return 0;
            }
        }

        //  获取英雄碎片数量
        public uint GetHeroFragmentCount(uint dwTemplateID)
        {
            uint fragmentItemID = 0;
            
            // A template with no fragment mapping leaves the ID at 0, and that 0 is what is passed
            // to GetItemCount.
            heroFragmentMap.TryGetValue(dwTemplateID, out fragmentItemID);

            return m_poAccount.ItemBag.GetItemCount(fragmentItemID);
        }

        // 获取进阶到某星级所需灵魄数
        public uint GetNeedSoulNumber(ushort wStarLevel)
        {
            uint dwNeedSoulNum = 0;

            // Adds m_dwNeededSoulNum over every evolution row with a star level at or below the
            // target, so the total is measured from the lowest row, not from the hero's current
            // star. Example: rows 1:10, 2:20 and 3:50 with a target of 2 give 30.
            SortedDictionary<ushort, HeroEvolutionCfg> allHeroEvolutionCfg = m_poCore.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg();

            foreach (var singleCfg in allHeroEvolutionCfg)
            {
                if ((singleCfg.Value.m_wHeroStarLevel <= wStarLevel))
                {
                    dwNeedSoulNum += singleCfg.Value.m_dwNeededSoulNum;
                }
            }
            return dwNeedSoulNum;
        }

        // 获取英雄唤醒费用
        public int GetHeroCallingCost(ushort wStarLevel)
        {
            int nCost = 0;

            // Uses the same total as GetNeedSoulNumber, but adds m_nCostMoney. Rows 1:100 and
            // 2:300 with a target of 2 give 400.
            SortedDictionary<ushort, HeroEvolutionCfg> allHeroEvolutionCfg = m_poCore.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg();

            foreach (var singleCfg in allHeroEvolutionCfg)
            {
                if ((singleCfg.Value.m_wHeroStarLevel <= wStarLevel))
                {
                    nCost += singleCfg.Value.m_nCostMoney;
                }
            }

            return nCost;
        }

        // 获取碎片物品ID
        public uint GetHeroFragmentItemID(uint dwTemplateID)
        {
            // Returns 0 when the template has no entry in heroFragmentMap.
            uint fragmentItemID = 0;

            heroFragmentMap.TryGetValue(dwTemplateID, out fragmentItemID);

            return fragmentItemID;
        }
        // 获取两个等级之间的消费
        public int GetCostBtwTwoLevels(ushort wCurLevel, uint dwLevelCount)
        {
            // Adds m_nLevelUpCost for up to dwLevelCount levels, starting at wCurLevel + 1. Rows
            // are read by level key. For example, a current level of 3 and a count of 2 add the
            // costs of levels 4 and 5. The loop also ends once the level index reaches the table's
            // row count.
            SortedDictionary<ushort, EquipLevelCfg> oEquipLevelCfgs = m_poCore.TableMgr.EquipLevelTable.GetAllEquipLevelCfg();

            int total = 0;
            // 升级的消耗
            for (ushort nLevelIndex = (ushort)(wCurLevel + 1); nLevelIndex < oEquipLevelCfgs.Count && dwLevelCount > 0; nLevelIndex++, dwLevelCount--)
            {
                total += oEquipLevelCfgs[nLevelIndex].m_nLevelUpCost;
            }

            return total;
        }

        // 获取羁绊技能列表
        public List<KeyValuePair<uint, uint []>> GetYokeSkillList(uint dwRoleID)
        {
            // Each entry pairs a key from m_oYokeSkillMap with an array built from that key's
            // list. A role with no yoke config gives an empty list.
            List < KeyValuePair<uint, uint []> > yreourceList = new List<KeyValuePair<uint, uint []>>();

            YokeSkillCfg oYokeSkillCfg = m_poCore.TableMgr.YokeSkillTable.GetYokeSkillCfg(dwRoleID);
            if (null == oYokeSkillCfg)
                return yreourceList;
            
            foreach (var item in oYokeSkillCfg.m_oYokeSkillMap)
            {
                // The values are copied into a new array, so callers get arrays that are separate
                // from the config's lists.
                uint[] values =  new uint[item.Value.Count];
                for (int i = 0; i < item.Value.Count; i++)
                {
                    values[i] = item.Value[i];
                }

                yreourceList.Add(new KeyValuePair<uint, uint[]>(item.Key, values));
            }

            return yreourceList;
        }

        // 获得英雄装备初始属性
        public List<EffectItem> GetEquipInitAttr(uint dwEquipID)
        {
            // An unknown equipment ID gives an empty list. Otherwise the list always has five
            // entries, in this order: max HP, physical attack, physical defence, magical attack,
            // magical defence.
            List<EffectItem> oEffectItem = new List<EffectItem>();

            EquipCfg oEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(dwEquipID);
            if (oEquipCfg == null)
                return oEffectItem;

            // These read the m_dwInitAttr* fields. GetEquipDeltaAttr reads the matching m_dwAttr*
            // fields in the same order.
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAX_HP, oEquipCfg.m_dwInitAttrMaxHP));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_PHYSICS_ATTACK, oEquipCfg.m_dwInitAttrPhysicsAttack));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_PHYSICS_DEFENCE, oEquipCfg.m_dwInitAttrPhysicsDefence));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAGICAL_ATTACK, oEquipCfg.m_dwInitAttrMagicalAttack));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAGICAL_DEFENCE, oEquipCfg.m_dwInitAttrMagicalDefence));

            return oEffectItem;
        }

        // 获得装备加成属性
        public List<EffectItem> GetEquipDeltaAttr(uint dwEquipID)
        {
            List<EffectItem> oEffectItem = new List<EffectItem>();

            EquipCfg oEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(dwEquipID);
            if (oEquipCfg == null)
                return oEffectItem;

            // Same five attributes and order as GetEquipInitAttr, but taken from the m_dwAttr*
            // fields.
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAX_HP, oEquipCfg.m_dwAttrMaxHP));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_PHYSICS_ATTACK, oEquipCfg.m_dwAttrPhysicsAttack));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_PHYSICS_DEFENCE, oEquipCfg.m_dwAttrPhysicsDefence));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAGICAL_ATTACK, oEquipCfg.m_dwAttrMagicalAttack));
            oEffectItem.Add(new EffectItem(EAttribute.ATTR_MAGICAL_DEFENCE, oEquipCfg.m_dwAttrMagicalDefence));

            return oEffectItem;
        }
        // 获取解锁技能列表
        public List<SkillInfo> GetActiveSkillList(uint dwRoleID, ushort wKungfuLevel)
        {
            // The config is keyed by role ID, then by kungfu level. A miss at either step returns
            // a new empty list.
            SkillUnlockCfg oSkillUnlockCfg = m_poCore.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(dwRoleID);
            if (oSkillUnlockCfg == null)
                return new List<SkillInfo>();

            if (!oSkillUnlockCfg.m_oSkillUnlockMap.ContainsKey(wKungfuLevel))
                return new List<SkillInfo>();

            List<SkillInfo> oSkillList = new List<SkillInfo>();
            // A new SkillInfo instance is filled in and added for each group.
            SkillInfo oSkillInfo = new SkillInfo();

            // 之所这里做这样的判断，是由于策划在武将表中填写技能Id的方式是例如 1 0 0 这种，这样的表述为该武将只有一个技能，
            // 而策划故意这样填写是因为有些武将有多个技能，但是不开放，需要后期版本才加入，但是武将的剧情需要，已经要有了后续的
            // 技能。
            if(oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID1 > 0)
            {
                // Each non-zero group ID of the three becomes a skill at level 1, cast to ushort.
                // Zero IDs are skipped, so the list holds zero to three skills in group order 1,
                // 2, 3.
                oSkillInfo.m_wSkillGroupID = (ushort)oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID1;
                oSkillInfo.m_wSkillLevel = 1;
                oSkillList.Add(oSkillInfo);
            }
            if (oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID2 > 0)
            {
                oSkillInfo = new SkillInfo();
                oSkillInfo.m_wSkillGroupID = (ushort)oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID2;
                oSkillInfo.m_wSkillLevel = 1;
                oSkillList.Add(oSkillInfo);
            }
            if (oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID3 > 0)
            {
                oSkillInfo = new SkillInfo();
                oSkillInfo.m_wSkillGroupID = (ushort)oSkillUnlockCfg.m_oSkillUnlockMap[wKungfuLevel].m_dwSkillGroupID3;
                oSkillInfo.m_wSkillLevel = 1;
                oSkillList.Add(oSkillInfo);
            }

            return oSkillList;
        }

        // 武学红点提示
        public bool CanKungfuNotice(uint dwTemplateID)
        {
            // The checks run in order: the hero-level notice gate, then kungfu level-up readiness,
            // then each slot. The first success returns true.
            if (!CanHeroNotice(dwTemplateID))
                return false;

            if (ECliRetCode.ECRC_SUCCESS == CanKungfuLevelup(dwTemplateID))
                return true;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return false;

            RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (null == oRoleTableCfg)
                return false;

            KungfuGrowCfg oKungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(oRoleTableCfg.m_wKungfuNumber);
            if (null == oKungfuGrowCfg)
                return false;

            if (!oKungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)oHeroInfo.m_wKungfuLevel))
                return false;

            for (uint index = (uint)EKungfuPos.KUNGFU_POS1; index < (uint)EKungfuPos.KUNGFU_POS_END; index++)
            {
                // A slot raises the notice if it can be learned now, or if the kungfu is not owned
                // but can be compounded. Other results, such as level too low or slot already
                // filled, do not.
                ECliRetCode eRetCode = CanLearnKungfu(dwTemplateID, index);
                if (ECliRetCode.ECRC_SUCCESS == eRetCode)
                    return true;

                // 这里要判断到底身上能不能装备物品
                if (ECliRetCode.ECRC_KUNGFU_NOT_OWN == eRetCode && ECliRetCode.ECRC_SUCCESS == CanCompoundKungfu(oKungfuGrowCfg.m_oKungfuIDMap[(EQuality)oHeroInfo.m_wKungfuLevel][(int)index - 1]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in this order, and the first failure is returned: the hero exists, the
        /// configs exist, the kungfu config exists, the hero meets the need level, the slot is
        /// empty, and the bag holds the kungfu. Because the level check comes first, a filled slot
        /// whose kungfu needs a higher level returns CANNOT_EQUIP, not HAS_EQUIP.
        /// </summary>
        public ECliRetCode CanLearnKungfu(uint dwTemplateID, uint eKungfuPos)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (null == oRoleTableCfg)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            KungfuGrowCfg oKungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(oRoleTableCfg.m_wKungfuNumber);
            if (null == oKungfuGrowCfg)
                return ECliRetCode.ECRC_TABLE_ERROR;

            // 确保为该等级保存了相应的武学
            if (!oKungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)oHeroInfo.m_wKungfuLevel))
                return ECliRetCode.ECRC_TABLE_ERROR;

            // 之所以相应武学孔的序号少一个的原因是第一个格子从1开始
            uint dwKungfuID = oKungfuGrowCfg.m_oKungfuIDMap[(EQuality)oHeroInfo.m_wKungfuLevel][(int)eKungfuPos - 1];

            // 获取武学配置
            KungfuCfg oKungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
            if (null == oKungfuCfg)
                return ECliRetCode.ECRC_KUNGFU_NO_EXIST;

            // Example: a level 30 hero and a kungfu needing level 35 return CANNOT_EQUIP.
            if (oHeroInfo.m_wLevel < oKungfuCfg.m_wNeedLevel)
                return ECliRetCode.ECRC_KUNGFU_CANNOT_EQUIP;

            // 该孔已经装备了武学
            if (oHeroInfo.m_oKungfuInfo.ContainsKey((EKungfuPos)eKungfuPos))
                return ECliRetCode.ECRC_KUNGFU_HAS_EQUIP;

            if(m_poAccount.ItemBag.GetItemCount(dwKungfuID) == 0)
                return ECliRetCode.ECRC_KUNGFU_NOT_OWN;

            return ECliRetCode.ECRC_SUCCESS;
        }

        // 激活武学
        public bool LearnKungfu(uint dwTemplateID, uint eKungfuPos)
        {
            // Sends the learn request for one slot without calling CanLearnKungfu first. The
            // result only tells whether CallRpc accepted the request.
            LearnKungfuReqArg req = new LearnKungfuReqArg();
            req.m_dwRoleID = dwTemplateID;
            req.m_eKungfuPos = (EKungfuPos)eKungfuPos;

            if (!m_poCore.CallRpc((uint)LearnKungfuReqCmdID.LEARN_KUNGFU_REQ_CMD_ID, req, false))
                return false;

            return true;
        }

        // 武学升级
        public ECliRetCode CanKungfuLevelup(uint dwTemplateID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            // A kungfu level of exactly 58 returns the max-level code before the slot count is
            // checked.
            if (58 == oHeroInfo.m_wKungfuLevel)
                return ECliRetCode.ECRC_KUNGFU_MAX_LEVEL;

            // Level-up is allowed only once every slot from 1 up to KUNGFU_POS_END - 1 holds an
            // entry. Slots start at 1, so with KUNGFU_POS_END = 7 the hero needs exactly 6 learned
            // slots.
            if (oHeroInfo.m_oKungfuInfo.Count != (int)EKungfuPos.KUNGFU_POS_END - 1)   // 武学从1开始
                return ECliRetCode.ECRC_KUNGFU_CANNOT_LEVEL_UP;

            return ECliRetCode.ECRC_SUCCESS;
        }

        public bool KungfuLevelup(uint dwTemplateID)
        {
            // Sends only the role ID. The server request is not preceded by CanKungfuLevelup here.
            KungfuLevelupReqArg req = new KungfuLevelupReqArg();
            req.m_dwRoleID = dwTemplateID;

            if (!m_poCore.CallRpc((uint)KungfuLevelupReqCmdID.KUNGFU_LEVELUP_REQ_CMD_ID, req, false))
                return false;

            return true;
        }

        public bool KungfuCompound(uint dwKungfuID)
        {
            // Sends only the kungfu ID to compound. CanCompoundKungfu is not consulted here.
            KungfuCompoundReqArg req = new KungfuCompoundReqArg();
            req.m_dwKungfuID = dwKungfuID;

            if (!m_poCore.CallRpc((uint)KungfuCompoundReqCmdID.KUNGFU_COMPOUND_REQ_CMD_ID, req, false))
                return false;

            return true;
        }

        // 英雄升级
        public bool HeroLevelup(uint dwTemplateID, uint dwItemID, ushort wCount, bool bAuto)
        {
            // Sends the hero, the item used, how many of it, and the auto flag in a single
            // request.
            HeroLevelupReqArg req = new HeroLevelupReqArg();
            req.m_dwRoleID = dwTemplateID;
            req.m_dwItemID = dwItemID;
            req.m_wCount = wCount;
            req.m_bAuto = bAuto;

            if (!m_poCore.CallRpc((uint)HeroLevelupReqCmdID.HERO_LEVELUP_REQ_CMD_ID, req, false))
                return false;

            return true;
        }

        // 装备红点提示
        public bool CanEquipNotice(uint dwTemplateID)
        {
            // Nothing is checked for a hero that fails CanHeroNotice.
            if (!CanHeroNotice(dwTemplateID))
                return false;

            // Parts are scanned from WEAPON up to EQUIP_PART_END, and the first part that can be
            // levelled up or refined ends the scan.
            for (ushort nIndex = (ushort)EEquipPart.EQUIP_PART_WEAPON; nIndex < (ushort)EEquipPart.EQUIP_PART_END; nIndex++)
            {
                // For each part, level-up readiness is checked before refining. CanEquipLevelup
                // takes the enum and CanEquipRefining takes the raw index.
                if (ECliRetCode.ECRC_SUCCESS == CanEquipLevelup(dwTemplateID, (EEquipPart)nIndex))
                {
                    return true;
                }

                if (CanEquipRefining(dwTemplateID, nIndex))
                    return true;
            }

            return false;
        }
    }
}
