/*
 * Static helpers that read and change weapon state kept in the account summary of the core
 * singleton. Actions such as equip, compound, level-up, godcast and decompose fill a send-protocol
 * template with IDs and pass it to SendProtocol or CallRpc. Equip and unequip change local hero
 * and weapon links only after the send reports success. Attribute queries read config tables and
 * scale base and growth values by the star rate, then add godcast and bless bonuses. The notice
 * checks compare the account's gold and bag counts against the next cost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using GameCore;

namespace core.item
{
    /// <summary>
    /// Holds no instance state; each method fetches the core from CSingletonCore on every call, so
    /// it always reads the current account data.
    /// </summary>
    public class WeaponMgr
    {
        /// <summary>
        /// Divisor that turns a star-rate table entry into a multiplier, e.g. a rate of 12000 gives
        /// 12000 / 10000 = 1.2 and 10000 gives 1.0.
        /// </summary>
        public const float StarRateBase = 10000.0f;

        /// <summary>
        /// Returns the record for an owned weapon from the account's weapon store, or null when the
        /// weapon is not in the store; most other methods use this as their ownership check.
        /// </summary>
        public static WeaponInfo GetWeaponInfo(uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            WeaponInfo weaponInfo;
            if (core.Account.AccountInfo.m_oAccountSummary.m_oWeaponStore.TryGetValue(weaponID, out weaponInfo))
            {
                return weaponInfo;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetWeaponInfo, never returns null: for an unowned weapon it builds a throwaway
        /// record that is not added to the store, so callers such as the notice checks can read its
        /// fields without a null test.
        /// </summary>
        public static WeaponInfo GetWeaponInfo2(uint weaponID)
        {
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo == null)
            {
                weaponInfo = new WeaponInfo();
                weaponInfo.m_dwID = weaponID;
                // The placeholder's breakthrough star comes from the next breakthrough config
                // after star 0, the same way AddNewWeaponInfo seeds a new weapon; its star count
                // is left at the type's default.
                StarCompoundTable.StarCompoundCfg nextCompound = CSingletonCore.Instance().Core.WeaponBreakThroughTable.GetNextCompound(weaponInfo.m_dwID, 0);
                if (nextCompound != null)
                {
                    weaponInfo.m_wBreakThroughStar = nextCompound.star;
                }
            }
            return weaponInfo;
        }

        /// <summary>
        /// Reads the hero's cached m_oWeapon, but only when m_dwWeaponID is nonzero, because
        /// LocalUnEquip clears the ID and leaves the cached object in place.
        /// </summary>
        public static WeaponInfo GetHeroWeaponInfo(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo singleHero = core.Account.GetSingleHero(heroID);
            if (singleHero == null || singleHero.m_dwWeaponID == 0u)
            {
                return null;
            }
            return singleHero.m_oWeapon;
        }

        /// <summary>
        /// Seeds a newly gained weapon at level 1 and star 1 with no equipped hero. Its
        /// breakthrough star is the first breakthrough config's star, and it is then stored under
        /// its own ID.
        /// </summary>
        public static void AddNewWeaponInfo(uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            WeaponInfo weaponInfo = new WeaponInfo();

            weaponInfo.m_dwID = weaponID;
            weaponInfo.m_wLevel = 1;
            weaponInfo.m_dwEquippedHeroID = 0;
            weaponInfo.m_wStarCount = 1;
            StarCompoundTable.StarCompoundCfg nextCompound = core.WeaponBreakThroughTable.GetNextCompound(weaponInfo.m_dwID, 0);
            if (nextCompound != null)
            {
                weaponInfo.m_wBreakThroughStar = nextCompound.star;
            }
            core.Account.AccountInfo.m_oAccountSummary.m_oWeaponStore.Add(weaponID, weaponInfo);
        }

        /// <summary>
        /// Returns false when the weapon feature is closed, the hero is missing or the weapon is
        /// not owned. It returns true without sending when the hero already holds this weapon, and
        /// otherwise returns the result of the send.
        /// </summary>
        public static bool Equip(uint heroID, uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_REAL_WEAPON).isOpened)
            {
                return false;
            }
            HeroInfo heroInfo = core.Account.GetSingleHero(heroID);
            if (heroInfo == null)
            {
                return false;
            }
            if (weaponID == heroInfo.m_dwWeaponID)
            {
                return true;
            }
            // Ownership is checked before building the request, so an unowned weapon ID never
            // reaches the server.
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo == null)
            {
                return false;
            }
            // The template is looked up by protocol number and cast with as, so the fields set
            // below rely on the template being of this type.
            PtcC2GReq_EquipWeapon ptcC2GReq_EquipWeapon = core.GetSendProtocolTemplate(1002u) as PtcC2GReq_EquipWeapon;
            ptcC2GReq_EquipWeapon.m_dwHeroID = heroID;
            ptcC2GReq_EquipWeapon.m_dwWeaponID = weaponID;
            // Local links change only after SendProtocol reports success, so a failed send leaves
            // both hero and weapon as they were.
            if (core.SendProtocol(ptcC2GReq_EquipWeapon, false))
            {
                // Clears the target hero's current weapon first, then detaches this weapon from
                // whichever hero held it before (LocalUnEquip returns early when no hero or weapon
                // is found), and only then links hero and weapon. This way neither hero is left
                // pointing at the moved weapon.
                WeaponMgr.LocalUnEquip(heroID);
                WeaponMgr.LocalUnEquip(weaponInfo.m_dwEquippedHeroID);
                WeaponMgr.LocalEquip(heroInfo, weaponInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fails on a closed feature, a missing hero, a hero with no weapon (ID 0) or a weapon
        /// record that is not in the store. The local clear happens only after the send succeeds.
        /// </summary>
        public static bool UnEquip(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_REAL_WEAPON).isOpened)
            {
                return false;
            }
            HeroInfo singleHero = core.Account.GetSingleHero(heroID);
            if (singleHero == null)
            {
                return false;
            }
            if (singleHero.m_dwWeaponID == 0u)
            {
                return false;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(singleHero.m_dwWeaponID);
            if (weaponInfo == null)
            {
                return false;
            }
            PtcC2GReq_UnEquipWeapon ptcC2GReq_UnEquipWeapon = core.GetSendProtocolTemplate(1003u) as PtcC2GReq_UnEquipWeapon;
            ptcC2GReq_UnEquipWeapon.m_dwHeroID = heroID;
            if (core.SendProtocol(ptcC2GReq_UnEquipWeapon, false))
            {
                WeaponMgr.LocalUnEquip(heroID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the hero already has no weapon, so Equip can call it without checks.
        /// It returns false when the hero or the weapon record is missing. Otherwise it zeroes both
        /// sides of the link.
        /// </summary>
        private static bool LocalUnEquip(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo singleHero = core.Account.GetSingleHero(heroID);
            if (singleHero == null)
            {
                return false;
            }
            if (singleHero.m_dwWeaponID == 0u)
            {
                return true;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(singleHero.m_dwWeaponID);
            if (weaponInfo == null)
            {
                return false;
            }
            weaponInfo.m_dwEquippedHeroID = 0u;
            singleHero.m_dwWeaponID = 0u;
            // The hero keeps a reference to the weapon object even though its weapon ID is now 0;
            // GetHeroWeaponInfo and the other readers test the ID, not this reference.
            singleHero.m_oWeapon = weaponInfo;
            return true;
        }

        /// <summary>
        /// Stores the hero's template ID on the weapon, and the weapon ID and object on the hero,
        /// so lookups work from either side.
        /// </summary>
        private static void LocalEquip(HeroInfo heroInfo, WeaponInfo weapon)
        {
            weapon.m_dwEquippedHeroID = heroInfo.m_dwTemplateID;
            heroInfo.m_dwWeaponID = weapon.m_dwID;
            heroInfo.m_oWeapon = weapon;
        }

        /// <summary>
        /// Asks the server to raise the weapon by one star, but only after a compound config for
        /// that target star is found. The bool result is the CallRpc result, and no local state
        /// changes here.
        /// </summary>
        public static bool Compound(uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_REAL_WEAPON).isOpened)
            {
                return false;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            // The target star is the current star count plus one, or 1 when the weapon is not
            // owned yet: an unowned weapon looks up star 1, and one at 3 stars looks up star 4.
            ushort num = 1;
            if (weaponInfo != null)
            {
                num = (ushort)(weaponInfo.m_wStarCount + 1);
            }
            StarCompoundTable.StarCompoundCfg compound = core.WeaponCompoundTable.GetCompound(weaponID, num);
            if (compound == null)
            {
                return false;
            }
            WeaponIDArg weaponIDArg = (core.GetSendProtocolTemplate(1004u) as WeaponIDArg);
            weaponIDArg.m_dwWeaponID = weaponID;
            return core.CallRpc(1004u, weaponIDArg, false);
        }

        /// <summary>
        /// Unlike Compound, does no local config check: it sends the weapon ID as soon as the
        /// weapon feature is open.
        /// </summary>
        public static bool BreakThrough(uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_REAL_WEAPON).isOpened)
            {
                return false;
            }
            WeaponIDArg weaponIDArg = (core.GetSendProtocolTemplate(1037u) as WeaponIDArg);
            weaponIDArg.m_dwWeaponID = weaponID;
            return core.CallRpc(1037u, weaponIDArg, false);
        }

        /// <summary>
        /// Same shape as BreakThrough with a different protocol number; gold and level limits are
        /// not checked here (see CanLevelNotice).
        /// </summary>
        public static bool Levelup(uint weaponID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (!core.Account.IsFeatureOpened(EOpenFeature.FEATURE_REAL_WEAPON).isOpened)
            {
                return false;
            }
            WeaponIDArg weaponIDArg = (core.GetSendProtocolTemplate(1005u) as WeaponIDArg);
            weaponIDArg.m_dwWeaponID = weaponID;
            return core.CallRpc(1005u, weaponIDArg, false);
        }

        /// <summary>
        /// Applies the weapon's buff to the hero's battle unit. It returns true with nothing added
        /// when the hero has no weapon. It returns false when the weapon record, battle unit, buff
        /// list or buff config is missing, or when the star count is below the buff's acquired
        /// star.
        /// </summary>
        public static bool AddBuff(uint heroID)
        {
            CCore core = CSingletonCore.Instance().Core;
            HeroInfo singleHero = core.Account.GetSingleHero(heroID);
            if (singleHero == null)
            {
                return false;
            }
            if (singleHero.m_dwWeaponID == 0u)
            {
                return true;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(singleHero.m_dwWeaponID);
            if (weaponInfo == null)
            {
                return false;
            }
            CUnit battleHeroUnit = core.Account.GetBattleHeroUnit(heroID);
            if (battleHeroUnit == null)
            {
                return false;
            }
            global::core.buff.BuffList buffList = battleHeroUnit.GetComponent(global::core.unit.EUnitComponentType.BuffList) as global::core.buff.BuffList;
            if (buffList == null)
            {
                return false;
            }
            WeaponBuffCfg weaponBuffCfg = core.TableMgr.WeaponBuffTable.GetWeaponBuffCfg(weaponInfo.m_dwID);
            if (weaponBuffCfg != null && weaponInfo.m_wStarCount >= weaponBuffCfg.m_wAcquiredStar)
            {
                // The buff level starts at 1 on the acquired star and rises one per extra star:
                // with 5 stars and an acquired star of 3 the level is 5 - 3 + 1 = 3.
                ushort level = (ushort)(weaponInfo.m_wStarCount - weaponBuffCfg.m_wAcquiredStar + 1);
                buffList.AddBuff(weaponBuffCfg.m_wBuffID, level, battleHeroUnit.UnitID, global::core.buff.EBuffSource.Other, weaponInfo.m_dwID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same level formula as AddBuff but only reads data. It returns 0 for a null
        /// hero, no weapon, an unowned weapon or a star count below the acquired star, so 0 means
        /// no buff.
        /// </summary>
        public static ushort GetBuffLevel(HeroInfo heroInfo)
        {
            if (heroInfo == null)
            {
                return 0;
            }
            if (heroInfo.m_dwWeaponID == 0u)
            {
                return 0;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(heroInfo.m_dwWeaponID);
            if (weaponInfo == null)
            {
                return 0;
            }
            var core = CSingletonCore.Instance();
            var weaponBuffCfg = core.Core.TableMgr.WeaponBuffTable.GetWeaponBuffCfg(weaponInfo.m_dwID);
            if (weaponBuffCfg != null && weaponInfo.m_wStarCount >= weaponBuffCfg.m_wAcquiredStar)
            {
                var level = weaponInfo.m_wStarCount - weaponBuffCfg.m_wAcquiredStar + 1;
                return (ushort)level;
            }
            return 0;
        }

        /// <summary>
        /// Returns an empty list when the weapon has no attribute config for this hero type or is
        /// not owned. Otherwise each base attribute is scaled by the star-rate multiplier, which
        /// stays 1.0 when the star table has no entry.
        /// </summary>
        public static List<EffectItem> GetBaseAttr(uint weaponID, EHeroType heroType)
        {
            List<EffectItem> list = new List<EffectItem>();
            CCore core = CSingletonCore.Instance().Core;
            WeaponAttrTable.AttrCfg weaponAttr = core.WeaponAttrTable.GetWeaponAttr(weaponID, heroType);
            if (weaponAttr == null)
            {
                return list;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo == null)
            {
                return list;
            }
            float coefficient = 1.0f;
            WeaponStarRate weaponStarRate = core.TableMgr.WeaponStarTable.GetWeaponStarRate(weaponInfo.m_wStarCount);
            if (weaponStarRate != null)
            {
                coefficient = (float)weaponStarRate.m_dwRate / WeaponMgr.StarRateBase;
            }
            for (int i = 0; i < weaponAttr.baseAttrs.Count; i++)
            {
                EffectItem effectItem = new EffectItem();
                effectItem.nAttrType = weaponAttr.baseAttrs[i].type;
                // The uint cast drops the fraction: a base value of 7 at a 1.25 multiplier gives
                // 8.75, stored as 8.
                effectItem.dwEffectValue = (uint)(weaponAttr.baseAttrs[i].value * coefficient);
                list.Add(effectItem);
            }
            return list;
        }

        /// <summary>
        /// Growth values are multiplied by the weapon level and by the star multiplier: a growth of
        /// 5 at level 10 and 1.2 gives 5 * 10 * 1.2 = 60.
        /// </summary>
        public static List<EffectItem> GetGrowthAttr(uint weaponID, EHeroType heroType)
        {
            List<EffectItem> list = new List<EffectItem>();
            CCore core = CSingletonCore.Instance().Core;
            WeaponAttrTable.AttrCfg weaponAttr = core.WeaponAttrTable.GetWeaponAttr(weaponID, heroType);
            if (weaponAttr == null)
            {
                return list;
            }
            WeaponInfo weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo == null)
            {
                return list;
            }
            float coefficient = 1.0f;
            WeaponStarRate weaponStarRate = core.TableMgr.WeaponStarTable.GetWeaponStarRate(weaponInfo.m_wStarCount);
            if (weaponStarRate != null)
            {
                coefficient = (float)weaponStarRate.m_dwRate / WeaponMgr.StarRateBase;
            }
            for (int i = 0; i < weaponAttr.growthAttrs.Count; i++)
            {
                EffectItem effectItem = new EffectItem();
                effectItem.nAttrType = weaponAttr.growthAttrs[i].type;
                effectItem.dwEffectValue = (uint)(weaponAttr.growthAttrs[i].value * (float)weaponInfo.m_wLevel * coefficient);
                list.Add(effectItem);
            }
            return list;
        }

        /// <summary>
        /// Adds an entry holding two values, base plus growth times rate and base plus growth times
        /// level. The entry is added only when the second is above zero. SortedDictionary.Add
        /// throws on a key that is already present, so each attribute can be added once per
        /// dictionary.
        /// </summary>
        private static void AddGocastAttr(SortedDictionary<EAttribute, List<uint>> oGodcastAttr, EAttribute attr, uint basevalue, uint growvalue, uint rate,
            uint level)
        {
            var base4UI = (uint)(basevalue + (growvalue * rate));
            var base4Func = (uint)(basevalue + (growvalue * level));
            if (base4Func > 0)
            {
                oGodcastAttr.Add(attr, new List<uint>(){base4UI, base4Func});
            }
        }

        /// <summary>
        /// Variant for one level's growth: the first value is growth scaled by a float rate with
        /// the fraction dropped, the second is the raw growth, and nothing is added for zero
        /// growth.
        /// </summary>
        private static void AddGocastSingleLevelAttr(SortedDictionary<EAttribute, List<uint>> oGodcastAttr, EAttribute attr, uint growvalue, float rate)
        {
            var base4UI = (uint)(growvalue * rate);
            var base4Func = growvalue;
            if (base4Func > 0)
            {
                oGodcastAttr.Add(attr, new List<uint>(){base4UI, base4Func});
            }
        }

        /// <summary>
        /// For each godcast attribute it gives [value at the previous level, value at the current
        /// level]. Only lines whose hero type matches exactly are used. The result is empty when
        /// the weapon is not owned, has godcast level 0 or has no godcast attribute config.
        /// </summary>
        public static SortedDictionary<EAttribute, List<uint>> GetGodcastAttr4UI(uint weaponID, EHeroType heroType)
        {
            var attrList = new SortedDictionary<EAttribute, List<uint>>();
            var core = CSingletonCore.Instance().Core;
            var weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo != null && weaponInfo.m_oGodcastInfo.m_dwLevel > 0)
            {
                var levelCfg = core.TableMgr.GodcastLevelTable.GetGodcastLevelCfg(weaponInfo.m_oGodcastInfo.m_dwLevel);
                // The m_dwLevel > 0 check above keeps levelBefore at 0 or more; at level 1 the
                // first value is the bare base.
                var levelBefore = weaponInfo.m_oGodcastInfo.m_dwLevel - 1;
                var levelCurrent = weaponInfo.m_oGodcastInfo.m_dwLevel;
                var attrCfg = core.TableMgr.GodcastAttrTable.GetGodcastAttrCfg(weaponInfo.m_dwID);
                if (attrCfg != null)
                {
                    foreach (var item in attrCfg.m_oAttrLines)
                    {
                        if (item.m_eHeroType == heroType)
                        {
                            // Example with base HP 100, growth 20 and level 3: the entry is [100 +
                            // 20 * 2, 100 + 20 * 3] = [140, 160]. A second matching line with
                            // nonzero values would hit Add on a key that already exists.
                            WeaponMgr.AddGocastAttr(attrList, EAttribute.ATTR_ADDITIONAL_MAX_HP, item.m_dwBaseHP, item.m_dwGrowHP, levelBefore,
                                levelCurrent);
                            WeaponMgr.AddGocastAttr(attrList, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, item.m_dwBasePhysicalAttack,
                                item.m_dwGrowPhysicalAttack, levelBefore, levelCurrent);
                            WeaponMgr.AddGocastAttr(attrList, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, item.m_dwBasePhysicalDefence,
                                item.m_dwGrowPhysicalDefence, levelBefore, levelCurrent);
                            WeaponMgr.AddGocastAttr(attrList, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, item.m_dwBaseMagicalAttack, item.m_dwGrowMagicalAttack,
                                levelBefore, levelCurrent);
                            WeaponMgr.AddGocastAttr(attrList, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, item.m_dwBaseMagicalDefence,
                                item.m_dwGrowMagicalDefence, levelBefore, levelCurrent);
                        }
                    }
                }
            }
            return attrList;
        }

        /// <summary>
        /// Sums base and growth values per attribute type into one sorted map. Both lists are empty
        /// for an unowned weapon, so the result is empty then too.
        /// </summary>
        public static SortedDictionary<EAttribute, uint> GetAttr(uint weaponID, EHeroType heroType)
        {
            List<EffectItem> baseAttr = WeaponMgr.GetBaseAttr(weaponID, heroType);
            List<EffectItem> growthAttr = WeaponMgr.GetGrowthAttr(weaponID, heroType);
            SortedDictionary<EAttribute, uint> sortedDictionary = new SortedDictionary<EAttribute, uint>();
            for (int i = 0; i < baseAttr.Count; i++)
            {
                EffectItem effectItem = baseAttr[i];
                if (sortedDictionary.ContainsKey(effectItem.nAttrType))
                {
                    sortedDictionary[effectItem.nAttrType] += effectItem.dwEffectValue;
                }
                else
                {
                    sortedDictionary.Add(effectItem.nAttrType, effectItem.dwEffectValue);
                }
            }
            for (int j = 0; j < growthAttr.Count; j++)
            {
                EffectItem effectItem2 = growthAttr[j];
                if (sortedDictionary.ContainsKey(effectItem2.nAttrType))
                {
                    sortedDictionary[effectItem2.nAttrType] += effectItem2.dwEffectValue;
                }
                else
                {
                    sortedDictionary.Add(effectItem2.nAttrType, effectItem2.dwEffectValue);
                }
            }
            return sortedDictionary;
        }

        /// <summary>
        /// Gives, for each key in afterAttr, the after value minus the before value, or the after
        /// value alone when the key is new. Keys only present in beforeAttr are left out. For
        /// example, before 10 and after 15 gives 5.
        /// </summary>
        public static SortedDictionary<EAttribute, uint> GetAttrChange(SortedDictionary<EAttribute, uint> beforeAttr, SortedDictionary<EAttribute, uint> afterAttr)
        {
            SortedDictionary<EAttribute, uint> sortedDictionary = new SortedDictionary<EAttribute, uint>();
            foreach (KeyValuePair<EAttribute, uint> current in afterAttr)
            {
                if (beforeAttr.ContainsKey(current.Key))
                {
                    sortedDictionary.Add(current.Key, current.Value - beforeAttr[current.Key]);
                }
                else
                {
                    sortedDictionary.Add(current.Key, current.Value);
                }
            }
            return sortedDictionary;
        }

        /// <summary>
        /// Copies attr1 into a new dictionary and adds attr2 on top, summing shared keys, so
        /// neither input dictionary is changed.
        /// </summary>
        public static SortedDictionary<EAttribute, uint> MergeAttr(SortedDictionary<EAttribute, uint> attr1, SortedDictionary<EAttribute, uint> attr2)
        {
            SortedDictionary<EAttribute, uint> sortedDictionary = new SortedDictionary<EAttribute, uint>(attr1);
            foreach (KeyValuePair<EAttribute, uint> current in attr2)
            {
                if (sortedDictionary.ContainsKey(current.Key))
                {
                    sortedDictionary[current.Key] += attr2[current.Key];
                }
                else
                {
                    sortedDictionary.Add(current.Key, current.Value);
                }
            }
            return sortedDictionary;
        }

        /// <summary>
        /// Total attributes of an equipped weapon. It starts from the generic attributes (the
        /// INVALIDE hero type) merged with those for this hero type. When godcast level is above 0
        /// it adds godcast values from the base plus growth times the previous level, with the
        /// bless bonus applied on top.
        /// </summary>
        public static SortedDictionary<EAttribute, uint> GetEquipedAttr(uint weaponID, EHeroType heroType)
        {
            var core = CSingletonCore.Instance().Core;
            var origin = WeaponMgr.MergeAttr(WeaponMgr.GetAttr(weaponID, EHeroType.EHERO_TYPE_INVALIDE), WeaponMgr.GetAttr(weaponID, heroType));
            var weaponInfo = WeaponMgr.GetWeaponInfo(weaponID);
            if (weaponInfo != null && weaponInfo.m_oGodcastInfo.m_dwLevel > 0)
            {
                var levelCfg = core.TableMgr.GodcastLevelTable.GetGodcastLevelCfg(weaponInfo.m_oGodcastInfo.m_dwLevel);
                var levelBefore = weaponInfo.m_oGodcastInfo.m_dwLevel - 1;
                var newAttr = new SortedDictionary<EAttribute, uint>();
                var attrCfg = core.TableMgr.GodcastAttrTable.GetGodcastAttrCfg(weaponInfo.m_dwID);
                if (attrCfg != null)
                {
                    // All five godcast keys are seeded with 0 so the += lines below can index them
                    // without a missing-key error.
                    newAttr.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, 0);
                    newAttr.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, 0);
                    newAttr.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, 0);
                    newAttr.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, 0);
                    newAttr.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, 0);
                    foreach (var item in attrCfg.m_oAttrLines)
                    {
                        // Unlike GetGodcastAttr4UI, lines for the generic hero type also count,
                        // and values from several matching lines are summed.
                        if (item.m_eHeroType == EHeroType.EHERO_TYPE_INVALIDE || item.m_eHeroType == heroType)
                        {
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAX_HP] += item.m_dwBaseHP;
                            newAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] += item.m_dwBasePhysicalAttack;
                            newAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] += item.m_dwBasePhysicalDefence;
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] += item.m_dwBaseMagicalAttack;
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] += item.m_dwBaseMagicalDefence;
                            // Growth uses the previous level, so a weapon at godcast level 1 gets
                            // only base values, and at level 3 base HP 100 with growth 20 gives
                            // 100 + 20 * 2 = 140.
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAX_HP] += (uint)(item.m_dwGrowHP * levelBefore);
                            newAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] += (uint)(item.m_dwGrowPhysicalAttack * levelBefore);
                            newAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] += (uint)(item.m_dwGrowPhysicalDefence * levelBefore);
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] += (uint)(item.m_dwGrowMagicalAttack * levelBefore);
                            newAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] += (uint)(item.m_dwGrowMagicalDefence * levelBefore);
                        }
                    }
                }
                var curTime = CSecTime.GetCurTime();
                // The bless bonus counts only while a bless item is set and its expiry in seconds
                // is not before the current time.
                if (weaponInfo.m_oGodcastInfo.m_dwGodblessItemID != 0 && weaponInfo.m_oGodcastInfo.m_dwGodblessExpire >= curTime.GetTimeSec())
                {
                    var blessCfg = core.TableMgr.GodcastBlessItemTable.GetGodcastBlessItemCfg(weaponInfo.m_oGodcastInfo.m_dwGodblessItemID);
                    if (blessCfg != null && blessCfg.m_dwAttrRate > 0)
                    {
                        // The rate is a percentage: m_dwAttrRate 20 gives 0.2, so a godcast value
                        // of 500 becomes 500 + 100 = 600, with the fraction of each bonus dropped.
                        var rate = blessCfg.m_dwAttrRate/100.0f;
                        // ToList takes a snapshot because writing to a SortedDictionary while
                        // enumerating it throws InvalidOperationException.
                        foreach (var item in newAttr.ToList())
                        {
                            newAttr[item.Key] += (uint)(item.Value*rate);
                        }
                    }
                }
                // When no godcast config was found, newAttr is empty and the merge leaves origin
                // unchanged.
                origin = WeaponMgr.MergeAttr(origin, newAttr);
            }
            return origin;
        }

        /// <summary>
        /// Lists every weapon in the model table. Weapons whose item count in the bag is above zero
        /// come first, flagged true, and the rest follow, flagged false. Each group is sorted by
        /// quality.
        /// </summary>
        public static List<KeyValuePair<ItemConf, bool>> GetAllWeapon()
        {
            List<KeyValuePair<ItemConf, bool>> list = new List<KeyValuePair<ItemConf, bool>>();
            List<KeyValuePair<ItemConf, bool>> list2 = new List<KeyValuePair<ItemConf, bool>>();
            CCore core = CSingletonCore.Instance().Core;
            SortedDictionary<uint, WeaponModelCfg> allWeaponModelCfg = core.TableMgr.WeaponModelTable.GetAllWeaponModelCfg();
            foreach (KeyValuePair<uint, WeaponModelCfg> current in allWeaponModelCfg)
            {
                // The model table key is used directly as the item ID for both the item config and
                // the bag count.
                ItemConf item = core.ItemTableMgr.GetItem(current.Key);
                uint itemCount = core.Account.ItemBag.GetItemCount(current.Key);
                if (itemCount > 0u)
                {
                    list.Add(new KeyValuePair<ItemConf, bool>(item, true));
                }
                else
                {
                    list2.Add(new KeyValuePair<ItemConf, bool>(item, false));
                }
            }
            // List.Sort is not stable, so weapons of equal quality may come out in any order
            // within their group.
            list.Sort(WeaponMgr.WeaponCompare);
            list2.Sort(WeaponMgr.WeaponCompare);
            return list.Concat(list2).ToList<KeyValuePair<ItemConf, bool>>();
        }

        /// <summary>
        /// Orders by ascending m_btQuality only, and gives 0 for equal quality.
        /// </summary>
        public static int WeaponCompare(KeyValuePair<ItemConf, bool> weapon1, KeyValuePair<ItemConf, bool> weapon2)
        {
            if (weapon1.Key.m_btQuality < weapon2.Key.m_btQuality)
            {
                return -1;
            }
            if (weapon1.Key.m_btQuality > weapon2.Key.m_btQuality)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first breakthrough config in list order whose star is not below the given
        /// star. With configs at stars 5, 10 and 15 and star 7, it returns the 10 entry. It returns
        /// null when the list is missing or every star is lower.
        /// </summary>
        public static StarCompoundTable.StarCompoundCfg GetCurTopStarCompoundCfg(uint weaponID, ushort star)
        {
            CCore core = CSingletonCore.Instance().Core;
            List<StarCompoundTable.StarCompoundCfg> compoundCfgs = core.WeaponBreakThroughTable.GetCompound(weaponID);
            if (compoundCfgs != null)
            {
                for (int i = 0; i < compoundCfgs.Count; i++)
                {
                    if (star <= compoundCfgs[i].star)
                    {
                        return compoundCfgs[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 得到武器的陪伴卡牌的资源变化信息
        /// </summary>
        public static TransformInfo GetWeaponTransformInfo(uint weaponID, uint heroID)
        {
            // Falls back to the first transform entry when none has an ID matching the hero, and
            // returns null only when the list is empty.
            var core = CSingletonCore.Instance().Core;
            var weaponTransformCfg = core.TableMgr.WeaponTransformTable.GetWeaponTransformCfg(weaponID);
            for (var i = 0; i < weaponTransformCfg.m_oTransform.Count; i++)
            {
                if (weaponTransformCfg.m_oTransform[i].m_dwID == heroID)
                {
                    return weaponTransformCfg.m_oTransform[i];
                }
            }
            if (weaponTransformCfg.m_oTransform.Count > 0)
            {
                return weaponTransformCfg.m_oTransform[0];
            }
            return null;
        }

        /// <summary>
        /// True only when the weapon sits at its breakthrough star, a next breakthrough stage
        /// exists, and the account holds the gold and every item count that the current-star
        /// breakthrough config lists.
        /// </summary>
        public static bool CanJGNotice(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var weaponInfo = WeaponMgr.GetWeaponInfo2(weaponID);
            // Star count equal to the breakthrough star means stars cannot rise until a
            // breakthrough; for other star counts only CanStarNotice can return true.
            if (weaponInfo.m_wBreakThroughStar == weaponInfo.m_wStarCount)
            {
                var curStarCompound = core.WeaponBreakThroughTable.GetCompound(weaponID, weaponInfo.m_wBreakThroughStar);
                var nextStarCompound = core.WeaponBreakThroughTable.GetNextCompound(weaponID, weaponInfo.m_wBreakThroughStar);
                if (curStarCompound == null || nextStarCompound == null)
                {
                    return false;
                }
                // Each cost is checked in turn and the first shortfall returns false; an empty
                // item list passes.
                if (core.Account.GetGold() < (ulong)curStarCompound.gold)
                {
                    return false;
                }
                foreach (var elem in curStarCompound.compoundItems)
                {
                    if (core.Account.ItemBag.GetItemCount(elem.m_dwItemID) < elem.m_wItemDelta)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Complement of CanJGNotice: checks the compound cost of the next star, and only while the
        /// star count is below the breakthrough star. An unowned weapon is checked through the
        /// GetWeaponInfo2 placeholder.
        /// </summary>
        public static bool CanStarNotice(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var weaponInfo = WeaponMgr.GetWeaponInfo2(weaponID);
            if (weaponInfo.m_wBreakThroughStar == weaponInfo.m_wStarCount)
            {
                return false;
            }
            var starCompoundCfg = core.WeaponCompoundTable.GetCompound(weaponID, (ushort)(weaponInfo.m_wStarCount + 1));
            if (starCompoundCfg == null)
            {
                return false;
            }
            if (core.Account.GetGold() < (ulong)starCompoundCfg.gold)
            {
                return false;
            }
            foreach (var elem in starCompoundCfg.compoundItems)
            {
                if (core.Account.ItemBag.GetItemCount(elem.m_dwItemID) < elem.m_wItemDelta)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CanLevelNotice(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var weaponInfo = WeaponMgr.GetWeaponInfo2(weaponID);
            // A weapon level may not reach the account level, e.g. at account level 30 a weapon at
            // 30 gets no notice and one at 29 may.
            if (weaponInfo.m_wLevel >= core.Account.GetLevel())
            {
                return false;
            }
            // The cost is read from the config of the current level, i.e. the cost of going from
            // this level to the next one.
            var weaponLevelCfg = core.TableMgr.WeaponLevelTable.GetWeaponLevelCfg(weaponInfo.m_wLevel);
            if (weaponLevelCfg == null)
            {
                return false;
            }
            if (core.Account.GetGold() < (ulong)weaponLevelCfg.m_nGold)
            {
                return false;
            }
            foreach (var elem in weaponLevelCfg.m_oCompoundItem)
            {
                if (core.Account.ItemBag.GetItemCount(elem.m_dwItemID) < elem.m_wItemDelta)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the cost of the next godcast step for a weapon already at godcast level 1 or
        /// more. The cost entry is taken from the level config's cost map, keyed by that same
        /// level.
        /// </summary>
        public static bool CanGodcastNotice(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var globalCfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);
            var weaponInfo = WeaponMgr.GetWeaponInfo2(weaponID);
            if (weaponInfo.m_oGodcastInfo.m_dwLevel < 1)
            {
                return false;
            }
            var levelCfg = core.TableMgr.GodcastLevelTable.GetGodcastLevelCfg(weaponInfo.m_oGodcastInfo.m_dwLevel);
            if (levelCfg == null)
            {
                return false;
            }
            GodcastLevelCost levelCost = null;
            levelCfg.m_oGodcastLevelCost.TryGetValue(weaponInfo.m_oGodcastInfo.m_dwLevel, out levelCost);
            if (levelCost == null)
            {
                return false;
            }
            if (core.Account.GetGold() < levelCost.m_dwCostGold)
            {
                return false;
            }
            // The item cost string is a pipe-separated list of entries, each an item ID and a
            // count separated by a comma; entries without exactly two parts are skipped.
            var items = levelCost.m_strItems.Split('|');
            if (items.Length == 0)
            {
                return false;
            }
            for (var i = 0; i < items.Length; i++)
            {
                var item = items[i].Split(',');
                if (item.Length == 2)
                {
                    // Convert.ToUInt32 and ToUInt16 throw FormatException on non-numeric text, so
                    // a malformed config entry raises an exception here.
                    var itemId = Convert.ToUInt32(item[0]);
                    var num = Convert.ToUInt16(item[1]);
                    if (core.Account.ItemBag.GetItemCount(itemId) < num)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// After the godcast level check, returns true when any bless item in the account's store
        /// is still flagged new, whatever weapon it is for.
        /// </summary>
        public static bool CanGodblessNotice(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var weaponInfo = WeaponMgr.GetWeaponInfo2(weaponID);
            if (weaponInfo.m_oGodcastInfo.m_dwLevel < 1)
            {
                return false;
            }
            var curTime = CSecTime.GetCurTime();
            foreach (var bless in core.Account.AccountInfo.m_oAccountSummary.m_oGodblessStore)
            {
                if (bless.Value.m_bNew)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the local hide flag before sending and keeps it whatever SendProtocol returns;
        /// ShowWeapon below mirrors this with the flag cleared.
        /// </summary>
        public static void HideWeapon(uint heroID)
        {
            var core = CSingletonCore.Instance().Core;
            var heroInfo = core.Account.GetSingleHero(heroID);
            if (heroInfo != null)
            {
                heroInfo.m_bHideWeapon = true;
                var protocol = core.GetSendProtocolTemplate(1059) as PtcC2GReq_HideWeapon;
                protocol.m_dwRoleID = heroID;
                core.SendProtocol(protocol, false);
            }
        }

        public static void ShowWeapon(uint heroID)
        {
            var core = CSingletonCore.Instance().Core;
            var heroInfo = core.Account.GetSingleHero(heroID);
            if (heroInfo != null)
            {
                heroInfo.m_bHideWeapon = false;
                var protocol = core.GetSendProtocolTemplate(1060) as PtcC2GReq_ShowWeapon;
                protocol.m_dwRoleID = heroID;
                core.SendProtocol(protocol, false);
            }
        }

        /// <summary>
        /// Sends the weapon ID by RPC and returns CallRpc's result without changing local state;
        /// Decompose below has the same shape with another protocol number.
        /// </summary>
        public static bool GetDecomposeItems(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var arg = core.GetSendProtocolTemplate(1123) as WeaponIDArg;
            arg.m_dwWeaponID = weaponID;
            return core.CallRpc(1123, arg, false);
        }

        public static bool Decompose(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var arg = core.GetSendProtocolTemplate(1120) as WeaponIDArg;
            arg.m_dwWeaponID = weaponID;
            return core.CallRpc(1120, arg, false);
        }

        /// <summary>
        /// Returns a new empty list on every call, so callers never share an instance.
        /// </summary>
        public static List<ItemChangeInfo> GetListItemChangeInfoInstance()
        {
            return new List<ItemChangeInfo>();
        }

        /// <summary>
        /// Sends the request without returning the send result or changing local state.
        /// </summary>
        public static void Godcast(uint weaponID)
        {
            var core = CSingletonCore.Instance().Core;
            var protocol = core.GetSendProtocolTemplate(1366) as PtcC2GReq_Godcast;
            protocol.m_dwWeaponID = weaponID;
            core.SendProtocol(protocol, false);
        }

        /// <summary>
        /// Pairs the weapon with the bless item identified by GUID in one RPC; the bool is
        /// CallRpc's result.
        /// </summary>
        public static bool Godbless(uint weaponID, uint GUID)
        {
            var core = CSingletonCore.Instance().Core;
            var arg = core.GetSendProtocolTemplate(1392) as GodblessArg;
            arg.m_dwWeaponID = weaponID;
            arg.m_dwGUID = GUID;
            return core.CallRpc(1392, arg, false);
        }

        /// <summary>
        /// Sends the RPC template without setting any fields.
        /// </summary>
        public static bool RefreshGodBless()
        {
            var core = CSingletonCore.Instance().Core;
            var arg = core.GetSendProtocolTemplate(1393) as RefreshGodblessArg;
            return core.CallRpc(1393, arg, false);
        }

        /// <summary>
        /// Clears the new flag on bless items after a successful send. GUID 0 clears every item in
        /// the store, and any other GUID clears only that item when it is found. Weapon notices are
        /// recomputed afterwards so they match the new flags.
        /// </summary>
        public static void TouchGodblessItem(uint GUID)
        {
            var core = CSingletonCore.Instance().Core;
            var protocol = core.GetSendProtocolTemplate(1399) as PtcC2GReq_TouchGodblessItem;
            protocol.m_dwGUID = GUID;
            if (core.SendProtocol(protocol, false))
            {
                if (GUID == 0)
                {
                    foreach (var item in core.Account.AccountInfo.m_oAccountSummary.m_oGodblessStore)
                    {
                        item.Value.m_bNew = false;
                    }
                }
                else
                {
                    GodblessItem item = null;
                    core.Account.AccountInfo.m_oAccountSummary.m_oGodblessStore.TryGetValue(GUID, out item);
                    if (item != null)
                    {
                        item.m_bNew = false;
                    }
                }
                // Runs only when the send succeeded, after the flags are cleared, so
                // CanGodblessNotice sees the updated store.
                core.NoticeProcessor.UpdateAllWeaponNotice();
            }
        }
    }
}
