/*
 * Computes hero and kungfu development figures for the current account and sends the related
 * requests. Figures include the gold cost of inheriting a hero, the soul value of stars that can
 * be returned, auto-filled kungfu material lists, enchant materials and their cost, meridian and
 * skill levels, and the lowest equipment, enchant and skill levels. Hero state is read through
 * m_poAccount, and config rows come from m_poCore.TableMgr, m_poCore's managers or the
 * CSingletonCore singleton. Request methods only build a protocol and pass it to
 * m_poCore.SendProtocol. UpdateSkillLevel and UpdateKungfuInfo write results back by replacing a
 * hero's lists. The enchant helpers form a chain that shares one running remaining need by ref.
 */
using System;
using System.Collections.Generic;
using core.item;
using OBBENOR;

namespace GameCore
{
    /*
     * 武将的培养逻辑处理类
     */

    public partial class HeroDevelop
    {
        /*
         * 获取武将传承需要的金钱数
         */

        public UInt32 GetInheritCost(UInt32 dwHeroID)
        {
            // An unknown hero ID returns 0, so that case yields the same result as a configuration
            // whose fees add up to nothing.
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
            {
                return 0;
            }

            // The cost is a plain sum of fees, taken from two tables with different keys:
            // InheritLevelTable is keyed by a level, and InheritQualityTable is keyed by a quality
            // or tier value. Each row is used without a null check, so every key reached here
            // needs a row.
            UInt32 dwCost = 0;

            /*
             * 计算武将等级相关的钱
             */

            InheritLevelConf oLevelConf = m_poCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oHeroInfo.m_wLevel);
            // The hero's own level selects a level row, and only its m_dwHeroCost is added here.
            dwCost += oLevelConf.m_dwHeroCost;

            /*
             * 计算武功品质相关的钱
             */
            InheritQualityConf oQualityConf = m_poCore.TableMgr.InheritQualityTable.GetInheritQualityConf(oHeroInfo.m_wKungfuLevel);
            // The kungfu fee is looked up by m_wKungfuLevel in the quality table, not in the level
            // table.
            dwCost += oQualityConf.m_dwKungfuCost;

            /*
             * 计算装备携带等级相关的钱
             */

            foreach (KeyValuePair<EEquipPart, EquipData> oEquipPair in oHeroInfo.m_oEquipInfo)
            {
                // Each equipped piece adds two fees. The first comes from the level row for its
                // equip level. The second comes from the quality row for the quality in its equip
                // config. oLevelConf and oQualityConf are reused for each piece.
                oLevelConf = m_poCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oEquipPair.Value.m_wEquipLevel);
                dwCost += oLevelConf.m_dwEquipCost;

                EquipCfg oEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(oEquipPair.Value.m_dwEquipID);
                oQualityConf = m_poCore.TableMgr.InheritQualityTable.GetInheritQualityConf((ushort)oEquipCfg.m_eEquipQuality);
                dwCost += oQualityConf.m_dwEquipCost;
            }

