/*
 * Turns each meridian config's flat list of acupoint rows into a three-level lookup: config key,
 * then meridian index, then acupoint index. Each row becomes an AcupointCfg that holds its
 * positive base stats, award stats and ratios, plus an air number derived from them. These air
 * numbers are summed per meridian and per config. Init runs ParseMeridianCfg for every config in
 * the meridian table and stores the results, and GetNewMeridianCfg reads them. Init is meant to
 * run once, because adding a key that is already stored throws.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// One acupoint as built by ParseMeridianCfg; each of its dictionaries holds only attributes
    /// whose config value was positive.
    /// </summary>
    public class AcupointCfg
    {
        public string m_strAcupointName { get; set; }

        public string m_strAcupointDesc { get; set; }

        /// <summary>
        /// Base stats granted by the acupoint, limited to max HP and the four attack and defence
        /// stats.
        /// </summary>
        public Dictionary<EAttribute, int> m_AcupointAttributeDict { get; set; }

        /// <summary>
        /// Award stats, which besides the five base stats may include mortal, dash and damage
        /// attributes.
        /// </summary>
        public Dictionary<EAttribute, int> m_AttributeAwardDict { get; set; }

        /// <summary>
        /// Per-stat divisor that turns a base stat into its air number; present only for stats with
        /// a positive ratio.
        /// </summary>
        public Dictionary<EAttribute, int> m_AttributeRatioDict { get; set; }

        /// <summary>
        /// The largest rounded-up stat/ratio quotient times the acupoint cost; zero when no ratio
        /// is positive.
        /// </summary>
        public int m_nAirNumber { get; set; }

        // 本穴道价格
        public int m_nAcupointCost { get; set; }


    }

    /// <summary>
    /// One meridian: its name and hero level come from the first row seen for its index, and its
    /// total is the sum of its acupoints' air numbers.
    /// </summary>
    public class SSingleMeridian
    {
        public string m_strMeridianName { get; set; }

        /// <summary>
        /// Keyed by the acupoint index taken from each row.
        /// </summary>
        public Dictionary<uint, AcupointCfg> m_oAcupointDict { get; set; }

        public int m_nTotalAirNumber { get; set; }

        public UInt16 m_wHeroLevel { get; set; }
    }

    /// <summary>
    /// The result built for one meridian config key.
    /// </summary>
    public class NewMeridianCfg
    {
        /// <summary>
        /// Keyed by meridian index, which comes straight from each row.
        /// </summary>
        public Dictionary<uint, SSingleMeridian> m_oNewMeridiansMap { get; set; }

        /// <summary>
        /// Sum of the air numbers of every acupoint across all meridians of this config.
        /// </summary>
        public int m_nTotalMeridiansAirNumber { get; set; }
    }

    public class NewMeridianTable
    {
        CCore core;
        /// <summary>
        /// Filled only by Init and keyed like the meridian table.
        /// </summary>
        Dictionary<uint, NewMeridianCfg> m_oNewMapCfg = new Dictionary<uint, NewMeridianCfg>();

        public NewMeridianTable(CCore core)
        {
            this.core = core;
        }

        //将2层配置解析为3层配置，并增加氣点数值
        private bool ParseMeridianCfg(NewMeridianCfg newMeridianCfg, MeridianCfg meridianCfg)
        {
            // Starts at 0 and is set to each row's meridian index, so rows of one meridian need
            // not be adjacent to land in the same SSingleMeridian.
            uint dwCurMeridianIndex = 0;
            foreach (MeridianStructCfgNode structCfg in meridianCfg.m_oMeridiansVector)
            {
                if (dwCurMeridianIndex != structCfg.m_dwMeridianIndex)
                {
                    dwCurMeridianIndex = structCfg.m_dwMeridianIndex;
                }

                SSingleMeridian meridianInfo = null;
                if (newMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwCurMeridianIndex))
                {
                    meridianInfo = newMeridianCfg.m_oNewMeridiansMap[dwCurMeridianIndex];
                }
                else
                {
                    // The first row of a meridian creates its entry and fixes its name and hero
                    // level; later rows with another name or level do not change them.
                    meridianInfo = new SSingleMeridian();
                    meridianInfo.m_oAcupointDict = new Dictionary<uint, AcupointCfg>();
                    newMeridianCfg.m_oNewMeridiansMap.Add(dwCurMeridianIndex, meridianInfo);
                    meridianInfo.m_strMeridianName = structCfg.m_strMeridianName;
                    meridianInfo.m_nTotalAirNumber = 0;
                    meridianInfo.m_wHeroLevel = structCfg.m_wHeroLevel;
                }

                if (meridianInfo == null)
                {
                    CLogProcessor.Instance().LOG_CRI("Parse Meridian (MeridianIndex: %d, AcupointIndex: %d) config failed!", structCfg.m_dwMeridianIndex, structCfg.m_dwAcupointIndex);
                    return false;
                }

                // Each row gets its own AcupointCfg with three fresh, empty dictionaries before
                // the positive values are copied in.
                AcupointCfg oAcupointCfg = new AcupointCfg();
                oAcupointCfg.m_AcupointAttributeDict = new Dictionary<EAttribute, int>();
                oAcupointCfg.m_AttributeAwardDict = new Dictionary<EAttribute, int>();
                oAcupointCfg.m_AttributeRatioDict = new Dictionary<EAttribute, int>();

                oAcupointCfg.m_strAcupointName = structCfg.m_strAcupointName;
                oAcupointCfg.m_strAcupointDesc = structCfg.m_strAcupointDesc;

                // Zero or negative base stats are left out of the attribute map, but the same
                // stats still feed the air number below whenever their ratio is positive.
                if (0 < structCfg.m_nMaxHP)
                {
                    oAcupointCfg.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, structCfg.m_nMaxHP);
                }
                if (0 < structCfg.m_nPhysicsAttack)
                {
                    oAcupointCfg.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, structCfg.m_nPhysicsAttack);
                }
                if (0 < structCfg.m_nPhysicsDefence)
                {
                    oAcupointCfg.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, structCfg.m_nPhysicsDefence);
                }
                if (0 < structCfg.m_nMagicalAttack)
                {
                    oAcupointCfg.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, structCfg.m_nMagicalAttack);
                }
                if (0 < structCfg.m_nMagicalDefence)
                {
                    oAcupointCfg.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, structCfg.m_nMagicalDefence);
                }

                // Award stats do not depend on ratios and do not affect the air number.
                if (0 < structCfg.m_nMaxHP_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, structCfg.m_nMaxHP_award);
                }
                if (0 < structCfg.m_nPhysicsAttack_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, structCfg.m_nPhysicsAttack_award);
                }
                if (0 < structCfg.m_nPhysicsDefence_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, structCfg.m_nPhysicsDefence_award);
                }
                if (0 < structCfg.m_nMagicalAttack_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, structCfg.m_nMagicalAttack_award);
                }
                if (0 < structCfg.m_nMagicalDefence_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, structCfg.m_nMagicalDefence_award);
                }
                if (0 < structCfg.m_nMortalRate_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_RATE, structCfg.m_nMortalRate_award);
                }
                if (0 < structCfg.m_nMortalResistRate_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_RESIST_RATE, structCfg.m_nMortalResistRate_award);
                }
                if (0 < structCfg.m_nMortalAmplify_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_AMPLIFY, structCfg.m_nMortalAmplify_award);
                }
                if (0 < structCfg.m_nMortalReduction_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_REDUCTION, structCfg.m_nMortalReduction_award);
                }
                if (0 < structCfg.m_nDashRate_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_DASH_RATE, structCfg.m_nDashRate_award);
                }
                if (0 < structCfg.m_nDashReduction_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_DASH_REDUCTION, structCfg.m_nDashReduction_award);
                }
                if (0 < structCfg.m_nDamageResist_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_DAMAGE_RESIST, structCfg.m_nDamageResist_award);
                }
                if (0 < structCfg.m_nDamageStrike_award)
                {
                    oAcupointCfg.m_AttributeAwardDict.Add(EAttribute.ATTR_DAMAGE_STRIKE, structCfg.m_nDamageStrike_award);
                }

                // A missing or non-positive cost falls back to 1, so the cost by itself cannot
                // reduce the air number to zero.
                if (0 < structCfg.m_nAcupointCost)
                {
                    oAcupointCfg.m_nAcupointCost = structCfg.m_nAcupointCost;
                }
                else
                {
                    oAcupointCfg.m_nAcupointCost = 1;
                }

                // Air number before cost: for each of the five base stats with a positive ratio,
                // take value/ratio rounded up and keep the largest.
                int nAirNumberCost = 0;
                if (0 < structCfg.m_nHPRatio)
                {
                    oAcupointCfg.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, structCfg.m_nHPRatio);
                    // Integer division plus one when there is a remainder rounds up for
                    // non-negative values: max HP 250 with ratio 100 gives 2 with remainder 50, so
                    // 3.
                    int nTemp = structCfg.m_nMaxHP / structCfg.m_nHPRatio;
                    nTemp = (0 == structCfg.m_nMaxHP % structCfg.m_nHPRatio) ? nTemp : nTemp + 1;
                    if (nTemp > nAirNumberCost)
                    {
                        nAirNumberCost = nTemp;
                    }
                }
                if (0 < structCfg.m_nPhysicsAttackRatio)
                {
                    oAcupointCfg.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, structCfg.m_nPhysicsAttackRatio);
                    int nTemp = structCfg.m_nPhysicsAttack / structCfg.m_nPhysicsAttackRatio;
                    nTemp = (0 == structCfg.m_nPhysicsAttack % structCfg.m_nPhysicsAttackRatio) ? nTemp : nTemp + 1;
                    if (nTemp > nAirNumberCost)
                    {
                        nAirNumberCost = nTemp;
                    }
                }
                if (0 < structCfg.m_nPhysicsDefenceRatio)
                {
                    oAcupointCfg.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, structCfg.m_nPhysicsDefenceRatio);
                    int nTemp = structCfg.m_nPhysicsDefence / structCfg.m_nPhysicsDefenceRatio;
                    nTemp = (0 == structCfg.m_nPhysicsDefence % structCfg.m_nPhysicsDefenceRatio) ? nTemp : nTemp + 1;
                    if (nTemp > nAirNumberCost)
                    {
                        nAirNumberCost = nTemp;
                    }
                }
                if (0 < structCfg.m_nMagicalAttackRatio)
                {
                    oAcupointCfg.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, structCfg.m_nMagicalAttackRatio);
                    int nTemp = structCfg.m_nMagicalAttack / structCfg.m_nMagicalAttackRatio;
                    nTemp = (0 == structCfg.m_nMagicalAttack % structCfg.m_nMagicalAttackRatio) ? nTemp : nTemp + 1;
                    if (nTemp > nAirNumberCost)
                    {
                        nAirNumberCost = nTemp;
                    }
                }
                if (0 < structCfg.m_nMagicalDefenceRatio)
                {
                    oAcupointCfg.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, structCfg.m_nMagicalDefenceRatio);
                    int nTemp = structCfg.m_nMagicalDefence / structCfg.m_nMagicalDefenceRatio;
                    nTemp = (0 == structCfg.m_nMagicalDefence % structCfg.m_nMagicalDefenceRatio) ? nTemp : nTemp + 1;
                    if (nTemp > nAirNumberCost)
                    {
                        nAirNumberCost = nTemp;
                    }
                }
                // Example: quotients of 3 for HP and 2 for physics attack with cost 2 give max 3 ×
                // 2 = 6.
                oAcupointCfg.m_nAirNumber = nAirNumberCost * oAcupointCfg.m_nAcupointCost;

                // An acupoint index repeated within one meridian throws on Add.
                meridianInfo.m_oAcupointDict.Add(structCfg.m_dwAcupointIndex, oAcupointCfg);

                // Both totals grow by the same amount, so the config total equals the sum of its
                // meridian totals.
                meridianInfo.m_nTotalAirNumber += oAcupointCfg.m_nAirNumber;
                newMeridianCfg.m_nTotalMeridiansAirNumber += oAcupointCfg.m_nAirNumber;
            }


            return true;
        }

        /// <summary>
        /// Stops at the first config whose parse reports failure; configs already processed stay in
        /// the map.
        /// </summary>
        public bool Init()
        {
            SortedDictionary<uint, MeridianCfg> MeridianCfgDict = core.TableMgr.MeridianTable.GetAllMeridianCfg();
            foreach (KeyValuePair<uint, MeridianCfg> KeyValue in MeridianCfgDict)
            {
                // Each config gets a fresh map and a zero total, which ParseMeridianCfg fills in.
                NewMeridianCfg newMeridianCfg = new NewMeridianCfg();
                newMeridianCfg.m_oNewMeridiansMap = new Dictionary<uint, SSingleMeridian>();
                newMeridianCfg.m_nTotalMeridiansAirNumber = 0;
                MeridianCfg meridianCfg = KeyValue.Value;
                bool isSuccess = ParseMeridianCfg(newMeridianCfg, meridianCfg);
                if (false == isSuccess)
                {
                    return false;
                }

                m_oNewMapCfg.Add(KeyValue.Key, newMeridianCfg);
            }
            return true;
        }

        /// <summary>
        /// Returns null when Init did not store the key.
        /// </summary>
        public NewMeridianCfg GetNewMeridianCfg(uint key)
        {
            NewMeridianCfg oNewMeridianCfg = null;
            if (!m_oNewMapCfg.TryGetValue(key, out oNewMeridianCfg))
            {
                return null;
            }

            return oNewMeridianCfg;
        }
    }
}
