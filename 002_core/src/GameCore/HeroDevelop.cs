/*
 * Sums a hero's bonus attributes from its development systems into a dictionary keyed by
 * attribute, and applies or displays that sum. GetHeroAttr is the single entry point: it runs each
 * source in a fixed order, and every source accumulates through _AddAttr rather than overwriting.
 * Most sources scale their values by a percentage from BalanceCfg. AddHeroDevelop sets BalanceCfg
 * from the unit's map type only for the duration of one computation, then adds the result onto the
 * unit's attribute component. GetDetailAttributes reuses the same sum unscaled to split each
 * displayed attribute into a base part and an extra part.
 */
using System;
using System.Collections.Generic;
using core.unit;
using core.unit.develop;
namespace GameCore
{
    public partial class HeroDevelop
    {
        private CAccount m_poAccount;

        private CCore m_poCore;

        private core.unit.develop.CNeidan m_poNeidan;

        private core.unit.develop.CBreakThrough m_poBreakTrough;

        /// <summary>
        /// Per-map scaling table; each percent field is in units of 1/10000, so 10000 means
        /// unchanged and 5000 halves a source. It is non-null only while AddHeroDevelop runs, so
        /// other callers of GetHeroAttr get unscaled (1.0) values.
        /// </summary>
        private TianTiHeroAttrCfg BalanceCfg;

        private CCollateralsProcessor m_poCollateralsProcessor;

        private Dictionary<uint, CUnit> m_poHeroMap = new Dictionary<uint, CUnit>();

        private List<uint> oFirstGetHeroList = new List<uint>();

        private Dictionary<uint, uint> m_poHeroUpdateFrame = new Dictionary<uint, uint>();

        private Dictionary<uint, ushort> m_poHeroSuitID = new Dictionary<uint, ushort>();

        private Dictionary<EAttribute, int> attrsRecordMap = new Dictionary<EAttribute, int>();

        /// <summary>
        /// Fighting grade of every hero in the account summary, captured once at construction,
        /// keyed by hero ID.
        /// </summary>
        private Dictionary<uint, int> allHeroFightingGrade = new Dictionary<uint, int>();

        /// <summary>
        /// Maps an ItemUseCfg numeric value to the item ID whose use type is hero evolution; filled
        /// once in the constructor.
        /// </summary>
        private Dictionary<uint, uint> heroFragmentMap = new Dictionary<uint, uint>();

        public core.unit.develop.CNeidan Neidan
        {
            get
            {
                return this.m_poNeidan;
            }
        }

        public core.unit.develop.CBreakThrough BreakThrough
        {
            get
            {
                return this.m_poBreakTrough;
            }
        }

        /// <summary>
        /// Everything is built from the account summary and item tables at construction, so heroes
        /// or table rows added later are not reflected here.
        /// </summary>
        public HeroDevelop(CAccount poAccount, CCore poCore)
        {
            this.m_poAccount = poAccount;
            this.m_poCore = poCore;
            this.m_poNeidan = new core.unit.develop.CNeidan(poCore);
            this.m_poBreakTrough = new core.unit.develop.CBreakThrough(poCore);
            this.m_poCollateralsProcessor = new CCollateralsProcessor(poAccount, poCore);
            // Suit IDs are only adjusted outside cross mode; in cross mode the stored values are
            // left as received.
            bool isCross = poCore.IsCross();
            foreach (KeyValuePair<uint, HeroInfo> current in this.m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList)
            {
                // Dictionary.Add throws on a duplicate key, but the hero list is itself a
                // dictionary keyed the same way, so each key appears once.
                this.allHeroFightingGrade.Add(current.Key, (int)current.Value.m_dwFightingGrade);
                if (!isCross)
                {
                    ushort suitID = this.GetSuitIDByHeroInfo(current.Value, HeroDevelop.EIgnoreAwake.No);
                    // The computed suit ID can only lower the stored one, never raise it. For
                    // example, a stored 5 with a computed 3 becomes 3, while a stored 2 with a
                    // computed 3 stays 2.
                    if (suitID < current.Value.m_wSuitID)
                    {
                        current.Value.m_wSuitID = suitID;
                    }
                }
            }
            foreach (KeyValuePair<uint, ItemUseCfg> current2 in this.m_poCore.TableMgr.ItemUseTable.GetAllItemUseCfg())
            {
                if (current2.Value.m_eUseType == EItemUseType.EIUT_HERO_EVOLUTION)
                {
                    // Two evolution items sharing the same m_dwNumerical would make Add throw, so
                    // this map requires that value to be unique among hero-evolution items.
                    this.heroFragmentMap.Add(current2.Value.m_dwNumerical, current2.Value.m_dwItemID);
                }
            }
        }

