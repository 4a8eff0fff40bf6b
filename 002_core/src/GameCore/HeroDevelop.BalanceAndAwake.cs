/*
 * Turns a hero's saved data into a normalized copy for one map type's trial battle, and provides
 * client-side checks and requests for awakening and hero upgrades. Balance looks up the map's
 * attribute config and, for each feature, applies an EBalanceType mode: Empty, Specified, Full,
 * Most, Least or Remain. The steps depend on their order: the level set first caps the exclusive
 * kungfu level, the awake flag set first decides the awake skills, and the finished hero feeds the
 * suit calculation. The request methods only build and send a protocol, and the notice checks
 * compare config costs against the account's bag and gold.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public partial class HeroDevelop
    {
        /// <summary>
        /// Returns oldHeroInfo itself when the map type has no config; otherwise it returns a
        /// rebuilt HeroInfo. The caller should not assume the result is a different object.
        /// </summary>
        public HeroInfo Balance(HeroInfo oldHeroInfo, EMapType mapType)
        {
            // 试炼战斗
            TianTiHeroAttrCfg heroAttrCfg = m_poCore.TableMgr.TianTiHeroAttrTable.GetTianTiHeroAttrCfg(mapType);
            if (heroAttrCfg == null)
            {
                return oldHeroInfo;
            }

            // Every later write goes through the value returned by Clone(). The as-cast gives null
            // if Clone returns anything other than a HeroInfo.
            HeroInfo heroInfo = oldHeroInfo.Clone() as HeroInfo;

            // 英雄等级
            heroInfo.m_wLevel = heroAttrCfg.m_wHeroLevel;

            // 明镜等级
            heroInfo.m_wSublimateLevel = heroAttrCfg.m_wSublimateLevel;

            // 天赋气蕴
            heroInfo.m_nMeridianAir = heroAttrCfg.m_nMeridianAir;

            // 天赋
            heroInfo.m_oMeridianInfo.Clear();

            // 进阶
            switch (heroAttrCfg.m_eStar)
            {
                // Star mode: Empty resets to 1, Specified copies the config value, and Remain or
                // any unlisted mode keeps the cloned star level.
                case EBalanceType.Empty:
                    heroInfo.m_wStarLevel = 1;
                    break;
                case EBalanceType.Specified:
                    heroInfo.m_wStarLevel = heroAttrCfg.m_wHeroStarLevel;
                    break;
                case EBalanceType.Full:
                    // Full takes the key of the last entry the evolution table enumerates. An
                    // empty or null table leaves the star level unchanged.
                    var dic = CSingletonCore.Instance().Core.TableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg();
                    if (dic != null && dic.Count > 0)
                    {
                        heroInfo.m_wStarLevel = dic.Last().Key;
                    }
                    break;
                case EBalanceType.Most:
                    // Most acts as a cap. For example, star 5 with a config value of 3 becomes 3,
                    // while star 2 stays at 2.
                    if (heroInfo.m_wStarLevel > heroAttrCfg.m_wHeroStarLevel)
                    {
                        heroInfo.m_wStarLevel = heroAttrCfg.m_wHeroStarLevel;
                    }
                    break;
                case EBalanceType.Least:
                    // Least acts as a floor. For example, star 2 with a config value of 4 becomes
                    // 4, while star 6 stays at 6.
                    if (heroInfo.m_wStarLevel < heroAttrCfg.m_wHeroStarLevel)
                    {
                        heroInfo.m_wStarLevel = heroAttrCfg.m_wHeroStarLevel;
                    }
                    break;
                case EBalanceType.Remain:
                    break;
                default:
                    break;
            }

            // 装备
            heroInfo.m_oEquipInfo.Clear();
            // Rebuilds exactly six slots, with parts 1 to 6 cast to EEquipPart. The dictionary is
            // cleared just before so that each Add meets an empty key.
            for (int i = 1; i < 7; i++)
            {
                EquipData equipData = new EquipData();
                // Specified, Empty and Full differ only in the quality passed to
                // GetHeroPartEquipID. The part ID comes from the template of the original hero.
                switch (heroAttrCfg.m_eEquip)
                {
                    case EBalanceType.Specified:
                        equipData.m_dwEquipID = GetHeroPartEquipID(oldHeroInfo.m_dwTemplateID, heroAttrCfg.m_eEquipQuality, (EEquipPart)i);
                        break;
                    case EBalanceType.Empty:
                        equipData.m_dwEquipID = GetHeroPartEquipID(oldHeroInfo.m_dwTemplateID, EQuality.QUALITY_WHITE, (EEquipPart)i);
                        break;
                    case EBalanceType.Full:
                        equipData.m_dwEquipID = GetHeroPartEquipID(oldHeroInfo.m_dwTemplateID, EQuality.QUALITY_58, (EEquipPart)i);
                        break;
                    // Remain and unlisted modes leave m_dwEquipID at whatever a new EquipData
                    // holds, because the old slots were cleared above.
                    case EBalanceType.Remain:
                        break;
                    default:
                        break;
                }
                // The config equip level is applied to every slot, whatever the equip mode is.
                equipData.m_wEquipLevel = heroAttrCfg.m_wEquipLevel;
                heroInfo.m_oEquipInfo.Add((EEquipPart)i, equipData);
            }

            // 附魔
            for (ushort i = 1; i <= 6; i++)
            {
                // Positions 1 to 6 are overwritten or added with the config enchant value. Any
                // entries at other positions stay as they were cloned.
                if (heroInfo.m_oEnchantInfo.ContainsKey((EKungfuPos)i))
                {
                    heroInfo.m_oEnchantInfo[(EKungfuPos)i] = heroAttrCfg.m_dwEnchantValue;
                }
                else
                {
                    heroInfo.m_oEnchantInfo.Add((EKungfuPos)i, heroAttrCfg.m_dwEnchantValue);
                }
            }

            // 内功级别
            heroInfo.m_wKungfuLevel = heroAttrCfg.m_wKungfuLevel;

            // 绝技
            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oldHeroInfo.m_dwTemplateID);
            // The kungfu level set just above, cast to EQuality, is the key into the role's grow
            // map. When the role, the grow config or that key is missing, the cloned kungfu info
            // is kept unchanged.
            if (roleTableCfg != null)
            {
                KungfuGrowCfg kungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(roleTableCfg.m_wKungfuNumber);
                if (kungfuGrowCfg != null)
                {
                    if (kungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)heroInfo.m_wKungfuLevel))
                    {
                        List<uint> kungfuIDs = kungfuGrowCfg.m_oKungfuIDMap[(EQuality)heroInfo.m_wKungfuLevel];
                        // The kungfu info is cleared only after a matching list is found, so a
                        // lookup miss never empties it.
                        heroInfo.m_oKungfuInfo.Clear();
                        for (int i = 0; i < kungfuIDs.Count; ++i)
                        {
                            KungfuCfg kungfuCfg = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(kungfuIDs[i]);
                            if (kungfuCfg != null)
                            {
                                // A position comes from the list index plus one. If an ID has no
                                // KungfuCfg, its position is left empty and later IDs do not shift
                                // down. For example, when the second of three IDs is missing,
                                // positions 1 and 3 are filled.
                                heroInfo.m_oKungfuInfo.Add((EKungfuPos)(i + 1), kungfuIDs[i]);
                            }
                        }
                    }
                }
            }

            // The awake flag is settled before the skill list is rebuilt, because the skills below
            // read it. Full sets the flag only when the template has an awake config, and
            // otherwise keeps the cloned flag.
            switch (heroAttrCfg.m_eHeroAwake)
            {
                case EBalanceType.Empty:
                    heroInfo.m_bIsAwake = false;
                    break;
                case EBalanceType.Full:
                    {
                        HeroAwakeCfg cfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(heroInfo.m_dwTemplateID);
                        if (cfg != null)
                        {
                            heroInfo.m_bIsAwake = true;
                        }
                        break;
                    }
                case EBalanceType.Remain:
                    break;
                default:
                    break;
            }

            // Empty wipes both exclusive levels and the exclusive equipment attributes. Modes
            // other than Empty and Full keep all of them.
            switch (heroAttrCfg.m_eAwake)
            {
                case EBalanceType.Empty:
                    heroInfo.m_wExclusiveEquipLevel = 0;
                    heroInfo.m_wExclusiveKungfuLevel = 0;
                    heroInfo.m_oExclusiveEquipAttr.Clear();
                    heroInfo.m_oExclusiveEquipAttrChange.Clear();
                    break;
                case EBalanceType.Full:
                    RoleTableCfg roleCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(heroInfo.m_dwTemplateID);
                    if (roleCfg != null)
                    {
                        ExclusiveKungfuCfg exclusiveKungfuCfg = m_poCore.TableMgr.ExclusiveKungfuTable.GetExclusiveKungfuCfg(roleCfg.m_wExclusiveKungfuNumber);
                        if (exclusiveKungfuCfg != null && exclusiveKungfuCfg.m_oKungfuData.Count > 0)
                        {
                            // Uses the last kungfu entry the table enumerates, then caps that
                            // level at the hero level set at the start. For example, a last key of
                            // 80 with a hero level of 60 gives 60.
                            var obj = exclusiveKungfuCfg.m_oKungfuData.Last();
                            heroInfo.m_wExclusiveKungfuLevel = obj.Key;
                            if (heroInfo.m_wExclusiveKungfuLevel > heroInfo.m_wLevel)
                            {
                                heroInfo.m_wExclusiveKungfuLevel = heroInfo.m_wLevel;
                            }
                        }

                        ExclusiveEquipAttrCfg exclusiveEquipAttrCfg = m_poCore.TableMgr.ExclusiveEquipAttrTable.GetExclusiveEquipAttrCfg(roleCfg.m_wExclusiveEquipNumber);
                        if (exclusiveEquipAttrCfg != null && exclusiveEquipAttrCfg.m_oEquipData.Count > 0)
                        {
                            // The exclusive equip level takes the last entry's key without the
                            // hero-level cap. The five additional attributes are assigned from
                            // that entry's max values, and other keys in the attribute map are
                            // left alone.
                            var obj = exclusiveEquipAttrCfg.m_oEquipData.Last();
                            heroInfo.m_wExclusiveEquipLevel = obj.Key;
                            heroInfo.m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_MAX_HP] = obj.Value.m_nMaxAttrMaxHP;
                            heroInfo.m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK] = obj.Value.m_nMaxAttrPhysicsAttack;
                            heroInfo.m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK] = obj.Value.m_nMaxAttrMagicalAttack;
                            heroInfo.m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE] = obj.Value.m_nMaxAttrPhysicsDefence;
                            heroInfo.m_oExclusiveEquipAttr[EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE] = obj.Value.m_nMaxAttrMagicalDefence;
                        }
                    }
                    break;
                default:
                    break;
            }

            // The skill list is always rebuilt. If the template has no unlock config, the list
            // stays empty and no awake skills are added.
            heroInfo.m_oSkillLevel.Clear();
            SkillUnlockCfg skillUnlockCfg = m_poCore.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(heroInfo.m_dwTemplateID);
            if (skillUnlockCfg != null)
            {
                foreach (var skillUnlockItem in skillUnlockCfg.m_oSkillUnlockMap)
                {
                    // Each unlock entry adds up to three skill groups, skipping IDs of 0. Each ID
                    // is cast to ushort and given the config skill level.
                    if (skillUnlockItem.Value.m_dwSkillGroupID1 > 0)
                    {
                        SkillInfo skillInfo = new SkillInfo();
                        skillInfo.m_wSkillLevel = heroAttrCfg.m_wSkillLevel;
                        skillInfo.m_wSkillGroupID = (ushort)skillUnlockItem.Value.m_dwSkillGroupID1;
                        heroInfo.m_oSkillLevel.Add(skillInfo);
                    }

                    if (skillUnlockItem.Value.m_dwSkillGroupID2 > 0)
                    {
                        SkillInfo skillInfo = new SkillInfo();
                        skillInfo.m_wSkillLevel = heroAttrCfg.m_wSkillLevel;
                        skillInfo.m_wSkillGroupID = (ushort)skillUnlockItem.Value.m_dwSkillGroupID2;
                        heroInfo.m_oSkillLevel.Add(skillInfo);
                    }

                    if (skillUnlockItem.Value.m_dwSkillGroupID3 > 0)
                    {
                        SkillInfo skillInfo = new SkillInfo();
                        skillInfo.m_wSkillLevel = heroAttrCfg.m_wSkillLevel;
                        skillInfo.m_wSkillGroupID = (ushort)skillUnlockItem.Value.m_dwSkillGroupID3;
                        heroInfo.m_oSkillLevel.Add(skillInfo);
                    }
                }

                // The awake skill pair is added according to the balanced awake flag set by the
                // hero-awake step above. Both skills use the config skill level.
                HeroAwakeCfg cfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(oldHeroInfo.m_dwTemplateID);
                if (cfg != null && heroInfo.m_bIsAwake)
                {
                    SkillInfo skillInfo = new SkillInfo();
                    skillInfo.m_wSkillLevel = heroAttrCfg.m_wSkillLevel;
                    skillInfo.m_wSkillGroupID = cfg.m_wActiveSkill;
                    heroInfo.m_oSkillLevel.Add(skillInfo);

                    skillInfo = new SkillInfo();
                    skillInfo.m_wSkillLevel = heroAttrCfg.m_wSkillLevel;
                    skillInfo.m_wSkillGroupID = cfg.m_wPassiveSkill;
                    heroInfo.m_oSkillLevel.Add(skillInfo);
                }
            }

            // 羁绊
            switch (heroAttrCfg.m_eYoke)
            {
                case EBalanceType.Empty:
                    heroInfo.m_oYokeSkill.Clear();
                    break;

                case EBalanceType.Full:
                    // Full applies the key of the last entry in the yoke table, cast to ushort, to
                    // every yoke the hero already has.
                    var yokeDic = CSingletonCore.Instance().Core.TableMgr.YokeSkillTable.GetAllYokeSkillCfg();
                    var yoke = yokeDic.Last();
                    // Keys are copied to an array so the loop does not enumerate the dictionary it
                    // writes to. Only existing yokes are adjusted, and none are added.
                    foreach (var key in heroInfo.m_oYokeSkill.Keys.ToArray())
                    {
                        heroInfo.m_oYokeSkill[key] = (ushort)yoke.Key;
                    }
                    break;

                case EBalanceType.Specified:
                    foreach (var key in heroInfo.m_oYokeSkill.Keys.ToArray())
                    {
                        heroInfo.m_oYokeSkill[key] = heroAttrCfg.m_wYokeLevel;
                    }
                    break;

                case EBalanceType.Most:
                    foreach (var key in heroInfo.m_oYokeSkill.Keys.ToArray())
                    {
                        // Most lowers any yoke above the config level to that level. Least, below,
                        // raises any yoke under it.
                        if (heroInfo.m_oYokeSkill[key] > heroAttrCfg.m_wYokeLevel)
                        {
                            heroInfo.m_oYokeSkill[key] = heroAttrCfg.m_wYokeLevel;
                        }
                    }
                    break;

                case EBalanceType.Least:
                    foreach (var key in heroInfo.m_oYokeSkill.Keys.ToArray())
                    {
                        if (heroInfo.m_oYokeSkill[key] < heroAttrCfg.m_wYokeLevel)
                        {
                            heroInfo.m_oYokeSkill[key] = heroAttrCfg.m_wYokeLevel;
                        }
                    }
                    break;

                case EBalanceType.Remain:
                    break;

                default:
                    break;
            }

            // 情缘
            switch (heroAttrCfg.m_eFriendship)
            {
                // Friendship follows the same pattern as yokes: Empty clears, Full uses the last
                // level-table key, and the other modes set, cap or raise only the buffs already
                // present.
                case EBalanceType.Empty:
                    heroInfo.m_oFriendshipBuff.Clear();
                    break;

                case EBalanceType.Full:
                    var friendshipDic = CSingletonCore.Instance().Core.TableMgr.FriendshipLevelTable.GetAllFriendshipLevelCfg();
                    // The friendship key is assigned without a cast, unlike the yoke level above.
                    var friendship = friendshipDic.Last();
                    foreach (var key in heroInfo.m_oFriendshipBuff.Keys.ToArray())
                    {
                        heroInfo.m_oFriendshipBuff[key] = friendship.Key;
                    }
                    break;

                case EBalanceType.Specified:
                    foreach (var key in heroInfo.m_oFriendshipBuff.Keys.ToArray())
                    {
                        heroInfo.m_oFriendshipBuff[key] = heroAttrCfg.m_wFriendshipLevel;
                    }
                    break;

                case EBalanceType.Most:
                    foreach (var key in heroInfo.m_oFriendshipBuff.Keys.ToArray())
                    {
                        if (heroInfo.m_oFriendshipBuff[key] > heroAttrCfg.m_wFriendshipLevel)
                        {
                            heroInfo.m_oFriendshipBuff[key] = heroAttrCfg.m_wFriendshipLevel;
                        }
                    }
                    break;

                case EBalanceType.Least:
                    foreach (var key in heroInfo.m_oFriendshipBuff.Keys.ToArray())
                    {
                        if (heroInfo.m_oFriendshipBuff[key] < heroAttrCfg.m_wFriendshipLevel)
                        {
                            heroInfo.m_oFriendshipBuff[key] = heroAttrCfg.m_wFriendshipLevel;
                        }
                    }
                    break;

                case EBalanceType.Remain:
                    break;

                default:
                    break;
            }


            // 神兵
            switch(heroAttrCfg.m_eWeapon)
            {
                // Only Empty changes the weapon by setting its ID to 0. Every other mode, listed
                // or not, keeps the cloned weapon.
                case EBalanceType.Empty:
                    heroInfo.m_dwWeaponID = 0;
                    break;
                case EBalanceType.Remain:
                    break;
                case EBalanceType.Full:
                    break;
                case EBalanceType.Specified:
                    break;
            }

            switch(heroAttrCfg.m_eFashion)
            {
                // Empty removes the fashion ID and the whole wardrobe. The other modes keep both.
                case EBalanceType.Empty:
                    heroInfo.m_dwFashionID = 0;
                    heroInfo.m_oWardrobe.Clear();
                    break;
                case EBalanceType.Remain:
                    break;
                case EBalanceType.Full:
                    break;
                case EBalanceType.Specified:
                    break;
            }

            // 奇门
            switch (heroAttrCfg.m_eAcupoint)
            {
                // Empty removes all acupoints. The other modes only change the levels of acupoints
                // the hero already has.
                case EBalanceType.Empty:
                    heroInfo.m_oAcupointInfo.Clear();
                    break;

                case EBalanceType.Full:
                    // Levels are written into each element in place. The compiler permits this
                    // only because AcupointData is a class, and the list's length is unchanged.
                    foreach(var acupointData in heroInfo.m_oAcupointInfo)
                    {
                        // Full asks the level table for the top level of each acupoint's own
                        // index, so different acupoints can end at different levels.
                        acupointData.m_wLevel = m_poCore.AcupointLevelTable.GetTopLevel(acupointData.m_nIndex);
                    }
                    break;

                case EBalanceType.Specified:
                    foreach (var acupointData in heroInfo.m_oAcupointInfo)
                    {
                        acupointData.m_wLevel = heroAttrCfg.m_wAcupointLevel;
                    }
                    break;

                case EBalanceType.Most:
                    foreach (var acupointData in heroInfo.m_oAcupointInfo)
                    {
                        if (acupointData.m_wLevel > heroAttrCfg.m_wAcupointLevel)
                        {
                            acupointData.m_wLevel = heroAttrCfg.m_wAcupointLevel;
                        }
                    }
                    break;

                case EBalanceType.Least:
                    foreach (var acupointData in heroInfo.m_oAcupointInfo)
                    {
                        if (acupointData.m_wLevel < heroAttrCfg.m_wAcupointLevel)
                        {
                            acupointData.m_wLevel = heroAttrCfg.m_wAcupointLevel;
                        }
                    }
                    break;

                case EBalanceType.Remain:
                    break;

                default:
                    break;
            }

            // 阵法
            switch (heroAttrCfg.m_eSuit)
            {
                case EBalanceType.Empty:
                    heroInfo.m_wSuitID = 0;
                    break;

                case EBalanceType.Full:
                    {
                        // Integer arithmetic on the suit ID computed from the balanced hero while
                        // ignoring awake state. For example, a result of 7 gives 7 / 3 = 2, plus
                        // 20, so 22; the ushort cast truncates larger values.
                        heroInfo.m_wSuitID = (ushort)(GetSuitIDByHeroInfo(heroInfo, EIgnoreAwake.Yes) / 3 + 20);
                        break;
                    }

                case EBalanceType.Specified:
                    heroInfo.m_wSuitID = heroAttrCfg.m_wSuitID;
                    break;

                case EBalanceType.Most:
                    // Most caps the suit ID at the config value, and Least below raises it to that
                    // value.
                    if (heroInfo.m_wSuitID > heroAttrCfg.m_wSuitID)
                    {
                        heroInfo.m_wSuitID = heroAttrCfg.m_wSuitID;
                    }
                    break;

                case EBalanceType.Least:
                    if (heroInfo.m_wSuitID < heroAttrCfg.m_wSuitID)
                    {
                        heroInfo.m_wSuitID = heroAttrCfg.m_wSuitID;
                    }
                    break;

                case EBalanceType.Remain:
                    break;

                default:
                    break;
            }

            // The returned hero holds every balanced field. Any field that no step touches keeps
            // its cloned value.
            return heroInfo;
        }

        /// <summary>
        /// 按战力排序
        /// </summary>
        public List<HeroInfo> SortHeroByFighting(List<HeroInfo> heroInfoList)
        {
            // Sorts the given list in place. Heroes are ordered first by fighting grade, highest
            // first, and then by template ID, lowest first.
            heroInfoList.Sort(delegate (HeroInfo heroInfo1, HeroInfo heroInfo2) {

                int grade1 = GetHeroFightingGradeForU3D(heroInfo1.m_dwTemplateID);
                int grade2 = GetHeroFightingGradeForU3D(heroInfo2.m_dwTemplateID);

                if (grade1 == grade2)
                {
                    if (heroInfo1.m_dwTemplateID == heroInfo2.m_dwTemplateID)
                    {
                        return 0;
                    }

                    // Ties on grade fall back to template ID. For example, IDs 1002 and 1001
                    // compare as 1, so 1001 comes first.
                    return heroInfo1.m_dwTemplateID > heroInfo2.m_dwTemplateID ? 1 : -1;
                }
                else
                {
                    // Subtracting in reverse gives descending order. For example, grades 5 and 3
                    // give 3 - 5 = -2, so the grade-5 hero sorts first.
                    return grade2 - grade1;
                }
            });

            // Returns the same list object that was passed in, now reordered.
            return heroInfoList;
        }

        /// <summary>
        /// Sends an awaken request for one hero. The result reflects only whether SendProtocol
        /// succeeded, and nothing here waits for or reads a reply. The request methods below follow
        /// the same pattern.
        /// </summary>
        public bool HeroAwakeReq(uint dwHeroID)
        {
            PtcC2GReq_HeroAwake req = new PtcC2GReq_HeroAwake();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool ExclusiveKungfuLevelup(uint dwHeroID)
        {
            PtcC2GReq_ExclusiveKungfuLevelup req = new PtcC2GReq_ExclusiveKungfuLevelup();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool ExclusiveEquipLevelup(uint dwHeroID)
        {
            PtcC2GReq_ExclusiveEquipLevelup req = new PtcC2GReq_ExclusiveEquipLevelup();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool ExclusiveEquipUpgrade(uint dwHeroID, ushort wCostType, ushort wUpgradeType)
        {
            PtcC2GReq_ExclusiveEquipUpgrade req = new PtcC2GReq_ExclusiveEquipUpgrade();
            req.m_dwHeroID = dwHeroID;
            req.m_wCostType = wCostType;
            // The upgrade type arrives as a ushort and is cast to EUpgradeType without a range
            // check, so any value is sent.
            req.m_eUpgradeType = (EUpgradeType)wUpgradeType;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool ExclusiveEquipChange(uint dwHeroID)
        {
            PtcC2GReq_ExclusiveEquipChange req = new PtcC2GReq_ExclusiveEquipChange();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool AwakeEquipReq(uint dwHeroID)
        {
            PtcC2GReq_AwakeEquip req = new PtcC2GReq_AwakeEquip();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        public bool AwakeKungfuReq(uint dwHeroID)
        {
            PtcC2GReq_AwakeKungfu req = new PtcC2GReq_AwakeKungfu();
            req.m_dwHeroID = dwHeroID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Also sends the new clothes ID along with the hero ID.
        /// </summary>
        public bool ChangeClothesID(uint dwHeroID, ushort wClothesID)
        {
            PtcC2GReq_ChangeClothesID req = new PtcC2GReq_ChangeClothesID();
            req.m_dwHeroID = dwHeroID;
            req.m_wClothesID = wClothesID;
            if (!m_poCore.SendProtocol(req, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// dwHeroID is used as the key into the awake table, then the compound recipe of the
        /// exclusive equipment is checked against the bag and gold.
        /// </summary>
        public bool CanAwakeEquip(uint dwHeroID)
        {
            HeroAwakeCfg heroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (heroAwakeCfg == null)
            {
                return false;
            }

            ItemCompoundCfg ItemCompoundCfg = m_poCore.TableMgr.ItemCompoundTable.GetItemCompoundCfg(heroAwakeCfg.m_dwExclusiveEquip);
            if (ItemCompoundCfg == null)
            {
                return false;
            }

            // Every material must be covered. For example, a need of 10 with 9 in the bag fails at
            // once.
            for (int i = 0; i < ItemCompoundCfg.m_oCompoundItem.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(ItemCompoundCfg.m_oCompoundItem[i].m_dwItemID) < ItemCompoundCfg.m_oCompoundItem[i].m_wItemDelta)
                {
                    return false;
                }
            }

            // 消耗铜币
            if (m_poAccount.GetGold() < (ulong)ItemCompoundCfg.m_nGold)
            {
                // Gold is compared after all materials have passed, using the recipe's gold cast
                // to ulong.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as CanAwakeEquip, but uses the exclusive kungfu's compound recipe.
        /// </summary>
        public bool CanAwakeKungfu(uint dwHeroID)
        {
            HeroAwakeCfg heroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (heroAwakeCfg == null)
            {
                return false;
            }

            ItemCompoundCfg ItemCompoundCfg = m_poCore.TableMgr.ItemCompoundTable.GetItemCompoundCfg(heroAwakeCfg.m_dwExclusiveKungfu);
            if (ItemCompoundCfg == null)
            {
                return false;
            }

            for (int i = 0; i < ItemCompoundCfg.m_oCompoundItem.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(ItemCompoundCfg.m_oCompoundItem[i].m_dwItemID) < ItemCompoundCfg.m_oCompoundItem[i].m_wItemDelta)
                {
                    return false;
                }
            }

            // 消耗铜币
            if (m_poAccount.GetGold() < (ulong)ItemCompoundCfg.m_nGold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decides whether to show the awaken reminder. The checks run in order, and the first
        /// match decides the result.
        /// </summary>
        public bool CanHeroAwakeNotice(uint dwHeroID)
        {
            if (!CanHeroNotice(dwHeroID))
            {
                return false;
            }

            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (heroInfo == null)
            {
                return false;
            }

            // An already awakened hero never gets this reminder.
            if (heroInfo.m_bIsAwake)
            {
                return false;
            }

            // When both exclusive pieces exist, the hero is ready to awaken, so the reminder shows
            // at once.
            if (heroInfo.m_wExclusiveKungfuLevel > 0 && heroInfo.m_wExclusiveEquipLevel > 0)
            {
                return true;
            }

            HeroAwakeCfg cfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (cfg == null)
            {
                return false;
            }

            // The reminder shows if any awake task is currently in the task bag.
            for (int i = 0; i < cfg.m_oAwakeTasks.Count; i++)
            {
                TaskShowData taskShowData = m_poAccount.TaskBag.GetTaskByTaskID(cfg.m_oAwakeTasks[i]);
                if (taskShowData != null)
                {
                    return true;
                }
            }

            // Otherwise it shows when a missing piece, at level 0, can be crafted now.
            if (heroInfo.m_wExclusiveEquipLevel == 0 && CanAwakeEquip(dwHeroID))
            {
                return true;
            }

            if (heroInfo.m_wExclusiveKungfuLevel == 0 && CanAwakeKungfu(dwHeroID))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reminder for leveling the exclusive equipment. The hero must be awakened, below the hero
        /// level, and able to pay for the next level.
        /// </summary>
        public bool CanExclusiveEquipNotice(uint dwHeroID)
        {
            if (!CanHeroNotice(dwHeroID))
            {
                return false;
            }

            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (heroInfo == null)
            {
                return false;
            }

            // The exclusive equip level may not exceed the hero level. For example, level 30 on a
            // level-30 hero gives no reminder.
            if (heroInfo.m_wExclusiveEquipLevel >= heroInfo.m_wLevel)
            {
                return false;
            }

            if (!heroInfo.m_bIsAwake)
            {
                return false;
            }

            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
            if (roleTableCfg == null)
            {
                return false;
            }

            ExclusiveEquipAttrCfg exclusiveEquipAttrCfg = m_poCore.TableMgr.ExclusiveEquipAttrTable.GetExclusiveEquipAttrCfg(roleTableCfg.m_wExclusiveEquipNumber);
            if (exclusiveEquipAttrCfg == null)
            {
                return false;
            }

            // Looks up the next level, current plus one. For example, level 4 checks entry 5, and
            // a missing entry means the maximum has been reached.
            if (!exclusiveEquipAttrCfg.m_oEquipData.ContainsKey((ushort)(heroInfo.m_wExclusiveEquipLevel + 1)))
            {
                return false;
            }

            ExclusiveEquipData exclusiveEquipData = exclusiveEquipAttrCfg.m_oEquipData[(ushort)(heroInfo.m_wExclusiveEquipLevel + 1)];
            // The normal costs pair m_oCostItemID[i] with m_oCostItemCount[i], so the two lists
            // are read by the same index.
            for (int i = 0; i < exclusiveEquipData.m_oCostItemID.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(exclusiveEquipData.m_oCostItemID[i]) < exclusiveEquipData.m_oCostItemCount[i])
                {
                    return false;
                }
            }

            HeroAwakeCfg heroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (heroAwakeCfg == null)
            {
                return false;
            }

            // Special items come from the awake config but their counts come from the level entry,
            // paired by index.
            for (int i = 0; i < heroAwakeCfg.m_oEquipCostItemID.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(heroAwakeCfg.m_oEquipCostItemID[i]) < exclusiveEquipData.m_oCostSpecialItemCount[i])
                {
                    return false;
                }
            }

            // 金币消耗不足
            if (m_poAccount.GetGold() < (ulong)exclusiveEquipData.m_nCostGold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors CanExclusiveEquipNotice for the exclusive kungfu. It uses the kungfu level, the
        /// kungfu cost lists and m_oKungfuCostItemID.
        /// </summary>
        public bool CanExclusiveKungfuNotice(uint dwHeroID)
        {
            if (!CanHeroNotice(dwHeroID))
            {
                return false;
            }

            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (heroInfo == null)
            {
                return false;
            }

            if (heroInfo.m_wExclusiveKungfuLevel >= heroInfo.m_wLevel)
            {
                return false;
            }

            if (!heroInfo.m_bIsAwake)
            {
                return false;
            }

            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
            if (roleTableCfg == null)
            {
                return false;
            }

            ExclusiveKungfuCfg exclusiveKungfuCfg = m_poCore.TableMgr.ExclusiveKungfuTable.GetExclusiveKungfuCfg(roleTableCfg.m_wExclusiveKungfuNumber);
            if (exclusiveKungfuCfg == null)
            {
                return false;
            }

            if (!exclusiveKungfuCfg.m_oKungfuData.ContainsKey((ushort)(heroInfo.m_wExclusiveKungfuLevel + 1)))
            {
                return false;
            }

            ExclusiveKungfuData exclusiveKungfuData = exclusiveKungfuCfg.m_oKungfuData[(ushort)(heroInfo.m_wExclusiveKungfuLevel + 1)];
            for (int i = 0; i < exclusiveKungfuData.m_oCostItemID.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(exclusiveKungfuData.m_oCostItemID[i]) < exclusiveKungfuData.m_oCostItemCount[i])
                {
                    return false;
                }
            }

            HeroAwakeCfg heroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (heroAwakeCfg == null)
            {
                return false;
            }

            for (int i = 0; i < heroAwakeCfg.m_oKungfuCostItemID.Count; i++)
            {
                // 材料数量不足
                if (m_poAccount.ItemBag.GetItemCount(heroAwakeCfg.m_oKungfuCostItemID[i]) < exclusiveKungfuData.m_oCostSpecialItemCount[i])
                {
                    return false;
                }
            }

            // 金币消耗不足
            if (m_poAccount.GetGold() < (ulong)exclusiveKungfuData.m_nCostGold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if any awake skill can be raised now. This needs a kungfu entry at the
        /// current level, a skill below that entry's max skill level, skill points above 0, and
        /// enough gold.
        /// </summary>
        public bool CanAwakeSkillLevelup(uint dwHeroID)
        {
            if (!CanHeroNotice(dwHeroID))
            {
                return false;
            }

            HeroInfo heroInfo = m_poAccount.GetSingleHero(dwHeroID);
            if (heroInfo == null)
            {
                return false;
            }

            RoleTableCfg roleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
            if (roleTableCfg == null)
            {
                return false;
            }

            ExclusiveKungfuCfg exclusiveKungfuCfg = m_poCore.TableMgr.ExclusiveKungfuTable.GetExclusiveKungfuCfg(roleTableCfg.m_wExclusiveKungfuNumber);
            if (exclusiveKungfuCfg == null)
            {
                return false;
            }

            // 不存在绝技
            if (!exclusiveKungfuCfg.m_oKungfuData.ContainsKey(heroInfo.m_wExclusiveKungfuLevel))
            {
                // The entry must exist at the current level itself, not the next one, because its
                // m_wMaxSkillLevel is the cap.
                return false;
            }

            for (int i = 0; i < heroInfo.m_oSkillLevel.Count; i++)
            {
                if (heroInfo.m_oSkillLevel[i].m_bAwakeSkill && heroInfo.m_oSkillLevel[i].m_wSkillLevel < exclusiveKungfuCfg.m_oKungfuData[heroInfo.m_wExclusiveKungfuLevel].m_wMaxSkillLevel)
                {
                    if (m_poAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint != 0)
                    {
                        // The cost is read from the level config keyed by the skill's current
                        // level. A missing config blocks that skill only.
                        SkillLevelCfg cfg = m_poCore.TableMgr.SkillLevelTable.GetSkillLevelCfg(heroInfo.m_oSkillLevel[i].m_wSkillLevel);
                        if (cfg != null && m_poAccount.GetGold() >= (ulong)cfg.m_nCostMoney)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 判断该英雄是否有奇门可升级
        public bool CanQimenLevelup(uint dwHeroID)
        {
            // Unlike the other notice checks, this one does not call CanHeroNotice first.
            HeroInfo hero = m_poAccount.GetSingleHero(dwHeroID);
            if (hero == null)
            {
                return false;
            }
            List<AcupointData> acupointDatas = hero.m_oAcupointInfo;
            var aclTable = CSingletonCore.Instance().Core.AcupointLevelTable;
            var itemBag = CSingletonCore.Instance().Core.Account.ItemBag;
            for (int i = 0; i < acupointDatas.Count; ++i)
            {
                AcupointData acupointData = acupointDatas[i];
                // A null next-level config marks an acupoint at its top level, which is skipped.
                var nextCfg = aclTable.GetNextLevelCfg(acupointData.m_nIndex, acupointData.m_wLevel);
                if (nextCfg == null)
                {
                    // 当前奇门等级最大，不用停留在升级奇门
                    continue;
                }
                var changeInfos = nextCfg.compoundItems;
                for (int j = 0; j < changeInfos.Count; ++j)
                {
                    uint needItemTmpID = changeInfos[j].m_dwItemID;
                    ushort count = changeInfos[j].m_wItemDelta;
                    // Returns true as soon as any one listed item's count is covered, and the
                    // other items of that level are not checked here. For example, holding 3 of an
                    // item that needs 3 is enough.
                    if (itemBag.GetItemCount(needItemTmpID) >= count)
                    {
                        /* 物品足够，满足升级条件 */
                        return true;
                    }
                }
            }
            return false;
        }

        // 是否有宝石可以镶嵌
        public bool HaveQimenDiamond(uint dwHeroID)
        {
            HeroInfo hero = m_poAccount.GetSingleHero(dwHeroID);
            if (hero == null)
            {
                return false;
            }
            List<AcupointData> acupointDatas = hero.m_oAcupointInfo;
            var aclTable = CSingletonCore.Instance().Core.AcupointLevelTable;
            // The sorted gemstones are indexed by acupoint index, and each entry's Count tells
            // whether any gem fits that slot.
            var types = GetSortedGemstones();
            for (int i = 0; i < acupointDatas.Count; ++i)
            {
                AcupointData acupointData = acupointDatas[i];
                // A nonzero inlaid GUID means the slot is already filled, so it cannot take
                // another gem.
                if (acupointData.m_dwInlaidGuid != 0)
                {
                    // 已经镶嵌过宝石
                    continue;
                }

                if (types[acupointData.m_nIndex].Count != 0)
                {
					// 有宝石可以镶嵌
					return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否可以解锁下一个奇门
        /// </summary>
        /// <param name="dwHeroID">英雄ID</param>
        /// <returns>是否可以解锁</returns>
        public bool CanQimenUnlock(uint dwHeroID)
        {
            // The whole decision is delegated to CAcupoint.CanUnlockNext for this hero.
            return core.unit.develop.CAcupoint.CanUnlockNext(dwHeroID);
        }

        /// <summary>
        /// Forwards to the collaterals processor when one is set. Without one, it returns ECRC_FAIL
        /// and does nothing.
        /// </summary>
        public ECliRetCode DoCollateralsUp(uint dwRoleID)
        {
            if (null != this.m_poCollateralsProcessor)
            {
                return this.m_poCollateralsProcessor.DoCollateralsUp(dwRoleID);
            }

            return ECliRetCode.ECRC_FAIL;
        }

        /// <summary>
        /// Same forwarding as DoCollateralsUp, passing the exchange count through unchanged.
        /// </summary>
        public ECliRetCode DoCollateralsExchange(uint dwExchangeCount)
        {
            if (null != this.m_poCollateralsProcessor)
            {
                return this.m_poCollateralsProcessor.DoCollateralsExchange(dwExchangeCount);
            }

            return ECliRetCode.ECRC_FAIL;
        }

        /// <summary>
        /// The general hero notice gate runs first. A missing processor then gives false instead of
        /// failing.
        /// </summary>
        public bool CanCollateralasForNotice(uint dwTemplateID)
        {
            if (!CanHeroNotice(dwTemplateID))
            {
                return false;
            }

            if (null != this.m_poCollateralsProcessor)
            {
                return this.m_poCollateralsProcessor.CanCollateralasForNotice(dwTemplateID);
            }

            return false;
        }
    }
}
