/*
 * Builds enchant data from every purify config, keyed by the same ushort key. Init walks each
 * config's entries and groups them by kungfu position. Under each position it stores one details
 * record per quality and a running total of the needed value, and GetNewEnchantCfg reads the
 * result. Init must run before lookups and only once, because adding a key that is already in the
 * map throws.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// Owns the derived enchant map; the CCore reference is used only to reach the purify table
    /// during Init.
    /// </summary>
    public class NewEnchantTable
    {
        CCore core;
        /// <summary>
        /// Filled only by Init; its keys match the purify table's keys.
        /// </summary>
        Dictionary<ushort, NewEnchantCfg> m_oNewMapCfg = new Dictionary<ushort, NewEnchantCfg>();

        public NewEnchantTable(CCore core)
        {
            this.core = core;
        }

       

        public bool Init()
        {
            SortedDictionary<ushort, PurifyCfg> PurifyCfgDict = core.TableMgr.PurifyTable.GetAllPurifyCfg();
            foreach (KeyValuePair<ushort, PurifyCfg> KeyValue in PurifyCfgDict)
            {
                NewEnchantCfg oEnchantCfg = new NewEnchantCfg();
                oEnchantCfg.m_oNewEnchantCfgDict = new Dictionary<EKungfuPos, EnchantInfo>();
                // Starts at the KUNGFU_POS_END sentinel and is set to each entry's position, so
                // entries with the same position share one EnchantInfo even when they are not
                // adjacent.
                EKungfuPos eKungfuPos = EKungfuPos.KUNGFU_POS_END;
                foreach (PurifyStructCfg purifyStructCfg in KeyValue.Value.m_oPurifyVector)
                {
                    if (eKungfuPos != purifyStructCfg.m_eKungfuPos)
                    {
                        eKungfuPos = purifyStructCfg.m_eKungfuPos;
                    }

                    EnchantInfo enchantInfoCfg = null;
                    if (oEnchantCfg.m_oNewEnchantCfgDict.ContainsKey(eKungfuPos))
                    {
                        enchantInfoCfg = oEnchantCfg.m_oNewEnchantCfgDict[eKungfuPos];
                    }
                    else
                    {
                        // The first entry for a position creates its record with an empty quality
                        // map and a zero total.
                        enchantInfoCfg = new EnchantInfo();
                        enchantInfoCfg.m_oEnchantDetailsInfoDic = new Dictionary<EQuality, EnchantDetailsInfo>();
                        enchantInfoCfg.m_dwTotalNeededPurifyValue = 0;
                        oEnchantCfg.m_oNewEnchantCfgDict.Add(eKungfuPos, enchantInfoCfg);
                    }

                    if (enchantInfoCfg == null)
                    {
                        return false;
                    }


                    EnchantDetailsInfo oEnchantDetailsInfo = new EnchantDetailsInfo();
                    // Cost and hero level are copied as they are; the needed purify value becomes
                    // the needed enchant value.
                    oEnchantDetailsInfo.m_dwNeededEnchantValue = purifyStructCfg.m_dwNeededPurifyValue;
                    oEnchantDetailsInfo.m_nEnchantCost = purifyStructCfg.m_nEnchantCost;
                    oEnchantDetailsInfo.m_wHeroLevel = purifyStructCfg.m_wHeroLevel;
                    // Only strictly positive config values are stored, so a zero or negative stat
                    // leaves that attribute out of the map rather than adding a zero entry.
                    oEnchantDetailsInfo.m_oAddedAttrDict = new Dictionary<EAttribute, int>();
                    if (0 < purifyStructCfg.m_nMaxHP)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, purifyStructCfg.m_nMaxHP);
                    }
                    if (0 < purifyStructCfg.m_nPhysicsAttack)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, purifyStructCfg.m_nPhysicsAttack);
                    }
                    if (0 < purifyStructCfg.m_nPhysicsDefence)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, purifyStructCfg.m_nPhysicsDefence);
                    }
                    if (0 < purifyStructCfg.m_nMagicalAttack)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, purifyStructCfg.m_nMagicalAttack);
                    }
                    if (0 < purifyStructCfg.m_nMagicalDefence)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, purifyStructCfg.m_nMagicalDefence);
                    }
                    if (0 < purifyStructCfg.m_nMortalRate)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_RATE, purifyStructCfg.m_nMortalRate);
                    }
                    if (0 < purifyStructCfg.m_nMortalResistRate)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_RESIST_RATE, purifyStructCfg.m_nMortalResistRate);
                    }
                    if (0 < purifyStructCfg.m_nMortalAmplify)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_AMPLIFY, purifyStructCfg.m_nMortalAmplify);
                    }
                    if (0 < purifyStructCfg.m_nMortalReduction)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_REDUCTION, purifyStructCfg.m_nMortalReduction);
                    }
                    if (0 < purifyStructCfg.m_nDashRate)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_DASH_RATE, purifyStructCfg.m_nDashRate);
                    }
                    if (0 < purifyStructCfg.m_nDashReduction)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_DASH_REDUCTION, purifyStructCfg.m_nDashReduction);
                    }
                    if (0 < purifyStructCfg.m_nDamageResist)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_DAMAGE_RESIST, purifyStructCfg.m_nDamageResist);
                    }
                    if (0 < purifyStructCfg.m_nDamageStrike)
                    {
                        oEnchantDetailsInfo.m_oAddedAttrDict.Add(EAttribute.ATTR_DAMAGE_STRIKE, purifyStructCfg.m_nDamageStrike);
                    }


                    // Each quality may appear once per position; a second entry with the same
                    // position and quality throws on Add.
                    enchantInfoCfg.m_oEnchantDetailsInfoDic.Add(purifyStructCfg.m_eQuality, oEnchantDetailsInfo);
                    // The total sums the requirement of every quality, e.g. qualities needing 100
                    // and 250 give 350.
                    enchantInfoCfg.m_dwTotalNeededPurifyValue += oEnchantDetailsInfo.m_dwNeededEnchantValue;
                }

                // Each purify config yields one NewEnchantCfg, whose position map stays empty if
                // the config has no entries.
                m_oNewMapCfg.Add(KeyValue.Key, oEnchantCfg);
            }
            
            return true;

        }

        /// <summary>
        /// Returns null when Init has not stored the key.
        /// </summary>
        public NewEnchantCfg GetNewEnchantCfg(ushort key)
        {
            NewEnchantCfg oNewEnchantCfg = null;
            if (!m_oNewMapCfg.TryGetValue(key, out oNewEnchantCfg))
            {
                return null;
            }

            return oNewEnchantCfg;
        }
    }
}
