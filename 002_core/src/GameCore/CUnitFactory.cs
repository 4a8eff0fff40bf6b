/*
 * Creates, registers and looks up game units (heroes, NPCs and bullets) from role-table templates.
 * Each creation path checks the template and its unit type, rejects an ID already registered,
 * builds a CUnit, registers it in the ID map (heroes also in the hero map), attaches a set of
 * components, calls PostInit and subscribes unit_OnEnteredScene, which learns the template's
 * skills when the unit enters a scene. IDs come either from the caller, as with server-supplied
 * UnitInfo, or from NextUnitID, which skips any ID already taken. Clear and RemoveUnit drop units
 * from both maps, but only Clear calls UnInit.
 */
#region
using System;
using System.Collections.Generic;
using core.skill;
using core.unit;
using core.buff;
#endregion

namespace GameCore
{
    // 单位工厂
    public class CUnitFactory
    {
        /// <summary>
        /// Offset added to a template ID by CreateNpc when bElite is set: template 2005 becomes
        /// 12005.
        /// </summary>
        public const int TenThousand = 10000;
        private CCore m_pCore;
        /// <summary>
        /// Next candidate for locally generated IDs; it starts at 1, and 0 is used elsewhere in
        /// this class to mean no owner.
        /// </summary>
        private uint m_dwNextUnitID;
        // 单位集合，以ID排序
        private SortedDictionary<uint, CUnit> m_oMapID2Unit = new SortedDictionary<uint, CUnit>();
        // 英雄集合，以ID排序
        private SortedDictionary<uint, CUnit> m_oMapID2Hero = new SortedDictionary<uint, CUnit>();

        public CUnitFactory(CCore pCore)
        {
            m_pCore = pCore;
            m_dwNextUnitID = 1;
        }

        public void Clear()
        {
            // The counter reset means generated IDs restart from 1 after a clear.
            m_dwNextUnitID = 1;
            // Each hero is also in the unit map, so this one pass calls UnInit on every registered
            // unit, heroes included.
            foreach (var entry in m_oMapID2Unit)
            {
                entry.Value.UnInit();
            }
            m_oMapID2Unit.Clear();
            m_oMapID2Hero.Clear();
        }

        /// <summary>
        /// Post-increments the counter until it finds an ID not in the unit map, so IDs taken by
        /// server-supplied units are skipped: with units 1 and 2 registered and the counter at 1,
        /// it returns 3 and leaves the counter at 4.
        /// </summary>
        private uint NextUnitID()
        {
            uint id;
            do
            {
                id = m_dwNextUnitID++;
            } while (m_oMapID2Unit.ContainsKey(id));
            
            return id;

        }


        //临时写的一个函数 多次打开多次开关 造成的数据可能再次跟服务器信息的不同步.
        public CUnit CreateUnit(UnitInfo oUnitInfo)
        {
            // Builds a unit from server-supplied UnitInfo using its own unit ID; returns null for
            // null info, an unknown template or an ID already registered.
            if (oUnitInfo == null)
            {
                return null;
            }
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(oUnitInfo.m_dwRoleTemplateID);
            if (pItem == null)
            {
                return null;
            }
            CUnit unit = GetUnit(oUnitInfo.m_dwUnitID);
            if (unit != null)
            {
                return null;
            }
            // The owner is null when m_dwOwnerID is not registered; a bullet then fails, because
            // CreateBullet requires an owner.
            CUnit owner = GetUnit(oUnitInfo.m_dwOwnerID);
            if (pItem.RoleTableCfg.m_eUnitType == EUnitType.EUT_HERO)
            {
                // The hero's template comes from m_oHeroInfo, not m_dwRoleTemplateID, and
                // CreateHero still returns null if that template is missing or not a hero.
                unit = CreateHero(oUnitInfo.m_qwAccountID, oUnitInfo.m_dwUnitID, oUnitInfo.m_oHeroInfo, null, owner);
            }
            else if (pItem.RoleTableCfg.m_eUnitType == EUnitType.EUT_NPC)
            {
                if (pItem.RoleTableCfg.m_eNpcType == ENpcType.ENT_BULLET)
                {
                    // Bullets copy attributes and faction from the owner; a nonzero faction in
                    // UnitInfo overrides that faction below.
                    unit = CreateBullet(oUnitInfo.m_dwUnitID, oUnitInfo.m_dwRoleTemplateID, owner, EAttributeFrom.CopyFromCaster);
                }
                else
                {
                    unit = CreateNpc(oUnitInfo.m_dwUnitID, oUnitInfo.m_dwRoleTemplateID, null, EAttributeFrom.Table, owner);
                }
            }
            // A faction ID of 0 keeps whatever the creation path set; otherwise both the current
            // and original faction take the server value.
            if (unit != null && oUnitInfo.m_wFactionID != 0)
            {
                unit.FactionID = oUnitInfo.m_wFactionID;
                unit.OriginalFactionID = unit.FactionID;
            }
            if (unit != null)
            {
                // For units with a BuffList component, each buff from UnitInfo is added in list
                // order; units without one skip the buffs.
                unit.Owner = owner;
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    for (int i = 0; i < oUnitInfo.m_oBuffs.Count; ++i)
                    {
                        buffList.AddBuff(oUnitInfo.m_oBuffs[i]);
                    }
                }
            }


