/*
 * Works out hero stat bonuses from enchant tiers, friendships and yoke skills, answers enchant and
 * skill questions from the config tables, updates cached hero state and sends a few hero requests.
 * Bonus methods add into a caller-owned attribute dictionary through _AddAttr, usually with a
 * scale factor read from BalanceCfg in units of one ten-thousandth. Enchant methods share one tier
 * walk over tiers 1 to 58, limited by the next sublimate level and the hero level. Hero data comes
 * from m_poAccount and config from m_poCore's table managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public partial class HeroDevelop
    {
        /// <summary>
        /// Adds the bonuses of every enchant tier the hero has fully paid for, on each kungfu
        /// position, into oAttrDict. It returns with nothing added if the hero, its role config or
        /// its enchant suit config is missing.
        /// </summary>
        public void AddEnchantRelatedAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            if (oHeroInfo == null)
            {
                return;
            }
            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (roleTableCfg == null)
            {
                return;
            }
            NewEnchantCfg newEnchantCfg = m_poCore.NewEnchantTableMgr.GetNewEnchantCfg(roleTableCfg.m_wEnchantSuitNumber);
            if (newEnchantCfg == null)
            {
                return;
            }
            // Scale factor for every enchant bonus. A BalanceCfg percent of 5000 gives 0.5; with
            // no BalanceCfg the bonuses go in unscaled.
            float num = 1f;
            if (this.BalanceCfg != null)
            {
                num = (float)this.BalanceCfg.m_dwEnchantAttrPercent / 10000f;
            }
            // Tiers above this level stay locked however much enchant value is stored.
            ushort nextSublimateLevel = this.GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
            foreach (KeyValuePair<EKungfuPos, uint> current in oHeroInfo.m_oEnchantInfo)
            {
                // A position with zero stored value unlocks nothing, so it is skipped.
                if (current.Value != 0u)
                {
                    // num2 is the stored value still unspent. Each tier takes its own cost out of
                    // it, so tiers are paid one after another, not against the running total.
                    uint num2 = current.Value;
                    EKungfuPos key = current.Key;
                    if (newEnchantCfg.m_oNewEnchantCfgDict.ContainsKey(key))
                    {
                        EnchantInfo enchantInfo = newEnchantCfg.m_oNewEnchantCfgDict[key];
                        // Tiers are walked upward from 1, and the first tier that fails any check
                        // ends the walk. The indexer has no key check, so the config must hold an
                        // entry for each tier reached. Example: stored 250 with tier costs 100,
                        // 100, 100 pays for tiers 1 and 2, leaving 50, which is short of tier 3.
                        for (int i = 1; i < 59; i++)
                        {
                            // Stops at the sublimate cap or at the first tier whose hero level
                            // requirement is above the hero's level.
                            if (i > (int)nextSublimateLevel || (int)oHeroInfo.m_wLevel < (int)enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_wHeroLevel)
                            {
                                break;
                            }
                            uint num3 = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue;
                            if (num2 < num3)
                            {
                                break;
                            }
                            num2 -= num3;
                            foreach (KeyValuePair<EAttribute, int> current2 in enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_oAddedAttrDict)
                            {
                                // Negative values are left out because the value is cast to uint
                                // for _AddAttr.
                                if (current2.Value >= 0)
                                    this._AddAttr(oAttrDict, current2.Key, (uint)current2.Value, num);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds one friendship's bonus, using a level and suit ID given by the caller instead of
        /// the ones stored on the heroes. Nothing is added if the parent hero has no friendship
        /// config or no entry for oHeroInfo's template.
        /// </summary>
        public void AddSingleFriendshipAttr(HeroInfo oParentHeroInfo, HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict, ushort level, ushort suitID)
        {
            FriendshipCfg friendshipCfg = this.m_poCore.TableMgr.FriendshipTable.GetFriendshipCfg(oParentHeroInfo.m_dwTemplateID);
            if (friendshipCfg == null)
            {
                return;
            }
            // When several entries name the same friend, the first one in config order is used.
            FriendshipsCfg friendshipsCfg = friendshipCfg.m_oFriendships.FirstOrDefault((FriendshipsCfg f) => f.m_dwFriendID == oHeroInfo.m_dwTemplateID);
            if (friendshipsCfg == null)
            {
                return;
            }
            float num = 1f;
            if (this.BalanceCfg != null)
            {
                num = (float)this.BalanceCfg.m_dwFriendshipAttrPercent / 10000f;
            }
            // The effect table takes the friendship ID, the friend's suit and the friendship
            // level, and gives the attributes to add before scaling.
            Dictionary<EAttribute, uint> friendshipEffectAttr = this.m_poCore.FriendshipEffectTable.GetFriendshipEffectAttr(friendshipsCfg.m_wFriendshipID, suitID, level);
            foreach (KeyValuePair<EAttribute, uint> current in friendshipEffectAttr)
            {
                this._AddAttr(oAttrDict, current.Key, current.Value, num);
            }
        }

        /// <summary>
        /// Adds the bonus of every friendship the hero has activated, using the scale factor from
        /// BalanceCfg.
        /// </summary>
        public void AddFriendshipAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            FriendshipCfg friendshipCfg = this.m_poCore.TableMgr.FriendshipTable.GetFriendshipCfg(oHeroInfo.m_dwTemplateID);
            if (friendshipCfg == null)
            {
                return;
            }
            float num = 1f;
            if (this.BalanceCfg != null)
            {
                num = (float)this.BalanceCfg.m_dwFriendshipAttrPercent / 10000f;
            }
            foreach (FriendshipsCfg current in friendshipCfg.m_oFriendships)
            {
                ushort num2 = 0;
                // m_oFriendshipBuff maps a friend's template ID to the level reached. Friendships
                // with no entry give no bonus.
                if (oHeroInfo.m_oFriendshipBuff.TryGetValue(current.m_dwFriendID, out num2))
                {
                    // The friend's suit comes from the account's raw hero record. Suit 0 is used
                    // when the account has no such hero.
                    HeroInfo rawSingleHero = this.m_poAccount.GetRawSingleHero(current.m_dwFriendID);
                    ushort num3 = 0;
                    if (rawSingleHero != null)
                    {
                        num3 = rawSingleHero.m_wSuitID;
                    }
                    Dictionary<EAttribute, uint> friendshipEffectAttr = this.m_poCore.FriendshipEffectTable.GetFriendshipEffectAttr(current.m_wFriendshipID, num3, num2);
                    foreach (KeyValuePair<EAttribute, uint> current2 in friendshipEffectAttr)
                    {
                        this._AddAttr(oAttrDict, current2.Key, current2.Value, num);
                    }
                }
            }
        }

        /// <summary>
        /// Adds yoke-skill bonuses, each worth the effect's m_dwProp times the level stored in the
        /// hero's m_oYokeSkill for the effect's role. The factor 1f means BalanceCfg does not scale
        /// these.
        /// </summary>
        public void AddYokeSkillAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            List<uint> activeYokeSkill = this.GetActiveYokeSkill(oHeroInfo.m_dwTemplateID);
            for (int i = 0; i < activeYokeSkill.Count; i++)
            {
                YokeBuffEffectCfg yokeBuffEffectCfg = this.m_poCore.TableMgr.YokeBuffEffectTable.GetYokeBuffEffectCfg(activeYokeSkill[i]);
                // An effect counts only if its role ID is a key in the hero's m_oYokeSkill; that
                // also keeps the indexer on the next lines safe.
                if (yokeBuffEffectCfg != null && oHeroInfo.m_oYokeSkill.ContainsKey(yokeBuffEffectCfg.m_dwRoleID))
                {
                    for (int j = 0; j < yokeBuffEffectCfg.m_oEffects.Count; j++)
                    {
                        this._AddAttr(oAttrDict, yokeBuffEffectCfg.m_oEffects[j].m_eAttr, yokeBuffEffectCfg.m_oEffects[j].m_dwProp * oHeroInfo.m_oYokeSkill[yokeBuffEffectCfg.m_dwRoleID], 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the yoke buff effect IDs a hero has unlocked. Each key of the config's yoke
        /// skill map that the hero holds in m_oYokeSkill adds its whole ID list. IDs are not
        /// de-duplicated, so an ID found in two lists is applied twice by AddYokeSkillAttr. It
        /// returns an empty list if the account lacks the hero or the config is missing.
        /// </summary>
        public List<uint> GetActiveYokeSkill(uint dwTemplateID)
        {
            List<uint> list = new List<uint>();
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return list;
            }
            YokeSkillCfg yokeSkillCfg = this.m_poCore.TableMgr.YokeSkillTable.GetYokeSkillCfg(dwTemplateID);
            if (yokeSkillCfg == null)
            {
                return list;
            }
            foreach (KeyValuePair<uint, List<uint>> current in yokeSkillCfg.m_oYokeSkillMap)
            {
                if (singleHero.m_oYokeSkill.ContainsKey(current.Key))
                {
                    list.AddRange(current.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the enchant config for one kungfu position of a hero object. Only positions 1 to 6
        /// are accepted; any other position gives null.
        /// </summary>
        public EnchantInfo GetEnchantInfo(HeroInfo heroInfo, EKungfuPos eKungfuPos)
        {
            if ((int)eKungfuPos <= 0 || (int)eKungfuPos >= 7)
            {
                return null;
            }
            if (heroInfo == null)
            {
                return null;
            }
            return this._GetEnchantInfo(heroInfo.m_dwTemplateID, eKungfuPos);
        }

        /// <summary>
        /// Does the same lookup by template ID, but gives null unless the account holds that hero.
        /// </summary>
        public EnchantInfo GetEnchantInfo(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            if ((int)eKungfuPos <= 0 || (int)eKungfuPos >= 7)
            {
                return null;
            }
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return null;
            }
            return this._GetEnchantInfo(dwTemplateID, eKungfuPos);
        }

        /// <summary>
        /// Follows the config chain from template to role, to enchant suit number, to suit config,
        /// and then to the position. It does not check the position range or that the account owns
        /// the hero. A missing link at any step gives null.
        /// </summary>
        public EnchantInfo _GetEnchantInfo(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (roleTableCfg == null)
            {
                return null;
            }
            NewEnchantCfg newEnchantCfg = this.m_poCore.NewEnchantTableMgr.GetNewEnchantCfg(roleTableCfg.m_wEnchantSuitNumber);
            if (newEnchantCfg == null)
            {
                return null;
            }
            if (!newEnchantCfg.m_oNewEnchantCfgDict.ContainsKey(eKungfuPos))
            {
                return null;
            }
            return newEnchantCfg.m_oNewEnchantCfgDict[eKungfuPos];
        }

        /// <summary>
        /// Gives the hero level needed to open a tier at a position. Gives 0 if the hero, the
        /// config or the tier is missing, so 0 cannot be told apart from "no requirement".
        /// </summary>
        public ushort GetEnchantOpenLevel(uint dwTemplateID, EKungfuPos eKungfuPos, ushort wQuality)
        {
            EnchantInfo enchantInfo = this.GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return 0;
            }
            if (enchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)wQuality))
            {
                return enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)wQuality].m_wHeroLevel;
            }
            return 0;
        }

        /// <summary>
        /// Gives one tier's config, or null if the account lacks the hero or the config lacks the
        /// position or tier.
        /// </summary>
        public EnchantDetailsInfo GetEnchantDetailsInfo(uint dwTemplateID, EKungfuPos eKungfuPos, EQuality eQuality)
        {
            EnchantInfo enchantInfo = this.GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return null;
            }
            if (!enchantInfo.m_oEnchantDetailsInfoDic.ContainsKey(eQuality))
            {
                return null;
            }
            return enchantInfo.m_oEnchantDetailsInfoDic[eQuality];
        }

        /// <summary>
        /// Builds the enchant bonus list shown for one position. It uses the same tier walk as
        /// AddEnchantRelatedAttr, but collects into a new dictionary under base attribute types.
        /// Values are scaled by BalanceCfg and cast back to int.
        /// </summary>
        public List<KeyValuePair<EAttribute, int>> GetEnchantAttrList(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            List<KeyValuePair<EAttribute, int>> list = new List<KeyValuePair<EAttribute, int>>();
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return list;
            }
            // A position with no stored value counts as 0. Then no tier is paid, and the fallback
            // below runs.
            uint num = 0u;
            if (singleHero.m_oEnchantInfo.ContainsKey(eKungfuPos))
            {
                num = singleHero.m_oEnchantInfo[eKungfuPos];
            }
            EnchantInfo enchantInfo = this.GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return list;
            }
            float num2 = 1f;
            if (this.BalanceCfg != null)
            {
                num2 = (float)this.BalanceCfg.m_dwEnchantAttrPercent / 10000f;
            }
            ushort nextSublimateLevel = this.GetNextSublimateLevel(singleHero.m_wSublimateLevel);
            Dictionary<EAttribute, uint> dictionary = new Dictionary<EAttribute, uint>();
            for (int i = 1; i < 59; i++)
            {
                if (i > (int)nextSublimateLevel)
                {
                    break;
                }
                EnchantDetailsInfo enchantDetailsInfo = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i];
                if ((int)singleHero.m_wLevel < (int)enchantDetailsInfo.m_wHeroLevel || num < enchantDetailsInfo.m_dwNeededEnchantValue)
                {
                    break;
                }
                num -= enchantDetailsInfo.m_dwNeededEnchantValue;
                foreach (KeyValuePair<EAttribute, int> current in enchantDetailsInfo.m_oAddedAttrDict)
                {
                    if (current.Value >= 0)
                    {
                        // GetAttrType puts additional-stat entries under their base stat, so both
                        // kinds add into one entry.
                        this._AddAttr(dictionary, this.GetAttrType(current.Key), (uint)current.Value, num2);
                    }
                }
            }
            // When no tier is paid, the QUALITY_WHITE tier's attributes are listed with value 0.
            // The list then still names the attributes this position can give.
            if (dictionary.Count == 0)
            {
                EnchantDetailsInfo enchantDetailsInfo2 = enchantInfo.m_oEnchantDetailsInfoDic[EQuality.QUALITY_WHITE];
                if (enchantDetailsInfo2 != null)
                {
                    foreach (KeyValuePair<EAttribute, int> current2 in enchantDetailsInfo2.m_oAddedAttrDict)
                    {
                        if (current2.Value >= 0)
                        {
                            this._AddAttr(dictionary, this.GetAttrType(current2.Key), 0);
                        }
                    }
                }
            }
            foreach (KeyValuePair<EAttribute, uint> current3 in dictionary)
            {
                list.Add(new KeyValuePair<EAttribute, int>(current3.Key, (int)current3.Value));
            }
            return list;
        }

        /// <summary>
        /// Collects the three enchant material item IDs the bag holds in the ITEMTYPE_WUXUE
        /// category, each paired with its count. It returns an empty list if that category is
        /// missing.
        /// </summary>
        public List<KeyValuePair<uint, uint>> GetEnchantMaterials()
        {
            List<KeyValuePair<uint, uint>> list = new List<KeyValuePair<uint, uint>>();
            ItemTypeDBData itemTypeDBData = this.m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_WUXUE);
            if (itemTypeDBData == null)
            {
                return list;
            }
            foreach (KeyValuePair<uint, ItemDBData> current in itemTypeDBData.m_oItems)
            {
                if (current.Value.m_dwItemID == 39997u || current.Value.m_dwItemID == 39998u || current.Value.m_dwItemID == 39999u)
                {
                    list.Add(new KeyValuePair<uint, uint>(current.Value.m_dwItemID, current.Value.m_dwItemNum));
                }
            }
            // Sorts the materials by their kungfu enchant value, lowest first. Items with no
            // kungfu config sort ahead of items that have one. List.Sort is not stable, so the
            // order of equal entries is not fixed.
            list.Sort(delegate(KeyValuePair<uint, uint> lhs, KeyValuePair<uint, uint> rhs)
            {
                uint key = lhs.Key;
                uint key2 = rhs.Key;
                KungfuCfg kungfuCfg = this.m_poCore.TableMgr.KungfuTable.GetKungfuCfg(key);
                KungfuCfg kungfuCfg2 = this.m_poCore.TableMgr.KungfuTable.GetKungfuCfg(key2);
                if (kungfuCfg != null && kungfuCfg2 != null)
                {
                    if (kungfuCfg.m_dwEnchantValue > kungfuCfg2.m_dwEnchantValue)
                    {
                        return 1;
                    }
                    if (kungfuCfg.m_dwEnchantValue < kungfuCfg2.m_dwEnchantValue)
                    {
                        return -1;
                    }
                    return 0;
                }
                else
                {
                    if (kungfuCfg != null)
                    {
                        return 1;
                    }
                    if (kungfuCfg2 != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            });
            return list;
        }

        /// <summary>
        /// Gives a tier's enchant cost, or 0 when the hero, position or tier is missing.
        /// </summary>
        public uint GetEnchantValue(uint dwTemplateID, EKungfuPos eKungfuPos, EQuality eQuality)
        {
            EnchantDetailsInfo enchantDetailsInfo = this.GetEnchantDetailsInfo(dwTemplateID, eKungfuPos, eQuality);
            if (enchantDetailsInfo == null)
            {
                return 0u;
            }
            return enchantDetailsInfo.m_dwNeededEnchantValue;
        }

        /// <summary>
        /// Does the same with the tier given as a number, which is cast straight to EQuality with
        /// no range check.
        /// </summary>
        public uint GetEnchantValue(uint dwTemplateID, EKungfuPos eKungfuPos, uint uiQuality)
        {
            EnchantDetailsInfo enchantDetailsInfo = this.GetEnchantDetailsInfo(dwTemplateID, eKungfuPos, (EQuality)uiQuality);
            if (enchantDetailsInfo == null)
            {
                return 0u;
            }
            return enchantDetailsInfo.m_dwNeededEnchantValue;
        }

        /// <summary>
        /// Lists a tier's attributes as int pairs under base attribute types. Unlike
        /// GetEnchantAttrList, values are not scaled, and negative values are kept.
        /// </summary>
        public List<KeyValuePair<int, int>> GetEnchantAttrListByEQuality(uint dwTemplateID, EKungfuPos eKungfuPos, uint uiQuality)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            EnchantDetailsInfo enchantDetailsInfo = this.GetEnchantDetailsInfo(dwTemplateID, eKungfuPos, (EQuality)uiQuality);
            if (enchantDetailsInfo == null)
            {
                return list;
            }
            foreach (KeyValuePair<EAttribute, int> current in enchantDetailsInfo.m_oAddedAttrDict)
            {
                list.Add(new KeyValuePair<int, int>((int)this.GetAttrType(current.Key), current.Value));
            }
            return list;
        }

        /// <summary>
        /// Gives the highest tier the hero could reach at this position, counting only the
        /// sublimate cap and hero level, not the stored enchant value. Example: a cap of 10 with
        /// tier 5 needing level 40 and a hero at level 35 gives 4. If tier 1 is already locked,
        /// QUALITY_WHITE comes back as its number.
        /// </summary>
        public uint GetMaxCanEnchantLevel(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return 0u;
            }
            EnchantInfo enchantInfo = this.GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return 0u;
            }
            ushort nextSublimateLevel = this.GetNextSublimateLevel(singleHero.m_wSublimateLevel);
            ushort wLevel = singleHero.m_wLevel;
            EQuality result = EQuality.QUALITY_WHITE;
            for (int i = 1; i < 59; i++)
            {
                if (i > (int)nextSublimateLevel)
                {
                    break;
                }
                EnchantDetailsInfo enchantDetailsInfo = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i];
                if (enchantDetailsInfo.m_wHeroLevel > wLevel)
                {
                    break;
                }
                result = (EQuality)i;
            }
            return (uint)result;
        }

        /// <summary>
        /// Gives the progress value shown for the tier now being filled at one position. It gives 0
        /// when the hero, the stored value or the config is missing, or when the stored value is 0.
        /// </summary>
        public uint GetCurrentEnchantValue(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return 0u;
            }
            if (!singleHero.m_oEnchantInfo.ContainsKey(eKungfuPos))
            {
                return 0u;
            }
            uint num = singleHero.m_oEnchantInfo[eKungfuPos];
            if (num == 0u)
            {
                return 0u;
            }
            EnchantInfo enchantInfo = this.GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return 0u;
            }
            // At or above the suit's total purify value, the last tier's full cost comes back, so
            // the bar shows as full.
            if (num >= enchantInfo.m_dwTotalNeededPurifyValue)
            {
                return enchantInfo.m_oEnchantDetailsInfoDic[EQuality.QUALITY_58].m_dwNeededEnchantValue;
            }
            ushort nextSublimateLevel = this.GetNextSublimateLevel(singleHero.m_wSublimateLevel);
            uint num2 = 0u;
            ushort wLevel = singleHero.m_wLevel;
            // num2 sums the costs of every tier now unlocked, which is the most value that can
            // count.
            for (int i = 1; i < 59; i++)
            {
                if (i > (int)nextSublimateLevel)
                {
                    break;
                }
                EnchantDetailsInfo enchantDetailsInfo = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i];
                if (enchantDetailsInfo.m_wHeroLevel > wLevel)
                {
                    break;
                }
                num2 += enchantDetailsInfo.m_dwNeededEnchantValue;
            }
            bool flag = true;
            // When the stored value reaches that sum, it is clamped to the sum and flag is
            // cleared. The walk below then reports the last unlocked tier as full, not as progress
            // into a locked tier.
            if (num2 <= num)
            {
                num = num2;
                flag = false;
            }
            uint result = 0u;
            // Takes each tier's cost out in turn. Example: costs 100, 100, 100 with two tiers
            // unlocked gives a cap of 200. Stored 150 gives 50 of progress into tier 2. Stored 250
            // is clamped to 200 and gives 100. Stored exactly 100 gives 0, because tier 2 is then
            // the one being filled.
            for (int j = 1; j < 59; j++)
            {
                uint num3 = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)j].m_dwNeededEnchantValue;
                if (num >= num3)
                {
                    result = num3;
                    num -= num3;
                }
                else
                {
                    if (!flag)
                    {
                        break;
                    }
                    result = num;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives a tier's enchant cost as set in the config, or 0 if the hero, position or tier is
        /// missing.
        /// </summary>
        public int GetEnchantCost(uint dwTemplateID, EKungfuPos eKungfuPos, uint iQuality)
        {
            int result = 0;
            EnchantDetailsInfo enchantDetailsInfo = this.GetEnchantDetailsInfo(dwTemplateID, eKungfuPos, (EQuality)iQuality);
            if (enchantDetailsInfo == null)
            {
                return result;
            }
            return enchantDetailsInfo.m_nEnchantCost;
        }

        /// <summary>
        /// Copies the given levels and experience into the account's raw hero records, even when a
        /// level goes down. Only a rise in level calls UpdateHeroNotice.
        /// </summary>
        public void UpdateHeroLevel(List<HeroLevelInfo> m_oHeroLevel)
        {
            for (int i = 0; i < m_oHeroLevel.Count; i++)
            {
                HeroInfo rawSingleHero = CSingletonCore.Instance().Core.GetAccount().GetRawSingleHero(m_oHeroLevel[i].m_dwHeroID);
                // A hero that is not found ends the whole update, so later entries in the list are
                // not applied.
                if (rawSingleHero == null)
                {
                    return;
                }
                if ((int)rawSingleHero.m_wLevel < (int)m_oHeroLevel[i].m_wLevel)
                {
                    rawSingleHero.m_dwHeroExp = m_oHeroLevel[i].m_dwExp;
                    rawSingleHero.m_wLevel = m_oHeroLevel[i].m_wLevel;
                    this.m_poCore.NoticeProcessor.UpdateHeroNotice(rawSingleHero.m_dwTemplateID, true);
                }
                else
                {
                    rawSingleHero.m_dwHeroExp = m_oHeroLevel[i].m_dwExp;
                    rawSingleHero.m_wLevel = m_oHeroLevel[i].m_wLevel;
                }
            }
        }

        /// <summary>
        /// Gives (current, after next star) value pairs for max HP, physical attack, magical
        /// attack, physical defence and magical defence, in that order. It returns an empty list if
        /// the role, hero, attribute values, evolution configs or growth item is missing.
        /// </summary>
        public List<KeyValuePair<int, int>> GetNextStarAttrChanges(uint dwTemplateID)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            EAttribute[] array = new EAttribute[]
			{
				EAttribute.ATTR_MAX_HP,
				EAttribute.ATTR_PHYSICS_ATTACK,
				EAttribute.ATTR_MAGICAL_ATTACK,
				EAttribute.ATTR_PHYSICS_DEFENCE,
				EAttribute.ATTR_MAGICAL_DEFENCE
			};
            RoleItem role = this.m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (role == null)
            {
                return list;
            }
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return list;
            }
            Dictionary<EAttribute, int> values = new Dictionary<EAttribute, int>();
            // GetAttributeValues fills values. The code below reads each listed stat's own key,
            // its additional key and its percent key without a check, so all must be present.
            if (!this.GetAttributeValues(singleHero, values))
            {
                return list;
            }
            ushort wStarLevel = singleHero.m_wStarLevel;
            // When the star level equals the number of evolution configs, the hero is at the last
            // star, so each pair repeats the current value.
            if ((int)wStarLevel == this.m_poCore.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg().Count)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    list.Add(new KeyValuePair<int, int>(values[array[i]], values[array[i]]));
                }
                return list;
            }
            ushort num = (ushort)((int)singleHero.m_wStarLevel + 1);
            HeroEvolutionCfg heroEvolutionCfg = this.m_poCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(wStarLevel);
            if (heroEvolutionCfg == null)
            {
                return list;
            }
            HeroEvolutionCfg heroEvolutionCfg2 = this.m_poCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(num);
            if (heroEvolutionCfg2 == null)
            {
                return list;
            }
            AttributeGrowItem attributeGrowItem = this.m_poCore.AttributeGrowMgr.GetAttributeGrowItem(dwTemplateID);
            if (attributeGrowItem == null)
            {
                return list;
            }
            for (int j = 0; j < array.Length; j++)
            {
                EAttribute eAttribute = array[j];
                int baseValue = 0;
                EAttribute eAttribute2 = EAttribute.ATTR_END;
                EAttribute eAttribute3 = EAttribute.ATTR_END;
                switch (eAttribute)
                {
                    case EAttribute.ATTR_MAX_HP:
                    case EAttribute.ATTR_HP:
                        eAttribute2 = EAttribute.ATTR_ADDITIONAL_MAX_HP;
                        eAttribute3 = EAttribute.ATTR_MAX_HP_PERCENT;
                        baseValue = (int)role.HP;
                        break;
                    case EAttribute.ATTR_PHYSICS_ATTACK:
                        eAttribute2 = EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK;
                        eAttribute3 = EAttribute.ATTR_PHYSICS_ATTACK_PERCENT;
                        baseValue = (int)role.PhysicsAttack;
                        break;
                    case EAttribute.ATTR_MAGICAL_ATTACK:
                        eAttribute2 = EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK;
                        eAttribute3 = EAttribute.ATTR_MAGICAL_ATTACK_PERCENT;
                        baseValue = (int)role.MagicalAttack;
                        break;
                    case EAttribute.ATTR_PHYSICS_DEFENCE:
                        eAttribute2 = EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE;
                        eAttribute3 = EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT;
                        baseValue = (int)role.PhysicsDefence;
                        break;
                    case EAttribute.ATTR_MAGICAL_DEFENCE:
                        eAttribute2 = EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE;
                        eAttribute3 = EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT;
                        baseValue = (int)role.MagicalDefence;
                        break;
                    default:
                        eAttribute2 = eAttribute;
                        eAttribute3 = eAttribute;
                        break;
                }
                int num2 = values[eAttribute];
                // Level growth at the current star is (level - 1) × growth value × (1 + grow rate
                // / 10000). Example: level 11, growth 20 and rate 1000 give 10 × 20 × 1.1 = 220.
                int num3 = (int)((singleHero.m_wLevel - 1) * ((attributeGrowItem == null) ? 0 : attributeGrowItem.AttributeGrowValue[(int)eAttribute]) * (1.0 + heroEvolutionCfg.m_dwGrowRate / 10000.0));
                // The same growth at the next star. With rate 2000 the example gives 10 × 20 × 1.2
                // = 240.
                int num4 = (int)((singleHero.m_wLevel - 1) * ((attributeGrowItem == null) ? 0 : attributeGrowItem.AttributeGrowValue[(int)eAttribute]) * (1.0 + heroEvolutionCfg2.m_dwGrowRate / 10000.0));
                int num5 = values[eAttribute2];
                // The additional value moves by the growth difference, and the role's base value
                // is added too. Example: 500 + 240 − 220 + 1000 = 1520. Only the local values
                // dictionary changes.
                values[eAttribute2] = num5 + num4 - num3 + baseValue;
                // The percent bonus is applied in units of one ten-thousandth. With 500 the
                // example gives 1520 × 1.05 = 1596, truncated to int.
                int num6 = (int)((double)values[eAttribute2] * (1.0 + values[eAttribute3] / 10000.0));
                list.Add(new KeyValuePair<int, int>(num2, num6));
                // A next-star value lower than the current one gets a critical log line with every
                // input used in the calculation.
                if (num6 < num2)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("heroID:{0}, level:{1}, AttrType:{2}, GrowRate:{3}--{4}, oldValue:{5}, newValue:{6}, basicValue:{7}, newBasicValue:{8}, currentValue:{9}, nextValue:{10}, typePercent:{11}", new object[]
					{
						dwTemplateID,
						singleHero.m_wLevel,
						(int)eAttribute,
						heroEvolutionCfg.m_dwGrowRate,
						heroEvolutionCfg2.m_dwGrowRate,
						num2,
						num6,
						num5,
						values[eAttribute2],
						num3,
						num4,
						values[eAttribute3]
					});
                }
            }
            return list;
        }

        /// <summary>
        /// Maps each additional-stat type to its base stat, so enchant lists merge both kinds under
        /// one name. Every other type comes back unchanged.
        /// </summary>
        private EAttribute GetAttrType(EAttribute type)
        {
            EAttribute result;
            switch (type)
            {
                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    result = EAttribute.ATTR_MAX_HP;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                    result = EAttribute.ATTR_PHYSICS_ATTACK;
                    break;
                case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                    result = EAttribute.ATTR_PHYSICS_DEFENCE;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                    result = EAttribute.ATTR_MAGICAL_ATTACK;
                    break;
                case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                    result = EAttribute.ATTR_MAGICAL_DEFENCE;
                    break;
                default:
                    result = type;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Joins the skill IDs of every skill group the hero has learned. Groups with no config are
        /// skipped, and IDs are not de-duplicated.
        /// </summary>
        public List<ushort> GetAllCanCastSkill(HeroInfo oHeroInfo)
        {
            List<ushort> list = new List<ushort>();
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; i++)
            {
                SkillInfo skillInfo = oHeroInfo.m_oSkillLevel[i];
                SkillGroupConf skillGroupConf = this.m_poCore.TableMgr.SkillGroupTable.GetSkillGroupConf(skillInfo.m_wSkillGroupID);
                if (skillGroupConf != null)
                {
                    list.AddRange(skillGroupConf.m_oSkillIDs);
                }
            }
            return list;
        }

        /// <summary>
        /// Gives the unlock map key of the first entry that names this skill group in any of its
        /// three slots. It gives 0 if the hero has no unlock config or no entry matches.
        /// </summary>
        public ushort GetKungfuLevel(uint dwHeroID, ushort wSkillGroupID)
        {
            SkillUnlockCfg skillUnlockCfg = this.m_poCore.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(dwHeroID);
            if (skillUnlockCfg == null)
            {
                return 0;
            }
            foreach (KeyValuePair<ushort, SkillUnlockData> current in skillUnlockCfg.m_oSkillUnlockMap)
            {
                if (wSkillGroupID == current.Value.m_dwSkillGroupID1 || wSkillGroupID == current.Value.m_dwSkillGroupID2 || wSkillGroupID == current.Value.m_dwSkillGroupID3)
                {
                    return current.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sends a request with no fields. The result is SendProtocol's send result, not whether
        /// the purchase succeeded.
        /// </summary>
        public bool BuyExpMedicineReq()
        {
            PtcC2GReq_BuyExpMedicine ptcC2GReq_BuyExpMedicine = new PtcC2GReq_BuyExpMedicine();
            return this.m_poCore.SendProtocol(ptcC2GReq_BuyExpMedicine, false);
        }

        /// <summary>
        /// Searches the groups in ascending group ID order, matching on skill IDs and then buff
        /// IDs, and returns the first group that holds the ID. It gives 0 if nothing matches or the
        /// table is null.
        /// </summary>
        public ushort GetSkillGroupID(ushort wSkillID)
        {
            SortedDictionary<ushort, SkillGroupConf> allSkillGroupConf = this.m_poCore.TableMgr.SkillGroupTable.GetAllSkillGroupConf();
            if (allSkillGroupConf == null)
            {
                return 0;
            }
            foreach (KeyValuePair<ushort, SkillGroupConf> current in allSkillGroupConf)
            {
                if (current.Value.m_oSkillIDs.Contains(wSkillID))
                {
                    return current.Key;
                }
                if (current.Value.m_oBuffIDs.Contains(wSkillID))
                {
                    return current.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// Works as a one-time flag: the first call after UpdateFirstGetHero gives true and removes
        /// the ID, and later calls give false.
        /// </summary>
        public bool IsFirstGetTheHero(uint dwHeroID)
        {
            if (this.oFirstGetHeroList.Contains(dwHeroID))
            {
                this.oFirstGetHeroList.Remove(dwHeroID);
                return true;
            }
            return false;
        }

        public void UpdateFirstGetHero(uint dwHeroID)
        {
            this.oFirstGetHeroList.Add(dwHeroID);
        }

        /// <summary>
        /// Asks for an automatic equipment level-up for one hero. The result only reports whether
        /// the request was sent.
        /// </summary>
        public bool AutoEquipLevelupReq(uint dwRoleID)
        {
            PtcC2GReq_AutoEquipLevelup ptcC2GReq_AutoEquipLevelup = new PtcC2GReq_AutoEquipLevelup();
            ptcC2GReq_AutoEquipLevelup.m_dwRoleID = dwRoleID;
            return this.m_poCore.SendProtocol(ptcC2GReq_AutoEquipLevelup, false);
        }

        /// <summary>
        /// Stores the given dictionary on the hero by reference, replacing the old equipment map.
        /// Unknown heroes are ignored.
        /// </summary>
        public void UpdateEquipInfo(uint dwRoleID, SortedDictionary<EEquipPart, EquipData> oEquipInfo)
        {
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwRoleID);
            if (singleHero == null)
            {
                return;
            }
            singleHero.m_oEquipInfo = oEquipInfo;
        }

        /// <summary>
        /// Is true when any skill group the hero has learned is listed among the strengthen IDs of
        /// the given group.
        /// </summary>
        public bool IsSkillStrengthen(uint dwTemplateID, ushort wSkillGroupID)
        {
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return false;
            }
            SkillGroupConf skillGroupConf = this.m_poCore.TableMgr.SkillGroupTable.GetSkillGroupConf(wSkillGroupID);
            if (skillGroupConf == null)
            {
                return false;
            }
            for (int i = 0; i < singleHero.m_oSkillLevel.Count; i++)
            {
                if (skillGroupConf.m_oStrengthenID.Contains(singleHero.m_oSkillLevel[i].m_wSkillGroupID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up the cost of raising each equipment piece below hero level by one level, within
        /// the account's gold.
        /// </summary>
        public int GetAutoEquipLevelupCost(uint dwTemplateID)
        {
            HeroInfo singleHero = this.m_poAccount.GetSingleHero(dwTemplateID);
            if (singleHero == null)
            {
                return 0;
            }
            int num = 0;
            foreach (KeyValuePair<EEquipPart, EquipData> current in singleHero.m_oEquipInfo)
            {
                if ((int)current.Value.m_wEquipLevel < (int)singleHero.m_wLevel)
                {
                    EquipLevelCfg equipLevelCfg = this.m_poCore.TableMgr.EquipLevelTable.GetEquipLevelCfg((ushort)((int)current.Value.m_wEquipLevel + 1));
                    if (equipLevelCfg != null)
                    {
                        num += equipLevelCfg.m_nLevelUpCost;
                        // A piece whose cost would push the total past the gold on hand is
                        // dropped, and later cheaper pieces can still fit. Example: gold 500 and
                        // costs 200, 400, 250 give 200 + 250 = 450. The result depends on the
                        // order the equipment map is enumerated.
                        if ((ulong)((long)num) > this.m_poAccount.GetGold())
                        {
                            num -= equipLevelCfg.m_nLevelUpCost;
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Sends a hero inherit request from master to apprentice. type is cast straight to
        /// EHeroInheritType, and the result only reports whether the request was sent.
        /// </summary>
        public bool HeroInheritReq(uint dwMasterID, uint dwApprenticeID, bool bUseItem = true, int type = 0)
        {
            PtcC2GReq_HeroInherit ptcC2GReq_HeroInherit = new PtcC2GReq_HeroInherit();
            ptcC2GReq_HeroInherit.m_dwMasterID = dwMasterID;
            ptcC2GReq_HeroInherit.m_dwApprenticeID = dwApprenticeID;
            ptcC2GReq_HeroInherit.m_bUseItem = bUseItem;
            ptcC2GReq_HeroInherit.m_eInheritType = (EHeroInheritType)type;
            return this.m_poCore.SendProtocol(ptcC2GReq_HeroInherit, false);
        }

    }
}
