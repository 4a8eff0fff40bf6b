// 武将培养

using System;
using System.Collections.Generic;
using System.Linq;
using core.item;
using OBBENOR;


namespace GameCore
{
    public partial class HeroDevelop
    {
        /// <summary>
        /// Weapon skills take their level from _GetWeaponSkillLevel and skip the hero lookup. When
        /// the hero is not found, the result is 1. Otherwise the breakthrough buff is checked
        /// first, then each learned skill group's buff list in list order. A skill whose group has
        /// no SkillGroupTable entry ends the search with 1, so skills after it in the list are
        /// never checked. If no match is found, the result is also 1.
        /// </summary>
        private ushort _GetBuffLevel(uint dwRoleID, ushort wBuffID, bool isWeaponSkill)
        {
            if (isWeaponSkill)
            {
                return _GetWeaponSkillLevel(dwRoleID);
            }

            HeroInfo oHeroInfo = m_poCore.GetAccount().GetSingleHero(dwRoleID);
            if (oHeroInfo == null)
            {
                return 1;
            }
            
            // This check comes before the skill-group scan, so a buff ID that is both the
            // breakthrough buff and in a skill group's buff list takes the breakthrough buff
            // level.
            if (_GetBreakThroughBuff(dwRoleID) == wBuffID)
            {
                return oHeroInfo.m_oBreakThoughInfo.m_wBuffLevel;
            }

            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; ++i )
            {
                SkillInfo skillInfo = oHeroInfo.m_oSkillLevel[i];
                SkillGroupConf skillGroup = m_poCore.TableMgr.SkillGroupTable.GetSkillGroupConf(skillInfo.m_wSkillGroupID);
                if (skillGroup == null)
                {
                    return 1;
                }

                if (skillGroup.m_oBuffIDs.Contains(wBuffID))
                {
                    return skillInfo.m_wSkillLevel;
                }
            }
            
            return 1;
        }
        /// <summary>
        /// Weapon skills are routed to _GetWeaponSkillLevel. Otherwise the hero is read from the
        /// account summary's hero list, and the first SkillInfo whose group ID equals
        /// dwSkillGroupID gives the level. A hero that isn't owned, or a group the hero hasn't
        /// learned, yields 1.
        /// </summary>
        private ushort _GetSkillLevel(uint dwRoleID, uint dwSkillGroupID, bool isWeaponSkill)
        {
            if (isWeaponSkill)
            {
                return _GetWeaponSkillLevel(dwRoleID);
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwRoleID))
            {
                return 1;
            }
            
