// Part of the game-server stand-in: the tower's other calls, answered from the account's held tower (its layer, climbs
// left, stars and the stars each layer's NPCs were won with):
//   a won floor            its grade in stars: for buying buffs, the climb's and the ranking's (a layer passed before:
//                          the rise over its NPC's best), the layer's NPC's; the next layer's buffs to buy,
//                          TowersBuffTable.txt's rows at the three prices (3, 6 and 9 stars); told in
//                          PtcG2CNtf_UpdateTowersLayer (ECRC_TOWERS_REACH_TOP past the map table's last layer)
//   PtcC2GReq_GetRandomBuffList   the layer's buffs to buy
//   PtcC2GReq_BuyAttrForTowers    the buff at the index, paid with its stars, once a layer (ECRC_TOWERS_ALREADY_BUY_BUFF)
//   PtcC2GReq_OpenTowersStarBox   TowersStarsPrizeTable.txt's box of the level once the ranking's stars reach it, its
//                          drop (battle/Drop.txt) given; refused past the table or the stars (ECRC_TOWERS_INVALID_BOX_LEVEL)
//                          and opened before (ECRC_TOWERS_DUPLICATE_BOX)
//   PtcC2GReq_WinOneTowerLayer    the layer won at once with the stars it was won with before (ECRC_TOWERS_INVALID_LAYER
//                          for one never won)
//   PtcC2GReq_JumpTower    the layer jumped with no stars, told in PtcG2CNtf_UpdateTowersLayer (ECRC_TOWERS_INVALID_LAYER
//                          with no climb or no next layer)
//   PtcC2GReq_SaoDangTower the climb swept to the best layer won, which takes the climb left
//                          (ECRC_TOWERS_NOT_SAO_DANG_CHANCE with none left, ECRC_TOWERS_CAN_NOT_SAO_DANG with no layer won)
//   PtcC2GReq_ToTheTopTower       once a climb, up past the layers won with all nine stars from the first
//                          (ECRC_TOWERS_ALREADY_WIN_TOP where the layer is past them)
//                          Each layer these pass gives its TowersLayerPrizeTable.txt drop (battle/Drop.txt), in the ack's
//                          money and items (a jump's in PtcG2CNtf_DisplayTowersLayerPrize)
//   a reset                clears the climb's stars and buffs, as the client does
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // The map of a tower layer's NPC (0 to 2) at the first difficulty, as HundredsTowersProcessor.ToMapID counts them.
        private ushort TowersMapID(uint dwLayer, int nNpc)
        {
            return (ushort)(m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wHundredsTowersBaseMap + (dwLayer - 1) * 9 + nNpc * 3);
        }

        private static uint LayerStars(HundredsTowersDetailInfo oDetail)
        {
            return oDetail == null ? 0u : (uint)(oDetail.m_wStarNumber1 + oDetail.m_wStarNumber2 + oDetail.m_wStarNumber3);
        }

        // The layer's buffs to buy: TowersBuffTable.txt's rows in turn, the first at its three-star value, the second at
        // its six-star, the third at its nine-star.
        private List<TowersBuffValueInfo> TowersBuffs()
        {
            List<TowersBuffConf> oRows = m_oTableMgr.TowersBuffTable.GetAllTowersBuffConf().Values.ToList();
            List<TowersBuffValueInfo> oBuffs = new List<TowersBuffValueInfo>();
            for (int i = 0; i < 3 && oRows.Count > 0; i++)
            {
                TowersBuffConf oRow = oRows[i % oRows.Count];
                oBuffs.Add(new TowersBuffValueInfo { m_etype = oRow.m_eType, m_bIsMainAttr = oRow.m_bIsMainAttr, m_nvalue = new int[] { oRow.m_nThreeStars, oRow.m_nSixStars, oRow.m_nNineStars }[i] });
            }
            return oBuffs;
        }

        // The held tower after a layer dwLayer is passed (the layer already raised) with dwStars on the map's NPC, as the
        // client reads it; its next layer's buffs to buy.
        private PtcG2CNtf_UpdateTowersLayer TowersLayer(AccountInfo oAccount, uint dwLayer, ushort wMapID, uint dwStars, bool bPassed = false)
        {
            HundredsTowersInfo oTowers = oAccount.m_oAccountMainData.m_oHundredsTowersInfo;
            HundredsTowersDetailInfo oDetail;
            if (!oTowers.m_oHundredsTowersDetails.TryGetValue(dwLayer, out oDetail))
            {
                oTowers.m_oHundredsTowersDetails[dwLayer] = oDetail = new HundredsTowersDetailInfo();
            }
            int nNpc = (wMapID - m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_wHundredsTowersBaseMap) % 9 / 3;
            // The NPC's best stars and the time it was last won.
            ushort wStars = (ushort)dwStars;
            uint dwTime = CSecTime.GetCurTime().GetTimeSec();
            uint dwBefore = LayerStars(oDetail);
            if (nNpc == 0 && wStars >= oDetail.m_wStarNumber1)
            {
                oDetail.m_wStarNumber1 = wStars;
                oDetail.m_dwLastChallengeTime1 = dwTime;
            }
            if (nNpc == 1 && wStars >= oDetail.m_wStarNumber2)
            {
                oDetail.m_wStarNumber2 = wStars;
                oDetail.m_dwLastChallengeTime2 = dwTime;
            }
            if (nNpc == 2 && wStars >= oDetail.m_wStarNumber3)
            {
                oDetail.m_wStarNumber3 = wStars;
                oDetail.m_dwLastChallengeTime3 = dwTime;
            }
            // The stars for buying buffs, the climb's and the ranking's; a layer passed before adds the rise over its
            // NPC's best.
            dwStars = bPassed ? LayerStars(oDetail) - dwBefore : dwStars;
            oTowers.m_dwTotalStars += dwStars;
            oTowers.m_dwCurrentTotalStars += dwStars;
            oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars += dwStars;
            oTowers.m_oRandomBuffList = TowersBuffs();
            oTowers.m_bAlreadyBuy = false;
            oTowers.m_bAlreadyTop = m_oTableMgr.MapCfgTable.GetMapCfg(TowersMapID(oTowers.m_dwCurrentLayer, 0)) == null;
            return new PtcG2CNtf_UpdateTowersLayer
            {
                m_eResult = oTowers.m_bAlreadyTop ? ECliRetCode.ECRC_TOWERS_REACH_TOP : ECliRetCode.ECRC_SUCCESS, m_dwCurrentLayer = oTowers.m_dwCurrentLayer,
                m_dwStarsForBuyBuff = oTowers.m_dwTotalStars, m_dwStarsForSort = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars,
                m_oBuffList = new List<TowersBuffValueInfo>(oTowers.m_oRandomBuffList), m_dwLastLayer = dwLayer,
                m_oHundredsTowersDetail = (HundredsTowersDetailInfo)oDetail.Clone(), m_dwCurrentTotalStars = oTowers.m_dwCurrentTotalStars
            };
        }

        // The answers to the tower's requests, from the held tower.
        private void AnswerTowers(uint dwTcpLinkID, AccountInfo oAccount, CData oRequest, CProtocol oAnswer)
        {
            HundredsTowersInfo oTowers = oAccount.m_oAccountMainData.m_oHundredsTowersInfo;
            uint dwLayer = oTowers.m_dwCurrentLayer;
            switch (oAnswer)
            {
                case PtcG2CAck_GetRandomBuffList oAck:
                    oAck.m_oBuffList = new List<TowersBuffValueInfo>(oTowers.m_oRandomBuffList);
                    break;
                case PtcG2CAck_BuyAttrForTowers oAck:
                    // As CanBuyTowersBuff prices them: 3, 6 and 9 stars.
                    int nIndex = ((PtcC2GReq_BuyAttrForTowers)oRequest).m_wIndex;
                    uint dwCost = 3u * (uint)(nIndex + 1);
                    oAck.m_eResult = nIndex >= oTowers.m_oRandomBuffList.Count ? ECliRetCode.ECRC_TOWERS_INVALID_BUFF_INDEX
                        : oTowers.m_bAlreadyBuy ? ECliRetCode.ECRC_TOWERS_ALREADY_BUY_BUFF
                        : oTowers.m_dwTotalStars < dwCost ? ECliRetCode.ECRC_TOWERS_NOT_ENOUGH_STARS : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        break;
                    }
                    TowersBuffValueInfo oBuff = oTowers.m_oRandomBuffList[nIndex];
                    TowersBuffValueInfo oHeld = oTowers.m_oBuffList.Find(b => b.m_etype == oBuff.m_etype);
                    if (oHeld != null)
                    {
                        oHeld.m_nvalue += oBuff.m_nvalue;
                    }
                    else
                    {
                        oTowers.m_oBuffList.Add((TowersBuffValueInfo)oBuff.Clone());
                    }
                    oTowers.m_dwTotalStars -= dwCost;
                    oTowers.m_bAlreadyBuy = true;
                    oAck.m_dwChangedStars = dwCost;
                    oAck.m_oBuffValue = (TowersBuffValueInfo)oBuff.Clone();
                    break;
                case PtcG2CAck_OpenTowersStarBox oAck:
                    ushort wBoxLevel = ((PtcC2GReq_OpenTowersStarBox)oRequest).m_wBoxLevel;
                    TowersStarsPrizeCfg oBox = m_oTableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(wBoxLevel);
                    oAck.m_eResult = oBox == null || oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars < oBox.m_dwStarsCount ? ECliRetCode.ECRC_TOWERS_INVALID_BOX_LEVEL
                        : oTowers.m_oStarBoxInfo.Contains(wBoxLevel) ? ECliRetCode.ECRC_TOWERS_DUPLICATE_BOX : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_eResult == ECliRetCode.ECRC_SUCCESS)
                    {
                        oTowers.m_oStarBoxInfo.Add(wBoxLevel);
                        oAck.m_oDropInfo = GainDrop(dwTcpLinkID, oAccount, oBox.m_wDropID);
                    }
                    break;
                case PtcG2CAck_WinOneTowerLayer oAck:
                    HundredsTowersDetailInfo oDetail;
                    oTowers.m_oHundredsTowersDetails.TryGetValue(dwLayer, out oDetail);
                    if (dwLayer == 0 || LayerStars(oDetail) == 0)
                    {
                        oAck.m_eResult = ECliRetCode.ECRC_TOWERS_INVALID_LAYER;
                        break;
                    }
                    oTowers.m_dwLastLayer = dwLayer;
                    oTowers.m_dwCurrentLayer++;
                    PtcG2CNtf_UpdateTowersLayer oWon = TowersLayer(oAccount, dwLayer, TowersMapID(dwLayer, 0), 0);
                    oTowers.m_dwTotalStars += LayerStars(oDetail);
                    oTowers.m_dwCurrentTotalStars += LayerStars(oDetail);
                    oAck.m_eResult = oWon.m_eResult;
                    oAck.m_dwCurrentLayer = oTowers.m_dwCurrentLayer;
                    oAck.m_oBuffList = oWon.m_oBuffList;
                    oAck.m_wAddedStars = (ushort)LayerStars(oDetail);
                    oAck.m_dwCurrentTotalStars = oTowers.m_dwCurrentTotalStars;
                    oAck.m_oItems = LayersPrize(dwTcpLinkID, oAccount, dwLayer, dwLayer, out oAck.m_dwMoney);
                    break;
                case PtcG2CAck_JumpTower oAck:
                    if (dwLayer == 0 || m_oTableMgr.MapCfgTable.GetMapCfg(TowersMapID(dwLayer + 1, 0)) == null)
                    {
                        oAck.m_eResult = ECliRetCode.ECRC_TOWERS_INVALID_LAYER;
                        break;
                    }
                    oTowers.m_dwLastLayer = dwLayer;
                    oTowers.m_dwCurrentLayer++;
                    m_pNetServerProcessor.Send(dwTcpLinkID, TowersLayer(oAccount, dwLayer, TowersMapID(dwLayer, 0), 0), 0, true);
                    PtcG2CNtf_DisplayTowersLayerPrize oPrize = new PtcG2CNtf_DisplayTowersLayerPrize { m_dwLayer = dwLayer };
                    oPrize.m_oDropInfo.m_oItems = LayersPrize(dwTcpLinkID, oAccount, dwLayer, dwLayer, out uint dwJumpGold);
                    oPrize.m_oDropInfo.m_nGold = (int)dwJumpGold;
                    m_pNetServerProcessor.Send(dwTcpLinkID, oPrize, 0, true);
                    break;
                case PtcG2CAck_SaoDangTower oAck:
                    // The best layer won, and the stars of the layers up to it.
                    uint dwBest = oTowers.m_oHundredsTowersDetails.Where(kv => LayerStars(kv.Value) > 0).Select(kv => kv.Key).DefaultIfEmpty(0u).Max();
                    oAck.m_eResult = oTowers.m_dwLeftCount == 0 ? ECliRetCode.ECRC_TOWERS_NOT_SAO_DANG_CHANCE
                        : dwBest == 0 ? ECliRetCode.ECRC_TOWERS_CAN_NOT_SAO_DANG : ECliRetCode.ECRC_SUCCESS;
                    if (oAck.m_eResult != ECliRetCode.ECRC_SUCCESS)
                    {
                        break;
                    }
                    // As the client holds it after a sweep: no climb left, no layer, no stars or buffs to spend.
                    oTowers.m_dwLeftCount = 0;
                    oTowers.m_dwCurrentLayer = 0;
                    oTowers.m_dwTotalStars = 0;
                    oTowers.m_oBuffList.Clear();
                    oTowers.m_bAlreadyBuy = false;
                    oTowers.m_dwCurrentTotalStars = (uint)oTowers.m_oHundredsTowersDetails.Where(kv => kv.Key <= dwBest).Sum(kv => LayerStars(kv.Value));
                    oAck.m_dwMaxWinLayer = dwBest;
                    oAck.m_dwCurrentLayer = dwBest + 1;
                    oAck.m_dwCurrentTotalStars = oTowers.m_dwCurrentTotalStars;
                    oAck.m_oItems = LayersPrize(dwTcpLinkID, oAccount, 1, dwBest, out oAck.m_dwMoney);
                    break;
                case PtcG2CAck_ToTheTopTower oAck:
                    // As HundredsTowersProcessor.GetTopTowerLayer counts them: the layers from the first won with all nine stars.
                    uint dwTop = 0;
                    while (oTowers.m_oHundredsTowersDetails.TryGetValue(dwTop + 1, out oDetail) && LayerStars(oDetail) == 9)
                    {
                        dwTop++;
                    }
                    if (oTowers.m_bUsedToTheTop || dwLayer == 0 || dwLayer > dwTop)
                    {
                        oAck.m_eResult = ECliRetCode.ECRC_TOWERS_ALREADY_WIN_TOP;
                        break;
                    }
                    oTowers.m_bUsedToTheTop = true;
                    oTowers.m_bAlreadyBuy = true;
                    oTowers.m_dwCurrentLayer = dwTop + 1;
                    oTowers.m_dwTotalStars = 0;
                    oTowers.m_dwCurrentTotalStars = 9 * dwTop;
                    oAck.m_eResult = m_oTableMgr.MapCfgTable.GetMapCfg(TowersMapID(dwTop + 1, 0)) == null ? ECliRetCode.ECRC_TOWERS_REACH_TOP : ECliRetCode.ECRC_SUCCESS;
                    oAck.m_dwTopLayer = oTowers.m_dwCurrentLayer;
                    oAck.m_oBuffList = new List<TowersBuffValueInfo>(oTowers.m_oBuffList);
                    oAck.m_wAddedStars = (ushort)oTowers.m_dwCurrentTotalStars;
                    oAck.m_oItems = LayersPrize(dwTcpLinkID, oAccount, dwLayer, dwTop, out oAck.m_dwMoney);
                    break;
                case PtcG2CAck_ResetHundredsTowers oAck when oAck.m_eResult == ECliRetCode.ECRC_SUCCESS:
                    oTowers.m_bUsedToTheTop = false;
                    oTowers.m_bAlreadyTop = false;
                    oTowers.m_dwTotalStars = 0;
                    oTowers.m_dwCurrentTotalStars = 0;
                    oTowers.m_oBuffList.Clear();
                    oTowers.m_oRandomBuffList.Clear();
                    break;
            }
        }

        // The TowersLayerPrizeTable.txt drops of layers dwFrom to dwTo given to the account: their items, and their gold.
        private List<ItemChangeInfo> LayersPrize(uint dwTcpLinkID, AccountInfo oAccount, uint dwFrom, uint dwTo, out uint dwGold)
        {
            List<ItemChangeInfo> oItems = new List<ItemChangeInfo>();
            dwGold = 0;
            for (uint dwLayer = dwFrom; dwLayer <= dwTo; dwLayer++)
            {
                TowersLayerPrizeCfg oPrize = m_oTableMgr.TowersLayerPrizeTable.GetTowersLayerPrizeCfg(dwLayer);
                if (oPrize != null)
                {
                    BattleDropInfo oDrop = GainDrop(dwTcpLinkID, oAccount, oPrize.m_wDropID);
                    dwGold += (uint)oDrop.m_nGold;
                    oItems.AddRange(oDrop.m_oItems);
                }
            }
            return oItems;
        }
    }
}