            return unit;
        }
       

        /// <summary>
        /// Creates a locally generated unit from a template ID. Unless from is Table, the owner's
        /// Attribute component becomes the base, so owner must then be non-null.
        /// </summary>
        public CUnit CreateUnit(uint dwTemplateID, CUnit owner = null, EAttributeFrom from = EAttributeFrom.Table)
        {
            CUnit unit = null;
            // 从次要角色中拷贝属性
            IAttributes baseAttr = (from == EAttributeFrom.Table) ? null : owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(dwTemplateID);
            if (pItem != null)
            {
                if (pItem.RoleTableCfg.m_eUnitType == EUnitType.EUT_HERO)
                {
                    // Hero data comes from the local account's hero for this template; a null
                    // result makes CreateHero return null. A non-null baseAttr yields
                    // DerivedAttributes, since CreateHero always builds attributes in Table mode.
                    unit = CreateHero(m_pCore.Account.GetAccountID(), NextUnitID(), m_pCore.Account.GetSingleHero(dwTemplateID), baseAttr, owner);
                }
                else if (pItem.RoleTableCfg.m_eUnitType == EUnitType.EUT_NPC)
                {
                    if (pItem.RoleTableCfg.m_eNpcType == ENpcType.ENT_BULLET)
                    {
                        // This bullet overload draws its ID from NextUnitID itself.
                        unit = CreateBullet(dwTemplateID, owner, from);
                    }
                    else
                    {
                        unit = CreateNpc(NextUnitID(), dwTemplateID, baseAttr, from, owner);
                    }
                }
            }
            // Null when the template is unknown, is neither hero nor NPC, or the inner creation
            // rejected it.
            if (unit != null)
            {
                unit.Owner = owner;
            }
            return unit;
        }

        public CUnit GetUnit(uint dwUnitID)
        {
            CUnit pUnit = null;
            // Returns null for any unregistered ID, including 0.
            if (false == m_oMapID2Unit.TryGetValue(dwUnitID, out pUnit))
            {
                return null;
            }
            return pUnit;
        }

        //获取指定账号下的英雄列表。
        public List<CUnit> GetHeroList(ulong qwAccountID)
        {
            // Scans every hero in ascending ID order and keeps those whose AccountID matches; an
            // unknown account gives an empty list, not null.
            List<CUnit> vecOut = new List<CUnit>();
            foreach (KeyValuePair<uint, CUnit> entry in m_oMapID2Hero)
            {
                var unit = entry.Value;
                if (unit.AccountID == qwAccountID)
                {
                    vecOut.Add(unit);
                }
            }
            return vecOut;
        }

        public List<CUnit> GetAllHeroList()
        {
            // Returns a new list in ascending unit ID order, so changes to it do not affect the
            // factory's map.
            List<CUnit> vecOut = new List<CUnit>();
            foreach (KeyValuePair<uint, CUnit> entry in m_oMapID2Hero)
            {
                var unit = entry.Value;
                vecOut.Add(unit);
            }
            return vecOut;
        }


