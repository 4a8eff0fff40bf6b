/*
 * Converts every entry of the older collaterals table, reached through the core's table manager,
 * into the new NewCollateralsCfg shape and keeps the results in a map under the same ids. Init
 * walks the old table once and calls ParseCollateralsCfg for each entry. That copies the scalar
 * fields and turns the separate per-stat fields into two attribute dictionaries, one for base
 * stats and one for award stats. GetNewCollateralsCfg only reads the map, so it returns null for
 * every id until Init has run.
 */
using System.Collections.Generic;

namespace GameCore
{
	/// <summary>
	/// 的单个配置
	/// </summary>
	public class NewCollateralsDataCfg
	{
		/// <summary>
		/// 名称
		/// </summary>
		public string m_strName { get; set; }
		
		/// <summary>
		/// 简介
		/// </summary>
		public string m_strDescription { get; set; }
		
		/// <summary>
		/// 花费的行动力
		/// </summary>
		public uint m_dwCost { get; set; }
		
		/// <summary>
		/// 链累加花费的行动力
		/// </summary>
		public uint m_dwTotalCost { get; set; }
		
		/// <summary>
		/// 主角等级
		/// </summary>
		public uint m_dwHeroLevel { get; set; }
		
		/// <summary>
		/// Holds only the base stats that are above zero, keyed by attribute; a missing key means
		/// the stat is zero.
		/// </summary>
		public Dictionary<EAttribute, uint> m_oAttributeDict { get; set; }
		
		/// <summary>
		/// Holds the award stats, also only those above zero. Besides the five additional stats it
		/// can carry the mortal, dash and damage resist/strike attributes.
		/// </summary>
		public Dictionary<EAttribute, uint> m_oAwardAttributeDict { get; set; }
	}
	
	/// <summary>
	/// 某个武将的局所有的数据的配置
	/// </summary>
	public class NewCollateralsCfg
	{
		/// <summary>
		/// 武将ID
		/// </summary>
		public uint m_dwPoleID { get; set; }
		
		/// <summary>
		/// NewCollateralsDataCfg *
		/// </summary>
		public Dictionary<uint, NewCollateralsDataCfg> m_oDataCfgMap { get; set; }
		
	}
	
	/// <summary>
	/// 资源管理
	/// </summary>
	public class NewCollateralsTable
	{
		private CCore m_oCore;
		/// <summary>
		/// Filled only by Init; keys are the ids of the old collaterals table.
		/// </summary>
		private Dictionary<uint, NewCollateralsCfg> m_oNewMapCfg = new Dictionary<uint, NewCollateralsCfg>(); // key NewCollateralsCfg id

		public NewCollateralsTable(CCore core)
		{
			m_oCore = core;
		}
		