        /// <summary>
        /// Applies one hero's development bonuses to a live unit. BalanceCfg must be set before
        /// GetHeroAttr so that every scaled source sees the map's percentages.
        /// </summary>
        public void AddHeroDevelop(CUnit poUnit)
        {
            Dictionary<EAttribute, uint> dictionary = new Dictionary<EAttribute, uint>();
            // With no scene or map config, BalanceCfg keeps its previous value; because it is
            // reset to null at the end of each call, that value is normally null, which means
            // unscaled.
            if (poUnit.Scene != null && poUnit.Scene.MapCfg != null)
            {
                this.BalanceCfg = this.m_poCore.TableMgr.TianTiHeroAttrTable.GetTianTiHeroAttrCfg(poUnit.Scene.MapCfg.MapType);
            }
            // bUIShow false includes enchant attributes and the per-quality kungfu loop;
            // bYokeSkill true includes yoke and friendship bonuses.
            this.GetHeroAttr(poUnit.HeroInfo, dictionary, false, true);
            IAttributes iAttributes = poUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (iAttributes != null)
            {
                foreach (KeyValuePair<EAttribute, uint> current in dictionary)
                {
                    // The sums are added on top of whatever the component already holds, so
                    // calling this twice for the same unit applies the bonuses twice.
                    iAttributes[current.Key] += (int)current.Value;
                }
            }
            // Cleared so that later GetHeroAttr calls made outside a scene are not scaled by this
            // map's table.
            this.BalanceCfg = null;
        }

        /// <summary>
        /// Builds one entry per attribute index 0 to 42, splitting the total value into base plus
        /// development extra. The hero comes from the singleton core's account, not from the
        /// account this instance was built with.
        /// </summary>
        public List<HeroDevelop.DetailAttribute> GetDetailAttributes(int iHeroID)
        {
            CCore cCore = CSingletonCore.Instance().Core;
            CAccount account = cCore.GetAccount();
            HeroInfo singleHero = account.GetSingleHero((uint)iHeroID);
            Dictionary<EAttribute, uint> dictionary = new Dictionary<EAttribute, uint>();
            // bUIShow true leaves out enchant attributes and the per-quality kungfu bonuses, so
            // the extra shown is smaller than what AddHeroDevelop applies in battle.
            this.GetHeroAttr(singleHero, dictionary, true, true);
            List<HeroDevelop.DetailAttribute> list = new List<HeroDevelop.DetailAttribute>();
            Dictionary<EAttribute, int> dictionary2 = new Dictionary<EAttribute, int>();
            this.GetAttributeValues(singleHero, dictionary2);

            // Assumes attribute values 0 through 42 are contiguous enum members and that
            // GetAttributeValues fills every one of them; the dictionary2 indexer throws for a
            // missing key.
            for (int i = 0; i < 43; i++)
            {
                EAttribute eAttribute = (EAttribute)i;
                uint value = (uint)dictionary2[eAttribute];
                HeroDevelop.DetailAttribute detailAttribute = new HeroDevelop.DetailAttribute();
                detailAttribute.attrIndex = eAttribute;
                // TryGetValue leaves extraValue at 0 when no source touched this attribute, so the
                // whole total counts as base.
                dictionary.TryGetValue(eAttribute, out detailAttribute.extraValue);
                // Example: total 1200 with an extra of 200 gives a base of 1000.
                detailAttribute.baseValue = value - detailAttribute.extraValue;
                list.Add(detailAttribute);
            }
            return list;
        }