        /// <summary>
        /// Elite looks up the template ID plus TenThousand: 2005 with bElite becomes 12005, and if
        /// that row is missing the result is null.
        /// </summary>
        public CUnit CreateNpc(uint dwRoleTemplateID, bool bElite = false, EAttributeFrom from = EAttributeFrom.Table, CUnit owner = null)
        {
            uint tempId = dwRoleTemplateID;
            if (bElite)
            {
                tempId += TenThousand;
            }
            // The ID is drawn before the template is checked, so a rejected creation still
            // advances the counter.
            return CreateNpc(NextUnitID(), tempId, null, from, owner);
        }

        /// <summary>
        /// Rejects a missing template, a template whose unit type is not NPC, or an ID already
        /// registered. The unit is registered before its components are attached, and PostInit runs
        /// only after all of them exist.
        /// </summary>
        public CUnit CreateNpc(uint dwUnitID, uint dwRoleTemplateID, IAttributes baseAttr = null, EAttributeFrom from = EAttributeFrom.Table, CUnit owner = null)
        {
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(dwRoleTemplateID);
            if (pItem == null)
            {
                return null;
            }
            if (pItem.nUnitType != EUnitType.EUT_NPC)
            {
                return null;
            }
            if (m_oMapID2Unit.ContainsKey(dwUnitID))
            {
                return null;
            }
            // 0 stands for no owner.
            uint ownerUnitID = (owner == null) ? 0 : owner.UnitID;
            CUnit unit = null;
            unit = new CUnit(m_pCore, EUnitType.EUT_NPC, pItem.RoleTableCfg.m_eNpcType, dwUnitID, pItem, null, ownerUnitID, 0);
            m_oMapID2Unit[unit.UnitID] = unit;
            AddAttributes(unit, pItem, baseAttr, from);
            AddLearnedSkill(unit, pItem);
            AddCoolDownList(unit);
            AddBuffList(unit);
            AddStatus(unit);
            AddShield(unit);
            AddBoundingBox(unit);
            AddDamageRecorder(unit);
            AddStorage(unit);
            AddPassiveBuff(unit);
            AddToleranceShield(unit);            
            unit.PostInit ();
            // Skills are learned when OnEnteredScene is raised, not here.
            unit.OnEnteredScene += unit_OnEnteredScene;
            return unit;
        }

        /// <summary>
        /// These overloads fill in what is missing: a fresh ID from NextUnitID and/or the local
        /// account's ID, with no base attributes and no owner.
        /// </summary>
        public CUnit CreateHero(HeroInfo oHeroInfo)
        {
            return CreateHero(NextUnitID(), oHeroInfo);
        }

        public CUnit CreateHero(ulong qwAccountID, HeroInfo oHeroInfo)
        {
            return CreateHero(qwAccountID, NextUnitID(), oHeroInfo, null, null);
        }

        public CUnit CreateHero(uint dwUnitID, HeroInfo oHeroInfo)
        {
            return CreateHero(m_pCore.Account.GetAccountID(), dwUnitID, oHeroInfo, null, null);
        }

        /// <summary>
        /// Checks like CreateNpc but against the hero type, then registers the unit in both the
        /// unit and hero maps. Attributes are always built in Table mode, so a non-null baseAttr
        /// yields DerivedAttributes rather than CopyDerivedAttributes.
        /// </summary>
        public CUnit CreateHero(ulong qwAccountID, uint dwUnitID, HeroInfo oHeroInfo, IAttributes baseAttr = null, CUnit owner = null)
        {
            if (oHeroInfo == null)
            {
                return null;
            }
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
            if (pItem == null)
            {
                return null;
            }
            if (pItem.nUnitType != EUnitType.EUT_HERO)
            {
                return null;
            }
            if (m_oMapID2Unit.ContainsKey(dwUnitID))
            {
                return null;
            }
            uint ownerUnitID = (owner == null) ? 0 : owner.UnitID;
            var unit = new CUnit(m_pCore, EUnitType.EUT_HERO, ENpcType.ENT_INVALID_NPC, dwUnitID, pItem, oHeroInfo, ownerUnitID, qwAccountID);
            m_oMapID2Unit[unit.UnitID] = unit;
            m_oMapID2Hero[unit.UnitID] = unit;
            AddAttributes(unit, pItem, baseAttr, EAttributeFrom.Table);
            AddLearnedSkill(unit, pItem);
            AddCoolDownList(unit);
            AddBuffList(unit);
            AddStatus(unit);
            AddShield(unit);
            AddBoundingBox(unit);
            // Heroes additionally get a skill protocol sender and a hit combo recorder, which NPCs
            // and bullets do not.
            AddSkillProtocolSender(unit);
            AddHitComboRecorder(unit);
            AddDamageRecorder(unit);
            AddStorage(unit);
            AddPassiveBuff(unit);
            AddToleranceShield(unit);
            unit.PostInit ();
            unit.OnEnteredScene += unit_OnEnteredScene;
            return unit;
        }

