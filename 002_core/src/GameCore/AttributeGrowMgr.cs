/*
 * Builds an in-memory map from role ID to per-attribute growth values out of the attribute grow
 * config table, and serves lookups by role ID. Init must run before GetAttributeGrowItem can find
 * anything. It clears the map and rebuilds one AttributeGrowItem per config entry, copying each
 * column into the EAttribute slot it feeds.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class AttributeGrowMgr
    {
        private CCore m_pCore;
        /// <summary>
        /// Keyed by RoleID and filled only by Init.
        /// </summary>
        private Dictionary<uint, AttributeGrowItem> AttributeGrowItems = new Dictionary<uint, AttributeGrowItem>();
        public AttributeGrowMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Returns false as soon as two config entries share a RoleID; entries added before that
        /// point stay in the map.
        /// </summary>
        public bool Init()
        {
            AttributeGrowItems.Clear();


            // A SortedDictionary is walked in key order, so with a duplicate RoleID the entry that
            // fails is the one with the later config key.
            SortedDictionary<uint, AttributeGrowCfg> pAttributeGrowMap = m_pCore.TableMgr.AttributeGrowTable.GetAllAttributeGrowCfg();
            foreach (KeyValuePair<uint, AttributeGrowCfg> kv in pAttributeGrowMap)
            {
                AttributeGrowItem pAttributeGrowItem = new AttributeGrowItem();
                // Sized ATTR_END so any EAttribute index is valid. Stats not filled in below
                // grow by 0.
                pAttributeGrowItem.AttributeGrowValue = new int[(int)EAttribute.ATTR_END];
                for (int i = 0; i < pAttributeGrowItem.AttributeGrowValue.Length; ++i)
                {
                    pAttributeGrowItem.AttributeGrowValue[i] = 0;
                }

                // The HP column is stored under both ATTR_ADDITIONAL_MAX_HP and ATTR_MAX_HP, while
                // every other column fills only one slot.
                pAttributeGrowItem.RoleID = kv.Value.m_dwRoleID;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_ADDITIONAL_MAX_HP] = kv.Value.m_nHP;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_MAX_HP] = kv.Value.m_nHP;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] = kv.Value.m_nPhysicsAttack;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] = kv.Value.m_nMagicalAttack;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] = kv.Value.m_nPhysicsDefence;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] = kv.Value.m_nMagicalDefence;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_RATE] = kv.Value.m_nMortalRate;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_RESIST_RATE] = kv.Value.m_nMortalResistRate;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_AMPLIFY] = kv.Value.m_nMortalAmplify;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_REDUCTION] = kv.Value.m_nMortalReduction;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_DASH_RATE] = kv.Value.m_nDashRate;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_DASH_REDUCTION] = kv.Value.m_nDashReduction;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_DAMAGE_RESIST] = kv.Value.m_nDamageResist;
                pAttributeGrowItem.AttributeGrowValue[(int)EAttribute.ATTR_DAMAGE_STRIKE] = kv.Value.m_nDamageStrike;
                

                // Dictionary.Add throws on a duplicate key, and that exception becomes a false
                // result here.
                try
                {
                    AttributeGrowItems.Add(pAttributeGrowItem.RoleID, pAttributeGrowItem);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for an unknown role, and CalcAttribute treats a null item as zero growth.
        /// </summary>
        public AttributeGrowItem GetAttributeGrowItem(uint dwID)
        {
            if (AttributeGrowItems.ContainsKey(dwID))
            {
                return AttributeGrowItems[dwID];
            }
            return null;
        }
    }
}