		//把之前的局配置转换新的局格式
		private bool ParseCollateralsCfg(NewCollateralsCfg roNewCollateralsCfg, CollateralsCfg roCollateralsCfg)
		{
			// The id comes from the old config's m_dwRoleID field.
			roNewCollateralsCfg.m_dwPoleID = roCollateralsCfg.m_dwRoleID;
			// Each conversion starts a fresh inner map, so nothing is shared with the old config's
			// map.
			roNewCollateralsCfg.m_oDataCfgMap = new Dictionary<uint, NewCollateralsDataCfg>();
			
			foreach (var key in roCollateralsCfg.m_oDataCfgMap)
			{
				uint dwIndex = key.Key;
				CollateralsDataCfg roDataCfg = key.Value;
				
				NewCollateralsDataCfg newDataCfg = new NewCollateralsDataCfg();
				// The entry goes into the map before its fields are set. It is the same object, so
				// the assignments below still land in the map. Keys come from iterating a
				// dictionary, so Add never sees a duplicate here.
				roNewCollateralsCfg.m_oDataCfgMap.Add(dwIndex, newDataCfg);
				
				newDataCfg.m_strName = roDataCfg.m_strName;
				newDataCfg.m_strDescription = roDataCfg.m_strDescription;
				newDataCfg.m_dwCost = roDataCfg.m_dwCost;
				newDataCfg.m_dwTotalCost = roDataCfg.m_dwTotalCost;
				newDataCfg.m_dwHeroLevel = roDataCfg.m_dwHeroLevel;
				
				newDataCfg.m_oAttributeDict = new Dictionary<EAttribute, uint>();
				newDataCfg.m_oAwardAttributeDict = new Dictionary<EAttribute, uint>();
				
				// Only values above zero become entries. For example, m_dwMaxHP 0 and
				// m_dwPhysicsAttack 30 give a dictionary with just ATTR_ADDITIONAL_PHYSICS_ATTACK
				// = 30.
				if (0 < roDataCfg.m_dwMaxHP)
				{
					newDataCfg.m_oAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, roDataCfg.m_dwMaxHP);
				}
				if (0 < roDataCfg.m_dwPhysicsAttack)
				{
					newDataCfg.m_oAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, roDataCfg.m_dwPhysicsAttack);
				}
				if (0 < roDataCfg.m_dwPhysicsDefence)
				{
					newDataCfg.m_oAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, roDataCfg.m_dwPhysicsDefence);
				}
				if (0 < roDataCfg.m_dwMagicalAttack)
				{
					newDataCfg.m_oAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, roDataCfg.m_dwMagicalAttack);
				}
				if (0 < roDataCfg.m_dwMagicalDefence)
				{
					newDataCfg.m_oAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, roDataCfg.m_dwMagicalDefence);
				}
				// Award fields follow the same rule: above zero are kept, zero are dropped.
				if (0 < roDataCfg.m_dwMaxHP_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, roDataCfg.m_dwMaxHP_award);
				}
				if (0 < roDataCfg.m_dwPhysicsAttack_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, roDataCfg.m_dwPhysicsAttack_award);
				}
				if (0 < roDataCfg.m_dwPhysicsDefence_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, roDataCfg.m_dwPhysicsDefence_award);
				}
				if (0 < roDataCfg.m_dwMagicalAttack_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, roDataCfg.m_dwMagicalAttack_award);
				}
				if (0 < roDataCfg.m_dwMagicalDefence_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, roDataCfg.m_dwMagicalDefence_award);
				}
				if (0 < roDataCfg.m_dwMortalRate_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_MORTAL_RATE, roDataCfg.m_dwMortalRate_award);
				}
				if (0 < roDataCfg.m_dwMortalResistRate_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_MORTAL_RESIST_RATE, roDataCfg.m_dwMortalResistRate_award);
				}
				if (0 < roDataCfg.m_dwMortalAmplify_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_MORTAL_AMPLIFY, roDataCfg.m_dwMortalAmplify_award);
				}
				if (0 < roDataCfg.m_dwMortalReduction_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_MORTAL_REDUCTION, roDataCfg.m_dwMortalReduction_award);
				}
				if (0 < roDataCfg.m_dwDashRate_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_DASH_RATE, roDataCfg.m_dwDashRate_award);
				}
				if (0 < roDataCfg.m_dwDashReduction_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_DASH_REDUCTION, roDataCfg.m_dwDashReduction_award);
				}
				if (0 < roDataCfg.m_dwDamageResist_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_DAMAGE_RESIST, roDataCfg.m_dwDamageResist_award);
				}
				if (0 < roDataCfg.m_dwDamageStrike_award)
				{
					newDataCfg.m_oAwardAttributeDict.Add(EAttribute.ATTR_DAMAGE_STRIKE, roDataCfg.m_dwDamageStrike_award);
				}
			}
			
			// No branch above returns false, so the caller's failure path is not reached from this
			// method.
			return true;
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		/// <returns></returns>
		public bool Init()
		{
			// The old collaterals table must already be loaded, because everything converted here
			// comes from it.
			var oMap = m_oCore.TableMgr.CollateralsTable.GetAllCollateralsCfg();
			
			foreach (var key in oMap)
			{
				uint id = key.Key;
				CollateralsCfg roCollateralsCfg = key.Value;
				
				NewCollateralsCfg oNewCollateralsCfg = new NewCollateralsCfg();
				if(!ParseCollateralsCfg(oNewCollateralsCfg, roCollateralsCfg))
				{
					// Returning early keeps the entries added in earlier iterations.
					return false;
				}
				
				// Dictionary.Add throws if the id is already present. Running Init a second time
				// on the same instance would therefore throw on the first id.
				m_oNewMapCfg.Add(id, oNewCollateralsCfg);
			}
			
			return true;
		}

		public NewCollateralsCfg GetNewCollateralsCfg(uint key)
		{
			NewCollateralsCfg cfg = null;
			// Unknown ids, and every id before Init, give null instead of an exception.
			if (!m_oNewMapCfg.TryGetValue(key, out cfg))
				return null;

			return cfg;
		}
	}
}