        /// <summary>
        /// Each equipped piece contributes its initial stats plus its per-level stats multiplied by
        /// the piece's level. Example: a per-level attack of 10 at level 5 with a 0.8 percent adds
        /// 50 × 0.8 = 40.
        /// </summary>
        public void GetEquipAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwEquipAttrPercent / 10000f;
            }
            foreach (KeyValuePair<EEquipPart, EquipData> current in oHeroInfo.m_oEquipInfo)
            {
                // Pieces whose equip ID has no table row are skipped silently.
                EquipCfg equipCfg = this.m_poCore.TableMgr.EquipTable.GetEquipCfg(current.Value.m_dwEquipID);
                if (equipCfg != null)
                {
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, equipCfg.m_dwInitAttrMaxHP, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, equipCfg.m_dwInitAttrPhysicsDefence, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, equipCfg.m_dwInitAttrMagicalAttack, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, equipCfg.m_dwInitAttrMagicalDefence, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, equipCfg.m_dwInitAttrPhysicsAttack, percent);
                    // The per-level value is multiplied before scaling, so equip level 0
                    // contributes only the initial stats.
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, equipCfg.m_dwAttrMaxHP * (uint)current.Value.m_wEquipLevel, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, equipCfg.m_dwAttrPhysicsAttack * (uint)current.Value.m_wEquipLevel, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, equipCfg.m_dwAttrPhysicsDefence * (uint)current.Value.m_wEquipLevel, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, equipCfg.m_dwAttrMagicalAttack * (uint)current.Value.m_wEquipLevel, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, equipCfg.m_dwAttrMagicalDefence * (uint)current.Value.m_wEquipLevel, percent);
                }
            }
        }

        /// <summary>
        /// Suit bonuses come from the grow-extra table chosen by the role's suit number, with the
        /// row keyed by the hero's current suit ID. Any missing link in that chain adds nothing.
        /// </summary>
        public void GetSuitAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            ushort wSuitID = oHeroInfo.m_wSuitID;
            RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (roleTableCfg == null)
            {
                return;
            }
            // The same KungfuGrowExtraTable also serves GetKungfuAttr, but there the row is keyed
            // by kungfu level and its non-suit columns are read.
            KungfuGrowExtraCfg kungfuGrowExtraCfg = this.m_poCore.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(roleTableCfg.m_wSuitNumber);
            if (kungfuGrowExtraCfg == null)
            {
                return;
            }
            if (!kungfuGrowExtraCfg.m_oKungfuGrowExtraMap.ContainsKey(wSuitID))
            {
                return;
            }
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwSuitAttrPercent / 10000f;
            }
            // Each value goes through _AddAttr separately, so rounding happens per attribute, not
            // on the row as a whole.
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMaxHP, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrPhysicsAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMagicalAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrPhysicsDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMagicalDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RATE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMortalRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RESIST_RATE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMortalResistRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_AMPLIFY, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMortalAmplify, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_REDUCTION, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrMortalReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_RATE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrDashRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_REDUCTION, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrDashReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_RESIST, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrDamageResist, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_STRIKE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[wSuitID].m_dwSuitAttrDamageStrike, percent);
        }

        /// <summary>
        /// Adds three layers: the grow-extra row for the hero's kungfu level, the kungfu lists of
        /// every quality below that level (battle only), and the hero's equipped kungfu IDs.
        /// </summary>
        public void GetKungfuAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict, bool bUIShow = false)
        {
            RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (roleTableCfg == null)
            {
                return;
            }
            KungfuGrowExtraCfg kungfuGrowExtraCfg = this.m_poCore.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(roleTableCfg.m_wSuitNumber);
            if (kungfuGrowExtraCfg == null)
            {
                return;
            }
            // A level with no row returns before any layer is added, including the equipped
            // kungfu.
            if (!kungfuGrowExtraCfg.m_oKungfuGrowExtraMap.ContainsKey(oHeroInfo.m_wKungfuLevel))
            {
                return;
            }
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwKungfuAttrPercent / 10000f;
            }
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrMaxHP, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrPhysicsAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrMagicalAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrPhysicsDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrMagicalDefence, percent);
            // ATTR_MAX_HP_PERCENT is also scaled by the kungfu percent, like the flat stats.
            this._AddAttr(oAttrDict, EAttribute.ATTR_MAX_HP_PERCENT, kungfuGrowExtraCfg.m_oKungfuGrowExtraMap[oHeroInfo.m_wKungfuLevel].m_dwAttrMaxHPPercent, percent);
            KungfuGrowCfg kungfuGrowCfg = this.m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(roleTableCfg.m_wKungfuNumber);
            // A missing grow table returns here, so neither the quality layers nor the equipped
            // kungfu below are added.
            if (kungfuGrowCfg == null)
            {
                return;
            }
            if (!bUIShow)
            {
                // Qualities run from 1 up to level minus 1. Example: kungfu level 3 adds the lists
                // for qualities 1 and 2; level 0 or 1 adds none.
                for (ushort num = 1; num < oHeroInfo.m_wKungfuLevel; num += 1)
                {
                    if (!kungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)num))
                    {
                        // A gap in the quality map ends the whole method, so the equipped kungfu
                        // after the loop is skipped as well.
                        return;
                    }
                    this.GetKungfuAttr(kungfuGrowCfg.m_oKungfuIDMap[(EQuality)num], oAttrDict, percent);
                }
            }
            // Equipped kungfu IDs are copied into a list so that the list overload can score them
            // with the same percent.
            List<uint> list = new List<uint>();
            foreach (KeyValuePair<EKungfuPos, uint> current in oHeroInfo.m_oKungfuInfo)
            {
                list.Add(current.Value);
            }
            this.GetKungfuAttr(list, oAttrDict, percent);
        }

        /// <summary>
        /// Rolled attributes stored on the hero are added first, before any table lookup, so they
        /// still apply when the role or level row is missing.
        /// </summary>
        public void GetExclusiveEquipAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwExclusiveEquipAttrPercent / 10000f;
            }
            foreach (KeyValuePair<EAttribute, int> current in oHeroInfo.m_oExclusiveEquipAttr)
            {
                // Each stored int is cast to uint before scaling.
                this._AddAttr(oAttrDict, current.Key, (uint)current.Value, percent);
            }
            RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (roleTableCfg == null)
            {
                return;
            }
            ExclusiveEquipAttrCfg exclusiveEquipAttrCfg = this.m_poCore.TableMgr.ExclusiveEquipAttrTable.GetExclusiveEquipAttrCfg(roleTableCfg.m_wExclusiveEquipNumber);
            if (exclusiveEquipAttrCfg == null)
            {
                return;
            }
            // The level-based part needs a row for the hero's exclusive-equip level; without one
            // only the rolled attributes remain.
            if (!exclusiveEquipAttrCfg.m_oEquipData.ContainsKey(oHeroInfo.m_wExclusiveEquipLevel))
            {
                return;
            }
            ExclusiveEquipData exclusiveEquipData = exclusiveEquipAttrCfg.m_oEquipData[oHeroInfo.m_wExclusiveEquipLevel];
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, exclusiveEquipData.m_dwAttrMaxHP, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, exclusiveEquipData.m_dwAttrPhysicsAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, exclusiveEquipData.m_dwAttrMagicalAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, exclusiveEquipData.m_dwAttrPhysicsDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, exclusiveEquipData.m_dwAttrMagicalDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RATE, exclusiveEquipData.m_dwAttrMortalRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RESIST_RATE, exclusiveEquipData.m_dwAttrMortalResistRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_AMPLIFY, exclusiveEquipData.m_dwAttrMortalAmplify, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_REDUCTION, exclusiveEquipData.m_dwAttrMortalReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_RATE, exclusiveEquipData.m_dwAttrDashRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_REDUCTION, exclusiveEquipData.m_dwAttrDashReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_RESIST, exclusiveEquipData.m_dwAttrDamageResist, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_STRIKE, exclusiveEquipData.m_dwAttrDamageStrike, percent);
        }

        /// <summary>
        /// Adds one row of flat stats chosen by the role's exclusive-kungfu table and the hero's
        /// exclusive-kungfu level; a missing role, table or level row adds nothing.
        /// </summary>
        public void GetExclusiveKungfuAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
            if (roleTableCfg == null)
            {
                return;
            }
            ExclusiveKungfuCfg exclusiveKungfuCfg = this.m_poCore.TableMgr.ExclusiveKungfuTable.GetExclusiveKungfuCfg(roleTableCfg.m_wExclusiveKungfuNumber);
            if (exclusiveKungfuCfg == null)
            {
                return;
            }
            if (!exclusiveKungfuCfg.m_oKungfuData.ContainsKey(oHeroInfo.m_wExclusiveKungfuLevel))
            {
                return;
            }
            // The percent is read only after every lookup succeeds, so BalanceCfg is untouched on
            // the early-return paths.
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwExclusiveKungfuAttrPercent / 10000f;
            }
            ExclusiveKungfuData exclusiveKungfuData = exclusiveKungfuCfg.m_oKungfuData[oHeroInfo.m_wExclusiveKungfuLevel];
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, exclusiveKungfuData.m_dwAttrMaxHP, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, exclusiveKungfuData.m_dwAttrPhysicsAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, exclusiveKungfuData.m_dwAttrMagicalAttack, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, exclusiveKungfuData.m_dwAttrPhysicsDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, exclusiveKungfuData.m_dwAttrMagicalDefence, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RATE, exclusiveKungfuData.m_dwAttrMortalRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RESIST_RATE, exclusiveKungfuData.m_dwAttrMortalResistRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_AMPLIFY, exclusiveKungfuData.m_dwAttrMortalAmplify, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_REDUCTION, exclusiveKungfuData.m_dwAttrMortalReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_RATE, exclusiveKungfuData.m_dwAttrDashRate, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_REDUCTION, exclusiveKungfuData.m_dwAttrDashReduction, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_RESIST, exclusiveKungfuData.m_dwAttrDamageResist, percent);
            this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_STRIKE, exclusiveKungfuData.m_dwAttrDamageStrike, percent);
        }

        /// <summary>
        /// Every source accumulates into oAttrDict, but ATTR_LEVEL is inserted with Add, which
        /// throws if the key already exists. Callers must therefore pass a dictionary without that
        /// key, in practice a new one per hero.
        /// </summary>
        public void GetHeroAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict, bool bUIShow = false, bool bYokeSkill = true)
        {
            oAttrDict.Add(EAttribute.ATTR_LEVEL, (uint)oHeroInfo.m_wLevel);
            this.GetKungfuAttr(oHeroInfo, oAttrDict, bUIShow);
            this.GetEquipAttr(oHeroInfo, oAttrDict);
            this.GetSuitAttr(oHeroInfo, oAttrDict);
            this.AddMeridianRelatedAttr(oHeroInfo, oAttrDict);
            // Enchant attributes are counted only for battle and not for the UI breakdown.
            if (!bUIShow)
            {
                this.AddEnchantRelatedAttr(oHeroInfo, oAttrDict);
            }
            // Yoke skill and friendship bonuses are both switched by the same flag.
            if (bYokeSkill)
            {
                this.AddYokeSkillAttr(oHeroInfo, oAttrDict);
                this.AddFriendshipAttr(oHeroInfo, oAttrDict);
            }
            this.GetExclusiveEquipAttr(oHeroInfo, oAttrDict);
            this.GetExclusiveKungfuAttr(oHeroInfo, oAttrDict);
            this.GetWeaponAttr(oHeroInfo, oAttrDict);
            this.GetFashionAttr(oHeroInfo, oAttrDict);
            // Break-through attributes are computed by the CBreakThrough instance and do not read
            // BalanceCfg here.
            this.m_poBreakTrough.GetBreakThroughAttr(oHeroInfo, oAttrDict);
            this.GetGemstoneAttr(oHeroInfo, oAttrDict);
            // Neidan data is taken from this instance's account summary rather than from the hero,
            // so every hero of the account receives the same neidan bonus.
            this.GetNeidanAttr(oHeroInfo, this.m_poAccount.AccountInfo.m_oAccountSummary, oAttrDict);
            this.AddCollateralsRelatedAttr(oHeroInfo, oAttrDict);
        }

        /// <summary>
        /// Every wardrobe entry adds the attributes for its key at its star count. They are always
        /// added at 1.0, so map scaling never affects fashion.
        /// </summary>
        private void GetFashionAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            foreach (KeyValuePair<uint, FashionInfo> current in oHeroInfo.m_oWardrobe)
            {
                List<EffectItem> attr = core.item.Wardrobe.GetAttr(current.Key, current.Value.m_wStarCount);
                for (int i = 0; i < attr.Count; i++)
                {
                    this._AddAttr(oAttrDict, attr[i].nAttrType, attr[i].dwEffectValue, 1f);
                }
            }
        }

        /// <summary>
        /// Adds each acupoint's inlaid gemstone attributes at that acupoint's level, then the
        /// hero's gemstone suit attributes; both parts use the gemstone percent.
        /// </summary>
        private void GetGemstoneAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwGemstoneAttrPercent / 10000f;
            }
            foreach (AcupointData current in oHeroInfo.m_oAcupointInfo)
            {
                List<EffectItem> commonAttributes = core.item.Gemstone.GetCommonAttributes(core.unit.develop.CAcupoint.GetInlaidGemstone(current), current.m_wLevel);
                for (int i = 0; i < commonAttributes.Count; i++)
                {
                    this._AddAttr(oAttrDict, commonAttributes[i].nAttrType, commonAttributes[i].dwEffectValue, percent);
                }
            }
            int gemstoneSuitCount = core.unit.develop.CAcupoint.GetGemstoneSuitCount(oHeroInfo);
            // The loop is inclusive, so tiers 0 through the suit count are all added. Example: a
            // count of 2 adds tiers 0, 1 and 2, which means tier 0 is always requested even with
            // no suit.
            for (int j = 0; j <= gemstoneSuitCount; j++)
            {
                List<EffectItem> exclusiveAttributes = core.item.Gemstone.GetExclusiveAttributes(core.unit.develop.CAcupoint.GetGemstoneSuitID(oHeroInfo), j);
                for (int k = 0; k < exclusiveAttributes.Count; k++)
                {
                    this._AddAttr(oAttrDict, exclusiveAttributes[k].nAttrType, exclusiveAttributes[k].dwEffectValue, percent);
                }
            }
        }

        /// <summary>
        /// Adds neidan bonuses only when the neidan feature is open for the account, and only from
        /// the first entry of the neidan store.
        /// </summary>
        private void GetNeidanAttr(HeroInfo oHeroInfo, AccountSummary oAccountSummary, Dictionary<EAttribute, uint> oAttrDict)
        {
            if (!this.m_poAccount.IsFeatureOpened(EOpenFeature.FEATURE_NEIDAN).isOpened)
            {
                return;
            }
            float percent = 1f;
            if (this.BalanceCfg != null)
            {
                percent = (float)this.BalanceCfg.m_dwNeidanAttrPercent / 10000f;
            }
            List<NeidanData> list = oAccountSummary.m_oNeidanStore;
            if (list.Count == 0)
            {
                return;
            }
            // Any further neidan entries in the store are ignored.
            NeidanData neidanData = list[0];
            // Veins are matched to NeidanVeinTable by their position in m_oVein, counting from 1,
            // so the list order must follow the table IDs.
            uint num = 1u;
            foreach (NDVeinData current in neidanData.m_oVein)
            {
                // The config is used without a null check, so every vein position must have a row
                // in the table.
                NeidanVeinCfg neidanVeinCfg = this.m_poCore.TableMgr.NeidanVeinTable.GetNeidanVeinCfg(num);
                NeidanVeinValueCfg neidanVeinValueCfg = null;
                // The one-time vein attributes apply only when the vein's current value has a row;
                // each is multiplied by that row's m_dwAttrMulti before scaling. Example: a base
                // of 20 with a multiplier of 3 at percent 1.0 adds 60.
                if (neidanVeinCfg.m_oCurrentVeinCfg.TryGetValue(current.m_dwVeinValue, out neidanVeinValueCfg) && neidanVeinValueCfg != null)
                {
                    foreach (KeyValuePair<EAttribute, uint> current2 in neidanVeinCfg.m_oAttrOnce)
                    {
                        this._AddAttr(oAttrDict, current2.Key, current2.Value * neidanVeinValueCfg.m_dwAttrMulti, percent);
                    }
                }
                foreach (NDHoleData current3 in current.m_oHole)
                {
                    // Holes add their stored attributes only while open, and they are checked even
                    // when the vein value had no row.
                    if (current3.m_bOpen)
                    {
                        foreach (KeyValuePair<EAttribute, int> current4 in current3.m_oAttr)
                        {
                            this._AddAttr(oAttrDict, current4.Key, (uint)current4.Value, percent);
                        }
                    }
                }
                num += 1u;
            }
        }

        /// <summary>
        /// A weapon ID of 0 means no weapon. Weapon attributes depend on the role's hero type and
        /// are added at 1.0, without map scaling.
        /// </summary>
        private void GetWeaponAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            if (oHeroInfo.m_dwWeaponID != 0u)
            {
                RoleTableCfg roleTableCfg = this.m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oHeroInfo.m_dwTemplateID);
                if (roleTableCfg != null)
                {
                    SortedDictionary<EAttribute, uint> equipedAttr = core.item.WeaponMgr.GetEquipedAttr(oHeroInfo.m_dwWeaponID, roleTableCfg.m_eHeroType);
                    foreach (KeyValuePair<EAttribute, uint> current in equipedAttr)
                    {
                        this._AddAttr(oAttrDict, current.Key, current.Value, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Scores a list of kungfu IDs at the given percent. IDs with no KungfuTable row are
        /// skipped, and duplicate IDs are counted once per occurrence.
        /// </summary>
        public void GetKungfuAttr(List<uint> oList, Dictionary<EAttribute, uint> oAttrDict, float percent)
        {
            for (int i = 0; i < oList.Count; i++)
            {
                uint kungfuID = oList[i];
                KungfuCfg kungfuCfg = this.m_poCore.TableMgr.KungfuTable.GetKungfuCfg(kungfuID);
                if (kungfuCfg != null)
                {
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAX_HP, kungfuCfg.m_dwAttrMaxHP, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, kungfuCfg.m_dwAttrPhysicsAttack, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, kungfuCfg.m_dwAttrMagicalAttack, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, kungfuCfg.m_dwAttrPhysicsDefence, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, kungfuCfg.m_dwAttrMagicalDefence, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RATE, kungfuCfg.m_dwAttrMortalRate, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_RESIST_RATE, kungfuCfg.m_dwAttrMortalResistRate, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_AMPLIFY, kungfuCfg.m_dwAttrMortalAmplify, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_MORTAL_REDUCTION, kungfuCfg.m_dwAttrMortalReduction, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_RATE, kungfuCfg.m_dwAttrDashRate, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_DASH_REDUCTION, kungfuCfg.m_dwAttrDashReduction, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_RESIST, kungfuCfg.m_dwAttrDamageResist, percent);
                    this._AddAttr(oAttrDict, EAttribute.ATTR_DAMAGE_STRIKE, kungfuCfg.m_dwAttrDamageStrike, percent);
                }
            }
        }

        /// <summary>
        /// Scales the value, truncates toward zero, then adds it to any existing total or creates
        /// the key. Example: 155 at percent 0.5 gives 77.5, stored as 77.
        /// </summary>
        private void _AddAttr(Dictionary<EAttribute, uint> oAttrDict, EAttribute eAttr, uint dwValue, float percent)
        {
            // Truncation happens per call, so many small scaled values can lose more than a single
            // scaled sum would.
            uint num = (uint)((float)dwValue * percent);
            if (oAttrDict.ContainsKey(eAttr))
            {
                oAttrDict[eAttr] += num;
                return;
            }
            oAttrDict.Add(eAttr, num);
        }

        /// <summary>
        /// Signed variant that never lets a total drop below zero. Example: an existing 30 with −50
        /// becomes 0, while an existing 80 with −50 becomes 30.
        /// </summary>
        private void _AddAttr(Dictionary<EAttribute, uint> oAttrDict, EAttribute eAttr, int nValue)
        {
            if (oAttrDict.ContainsKey(eAttr))
            {
                if (nValue >= 0)
                {
                    oAttrDict[eAttr] += (uint)nValue;
                    return;
                }
                if (oAttrDict[eAttr] >= (uint)(-nValue))
                {
                    oAttrDict[eAttr] -= (uint)(-nValue);
                    return;
                }
                oAttrDict[eAttr] = 0u;
                return;
            }
            else
            {
                // A negative value for an attribute not yet present is dropped instead of being
                // stored, so the key stays absent.
                if (nValue < 0)
                {
                    return;
                }
                oAttrDict.Add(eAttr, (uint)nValue);
                return;
            }
        }
    }
}
