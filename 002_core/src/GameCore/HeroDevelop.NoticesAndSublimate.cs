/*
 * Answers client-side questions about a hero's growth for notices and UI panels, and starts the
 * sublimate request. Each notice check first passes CanHeroNotice, then reads the hero, bag items
 * and currency from m_poAccount and compares them with tables reached through m_poCore. Every
 * sublimate decision gets its target level from GetNextSublimateLevel, and callers treat a result
 * of 0 as a config error and 59 as all sublimation finished. CanSublimate is shared by
 * DoSublimate, which sends a protocol only when the check succeeds, and by CanSublimateForNotice,
 * which CanEnchantForNotice consults first. CreateMaxHeroInfo separately builds a new hero from a
 * config table.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
   public partial class HeroDevelop
   {
      /// <summary>
      /// 判断是否能强化（提示用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public bool CanEnchantForNotice(uint dwTemplateID)
      {
         //未开启
         if (!CanHeroNotice(dwTemplateID))
         {
            return false;
         }

         //可以进阶，先不推荐强化
         bool bCanSublimate = CanSublimateForNotice(dwTemplateID);
         // When sublimation is already possible the method returns true here, so from this point
         // on bCanSublimate is false and every later 'return bCanSublimate' returns false.
         if (false != bCanSublimate)
         {
            return bCanSublimate;
         }

         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return bCanSublimate;
         }

         //强化锤数量
         uint dwEnchantValue = _GetEnchantValueInBag();
         // A zero count from _GetEnchantValueInBag means no position can be paid for, so the check
         // ends with false.
         if (0 == dwEnchantValue)
         {
            return bCanSublimate;
         }

         //账号邦邦币
         ulong ulMoney = m_poAccount.GetGold();

         //一次强化花费
         uint dwCost = 0;

         // dwCost is overwritten for each position, so after the loop it holds the cost of the
         // last position that had enchant info, not the cheapest one.
         ushort wLevel = oHeroInfo.m_wLevel;

         //主角的强化是否是第一次
         bool bFirst = true;
         //不够强化一次的情况下，需要的最小的强化锤
         uint dwMinNeededEnchantValue = 0;

         //css的功夫是慢慢开启的，要判断是否开启
         for (uint dwPos = (uint)EKungfuPos.KUNGFU_POS1; dwPos <= (uint)EKungfuPos.KUNGFU_POS6; dwPos++)
         {
            // Positions with no EnchantInfo for this hero are skipped without touching dwCost or
            // the recorded minimum.
            EnchantInfo oEnchantInfo = GetEnchantInfo(oHeroInfo, (EKungfuPos)dwPos);
            if (null == oEnchantInfo)
            {
               continue;
            }

            // Both branches run the same test and differ only in the starting enchant value passed
            // on: the stored value for positions already in m_oEnchantInfo, and 0 for positions
            // absent from it.
            if (oHeroInfo.m_oEnchantInfo.ContainsKey((EKungfuPos)dwPos))
            {
               //本次强化需要的强化次数
               uint dwNeededEnchantValue = _GetNeededEnchantValue(oHeroInfo.m_oEnchantInfo[(EKungfuPos)dwPos], oEnchantInfo, wLevel, oHeroInfo.m_wSublimateLevel);

               //只有强化一次需要的强化值OK才需要计算其他值，以便优先推荐
               bool bEnough = true;
               dwCost = _ComputeEnchantCost(oHeroInfo.m_oEnchantInfo[(EKungfuPos)dwPos], dwNeededEnchantValue, oEnchantInfo, out bEnough);

               // A position turns the notice on at once when it needs a nonzero amount the bag
               // covers, the gold covers dwCost, and _ComputeEnchantCost reported bEnough.
               // Example: needed 3, bag 5, cost 200, gold 1000 and bEnough true give true.
               if (0 != dwNeededEnchantValue && dwNeededEnchantValue <= dwEnchantValue
                  && dwCost <= ulMoney)
               {
                  if (false != bEnough)
                  {
                     return true;
                  }
               }

               //记录强化需要的最少强化锤
               if (bFirst)
               {
                  // The first processed position's need becomes the starting minimum even if it is
                  // 0; later positions replace it only with a smaller nonzero need. Example: needs
                  // 8, then 5, then 0 leave a minimum of 5.
                  dwMinNeededEnchantValue = dwNeededEnchantValue;
                  bFirst = false;
               }
               else if (0 != dwNeededEnchantValue && dwMinNeededEnchantValue > dwNeededEnchantValue)
               {
                  dwMinNeededEnchantValue = dwNeededEnchantValue;
               }
            }
            else
            {
               // Same path for a position with no stored enchant value, computed from 0.
               uint dwNeededEnchantValue = _GetNeededEnchantValue(0, oEnchantInfo, wLevel, oHeroInfo.m_wSublimateLevel);
               bool bEnough = true;
               dwCost = _ComputeEnchantCost(0u, dwNeededEnchantValue, oEnchantInfo, out bEnough);

               //只有强化一次需要的强化值OK才需要计算其他值，以便优先推荐
               if (0 != dwNeededEnchantValue && dwNeededEnchantValue <= dwEnchantValue
                  && dwCost <= ulMoney)
               {
                  if (false != bEnough)
                  {
                     return true;
                  }
               }

               //记录强化需要的最少强化锤
               if (bFirst)
               {
                  dwMinNeededEnchantValue = dwNeededEnchantValue;
                  bFirst = false;
               }
               else if (0 != dwNeededEnchantValue && dwMinNeededEnchantValue > dwNeededEnchantValue)
               {
                  dwMinNeededEnchantValue = dwNeededEnchantValue;
               }
            }
         }

         //银贝不足
         if (0 == dwCost || dwCost > ulMoney)
         {
            // Reached when no position passed the immediate test. A last cost of 0, which includes
            // the case where no position had enchant info, or a last cost above the gold ends with
            // false.
            return false;
         }

         //优先推荐主角
         if (dwMinNeededEnchantValue > 0 && dwEnchantValue >= dwMinNeededEnchantValue)
         {
            // Otherwise the notice is on when the bag holds at least the smallest recorded nonzero
            // need, even though no single position passed every condition above, for example when
            // bEnough was false.
            return true;
         }

         // bCanSublimate is always false at this point, so this returns false.
         return bCanSublimate;
      }

      /// <summary>
      /// 判断是否能开穴（提示用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public bool CanMeridianForNotice(uint dwTemplateID)
      {
         //未开启
         if (!CanHeroNotice(dwTemplateID))
         {
            return false;
         }

         bool bCanMeridian = false;
         // The role table's MeridianNumber selects which NewMeridianCfg describes this hero's
         // meridians.
         RoleItem oRoleItem = m_poCore.RoleTableMgr.GetRole(dwTemplateID);
         if (null == oRoleItem)
         {
            return false;
         }

         HeroInfo oHero = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHero)
         {
            return false;
         }

         //精元数量
         ItemTypeDBData oData = m_poAccount.ItemBag.GetItemTypeDBData(EItemType.ITEMTYPE_MERIDIAN_AIR);
         if (null == oData)
         {
            return false;
         }

         //precondition: only one item for meridian air
         if (oData.m_oItems.Count > 1)
         {
            return false;
         }

         //precondition: only one type of meridian air and it's id is 1100
         if (!oData.m_oItems.ContainsKey(1100))
         {
            return false;
         }

         // dwAirNumber is the stock in the bag, while the hero's m_nMeridianAir is consumed below
         // against meridian costs as air already put in.
         uint dwAirNumber = oData.m_oItems[1100].m_dwItemNum;
         if (0 == dwAirNumber)
         {
            return false;
         }

         NewMeridianCfg oConfig = m_poCore.NewMeridianTableMgr.GetNewMeridianCfg(oRoleItem.MeridianNumber);
         if (null == oConfig)
         {
            return false;
         }

         //已有的精元数量
         int iCurrentAir = oHero.m_nMeridianAir;

         //缺的精元数量
         int iNeeded = 0;

         // The loops index meridians and acupoints by keys 1..Count, so both dictionaries must be
         // keyed contiguously from 1; a missing key throws KeyNotFoundException.
         uint dwMeridiansNumber = (uint)oConfig.m_oNewMeridiansMap.Count;

         ushort wHeroLevel = oHero.m_wLevel;

         bool bEnoughMeridian = true;
         // Walks the meridians in order, spending the hero's invested air. A meridian fully
         // covered by its m_nTotalAirNumber is skipped whole; otherwise its acupoints are paid one
         // by one until the first one that falls short. iNeeded is that shortfall, and
         // bEnoughMeridian=false ends the outer loop. Example: invested 40 and meridian 1 total 30
         // leaves 10; meridian 2 acupoints costing 5 then 8 leave 5 after the first, so iNeeded =
         // 8 - 5 = 3.
         for (uint i = 1; i <= dwMeridiansNumber && false != bEnoughMeridian; ++i)
         {
            // A meridian whose required hero level is above the hero's level stops the walk, which
            // leaves iNeeded at 0 and gives no notice.
            if (wHeroLevel < oConfig.m_oNewMeridiansMap[i].m_wHeroLevel)
            {
               break;
            }

            if (iCurrentAir >= oConfig.m_oNewMeridiansMap[i].m_nTotalAirNumber)
            {
               iCurrentAir = iCurrentAir - oConfig.m_oNewMeridiansMap[i].m_nTotalAirNumber;
               continue;
            }

            uint dwAcupointNumber = (uint)oConfig.m_oNewMeridiansMap[i].m_oAcupointDict.Count;
            for (uint j = 1; j <= dwAcupointNumber; ++j)
            {
               AcupointCfg oAcupointCfg = oConfig.m_oNewMeridiansMap[i].m_oAcupointDict[j];
               if (iCurrentAir >= oAcupointCfg.m_nAirNumber)
               {
                  iCurrentAir = iCurrentAir - oAcupointCfg.m_nAirNumber;
                  continue;
               }

               iNeeded = oAcupointCfg.m_nAirNumber - iCurrentAir;
               bEnoughMeridian = false;
               break;
            }
         }

         // True only when a shortfall was found and the bag covers it; in the example above the
         // bag needs 3 or more. If every reachable meridian was already paid, iNeeded stays 0 and
         // the result is false.
         if (iNeeded > 0 && dwAirNumber >= iNeeded)
         {
            return true;
         }

         // bCanMeridian is never set, so this returns false.
         return bCanMeridian;
      }

      /// <summary>
      /// 获取经脉加成属性
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public List<KeyValuePair<int, int>> GetMeridianAttrForU3D(uint dwTemplateID)
      {
         List<KeyValuePair<int, int>> oAttr = new List<KeyValuePair<int, int>>();
         // An unknown template ID gives an empty list. The hero is read straight from the account
         // summary's hero list rather than through GetSingleHero.
         if (!m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
         {
            return oAttr;
         }

         HeroInfo oInfo = m_poAccount.AccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];

         Dictionary<EAttribute, uint> oDic = new Dictionary<EAttribute, uint>();
         // AddMeridianRelatedAttr fills oDic with the meridian bonuses. The switch then reports
         // each ADDITIONAL_ attribute under its base attribute's ID and leaves other attributes
         // unchanged, so a base attribute and its ADDITIONAL_ counterpart can both appear in the
         // list under the same key.
         AddMeridianRelatedAttr(oInfo, oDic);
         foreach (KeyValuePair<EAttribute, uint> oVal in oDic)
         {
            EAttribute eAttr = oVal.Key;
            switch (eAttr)
            {
               case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                  eAttr = EAttribute.ATTR_MAX_HP;
                  break;
               case EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK:
                  eAttr = EAttribute.ATTR_MAGICAL_ATTACK;
                  break;
               case EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE:
                  eAttr = EAttribute.ATTR_MAGICAL_DEFENCE;
                  break;
               case EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK:
                  eAttr = EAttribute.ATTR_PHYSICS_ATTACK;
                  break;
               case EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE:
                  eAttr = EAttribute.ATTR_PHYSICS_DEFENCE;
                  break;
            }
            oAttr.Add(new KeyValuePair<int, int>((int)eAttr, (int)oVal.Value));
         }

         return oAttr;
      }

      /// <summary>
      /// 武将是否开启（根据等级是否大于1）
      /// </summary>
      /// <param name="dwHeroID"></param>
      /// <returns></returns>
      public bool CanHeroNotice(uint dwHeroID)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwHeroID);
         if (null == oHeroInfo)
         {
            return false;
         }

         // Level 1 counts as not yet opened, so the ForNotice checks in this class answer false
         // until the hero reaches level 2.
         if (oHeroInfo.m_wLevel > 1)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// 获取下一进阶
      /// </summary>
      /// <param name="wCurrentSublimateLevel"></param>
      /// <returns></returns>
      public ushort GetNextSublimateLevel(ushort wCurrentSublimateLevel)
      {
         ushort wNewSublimate = 0;
         // Sublimate nodes always come from config ID 1. The first node in list order with a
         // quality above the current level is taken, so the table's node order decides what counts
         // as next. Example: nodes 10, 20, 30 and a current level of 20 give 30.
         SublimateCfg oSublimateCfg = m_poCore.TableMgr.SublimateTable.GetSublimateCfg(1);
         if (null == oSublimateCfg)
         {
            CLogProcessor.Instance().LOG_CRI("SublimateTable config error!");
            // A missing config is logged and yields 0, which callers treat as a config error.
            return wNewSublimate;
         }

         bool bFound = false;
         foreach (SublimateLevelNode oNode in oSublimateCfg.m_oNodes)
         {
            if ((ushort)oNode.m_eQuality > wCurrentSublimateLevel)
            {
               bFound = true;
               wNewSublimate = (ushort)oNode.m_eQuality;
               break;
            }
         }

         if (false == bFound)
         {
            // When no node is above the current level the result is 59, which callers read as all
            // sublimation finished.
            wNewSublimate = 59;
         }

         return wNewSublimate;
      }


      /// <summary>
      /// 判断是否能够进阶
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <param name="bCheckMoney"></param>
      /// <returns></returns>
      public ECliRetCode CanSublimate(uint dwTemplateID, bool bCheckMoney = true)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return ECliRetCode.ECRC_HERO_NOT_EXIST;
         }

         //下一进阶
         ushort wNewSublimate = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
         // Checks run in a fixed order, so the returned code names the first failure: hero, config
         // or finished, yuanbao, kungfu positions, then hero level.
         if (0 == wNewSublimate || wNewSublimate > 59)
         {
            return ECliRetCode.ECRC_ENCHANT_INCORRECT_SUBLIMATE_CONFIG;
         }
         else if (59 == wNewSublimate)
         {
            return ECliRetCode.ECRC_ENCHANT_FINISH_ALL_SUBLIMATE;
         }

         //进阶花费
         if (bCheckMoney)
         {
            // Passing bCheckMoney=false skips only the yuanbao test.
            uint dwNeededYuanbao = GetSublimateNeededYuanbao(wNewSublimate);
            if (dwNeededYuanbao > m_poAccount.GetYuanBao())
            {
               return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }
         }


         //当前强化等级，6个功夫位全部达到下一等级
         for (ushort i = (ushort)EKungfuPos.KUNGFU_POS1; i < (ushort)EKungfuPos.KUNGFU_POS_END; ++i)
         {
            // Each position from POS1 up to POS_END must pass. The calculated level must reach the
            // target, and a position whose calculated and real levels both equal the target is
            // rejected. Example with target 20: calc 21 passes, calc 20 with real 19 passes, calc
            // 20 with real 20 fails, and calc 19 fails.
            EQuality eCalcLevel = CalcEnchantLevel(oHeroInfo, (EKungfuPos)i);
            if ((ushort)eCalcLevel < wNewSublimate)
            {
               return ECliRetCode.ECRC_ENCHANT_CAN_NOT_SUBLIMATE;
            }

            EQuality eRealLevel = GetRealEnchantLevel(oHeroInfo, (EKungfuPos)i);
            if ((ushort)eCalcLevel == wNewSublimate && (ushort)eRealLevel == wNewSublimate)
            {
               return ECliRetCode.ECRC_ENCHANT_CAN_NOT_SUBLIMATE;
            }
         }

         //等级条件
         ushort wNeededHeroLevel = GetSublimateNeededHeroLevel(wNewSublimate);
         // The required hero level comes from the node with exactly this quality; if no node
         // matches it is 0, which always passes.
         if (wNeededHeroLevel > oHeroInfo.m_wLevel)
         {
            return ECliRetCode.ECRC_ENCHANT_LOW_LEVEL_SUBLIMATE;
         }

         return ECliRetCode.ECRC_SUCCESS;
      }

      /// <summary>
      /// 进阶
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public bool DoSublimate(uint dwTemplateID)
      {
         ECliRetCode eRetCode = CanSublimate(dwTemplateID);
         if (ECliRetCode.ECRC_SUCCESS != eRetCode)
         {
            // On failure the code is posted through MessageDispatcher and nothing is sent.
            PrintErrCodeMessage oPrintErrCodeMessage = new PrintErrCodeMessage(eRetCode, "");
            m_poCore.MessageDispatcher.PostMessage(oPrintErrCodeMessage);
            return false;
         }

         // Protocol template 751 is cast to PtcC2GReq_EnchantSublimate and only the role ID is
         // filled in. The method returns SendProtocol's result; the local m_wSublimateLevel is not
         // changed here, since OnSublimateSuccess writes it.
         PtcC2GReq_EnchantSublimate ptc = (PtcC2GReq_EnchantSublimate)m_poCore.GetSendProtocolTemplate(751);
         ptc.m_dwRoleID = dwTemplateID;
         return m_poCore.SendProtocol(ptc);
      }

      /// <summary>
      /// 判断是否能够进阶（提示用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public bool CanSublimateForNotice(uint dwTemplateID)
      {
         //未开启
         if (!CanHeroNotice(dwTemplateID))
         {
            return false;
         }

         // The money check is included, so a hero lacking yuanbao gets no notice.
         ECliRetCode eRetCode = CanSublimate(dwTemplateID);
         if (ECliRetCode.ECRC_SUCCESS != eRetCode)
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// 获取当前界面中可以界面进阶需要的武将等级（界面显示用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <param name="eKungfuPos"></param>
      /// <returns></returns>
      public uint GetHeroLevelForNextSublimateLevel(uint dwTemplateID, EKungfuPos eKungfuPos)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return 0;
         }

         EnchantInfo oEnchantInfo = GetEnchantInfo(oHeroInfo, eKungfuPos);
         if (null == oEnchantInfo)
         {
            return 0;
         }

         // Returns 0 for a missing hero, missing enchant info, a config error, or no detail entry
         // for the target quality, and 9999 when the next level is 59. Otherwise it returns the
         // m_wHeroLevel of this position's detail entry for the target quality.
         ushort wNewSublimate = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
         if (0 == wNewSublimate || wNewSublimate > 59)
         {
            return 0;
         }
         else if (59 == wNewSublimate)
         {
            return 9999;
         }

         if (oEnchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)wNewSublimate))
         {
            return oEnchantInfo.m_oEnchantDetailsInfoDic[(EQuality)wNewSublimate].m_wHeroLevel;
         }

         return 0;
      }

      /// <summary>
      /// 当前进阶（界面显示用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public uint GetNextSublimateLevelForU3D(uint dwTemplateID)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return 0;
         }

         return GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
      }

      /// <summary>
      /// 当前武将某个功能按钮可不可以进阶（界面显示）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <param name="eKungfuPos"></param>
      /// <returns></returns>
      public bool CheckEqualityForSublimate(uint dwTemplateID, EKungfuPos eKungfuPos)
      {
         // Mirrors one position of CanSublimate's loop without the yuanbao test, returning false
         // instead of an error code.
         if (eKungfuPos <= EKungfuPos.KUNGFU_POS_NONE || eKungfuPos >= EKungfuPos.KUNGFU_POS_END)
         {
            return false;
         }

         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return false;
         }

         // The hero-level test runs before the 0 and 59 checks, unlike in CanSublimate; for 0 or
         // 59 the result is false either way.
         ushort eQuality = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
         ushort wNeededHeroLevel = GetSublimateNeededHeroLevel(eQuality);
         if (wNeededHeroLevel > oHeroInfo.m_wLevel)
         {
            return false;
         }

         if (0 == eQuality || eQuality > 59)
         {
            return false;
         }
         else if (59 == eQuality)
         {
            return false;
         }

         EQuality eCalcLevel = CalcEnchantLevel(oHeroInfo, eKungfuPos);
         if ((ushort)eCalcLevel < eQuality)
         {
            return false;
         }

         EQuality eRealLevel = GetRealEnchantLevel(oHeroInfo, eKungfuPos);
         if ((ushort)eCalcLevel == eQuality && (ushort)eRealLevel == eQuality)
         {
            return false;
         }

         return true;
      }


      /// <summary>
      /// 下一级别花费（当前界面使用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public uint GetNextSublimateNeededYuanbao(uint dwTemplateID)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return 0;
         }

         // The next level is not checked for 0 or 59 here; GetSublimateNeededYuanbao returns the
         // yuanbao of a node with exactly that quality, or 0 if none matches.
         ushort wNewSublimate = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
         return GetSublimateNeededYuanbao(wNewSublimate);
      }

      /// <summary>
      /// 下一级别的等级限制（当前界面使用）
      /// </summary>
      /// <param name="dwTemplateID"></param>
      /// <returns></returns>
      public ushort GetNextSublimateNeededHeroLevel(uint dwTemplateID)
      {
         HeroInfo oHeroInfo = m_poAccount.GetSingleHero(dwTemplateID);
         if (null == oHeroInfo)
         {
            return 0;
         }

         // Same unchecked lookup as above, for the hero level; 0 when no node matches.
         ushort wNewSublimate = GetNextSublimateLevel(oHeroInfo.m_wSublimateLevel);
         return GetSublimateNeededHeroLevel(wNewSublimate);
      }


      /// <summary>
      /// 进阶需要的元宝
      /// </summary>
      /// <param name="wSublimateLevel"></param>
      /// <returns></returns>
      public uint GetSublimateNeededYuanbao(ushort wSublimateLevel)
      {
         uint dwNeededYuanbao = 0;
         // Linear search of config 1's nodes for an exact quality match. The first match wins, and
         // 0 is returned both when none matches and when the config is missing; only the missing
         // config is logged.
         SublimateCfg oSublimateCfg = m_poCore.TableMgr.SublimateTable.GetSublimateCfg(1);
         if (null == oSublimateCfg)
         {
            CLogProcessor.Instance().LOG_CRI("SublimateTable config error!");
            return dwNeededYuanbao;
         }

         foreach (SublimateLevelNode oNode in oSublimateCfg.m_oNodes)
         {
            if ((ushort)oNode.m_eQuality != wSublimateLevel)
            {
               continue;
            }
            dwNeededYuanbao = oNode.m_dwYuanbao;
            break;
         }

         return dwNeededYuanbao;
      }

      /// <summary>
      /// 获取主角该进阶需要的等级
      /// </summary>
      /// <param name="wSublimateLevel"></param>
      /// <returns></returns>
      public ushort GetSublimateNeededHeroLevel(ushort wSublimateLevel)
      {
         ushort wNeededHeroLevel = 0;
         // Same search as GetSublimateNeededYuanbao, reading m_wHeroLevel instead.
         SublimateCfg oSublimateCfg = m_poCore.TableMgr.SublimateTable.GetSublimateCfg(1);
         if (null == oSublimateCfg)
         {
            CLogProcessor.Instance().LOG_CRI("SublimateTable config error!");
            return wNeededHeroLevel;
         }

         foreach (SublimateLevelNode oNode in oSublimateCfg.m_oNodes)
         {
            if ((ushort)oNode.m_eQuality != wSublimateLevel)
            {
               continue;
            }
            wNeededHeroLevel = oNode.m_wHeroLevel;
            break;
         }

         return wNeededHeroLevel;
      }

      /// <summary>
      /// 武将成功进阶，更新本地数据
      /// </summary>
      /// <param name="dwRoleID"></param>
      /// <param name="newSublimateLevel"></param>
      public void OnSublimateSuccess(uint dwRoleID, ushort newSublimateLevel)
      {
         HeroInfo poHeroInfo = m_poAccount.GetSingleHero(dwRoleID);
         if (null == poHeroInfo)
         {
            return;
         }

         // Overwrites the cached level only; an unknown role ID is ignored.
         poHeroInfo.m_wSublimateLevel = newSublimateLevel;
      }

      /// <summary>
      /// 获取功夫按强化值计算出的实际品质
      /// </summary>
      /// <param name="heroInfo"></param>
      /// <param name="eKungfuPos"></param>
      /// <returns></returns>
      public EQuality GetRealEnchantLevel(HeroInfo heroInfo, EKungfuPos eKungfuPos)
      {
         // Returns QUALITY_NONE for an invalid position or missing EnchantInfo, and QUALITY_WHITE
         // when the position has no stored value or a value of 0.
         EQuality eLevel = EQuality.QUALITY_NONE;
         if (eKungfuPos <= EKungfuPos.KUNGFU_POS_NONE || eKungfuPos >= EKungfuPos.KUNGFU_POS_END)
         {
            return eLevel;
         }

         EnchantInfo pEnchantInfo = GetEnchantInfo(heroInfo, eKungfuPos);
         if (null == pEnchantInfo)
         {
            return eLevel;
         }

         uint dwEnchantValue = 0;
         if (!heroInfo.m_oEnchantInfo.ContainsKey(eKungfuPos))
         {
            return EQuality.QUALITY_WHITE;
         }
         dwEnchantValue = heroInfo.m_oEnchantInfo[eKungfuPos];
         if (0 == dwEnchantValue)
         {
            return EQuality.QUALITY_WHITE;
         }

         // Quality tiers are paid in order from QUALITY_WHITE, each subtracting its
         // m_dwNeededEnchantValue from what remains. eLevel ends at the first tier not paid for,
         // and tiers absent from the dictionary are skipped without changing eLevel. Example: with
         // value 25, WHITE needing 10 and the next tier 20, WHITE is paid leaving 15 and eLevel
         // becomes WHITE+1; 15 < 20 then stops at that next tier.
         uint dwTotal = dwEnchantValue;
         for (int iLevel = (int)EQuality.QUALITY_WHITE; iLevel < (int)EQuality.QUALITY_END; ++iLevel)
         {
            // Reaching QUALITY_58 stops the walk there without paying for it, so the walk never
            // reports above QUALITY_58.
            if (iLevel == (int)EQuality.QUALITY_58)
            {
               eLevel = (EQuality)iLevel;
               break;
            }
            if (pEnchantInfo.m_oEnchantDetailsInfoDic.ContainsKey((EQuality)iLevel))
            {
               uint dwNeededEnchantValue = pEnchantInfo.m_oEnchantDetailsInfoDic[(EQuality)iLevel].m_dwNeededEnchantValue;
               if (dwEnchantValue >= dwNeededEnchantValue)
               {
                  eLevel = (EQuality)(iLevel + 1);
                  dwEnchantValue = dwEnchantValue - dwNeededEnchantValue;
               }
               else
               {
                  eLevel = (EQuality)iLevel;
                  break;
               }
            }
         }

         // The unchanged total is compared with m_dwTotalNeededPurifyValue; reaching it forces
         // QUALITY_58 whatever the walk gave.
         if (dwTotal >= pEnchantInfo.m_dwTotalNeededPurifyValue)
         {
            eLevel = EQuality.QUALITY_58;
         }

         return eLevel;
      }

      /// <summary>
      /// Builds a new HeroInfo from the EMT_ENCHOU TianTi hero config. Levels, suit, kungfu level,
      /// meridian air, skill level, equip quality and enchant value come from the config; template
      /// ID, star level, awake flag, clothes, weapon, fashion and wardrobe come from oldHeroInfo;
      /// m_dwWeaponID is set to 0. Each missing config returns the object filled so far, and with
      /// no TianTi config the result is a blank HeroInfo.
      /// </summary>
      public HeroInfo CreateMaxHeroInfo(HeroInfo oldHeroInfo)
      {
         HeroInfo oNewHeroInfo = new HeroInfo();

         TianTiHeroAttrCfg oCfg = m_poCore.TableMgr.TianTiHeroAttrTable.GetTianTiHeroAttrCfg(EMapType.EMT_ENCHOU);

         if (null == oCfg)
         {
            return oNewHeroInfo;
         }

         oNewHeroInfo.m_dwTemplateID = oldHeroInfo.m_dwTemplateID;
         oNewHeroInfo.m_wLevel = oCfg.m_wHeroLevel;
         oNewHeroInfo.m_wStarLevel = oldHeroInfo.m_wStarLevel;
         oNewHeroInfo.m_wSublimateLevel = oCfg.m_wSublimateLevel;
         oNewHeroInfo.m_wSuitID = oCfg.m_wSuitID;
         oNewHeroInfo.m_wKungfuLevel = oCfg.m_wKungfuLevel;
         oNewHeroInfo.m_nMeridianAir = oCfg.m_nMeridianAir;
         oNewHeroInfo.m_bIsAwake = oldHeroInfo.m_bIsAwake;
         oNewHeroInfo.m_wClothesID = oldHeroInfo.m_wClothesID;
         oNewHeroInfo.m_dwWeaponID = 0;
         oNewHeroInfo.m_oWeapon = oldHeroInfo.m_oWeapon;
         oNewHeroInfo.m_dwFashionID = oldHeroInfo.m_dwFashionID;
         oNewHeroInfo.m_oWardrobe = oldHeroInfo.m_oWardrobe;

         SkillUnlockCfg oSkillUnlockCfg = m_poCore.TableMgr.SkillUnlockTable.GetSkillUnlockCfg(oldHeroInfo.m_dwTemplateID);
         if(null == oSkillUnlockCfg)
         {
            return oNewHeroInfo;
         }

         // Every unlock entry can add up to three skills, one per nonzero group ID, all at the
         // config skill level; the group IDs are narrowed from uint to ushort.
         foreach(KeyValuePair<ushort,SkillUnlockData> oCurrent in oSkillUnlockCfg.m_oSkillUnlockMap)
         {
            if(oCurrent.Value.m_dwSkillGroupID1 > 0)
            {
               SkillInfo oInfo = new SkillInfo();
               oInfo.m_wSkillLevel = oCfg.m_wSkillLevel;
               oInfo.m_wSkillGroupID = (ushort)oCurrent.Value.m_dwSkillGroupID1;
               oNewHeroInfo.m_oSkillLevel.Add(oInfo);
            }

            if (oCurrent.Value.m_dwSkillGroupID2 > 0)
            {
               SkillInfo oInfo = new SkillInfo();
               oInfo.m_wSkillLevel = oCfg.m_wSkillLevel;
               oInfo.m_wSkillGroupID = (ushort)oCurrent.Value.m_dwSkillGroupID2;
               oNewHeroInfo.m_oSkillLevel.Add(oInfo);
            }

            if (oCurrent.Value.m_dwSkillGroupID3 > 0)
            {
               SkillInfo oInfo = new SkillInfo();
               oInfo.m_wSkillLevel = oCfg.m_wSkillLevel;
               oInfo.m_wSkillGroupID = (ushort)oCurrent.Value.m_dwSkillGroupID3;
               oNewHeroInfo.m_oSkillLevel.Add(oInfo);
            }
         }

         HeroAwakeCfg oHeroAwakeCfg = m_poCore.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(oldHeroInfo.m_dwTemplateID);
         // An awakened hero with an awake config also gets its active and passive skills at the
         // same level.
         if (null != oHeroAwakeCfg && true == oldHeroInfo.m_bIsAwake)
         {
            SkillInfo oInfoAct = new SkillInfo();
            oInfoAct.m_wSkillLevel = oCfg.m_wSkillLevel;
            oInfoAct.m_wSkillGroupID = oHeroAwakeCfg.m_wActiveSkill;
            oNewHeroInfo.m_oSkillLevel.Add(oInfoAct);

            SkillInfo oInfoPassive = new SkillInfo();
            oInfoPassive.m_wSkillLevel = oCfg.m_wSkillLevel;
            oInfoPassive.m_wSkillGroupID = oHeroAwakeCfg.m_wPassiveSkill;
            oNewHeroInfo.m_oSkillLevel.Add(oInfoPassive);
         }

         // One equip per part from WEAPON up to END, its ID chosen by GetHeroPartEquipID for the
         // config equip quality.
         for (int i = (int)EEquipPart.EQUIP_PART_WEAPON; i < (int)EEquipPart.EQUIP_PART_END; i++)
         {
            EquipData poEquipData = new EquipData();
            poEquipData.m_dwEquipID = GetHeroPartEquipID(oldHeroInfo.m_dwTemplateID, oCfg.m_eEquipQuality, (EEquipPart)i);
            poEquipData.m_wEquipLevel = oCfg.m_wEquipLevel;
            oNewHeroInfo.m_oEquipInfo.Add((EEquipPart)i, poEquipData);
         }

         // Positions 1 to 6 all get the config enchant value, whether or not an entry already
         // exists.
         for(ushort i = 1; i <= 6; ++i)
         {
            if(oNewHeroInfo.m_oEnchantInfo.ContainsKey((EKungfuPos)i))
            {
               oNewHeroInfo.m_oEnchantInfo[(EKungfuPos)i] = oCfg.m_dwEnchantValue;
            }
            else
            {
               oNewHeroInfo.m_oEnchantInfo.Add((EKungfuPos)i, oCfg.m_dwEnchantValue);
            }
         }

         RoleTableCfg oRoleTableCfg = m_poCore.TableMgr.RoleTable.GetRoleTableCfg(oldHeroInfo.m_dwTemplateID);
         if(null == oRoleTableCfg)
         {
            return oNewHeroInfo;
         }

         KungfuGrowCfg oKungfuGrowCfg = m_poCore.TableMgr.KungfuGrowTable.GetKungfuGrowCfg(oRoleTableCfg.m_wKungfuNumber);
         if(null == oKungfuGrowCfg)
         {
            return oNewHeroInfo;
         }

         // The kungfu ID list is picked by the new hero's kungfu level; with no list for that
         // level the hero gets no kungfu entries.
         if(!oKungfuGrowCfg.m_oKungfuIDMap.ContainsKey((EQuality)oNewHeroInfo.m_wKungfuLevel))
         {
            return oNewHeroInfo;
         }

         List<uint> oKungfuIDList = oKungfuGrowCfg.m_oKungfuIDMap[(EQuality)oNewHeroInfo.m_wKungfuLevel];

         // List index i goes to kungfu position i+1. The first ID without a KungfuCfg stops the
         // loop and returns, keeping the entries already added.
         for(int i = 0 ; i < oKungfuIDList.Count ; i++)
         {
            KungfuCfg oCurrent = m_poCore.TableMgr.KungfuTable.GetKungfuCfg(oKungfuIDList[i]);
            if(null == oCurrent)
            {
               return oNewHeroInfo;
            }
            oNewHeroInfo.m_oKungfuInfo.Add((EKungfuPos)(i+1), oKungfuIDList[i]);
         }

         return oNewHeroInfo;
      }
   }
}