        public void RemoveUnit(uint dwUnitID)
        {
            // Removes the ID from both maps without calling UnInit, unlike Clear; an unknown ID
            // does nothing.
            if (m_oMapID2Unit.ContainsKey(dwUnitID))
            {
                m_oMapID2Unit.Remove(dwUnitID);
            }
            if (m_oMapID2Hero.ContainsKey(dwUnitID))
            {
                m_oMapID2Hero.Remove(dwUnitID);
            }
        }

        public CUnit CreateBullet(uint dwRoleTemplateID, CUnit owner, EAttributeFrom from = EAttributeFrom.CopyFromCaster)
        {
            return CreateBullet(NextUnitID(), dwRoleTemplateID, owner, from);
        }

        /// <summary>
        /// Requires a non-null owner and a template that is an NPC of bullet type. A bullet gets
        /// attributes derived from the owner in CopyFromCaster mode, learned skills, a bounding box
        /// and storage, is given the owner's DamageRecorder component instead of a new one, and
        /// takes the owner's account and faction.
        /// </summary>
        public CUnit CreateBullet(uint dwUnitID, uint dwRoleTemplateID, CUnit owner, EAttributeFrom from = EAttributeFrom.CopyFromCaster)
        {
            if (owner == null)
            {
                return null;
            }
            RoleItem pItem = m_pCore.RoleTableMgr.GetRole(dwRoleTemplateID);
            if (pItem == null)
            {
                return null;
            }
            if (pItem.nUnitType != EUnitType.EUT_NPC
            || pItem.RoleTableCfg.m_eNpcType != ENpcType.ENT_BULLET)
            {
                return null;
            }
            if (m_oMapID2Unit.ContainsKey(dwUnitID))
            {
                return null;
            }
            var unit = new CUnit(m_pCore, pItem.nUnitType, ENpcType.ENT_BULLET, dwUnitID, pItem, null, owner.UnitID, owner.AccountID);
            m_oMapID2Unit[unit.UnitID] = unit;
            AddAttributes(unit, pItem, owner.GetComponent(EUnitComponentType.Attribute) as IAttributes, EAttributeFrom.CopyFromCaster);
            AddLearnedSkill(unit, pItem);
            AddBoundingBox(unit);
            AddStorage(unit);
            unit.SetComponent(EUnitComponentType.DamageRecorder, owner.GetComponent(EUnitComponentType.DamageRecorder));
            unit.OnEnteredScene += unit_OnEnteredScene;
            // Faction is set before PostInit, so it is already in place when PostInit runs.
            unit.FactionID = owner.FactionID;
            unit.OriginalFactionID = unit.FactionID;
            unit.PostInit();
            return unit;
        }
       

        /// <summary>
        /// Unlike the other Add helpers, this one calls Init before attaching the component; skills
        /// are learned into it later, in unit_OnEnteredScene.
        /// </summary>
        private void AddLearnedSkill(CUnit poUnit, RoleItem item)
        {
            LearnedSkill component = new LearnedSkill();
            component.Init(poUnit);
            poUnit.SetComponent(EUnitComponentType.LearnedSkill, component);
        }

        private void AddCoolDownList(CUnit poUnit)
        {
            CoolDownList component = new CoolDownList();
            poUnit.SetComponent(EUnitComponentType.CoolDownList, component);
            component.Init(poUnit);
        }

