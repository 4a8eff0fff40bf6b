/*
 * RoleItem is a read-only view over one RoleTableCfg whose getters read straight from that config.
 * It starts empty, and every getter except RoleTableCfg throws until SetRoleTableCfg supplies a
 * config. RoleTable.Init creates one empty RoleItem per abstract role config and indexes hero
 * configs separately. GetRole fills an item's full config lazily on its first request, so items
 * should be reached through GetRole after Init.
 */
using System;
using System.Collections.Generic;
using core;

namespace GameCore
{
    public class RoleItem
    {
        /// <summary>
        /// Null until SetRoleTableCfg runs. Every property getter except RoleTableCfg dereferences
        /// this field and throws NullReferenceException while it is null.
        /// </summary>
        private RoleTableCfg m_oRoleTableCfg;

        public RoleItem()
        {
            m_oRoleTableCfg = null;
        }

        /// <summary>
        /// Each getter below reads the current config on every access, so replacing the config
        /// through SetRoleTableCfg changes all later reads.
        /// </summary>
        public UInt32 ID
        {
            get { return m_oRoleTableCfg.m_dwID; }
        }

        public EUnitType nUnitType
        {
            get { return m_oRoleTableCfg.m_eUnitType; }
        }

        public EHeroType nHeroType
        {
            get { return m_oRoleTableCfg.m_eHeroType; }
        }

        public ENpcType nNpcType
        {
            get { return m_oRoleTableCfg.m_eNpcType; }
        }
        
        public String Name
        {
            get { return m_oRoleTableCfg.m_strName; }
        }

        /// <summary>
        /// 角色觉醒后的名字
        /// </summary>
        public String NameAwake
        {
            get { return m_oRoleTableCfg.m_strNameAwake; }
        }

        public String Description
        {
            get { return m_oRoleTableCfg.m_strDescription; }
        }

        public String Feature
        {
            get { return m_oRoleTableCfg.m_strFeature; }
        }

        public UInt16 StarLevel
        {
            get { return m_oRoleTableCfg.m_wStarLevel; }
        }

        public UInt16 Quality
        {
            get { return m_oRoleTableCfg.m_wQuality; }
        }
        
        public uint QualityIconID
        {
            get { return m_oRoleTableCfg.m_dwQualityIconID; }
        }

        public UInt16 Level
        {
            get { return m_oRoleTableCfg.m_wLevel; }
        }

        public String Animation
        {
            get { return m_oRoleTableCfg.m_strAnimation; }
        }

        public String SkinnedMesh
        {
            get { return m_oRoleTableCfg.m_strSkinnedMesh; }
        }
        
        public UInt32 IconID
        {
            get { return m_oRoleTableCfg.m_dwIconID; }
        }

        public UInt32 RoleAnimation
        {
            get { return m_oRoleTableCfg.m_dwRoleAnimation; }
        }

        public float Scale
        {
            get { return m_oRoleTableCfg.m_fScale; }
        }

        public float ViewRange
        {
            get { return m_oRoleTableCfg.m_fViewRange; }
        }

        public float WalkSpeed
        {
            get { return m_oRoleTableCfg.m_fWalkSpeed; }
        }

        public float RunSpeed
        {
            get { return m_oRoleTableCfg.m_fRunSpeed; }
        }

        public float RollSpeed
        {
            get { return m_oRoleTableCfg.m_fRollSpeed; }
        }

        public int RegularSkill
        {
            get { return m_oRoleTableCfg.m_nRegularSkill; }
        }

        /// <summary>
        /// Returns the config's own list object, so changes made through it alter the shared
        /// config; the same holds for ExtraSkill, PassiveSkill and Buff.
        /// </summary>
        public List<int> Skill
        {
            get { return m_oRoleTableCfg.m_oSkill; }
        }

        public List<int> ExtraSkill
        {
            get { return m_oRoleTableCfg.m_oExtraSkill; }
        }

        public int HP
        {
            get { return m_oRoleTableCfg.m_nHP; }
        }

        public int HPSegNum
        {
            get { return m_oRoleTableCfg.m_nHPSegNum; }
        }

        public int Tolerance1
        {
            get { return m_oRoleTableCfg.m_nTolerance1; }
        }

        public int Tolerance2
        {
            get { return m_oRoleTableCfg.m_nTolerance2; }
        }

        public int Tolerance3
        {
            get { return m_oRoleTableCfg.m_nTolerance3; }
        }

        public int ToleranceRecoverySpeed
        {
            get { return m_oRoleTableCfg.m_nToleranceRecoverySpeed; }
        }

        public int ToleranceRecoveryTime
        {
            get { return m_oRoleTableCfg.m_nToleranceRecoveryTime; }
        }

