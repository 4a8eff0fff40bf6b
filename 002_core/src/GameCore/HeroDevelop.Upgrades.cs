/*
 * Client-side hero growth logic: a set of "Can…" checks that read the account's hero data, config
 * tables and gold to decide whether an upgrade is possible or a red-dot notice should show.
 * Matching request methods only build an argument or protocol object and send it with CallRpc or
 * SendProtocol; they do not change local state. Server results are written back through the Update
 * methods. GetSuitIDByHeroInfo caches its result per hero per frame in two dictionaries that must
 * keep the same keys. Skill description text is built by splitting a template on '|', replacing
 * Get…(n) calls with levels, and evaluating the remaining arithmetic through an infix-to-postfix
 * converter and a stack evaluator.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using core;
using System.Text;

namespace GameCore
{
    public partial class HeroDevelop
    {
        #region [--装备精炼--]

        /// <summary>
        /// Simulates feeding refining materials in the order returned by GetCanRefiningItems,
        /// paying gold for each, and returns true as soon as the accumulated exp reaches the
        /// current quality's threshold. Only local copies of gold and exp change; the account is
        /// untouched. Example: 1000 gold, a material costing 300 with 5 owned gives min(1000/300=3,
        /// 5)=3 uses, leaving 100 gold and adding 3 times that material's exp.
        /// </summary>
        public bool CanEquipRefining(uint dwTemplateID, ushort wEquipPart)
        {
            // 功能未开放
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_REFINING).isOpened)
                return false;
            // The raw part number is cast without a range check; an unknown part is rejected
            // further down because the hero's equip dictionary will not contain it.
            EEquipPart eEquipPart = (EEquipPart)wEquipPart;
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return false;
            if (!oHeroInfo.m_oEquipInfo.ContainsKey(eEquipPart))
                return false;
            // Looks up the config of the item currently equipped in that part; a quality at or
            // above QUALITY_END means there is no higher quality to refine toward.
            EquipCfg stEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(oHeroInfo.m_oEquipInfo[eEquipPart].m_dwEquipID);
            // 品质已到达上限
            if (null == stEquipCfg || stEquipCfg.m_eEquipQuality >= EQuality.QUALITY_END)
                return false;
            // The grow config is keyed by the current quality and supplies m_dwQualityExp, the exp
            // total the loop must reach.
            EquipGrowCfg stEquipGrowCfg = m_poCore.TableMgr.EquipGrowTable.GetEquipGrowCfg((ushort)stEquipCfg.m_eEquipQuality);
            if (null == stEquipGrowCfg)
                return false;
            ulong dwGold = m_poAccount.GetGold();
            uint dwCurQualityExp = oHeroInfo.m_oEquipInfo[eEquipPart].m_dwEquipExp;
            // Each pair is (item ID, owned count); the list order decides which materials are
            // spent first in the simulation.
            List<KeyValuePair<uint, uint>> listItems = GetCanRefiningItems(dwTemplateID, (uint)eEquipPart);
            for (int i = 0; i < listItems.Count; i++)
            {
                // stEquipCfg is reused for the material's own config; a material with no config or
                // zero cost is skipped and adds no exp.
                stEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(listItems[i].Key);
                if (null != stEquipCfg && 0 != stEquipCfg.m_nEquipCost)
                {
                    ulong dwNumberCanUse = dwGold / (ulong)stEquipCfg.m_nEquipCost;
                    dwNumberCanUse = (dwNumberCanUse >= listItems[i].Value) ? listItems[i].Value : dwNumberCanUse;
                    // A material that cannot be afforded even once ends the whole check with
                    // false; later entries in the list are not tried.
                    if (0 == dwNumberCanUse)
                        return false;
                    dwGold = dwGold - dwNumberCanUse * (ulong)stEquipCfg.m_nEquipCost;
                    dwCurQualityExp = dwCurQualityExp + stEquipCfg.m_dwEquipExp * (uint)dwNumberCanUse;
                    if (dwCurQualityExp >= stEquipGrowCfg.m_dwQualityExp)
                        return true;
                }
            }
            // Reached only when every material was used up or skipped without reaching the
            // threshold.
            return false;
        }

        #endregion

        #region [--装备强化--]

        /// <summary>
        /// Tries every equipment part and succeeds as soon as one part can level up. Returns
        /// ECRC_HERO_LEVEL_NOT_ENOUGH only when every part reported that code; any other mix of
        /// failures, including a missing item or a table error, is reported as
        /// ECRC_NOT_ENOUGH_GOLD.
        /// </summary>
        public ECliRetCode CanAutoEquipLevelup(uint dwTemplateID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            ushort wHeroLevelNotEnoughCount = 0;
            // Parts run from 1 to EQUIP_PART_END-1, so part value 0 is never checked.
            for (ushort i = 1; i < (ushort)EEquipPart.EQUIP_PART_END; i ++)
            {
                ECliRetCode eIsOk = CanEquipLevelup(dwTemplateID, (EEquipPart)i);
                if (ECliRetCode.ECRC_SUCCESS == eIsOk)
                    return ECliRetCode.ECRC_SUCCESS;
                else if (ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH == eIsOk)
                    ++wHeroLevelNotEnoughCount;
            }
            // Example: if EQUIP_PART_END is 7 there are 6 parts; six level failures give 6+1==7,
            // which selects the hero-level code.
            return ((wHeroLevelNotEnoughCount + 1) == (ushort)EEquipPart.EQUIP_PART_END) ? ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH : ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
        }

        /// <summary>
        /// Checks run in a fixed order: hero exists, part equipped, level cap, next-level config,
        /// gold. The first failing check decides the returned code.
        /// </summary>
        public ECliRetCode CanEquipLevelup(uint dwTemplateID, EEquipPart eEquipPart)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);

            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            if (!oHeroInfo.m_oEquipInfo.ContainsKey(eEquipPart))
                return ECliRetCode.ECRC_EQUIP_NOT_EXIST;

            // An item's level cannot exceed the hero's level, so an item already at the hero level
            // is blocked.
            if (oHeroInfo.m_oEquipInfo[eEquipPart].m_wEquipLevel >= oHeroInfo.m_wLevel)
                return ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH;

            // The cost row is keyed by the target level, which is the current level plus one.
            EquipLevelCfg stCfg = m_poCore.TableMgr.EquipLevelTable.GetEquipLevelCfg((ushort)(oHeroInfo.m_oEquipInfo[eEquipPart].m_wEquipLevel + 1));
            if (null == stCfg)
                return ECliRetCode.ECRC_TABLE_ERROR;

            // Gold is only compared here; the actual deduction happens on the server after
            // EquipLevelup.
            if (m_poAccount.GetGold() < (ulong)stCfg.m_nLevelUpCost)
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Only builds and sends the level-up request, with bOnce passed through unchanged. The
        /// return value reflects whether CallRpc accepted the call, not whether the upgrade
        /// succeeded.
        /// </summary>
        public bool EquipLevelup(uint dwTemplateID, uint iEquipPart, bool bOnce)
        {
            EEquipPart eEquipPart = (EEquipPart)iEquipPart;

            EquipLevelupReqArg oArg = new EquipLevelupReqArg();
            oArg.m_dwRoleID = dwTemplateID;
            oArg.m_eEquipPart = eEquipPart;
            oArg.m_bOnce = bOnce;

            if (!m_poCore.CallRpc((ushort)ERPCFunctionID.RPC_EQUIP_LEVELUP, oArg))
                return false;

            return true;
        }

        #endregion

        #region [--装备熔炼--]

        /// <summary>
        /// Resolves an item ID through several tables: role config, then its equip number, then the
        /// hero equip config, then the per-quality entry, then the field for the part. Any missing
        /// link, or a part outside the six handled cases, yields 0.
        /// </summary>
        public uint GetHeroPartEquipID(uint dwTemplateID, EQuality eQuality, EEquipPart eEquipPart)
        {
            RoleTableCfg oHeroCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == oHeroCfg)
                return 0;

            HeroEquipCfg stCfg = m_poCore.TableMgr.HeroEquipTable.GetHeroEquipCfg(oHeroCfg.m_wEquipNumber);
            if (null == stCfg)
                return 0;
            if (!stCfg.m_oQualityEquip.ContainsKey(eQuality))
                return 0;
            switch (eEquipPart)
            {
                case EEquipPart.EQUIP_PART_WEAPON:
                    return stCfg.m_oQualityEquip[eQuality].m_dwWeapon;
                case EEquipPart.EQUIP_PART_ARMOR:
                    return stCfg.m_oQualityEquip[eQuality].m_dwArmor;
                case EEquipPart.EQUIP_PART_HAND:
                    return stCfg.m_oQualityEquip[eQuality].m_dwHand;
                case EEquipPart.EQUIP_PART_HELMET:
                    return stCfg.m_oQualityEquip[eQuality].m_dwHelmet;
                case EEquipPart.EQUIP_PART_NECKLACE:
                    return stCfg.m_oQualityEquip[eQuality].m_dwNecklace;
                case EEquipPart.EQUIP_PART_TROUSERS:
                    return stCfg.m_oQualityEquip[eQuality].m_dwTrousers;
            }

            return 0;
        }

        /// <summary>
        /// The request argument holds the caller's dictionary object itself rather than a copy. It
        /// maps material IDs to amounts, in the same shape that GetCanRefiningItems produces.
        /// </summary>
        public bool EquipRefining(uint dwTemplateID, uint iEquipPart, SortedDictionary<uint, uint> oEquipIDMap)
        {
            EEquipPart eEquipPart = (EEquipPart)iEquipPart;

            EquipRefiningReqArg oArg = new EquipRefiningReqArg();
            oArg.m_dwRoleID = dwTemplateID;
            oArg.m_eEquipPart = eEquipPart;
            oArg.m_oEquipIDMap = oEquipIDMap;

            if (!m_poCore.CallRpc((ushort)ERPCFunctionID.RPC_EQUIP_REFINING, oArg))
                return false;

            return true;
        }

        #endregion

        #region [--英雄升星--]

        /// <summary>
        /// A notice is shown only when the hero passes CanHeroNotice and a full evolution check
        /// returns success.
        /// </summary>
        public bool CanEvolutionNotice(uint dwTemplateID)
        {
            if (!CanHeroNotice(dwTemplateID))
                return false;

            return ECliRetCode.ECRC_SUCCESS == CanHeroEvolution(dwTemplateID);
        }

        /// <summary>
        /// Checks run in order: hero exists, star below maximum, next-star config, hero fragments,
        /// gold. The first failure decides the returned code.
        /// </summary>
        public ECliRetCode CanHeroEvolution(uint dwTemplateID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            // The maximum star equals the number of rows in the evolution table, so a hero whose
            // star count is at least that many rows cannot evolve.
            if (oHeroInfo.m_wStarLevel >= m_poCore.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg().Count)
                return ECliRetCode.ECRC_HERO_MAX_STAR_LEVEL;

            // The config for the next star supplies both the fragment count and the gold cost.
            HeroEvolutionCfg stCfg = m_poCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg((ushort)(oHeroInfo.m_wStarLevel + 1));
            if (null == stCfg)
                return ECliRetCode.ECRC_HERO_NO_STAR_LEVEL;

            // A fragment item ID of 0 means the hero has no fragment item, which is reported as
            // not enough soul.
            uint dwItemID = GetHeroFragmentItemID(dwTemplateID);
            if (0 == dwItemID || m_poAccount.ItemBag.GetItemCount(dwItemID) < stCfg.m_dwNeededSoulNum)
                return ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL;

            if (m_poAccount.GetGold() < (ulong)stCfg.m_nCostMoney)
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            
            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Sends the evolution request only; local star level and items are not changed here.
        /// </summary>
        public bool HeroEvolution(uint dwTemplateID)
        {
            HeroEvolutionReqArg oArg = new HeroEvolutionReqArg();
            oArg.m_dwRoleID = dwTemplateID;

            if (!m_poCore.CallRpc((ushort)ERPCFunctionID.RPC_HERO_EVOLUTION, oArg))
                return false;

            return true;
        }

        #endregion

        #region [--技能--]

        /// <summary>
        /// Requires at least 20 skill points, which is stricter than CanSkillLevelup's single
        /// point. Returns true if any non-awake skill is below the hero level and its upgrade cost
        /// is affordable.
        /// </summary>
        public bool CanSkillNotice(uint dwTemplateID)
        {
            if (m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint < 20)
                return false;
            
            if (!CanHeroNotice(dwTemplateID))
                return false;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return false;

            bool bCanSkillNotice = false;
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; i++)
            {
                SkillInfo stSkillData = oHeroInfo.m_oSkillLevel[i];
                if (!stSkillData.m_bAwakeSkill)
                {
                    // The cost row is keyed by the skill's current level, the same lookup
                    // CanSkillLevelup uses.
                    SkillLevelCfg stSkillLevelCfg = m_poCore.TableMgr.SkillLevelTable.GetSkillLevelCfg(stSkillData.m_wSkillLevel);
                    if (stSkillData.m_wSkillLevel < oHeroInfo.m_wLevel && null != stSkillLevelCfg && (ulong)stSkillLevelCfg.m_nCostMoney <= m_poAccount.GetGold())
                    {
                        bCanSkillNotice = true;
                        break;
                    }
                }
            }

            return bCanSkillNotice;
        }

        /// <summary>
        /// Scans each partner hero listed in this hero's yoke config. It returns true when a
        /// learned partner can itself evolve, or when the partner's star level exceeds the current
        /// yoke level and the cost for the next yoke level is affordable.
        /// </summary>
        public bool CanYokeSkillNotice(uint dwTemplateID)
        {
            if (!CanHeroNotice(dwTemplateID))
                return false;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return false;

            YokeSkillCfg stYokeSkillCfg = m_poCore.TableMgr.YokeSkillTable.GetYokeSkillCfg(dwTemplateID);
            if (null == stYokeSkillCfg)
                return false;

            foreach (KeyValuePair<uint, List<uint>> oKeyValuePair in stYokeSkillCfg.m_oYokeSkillMap)
            {
                // An unlearned partner counts as yoke level 0, so learning it uses the level-1
                // evolution row.
                ushort wYokeSkillLevel = 0;
                if (oHeroInfo.m_oYokeSkill.ContainsKey(oKeyValuePair.Key))
                {
                    wYokeSkillLevel = oHeroInfo.m_oYokeSkill[oKeyValuePair.Key];
                    // A learned partner that can evolve triggers the notice on its own, before any
                    // yoke cost is checked.
                    if (CanEvolutionNotice(oKeyValuePair.Key))
                        return true;
                }

                HeroInfo oCfgHeroInfo = m_poAccount.GetSingleHero(oKeyValuePair.Key);
                // The yoke level can only rise up to the partner's star level. Example: partner at
                // 3 stars with yoke level 2 checks the cost in evolution row 3.
                if (null != oCfgHeroInfo && oCfgHeroInfo.m_wStarLevel > wYokeSkillLevel)
                {
                    wYokeSkillLevel = (ushort)(wYokeSkillLevel + 1);
                    HeroEvolutionCfg stHeroEvolutionCfg = m_poCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(wYokeSkillLevel);
                    if (null != stHeroEvolutionCfg && m_poAccount.GetGold() >= (ulong)stHeroEvolutionCfg.m_nYokeCostMoney)
                        return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 检测是否有英雄可突破
        /// </summary>
        /// <param name="dwHeroID"></param>
        /// <returns></returns>
        public bool CanBreakThroughNotice(uint dwHeroID)
        {
            //红点提示条件1：当前英雄未上阵
            if (!CanHeroNotice(dwHeroID))
                return false;

            //红点提示条件2： 功能未开启
            if (!m_poCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_BREAK_THROUGH).isOpened)
                return false;

            //红点提示条件3：没有卡牌
            HeroInfo oHero = m_poAccount.GetSingleHero(dwHeroID);
            // A missing hero ends the check.
            if (null == oHero)
                return false;

            //红点提示条件4：没有可突破的孔
            HoleCfg stNextHole = m_poBreakTrough.GetNextHoleCfg(dwHeroID, oHero.m_oBreakThoughInfo.m_btLayer, oHero.m_oBreakThoughInfo.m_btHole);
            // A null hole config means there is no further hole to break through.
            if (null == stNextHole)
                return false;

            //红点提示条件5：无星级
            if (oHero.m_wStarLevel < stNextHole.m_btLayer)
                return false;

            //红点提示条件6：没钱
            if (m_poAccount.GetGold() < stNextHole.m_dwGold)
                return false;

             //红点提示条件7：没材料
            uint dwItemID = m_poCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwBreakThroughItem;
            // The material ID comes from the global config row with key 1; its count must cover
            // the hole's m_dwCommonCount.
            if (m_poAccount.m_oItemBag.GetItemCount(dwItemID) < stNextHole.m_dwCommonCount)
                return false;
            
            return true;
        }

        /// <summary>
        /// A rank-up notice shows when the suit level computed from the hero's current progress
        /// exceeds the stored m_wSuitID.
        /// </summary>
        public bool CanSuitNotice(uint dwTemplateID)
        {
            if (!CanHeroNotice(dwTemplateID))
                return false;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return false;

            if (oHeroInfo.m_wSuitID >= GetSuitIDByHeroInfo(oHeroInfo))
                return false;

            return true;
        }

        /// <summary>
        /// Finds the first skill with the given group ID, then checks in order: level below hero
        /// level, at least one skill point, a cost row for the current level, and gold.
        /// </summary>
        public ECliRetCode CanSkillLevelup(uint dwTemplateID, ushort wSkillGroupID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            SkillInfo stSkillData = null;
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; i++)
            {
                if (oHeroInfo.m_oSkillLevel[i].m_wSkillGroupID == wSkillGroupID)
                {
                    stSkillData = oHeroInfo.m_oSkillLevel[i];
                    break;
                }
            }
            if (null == stSkillData)
                return ECliRetCode.ECRC_SKILL_NOT_EXIST;

            if (stSkillData.m_wSkillLevel >= oHeroInfo.m_wLevel)
                return ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH;

            // m_wSkillPoint is unsigned, so this is effectively a test for zero.
            if (m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint <= 0)
                return ECliRetCode.ECRC_SKILL_POINT_NOT_ENOUGH;

            SkillLevelCfg stSkillLevelCfg = m_poCore.TableMgr.SkillLevelTable.GetSkillLevelCfg(stSkillData.m_wSkillLevel);
            if (null == stSkillLevelCfg)
                return ECliRetCode.ECRC_TABLE_ERROR;

            if (m_poAccount.GetGold() < (ulong)stSkillLevelCfg.m_nCostMoney)
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Sends the skill level-up request only; skill points and gold are updated by later server
        /// data.
        /// </summary>
        public bool SkillLevelup(uint dwTemplateID, ushort wSkillGroupID)
        {
            SkillLevelupReqArg oArg = new SkillLevelupReqArg();
            oArg.m_dwRoleID = dwTemplateID;
            oArg.m_wSkillGroupID = wSkillGroupID;

            if (!m_poCore.CallRpc((ushort)ERPCFunctionID.RPC_SKILL_LEVELUP, oArg))
                return false;

            return true;
        }

        #endregion

        #region [--英雄升级--]

        /// <summary>
        /// The hero's level is capped by the account level. The check passes if the exp medicine
        /// category holds any entry with a nonzero item ID and nonzero count.
        /// </summary>
        public bool CanHeroLevelUp(uint dwHeroID)
        {
            if (!CanHeroNotice(dwHeroID))
                return false;
            
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
                return false;

            if (oHeroInfo.m_wLevel >= m_poAccount.GetLevel())
                return false;

            ItemTypeDBData stItemTypeData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_EXP_MEDICINE);
            if (null == stItemTypeData)
                return false;

            foreach (KeyValuePair<uint, ItemDBData> oKeyValuePair in stItemTypeData.m_oItems)
            {
                if (oKeyValuePair.Value.m_dwItemID > 0 && oKeyValuePair.Value.m_dwItemNum > 0)
                    return true;
            }

            return false;
        }

        #endregion

        #region [--技能点--]

        /// <summary>
        /// The request carries no fields; the result reports only whether the protocol was sent.
        /// </summary>
        public bool BuySkillPoint()
        {
            PtcC2GReq_BuySkillPoint oProtocol = new PtcC2GReq_BuySkillPoint();
            if (!m_poCore.SendProtocol(oProtocol))
                return false;
            return true;
        }

        #endregion

        #region [--协助--]

        /// <summary>
        /// Asks to learn the yoke skill that links dwHeroID with dwYokeHeroID; the new levels
        /// arrive later through UpdateYokeSkill.
        /// </summary>
        public bool LearnYokeSkill(uint dwHeroID, uint dwYokeHeroID)
        {
            PtcC2GReq_LearnYokeSkill oProtocol = new PtcC2GReq_LearnYokeSkill();
            oProtocol.m_dwHeroID = dwHeroID;
            oProtocol.m_dwYokeHeroID = dwYokeHeroID;
            if (!m_poCore.SendProtocol(oProtocol))
                return false;

            return true;
        }

        /// <summary>
        /// Returns 0 when the hero is missing or the partner is not learned, because TryGetValue
        /// leaves the default 0.
        /// </summary>
        public ushort GetYokeLevel(uint dwHeroID, uint dwYokeHeroID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
                return 0;

            ushort wYokeLevel = 0;
            oHeroInfo.m_oYokeSkill.TryGetValue(dwYokeHeroID, out wYokeLevel);
            return wYokeLevel; 
        }

        /// <summary>
        /// Replaces the hero's yoke map with the given dictionary instance rather than merging into
        /// it; a missing hero is ignored.
        /// </summary>
        public void UpdateYokeSkill(uint dwHeroID, SortedDictionary<uint, ushort> oYokeSkill)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
                return;
            oHeroInfo.m_oYokeSkill = oYokeSkill;
        }

        #endregion

        #region [--升阶--]

        /// <summary>
        /// Sends the rank-up request; the resulting ID is stored later through UpdateSuitID.
        /// </summary>
        public bool LevelupSuitReq(uint dwHeroID)
        {
            PtcC2GReq_LevelupSuit oPtc = new PtcC2GReq_LevelupSuit();
            oPtc.m_dwHeroID = dwHeroID;

            if (!m_poCore.SendProtocol(oPtc))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the stored suit ID, not the value GetSuitID computes from current progress.
        /// </summary>
        public ushort GetCurrentSuitLevel(uint dwHeroID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
                return 0;

            return oHeroInfo.m_wSuitID;
        }

        public void UpdateSuitID(uint dwHeroID, ushort wSuitID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (null == oHeroInfo)
                return;

            oHeroInfo.m_wSuitID = wSuitID;
        }

        #endregion

        #region [--武将招募--]

        /// <summary>
        /// The recruit notice is simply whether CanHeroCalling succeeds.
        /// </summary>
        public bool CanHeroCallingNotice(uint dwTemplateID)
        {
            return ECliRetCode.ECRC_SUCCESS == CanHeroCalling(dwTemplateID);
        }

        /// <summary>
        /// Recruiting requires the role to exist in config and the hero not to be owned yet. An
        /// already-owned hero is also reported as ECRC_HERO_NOT_EXIST.
        /// </summary>
        public ECliRetCode CanHeroCalling(uint dwTemplateID)
        {
            RoleTableCfg stRoleCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == stRoleCfg)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null != oHeroInfo)
                return ECliRetCode.ECRC_HERO_NOT_EXIST;

            uint dwTotalSoulNum = 0;
            int dwRequireGold = 0;
            // Adds up the soul and gold costs of every evolution row whose star level is at most
            // the role's starting star. Example: a starting star of 2 sums rows 1 and 2.
            foreach (KeyValuePair<ushort, HeroEvolutionCfg> kp in m_poCore.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg())
            {
                if (kp.Value.m_wHeroStarLevel <= stRoleCfg.m_wStarLevel)
                {
                    dwTotalSoulNum += (uint)kp.Value.m_dwNeededSoulNum;
                    dwRequireGold += kp.Value.m_nCostMoney;
                }
            }

            // The fragments must cover the whole summed requirement, not just one row.
            uint dwCurSoulNum = GetHeroFragmentCount(dwTemplateID);
            if (dwCurSoulNum < dwTotalSoulNum)
                return ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL;

            if (m_poAccount.GetGold() < (ulong)dwRequireGold)
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Sends the recruit request; the new hero appears through later account data.
        /// </summary>
        public bool HeroCalling(uint dwTemplateID)
        {
            PtcC2GReq_HeroCalling oPtc = new PtcC2GReq_HeroCalling();
            oPtc.m_dwRoleID = dwTemplateID;

            if (!m_poCore.SendProtocol(oPtc))
                return false;
            return true;
        }

        #endregion

        #region [--更新--]

        /// <summary>
        /// Overwrites the three skill-point fields with the server values as one set; nothing is
        /// validated.
        /// </summary>
        public void UpdateSkillPoint(ushort wSkillPoint, uint dwPointChangeTime, ushort wBuySkillPointTimes)
        {
            m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint = wSkillPoint;
            m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_dwAddSkillPointTime = dwPointChangeTime;
            m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wBuySkillPointTimes = wBuySkillPointTimes;
        }

        #endregion

        #region [--读取--]

        /// <summary>
        /// Returns the stored time value from m_dwAddSkillPointTime without converting it.
        /// </summary>
        public uint GetAddSkillPointTime()
        {
            return m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_dwAddSkillPointTime;
        }

        /// <summary>
        /// The role config is read through the CSingletonCore instance, while the extra-growth
        /// table comes from m_poCore. The role's suit number selects the config, and the kungfu
        /// level selects the entry; null is returned when any step is missing.
        /// </summary>
        public KungfuGrowExtraData GetKungfuGrowExtraData(uint dwRoleID, ushort wKungfuLevel)
        {
            RoleTableCfg stHero = CSingletonCore.Instance().Core.TableMgr.RoleTable.GetRoleTableCfg(dwRoleID);
            if (null == stHero)
                return null;

            KungfuGrowExtraCfg stCfg = m_poCore.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(stHero.m_wSuitNumber);
            if (null == stCfg)
                return null;

            if (!stCfg.m_oKungfuGrowExtraMap.ContainsKey(wKungfuLevel))
                return null;

            return stCfg.m_oKungfuGrowExtraMap[wKungfuLevel];
        }

        /// <summary>
        /// Returns 0 for an unknown hero; otherwise delegates to the cached computation.
        /// </summary>
        public ushort GetSuitID(uint dwRoleID)
        {
            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwRoleID);
            if (null == oHeroInfo)
                return 0;

            return GetSuitIDByHeroInfo(oHeroInfo);
        }

        /// <summary>
        /// Passing Yes makes GetSuitIDByHeroInfo skip the exclusive-equipment HP and awake-skill
        /// requirements.
        /// </summary>
        public enum EIgnoreAwake
        {
            No = 0,
            Yes = 1,
        }

        /// <summary>
        /// Computes how many suit rows, in ascending key order, the hero satisfies in a row; the
        /// count is the suit level. It first reduces the hero to minimum equip level, minimum equip
        /// quality, kungfu level, meridian level and minimum enchant level. It then walks the suit
        /// table and stops at the first row with an unmet requirement. The result is cached per
        /// hero for the current frame.
        /// </summary>
        public ushort GetSuitIDByHeroInfo(HeroInfo oHeroInfo, EIgnoreAwake ignoreAwake = EIgnoreAwake.No)
        {
            // Both cache dictionaries gain the key together; if m_poHeroSuitID already held the
            // key without a frame entry, Add would throw.
            if (!m_poHeroUpdateFrame.ContainsKey(oHeroInfo.m_dwTemplateID)) {
                m_poHeroUpdateFrame.Add(oHeroInfo.m_dwTemplateID, 0);
                m_poHeroSuitID.Add(oHeroInfo.m_dwTemplateID, 0);
            }
            
            // A hero already computed in the same frame returns the cached value without
            // re-reading tables.
            if (m_poHeroUpdateFrame[oHeroInfo.m_dwTemplateID] == m_poCore.FrameBeginTime) {
                return m_poHeroSuitID[oHeroInfo.m_dwTemplateID];
            }

            var wKungfuLevel = oHeroInfo.m_wKungfuLevel;
            var wMeridiansLevel = (ushort)GetMeridianLevelByHeroInfo(oHeroInfo);
            ushort wEquipQualityDetailCount = 0;
            ushort wEquipLevelDetailCount = 0;
            foreach (KeyValuePair<EEquipPart, EquipData> kp in oHeroInfo.m_oEquipInfo)
            {
                // Zero doubles as the "unset" marker, so a part whose value is 0 is replaced by
                // the next part's value. A hero with no equipment keeps 0 for both minimums.
                if (0 == wEquipLevelDetailCount || wEquipLevelDetailCount > kp.Value.m_wEquipLevel)
                    wEquipLevelDetailCount = kp.Value.m_wEquipLevel;

                EquipCfg stEquipCfg = m_poCore.TableMgr.EquipTable.GetEquipCfg(kp.Value.m_dwEquipID);
                // A missing equip config returns 0 immediately and leaves the cache unchanged, so
                // the next call recomputes.
                if (null == stEquipCfg)
                    return 0;

                if (0 == wEquipQualityDetailCount || wEquipQualityDetailCount > (ushort)stEquipCfg.m_eEquipQuality)
                    wEquipQualityDetailCount = (ushort)stEquipCfg.m_eEquipQuality;
            }

            // Enchant level stays 1 unless every kungfu position has an enchant entry; then it is
            // the lowest enchant level among them.
            ushort wEnchantLevel = 1;
            if (oHeroInfo.m_oEnchantInfo.Count == (ushort)EKungfuPos.KUNGFU_POS_END - 1)
            {
                // Starts at the maximum so the loop can take the lowest enchant quality over all
                // positions.
                wEnchantLevel = ushort.MaxValue;
                foreach (KeyValuePair<EKungfuPos, uint> kp in oHeroInfo.m_oEnchantInfo)
                {
                    EQuality eQuality = CalcEnchantLevel(oHeroInfo, kp.Key);
                    if (wEnchantLevel > (ushort)eQuality)
                        wEnchantLevel = (ushort)eQuality;
                }
            }

            bool isNeedCheckAwake = true;
            HeroAwakeCfg stHeroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(oHeroInfo.m_dwTemplateID);
            // Awake requirements are checked only when the hero has an awake config and the caller
            // does not pass EIgnoreAwake.Yes.
            if (null == stHeroAwakeCfg || ignoreAwake == EIgnoreAwake.Yes)
                isNeedCheckAwake = false;

            // Defaults to 0 when the hero has no exclusive-equipment max-HP attribute.
            int nExclusiveEquipHP = 0;
            oHeroInfo.m_oExclusiveEquipAttr.TryGetValue(EAttribute.ATTR_ADDITIONAL_MAX_HP, out nExclusiveEquipHP);

            ushort wResult = 0;
            // SortedDictionary iterates in ascending key order, which makes the count of leading
            // satisfied rows meaningful as a level.
            SortedDictionary<ushort, SuitCfg> oSuit = m_poCore.TableMgr.SuitTable.GetAllSuitCfg();
            foreach (KeyValuePair<ushort, SuitCfg> kp in oSuit)
            {
                ushort wSkillPassCount = 0;
                ushort wSkillAwakeCount = 0;
                // For this row, counts normal skills at or above m_wSkillLevel and awake skills at
                // or above m_wAwakeSkillLevel.
                for (int j = 0; j < oHeroInfo.m_oSkillLevel.Count; j++)
                {
                    if (oHeroInfo.m_oSkillLevel[j].m_bAwakeSkill)
                    {
                        if (oHeroInfo.m_oSkillLevel[j].m_wSkillLevel >= kp.Value.m_wAwakeSkillLevel)
                            wSkillAwakeCount++;
                    }
                    else
                    {
                        if (kp.Value.m_wSkillLevel <= oHeroInfo.m_oSkillLevel[j].m_wSkillLevel)
                            wSkillPassCount++;
                    }
                }

                // Example: if rows 1 to 3 are met and row 4 needs a higher equip level than the
                // hero's minimum, the loop stops here and the result is 3.
                if (kp.Value.m_wSkillCount > wSkillPassCount ||
                    kp.Value.m_wEquipLevel > wEquipLevelDetailCount ||
                    kp.Value.m_wKungfuLevel > wKungfuLevel ||
                    kp.Value.m_wEquipQuality > wEquipQualityDetailCount ||
                    kp.Value.m_wEnchantLevel > wEnchantLevel ||
                    kp.Value.m_wMeridiansLevel > wMeridiansLevel ||
                    (isNeedCheckAwake && 
                        (kp.Value.m_dwExclusiveEquipHP > nExclusiveEquipHP || kp.Value.m_wAwakeSkillCount > wSkillAwakeCount)))
                {
                    break;
                }

                ++wResult;
            }
            // Records the frame time and result so later calls in the same frame hit the cache.
            m_poHeroUpdateFrame[oHeroInfo.m_dwTemplateID] = m_poCore.FrameBeginTime;
            m_poHeroSuitID[oHeroInfo.m_dwTemplateID] = wResult;
            return wResult;
        }

        /// <summary>
        /// 技能描述没有提供升级多少级对应的提升值，需要手动计算
        /// </summary>
        /// <param name="dwRoleID"></param>
        /// <param name="strSrc"></param>
        /// <param name="deltaLv"></param>
        /// <returns></returns>
        public List<string> GetSkillLevelupDescList(uint dwRoleID, string strSrc, int deltaLv, bool isWeaponSkill = false)
        {
            // Each '$'-separated part is built into its own description string, in order.
            var test = new List<string>();
            var srcs = strSrc.Split('$');
            for (var i = 0; i < srcs.Length; ++i) {
                test.Add(GetSkillLevelupDesc(dwRoleID, srcs[i], deltaLv, isWeaponSkill));
            }
            return test;
        }
        /// <summary>
        /// Builds description text from '|'-separated segments. A segment wrapped in double quotes
        /// is copied without its quotes; any other segment has its Get…(n) calls replaced and is
        /// evaluated, and the result is multiplied by deltaLv. Example: "\"+\"|10*2" with deltaLv 3
        /// gives "+60".
        /// </summary>
        public string GetSkillLevelupDesc(uint dwRoleID, string strSrc, int deltaLv, bool isWeaponSkill = false)
        {
            StringBuilder stb = new StringBuilder();

            string[] strArray = strSrc.Split('|');
            foreach (string s in strArray)
            {
                //有"-号"表示后台提供的字符，直接显示
                if (s.Length >= 2 && '"' == s[0] && '"' == s[s.Length - 1]) {
                    stb.Append(s.Substring(1, s.Length - 2));
                } else {
                    // The formula is transformed with bNextStarLevel false, so yoke levels are the
                    // current ones.
                    string value = _Calculate(_GetTransformString(dwRoleID, s, false, isWeaponSkill));
                    // A segment that is not pure arithmetic evaluates to "" and is appended as
                    // empty, with no multiplication.
                    if (!string.IsNullOrEmpty(value)) {
                        // Both parsing and formatting use the current culture, so the decimal
                        // separator stays consistent within this round trip.
                        double t = System.Convert.ToDouble(value) * deltaLv;
                        value = t.ToString();
                    }
                    stb.Append(value);
                }
                
            }
            
            return stb.ToString();
        }
        /// <summary>
        /// </summary>
        /// <param name="dwRoleID"></param>
        /// <param name="strSrc"></param>
        /// <param name="bNextStarLevel"></param>
        /// <param name="isWeaponSkill"></param>
        /// <returns></returns>
        public string GetSkillDesc(uint dwRoleID, string strSrc, bool bNextStarLevel = false, bool isWeaponSkill = false)
        {
            StringBuilder stb = new StringBuilder();

            string[] strArray = strSrc.Split('|');
            foreach (string s in strArray)
            {
                //有"-号"表示后台提供的字符，直接显示
                if (s.Length >= 2 && '"' == s[0] && '"' == s[s.Length - 1])
                    stb.Append(s.Substring(1, s.Length - 2));
                else
                    stb.Append(_Calculate(_GetTransformString(dwRoleID, s, bNextStarLevel, isWeaponSkill)));
            }

            return stb.ToString();
        }

        /// <summary>
        /// Evaluates an arithmetic string, returning "" unless it contains only digits, '.', + - *
        /// / and parentheses. Example: "2+3*4" becomes postfix 2 3 4 * + and evaluates to 14.
        /// </summary>
        private string _Calculate(string strFormula)
        {
            if (!Regex.IsMatch(strFormula, @"^[0-9.+*/()-]+$"))
                return "";
            List<string> oPostfixExp = _GetPostfixExp(strFormula);
            Stack<double> oOpreat = new Stack<double>();
            for (int i = 0; i < oPostfixExp.Count; i ++)
            {
                string strCurExp = oPostfixExp[i];
                if (strCurExp == "+")
                    oOpreat.Push(oOpreat.Pop() + oOpreat.Pop());
                else if (strCurExp == "-")
                {
                    // The first pop is the right operand, so for 8-3 the stack pops 3 and then 8
                    // and pushes 5; division uses the same order.
                    double dwTemp1 = oOpreat.Pop();
                    double dwTemp2 = oOpreat.Pop();
                    oOpreat.Push(dwTemp2 - dwTemp1);
                }
                else if (strCurExp == "*")
                    oOpreat.Push(oOpreat.Pop() * oOpreat.Pop());
                else if (strCurExp == "/")
                {
                    double dwTemp1 = oOpreat.Pop();
                    double dwTemp2 = oOpreat.Pop();
                    oOpreat.Push(dwTemp2 / dwTemp1);
                }
                else
                {
                    double dwValue = 0;
                    // A malformed number such as "1.2.3" fails TryParse and is pushed as 0.
                    double.TryParse(strCurExp, out dwValue);
                    oOpreat.Push(dwValue);
                }
            }
            // An expression with too few operands, such as a leading minus, makes Pop throw
            // InvalidOperationException; division by zero yields an infinite double rather than an
            // error.
            return oOpreat.Pop().ToString();
        }

        /// <summary>
        /// Converts infix to postfix with an operator stack. Consecutive digits and dots form one
        /// number token. A ')' pops operators to the output until its '(' and then drops both. An
        /// incoming * or / sits above a + or - on the stack; otherwise stacked operators are
        /// emitted first. Example: "(1+2)*3" gives 1 2 + 3 *.
        /// </summary>
        private List<string> _GetPostfixExp(string strFormula)
        {
            List<string> oPostfixExp = new List<string>();
            Stack<char> oOperat = new Stack<char>();

            for (int i = 0; i < strFormula.Length; i ++)
            {
                if ((strFormula[i] >= '0' && strFormula[i] <= '9') || strFormula[i] == '.')
                {
                    string strVal = new string(strFormula[i], 1);
                    for (; strFormula.Length > i + 1 && (
                        (strFormula[i + 1] >= '0' && strFormula[i + 1] <= '9') || strFormula[i + 1] == '.'); i++)
                        strVal = strVal + strFormula[i + 1];
                    oPostfixExp.Add(strVal);
                    continue;
                }

                // '(' is always stacked, and any operator is stacked when the stack is empty.
                if (strFormula[i] == '(' || oOperat.Count == 0)
                {
                    oOperat.Push(strFormula[i]);
                    continue;
                }

                while (oOperat.Count > 0)
                {
                    char cTemp = oOperat.Pop();
                    if (cTemp == '(')
                    {
                        // When the current character is ')', the matching '(' stays popped and
                        // nothing is pushed, which removes the pair.
                        if (strFormula[i] != ')')
                        {
                            oOperat.Push(cTemp);
                            oOperat.Push(strFormula[i]);
                        }
                        break;
                    }
                    else if ((cTemp == '+' || cTemp == '-') && (strFormula[i] == '*' || strFormula[i] == '/'))
                    {
                        oOperat.Push(cTemp);
                        oOperat.Push(strFormula[i]);
                        break;
                    }
                    else
                    {
                        // Operators of equal or higher precedence are emitted, which makes
                        // same-level operators left-associative: "8-3-1" becomes 8 3 - 1 -.
                        oPostfixExp.Add(new string(cTemp, 1));
                        if (oOperat.Count == 0)
                        {
                            oOperat.Push(strFormula[i]);
                            break;
                        }
                    }
                }
            }

            // Operators left on the stack are emitted from top to bottom.
            while (oOperat.Count > 0)
            {
                oPostfixExp.Add(new string(oOperat.Pop(), 1));
            }

            return oPostfixExp;
        }

        /// <summary>
        /// 转译#类型的字符串，Regex.Replace替换方法无法获取ushort类型的值，所以需要自己解析字符串
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
        private string _GetTransformString(uint dwRoleID, string strSrc, bool bNextStarLevel, bool isWeaponSkill)
        {
            // The lazy pattern matches from "Get" up to the first "(digits)". The method name is
            // the match with the number and two parentheses cut off. Unknown names leave wNum at
            // 0, so the call text becomes "0".
            MatchCollection oMC = Regex.Matches(strSrc, @"Get.*?\(\d+\)");

            foreach (Match match in oMC)
            {
                Match matchNum = Regex.Match(match.ToString(), @"\d+");
                ushort wNum = 0;
                string strMethod = match.ToString().Substring(0, match.Length - matchNum.Length - 2);
                switch(strMethod)
                {
                    case "GetBuffLevel":
                        // ushort.Parse throws OverflowException when the argument exceeds 65535.
                        wNum = _GetBuffLevel(dwRoleID, ushort.Parse(matchNum.ToString()), isWeaponSkill);
                        break;
                    case "GetSkillLevel":
                        wNum = _GetSkillLevel(dwRoleID, uint.Parse(matchNum.ToString()), isWeaponSkill);
                        break;
                    case "GetYokeSkillLevel":
                        // A yoke partner not yet learned is shown as level 1. If the hero itself
                        // is missing, wNum stays 0 before the next-star increment.
                        HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwRoleID);
                        if (null != oHeroInfo)
                        {
                            uint dwYokeSkillHeroID = uint.Parse(matchNum.ToString());
                            if (oHeroInfo.m_oYokeSkill.ContainsKey(dwYokeSkillHeroID))
                                wNum = oHeroInfo.m_oYokeSkill[dwYokeSkillHeroID];
                            else
                                wNum = 1;
                        }
                        if (bNextStarLevel)
                            ++wNum;
                        break;
                    case "GetHeroStarLevel":
                        wNum = GetHeroStarLevel(dwRoleID);
                        break;
                }
                // Replace swaps every occurrence of the same call text, so a repeated call is
                // resolved on its first match.
                strSrc = strSrc.Replace(match.ToString(), wNum.ToString());
            }

            return strSrc;
        }

        /// <summary>
        /// 获取神兵的技能等级
        /// </summary>
        /// <param name="weaponID"></param>
        /// <returns></returns>
        private ushort _GetWeaponSkillLevel(uint weaponID)
        {
            // The skill level is the weapon's stars beyond the acquiring star plus one, with a
            // minimum of 1. Example: 5 stars with m_wAcquiredStar 3 gives 3; fewer than 3 stars
            // gives 1.
            WeaponInfo weapon = core.item.WeaponMgr.GetWeaponInfo(weaponID);
            WeaponBuffCfg stWeaponBuffCfg = m_poCore.TableMgr.WeaponBuffTable.GetWeaponBuffCfg(weaponID);
            if (weapon == null || stWeaponBuffCfg == null) {
                return 1;
            }

            if (weapon.m_wStarCount < stWeaponBuffCfg.m_wAcquiredStar) {
                return 1;
            } else {
                return (ushort)(weapon.m_wStarCount - stWeaponBuffCfg.m_wAcquiredStar + 1);
            }
        }

        /// <summary>
        /// 获取英雄突破的光环
        /// </summary>
        /// <param name="dwRoleID"></param>
        /// <returns></returns>
        private ushort _GetBreakThroughBuff(uint dwRoleID)
        {
            // Returns the break-through buff ID for the role, or 0 when the role has no
            // break-through config.
            BreakThroughCfg cfg = m_poCore.TableMgr.BreakThroughTable.GetBreakThroughCfg(dwRoleID);

            if (cfg == null)
                return 0;

            return cfg.m_wBuffID;
        }

        #endregion
    }
}