        /// <summary>
        /// No base gives plain Attributes; a base with CopyFromCaster gives CopyDerivedAttributes;
        /// any other base gives DerivedAttributes. Init runs before the component is attached.
        /// </summary>
        private IAttributes AddAttributes(CUnit poUnit, RoleItem item, IAttributes baseAttr = null, EAttributeFrom from = EAttributeFrom.Table)
        {
            IAttributes newAttributes = null;
            if (baseAttr == null)
            {
                newAttributes = new Attributes();
            }
            else
            {
                if (from == EAttributeFrom.CopyFromCaster)
                {
                    newAttributes = new CopyDerivedAttributes(baseAttr);
                }
                else
                {
                    newAttributes = new DerivedAttributes(baseAttr);
                }
            }
            newAttributes.Init(poUnit);
            poUnit.SetComponent(EUnitComponentType.Attribute, newAttributes as IUnitComponent);
            return newAttributes;
        }

        /// <summary>
        /// This and the Add helpers below attach the component before calling its Init, so the
        /// component is already on the unit while Init runs.
        /// </summary>
        private IUnitComponent AddBuffList(CUnit unit)
        {
            BuffList component = new BuffList();
            unit.SetComponent(EUnitComponentType.BuffList, component);
            component.Init(unit);
            return component;
        }

        private IUnitComponent AddStatus(CUnit unit)
        {
            UnitStatus component = new UnitStatus();
            unit.SetComponent(EUnitComponentType.Status, component);
            component.Init(unit);
            return component;
        }
        private IUnitComponent AddShield(CUnit unit)
        {
            DamageShield component = new DamageShield();
            unit.SetComponent(EUnitComponentType.DamageShield, component);
            component.Init(unit);
            return component;
        }

        private IUnitComponent AddBoundingBox(CUnit unit)
        {
            BoundingBox component = new BoundingBox();
            unit.SetComponent(EUnitComponentType.BoundingBox, component);
            component.Init(unit);
            return component;
        }

        private IUnitComponent AddSkillProtocolSender(CUnit unit)
        {
            SkillProtocolSender component = new SkillProtocolSender();
            unit.SetComponent(EUnitComponentType.SkillProtocolSender, component);
            component.Init(unit);
            return component;
        }

        private IUnitComponent AddHitComboRecorder(CUnit unit)
        {
            HitComboRecorder component = new HitComboRecorder();
            unit.SetComponent(EUnitComponentType.HitComboRecorder, component);
            component.Init(unit);
            return component;
        }

        private IUnitComponent AddDamageRecorder(CUnit unit)
        {
            DamageRecorder component = new DamageRecorder();
            unit.SetComponent(EUnitComponentType.DamageRecorder, component);
            component.Init(unit);
            return component;
        }