            /*
             * 计算技能等级相关的钱
             */

            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; ++i)
            {
                // Awake skills are skipped, so only ordinary skills add a fee. That fee comes from
                // the level row for the skill's level.
                if (!oHeroInfo.m_oSkillLevel[i].m_bAwakeSkill)
                {
                    oLevelConf = m_poCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oHeroInfo.m_oSkillLevel[i].m_wSkillLevel);
                    dwCost += oLevelConf.m_dwSkillCost;
                }
            }

            /*
             * 计算附灵品质相关的钱
             */

            foreach (KeyValuePair<EKungfuPos, UInt32> oEnchantInfo in oHeroInfo.m_oEnchantInfo)
            {
                // Each enchant slot adds the m_dwEnchantCost of the quality row chosen by the
                // quality CalcEnchantLevel returns for that slot. The UInt32 stored in the slot is
                // not read here.
                UInt16 wEnchantLevel = (UInt16)CalcEnchantLevel(dwHeroID, oEnchantInfo.Key);
                oQualityConf = m_poCore.TableMgr.InheritQualityTable.GetInheritQualityConf(wEnchantLevel);
                dwCost += oQualityConf.m_dwEnchantCost;
            }

            /* 
             * 计算经脉相关的钱
             */

            UInt16 wMeridianLevel = (UInt16)GetMeridianLevel(dwHeroID);
            // The meridian level from GetMeridianLevel below is used as a key into the quality
            // table. An unknown hero gives meridian level 0.
            oQualityConf = m_poCore.TableMgr.InheritQualityTable.GetInheritQualityConf(wMeridianLevel);
            dwCost += oQualityConf.m_dwMeridianCost;

            // A cap of 0 means no cap. Otherwise the total is clamped to it.
            UInt32 dwMaxCost = m_poCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwInheritHeroMaxCost;
            // Example: fees summing to 1200 with a cap of 1000 return 1000. With a cap of 0, the
            // 1200 is returned unchanged.
            if (dwMaxCost > 0 && dwCost > dwMaxCost)
            {
                dwCost = dwMaxCost;
            }

            return dwCost;
        }

        /*
         * 武将分解功能
         */

        public bool HeroDecompose(SortedDictionary<UInt32, UInt16> oKungfuIDMap)
        {
            // The fragment map is sent exactly as given. The returned bool only tells whether the
            // protocol was sent, not how the decomposition turned out.
            PtcC2GReq_HeroDecompose oPtc = new PtcC2GReq_HeroDecompose();
            oPtc.m_oHeroFragment = oKungfuIDMap;

            if (!m_poCore.SendProtocol(oPtc, false))
            {
                return false;
            }

            return true;
        }

        /*
         * 获取所有武将碎片
         */

        public List<KeyValuePair<UInt32, UInt32>> GetAllHeroFragments()
        {
            // Lists each hero fragment item in the bag as an (item ID, count) pair. When the bag
            // has no data for that item type, an empty list is returned rather than null.
            List<KeyValuePair<UInt32, UInt32>> oHeroFragments = new List<KeyValuePair<uint, uint>>();

            ItemTypeDBData oHeroFragmentTypeData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_HERO_FRAGMENT);
            if (null == oHeroFragmentTypeData)
            {
                return oHeroFragments;
            }

            foreach (KeyValuePair<UInt32, ItemDBData> oPair in oHeroFragmentTypeData.m_oItems)
            {
                // The list keeps the iteration order of m_oItems, a dictionary keyed by UInt32.
                oHeroFragments.Add(new KeyValuePair<UInt32, UInt32>(oPair.Value.m_dwItemID, oPair.Value.m_dwItemNum));
            }

            return oHeroFragments;
        }

        /*
         * 获取可返星的武将
         */

        public List<HeroInfo> GetCompostableHeroes()
        {
            // A hero is listed when its current star level is above the starting StarLevel in its
            // role config. A hero still at its starting stars is left out.
            List<HeroInfo> oCompostableHeroes = new List<HeroInfo>();
            List<HeroInfo> oAllHeros = CSingletonCore.Instance().Core.GetAllHeros();
            for (int i = 0; i < oAllHeros.Count; i++)
            {
                // The role lookup is used without a null check, so every owned hero's template ID
                // needs a role entry.
                RoleItem oRoleItem = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(oAllHeros[i].m_dwTemplateID);
                if (oAllHeros[i].m_wStarLevel > oRoleItem.StarLevel)
                {
                    oCompostableHeroes.Add(oAllHeros[i]);
                }
            }

            // The filtered list is ordered by SortHeroByFighting before it is returned.
            return SortHeroByFighting(oCompostableHeroes);
        }

        /*
         * 获取符合等级的武将所有可返星的武魂价值
         */

         public UInt32 GetHeroExchangeValue(HeroInfo heroInfo)
         {
             // The result is the sum of souls needed for each star above the starting star,
             // multiplied by the per-fragment exchange value of this hero's fragment item.
             UInt32 dwSouls = 0;

             RoleItem oRoleItem = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(heroInfo.m_dwTemplateID);

             //  当前武将可用来转换的武魂碎片ID
             UInt32 avaliableFragmentID = GetHeroFragmentItemID(heroInfo.m_dwTemplateID);

             // 计算玩家已升星级后至现在武将星级所需武魂数
             for (int i = oRoleItem.StarLevel + 1;i <= heroInfo.m_wStarLevel;++i)
             {
                 // Example: starting star 1, current star 3, and evolution rows 2 and 3 needing 10
                 // and 20 souls. The sum is 30. At the starting star the loop does not run and the
                 // result is 0.
                 dwSouls += CSingletonCore.Instance().Core.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg((ushort)i).m_dwNeededSoulNum;
             }

             // Continuing the example, with a fragment exchange value of 5 the method returns 30 ×
             // 5 = 150.
             return dwSouls * GetHeroFragmentExchangeValue(avaliableFragmentID);
         }

         /*
         * 获取武将碎片兑换价值
         */

        public UInt16 GetHeroFragmentExchangeValue(UInt32 fagmentID)
        {
            // The decompose row is keyed by fragment item ID, and its m_wItemCount is used as that
            // fragment's per-unit value.
            return CSingletonCore.Instance().Core.TableMgr.HeroDecomposeTable.GetHeroDecomposeCfg(fagmentID).m_wItemCount;
        }

        /*
         * 武功的培养逻辑处理类
         * 武功碎片兑换
         */

        public bool KungfuFragmentExchange(UInt32 dwKungfuID, SortedDictionary<UInt32, UInt16> oKungfuIDMap)
        {
            // This is the manual form of the exchange: the caller names the fragments to spend in
            // oKungfuIDMap, m_bAuto is false, and m_wCount is left unset.
            PtcC2GReq_KungfuFragmentExchange oPtc = new PtcC2GReq_KungfuFragmentExchange();
            oPtc.m_dwKungfuID = dwKungfuID;
            oPtc.m_oKungfuMap = oKungfuIDMap;
            oPtc.m_bAuto = false;

            if (!m_poCore.SendProtocol(oPtc, false))
            {
                return false;
            }

            return true;
        }

        /*
         * 武功碎片兑换
         */

        public bool KungfuFragmentAutoExchange(UInt32 dwKungfuID, UInt16 wCount)
        {
            // This is the auto form of the same protocol: no fragment map is set, and only the
            // kungfu ID, m_bAuto true and the count are sent.
            PtcC2GReq_KungfuFragmentExchange oPtc = new PtcC2GReq_KungfuFragmentExchange();
            oPtc.m_dwKungfuID = dwKungfuID;
            oPtc.m_bAuto = true;
            oPtc.m_wCount = wCount;

            if (!m_poCore.SendProtocol(oPtc, false))
            {
                return false;
            }

            return true;
        }

        /*
         * 宝石排序
         */

        public void SortHeroGemstone(UInt32 heroID, List<GemstoneData> gems)
        {
            // Sorts the caller's list in place. Gems exclusive to heroID come first. Then comes
            // higher exclusive hero ID, then higher total level, then locked before unlocked, then
            // higher quality. Example: with heroID 7, gems exclusive to 9, 0 and 7 end up ordered
            // 7, 9, 0. List.Sort is not stable, so gems that compare equal may swap places.
            gems.Sort(delegate(GemstoneData left, GemstoneData right)
            {
                if (left.m_dwExclusiveHeroID == heroID && right.m_dwExclusiveHeroID != heroID)
                {
                    return -1;
                }
                else if (left.m_dwExclusiveHeroID != heroID && right.m_dwExclusiveHeroID == heroID)
                {
                    return 1;
                }
                else if (left.m_dwExclusiveHeroID > right.m_dwExclusiveHeroID)
                {
                    // Reaching this point means both gems or neither belong to heroID. Larger
                    // exclusive IDs then go first, so ID 0 sorts last.
                    return -1;
                }
                else if (left.m_dwExclusiveHeroID < right.m_dwExclusiveHeroID)
                {
                    return 1;
                }
                else if (left.m_wTotalLevel > right.m_wTotalLevel)
                {
                    return -1;
                }
                else if (left.m_wTotalLevel < right.m_wTotalLevel)
                {
                    return 1;
                }
                else if (left.m_bLocked && !right.m_bLocked)
                {
                    // Locked gems sort ahead of unlocked ones only when the exclusive hero and
                    // total level are equal.
                    return -1;
                }
                else if (!left.m_bLocked && right.m_bLocked)
                {
                    return 1;
                }
                else if (left.m_btQuality > right.m_btQuality)
                {
                    return -1;
                }
                else if (left.m_btQuality < right.m_btQuality)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            );
        }

        /* 
         * 根据孔位排序的宝石
         */

        public SortedDictionary<int, List<GemstoneData>> GetSortedGemstones()
        {
            // A bucket is created for each index from 0 to 5 up front. Every one of these indexes
            // is therefore present in the result, even when empty, and the indexer below finds
            // them.
            SortedDictionary<int, List<GemstoneData>> sortedGemstones = new SortedDictionary<int,List<GemstoneData>>();
            sortedGemstones.Add(0, new List<GemstoneData>());
            sortedGemstones.Add(1, new List<GemstoneData>());
            sortedGemstones.Add(2, new List<GemstoneData>());
            sortedGemstones.Add(3, new List<GemstoneData>());
            sortedGemstones.Add(4, new List<GemstoneData>());
            sortedGemstones.Add(5, new List<GemstoneData>());

            // Gems are read from the account summary, not from the item bag. The bag lookup on the
            // next line discards its result.
            SortedDictionary<UInt32, GemstoneData> accountGems = CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oGemstones;
            m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_GEMSTONE);

            // 将账户中所有没有装备的宝石排序
            foreach (KeyValuePair<UInt32, GemstoneData> oPair in accountGems)
            {
                // Only gems with m_dwInlaidHeroID 0 are placed in buckets; inlaid gems are left
                // out. Within a bucket, gems keep the summary's key order and are not sorted here.
                if (oPair.Value.m_dwInlaidHeroID == 0)
                {
                    int index = Gemstone.GetIndex(oPair.Value.m_dwItemID);
                    // A gem whose item ID has no index is logged as critical and skipped, and the
                    // other gems are still placed.
                    if (index == -1)
                    {
                        CLogProcessor.Instance().LOG_CRI("gemstone {0}({1}) is illegal with acpupintIndex", oPair.Value.m_dwItemID, oPair.Key);
                        continue;
                    }
                    // all accountItems are gemstones
                    sortedGemstones[index].Add(oPair.Value);
                }
            }

            return sortedGemstones;
        }

        /*
         * 获取所有武功材料
         */

        public List<KeyValuePair<UInt32, UInt32>> GetKungfuMaterials(UInt32 targetItemID)
        {
            // Collects owned kungfu items as (item ID, count) pairs. Items 39997, 39998 and 39999
            // and the target item are excluded. The list is then sorted for use by the auto-fill
            // methods below.
            List<KeyValuePair<UInt32, UInt32>> materials = new List<KeyValuePair<uint, uint>>();

            ItemTypeDBData kungfuTypeData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_WUXUE);
            if (null == kungfuTypeData)
            {
                return materials;
            }

            foreach (KeyValuePair<UInt32, ItemDBData> oPair in kungfuTypeData.m_oItems)
            {
                // These three IDs are the same ones _GetEnchantValueInBag counts, so enchant items
                // never appear as kungfu materials.
                if (((oPair.Value.m_dwItemID != 39997) && (oPair.Value.m_dwItemID != 39998) &&
                    (oPair.Value.m_dwItemID != 39999)) && (oPair.Value.m_dwItemID != targetItemID))
                {
                    materials.Add(new KeyValuePair<uint, uint>(oPair.Value.m_dwItemID, oPair.Value.m_dwItemNum));
                }

            }

            // Sorts by ascending m_dwExchangeValue, then by ascending kungfu ID. Example: values
            // 5, 5 and 2 with IDs 20, 10 and 30 give the order 30, 10, 20.
            materials.Sort(delegate(KeyValuePair<UInt32, UInt32> lhs, KeyValuePair<UInt32, UInt32> rhs)
            {
                UInt32 left = lhs.Key;
                UInt32 right = rhs.Key;
                KungfuCfg leftCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(left);
                KungfuCfg rightCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(right);
                if (leftCfg != null && rightCfg != null)
                {
                    if (leftCfg.m_dwExchangeValue > rightCfg.m_dwExchangeValue)
                    {
                        return 1;
                    }
                    else if (leftCfg.m_dwExchangeValue < rightCfg.m_dwExchangeValue)
                    {
                        return -1;
                    }
                    else if (leftCfg.m_dwKungfuID > rightCfg.m_dwKungfuID)
                    {
                        return 1;
                    }
                    else if (leftCfg.m_dwKungfuID < rightCfg.m_dwKungfuID)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else if (leftCfg != null)
                {
                    // An item with a config sorts after one without a config, so items with no
                    // config come first.
                    return 1;
                }
                else if (rightCfg != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            );

            return materials;
        }

        /*
         * 武功快速升级自动填材料
         */

        public List<KeyValuePair<UInt32, UInt32>> AutoFillKungfuMaterials(List<KeyValuePair<UInt32, UInt32>> materials, int targetItemID, UInt32 needExchangValue)
        {
            // The account's stored exchange value is the starting value, so value already held
            // counts toward needExchangeValue. With isSub false, materials is not changed, and the
            // leftover value is discarded.
            UInt32 initKungfuExchangValue = GetInitKungfuExchangValue();
            UInt32 exchangValue;
            return _AutoFillKungfuMaterials(ref initKungfuExchangValue, materials, targetItemID, needExchangValue, false, out exchangValue);
        }

        /// <summary>
        /// Fills from the front of materials, so callers order it first; GetKungfuMaterials sorts
        /// by ascending exchange value, which spends the cheapest items first. The target item and
        /// entries whose grow config has nKungfuType 3 are never used. With isSub the list is
        /// reduced in place, so repeated calls can share one pool.
        /// </summary>
        public List<KeyValuePair<UInt32, UInt32>> _AutoFillKungfuMaterials(ref UInt32 initKungfuExchangValue, List<KeyValuePair<UInt32, UInt32>> materials, int targetItemID,
                                                                            UInt32 needExchangValue, bool isSub, out UInt32 exchangValue)
        {
            // The starting value counts toward the goal. If it already meets needExchangValue, an
            // empty list is returned and initKungfuExchangValue is left unchanged.
            exchangValue = initKungfuExchangValue;
            List<KeyValuePair<UInt32, UInt32>> ret = new List<KeyValuePair<uint, uint>>();
            if (exchangValue >= needExchangValue)
            {
                return ret;
            }

            for (int i = 0; i < materials.Count; i++)
            {

                UInt32 kungfuID = materials[i].Key;
                // targetItemID is an int and the key is a UInt32, so both are widened to long;
                // this keeps a negative target from ever matching.
                if ((long)kungfuID == targetItemID)
                {
                    continue;
                }

                // 判断当前的武功是不是绝学
                KungfuItem cfg = m_poCore.KungfuMgr.FindHeroGrowItem(kungfuID);
                // cfg is read without a null check, so every material ID needs an entry from
                // FindHeroGrowItem.
                if (cfg.nKungfuType == 3)
                {
                    continue;
                }

                // 武功数量
                UInt32 count = materials[i].Value;

                // 已经使用的数量
                UInt32 usedCount = 0;

                // 获取这个材料武功的兑换价值
                UInt32 kungfuValue = m_poCore.KungfuMgr.GetExchangeValue(kungfuID);

                // 填补兑换价值到达目标值
                while (usedCount < count)
                {
                    // Items are used one at a time, each adding kungfuValue, until the total
                    // reaches the need. Example: starting at 40 with a need of 100, a value of 25
                    // and 5 owned, three items reach 115. usedCount is 3 and 15 is carried over.
                    usedCount += 1;

                    exchangValue = exchangValue + kungfuValue;

                    if (exchangValue >= needExchangValue)
                    {
                        break;
                    }
                }

                // An entry is added even when count is 0, with a used count of 0.
                ret.Add(new KeyValuePair<uint, uint>(kungfuID, usedCount));

                if (isSub)
                {
                    // The stored count drops by the number used, so a later call sharing this list
                    // only sees the items that remain.
                    materials[i] = new KeyValuePair<uint, uint>(kungfuID, count - usedCount);
                }

                // Once the goal is reached, later materials are not visited and get no entry in
                // ret.
                if (exchangValue >= needExchangValue)
                {
                    break;
                }
            }

            // This becomes the carry-over for the next call. Example: 300 - 250 leaves 50. If the
            // materials run out before the goal, exchangValue is below needExchangValue and this
            // UInt32 subtraction wraps around to a very large value.
            initKungfuExchangValue = exchangValue - needExchangValue;

            return ret;
        }

        /*
         * 获取账户中已有的武功兑换价值
         */

        public UInt32 GetInitKungfuExchangValue()
        {
            // Returns the stored value from the account's main data. The item bag is not
            // consulted.
            return m_poAccount.AccountInfo.m_oAccountMainData.m_dwKungfuExchangeValue;
        }

        /* 获取武将初始装备 */

        public List<UInt32> GetHeroInitEquip(UInt32 heroID, EQuality quality = EQuality.QUALITY_WHITE)
        {
            // Returns null, not an empty list, when either the role config or its equip set config
            // is missing.
            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(heroID);
            if (roleTableCfg == null)
            {
                return null;
            }

            // The role's m_wEquipNumber selects which equip set config to use.
            HeroEquipCfg heroEquipCfg = m_poCore.TableMgr.HeroEquipTable.GetHeroEquipCfg(roleTableCfg.m_wEquipNumber);
            if (heroEquipCfg == null)
            {
                return null;
            }

            List<UInt32> equips = new List<UInt32>();

            // This indexer throws if the quality has no entry. The list order is weapon, armor,
            // hand, trousers, necklace, helmet.
            AllEquip allEquip = heroEquipCfg.m_oQualityEquip[quality];

            // The list always has six IDs when it is returned, whatever their values.
            equips.Add(allEquip.m_dwWeapon);
            equips.Add(allEquip.m_dwArmor);
            equips.Add(allEquip.m_dwHand);
            equips.Add(allEquip.m_dwTrousers);
            equips.Add(allEquip.m_dwNecklace);
            equips.Add(allEquip.m_dwHelmet);

            return equips;
        }

        /* 
         * 获取武将升级加的属性值(基本属性)
         */
        public int GetInitAttrValue(uint dwTemplateID, EAttribute type)
        {
            // Returns 0 for an unknown template and for any attribute type not listed in the
            // switch. Listed types copy the matching role field directly.
            int retValue = 0;
            RoleItem role = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (role == null)
            {
                return retValue;
            }

            switch (type)
            {
                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    retValue = role.HP;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    retValue = role.PhysicsAttack;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    retValue = role.MagicalAttack;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    retValue = role.PhysicsDefence;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    retValue = role.MagicalDefence;
                    break;
                case EAttribute.ATTR_MORTAL_RATE:
                    retValue = role.MortalRate;
                    break;
                case EAttribute.ATTR_MORTAL_RESIST_RATE:
                    retValue = role.MortalResistRate;
                    break;
                case EAttribute.ATTR_MORTAL_AMPLIFY:
                    retValue = role.MortalAmplify;
                    break;
                case EAttribute.ATTR_MORTAL_REDUCTION:
                    retValue = role.MortalReduction;
                    break;
                case EAttribute.ATTR_DASH_RATE:
                    retValue = role.DashRate;
                    break;
                case EAttribute.ATTR_DASH_REDUCTION:
                    retValue = role.DashReduction;
                    break;
                case EAttribute.ATTR_DAMAGE_RESIST:
                    retValue = role.DamageResist;
                    break;
                case EAttribute.ATTR_DAMAGE_STRIKE:
                    retValue = role.DamageStrike;
                    break;
                case EAttribute.ATTR_DAMAGE_COEF:
                    retValue = role.DamageCoef;
                    break;
                case EAttribute.ATTR_ROLL_COOL_DOWN:
                    retValue = role.RollCoolDown;
                    break;
                case EAttribute.ATTR_BE_HEALED:
                    retValue = role.BeHealed;
                    break;
                case EAttribute.ATTR_TOLERANCE_REDUCTION_COEF:
                    retValue = role.ToleranceReductionCoef;
                    break;
                case EAttribute.ATTR_FIGHTING_GRADE_COEF:
                    retValue = role.FightingGradeCoef;
                    break;
                default:
                    break;
            }

            return retValue;
        }

        /* 武将的经脉等级 */

        public UInt32 GetMeridianLevel(UInt32 dwTemplateID)
        {
            // Despite the parameter name, the value is passed to GetSingleHero like a hero ID. An
            // unknown hero returns 0, while GetMeridianLevelByHeroInfo returns at least 1 whenever
            // the role and meridian configs exist.
            UInt32 dwMeridianLevel = 0;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
            {
                return dwMeridianLevel;
            }

            return GetMeridianLevelByHeroInfo(oHeroInfo);
        }

        /*
         * 武将的经脉等级
         */
        public UInt32 GetMeridianLevelByHeroInfo(HeroInfo heroInfo)
        {
            UInt32 dwMeridianLevel = 0;

            // Returns 0 when the role has no config or its MeridianNumber has no meridian config.
            RoleItem xRole = m_poCore.RoleTableMgr.GetRole(heroInfo.m_dwTemplateID);
            if (xRole == null)
            {
                return dwMeridianLevel;
            }

            NewMeridianCfg meridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(xRole.MeridianNumber);
            if (meridianCfg == null)
            {
                return dwMeridianLevel;
            }

            // Tiers are checked from 1 upward, and air is used up cumulatively. A tier counts only
            // when the hero level meets its m_wHeroLevel and the remaining air covers its
            // m_nTotalAirNumber. Example: tiers needing 10, 20 and 30 air, with 35 air, give level
            // 3.
            int nMeridianAir = heroInfo.m_nMeridianAir;
            // Keys from 1 to Count are read with the indexer, so the map must hold every key in
            // that range.
            UInt32 meridianMaxLevel = (UInt32)meridianCfg.m_oNewMeridiansMap.Count;

            UInt16 heroLevel = heroInfo.m_wLevel;

            // The result starts at 1, so a hero with no air still has meridian level 1 when the
            // configs exist.
            dwMeridianLevel = 1;
            for (UInt32 dwLevel = 1; dwLevel <= meridianMaxLevel; ++dwLevel)
            {
                if (heroLevel < meridianCfg.m_oNewMeridiansMap[dwLevel].m_wHeroLevel)
                {
                    break;
                }

                if (nMeridianAir < meridianCfg.m_oNewMeridiansMap[dwLevel].m_nTotalAirNumber)
                {
                    break;
                }

                nMeridianAir -= meridianCfg.m_oNewMeridiansMap[dwLevel].m_nTotalAirNumber;
                dwMeridianLevel++;
            }

            // Completing every tier counts one past the last level, so the result is capped back
            // to the maximum.
            if (dwMeridianLevel > meridianMaxLevel)
            {
                dwMeridianLevel = meridianMaxLevel;
            }

            return dwMeridianLevel;
        }

        /* 
         * 武将的武功附魂等级
         */

        public UInt16 GetEnchantLevelByHeroInfo(HeroInfo heroInfo)
        {
            // Returns the highest quality over all enchant slots, starting from 1. A hero with no
            // slots gets 1. GetMinEnchantLevel below computes the lowest quality instead.
            UInt16 enchantLevel = 1;
            foreach (KeyValuePair<EKungfuPos, UInt32> oEnchantInfo in heroInfo.m_oEnchantInfo)
            {
                EQuality quality = CalcEnchantLevel(heroInfo, oEnchantInfo.Key);
                if (enchantLevel < (UInt16)quality)
                {
                    enchantLevel = (UInt16)quality;
                }
            }

            return enchantLevel;
        }

        /*
         * 武将武功附魂等级升级到下一级所需的武魂数
         */

         private UInt32 _GetNeededEnchantValue(UInt32 currentEnchantValue, EnchantInfo enchantInfo, UInt16 heroLevel,UInt16 currentSublimateLevel)
         {
             // Adds up each tier's needed value from quality 1 up to the next sublimate level. It
             // stops at a missing tier, a hero level below the tier's requirement, or key 58. When
             // the running total first exceeds the current value, the difference is returned.
             // Example: tiers 100 and 200 with 150 held return 150. If no total exceeds the
             // current value, 0 is returned.
             UInt32 neededEnchantValue = 0;

             UInt16 nextSublimateLevel = GetNextSublimateLevel(currentSublimateLevel);
             UInt32 needTotalValue = 0;
             for (UInt32 i = 1; i < 59; ++i)
             {
                 if (i > nextSublimateLevel)
                 {
                     break;
                 }

                 if (!enchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)i))
                 {
                     break;
                 }

                 if (heroLevel < enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_wHeroLevel)
                 {
                     break;
                 }

                 needTotalValue += enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue;

                 if (needTotalValue > currentEnchantValue)
                 {
                     return needTotalValue - currentEnchantValue;
                 }
             }

             return neededEnchantValue;
         }

        /*
         * 武将武功附魂等级升级获取玩家包裹中拥有的武魂数
         */

         private UInt32 _GetEnchantValueInBag()
         {
             // Adds m_dwEnchantValue × owned count for items 39997, 39998 and 39999. An owned item
             // with no config adds nothing.
             UInt32 enchantValue = 0;

             ItemTypeDBData kungfuData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_WUXUE);
             if (null == kungfuData)
             {
                 return enchantValue;
             }

             foreach (KeyValuePair<UInt32, ItemDBData> oPair in kungfuData.m_oItems)
             {
                 // 39997，39998，39999为武魂
                 if (oPair.Value.m_dwItemID == 39997 || oPair.Value.m_dwItemID == 39998 || oPair.Value.m_dwItemID == 39999)
                 {
                     KungfuCfg kungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(oPair.Value.m_dwItemID);
                     if (kungfuCfg != null)
                     {
                         enchantValue += kungfuCfg.m_dwEnchantValue * oPair.Value.m_dwItemNum;
                     }
                 }
             }

             return enchantValue;
         }

         /// <summary>
         /// Takes up to the bag count of one enchant item, subtracting its value from enchantValue.
         /// It returns false when the remaining need is used up exactly or cannot cover a whole
         /// item. In that second case one extra item is still counted, so the last item overshoots
         /// the need. A config missing for an owned item is skipped and returns true.
         /// </summary>
         private bool _ComputeSingleEnchantMaterial(ref List<ItemChangeInfo> items, UInt32 dwItemID, ref UInt32 enchantValue)
         {
            // true tells _ComputeEnchantMaterials to go on to the next item ID, and false tells it
            // to stop.
            bool result = true;

            // When none of this item is owned, nothing is added to items and true is returned, so
            // the caller moves on to the next ID.
            UInt32 count = m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, dwItemID);
            if (count > 0)
            {
                // 获取武功配置表
                KungfuCfg kungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(dwItemID);
                if (kungfuCfg == null)
                {
                    return result;
                }

                UInt32 kungfuExchangeValue = kungfuCfg.m_dwEnchantValue;
                UInt16 itemCnt = 0;

                // Example: a need of 250, a value of 100 and 5 owned. Two items leave 50, and the
                // third cannot be covered but is still counted. itemCnt is 3 and the method
                // returns false.
                for (UInt32 i = 1; i <= count; ++i)
                {
                    if (enchantValue >= kungfuExchangeValue)
                    {
                        enchantValue -= kungfuExchangeValue;
                        itemCnt++;
                    }
                    else
                    {
                        itemCnt++;
                        result = false;
                        break;
                    }

                    // When the need hits exactly 0, the caller stops trying the later items.
                    if (enchantValue == 0)
                    {
                        result = false;
                        break;
                    }
                }

                // 消耗了所有武功材料
                ItemChangeInfo itemInfo = new ItemChangeInfo();
                itemInfo.m_dwItemID = dwItemID;
                // The delta is the number of this item to use. It is stored as UInt16 even though
                // the owned count is a UInt32.
                itemInfo.m_wItemDelta = itemCnt;
                items.Add(itemInfo);
            }

            return result;
         }

        /*
         * 武将武功附灵等级升级需要的武功材料
         */

        public bool _ComputeEnchantMaterials(ref List<ItemChangeInfo> items, UInt32 neededEnchantValue)
        {
            // Items are tried in a fixed order, 39997, 39998 and then 39999, each continuing from
            // the need the earlier ones left.
            UInt32 enchantValue = neededEnchantValue;
            bool result = true;

            result = _ComputeSingleEnchantMaterial(ref items, 39997, ref enchantValue);
            if (!result)
            {
                // A false step means the need was met exactly or overshot, so the earlier items
                // are enough and success is reported at once.
                return true;
            }

            result = _ComputeSingleEnchantMaterial(ref items, 39998, ref enchantValue);
            if (!result)
            {
                return true;
            }

            result = _ComputeSingleEnchantMaterial(ref items, 39999, ref enchantValue);
            if (!result)
            {
                return true;
            }

            // Reaching this point means all three items were used up without meeting the need.
            // false is returned only when none of them was owned. Otherwise the partial list is
            // returned with true.
            if (items.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The cost is the sum of m_nEnchantCost for the tiers reached after adding
        /// max(materialValue, neededEnchantValue), minus the sum for the tiers already reached.
        /// Tiers walk up from quality 1 and subtract each tier's needed value until the remainder
        /// falls short. Example: tiers 100 and 200 with costs 10 and 30, current 150, adding 200.
        /// Before: 150 clears tier 1 (cost 10). After: 350 clears both (cost 40). The cost is 30.
        /// </summary>
        private UInt32 _ComputeEnchantCost(UInt32 currentEnchantValue, UInt32 neededEnchantValue, EnchantInfo enchantInfo, out bool result)
        {
            UInt32 cost = 0;
            result = true;

            // The chosen materials are turned back into a total value using each item's
            // m_dwEnchantValue. This total can exceed neededEnchantValue when the last item
            // overshoots.
            List<ItemChangeInfo> itemChangeInfo = new List<ItemChangeInfo>();

            result = _ComputeEnchantMaterials(ref itemChangeInfo, neededEnchantValue);
            if (!result)
            {
                return cost;
            }

            UInt32 materialValue = 0;
            foreach (ItemChangeInfo itemInfo in itemChangeInfo)
            {
                KungfuCfg kungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(itemInfo.m_dwItemID);
                if (kungfuCfg == null)
                {
                    result = false;
                    return cost;
                }

                materialValue += kungfuCfg.m_dwEnchantValue * itemInfo.m_wItemDelta;
            }

            // 计算玩家当前花费
            int currentCost = 0;
            // currentCost is the sum of enchant costs for tiers already completed by
            // currentEnchantValue alone.
            UInt32 currentTempValue = currentEnchantValue;

            // Quality keys are walked from 1 to 58. A gap in the table stops the walk and reports
            // failure.
            for (UInt32 i = 1; i < 59; ++i)
            {
                if (enchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)i))
                {
                    if (currentTempValue < enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue)
                    {
                        break;
                    }

                    currentTempValue -= enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue;

                    currentCost += enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_nEnchantCost;
                }
                else
                {
                    result = false;
                    break;
                }
            }

            /*
             * 计算提升附灵品质相关的钱
             */

            int expectCost = 0;
            // Uses the larger of the material value and the need, so an overshooting last item can
            // still reach a higher tier.
            UInt32 expectTempValue = currentEnchantValue + (materialValue > neededEnchantValue ? materialValue : neededEnchantValue);

            for (UInt32 i = 1; i < 59; ++i)
            {
                if (enchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)i))
                {
                    if (expectTempValue < enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue)
                    {
                        break;
                    }

                    expectTempValue -= enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue;

                    expectCost += enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_nEnchantCost;
                }
                else
                {
                    result = false;
                    break;
                }
            }

            /*
             * 计算提升附灵品质相关的金钱值
             */

            if (expectCost == currentCost)
            {
                // When no new tier is reached, result is false and the returned cost is 0.
                result = false;
            }

            // An int difference cast to UInt32. If expectCost were ever below currentCost this
            // would wrap around.
            cost = (UInt32)(expectCost - currentCost);

            return cost;
        }

        public ushort GetMinEquipQuality(uint dwTemplateID)
        {
            // Returns the lowest equip quality among equipped pieces, or 0 for an unknown hero.
            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == heroInfo)
            {
                return 0;
            }

            // 0 means "not set yet". Equipment with no config is ignored, and if none has a config
            // the result is 0.
            UInt16 equipQuality = 0;

            foreach (KeyValuePair<EEquipPart, EquipData> oEquipPair in heroInfo.m_oEquipInfo)
            {
                EquipCfg oEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(oEquipPair.Value.m_dwEquipID);
                if (null != oEquipCfg)
                {
                    if (0 == equipQuality || equipQuality > (UInt16)oEquipCfg.m_eEquipQuality)
                    {
                        equipQuality = (UInt16)oEquipCfg.m_eEquipQuality;
                    }
                }
            }

            return equipQuality;
        }

        public ushort GetMinEnchantLevel(uint dwTemplateID)
        {
            // An unknown hero is given the minimum level 1 rather than 0, unlike the other GetMin
            // methods.
            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == heroInfo)
            {
                return 1;
            }

            // Fewer than 6 enchant slots count as the minimum level 1.
            if (heroInfo.m_oEnchantInfo.Count < 6)
            {
                return 1;
            }

            UInt16 equipQuality = UInt16.MaxValue;

            foreach (KeyValuePair<EKungfuPos, UInt32> oEnchantInfo in heroInfo.m_oEnchantInfo)
            {
                // Uses the CalcEnchantLevel overload that takes an ID, while
                // GetEnchantLevelByHeroInfo uses the one that takes a HeroInfo.
                UInt16 wQuality = (UInt16)CalcEnchantLevel(dwTemplateID, oEnchantInfo.Key);
                // The start value is above any quality, so the first slot always replaces it.
                if (equipQuality > wQuality)
                {
                    equipQuality = (UInt16)wQuality;
                }
            }

            return equipQuality;
        }
        
        /*
         * 武将培养相关的协议请求与等级，魂魄，钻石等的变化无关，不需要等协议回调函数执行完毕UI才刷新
         * 因为回调函数只是改变数据，不会具体的改变UI显示
         */
        public bool AutoSkillLevelupReq(uint dwTemplateID, bool bAwake)
        {
            // Only sends the request. bAwake chooses between awake and ordinary skills, and the
            // hero's data changes only through UpdateSkillLevel.
            PtcC2GReq_AutoSkillLevelup oPtc = new PtcC2GReq_AutoSkillLevelup();
            oPtc.m_dwTemplateID = dwTemplateID;
            oPtc.m_bAwake = bAwake;

            if (false == m_poCore.SendProtocol(oPtc, false))
            {
                return false;
            }

            return true;
        }

        public void UpdateSkillLevel(uint dwTemplateID, List<SkillInfo> oSkillLevel)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);

            if (null == oHeroInfo)
            {
                return;
            }

            // Replaces the skill list with the caller's list as given. An unknown hero is ignored.
            oHeroInfo.m_oSkillLevel = oSkillLevel;
        }

        //武将技能升级
        public int GetAutoSkillLevelupCost(uint dwTemplateID, bool bAwake, ushort topLv)
        {
            // Works out locally what auto levelup would cost. Each pass raises the lowest matching
            // skill by one level and adds that level's m_nCostMoney. It stops when the lowest
            // skill reaches topLv, when skill points run out, or when gold cannot pay. An unknown
            // hero returns 0.
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);

            if (null == oHeroInfo)
            {
                return 0;
            }

            // 如果不是觉醒技能，就使用武将的等级
            if (!bAwake)
            {
                // For ordinary skills the cap is always the hero's level, and the topLv argument
                // is ignored.
                topLv = oHeroInfo.m_wLevel;
            }

            // 记录可以升级的单个技能
            List<ushort> levelInfos = new List<ushort>();
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; ++i)
            {
                if (oHeroInfo.m_oSkillLevel[i].m_bAwakeSkill == bAwake)
                {
                    // Only the levels are copied, so the loop below raises these copies and never
                    // changes the hero's skills.
                    levelInfos.Add(oHeroInfo.m_oSkillLevel[i].m_wSkillLevel);
                }
            }


            int cost = 0;
            // When the VIP config needs no skill points, points never limit the loop.
            bool bNotSkillPoint = (CSingletonCore.Instance().Core.GetAccount().GetVipCfg().m_wNeedSkillPoint == 0);
            UInt16 skillPoint = m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint;
            
            // 升级所有的武将技能
            for (;;)
            {
                // 如果有技能点消耗并且剩余的技能点不足的话，就退出
                if (!bNotSkillPoint && skillPoint <= 0)
                {
                    break;
                }

                // 65535 acts as a "none found" marker. With no matching skills minLv stays 65535,
                // which is at or above any ushort topLv, so the loop ends with cost 0.
                ushort minLv = 65535;
                int targetIndex = 0;
                for (int i = 0; i < levelInfos.Count; ++i)
                {
                    if (levelInfos[i] >= minLv)
                    {
                        // Using >= keeps the first index among skills tied at the lowest level.
                        continue;
                    }

                    minLv = levelInfos[i];
                    targetIndex = i;
                }

                // 如果技能等级已经是满级，就退出
                if (minLv >= topLv)
                {
                    break;
                }

                // The row is keyed by the current level, so its cost is the price of going from
                // minLv to minLv + 1.
                SkillLevelCfg xSkillLevelCfg = m_poCore.TableMgr.SkillLevelTable.GetSkillLevelCfg(minLv);
                if (xSkillLevelCfg == null)
                {
                    // 武将技能配置存在问题, 最高级的技能等级, 流程应该不会到这里, 不过即使配置有问题, 也不应该影响游戏
                    return cost;
                }

                // 需要花费的钱
                cost += xSkillLevelCfg.m_nCostMoney;

                // 如果钱不够，就退出
                if ((UInt64)cost > m_poAccount.GetGold())
                {
                    // The step that cannot be paid is taken back out, so the result is what the
                    // player can afford. Example: costs 10 then 30 with 25 gold return 10.
                    return (cost - xSkillLevelCfg.m_nCostMoney);
                }

                // 升级有升级的技能点
                levelInfos[targetIndex]++;
                // Each level step uses one skill point only when the VIP config needs points.
                if (!bNotSkillPoint)
                {
                    skillPoint--;
                }
            }

            return cost;
        }

        /*
         * 武将武功初始化
         */

        public bool AutoAddKungfuReq(uint dwTemplateID)
        {
            // Only sends the request. The hero's kungfu map changes only when UpdateKungfuInfo is
            // called.
            PtcC2GReq_AutoAddKungfu oPtc = new PtcC2GReq_AutoAddKungfu();
            oPtc.m_dwTemplateID = dwTemplateID;

            if (false == m_poCore.SendProtocol(oPtc, false))
            {
                return false;
            }

            return true;
        }

        public void UpdateKungfuInfo(uint dwTemplateID, SortedDictionary<EKungfuPos, UInt32> oKungfuInfo)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);

            if (null == oHeroInfo)
            {
                return;
            }

            // The hero's kungfu map is replaced by the caller's map as given. An unknown hero is
            // ignored.
            oHeroInfo.m_oKungfuInfo = oKungfuInfo;
        }

        /* 获取穿戴装备的等级 */

        public ushort GetMinEquipLevel(uint dwTemplateID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
            {
                return 0;
            }

            // Returns the lowest equip level, or 0 for an unknown hero or one with no equipment.
            UInt16 wEquipLevel = 0;
            foreach (KeyValuePair<EEquipPart, EquipData> oEquipPair in oHeroInfo.m_oEquipInfo)
            {
                // 0 means "not set yet", so a piece with level 0 is passed over in favour of the
                // next piece.
                if (0 == wEquipLevel || wEquipLevel > oEquipPair.Value.m_wEquipLevel)
                {
                    wEquipLevel = oEquipPair.Value.m_wEquipLevel;
                }
            }

            return wEquipLevel;
        }

        /* 获取武将技能的最低等级 */
        public ushort GetMinSkillLevel(uint dwTemplateID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
            {
                return 0;
            }

            // Both awake and ordinary skills count here. Because 0 means not set yet, a skill at
            // level 0 is passed over in favour of the next skill, as in GetMinEquipLevel.
            UInt16 wSkillLevel = 0;
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; ++i)
            {
                if (0 == wSkillLevel || wSkillLevel > oHeroInfo.m_oSkillLevel[i].m_wSkillLevel)
                {
                    wSkillLevel = oHeroInfo.m_oSkillLevel[i].m_wSkillLevel;
                }
            }

            return wSkillLevel;
        }
    }
}