        public bool AllowHitBackword
        {
            get { return m_oRoleTableCfg.m_bAllowHitBackward; }
        }

        public bool AllowHitFly
        {
            get { return m_oRoleTableCfg.m_bAllowHitFly; }
        }

        public bool AllowHitFloat
        {
            get { return m_oRoleTableCfg.m_bAllowHitFloat; }
        }

        public bool AllowHitDown
        {
            get { return m_oRoleTableCfg.m_bAllowHitDown; }
        }

        public UInt32 AiCfgID
        {
            get { return m_oRoleTableCfg.m_dwAiCfgID; }
        }

        /// <summary>
        /// Reads the config's hit SP field.
        /// </summary>
        public int SP
        {
            get { return m_oRoleTableCfg.m_nHitSP; }
        }

        public int DeadSP
        {
            get { return m_oRoleTableCfg.m_nDeadSP; }
        }

        public int PhysicsAttack
        {
            get { return m_oRoleTableCfg.m_nPhysicsAttack; }
        }

        public int MagicalAttack
        {
            get { return m_oRoleTableCfg.m_nMagicalAttack; }
        }

        public int PhysicsDefence
        {
            get { return m_oRoleTableCfg.m_nPhysicsDefence; }
        }

        public int MagicalDefence
        {
            get { return m_oRoleTableCfg.m_nMagicalDefence; }
        }

        public int MortalRate
        {
            get { return m_oRoleTableCfg.m_nMortalRate; }
        }

        public int MortalResistRate
        {
            get { return m_oRoleTableCfg.m_nMortalResistRate; }
        }

        public int MortalAmplify
        {
            get { return m_oRoleTableCfg.m_nMortalAmplify; }
        }

        public int MortalReduction
        {
            get { return m_oRoleTableCfg.m_nMortalReduction; }
        }

        public int DashRate
        {
            get { return m_oRoleTableCfg.m_nDashRate; }
        }

        public int DashReduction
        {
            get { return m_oRoleTableCfg.m_nDashReduction; }
        }

        public int DamageResist
        {
            get { return m_oRoleTableCfg.m_nDamageResist; }
        }

        public int DamageStrike
        {
            get { return m_oRoleTableCfg.m_nDamageStrike; }
        }

        public int FloatResist
        {
            get { return m_oRoleTableCfg.m_nFloatResist; }
        }

        public List<int> PassiveSkill
        {
            get { return m_oRoleTableCfg.m_oPassiveSkill; }
        }

        public int AssistSkill
        {
            get { return m_oRoleTableCfg.m_nAssistSkill; }
        }

        public int FightingGrade
        {
            get { return m_oRoleTableCfg.m_nFightingGrade; }
        }

        public float Radius
        {
            get { return m_oRoleTableCfg.m_fRadius; }
        }

        public UInt16 FactionID
        {
            get { return m_oRoleTableCfg.m_wFactionID; }
        }

        /// <summary>
        /// Reads the config's enchant suit number field.
        /// </summary>
        public UInt16 PurifySuitNumber
        {
            get { return m_oRoleTableCfg.m_wEnchantSuitNumber; }
        }

        public int DamageCoef
        {
            get { return m_oRoleTableCfg.m_nDamageCoef; }
        }

        public int RollCoolDown
        {
            get { return m_oRoleTableCfg.m_nRollCoolDown; }
        }

        /// <summary>
        /// 在主角解除召唤时是否隐藏
        /// </summary>
        public bool HideWithUncall
        {
            get { return m_oRoleTableCfg.m_bHideWithUncall; }
        }

        /// <summary>
        /// 被击中时增加能量的百分比
        /// </summary>
        public int BeHitSP
        {
            get { return m_oRoleTableCfg.m_nBeHitSP; }
        }

        /// <summary>
        /// 被治疗时获得能量的比率
        /// </summary>
        public int BeHealed
        {
            get { return m_oRoleTableCfg.m_nBeHealed; }
        }

        /// <summary>
        /// 移动时不朝向移动方向
        /// </summary>
        public bool NeverRotate
        {
            get { return m_oRoleTableCfg.m_bNeverRotate; }
        }

        /// <summary>
        /// 初始BUFF
        /// </summary>
        public List<ushort> Buff
        {
            get { return m_oRoleTableCfg.m_oBuff; }
        }

        public int ToleranceReductionCoef
        {
            get { return m_oRoleTableCfg.m_nToleranceReductionCoef; }
        }

        public ESex Sex
        {
            get { return m_oRoleTableCfg.m_eSex; }
        }