        /// <summary>
        /// Learns every template skill plus the regular skill at the level from GetInitSkillLevel,
        /// then applies map-specific setup for TaoHua and HundredsTowers maps.
        /// </summary>
        public void unit_OnEnteredScene(CUnit unit, CScene scene)
        {
            LearnedSkill component = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (component != null
            && unit.UnitTemplate != null)
            {
                for (int i = 0; i < unit.UnitTemplate.Skill.Count; ++i)
                {
                    component.LearnSkill((ushort)unit.UnitTemplate.Skill[i], GetInitSkillLevel(unit));
                }
                component.LearnSkill((ushort)unit.UnitTemplate.RegularSkill, GetInitSkillLevel(unit));
            }
            //初始怒气的实现
            if (unit.UnitType == EUnitType.EUT_HERO
            && unit.canInitSP == true
            && component != null
            && scene != null
            && scene.MapCfg.MapType == EMapType.EMT_TAOHUA
            && scene.MapCfg.m_dwInitSP > 0
            && unit.AccountID != m_pCore.Account.GetAccountID())
            {
                // Initial SP is applied at most once per unit, since canInitSP is cleared; it
                // needs a hero of another account on a TaoHua map with positive initial SP, and
                // the current enemy's HP record must have no entry for this hero's template.
                var pTaoHua = m_pCore.GetTaoHua();
                if (pTaoHua != null)
                {
                    TaoHuaEnemyInfo pEnemyInfo = pTaoHua.GetEnemyByIndex(pTaoHua.CurPlayedIndex);
                    if (pEnemyInfo != null && false == pEnemyInfo.m_oHpInfo.ContainsKey(unit.UnitTemplate.ID))
                    {
                        unit.canInitSP = false;
                        component.ResetSkillSP(scene.MapCfg.m_dwInitSP);
                    }
                }
            }
            // Runs on every entry into such a map, with no once-only flag like the SP case.
            if (scene != null && scene.MapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
            {
                m_pCore.GetHundredsTowers().AddTowersRelatedAttr(unit);
            }
        }

        ushort GetInitSkillLevel(CUnit unit)
        {
            // An NPC other than bullet, trap or follow uses its template level; those three use
            // the owner's template level if the owner is an NPC, or the owner's ATTR_LEVEL if a
            // hero; heroes and ownerless bullets get 1. Example: a bullet owned by a hero with
            // ATTR_LEVEL 30 learns its skills at level 30.
            ushort el = 1;
            if (EUnitType.EUT_NPC == unit.UnitType)
            {
                if (ENpcType.ENT_BULLET != unit.NpcType
                && ENpcType.ENT_TRAP != unit.NpcType
                && ENpcType.ENT_FOLLOW != unit.NpcType)
                {
                    return unit.UnitTemplate.Level;
                }
                else if (unit.Owner != null)
                {
                    if (unit.Owner.UnitType == EUnitType.EUT_NPC)
                    {
                        return unit.Owner.UnitTemplate.Level;
                    }
                    else if (unit.Owner.UnitType == EUnitType.EUT_HERO)
                    {                        
                        IAttributes attr = unit.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                        if (attr != null)
                        {
                            return (ushort)attr[EAttribute.ATTR_LEVEL];
                        }
                    }
                }
            }
            return el;
        }

        public CUnit ReviveUnit(uint id, bool fromServer = false, bool returnToSpawnPoint = false)
        {
            // Returns the revived unit, or null if the ID is unknown or Revive fails. A non-server
            // revive re-adds the unit to the current scene; a server-driven revive only calls
            // Revive and does not touch the scene.
            CUnit unit = GetUnit(id);
            if (unit != null)
            {
                if (!fromServer)
                {
                    // Position and facing are read before Revive, so the unit reappears where it
                    // was unless returnToSpawnPoint swaps in the map's born position.
                    var coordinate = unit.Position.Coordinate;
                    var faceTo = unit.Position.FaceTo;
                    if (returnToSpawnPoint)
                    {
                        //回城复活
                        coordinate = m_pCore.Scene.MapCfg.BornPosition;
                        faceTo =  m_pCore.Scene.MapCfg.m_fBornFaceTo;
                    }
                    if (unit.Revive())
                    {
                       
                        // 把客户端复活请求添加到Scene只需要传入coordinate和faceTo即可.
                        m_pCore.Scene.AddUnit(unit, coordinate, faceTo);
                    }
                    else
                    {
                        unit = null;
                    }
                }
                else
                {
                    if (!unit.Revive())
                    {
                        unit = null;
                    }
                }
            }
            return unit;
        }

        private IUnitComponent AddStorage(CUnit unit)
        {
            Storage component = new Storage();
            unit.SetComponent(EUnitComponentType.Storage, component);
            component.Init(unit);
            return component;
        }

       

        /// <summary>
        /// Attached to NPCs and heroes but not to bullets.
        /// </summary>
        private IUnitComponent AddPassiveBuff(CUnit unit)
        {
            PassiveBuff component = new PassiveBuff();
            unit.SetComponent(EUnitComponentType.PassiveBuff, component);
            component.Init(unit);
            return component;
        }

        /// <summary>
        /// Attached to NPCs and heroes but not to bullets.
        /// </summary>
        private IUnitComponent AddToleranceShield(CUnit unit)
        {
            ToleranceShield component = new ToleranceShield();
            unit.SetComponent(EUnitComponentType.ToleranceShield, component);
            component.Init(unit);
            return component;
        }
    }
}
