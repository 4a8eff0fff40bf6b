/*
 * Reads kungfu rows from the core's KungfuTable. The two exchange-value getters each return one
 * field of a row. FindHeroGrowItem copies a row into a new KungfuItem: scalar settings first, then
 * compound requirements from two parallel lists, then one effect entry per attribute. Only the
 * core reference is kept, so each call looks the row up again.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class KungfuMgr
    {
        private CCore m_pCore;

        public KungfuMgr( CCore pCore )
        {
            m_pCore = pCore;
        }

        public uint GetNeedExchangeValue( uint dwKungfuID )
        {
            KungfuCfg pKungfuCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg( dwKungfuID );

            return pKungfuCfg.m_dwNeedExchangeValue;
        }

        public uint GetExchangeValue( uint dwKungfuID )
        {
            KungfuCfg pKungfuCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg( dwKungfuID );

            return pKungfuCfg.m_dwExchangeValue;
        }

        /// <summary>
        /// Returns null only when the ID has no config row; otherwise a new KungfuItem is created
        /// on every call.
        /// </summary>
        public KungfuItem FindHeroGrowItem( uint dwKungfuID )
        {
            KungfuCfg pKungfuCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg( dwKungfuID );
            if ( pKungfuCfg == null )
            {
                return null;
            }

            KungfuItem pKungfu = new KungfuItem();
            pKungfu.nKungfuType = pKungfuCfg.m_wKungfuType;
            pKungfu.nCost = pKungfuCfg.m_nCost;
            pKungfu.wNeedLevel = pKungfuCfg.m_wNeedLevel;
            // The source list is assigned by reference, so the item and the config row share one
            // List instance, and changes through either show in both.
            pKungfu.oSourceList = pKungfuCfg.m_oSource;
            pKungfu.dwNeedExchangeValue = pKungfuCfg.m_dwNeedExchangeValue;
            pKungfu.dwExchangeValue = pKungfuCfg.m_dwExchangeValue;

            // If the compound ID list and the count list differ in length, the item is returned
            // early with scalar fields set but an empty compound dictionary and an empty effect
            // list. For example, 3 compound IDs with 2 counts end here.
            if ( pKungfuCfg.m_oKungfuCount.Count != pKungfuCfg.m_oKungfuCompound.Count )
            {
                return pKungfu;
            }

            int nCompoundSize = pKungfuCfg.m_oKungfuCount.Count;
            for ( int i = 0; i < nCompoundSize; ++i )
            {
                // The lists are paired by index, so compound ID i requires count i. Dictionary.Add
                // throws ArgumentException if a compound ID appears twice.
                pKungfu.KungfuCompoundDict.Add( pKungfuCfg.m_oKungfuCompound[i], ( uint )pKungfuCfg.m_oKungfuCount[i] );
            }

            // Thirteen attribute effects are appended in this fixed order. Zero-valued attributes
            // are added too, because _AddEffectList never filters.
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MAX_HP, pKungfuCfg.m_dwAttrMaxHP );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_PHYSICS_ATTACK, pKungfuCfg.m_dwAttrPhysicsAttack );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MAGICAL_ATTACK, pKungfuCfg.m_dwAttrMagicalAttack );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_PHYSICS_DEFENCE, pKungfuCfg.m_dwAttrPhysicsDefence );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MAGICAL_DEFENCE, pKungfuCfg.m_dwAttrMagicalDefence );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MORTAL_RATE, pKungfuCfg.m_dwAttrMortalRate );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MORTAL_RESIST_RATE, pKungfuCfg.m_dwAttrMortalResistRate );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MORTAL_AMPLIFY, pKungfuCfg.m_dwAttrMortalAmplify );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_MORTAL_REDUCTION, pKungfuCfg.m_dwAttrMortalReduction );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_DASH_RATE, pKungfuCfg.m_dwAttrDashRate );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_DASH_REDUCTION, pKungfuCfg.m_dwAttrDashReduction );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_DAMAGE_RESIST, pKungfuCfg.m_dwAttrDamageResist );
            _AddEffectList( pKungfu.oEffectList, EAttribute.ATTR_DAMAGE_STRIKE, pKungfuCfg.m_dwAttrDamageStrike );

            return pKungfu;
        }

        private void _AddEffectList( List<EffectItem> oEffectList, EAttribute eAttr, uint dwValue )
        {
            EffectItem pEffect = new EffectItem();
            pEffect.nAttrType = eAttr;
            pEffect.dwEffectValue = dwValue;
            oEffectList.Add( pEffect );
        }
    }
}
