// Part of the game-server stand-in: the hero inherit (传功), answered from the account's held heroes and the shipped
// tables:
//   PtcC2GReq_HeroInherit  the master's part of the inherit type goes to the apprentice, which hands its own to the
//                          master (the two exchange it): BASIC ("基本属性") what HeroDevelop.GetInheritCost prices, the
//                          level (and experience), kungfu level (and learned kungfu), worn equipment, non-awake skill
//                          levels (in order), enchant and meridians; AWAKE ("觉醒属性") the awake flag, exclusive
//                          equipment (its level and rerolled attributes) and kungfu levels and awake skill levels; ALL both. BASIC is paid with one of
//                          global.txt's InheritItemID (m_bUseItem) or in gold at GetInheritCost's sum for the master,
//                          AWAKE in gold at global.txt's InheritAwakedHeroCost. Refused: a hero not held
//                          (ECRC_NO_SUCH_HERO), the master as its own apprentice or an awake part of a master not awake
//                          (ECRC_INHERIT_NOT_ALLOW: Player.GetInheritHeroInfoList leaves the hero out, GetAwakeHeroInfoList
//                          lists only awake ones), unpaid (ECRC_NOT_ENOUGH_GOLD, ECRC_ITEM_NOT_ENOUGH_ITEM). The ack
//                          carries only the code; both heroes are sent back in PtcG2CNtf_UpdateHeroList.
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private void AnswerInherit(uint dwTcpLinkID, AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            GameCore.PtcG2CAck_HeroInherit oAck = oAnswer as GameCore.PtcG2CAck_HeroInherit;
            PtcC2GReq_HeroInherit oReq = oRequest as PtcC2GReq_HeroInherit;
            HeroInfo oMaster = null;
            HeroInfo oApprentice = null;
            if (oAck == null || oReq == null)
            {
                return;
            }
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oReq.m_dwMasterID, out oMaster) || !oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oReq.m_dwApprenticeID, out oApprentice))
            {
                oAck.m_eErrCode = ECliRetCode.ECRC_NO_SUCH_HERO;
                return;
            }
            bool bBasic = oReq.m_eInheritType != EHeroInheritType.AWAKE;
            bool bAwake = oReq.m_eInheritType != EHeroInheritType.BASIC;
            GlobalCfg oGlobal = m_oTableMgr.GlobalTable.GetGlobalCfg(1);
            ulong qwGold = (bBasic && !oReq.m_bUseItem ? InheritCost(oMaster) : 0) + (bAwake ? oGlobal.m_dwInheritAwakedHeroCost : 0);
            oAck.m_eErrCode = oMaster == oApprentice || (bAwake && !oMaster.m_bIsAwake) ? ECliRetCode.ECRC_INHERIT_NOT_ALLOW
                : oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < qwGold ? ECliRetCode.ECRC_NOT_ENOUGH_GOLD
                : bBasic && oReq.m_bUseItem && !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oGlobal.m_dwInheritItemID, 1 } }, false) ? ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM
                : PayGold(dwTcpLinkID, oAccount, qwGold);
            if (oAck.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }
            if (bBasic)
            {
                (oMaster.m_wLevel, oApprentice.m_wLevel, oMaster.m_dwHeroExp, oApprentice.m_dwHeroExp) = (oApprentice.m_wLevel, oMaster.m_wLevel, oApprentice.m_dwHeroExp, oMaster.m_dwHeroExp);
                (oMaster.m_wKungfuLevel, oApprentice.m_wKungfuLevel, oMaster.m_oKungfuInfo, oApprentice.m_oKungfuInfo) = (oApprentice.m_wKungfuLevel, oMaster.m_wKungfuLevel, oApprentice.m_oKungfuInfo, oMaster.m_oKungfuInfo);
                (oMaster.m_oEquipInfo, oApprentice.m_oEquipInfo, oMaster.m_oEnchantInfo, oApprentice.m_oEnchantInfo) = (oApprentice.m_oEquipInfo, oMaster.m_oEquipInfo, oApprentice.m_oEnchantInfo, oMaster.m_oEnchantInfo);
                (oMaster.m_nMeridianAir, oApprentice.m_nMeridianAir, oMaster.m_oMeridianInfo, oApprentice.m_oMeridianInfo) = (oApprentice.m_nMeridianAir, oMaster.m_nMeridianAir, oApprentice.m_oMeridianInfo, oMaster.m_oMeridianInfo);
            }
            if (bAwake)
            {
                (oMaster.m_bIsAwake, oApprentice.m_bIsAwake) = (oApprentice.m_bIsAwake, oMaster.m_bIsAwake);
                (oMaster.m_wExclusiveEquipLevel, oApprentice.m_wExclusiveEquipLevel, oMaster.m_wExclusiveKungfuLevel, oApprentice.m_wExclusiveKungfuLevel)
                    = (oApprentice.m_wExclusiveEquipLevel, oMaster.m_wExclusiveEquipLevel, oApprentice.m_wExclusiveKungfuLevel, oMaster.m_wExclusiveKungfuLevel);
                (oMaster.m_oExclusiveEquipAttr, oApprentice.m_oExclusiveEquipAttr, oMaster.m_oExclusiveEquipAttrChange, oApprentice.m_oExclusiveEquipAttrChange)
                    = (oApprentice.m_oExclusiveEquipAttr, oMaster.m_oExclusiveEquipAttr, oApprentice.m_oExclusiveEquipAttrChange, oMaster.m_oExclusiveEquipAttrChange);
            }
            // The part's skills in order: GetInheritCost prices the non-awake ones as the basic part.
            List<SkillInfo> oFrom = oMaster.m_oSkillLevel.Where(s => s.m_bAwakeSkill ? bAwake : bBasic).ToList();
            List<SkillInfo> oTo = oApprentice.m_oSkillLevel.Where(s => s.m_bAwakeSkill ? bAwake : bBasic).ToList();
            for (int i = 0; i < Math.Min(oFrom.Count, oTo.Count); i++)
            {
                (oFrom[i].m_wSkillLevel, oTo[i].m_wSkillLevel) = (oTo[i].m_wSkillLevel, oFrom[i].m_wSkillLevel);
            }
            PtcG2CNtf_UpdateHeroList oUpdate = new PtcG2CNtf_UpdateHeroList();
            oUpdate.m_oHeroList[oMaster.m_dwTemplateID] = (HeroInfo)oMaster.Clone();
            oUpdate.m_oHeroList[oApprentice.m_dwTemplateID] = (HeroInfo)oApprentice.Clone();
            m_pNetServerProcessor.Send(dwTcpLinkID, oUpdate, 0, true);
        }

        // HeroDevelop.GetInheritCost: inheritlevel.txt's costs of the hero's level, equipment levels and non-awake skill
        // levels, inheritquality.txt's of its kungfu level, equipment qualities, enchant tiers and meridian level, at most
        // global.txt's InheritHeroMaxCost (0: no cap).
        private ulong InheritCost(HeroInfo oHero)
        {
            Func<ushort, InheritLevelConf> fLevel = m_oTableMgr.InheritLevelTable.GetInheritLevelConf;
            Func<ushort, InheritQualityConf> fQuality = m_oTableMgr.InheritQualityTable.GetInheritQualityConf;
            ulong qwCost = fLevel(oHero.m_wLevel).m_dwHeroCost + fQuality(oHero.m_wKungfuLevel).m_dwKungfuCost + fQuality(MeridianLevel(oHero)).m_dwMeridianCost
                + (ulong)oHero.m_oEquipInfo.Values.Sum(e => (long)fLevel(e.m_wEquipLevel).m_dwEquipCost + fQuality((ushort)m_oTableMgr.EquipTable.GetEquipCfg(e.m_dwEquipID).m_eEquipQuality).m_dwEquipCost)
                + (ulong)oHero.m_oSkillLevel.Where(s => !s.m_bAwakeSkill).Sum(s => fLevel(s.m_wSkillLevel).m_dwSkillCost)
                + (ulong)oHero.m_oEnchantInfo.Keys.Sum(p => fQuality(EnchantTier(oHero, p)).m_dwEnchantCost);
            uint dwMax = m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwInheritHeroMaxCost;
            return dwMax > 0 ? Math.Min(qwCost, dwMax) : qwCost;
        }

        // HeroDevelop._CalcEnchantLevel: the slot's value, held to the tiers (Enchant.txt's rows of the role's
        // EnchantSuitNumber and the slot) up to the next sublimate level and the hero's level, in whole tiers from white.
        private ushort EnchantTier(HeroInfo oHero, EKungfuPos ePos)
        {
            PurifyCfg oCfg = m_oTableMgr.PurifyTable.GetPurifyCfg(m_oTableMgr.RoleTable.GetRoleTableCfg(oHero.m_dwTemplateID).m_wEnchantSuitNumber);
            Dictionary<EQuality, PurifyStructCfg> oTiers = oCfg == null ? null : oCfg.m_oPurifyVector.Where(r => r.m_eKungfuPos == ePos).ToDictionary(r => r.m_eQuality);
            if (oTiers == null || oTiers.Count == 0 || oHero.m_oEnchantInfo[ePos] == 0)
            {
                return (ushort)(oTiers == null || oTiers.Count == 0 ? EQuality.QUALITY_NONE : EQuality.QUALITY_WHITE);
            }
            SublimateLevelNode oNext = m_oTableMgr.SublimateTable.GetSublimateCfg(1).m_oNodes.Find(n => (ushort)n.m_eQuality > oHero.m_wSublimateLevel);
            int nNext = oNext == null ? 59 : (int)oNext.m_eQuality;
            uint dwCap = 0;
            for (int i = (int)EQuality.QUALITY_WHITE; i <= (int)EQuality.QUALITY_58 && i <= nNext && oTiers[(EQuality)i].m_wHeroLevel <= oHero.m_wLevel; i++)
            {
                dwCap += oTiers[(EQuality)i].m_dwNeededPurifyValue;
            }
            uint dwHeld = Math.Min(oHero.m_oEnchantInfo[ePos], dwCap);
            uint dwLeft = dwHeld;
            int nTier = (int)EQuality.QUALITY_WHITE;
            for (; nTier < (int)EQuality.QUALITY_58 && dwLeft >= oTiers[(EQuality)nTier].m_dwNeededPurifyValue; nTier++)
            {
                dwLeft -= oTiers[(EQuality)nTier].m_dwNeededPurifyValue;
            }
            nTier -= dwCap > 0 && dwCap == dwHeld ? 1 : 0;
            return (ushort)(dwHeld >= oTiers.Values.Sum(r => r.m_dwNeededPurifyValue) ? (int)EQuality.QUALITY_58 : nTier);
        }

        // HeroDevelop.GetMeridianLevelByHeroInfo: one past the meridians (Meridian.txt's rows of the role's MeridianNumber
        // by MeridianIndex) the hero's level opens and its air fills in order, at most their count.
        private ushort MeridianLevel(HeroInfo oHero)
        {
            MeridianCfg oCfg = m_oTableMgr.MeridianTable.GetMeridianCfg(m_oTableMgr.RoleTable.GetRoleTableCfg(oHero.m_dwTemplateID).m_dwMeridianNumber);
            List<IGrouping<uint, MeridianStructCfgNode>> oMeridians = oCfg == null ? new List<IGrouping<uint, MeridianStructCfgNode>>() : oCfg.m_oMeridiansVector.GroupBy(n => n.m_dwMeridianIndex).OrderBy(g => g.Key).ToList();
            int nAir = oHero.m_nMeridianAir;
            int nLevel = 1;
            foreach (IGrouping<uint, MeridianStructCfgNode> oMeridian in oMeridians.TakeWhile(m => oHero.m_wLevel >= m.First().m_wHeroLevel && nAir >= m.Sum(AcupointAir)))
            {
                nAir -= oMeridian.Sum(AcupointAir);
                nLevel++;
            }
            return (ushort)Math.Min(nLevel, oMeridians.Count);
        }
    }
}
