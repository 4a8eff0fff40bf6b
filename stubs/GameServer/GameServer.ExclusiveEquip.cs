// Part of the game-server stand-in: an awake hero's exclusive equipment reroll, answered from the held hero and the
// shipped tables (exclusiveequip.txt's row of the role's ExclusiveEquipAttrNumber, exclusiveequipattr.txt's caps):
//   PtcC2GReq_ExclusiveEquipUpgrade   the hero's pending change drawn anew: once, ten times or (EUT_ALL) as many times
//                          as the account pays for, each draw paid at the row's Cost of the request's cost type (item,
//                          gold, yuan bao) and taking, for each attribute the row lists, one of its entries by Weight and
//                          a value from Offset1 to Offset2; the draws add up, kept so that the attribute stays from 0 to
//                          its MaxAttr cap of the equipment's level. Refused for a hero not awake (ECRC_HERO_NOT_AWAKE),
//                          with no row or cost type (ECRC_TABLE_ERROR), with every attribute at its cap
//                          (ECRC_AWAKE_EQUIP_VALUE_MAX) or unpaid
//   PtcC2GReq_ExclusiveEquipChange    the pending change added to the equipment's attributes and cleared
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private void AnswerExclusiveEquip(uint dwTcpLinkID, AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            HeroInfo oHero;
            switch (oAnswer)
            {
                case GameCore.PtcG2CAck_ExclusiveEquipUpgrade oAck:
                    oAck.m_eErrCode = !oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oAck.m_dwHeroID, out oHero) ? ECliRetCode.ECRC_HERO_NOT_EXIST
                        : !oHero.m_bIsAwake ? ECliRetCode.ECRC_HERO_NOT_AWAKE : RerollExclusiveEquip(dwTcpLinkID, oAccount, oHero, (PtcC2GReq_ExclusiveEquipUpgrade)oRequest);
                    if (oAck.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oAck.m_oExclusiveEquipAttrChange = new SortedDictionary<EAttribute, int>(oHero.m_oExclusiveEquipAttrChange);
                    }
                    break;
                case GameCore.PtcG2CAck_ExclusiveEquipChange oAck:
                    if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oAck.m_dwHeroID, out oHero))
                    {
                        oAck.m_eErrCode = ECliRetCode.ECRC_HERO_NOT_EXIST;
                        break;
                    }
                    foreach (KeyValuePair<EAttribute, int> kv in oHero.m_oExclusiveEquipAttrChange)
                    {
                        oHero.m_oExclusiveEquipAttr[kv.Key] = (oHero.m_oExclusiveEquipAttr.TryGetValue(kv.Key, out int nHeld) ? nHeld : 0) + kv.Value;
                    }
                    oHero.m_oExclusiveEquipAttrChange.Clear();
                    oAck.m_oExclusiveEquipAttr = new SortedDictionary<EAttribute, int>(oHero.m_oExclusiveEquipAttr);
                    break;
            }
        }

        private ECliRetCode RerollExclusiveEquip(uint dwTcpLinkID, AccountInfo oAccount, HeroInfo oHero, PtcC2GReq_ExclusiveEquipUpgrade oReq)
        {
            RoleTableCfg oRole = m_oTableMgr.RoleTable.GetRoleTableCfg(oHero.m_dwTemplateID);
            ExclusiveEquipCfg oCfg = m_oTableMgr.ExclusiveEquipTable.GetExclusiveEquipCfg(oRole.m_wExclusiveEquipAttrNumber);
            ExclusiveEquipAttrCfg oLevels = m_oTableMgr.ExclusiveEquipAttrTable.GetExclusiveEquipAttrCfg(oRole.m_wExclusiveEquipNumber);
            ExclusiveEquipCost oCost = null;
            ExclusiveEquipData oLevel = null;
            if (oCfg == null || oLevels == null || !oCfg.m_oCost.TryGetValue(oReq.m_wCostType, out oCost) || !oLevels.m_oEquipData.TryGetValue(oHero.m_wExclusiveEquipLevel, out oLevel))
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }
            var oAttrs = new[] { (EAttribute.ATTR_ADDITIONAL_MAX_HP, oCfg.m_oAttrMaxHP, oLevel.m_nMaxAttrMaxHP),
                (EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, oCfg.m_oAttrPhysicsAttack, oLevel.m_nMaxAttrPhysicsAttack),
                (EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, oCfg.m_oAttrMagicalAttack, oLevel.m_nMaxAttrMagicalAttack),
                (EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, oCfg.m_oAttrPhysicsDefence, oLevel.m_nMaxAttrPhysicsDefence),
                (EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, oCfg.m_oAttrMagicalDefence, oLevel.m_nMaxAttrMagicalDefence) }.Where(a => a.Item2.Count > 0).ToList();
            Func<EAttribute, int> fHeld = e => oHero.m_oExclusiveEquipAttr.TryGetValue(e, out int n) ? n : 0;
            if (oAttrs.All(a => fHeld(a.Item1) >= a.Item3))
            {
                return ECliRetCode.ECRC_AWAKE_EQUIP_VALUE_MAX;
            }
            // The draws' count; EUT_ALL's is as many as the gold, yuan bao and items held pay for.
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            ItemDBData oItem = null;
            oAccount.m_oAccountMainData.m_oItemBag.m_oItemTypes.Values.FirstOrDefault(t => t.m_oItems.TryGetValue(oCost.m_dwItemID, out oItem));
            ulong qwTimes = oReq.m_eUpgradeType == EUpgradeType.EUT_ONCE ? 1 : oReq.m_eUpgradeType == EUpgradeType.EUT_TEN ? 10
                : Math.Max(1, new[] { (oSummary.m_qwGold, (ulong)oCost.m_nGold), (YuanBaoHeld(oAccount), oCost.m_dwYuanbao),
                    (oItem == null ? 0ul : oItem.m_dwItemNum, oCost.m_wItemCount) }.Where(p => p.Item2 > 0).Select(p => p.Item1 / p.Item2).DefaultIfEmpty(1ul).Min());
            if (oSummary.m_qwGold < (ulong)oCost.m_nGold * qwTimes)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            if (YuanBaoHeld(oAccount) < oCost.m_dwYuanbao * qwTimes)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_YUANBAO;
            }
            if (oCost.m_dwItemID != 0 && oCost.m_wItemCount > 0
                && !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oCost.m_dwItemID, (uint)(oCost.m_wItemCount * qwTimes) } }, false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            PayGold(dwTcpLinkID, oAccount, (ulong)oCost.m_nGold * qwTimes);
            if (oCost.m_dwYuanbao > 0)
            {
                PayYuanBao(dwTcpLinkID, oAccount, oCost.m_dwYuanbao * qwTimes);
            }
            oHero.m_oExclusiveEquipAttrChange.Clear();
            foreach (var oAttr in oAttrs)
            {
                long nChange = 0;
                for (ulong i = 0; i < qwTimes; i++)
                {
                    long nPick = Random.Shared.NextInt64(Math.Max(1, oAttr.Item2.Values.Sum(c => c.m_dwWeight)));
                    AttrChange oDraw = oAttr.Item2.Values.SkipWhile(c => (nPick -= c.m_dwWeight) >= 0).FirstOrDefault() ?? oAttr.Item2.Values.Last();
                    nChange += Random.Shared.Next(Math.Min(oDraw.m_nOffset1, oDraw.m_nOffset2), Math.Max(oDraw.m_nOffset1, oDraw.m_nOffset2) + 1);
                }
                int nHeld = fHeld(oAttr.Item1);
                oHero.m_oExclusiveEquipAttrChange[oAttr.Item1] = (int)Math.Max(-nHeld, Math.Min(nChange, oAttr.Item3 - nHeld));
            }
            return ECliRetCode.ECRC_SUCCESS;
        }
    }
}