        /// <summary>
        /// 马上消失
        /// </summary>
        public bool DisappearSoon
        {
            get { return m_oRoleTableCfg.m_bDisappearSoon; }
        }

        /// <summary>
        /// 不会进行角色碰撞
        /// </summary>
        public bool NeverCrash
        {
            get
            {
                return m_oRoleTableCfg.m_bNeverCrash;
            }
        }

        /// <summary>
        /// 不会进行动态碰撞
        /// </summary>
        public bool NeverDynamicBlock
        {
            get
            {
                return m_oRoleTableCfg.m_bNeverDynamicBlock;
            }
        }

        /// <summary>
        /// 不会进行静态碰撞
        /// </summary>
        public bool NeverStaticBlock
        {
            get
            {
                return m_oRoleTableCfg.m_bNeverStaticBlock;
            }
        }

        /// <summary>
        /// 角色的经脉数量
        /// </summary>
        public uint MeridianNumber
        {
            get
            {
                return m_oRoleTableCfg.m_dwMeridianNumber;
            }
        }

        /// <summary>
        /// 角色对应的分身ID
        /// </summary>
        public uint CollateralsRoleID
        {
            get
            {
                return m_oRoleTableCfg.m_dwCollateralsRoleID;
            }
        }

        /// <summary>
        /// 角色战斗力系数。对天梯才有效，其不为0时采用此系数，此时其他配表的战斗力相关字段无效
        /// </summary>
        public int FightingGradeCoef
        {
            get
            {
                return m_oRoleTableCfg.m_nFightingGradeCoef;
            }
        }

        /// <summary>
        /// Returns null before a config is set; GetRole checks this to decide whether to load one.
        /// </summary>
        public RoleTableCfg RoleTableCfg
        {
            get
            {
                return m_oRoleTableCfg;
            }
        }

        /// <summary>
        /// Accepts null, which returns the item to its unloaded state.
        /// </summary>
        public void SetRoleTableCfg(RoleTableCfg oRoleTableCfg)
        {
            m_oRoleTableCfg = oRoleTableCfg;
        }
    }

    /// <summary>
    /// 角色表
    /// </summary>
    public class RoleTable
    {
        private CCore m_pCore;

        /// <summary>
        /// Keyed by role ID, with an entry for every abstract config present at Init. Items are
        /// filled in lazily by GetRole.
        /// </summary>
        private SortedDictionary<UInt32, RoleItem> m_oMapRole = new SortedDictionary<UInt32, RoleItem>();

        /// <summary>
        /// 所有伙伴
        /// </summary>
        private SortedDictionary<uint, RoleAbstractCfg> m_oMapHero = new SortedDictionary<uint, RoleAbstractCfg>();

        public RoleTable(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Call Init once only: a second call would pass keys that already exist to Add, and Add
        /// throws ArgumentException on duplicates. Otherwise it always returns true.
        /// </summary>
        public bool Init()
        {
            SortedDictionary<uint, RoleAbstractCfg> oMap = m_pCore.TableMgr.RoleTable.GetAllAbstractCfg();
            foreach (KeyValuePair<uint, RoleAbstractCfg> kv in oMap)
            {
                RoleItem oRoleItem = new RoleItem();
                m_oMapRole.Add(kv.Key, oRoleItem);
                // Heroes are indexed by their abstract config rather than by RoleItem, so
                // GetAllHeros needs no full config load.
                if(kv.Value.m_eUnitType == EUnitType.EUT_HERO)
                {
                    m_oMapHero.Add(kv.Key, kv.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for IDs that Init did not see. On the first request it loads the full
        /// config. If the loader returns null, the item stays unloaded and the load is tried again
        /// on the next call.
        /// </summary>
        public RoleItem GetRole(UInt32 dwID)
        {
            RoleItem oRoleItem = null;
            if(!m_oMapRole.TryGetValue(dwID, out oRoleItem))
            {
                return null;
            }
            if(oRoleItem.RoleTableCfg == null)
            {
                oRoleItem.SetRoleTableCfg(m_pCore.TableMgr.RoleTable.GetRoleTableCfg(dwID));
            }
            return oRoleItem;
        }

        /// <summary>
        /// Counts the table manager's abstract configs directly rather than m_oMapRole, so it works
        /// before Init.
        /// </summary>
        public int GetRoleCount()
        {
            return m_pCore.TableMgr.RoleTable.GetAllAbstractCfg().Count;
        }

        /// <summary>
        /// 获取对标的全部伙伴
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<uint, RoleAbstractCfg> GetAllHeros()
        {
            // Returns the internal dictionary itself, so callers that modify it change the table's
            // hero set.
            return m_oMapHero;
        }
    }

}
