// Part of the game-server stand-in: the rest of hero development, answered from the account's held heroes and items
// and the shipped tables, each changed hero sent back in PtcG2CNtf_UpdateHeroList (a called one in
// PtcG2CNtf_UpdateHero):
//   RpcC2GReq_SkillLevelup        the hero's skill up a level, not past the hero's, for a skill point (the settings'
//                          skillpoints a new account holds) and SkillLevel.txt's CostMoney of its level
//   PtcC2GReq_BuySkillPoint       the skill points refilled to global.txt's MaxSkillPoint once all are spent
//                          (ECRC_SKILL_POINT_EXIST), vip.txt's BuySkillPointLimit a day, paid at common/systembuycost.txt's
//                          SkillPointCost of the buy
//   PtcC2GReq_LearnYokeSkill      the hero's yoke with another (YokeSkillSet.txt's row for the hero) up a level, paid
//                          with HeroEvolution.txt's YokeCostMoney of the level; answered with all the hero's yokes
//   PtcC2GReq_LevelupSuit  the hero's suit up to suit.txt's next row (ECRC_TABLE_ERROR past the rows)
//   PtcC2GReq_HeroCalling  a hero of the Role table, for the fragments (useitem.txt's EIUT_HERO_EVOLUTION item of the
//                          role) and gold HeroEvolution.txt's rows up to its star sum to, made at the role's level and
//                          star (ECRC_HERO_NOT_ENOUGH_SOUL, ECRC_NOT_ENOUGH_GOLD)
//   PtcC2GReq_ItemCompound an item made of its itemcompound.txt parts, taken from the bag, and its gold
//                          (ECRC_ITEM_NOT_ENOUGH_ITEM, ECRC_NOT_ENOUGH_GOLD, ECRC_TABLE_ERROR with no row)
//   PtcC2GReq_AwakeEquip, PtcC2GReq_AwakeKungfu   the hero's exclusive equipment or kungfu (heroawake.txt's) at level
//                          1, for its item's compound (itemcompound.txt's parts and gold)
//   PtcC2GReq_HeroAwake    a hero with both, at heroawake.txt's AwakeNeedLevel, awake
//   PtcC2GReq_ExclusiveEquipLevelup, PtcC2GReq_ExclusiveKungfuLevelup   an awake hero's exclusive equipment (kungfu) up
//                          a level, not past the hero's, paid at exclusiveequipattr.txt's (exclusivekungfu.txt's) row
//                          of the role's ExclusiveEquipNumber (ExclusiveKungfuNumber) (ECRC_TABLE_ERROR past its rows)
//   PtcC2GReq_ItemDecompose       each item taken from the bag for the items itemdecompose.txt breaks it into
//   PtcC2GReq_HeroDecompose       hero fragments taken from the bag for global.txt's HeroDecomposeItemID,
//                          herodecompose.txt's ItemCount a fragment
//   RpcC2GReq_FashionCompound     a fashion (item/Fashion.txt) into its hero's wardrobe, or a star up, for the gold and
//                          items of item/FashionCompound.txt's row of the star (ECRC_TABLE_ERROR past its rows)
//   PtcC2GReq_PutOnFashion, PtcC2GReq_TakeOffFashion   the fashion of the hero's wardrobe held worn or taken off (the
//                          client wears it at once and waits for no answer)
//   RpcC2GReq_CollateralsExChangeItem   meridian air (1100) for global.txt's CollateralsItemID, its
//                          CollateralsItemExchangeCount an item
//   RpcC2GReq_CollateralsUp       the hero's collaterals stage (collaterals.txt's rows of the role's CollateralsRoleID)
//                          fed its CollateralsCost of those items up to its total, then the next stage; answered with
//                          the hero's collaterals (ECRC_COLLATERALS_ITEM_NOT_ENOUGH, ECRC_COLLATERALS_CANNOT_UP)
//   RpcC2GReq_WeaponCompound      a weapon into the account's weapon store, or a star up, for item/WeaponCompound.txt's
//                          row of the star; a new one's godcast (level 1) told in PtcG2CNtf_UpdateGodcast after the reply
//   RpcC2GReq_WeaponLevelup       a stored weapon up a level, paid at item/WeaponLevel.txt's row of its level
//                          (ECRC_WEAPON_LEVEL_FULL past its rows)
//   RpcC2GReq_WeaponBreakThrough  a weapon at its breakthrough star on to item/WeaponBreakThrough.txt's next, paid at
//                          the row it waits at; its star can't go up while it waits (ECRC_WEAPON_STAR_NEED_BREAK_THROUGH)
//   PtcC2GReq_Godcast      a stored weapon's godcast (from level 1) up a level for item/godcastlevel.txt's gold and
//                          items of its level (the row keyed by the level, as the client reads it), told in
//                          PtcG2CNtf_UpdateGodcast (nothing past its rows or unpaid)
//   PtcC2GReq_EquipWeapon, PtcC2GReq_UnEquipWeapon, PtcC2GReq_HideWeapon, PtcC2GReq_ShowWeapon   a stored weapon held
//                          on the hero (off the one that held it), taken off, hidden or shown (the client changes its
//                          own at once and waits for no answer)
//   PtcC2GReq_BuyNeidan    the account's next neidan, paid at common/neidangenarate.txt's row, told in
//                          PtcG2CNtf_GiveNeidan (nothing past its rows or unpaid)
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // Called after the other answers are registered.
        private void RegisterHero(CServerProtocolCfgMgr oCfgMgr)
        {
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_PutOnFashion.PROTOCOL_TYPE, (id, p, r) => WearFashion(((PtcC2GReq_PutOnFashion)p).m_dwFashionID, true));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_TakeOffFashion.PROTOCOL_TYPE, (id, p, r) => WearFashion(((PtcC2GReq_TakeOffFashion)p).m_dwFashionID, false));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_BuyNeidan.PROTOCOL_TYPE, (id, p, r) => BuyNeidan());
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EquipWeapon.PROTOCOL_TYPE, (id, p, r) => WearWeapon(((PtcC2GReq_EquipWeapon)p).m_dwHeroID, ((PtcC2GReq_EquipWeapon)p).m_dwWeaponID));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_UnEquipWeapon.PROTOCOL_TYPE, (id, p, r) => WearWeapon(((PtcC2GReq_UnEquipWeapon)p).m_dwHeroID, 0));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_HideWeapon.PROTOCOL_TYPE, (id, p, r) => HideWeapon(((PtcC2GReq_HideWeapon)p).m_dwRoleID, true));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_ShowWeapon.PROTOCOL_TYPE, (id, p, r) => HideWeapon(((PtcC2GReq_ShowWeapon)p).m_dwRoleID, false));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_Godcast.PROTOCOL_TYPE, (id, p, r) => Godcast(((PtcC2GReq_Godcast)p).m_dwWeaponID));
        }

        // The RPC being answered (CEchoRpc.OnCall), where RPCs share their argument's type.
        public uint m_dwCurRpcID;

        // The hero's skill up a level, not past the hero's, for one of the account's skill points and SkillLevel.txt's
        // CostMoney of its level (the client's CanSkillLevelup); the points left told in PtcG2CNtf_UpdateSkillPoint.
        private bool SkillLevelup(uint dwTcpLinkID, AccountInfo oAccount, HeroInfo oHero, ushort wSkillGroupID, SkillLevelupReqRes oRes)
        {
            SkillInfo oSkill = oHero.m_oSkillLevel.Find(s => s.m_wSkillGroupID == wSkillGroupID);
            PlayerBasicInfo oBasic = oAccount.m_oAccountMainData.m_oPlayerBasicInfo;
            SkillLevelCfg oCost = oSkill == null ? null : m_oTableMgr.SkillLevelTable.GetSkillLevelCfg(oSkill.m_wSkillLevel);
            oRes.m_eErrCode = oSkill == null ? ECliRetCode.ECRC_SKILL_NOT_EXIST
                : oSkill.m_wSkillLevel >= oHero.m_wLevel ? ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH
                : oBasic.m_wSkillPoint == 0 ? ECliRetCode.ECRC_SKILL_POINT_NOT_ENOUGH
                : oCost == null ? ECliRetCode.ECRC_TABLE_ERROR : PayGold(dwTcpLinkID, oAccount, (ulong)oCost.m_nCostMoney);
            if (oRes.m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return false;
            }
            oRes.m_wSkillLevel = ++oSkill.m_wSkillLevel;
            oBasic.m_wSkillPoint--;
            SendSkillPoint(dwTcpLinkID, oBasic);
            return true;
        }

        // The skill points refilled to global.txt's MaxSkillPoint once all are spent, up to the VIP level's
        // BuySkillPointLimit a day, for common/systembuycost.txt's SkillPointCost of the buy (its last row past them).
        private ECliRetCode BuySkillPoint(uint dwTcpLinkID, AccountInfo oAccount, PtcG2CAck_BuySkillPoint oAck)
        {
            PlayerBasicInfo oBasic = oAccount.m_oAccountMainData.m_oPlayerBasicInfo;
            VipTableCfg oVip = m_oTableMgr.VipTable.GetVipTableCfg(oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel);
            SystemBuyCostCfg oCost = m_oTableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)(oBasic.m_wBuySkillPointTimes + 1)) ?? m_oTableMgr.SystemBuyCostTable.GetAllSystemBuyCostCfg().Values.LastOrDefault();
            oAck.m_wBuySkillPointTimes = oBasic.m_wBuySkillPointTimes;
            ECliRetCode eResult = oBasic.m_wSkillPoint > 0 ? ECliRetCode.ECRC_SKILL_POINT_EXIST
                : oVip == null || oBasic.m_wBuySkillPointTimes >= oVip.m_wBuySkillPointLimit ? ECliRetCode.ECRC_BUY_SKILL_POINT_TIMES_NOT_ENOUGH
                : oCost == null ? ECliRetCode.ECRC_TABLE_ERROR : PayYuanBao(dwTcpLinkID, oAccount, oCost.m_dwSkillPointCost);
            if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oAck.m_wBuySkillPointTimes = ++oBasic.m_wBuySkillPointTimes;
                oBasic.m_wSkillPoint = m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wMaxSkillPoint;
                SendSkillPoint(dwTcpLinkID, oBasic);
            }
            return eResult;
        }

        // The account's skill points told in PtcG2CNtf_UpdateSkillPoint.
        private void SendSkillPoint(uint dwTcpLinkID, PlayerBasicInfo oBasic)
        {
            m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateSkillPoint { m_wSkillPoint = oBasic.m_wSkillPoint, m_dwAddPointTime = oBasic.m_dwAddSkillPointTime,
                m_wBuySkillPointTimes = oBasic.m_wBuySkillPointTimes }, 0, true);
        }

        // A weapon of the account's store held on the hero (0: none), taken off the hero that held it, as WeaponMgr does.
        private void WearWeapon(uint dwHeroID, uint dwWeaponID)
        {
            AccountInfo oAccount;
            HeroInfo oHero;
            WeaponInfo oWeapon = null;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount) || !oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwHeroID, out oHero)
                || (dwWeaponID != 0 && !oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(dwWeaponID, out oWeapon)))
            {
                return;
            }
            foreach (HeroInfo oHolder in oAccount.m_oAccountSummary.m_oHeroList.Values.Where(h => h == oHero || (dwWeaponID != 0 && h.m_dwWeaponID == dwWeaponID)))
            {
                WeaponInfo oWorn;
                if (oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(oHolder.m_dwWeaponID, out oWorn))
                {
                    oWorn.m_dwEquippedHeroID = 0;
                }
                oHolder.m_dwWeaponID = 0;
            }
            if (oWeapon != null)
            {
                oWeapon.m_dwEquippedHeroID = dwHeroID;
                oHero.m_dwWeaponID = dwWeaponID;
                oHero.m_oWeapon = oWeapon;
            }
        }

        private void HideWeapon(uint dwHeroID, bool bHide)
        {
            AccountInfo oAccount;
            HeroInfo oHero;
            if (m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount) && oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwHeroID, out oHero))
            {
                oHero.m_bHideWeapon = bHide;
            }
        }

        // The account's next neidan, paid at common/neidangenarate.txt's row for it, told in PtcG2CNtf_GiveNeidan; nothing
        // past its rows or unpaid.
        private void BuyNeidan()
        {
            AccountInfo oAccount;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                return;
            }
            List<NeidanData> oStore = oAccount.m_oAccountSummary.m_oNeidanStore;
            NeidanGenarateCfg oCfg = m_oTableMgr.NeidanGenarateTable.GetNeidanGenarateCfg((uint)oStore.Count + 1);
            if (oCfg == null || oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oCfg.m_nGold
                || YuanBaoHeld(oAccount) < oCfg.m_dwYuanbao
                || (oCfg.m_oItems.Count > 0 && !ChangeItems(m_dwCurTcpLinkID, oAccount, new SortedDictionary<uint, uint>(oCfg.m_oItems.ToDictionary(i => i.m_dwItemID, i => (uint)i.m_wItemDelta)), false)))
            {
                return;
            }
            PayGold(m_dwCurTcpLinkID, oAccount, (ulong)oCfg.m_nGold);
            if (oCfg.m_dwYuanbao > 0)
            {
                PayYuanBao(m_dwCurTcpLinkID, oAccount, oCfg.m_dwYuanbao);
            }
            NeidanData oNeidan = new NeidanData { m_dwLevel = 1 };
            oStore.Add(oNeidan);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_GiveNeidan { m_dwNeidanID = (uint)oStore.Count, m_oNeidanData = (NeidanData)oNeidan.Clone() }, 0, true);
        }

        private void WearFashion(uint dwFashionID, bool bPutOn)
        {
            AccountInfo oAccount;
            HeroInfo oHero;
            FashionCfg oCfg = m_oTableMgr.FashionTable.GetFashionCfg(dwFashionID);
            if (m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount) && oCfg != null
                && oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oCfg.m_dwHeroID, out oHero) && oHero.m_oWardrobe.ContainsKey(dwFashionID))
            {
                oHero.m_dwFashionID = bPutOn ? dwFashionID : 0;
            }
        }

        // The hero RPCs of this part, answered in their result.
        private void AnswerHeroRpc(uint dwTcpLinkID, AccountInfo oAccount, CData roArg, CData roRes)
        {
            if (roArg is FashionIDArg oFashion)
            {
                ((FashionResultRes)roRes).m_eResult = CompoundFashion(dwTcpLinkID, oAccount, oFashion.m_dwFashionID);
            }
            else if (roArg is WeaponIDArg oWeapon && m_dwCurRpcID == RpcC2GReq_WeaponCompound.PROTOCOL_TYPE)
            {
                ((WeaponResultRes)roRes).m_eResult = CompoundWeapon(dwTcpLinkID, oAccount, oWeapon.m_dwWeaponID);
            }
            else if (roArg is WeaponIDArg oLevelup && m_dwCurRpcID == RpcC2GReq_WeaponLevelup.PROTOCOL_TYPE)
            {
                ((WeaponResultRes)roRes).m_eResult = LevelupWeapon(dwTcpLinkID, oAccount, oLevelup.m_dwWeaponID);
            }
            else if (roArg is WeaponIDArg oBreak && m_dwCurRpcID == RpcC2GReq_WeaponBreakThrough.PROTOCOL_TYPE)
            {
                ((WeaponResultRes)roRes).m_eResult = BreakThroughWeapon(dwTcpLinkID, oAccount, oBreak.m_dwWeaponID);
            }
            else if (roArg is CollateralsExChangeItemArg oExchange)
            {
                // Meridian air (item 1100), global.txt's CollateralsItemExchangeCount a collaterals item.
                GlobalCfg oGlobal = m_oTableMgr.GlobalTable.GetGlobalCfg(1);
                bool bPaid = oExchange.m_dwItemCount > 0 && ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { 1100, oGlobal.m_dwCollateralsItemExchangeCount * oExchange.m_dwItemCount } }, false);
                if (bPaid)
                {
                    ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oGlobal.m_dwCollateralsItemID, oExchange.m_dwItemCount } }, true);
                }
                ((CollateralsExChangeItemRes)roRes).m_eResult = bPaid ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_MERIDIAN_AIR_NOT_ENOUGH;
            }
            else if (roArg is CollateralsUpArg oUp)
            {
                CollateralsUpRes oUpRes = (CollateralsUpRes)roRes;
                oUpRes.m_eResult = CollateralsUp(dwTcpLinkID, oAccount, oUp.m_dwRoleID);
                HeroInfo oHero;
                if (oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oUp.m_dwRoleID, out oHero))
                {
                    oUpRes.m_oCollateralsInfo = (CollateralsInfo)oHero.m_oCollateralsInfo.Clone();
                }
            }
        }

        // The hero's collaterals stage (collaterals.txt's row of the role's CollateralsRoleID and the stage's index) takes
        // its CollateralsCost of global.txt's CollateralsItemID, up to its CollateralsTotalCost; the next stage follows a
        // full one.
        private ECliRetCode CollateralsUp(uint dwTcpLinkID, AccountInfo oAccount, uint dwRoleID)
        {
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwRoleID, out oHero))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            CollateralsInfo oInfo = oHero.m_oCollateralsInfo;
            CollateralsCfg oCfg = m_oTableMgr.CollateralsTable.GetCollateralsCfg(m_oTableMgr.RoleTable.GetRoleTableCfg(dwRoleID).m_dwCollateralsRoleID);
            oInfo.m_dwIndex = Math.Max(oInfo.m_dwIndex, 1);
            CollateralsDataCfg oStage;
            if (oCfg == null || !oCfg.m_oDataCfgMap.TryGetValue(oInfo.m_dwIndex, out oStage))
            {
                return ECliRetCode.ECRC_COLLATERALS_CONFIG_NOT_EXIST;
            }
            if (oInfo.m_dwCurrentCost >= oStage.m_dwTotalCost && oCfg.m_oDataCfgMap.TryGetValue(oInfo.m_dwIndex + 1, out oStage))
            {
                oInfo.m_dwIndex++;
                oInfo.m_dwCurrentCost = 0;
            }
            if (oHero.m_wLevel < oStage.m_dwHeroLevel)
            {
                return ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH;
            }
            if (oInfo.m_dwCurrentCost >= oStage.m_dwTotalCost)
            {
                return ECliRetCode.ECRC_COLLATERALS_CANNOT_UP;
            }
            if (!ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwCollateralsItemID, oStage.m_dwCost } }, false))
            {
                return ECliRetCode.ECRC_COLLATERALS_ITEM_NOT_ENOUGH;
            }
            oInfo.m_dwCurrentCost += oStage.m_dwCost;
            oInfo.m_dwTotalCost += oStage.m_dwCost;
            return ECliRetCode.ECRC_SUCCESS;
        }

        private ECliRetCode CompoundFashion(uint dwTcpLinkID, AccountInfo oAccount, uint dwFashionID)
        {
            FashionCfg oCfg = m_oTableMgr.FashionTable.GetFashionCfg(dwFashionID);
            HeroInfo oHero;
            if (oCfg == null || !oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oCfg.m_dwHeroID, out oHero))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            FashionInfo oHeld;
            oHero.m_oWardrobe.TryGetValue(dwFashionID, out oHeld);
            ECliRetCode eResult = PayStarCompound(dwTcpLinkID, oAccount, "Tables/item/FashionCompound.txt", dwFashionID, (ushort)(oHeld == null ? 1 : oHeld.m_wStarCount + 1));
            if (eResult == ECliRetCode.ECRC_SUCCESS && oHeld == null)
            {
                oHero.m_oWardrobe[dwFashionID] = new FashionInfo { m_dwID = dwFashionID, m_wStarCount = 1 };
            }
            else if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oHeld.m_wStarCount++;
            }
            return eResult;
        }

        // A weapon into the account's weapon store at level 1, or a star up, paid at item/WeaponCompound.txt's row; a new
        // one's godcast level 1 told in PtcG2CNtf_UpdateGodcast.
        private ECliRetCode CompoundWeapon(uint dwTcpLinkID, AccountInfo oAccount, uint dwWeaponID)
        {
            SortedDictionary<uint, WeaponInfo> oStore = oAccount.m_oAccountSummary.m_oWeaponStore;
            WeaponInfo oHeld;
            oStore.TryGetValue(dwWeaponID, out oHeld);
            if (oHeld != null && oHeld.m_wBreakThroughStar == oHeld.m_wStarCount)
            {
                return ECliRetCode.ECRC_WEAPON_STAR_NEED_BREAK_THROUGH;
            }
            ECliRetCode eResult = PayStarCompound(dwTcpLinkID, oAccount, "Tables/item/WeaponCompound.txt", dwWeaponID, (ushort)(oHeld == null ? 1 : oHeld.m_wStarCount + 1));
            if (eResult == ECliRetCode.ECRC_SUCCESS && oHeld == null)
            {
                oStore[dwWeaponID] = new WeaponInfo { m_dwID = dwWeaponID, m_wLevel = 1, m_wStarCount = 1, m_wBreakThroughStar = NextBreakThroughStar(dwWeaponID, 0),
                    m_oGodcastInfo = new GodcastInfo { m_dwLevel = 1 } };
                m_oAfterReply = new PtcG2CNtf_UpdateGodcast { m_dwWeaponID = dwWeaponID, m_oGodcastInfo = (GodcastInfo)oStore[dwWeaponID].m_oGodcastInfo.Clone() };
            }
            else if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oHeld.m_wStarCount++;
            }
            return eResult;
        }

        // A stored weapon up a level, paid at item/WeaponLevel.txt's row of its level (the client's CanLevelNotice).
        private ECliRetCode LevelupWeapon(uint dwTcpLinkID, AccountInfo oAccount, uint dwWeaponID)
        {
            WeaponInfo oWeapon;
            if (!oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(dwWeaponID, out oWeapon))
            {
                return ECliRetCode.ECRC_WEAPON_NO_WEAPON;
            }
            WeaponLevelCfg oCfg = m_oTableMgr.WeaponLevelTable.GetWeaponLevelCfg(oWeapon.m_wLevel);
            if (oCfg == null)
            {
                return ECliRetCode.ECRC_WEAPON_LEVEL_FULL;
            }
            if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oCfg.m_nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            if (oCfg.m_oCompoundItem.Count > 0 && !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint>(oCfg.m_oCompoundItem.ToDictionary(i => i.m_dwItemID, i => (uint)i.m_wItemDelta)), false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            PayGold(dwTcpLinkID, oAccount, (ulong)oCfg.m_nGold);
            oWeapon.m_wLevel++;
            return ECliRetCode.ECRC_SUCCESS;
        }

        // A weapon waiting at its breakthrough star (its star count) breaks through to item/WeaponBreakThrough.txt's next
        // star, paid at the row of the star it waits at (the client's CanBreakThroughNotice).
        private ECliRetCode BreakThroughWeapon(uint dwTcpLinkID, AccountInfo oAccount, uint dwWeaponID)
        {
            WeaponInfo oWeapon;
            if (!oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(dwWeaponID, out oWeapon))
            {
                return ECliRetCode.ECRC_WEAPON_NO_WEAPON;
            }
            ushort wNext = NextBreakThroughStar(dwWeaponID, oWeapon.m_wBreakThroughStar);
            if (oWeapon.m_wBreakThroughStar != oWeapon.m_wStarCount || wNext == 0)
            {
                return ECliRetCode.ECRC_WEAPON_STAR_FULL;
            }
            ECliRetCode eResult = PayStarCompound(dwTcpLinkID, oAccount, "Tables/item/WeaponBreakThrough.txt", dwWeaponID, oWeapon.m_wBreakThroughStar);
            if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oWeapon.m_wBreakThroughStar = wNext;
            }
            return eResult;
        }

        // item/godcastlevel.txt's cost of a godcast level, at the row the client reads (WeaponMgr.CanGodcastNotice: the
        // row keyed by the level), its items ("id,count|id,count") by id; null past its rows.
        private GodcastLevelCost GodcastCost(uint dwLevel, out SortedDictionary<uint, uint> oItems)
        {
            GodcastLevelCfg oCfg = m_oTableMgr.GodcastLevelTable.GetGodcastLevelCfg(dwLevel);
            GodcastLevelCost oCost;
            oItems = new SortedDictionary<uint, uint>();
            if (oCfg == null || !oCfg.m_oGodcastLevelCost.TryGetValue(dwLevel, out oCost))
            {
                return null;
            }
            foreach (string[] oPart in oCost.m_strItems.Split('|').Select(i => i.Split(',')).Where(i => i.Length == 2))
            {
                oItems[uint.Parse(oPart[0])] = uint.Parse(oPart[1]);
            }
            return oCost;
        }

        // A stored weapon's godcast up a level for the gold and items of its level's GodcastCost, told in
        // PtcG2CNtf_UpdateGodcast; nothing past its rows or unpaid.
        private void Godcast(uint dwWeaponID)
        {
            AccountInfo oAccount;
            WeaponInfo oWeapon;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount) || !oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(dwWeaponID, out oWeapon))
            {
                return;
            }
            SortedDictionary<uint, uint> oItems;
            GodcastLevelCost oCost = GodcastCost(oWeapon.m_oGodcastInfo.m_dwLevel, out oItems);
            if (oCost == null || oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < oCost.m_dwCostGold)
            {
                return;
            }
            if (oItems.Count > 0 && !ChangeItems(m_dwCurTcpLinkID, oAccount, oItems, false))
            {
                return;
            }
            PayGold(m_dwCurTcpLinkID, oAccount, oCost.m_dwCostGold);
            oWeapon.m_oGodcastInfo.m_dwLevel++;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateGodcast { m_dwWeaponID = dwWeaponID, m_oGodcastInfo = (GodcastInfo)oWeapon.m_oGodcastInfo.Clone() }, 0, true);
        }

        // The rows of a star compound table (ID, Star, Gold, CompoundItemID, CompoundItemDelta) of the id.
        private List<(ushort wStar, int nGold, uint dwItemID, ushort wItemDelta)> StarCompoundRows(string strTable, uint dwID)
        {
            TxtTabFile oFile = new TxtTabFile(false);
            oFile.LoadContent(new CTextFileReader().ReadFile(Program.DataFolder() + strTable));
            var oRows = new List<(ushort, int, uint, ushort)>();
            for (int i = 0; i < oFile.GetRowCount(); i++)
            {
                uint dwRowID, dwItemID;
                ushort wRowStar, wItemDelta;
                int nGold;
                oFile.GetValue(i, "ID", 0u, out dwRowID);
                oFile.GetValue(i, "Star", (ushort)0, out wRowStar);
                oFile.GetValue(i, "Gold", 0, out nGold);
                oFile.GetValue(i, "CompoundItemID", 0u, out dwItemID);
                oFile.GetValue(i, "CompoundItemDelta", (ushort)0, out wItemDelta);
                if (dwRowID == dwID)
                {
                    oRows.Add((wRowStar, nGold, dwItemID, wItemDelta));
                }
            }
            return oRows;
        }

        // The first star past the given one of item/WeaponBreakThrough.txt's rows of the weapon (0: none).
        private ushort NextBreakThroughStar(uint dwWeaponID, ushort wStar)
        {
            return StarCompoundRows("Tables/item/WeaponBreakThrough.txt", dwWeaponID).Select(r => r.wStar).Where(w => w > wStar).DefaultIfEmpty((ushort)0).Min();
        }

        // The gold and item of a star compound table's row for the star, taken; ECRC_TABLE_ERROR where the table has no
        // such row.
        private ECliRetCode PayStarCompound(uint dwTcpLinkID, AccountInfo oAccount, string strTable, uint dwID, ushort wStar)
        {
            foreach (var oRow in StarCompoundRows(strTable, dwID).Where(r => r.wStar == wStar).Take(1))
            {
                if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oRow.nGold)
                {
                    return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
                }
                if (oRow.dwItemID != 0 && !ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oRow.dwItemID, oRow.wItemDelta } }, false))
                {
                    return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
                }
                PayGold(dwTcpLinkID, oAccount, (ulong)oRow.nGold);
                return ECliRetCode.ECRC_SUCCESS;
            }
            return ECliRetCode.ECRC_TABLE_ERROR;
        }

        private void AnswerHero(uint dwTcpLinkID, AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            SortedDictionary<uint, HeroInfo> oHeroes = oAccount.m_oAccountSummary.m_oHeroList;
            HeroInfo oHero = null;
            switch (oAnswer)
            {
                case GameCore.PtcG2CAck_LearnYokeSkill oAck:
                    oAck.m_eErrCode = LearnYoke(dwTcpLinkID, oAccount, (PtcC2GReq_LearnYokeSkill)oRequest, out oHero);
                    oAck.m_oYokeSkill = oHero == null ? new SortedDictionary<uint, ushort>() : new SortedDictionary<uint, ushort>(oHero.m_oYokeSkill);
                    break;
                case PtcG2CAck_BuySkillPoint oAck:
                    oAck.m_eErrCode = BuySkillPoint(dwTcpLinkID, oAccount, oAck);
                    break;
                case GameCore.PtcG2CAck_LevelupSuit oAck:
                    if (!oHeroes.TryGetValue(oAck.m_dwHeroID, out oHero))
                    {
                        oAck.m_eErrCode = ECliRetCode.ECRC_HERO_NOT_EXIST;
                        break;
                    }
                    SuitCfg oSuit = m_oTableMgr.SuitTable.GetSuitCfg((ushort)(oHero.m_wSuitID + 1));
                    oAck.m_eErrCode = oSuit == null ? ECliRetCode.ECRC_TABLE_ERROR : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oAck.m_wSuitID = ++oHero.m_wSuitID;
                    }
                    else
                    {
                        oAck.m_wSuitID = oHero.m_wSuitID;
                        oHero = null;
                    }
                    break;
                case GameCore.PtcG2CAck_HeroCalling oAck:
                    oAck.m_eErrCode = CallHero(dwTcpLinkID, oAccount, oAck.m_dwRoleID, out oHero);
                    break;
                case PtcG2CAck_ItemCompound oAck:
                    oAck.m_eErrCode = Compound(dwTcpLinkID, oAccount, ((PtcC2GReq_ItemCompound)oRequest).m_dwItemID);
                    if (oAck.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { ((PtcC2GReq_ItemCompound)oRequest).m_dwItemID, 1 } }, true);
                    }
                    break;
                case PtcG2CAck_AwakeEquip oAck:
                    oAck.m_eErrCode = AwakeExclusive(dwTcpLinkID, oAccount, oAck.m_dwHeroID, true);
                    break;
                case PtcG2CAck_AwakeKungfu oAck:
                    oAck.m_eErrCode = AwakeExclusive(dwTcpLinkID, oAccount, oAck.m_dwHeroID, false);
                    break;
                case GameCore.PtcG2CAck_ExclusiveEquipLevelup oAck:
                    oAck.m_eErrCode = ExclusiveLevelup(dwTcpLinkID, oAccount, oAck.m_dwHeroID, true);
                    break;
                case GameCore.PtcG2CAck_ExclusiveKungfuLevelup oAck:
                    oAck.m_eErrCode = ExclusiveLevelup(dwTcpLinkID, oAccount, oAck.m_dwHeroID, false);
                    break;
                case GameCore.PtcG2CAck_HeroAwake oAck:
                    HeroAwakeCfg oAwake = m_oTableMgr.HeroAwakeTable.GetHeroAwakeCfg(oAck.m_dwHeroID);
                    oAck.m_eErrCode = !oHeroes.TryGetValue(oAck.m_dwHeroID, out oHero) || oHero.m_bIsAwake ? ECliRetCode.ECRC_HERO_NOT_EXIST
                        : oAwake == null ? ECliRetCode.ECRC_TABLE_ERROR
                        : oHero.m_wLevel < oAwake.m_wAwakeNeedLevel || oHero.m_wExclusiveEquipLevel == 0 || oHero.m_wExclusiveKungfuLevel == 0 ? ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH
                        : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
                    {
                        oHero.m_bIsAwake = true;
                    }
                    else
                    {
                        oHero = null;
                    }
                    break;
                case GameCore.PtcG2CAck_HeroDecompose oAck:
                    oAck.m_eErrCode = DecomposeFragments(dwTcpLinkID, oAccount, ((PtcC2GReq_HeroDecompose)oRequest).m_oHeroFragment);
                    break;
                case PtcG2CAck_ItemDecompose oAck:
                    oAck.m_eErrCode = Decompose(dwTcpLinkID, oAccount, ((PtcC2GReq_ItemDecompose)oRequest).m_oItems);
                    break;
            }
            // A called hero comes in PtcG2CNtf_UpdateHero, which makes its notice nodes; a held one's change in
            // PtcG2CNtf_UpdateHeroList, as the other hero answers send it.
            if (oHero != null && oAnswer is GameCore.PtcG2CAck_HeroCalling)
            {
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcG2CNtf_UpdateHero { m_oHeroInfo = (HeroInfo)oHero.Clone() }, 0, true);
            }
            else if (oHero != null)
            {
                PtcG2CNtf_UpdateHeroList oUpdate = new PtcG2CNtf_UpdateHeroList();
                oUpdate.m_oHeroList[oHero.m_dwTemplateID] = (HeroInfo)oHero.Clone();
                m_pNetServerProcessor.Send(dwTcpLinkID, oUpdate, 0, true);
            }
        }

        private ECliRetCode LearnYoke(uint dwTcpLinkID, AccountInfo oAccount, PtcC2GReq_LearnYokeSkill oReq, out HeroInfo oHero)
        {
            YokeSkillCfg oYoke = m_oTableMgr.YokeSkillTable.GetYokeSkillCfg(oReq.m_dwHeroID);
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(oReq.m_dwHeroID, out oHero)
                || !oAccount.m_oAccountSummary.m_oHeroList.ContainsKey(oReq.m_dwYokeHeroID))
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            ushort wLevel;
            oHero.m_oYokeSkill.TryGetValue(oReq.m_dwYokeHeroID, out wLevel);
            HeroEvolutionCfg oCost = m_oTableMgr.HeroEvolutionTable.GetHeroEvolutionCfg((ushort)(wLevel + 1));
            ECliRetCode eResult = oYoke == null || !oYoke.m_oYokeSkillMap.ContainsKey(oReq.m_dwYokeHeroID) || oCost == null ? ECliRetCode.ECRC_TABLE_ERROR
                : PayGold(dwTcpLinkID, oAccount, (ulong)oCost.m_nYokeCostMoney);
            if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oHero.m_oYokeSkill[oReq.m_dwYokeHeroID] = (ushort)(wLevel + 1);
            }
            return eResult;
        }

        // The hero's exclusive equipment or kungfu (heroawake.txt's item) at level 1, made of the item's compound.
        private ECliRetCode AwakeExclusive(uint dwTcpLinkID, AccountInfo oAccount, uint dwHeroID, bool bEquip)
        {
            HeroInfo oHero;
            HeroAwakeCfg oAwake = m_oTableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwHeroID, out oHero) || oAwake == null)
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            ECliRetCode eResult = Compound(dwTcpLinkID, oAccount, bEquip ? oAwake.m_dwExclusiveEquip : oAwake.m_dwExclusiveKungfu);
            if (eResult == ECliRetCode.ECRC_SUCCESS && bEquip)
            {
                oHero.m_wExclusiveEquipLevel = 1;
            }
            else if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                oHero.m_wExclusiveKungfuLevel = 1;
            }
            return eResult;
        }

        // An awake hero's exclusive equipment (or kungfu) up a level, not past the hero's, paid at exclusiveequipattr.txt's
        // (exclusivekungfu.txt's) row of the role's ExclusiveEquipNumber (ExclusiveKungfuNumber) for the level: its items,
        // its special items (heroawake.txt's EquipCostItemID, KungfuCostItemID) and gold.
        private ECliRetCode ExclusiveLevelup(uint dwTcpLinkID, AccountInfo oAccount, uint dwHeroID, bool bEquip)
        {
            HeroInfo oHero;
            if (!oAccount.m_oAccountSummary.m_oHeroList.TryGetValue(dwHeroID, out oHero) || !oHero.m_bIsAwake)
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            RoleTableCfg oRole = m_oTableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
            HeroAwakeCfg oAwake = m_oTableMgr.HeroAwakeTable.GetHeroAwakeCfg(dwHeroID);
            ushort wLevel = bEquip ? oHero.m_wExclusiveEquipLevel : oHero.m_wExclusiveKungfuLevel;
            ExclusiveEquipAttrCfg oEquipCfg = m_oTableMgr.ExclusiveEquipAttrTable.GetExclusiveEquipAttrCfg(oRole.m_wExclusiveEquipNumber);
            ExclusiveKungfuCfg oKungfuCfg = m_oTableMgr.ExclusiveKungfuTable.GetExclusiveKungfuCfg(oRole.m_wExclusiveKungfuNumber);
            ExclusiveEquipData oEquip = null;
            ExclusiveKungfuData oKungfu = null;
            if (bEquip ? oEquipCfg == null || !oEquipCfg.m_oEquipData.TryGetValue((ushort)(wLevel + 1), out oEquip)
                : oKungfuCfg == null || !oKungfuCfg.m_oKungfuData.TryGetValue((ushort)(wLevel + 1), out oKungfu))
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }
            if (wLevel >= oHero.m_wLevel)
            {
                return ECliRetCode.ECRC_HERO_LEVEL_NOT_ENOUGH;
            }
            int nGold = bEquip ? oEquip.m_nCostGold : oKungfu.m_nCostGold;
            if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            List<uint> oCostID = bEquip ? oEquip.m_oCostItemID : oKungfu.m_oCostItemID;
            List<ushort> oCostCount = bEquip ? oEquip.m_oCostItemCount : oKungfu.m_oCostItemCount;
            List<uint> oSpecialID = bEquip ? oAwake.m_oEquipCostItemID : oAwake.m_oKungfuCostItemID;
            List<ushort> oSpecialCount = bEquip ? oEquip.m_oCostSpecialItemCount : oKungfu.m_oCostSpecialItemCount;
            SortedDictionary<uint, uint> oItems = new SortedDictionary<uint, uint>();
            for (int i = 0; i < oCostID.Count; i++)
            {
                oItems[oCostID[i]] = oCostCount[i];
            }
            for (int i = 0; i < oSpecialID.Count; i++)
            {
                oItems[oSpecialID[i]] = oSpecialCount[i];
            }
            if (oItems.Count > 0 && !ChangeItems(dwTcpLinkID, oAccount, oItems, false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            PayGold(dwTcpLinkID, oAccount, (ulong)nGold);
            if (bEquip)
            {
                oHero.m_wExclusiveEquipLevel++;
            }
            else
            {
                oHero.m_wExclusiveKungfuLevel++;
            }
            return ECliRetCode.ECRC_SUCCESS;
        }

        // What the item is made of, its itemcompound.txt parts and gold, taken.
        private ECliRetCode Compound(uint dwTcpLinkID, AccountInfo oAccount, uint dwItemID)
        {
            ItemCompoundCfg oCfg = m_oTableMgr.ItemCompoundTable.GetItemCompoundCfg(dwItemID);
            if (oCfg == null)
            {
                return ECliRetCode.ECRC_TABLE_ERROR;
            }
            if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < (ulong)oCfg.m_nGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            SortedDictionary<uint, uint> oParts = new SortedDictionary<uint, uint>();
            oCfg.m_oCompoundItem.ForEach(p => oParts[p.m_dwItemID] = (oParts.ContainsKey(p.m_dwItemID) ? oParts[p.m_dwItemID] : 0) + p.m_wItemDelta);
            if (!ChangeItems(dwTcpLinkID, oAccount, oParts, false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            PayGold(dwTcpLinkID, oAccount, (ulong)oCfg.m_nGold);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // Each item taken for itemdecompose.txt's items it breaks into.
        private ECliRetCode Decompose(uint dwTcpLinkID, AccountInfo oAccount, SortedDictionary<uint, ushort> oItems)
        {
            SortedDictionary<uint, uint> oTaken = new SortedDictionary<uint, uint>();
            SortedDictionary<uint, uint> oGiven = new SortedDictionary<uint, uint>();
            foreach (KeyValuePair<uint, ushort> kv in oItems)
            {
                ItemDecomposeCfg oCfg = m_oTableMgr.ItemDecomposeTable.GetItemDecomposeCfg(kv.Key);
                if (oCfg == null)
                {
                    return ECliRetCode.ECRC_TABLE_ERROR;
                }
                oTaken[kv.Key] = kv.Value;
                oGiven[oCfg.m_dwDstItemID] = (oGiven.ContainsKey(oCfg.m_dwDstItemID) ? oGiven[oCfg.m_dwDstItemID] : 0) + (uint)oCfg.m_wDstItemCount * kv.Value;
            }
            if (!ChangeItems(dwTcpLinkID, oAccount, oTaken, false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            ChangeItems(dwTcpLinkID, oAccount, oGiven, true);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // Hero fragments taken for global.txt's HeroDecomposeItemID, herodecompose.txt's ItemCount a fragment.
        private ECliRetCode DecomposeFragments(uint dwTcpLinkID, AccountInfo oAccount, SortedDictionary<uint, ushort> oFragments)
        {
            uint dwGiven = 0;
            foreach (KeyValuePair<uint, ushort> kv in oFragments)
            {
                HeroDecomposeCfg oCfg = m_oTableMgr.HeroDecomposeTable.GetHeroDecomposeCfg(kv.Key);
                if (oCfg == null)
                {
                    return ECliRetCode.ECRC_TABLE_ERROR;
                }
                dwGiven += (uint)oCfg.m_wItemCount * kv.Value;
            }
            if (!ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint>(oFragments.ToDictionary(kv => kv.Key, kv => (uint)kv.Value)), false))
            {
                return ECliRetCode.ECRC_ITEM_NOT_ENOUGH_ITEM;
            }
            ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwHeroDecomposeItemID, dwGiven } }, true);
            return ECliRetCode.ECRC_SUCCESS;
        }

        // The role's fragment: useitem.txt's EIUT_HERO_EVOLUTION item of the role (HeroDevelop's heroFragmentMap).
        private ItemUseCfg HeroFragment(uint dwRoleID)
        {
            return m_oTableMgr.ItemUseTable.GetAllItemUseCfg().Values.FirstOrDefault(u => u.m_eUseType == EItemUseType.EIUT_HERO_EVOLUTION && u.m_dwNumerical == dwRoleID);
        }

        private ECliRetCode CallHero(uint dwTcpLinkID, AccountInfo oAccount, uint dwRoleID, out HeroInfo oHero)
        {
            oHero = null;
            RoleTableCfg oRole = m_oTableMgr.RoleTable.GetRoleTableCfg(dwRoleID);
            ItemUseCfg oFragment = HeroFragment(dwRoleID);
            if (oRole == null || oFragment == null)
            {
                return ECliRetCode.ECRC_HERO_NOT_EXIST;
            }
            List<HeroEvolutionCfg> oRows = m_oTableMgr.HeroEvolutionTable.GetAllHeroEvolutionCfg().Values.Where(r => r.m_wHeroStarLevel <= oRole.m_wStarLevel).ToList();
            uint dwSouls = (uint)oRows.Sum(r => r.m_dwNeededSoulNum);
            ulong qwGold = (ulong)oRows.Sum(r => r.m_nCostMoney);
            if (oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold < qwGold)
            {
                return ECliRetCode.ECRC_NOT_ENOUGH_GOLD;
            }
            if (!ChangeItems(dwTcpLinkID, oAccount, new SortedDictionary<uint, uint> { { oFragment.m_dwItemID, dwSouls } }, false))
            {
                return ECliRetCode.ECRC_HERO_NOT_ENOUGH_SOUL;
            }
            PayGold(dwTcpLinkID, oAccount, qwGold);
            oHero = new HeroInfo { m_dwTemplateID = dwRoleID, m_wLevel = oRole.m_wLevel, m_wStarLevel = oRole.m_wStarLevel, m_wKungfuLevel = (ushort)EQuality.QUALITY_WHITE };
            oAccount.m_oAccountSummary.m_oHeroList[dwRoleID] = oHero;
            return ECliRetCode.ECRC_SUCCESS;
        }
    }
}