            HeroInfo oHeroInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwRoleID];
            for (int i = 0; i < oHeroInfo.m_oSkillLevel.Count; ++i )
            {
                SkillInfo skillInfo = oHeroInfo.m_oSkillLevel[i];
                if (skillInfo.m_wSkillGroupID == dwSkillGroupID)
                {
                    return skillInfo.m_wSkillLevel;
                }
            }
            return 1;
        }

        /// <summary>
        /// An owned hero reports its own m_wStarLevel. For a hero the account doesn't hold, the
        /// base star level comes from the role table, and 0 is returned when the role table has no
        /// entry either.
        /// </summary>
        public UInt16 GetHeroStarLevel(UInt32 dwRoleID)
        {
            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwRoleID))
            {
                RoleTableCfg RoleCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwRoleID);
                if (null == RoleCfg) return 0;
                return RoleCfg.m_wStarLevel;
            }

            return m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwRoleID].m_wStarLevel;
        }

        /// <summary>
        /// Walks meridians 1..Count in key order, spending the hero's accumulated m_nMeridianAir on
        /// a local copy; HeroInfo is not modified. A fully paid meridian is subtracted whole and
        /// advances dwMeridianNumber. The first meridian that can't be paid whole is walked
        /// acupoint by acupoint; each paid acupoint advances dwAcupointNumber, and the first unpaid
        /// one sets currentNeededAirNumber and ends both loops. For example, with meridian 1
        /// costing 100 in total, meridian 2 acupoints costing 50 and 50, and 130 air, the outputs
        /// are meridian 2, acupoint 1, air left 30, needed 50.
        /// </summary>
        public void CalculateMeridianInfo(UInt32 dwTemplateID, out UInt32 dwMeridianNumber, out UInt32 dwAcupointNumber, out Int32 currentAirNumber, out Int32 currentNeededAirNumber)
        {
            // These defaults are what callers get back on every early return: meridian 1, acupoint
            // 1, and zero air.
            dwMeridianNumber = 1;
            dwAcupointNumber = 1;
            currentAirNumber = 0;
            currentNeededAirNumber = 0;

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return;
            }

            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
                return;

            HeroInfo oHeroInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];
            Int32 dwAir = oHeroInfo.m_nMeridianAir;
            // The loops below index meridians by 1..Count and acupoints by 1..Count, so both maps
            // must hold contiguous keys starting at 1, or the dictionary indexer throws.
            UInt32 dwMeridianTotalCount = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap.Count;

            bool bFinish = true;

            UInt16 usLevel = oHeroInfo.m_wLevel;
            // bFinish turns false once an unpaid acupoint is found, which stops the outer loop
            // after the partly filled meridian.
            for (UInt32 i = 1; i <= dwMeridianTotalCount && bFinish != false; ++i)
            {
                // The hero's level gates each meridian; the walk stops at the first meridian the
                // hero is too low for, leaving the counters where they were. GetMeridianInfo later
                // steps such a result back to the previous meridian.
                if (usLevel < oNewMeridianCfg.m_oNewMeridiansMap[i].m_wHeroLevel)
                {
                    break;
                }

                if (dwAir >= oNewMeridianCfg.m_oNewMeridiansMap[i].m_nTotalAirNumber)
                {
                    dwAir -= oNewMeridianCfg.m_oNewMeridiansMap[i].m_nTotalAirNumber;
                    ++dwMeridianNumber;
                }
                else
                {
                    UInt32 dwAcupointTotalCount = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap[i].m_oAcupointDict.Count;
                    for (UInt32 j = 1; j <= dwAcupointTotalCount; ++j)
                    {
                        AcupointCfg acupointCfg = oNewMeridianCfg.m_oNewMeridiansMap[i].m_oAcupointDict[j];
                        if (dwAir >= acupointCfg.m_nAirNumber)
                        {
                            dwAir -= acupointCfg.m_nAirNumber;
                            ++dwAcupointNumber;
                        }
                        else
                        {
                            currentNeededAirNumber = acupointCfg.m_nAirNumber;
                            bFinish = false;
                            break;
                        }
                    }
                }
            }

            // When every meridian is paid, dwMeridianNumber ends at Count + 1. For example, with 3
            // meridians it reaches 4 and is clamped back to 3. The acupoint number is then set to
            // that last meridian's acupoint count, while currentNeededAirNumber stays 0.
            if (dwMeridianNumber > dwMeridianTotalCount) //通脉已达到最大值
            {
                dwMeridianNumber = dwMeridianTotalCount;
                dwAcupointNumber = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict.Count;
            }

            // This is the air left over after all fully paid meridians and acupoints have been
            // subtracted.
            currentAirNumber = dwAir;
        }

        /// <summary>
        /// Returns an empty string when the hero isn't owned, the role or its meridian table is
        /// missing, or index is not a meridian key; otherwise it returns the configured name for
        /// that meridian.
        /// </summary>
        public string GetMeridianName(UInt32 dwTemplateID, UInt32 index)
        {
            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return string.Empty;
            }

            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return string.Empty;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
                return string.Empty;

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(index))
            {
                return string.Empty;
            }

            return oNewMeridianCfg.m_oNewMeridiansMap[index].m_strMeridianName;
        }

		/// <summary>
		/// Meridian air must sit in the bag as a single item entry keyed 1100. More than one entry
		/// under the meridian-air type gives NOT_UNIQUE. No entry, no 1100 key, or a count below
		/// wCostAirNumber all give NOT_ENOUGH.
		/// </summary>
		public ECliRetCode CanMeridianUp(UInt16 wCostAirNumber)
        {
            ItemTypeDBData oItemTypeDBData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_MERIDIAN_AIR);
            if (null == oItemTypeDBData)
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }

            if (oItemTypeDBData.m_oItems.Count > 1)
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_UNIQUE;
            }

            if (!oItemTypeDBData.m_oItems.ContainsKey(1100))
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }

            if (oItemTypeDBData.m_oItems[1100].m_dwItemNum < wCostAirNumber)
            {
                return ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

		/// <summary>
		/// The same bag checks as CanMeridianUp run first, and their code is passed back unchanged.
		/// On success, this method changes no local hero state; ECRC_SUCCESS only means CallRpc
		/// accepted the request, and ECRC_FAIL means it returned false.
		/// </summary>
		public ECliRetCode DoMeridian(UInt32 dwTemplateID, UInt16 wCostAirNumber)
        {
            ECliRetCode dwResult = CanMeridianUp(wCostAirNumber);
            if (ECliRetCode.ECRC_SUCCESS != dwResult)
            {
                return dwResult;
            }

            MeridianUpReqArg oMeridianUpReqArg = new MeridianUpReqArg();
            oMeridianUpReqArg.m_dwRoleID = dwTemplateID;
            oMeridianUpReqArg.m_wCostMeridianAirNumber = wCostAirNumber;
            if (!m_poCore.CallRpc((UInt32)ERPCFunctionID.RPC_MERIDIAN_UP, oMeridianUpReqArg, false))
            {
                return ECliRetCode.ECRC_FAIL;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Passive buffs are applied from each learned skill group at that skill's level, with the
        /// unit's own ID as the source. Groups without a table entry are skipped here, unlike in
        /// _GetBuffLevel, which stops. Weapon and breakthrough buffs are then added through static
        /// calls keyed by the hero template ID.
        /// </summary>
        public void AddBuff(CUnit oUnit)
        {
            if (null == oUnit.HeroInfo)
            {
                return;
            }

            // A unit without a BuffList component gets no buffs at all, including weapon and
            // breakthrough buffs, because the method returns before reaching them.
            core.buff.BuffList oBuffList = oUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
            if (null == oBuffList)
            {
                return;
            }

            for (int i = 0; i < oUnit.HeroInfo.m_oSkillLevel.Count; ++i )
            {
                SkillInfo skillInfo = oUnit.HeroInfo.m_oSkillLevel[i];

                SkillGroupConf skillGroup = m_poCore.TableMgr.SkillGroupTable.GetSkillGroupConf( skillInfo.m_wSkillGroupID );
                if ( null == skillGroup )
                {
                    continue;
                }

                for ( int j = 0; j < skillGroup.m_oBuffIDs.Count; ++j )
                {
                    oBuffList.AddBuff(skillGroup.m_oBuffIDs[j], skillInfo.m_wSkillLevel, oUnit.UnitID,
                        core.buff.EBuffSource.PassiveBuff, 0);
                }
            }

            core.item.WeaponMgr.AddBuff( oUnit.HeroInfo.m_dwTemplateID );

            core.unit.develop.CBreakThrough.AddBuff(oUnit.HeroInfo.m_dwTemplateID);
        }

        /// <summary>
        /// Both the acupoint's base attributes and its award attributes go through _AddAttr with
        /// the same percent, so one paid acupoint contributes both sets to oAttrDict.
        /// </summary>
        public void GetAcupointAttr(AcupointCfg acupointCfg, Dictionary<EAttribute, UInt32> oAttrDict, float percent)
        {    
            foreach (KeyValuePair<EAttribute, Int32> kv in acupointCfg.m_AcupointAttributeDict)
            {
                _AddAttr( oAttrDict, kv.Key, (UInt32)kv.Value, percent );
            }           

            foreach(KeyValuePair<EAttribute, Int32> kv in acupointCfg.m_AttributeAwardDict)
            {
                _AddAttr( oAttrDict, kv.Key, (UInt32)kv.Value, percent );
            }
        }
		
        /// <summary>
        /// Adds every acupoint of one meridian, which is how a fully paid meridian contributes its
        /// whole attribute set at once.
        /// </summary>
        public void GetSingleMeridianAttr(SSingleMeridian singleMeridian, Dictionary<EAttribute, UInt32> oAttrDict, float percent)
        {
            foreach(KeyValuePair<UInt32, AcupointCfg> kv in singleMeridian.m_oAcupointDict)
            {
                GetAcupointAttr(kv.Value, oAttrDict, percent);
            }
        }

        /// <summary>
        /// Follows the same air-spending walk as CalculateMeridianInfo, but adds attributes into
        /// oAttrDict instead of counting. Fully paid meridians add all their acupoints, paid
        /// acupoints of the partly filled meridian add their own, and the first unpaid acupoint
        /// adds the hero's invested m_oMeridianInfo values and then stops. HeroInfo is read, and
        /// only oAttrDict is written.
        /// </summary>
        public void AddMeridianRelatedAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, UInt32> oAttrDict)
        {
            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
            if (oRoleItem == null)
            {
                return;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
                return;

            // The percent is stored in ten-thousandths; for example, m_dwMeridianAttrPercent 8000
            // gives 0.8. Without a BalanceCfg, the attributes are passed at 1.0.
            float percent = 1.0f;
            if (BalanceCfg != null)
                percent = ((float)BalanceCfg.m_dwMeridianAttrPercent)/10000.0f;

            Int32 nAirNumber = oHeroInfo.m_nMeridianAir;
            UInt32 dwMeridianTotalCount = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap.Count;

            bool bFinish = true;

            UInt16 usLevel = oHeroInfo.m_wLevel;
            for (UInt32 i = 1; i <= dwMeridianTotalCount && bFinish != false; ++i)
            {
                // Reaching a meridian above the hero's level ends the whole method, so attributes
                // already added for earlier meridians stay in oAttrDict.
                if (usLevel < oNewMeridianCfg.m_oNewMeridiansMap[i].m_wHeroLevel)
                {
                    return;
                }

                if (nAirNumber >= oNewMeridianCfg.m_oNewMeridiansMap[i].m_nTotalAirNumber)
                {
                    nAirNumber -= oNewMeridianCfg.m_oNewMeridiansMap[i].m_nTotalAirNumber;

                    GetSingleMeridianAttr(oNewMeridianCfg.m_oNewMeridiansMap[i], oAttrDict, percent);
                }
                else
                {
                    UInt32 dwAcupointTotalCount = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap[i].m_oAcupointDict.Count;
                    for (UInt32 j = 1; j <= dwAcupointTotalCount; ++j)
                    {
                        AcupointCfg acupointCfg = oNewMeridianCfg.m_oNewMeridiansMap[i].m_oAcupointDict[j];
                        if (nAirNumber >= acupointCfg.m_nAirNumber)
                        {
                            nAirNumber -= acupointCfg.m_nAirNumber;
                            GetAcupointAttr(acupointCfg, oAttrDict, percent);
                        }
                        else
                        {
                            // 穴位已投入的气
                            foreach( KeyValuePair<EAttribute, Int32> kv in oHeroInfo.m_oMeridianInfo )
                            {
                                // Negative invested values are skipped, so only non-negative
                                // values reach the unsigned cast in _AddAttr.
                                if ( kv.Value < 0 )
                                {
                                    continue; 
                                }
                                _AddAttr(oAttrDict, kv.Key, (UInt32)kv.Value, percent );
                            }
                            bFinish = false;
                            break;
                        }

                        if (!bFinish)
                        {
                            break;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Returns [meridian, acupoint, current air, air needed], in that order, for UI display.
        /// The list is empty when the role, the hero or the meridian table is missing. Starts from
        /// CalculateMeridianInfo and then corrects the level-gated case and the all-complete case.
        /// </summary>
        public List<int> GetMeridianInfo(UInt32 dwTemplateID)
        {
            List<int> oInfo = new List<int>();

            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return oInfo;
            }

            HeroInfo oHeroInfo = m_poCore.GetAccount().GetSingleHero(dwTemplateID);
            if (oHeroInfo == null)
            {
                return oInfo;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
                return oInfo;

            UInt32 dwMeridianNumber = 1;
            UInt32 dwAcupointNumber = 1;
            Int32 currentAirNumber = 0;
            Int32 currentAirTopCount = 0;

            CalculateMeridianInfo(dwTemplateID, out dwMeridianNumber, out dwAcupointNumber, out currentAirNumber, out currentAirTopCount);

            if (oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                UInt16 heroLevel = oHeroInfo.m_wLevel;
                UInt16 curMeridianNeededlevel = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_wHeroLevel;

                // CalculateMeridianInfo can land on a meridian the hero's level doesn't open yet.
                // On meridian 1 this means nothing is open, so all four values become 0. Otherwise
                // the display steps back to the previous meridian and shows its last acupoint as
                // full. For example, a result of meridian 3, acupoint 1 becomes meridian 2,
                // acupoint Count, with air and top both equal to that acupoint's m_nAirNumber.
                if (heroLevel < curMeridianNeededlevel)
                {
                    if (dwMeridianNumber == 1)
                    {
                        dwMeridianNumber = 0;
                        dwAcupointNumber = 0;
                        currentAirNumber = 0;
                        currentAirTopCount = 0;
                    }
                    else
                    {
                        dwMeridianNumber = dwMeridianNumber - 1;
                        dwAcupointNumber = (UInt32)oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict.Count;
                        if (oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict.ContainsKey(dwAcupointNumber))
                        {
                            currentAirNumber = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict[dwAcupointNumber].m_nAirNumber;
                            currentAirTopCount = currentAirNumber;
                        }
                        else
                        {
                            currentAirNumber = 0;
                            currentAirTopCount = 0;
                        }
                    }
                }
            }

            // 满级穴位
            if (oNewMeridianCfg.m_nTotalMeridiansAirNumber <= oHeroInfo.m_nMeridianAir 
               && oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber) && oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict.ContainsKey(dwAcupointNumber))
            {
                // When the stored air covers the total for all meridians, the acupoint
                // CalculateMeridianInfo clamped to is shown as full: air equals top equals its
                // cost. Without this, the display would show the leftover air and a needed value
                // of 0.
                currentAirNumber = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber].m_oAcupointDict[dwAcupointNumber].m_nAirNumber;
                currentAirTopCount = currentAirNumber;
            }

            // Callers read this list by position, so the order of these four Adds must stay as it
            // is.
            oInfo.Add((int)dwMeridianNumber);
            oInfo.Add((int)dwAcupointNumber);

            oInfo.Add(currentAirNumber);
            oInfo.Add(currentAirTopCount);

            return oInfo;
        }

        /// <summary>
        /// Same rules as CanMeridianUp: a single entry keyed 1100 under the meridian-air type. Any
        /// other layout, including more than one entry, reports 0.
        /// </summary>
        public UInt32 GetMeridianAirNumber()
        {
            ItemTypeDBData oItemTypeDBData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_MERIDIAN_AIR);
            if (null == oItemTypeDBData)
            {
                return 0;
            }

            if (oItemTypeDBData.m_oItems.Count > 1)
            {
                return 0;
            }

            if (oItemTypeDBData.m_oItems.ContainsKey(1100))
            {
                return oItemTypeDBData.m_oItems[1100].m_dwItemNum;
            }

            return 0;
        }

        /// <summary>
        /// bAcupointAward chooses the award attributes over the base attributes of the given
        /// acupoint. Each pair is inserted before the first stored pair whose key is greater than
        /// the incoming EAttribute value; for example, with keys 2 and 5 stored and an incoming
        /// value of 3, the insert lands at index 1. The stored key is GetAttrType of the attribute,
        /// while the comparison uses the raw EAttribute value. Any lookup miss returns an empty
        /// list.
        /// </summary>
        public List<KeyValuePair<int, int>> GetAcupointAttrForU3D(UInt32 dwTemplateID, UInt32 dwMeridianNumber, UInt32 dwAcupointNumber, bool bAcupointAward)
        {
            List<KeyValuePair<int, int>> oAttrList = new List<KeyValuePair<int, int>>();

            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return oAttrList;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return oAttrList;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
                return oAttrList;

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                return oAttrList;
            }

            SSingleMeridian singleMeridian = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber];
            if (!singleMeridian.m_oAcupointDict.ContainsKey(dwAcupointNumber))
            {
                return oAttrList;
            }

            AcupointCfg acupointCfg = singleMeridian.m_oAcupointDict[dwAcupointNumber];

            if ( bAcupointAward == false )
            {
                foreach (KeyValuePair<EAttribute, Int32> kv in acupointCfg.m_AcupointAttributeDict)
                {
                    int i = 0;
                    for (; i < oAttrList.Count; ++i )
                    {
                        KeyValuePair<int, int> pair = oAttrList[i];
                        if (pair.Key > (int)kv.Key)
                        {
                            break;
                        }
                    }

                    oAttrList.Insert(i, new KeyValuePair<int, int>((int)GetAttrType(kv.Key), kv.Value) );
                }
            }
            else
            {
                foreach (KeyValuePair<EAttribute, Int32> kv in acupointCfg.m_AttributeAwardDict)
                {
                    int i = 0;
                    for (; i < oAttrList.Count; ++i)
                    {
                        if (oAttrList[i].Key > (int)kv.Key)
                        {
                            break;
                        }
                    }

                    oAttrList.Insert(i, new KeyValuePair<int, int>((int)GetAttrType(kv.Key), kv.Value));
                }
            }

            return oAttrList;
        }

        /// <summary>
        /// Builds the same kind of key-ordered list from the hero's invested m_oMeridianInfo, using
        /// the same insertion rule. Negative values are kept here, unlike in
        /// AddMeridianRelatedAttr. A hero that isn't owned gives an empty list.
        /// </summary>
        public List<KeyValuePair<int, int>> GetSelfAcupointAttrForU3D(UInt32 dwTemplateID)
        {
            List<KeyValuePair<int, int>> oAttrList = new List<KeyValuePair<int, int>>();

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return oAttrList;
            }

            HeroInfo oHeroInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];
            
            foreach (KeyValuePair<EAttribute, Int32> kv in oHeroInfo.m_oMeridianInfo)
            {
                int i = 0;
                for (; i < oAttrList.Count; ++i)
                {
                    KeyValuePair<int, int> pair = oAttrList[i];
                    if (pair.Key > (int)kv.Key)
                    {
                        break;
                    }
                }
                
                oAttrList.Insert(i, new KeyValuePair<int, int>((int)GetAttrType(kv.Key), kv.Value));
            }

            return oAttrList;
        }

        /// <summary>
        /// Produces one pair per base attribute of the given acupoint, in the same order, holding
        /// the hero's invested value for that key, or 0 when the hero has none. For example,
        /// acupoint keys [2,5] with hero values {5:12} give [(2,0),(5,12)]. The output length
        /// always equals the acupoint list's length.
        /// </summary>
        public List<KeyValuePair<int, int>> GetSelfArrangedList(UInt32 dwTemplateID, UInt32 dwMeridianNumber, UInt32 dwAcupointNumber)
        {
            List<KeyValuePair<int, int>> acupointAttr = GetAcupointAttrForU3D(dwTemplateID, dwMeridianNumber, dwAcupointNumber, false);
            List<KeyValuePair<int, int>> myAttr = GetSelfAcupointAttrForU3D(dwTemplateID);
            List<KeyValuePair<int, int>> oAttrList = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < acupointAttr.Count; ++i)
            {
                KeyValuePair<int, int> pairA = acupointAttr[i];
                int key = pairA.Key;

                int myValue = 0;
                for (int j = 0; j < myAttr.Count; ++j)
                {
                    KeyValuePair<int, int> pairB = myAttr[j];
                    if (pairA.Key == pairB.Key)
                    {
                        myValue = pairB.Value;
                        break;
                    }
                }                
                oAttrList.Add( new KeyValuePair<int,int>(key, myValue) );
            }

            return oAttrList;
        }

        /// <summary>
        /// Returns the configured air cost of one acupoint, or 0 on any lookup miss. Callers can't
        /// tell a missing entry from a zero-cost acupoint.
        /// </summary>
        public int GetAcupointNeededAirNumber(UInt32 dwTemplateID, UInt32 dwMeridianNumber, UInt32 dwAcupointNumber)
        {
            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return 0;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return 0;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
            {
                return 0; 
            }

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                return 0;
            }

            SSingleMeridian singleMeridian = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber];
            if (!singleMeridian.m_oAcupointDict.ContainsKey(dwAcupointNumber))
            {
                return 0;
            }

            return singleMeridian.m_oAcupointDict[dwAcupointNumber].m_nAirNumber;
        }

        /// <summary>
        /// Returns the hero level a meridian requires, or 0 when the hero isn't owned or any table
        /// lookup misses.
        /// </summary>
        public UInt16 GetHeroLevelForMeridian(UInt32 dwTemplateID, UInt32 dwMeridianNumber)
        {
            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return 0;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return 0;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
            {
                return 0;
            }

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                return 0;
            }

            SSingleMeridian singleMeridian = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber];

            return singleMeridian.m_wHeroLevel;
        }

        /// <summary>
        /// Returns the acupoint's m_nAcupointCost, which is kept separately from its total
        /// m_nAirNumber, or 0 on any lookup miss.
        /// </summary>
        public int GetAcupointCostAirNumberEachTime(UInt32 dwTemplateID, UInt32 dwMeridianNumber, UInt32 dwAcupointNumber)
        {
            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return 0;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return 0;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
            {
                return 0;
            }

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                return 0;
            }

            SSingleMeridian singleMeridian = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber];
            if (!singleMeridian.m_oAcupointDict.ContainsKey(dwAcupointNumber))
            {
                return 0;
            }

            return singleMeridian.m_oAcupointDict[dwAcupointNumber].m_nAcupointCost;
        }

        /// <summary>
        /// Returns the acupoint's description text, or an empty string on any lookup miss.
        /// </summary>
        public string GetAcupointDescription(UInt32 dwTemplateID, UInt32 dwMeridianNumber, UInt32 dwAcupointNumber)
        {
            RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
            if (oRoleItem == null)
            {
                return string.Empty;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return string.Empty;
            }

            NewMeridianCfg oNewMeridianCfg = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
            if (oNewMeridianCfg == null)
            {
                return string.Empty;
            }

            if (!oNewMeridianCfg.m_oNewMeridiansMap.ContainsKey(dwMeridianNumber))
            {
                return string.Empty;
            }

            SSingleMeridian singleMeridian = oNewMeridianCfg.m_oNewMeridiansMap[dwMeridianNumber];
            if (!singleMeridian.m_oAcupointDict.ContainsKey(dwAcupointNumber))
            {
                return string.Empty;
            }

            return singleMeridian.m_oAcupointDict[dwAcupointNumber].m_strAcupointDesc;
        }

        /// <summary>
        /// Checks run in this order, and the first failure decides the code: the position range,
        /// hero ownership, at least one of the three enchant materials held, the role table, the
        /// role's enchant suit, the position within that suit, and whether purify is already at the
        /// suit's total.
        /// </summary>
        public ECliRetCode CanEnchant(UInt32 dwTemplateID, EKungfuPos eKungfuPos)
        {
            if (eKungfuPos <= EKungfuPos.KUNGFU_POS_NONE || eKungfuPos >= EKungfuPos.KUNGFU_POS_END)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }

            HeroInfo oHeroInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];

            // The three material counts are summed and cast to UInt16, and only a zero result
            // fails. Per-item sufficiency for a specific cost list is checked by
            // CanAddEnchantMaterialsForU3D, not here.
            UInt16 materialsNum = (UInt16)( m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, 39997) + 
                                            m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, 39998) + 
                                            m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, 39999) );
            if( 0 == materialsNum )
            {
                return ECliRetCode.ECRC_ENCHANT_NO_ENOUGH_MATERIALS;
            }

            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == roleTableCfg)
            {
                CLogProcessor.Instance().LOG_CRI("Can not find the Role id : %d.", dwTemplateID);
                return ECliRetCode.ECRC_TABLE_ERROR;
            }

            UInt16 usSuitNumber = roleTableCfg.m_wEnchantSuitNumber;

            NewEnchantCfg oNewEnchantCfg = m_poCore.NewEnchantTableMgr.GetNewEnchantCfg(usSuitNumber);           
            if (null == oNewEnchantCfg)
            {
                return ECliRetCode.ECRC_ENCHANT_INVALID_SUIT;
            }

            if (!oNewEnchantCfg.m_oNewEnchantCfgDict.ContainsKey(eKungfuPos))
            {
                return ECliRetCode.ECRC_ENCHANT_NO_SUCH_KUNGFU_POS;
            }

            EnchantInfo enchantinfo = oNewEnchantCfg.m_oNewEnchantCfgDict[eKungfuPos];
            // A position with no enchant entry yet counts as not at the maximum.
            if ( oHeroInfo.m_oEnchantInfo.ContainsKey(eKungfuPos) && oHeroInfo.m_oEnchantInfo[eKungfuPos] >= enchantinfo.m_dwTotalNeededPurifyValue )
            {
                return ECliRetCode.ECRC_ENCHANT_MAX_PURIFY_LEVEL;
            }

            return ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// Failures are reported both ways: a PrintErrCodeMessage is posted through the
        /// MessageDispatcher, and false is returned. The empty-list check comes before CanEnchant,
        /// so an empty cost list always reports NO_ENOUGH_MATERIALS. true only means the RPC was
        /// dispatched.
        /// </summary>
        public bool DoEnchant(UInt32 dwTemplateID, EKungfuPos eKungfuPos, List<ItemChangeInfo> oCostItems)
        {
            if (oCostItems.Count == 0)
            {
                PrintErrCodeMessage printErrCodeMessage = new PrintErrCodeMessage(ECliRetCode.ECRC_ENCHANT_NO_ENOUGH_MATERIALS, "");
                m_poCore.MessageDispatcher.PostMessage(printErrCodeMessage);
                return false;
            }

            ECliRetCode retCode = CanEnchant(dwTemplateID, eKungfuPos);
            if (ECliRetCode.ECRC_SUCCESS != retCode)
            {
                PrintErrCodeMessage printErrCodeMessage = new PrintErrCodeMessage(retCode, "");
                m_poCore.MessageDispatcher.PostMessage(printErrCodeMessage);
                return false;
            }
            
            EnchantReqArg oArg = new EnchantReqArg();
            oArg.m_dwRoleID = dwTemplateID;
            oArg.m_eKungfuPos = eKungfuPos;
            oArg.m_oCostMaterials = oCostItems;

            return m_poCore.CallRpc((UInt32)ERPCFunctionID.RPC_ENCHANT, oArg, false);
        }

        /// <summary>
        /// Runs the same CanEnchant gate as DoEnchant but sends no material list. It fills the
        /// protocol template for RPC_ONE_CLICK_ENCHANT and returns SendProtocol's result. The
        /// template is cast directly, so the registered template for that ID must be a
        /// PtcC2GReq_OneClickEnchant.
        /// </summary>
        public bool DoOneClickEnchant(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            ECliRetCode oRet = CanEnchant(dwTemplateID, eKungfuPos);
            if (ECliRetCode.ECRC_SUCCESS != oRet)
            {
                PrintErrCodeMessage oMsg = new PrintErrCodeMessage(oRet, "");
                m_poCore.MessageDispatcher.PostMessage( oMsg );
                return false;
            }

            PtcC2GReq_OneClickEnchant oReq = (PtcC2GReq_OneClickEnchant)m_poCore.GetSendProtocolTemplate((UInt32)ERPCFunctionID.RPC_ONE_CLICK_ENCHANT);
            oReq.m_dwRoleID = dwTemplateID;
            oReq.m_eKungfuPos = eKungfuPos;

            return m_poCore.SendProtocol(oReq, false);
        }

        /// <summary>
        /// Returns QUALITY_NONE for a null hero or when GetEnchantInfo finds no configuration;
        /// otherwise it defers to _CalcEnchantLevel.
        /// </summary>
        public EQuality CalcEnchantLevel(HeroInfo heroInfo, EKungfuPos eKungfuPos)
        {
            EQuality eEnchantLevel = EQuality.QUALITY_NONE;
            if (null == heroInfo)
            {
                return eEnchantLevel;
            }

            EnchantInfo enchantInfo = GetEnchantInfo(heroInfo, eKungfuPos);
            if (enchantInfo == null)
            { 
                return eEnchantLevel;
            }

            return _CalcEnchantLevel(heroInfo, eKungfuPos, enchantInfo);
        }
        
        /// <summary>
        /// Same as the HeroInfo overload, except that the hero is looked up by template ID first,
        /// and a hero that isn't found gives QUALITY_NONE.
        /// </summary>
        public EQuality CalcEnchantLevel(uint dwTemplateID, EKungfuPos eKungfuPos)
        {
            EQuality eEnchantLevel = EQuality.QUALITY_NONE;

            HeroInfo heroInfo = m_poCore.Account.GetSingleHero(dwTemplateID);
            if ( null == heroInfo )
            {
                return eEnchantLevel;
            }

            EnchantInfo enchantInfo = GetEnchantInfo(dwTemplateID, eKungfuPos);
            if (enchantInfo == null)
            {
                return eEnchantLevel;
            }

            return _CalcEnchantLevel(heroInfo, eKungfuPos, enchantInfo);
        }

        /// <summary>
        /// Turns the stored purify value for one position into a quality tier. The value is first
        /// capped at what the hero's next sublimate level and hero level allow. The capped value is
        /// then spent tier by tier from QUALITY_WHITE; each fully paid tier advances the result by
        /// one, and the first unpaid tier is the result.
        /// </summary>
        public EQuality _CalcEnchantLevel(HeroInfo heroInfo, EKungfuPos eKungfuPos, EnchantInfo enchantInfo)
        {
            EQuality eEnchantLevel = EQuality.QUALITY_NONE;

            // A position with no entry, or with 0 purify, shows as WHITE rather than NONE.
            if (!heroInfo.m_oEnchantInfo.ContainsKey(eKungfuPos))
            {
                return EQuality.QUALITY_WHITE;
            }

            uint originalEnchantNum = heroInfo.m_oEnchantInfo[eKungfuPos];
            if (originalEnchantNum == 0)
            {
                return EQuality.QUALITY_WHITE;
            }

            ushort NextSublimateLevel = GetNextSublimateLevel(heroInfo.m_wSublimateLevel);
            UInt32 canEnchantHightNum = 0;

            ushort heroLevel = heroInfo.m_wLevel;
            // This cap loop sums the needed values of tiers whose enum value is no higher than the
            // next sublimate level and whose hero level requirement is met, stopping at the first
            // tier that fails either test. Every tier it reaches must exist in
            // m_oEnchantDetailsInfoDic, or the indexer throws.
            for (int i = (int)EQuality.QUALITY_WHITE; i <= (int)EQuality.QUALITY_58; ++i)
            {
                if ((ushort)i > NextSublimateLevel)
                {
                    break;
                }

                EnchantDetailsInfo eEnchantDetailsInfo = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i];
                if (eEnchantDetailsInfo.m_wHeroLevel > heroLevel)
                {
                    break;
                }

                canEnchantHightNum = canEnchantHightNum + eEnchantDetailsInfo.m_dwNeededEnchantValue;
            }

            // The stored value is clamped to the cap. For example, with tiers needing 10, 20 and
            // 30 and only the first two allowed, the cap is 30, and a stored value of 35 is
            // treated as 30.
            if (canEnchantHightNum < originalEnchantNum)
            {
                originalEnchantNum = canEnchantHightNum;
            }

            UInt32 added = originalEnchantNum;
   
            for (int i = (int)EQuality.QUALITY_WHITE; i <= (int)EQuality.QUALITY_58; ++i)
            {
                // QUALITY_58 is checked before its needed value is read, so the top tier's entry
                // is never used in this walk.
                if ( i == (int)EQuality.QUALITY_58 )
                {
                    eEnchantLevel = (EQuality)i;
                    break;
                }
                UInt32 iNeed = enchantInfo.m_oEnchantDetailsInfoDic[(EQuality)i].m_dwNeededEnchantValue;
                if (originalEnchantNum >= iNeed)
                {
                    eEnchantLevel = (EQuality)(i + 1);
                    originalEnchantNum -= iNeed;
                }
                else
                {
                    eEnchantLevel = (EQuality)i;
                    break;
                }
            }

            // A value that exactly fills the cap is shown one tier lower. Continuing the example,
            // 30 pays the tiers needing 10 and 20, reaching WHITE + 2, and then drops to WHITE +
            // 1. Because added is set after the clamp, any stored value at or above the cap takes
            // this step.
            if( canEnchantHightNum > 0 && canEnchantHightNum == added )
            {
                eEnchantLevel -= 1;
		    }
		
            // Reaching the total purify forces the top tier, overriding the decrement above. Since
            // added is already capped, this happens only when the cap itself reaches the total.
            if ( added >= enchantInfo.m_dwTotalNeededPurifyValue)
            {
                eEnchantLevel = EQuality.QUALITY_58;
            }

            return eEnchantLevel;
        }
 
        /// <summary>
        /// Answers whether the proposed cost items may be added. Every structural lookup must
        /// succeed, each item's delta must not exceed its own bag count, and every item must be a
        /// known kungfu. The current purify plus the items' enchant value must also stay strictly
        /// below both the sublimate/level cap and the suit total.
        /// </summary>
        public bool CanAddEnchantMaterialsForU3D(UInt32 dwTemplateID, EKungfuPos eKungfuPos, List<ItemChangeInfo> oCostItems)
        {
            if (eKungfuPos <= EKungfuPos.KUNGFU_POS_NONE || eKungfuPos >= EKungfuPos.KUNGFU_POS_END)
            {
                return false;
            }

            HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
            if (null == oHeroInfo)
            {
                return false;
            }

            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (null == roleTableCfg)
            {
                return false;
            }

            NewEnchantCfg oNewEnchantCfg = m_poCore.NewEnchantTableMgr.GetNewEnchantCfg(roleTableCfg.m_wEnchantSuitNumber);
            if (oNewEnchantCfg == null)
                return false;

            if (!oNewEnchantCfg.m_oNewEnchantCfgDict.ContainsKey(eKungfuPos))
            {
                return false;
            }

            UInt32 addEnchantValue = 0;
            // Each entry is compared with the bag on its own, so two entries with the same item ID
            // are not summed for this check. An item missing from the kungfu table rejects the
            // whole list.
            for (int i = 0; i < oCostItems.Count; ++i)
            {
                ItemChangeInfo item = oCostItems[i];
                if (item.m_wItemDelta > m_poAccount.ItemBag.GetItemCount(EItemType.ITEMTYPE_WUXUE, item.m_dwItemID))
                {
                    return false;
                }

                KungfuCfg oKungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(item.m_dwItemID);
                if ( null == oKungfuCfg )
                {
                    return false;
                }

                // Each item contributes its configured enchant value times its delta. For example,
                // 3 copies of an item worth 5 add 15.
                addEnchantValue += ( oKungfuCfg.m_dwEnchantValue * item.m_wItemDelta );
            }

            EnchantInfo enchantCfg = oNewEnchantCfg.m_oNewEnchantCfgDict[eKungfuPos];

            ushort NextSublimateLevel = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
            UInt32 NextHighEnchantValue = 0;

            ushort heroLevel = oHeroInfo.m_wLevel;
            // The cap is computed exactly as in _CalcEnchantLevel, so the UI stops accepting
            // materials at the same point where the displayed level would stop rising.
            for (int i = (int)EQuality.QUALITY_WHITE; i <= (int)EQuality.QUALITY_58; ++i)
            {
                if ((ushort)i > NextSublimateLevel)
                {
                    break;
                }

                EnchantDetailsInfo eEnchantDetailsInfo = enchantCfg.m_oEnchantDetailsInfoDic[(EQuality)i];
                if (eEnchantDetailsInfo.m_wHeroLevel > heroLevel)
                {
                    break;
                }
                
                NextHighEnchantValue += eEnchantDetailsInfo.m_dwNeededEnchantValue;
            }

            UInt32 curPurifyNum = 0;

            if (oHeroInfo.m_oEnchantInfo.ContainsKey(eKungfuPos))
            {
                curPurifyNum = oHeroInfo.m_oEnchantInfo[eKungfuPos];
            }

            curPurifyNum += addEnchantValue;

            // Reaching either limit rejects the list. For example, current 25 plus 10 added is 35,
            // which against a cap of 30 returns false even though the suit total may be higher.
            if ( curPurifyNum >= NextHighEnchantValue || curPurifyNum >= enchantCfg.m_dwTotalNeededPurifyValue )
            {
                return false;
            }

            return true;
        }
    }
}
