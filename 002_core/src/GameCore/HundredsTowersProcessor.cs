/*
 * Keeps the client-side state of the tower challenge mode in the HundredsTowersInfo passed in at
 * construction. Player actions become outgoing protocol requests, and server replies are applied
 * through the On…, Update… and …Success methods. A challenge starts with StartHundredsTowers,
 * which checks the map and team, enters the scene and decodes the layer and slot from the map ID.
 * When the battle ends, FinishHundredsTowers reports stars and result, and UpdateAfterFinishScene
 * stores the server's answer. Map IDs run nine per layer from TowerMapBaseID: ToMapID builds them
 * and StartHundredsTowers takes them apart.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

namespace GameCore
{
    /// <summary>
    /// Direction of a rank change; ERC_UNKNOWN is explicitly 0 and the other three take 1, 2 and 3
    /// in declaration order.
    /// </summary>
    public enum ETowersRankChange
    {
        ERC_UNKNOWN = 0,
        ERC_UP,
        ERC_DOWN,
        ERC_SAME,
    }
    public class HundredsTowersProcessor
    {

        /// <summary>
        /// Two roles. It is the star total of a fully cleared layer, which GetTopTowerLayer
        /// compares against. It is also the number of map IDs per layer, with a third of it (3) per
        /// NPC, which ToMapID and StartHundredsTowers use to step through IDs.
        /// </summary>
        private const ushort fullStars = 9;

        private CCore core;
        /// <summary>
        /// Shared state object; every handler below writes straight into it, so its fields reflect
        /// the latest server reply.
        /// </summary>
        private HundredsTowersInfo hundredsTowersInfo;
        /// <summary>
        /// Layer reached by the one-click climb, zeroed again on reset.
        /// </summary>
        private uint topLayer;

        //本层战斗获得货币奖励和物品奖励
        private List<TowersBuffValueInfo> m_oBuffList;
        /// <summary>
        /// Pending currency, yuanbao and item rewards; GetThroughorSaoDangDropConf turns these into
        /// a DropConf.
        /// </summary>
        public uint m_dwMoney;
        public uint m_dwYuanbao;
        public List<ItemChangeInfo> m_oItems;
        public uint NeedOpenBoxLayer { set; get; }
        public BattleDropInfo LayerDropInfo { set; get; }

        /// <summary>
        /// Inclusive bounds on the map IDs accepted by CanStartHundredsTowers.
        /// </summary>
        private ushort MinLayer = 20000;
        private ushort MaxLayer = 30000;
        /// <summary>
        /// First map ID of layer 1; the constructor overwrites it from global config entry 1.
        /// </summary>
        public ushort TowerMapBaseID = 20000;
        /// <summary>
        /// Layer and slot (1–3) of the last started challenge, decoded in StartHundredsTowers.
        /// curLayer begins at the saved last layer.
        /// </summary>
        private uint curLayer = 1;
        private uint curMod = 1;
        /// <summary>
        /// Buff choices offered for star purchase, replaced by UpdateAfterFinishScene or
        /// SetAttributeForBuy.
        /// </summary>
        private List<TowersBuffValueInfo> AttributeForBuy = new List<TowersBuffValueInfo>();
        /// <summary>
        /// Result of the last finished layer. It is reset to ECRC_FAIL before each scene entry and
        /// set from the server reply in UpdateAfterFinishScene.
        /// </summary>
        private ECliRetCode nResultCode = ECliRetCode.ECRC_FAIL;

        public HundredsTowersProcessor(CCore core, HundredsTowersInfo hundredsTowersInfo)
        {
            this.core = core;
            this.hundredsTowersInfo = hundredsTowersInfo;
            TowerMapBaseID = core.TableMgr.GlobalTable.GetGlobalCfg(1).m_wHundredsTowersBaseMap;
            curLayer = hundredsTowersInfo.m_dwLastLayer;
            NeedOpenBoxLayer = 0;
            LayerDropInfo = null;
            // m_oBuffList is the same list object as the info's buff list. Clear and Add on either
            // are seen by both until a handler assigns a new list.
            m_oBuffList = this.hundredsTowersInfo.m_oBuffList;
            m_dwMoney = this.hundredsTowersInfo.m_dwTempMoney;
            m_dwYuanbao = this.hundredsTowersInfo.m_dwTempYuanbao;
            m_oItems = this.hundredsTowersInfo.m_oTempItems;
        }
        
        //返回重置上限
        public uint ResetLimit()
        {
            // Looks up the VIP table row for the account's VIP level; with no row for that level
            // the limit returned is 0.
            byte vipLevel = core.GetAccount().GetVipLevel();
            VipTableCfg cfg = CSingletonCore.Instance().Core.TableMgr.VipTable.GetVipTableCfg(vipLevel);
            if (cfg == null)
            {
                return 0;
            }
            return cfg.m_dwMaxTowersResetCount;
        }

        //查询是否已经完成百层塔
        public bool IsComplete()
        {
            return hundredsTowersInfo.m_bAlreadyTop;
        }
        private bool CanStartHundredsTowers(ushort mapID, List<uint> heroIDList)
        {
            // Checks run in order: team size 1–4, map ID within MinLayer..MaxLayer, every hero
            // owned, map of a tower type, then the attempt counter.
            if (heroIDList == null)
            {
                return false;
            }
            if (heroIDList.Count < 1 || heroIDList.Count > 4)
            {
                return false;
            }
            if (mapID < MinLayer || mapID > MaxLayer)
            {
                return false;
            }

            //检查英雄
            for (int i = 0; i < heroIDList.Count; ++i)
            {
                if (core.GetAccount().GetSingleHero(heroIDList[i]) == null)
                {
                    return false;
                }
            }

            //检查是否是百层塔地图
            MapCfg cfg = core.MapTableMgr.GetMap(mapID);
            if (cfg == null || (cfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && cfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS))
            {
                return false;
            }
            // Attempt rule: more than one attempt left is rejected and exactly one is allowed.
            // Zero is allowed only while a run is in progress, meaning the current layer is
            // non-zero. For example leftCount 0 with currentLayer 3 passes, while leftCount 0 with
            // currentLayer 0 fails.
            if (hundredsTowersInfo.m_dwLeftCount > 1)
            {
                return false;
            }
            if (hundredsTowersInfo.m_dwLeftCount == 0)
            {
                if (hundredsTowersInfo.m_dwCurrentLayer == 0)
                {
                    return false;
                }
            }
            return true;
        }

        public bool StartHundredsTowers( ushort mapID, List<uint> heroIDList )
        {
            if (!CanStartHundredsTowers(mapID, heroIDList))
            {
                return false;
            }

            EnterSceneInfo info = new EnterSceneInfo();
            info.m_oVecHeroID = heroIDList;
            // Reset before entering; only UpdateAfterFinishScene sets it again.
            nResultCode = ECliRetCode.ECRC_FAIL;

            if (!core.EnterScene(mapID, info))
            {
                return false;
            }
            // Decodes the entered map. With offset = mapID − TowerMapBaseID, layer = offset/9+1
            // and slot = offset%3+1. With base 20000 and mapID 20013, offset 13 gives layer 2 and
            // slot 2, the inverse of ToMapID(1, 2, 2). This runs only after EnterScene succeeds,
            // so a failed entry keeps the previous values.
            curLayer = (uint)((mapID - TowerMapBaseID) / fullStars + 1);
            curMod = (uint)((mapID - TowerMapBaseID) % (fullStars / 3) + 1);
            return true;
        }
        //获取购买的货币奖励和物品奖励
        public List<TowersBuffValueInfo> GetAttributeForBuy()
        {
            return AttributeForBuy;
        }
        //给货币奖励和物品奖励赋值
        public void SetAttributeForBuy(List<TowersBuffValueInfo> buff)
        {
            AttributeForBuy = buff;
        }

        //发送请求，请求货币奖励和物品奖励
        public bool RequestAttributeForBuy()
        {
            // The protocol object is the core's template for this message id and is sent without
            // setting any field.
            PtcC2GReq_GetRandomBuffList ptc = (PtcC2GReq_GetRandomBuffList)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_GetRandomBuffList);
            return core.SendProtocol(ptc, false);
        }
        //获取奖励
        public List<TowersBuffValueInfo> GetThroughAttribute()
        {
            return m_oBuffList;
        }
        //战斗胜利发放奖励
        public DropConf GetThroughorSaoDangDropConf()
        {

            // Copies the pending rewards into a new drop config; each item's delta becomes its
            // first random count.
            DropConf conf = new DropConf();
            conf.m_nGold = (int)(this.m_dwMoney);
            conf.m_wYuanBao = (ushort)(this.m_dwYuanbao);

            for (int i = 0; i < this.m_oItems.Count; ++i)
            {
                DropItemConf itemConf = new DropItemConf();
                itemConf.m_dwItemID = this.m_oItems[i].m_dwItemID;
                itemConf.m_wItemNumRand1 = this.m_oItems[i].m_wItemDelta;
                conf.m_oVecDropsItem.Add(itemConf);
            }
            return conf;
        }
        public uint GetPreChallengeLayer()
        {
            return curLayer;
        }
        public uint GetPreChallengeMod()
        {
            return curMod;
        }
        //查询本战斗获得的星级
        public uint GetRewardStar()
        {
            // Returns 0 outside a tower scene; inside one, the star count comes from the room
            // scene controller.
            if (core.Scene == null)
            {
                return 0;
            }
            if (core.Scene.MapCfg == null)
            {
                return 0;
            }
            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS
                && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return 0;
            }
            CRoomSceneController cBaseSceneController = core.Scene.SceneController as CRoomSceneController;
            return cBaseSceneController.GetRewardStar();
        }

        public List<TowersBuffValueInfo> GetAtt()
        {
            // Builds a new single-entry list on each call: magical attack +100.
            List<TowersBuffValueInfo> lis = new List<TowersBuffValueInfo>();
            TowersBuffValueInfo tw = new TowersBuffValueInfo();
            tw.m_etype = EAttribute.ATTR_MAGICAL_ATTACK;
            tw.m_nvalue = 100;
            lis.Add(tw);
            return lis;
        }

        //战斗完毕，请求胜利
        public bool FinishHundredsTowers()
        {
            //protocol
            if (core.Scene == null)
            {
                return false;
            }
            if (core.Scene.MapCfg == null)
            {
                return false;
            }
            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS
                && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return false;
            }
            // The report carries the star grade, the map type, the controller's win flag and the
            // current AI state. The method returns false when the scene is not a tower map or the
            // RPC cannot be sent.
            CRoomSceneController cBaseSceneController = core.Scene.SceneController as CRoomSceneController;

            //发送给服务器的附加信息，比如：杀怪数、时间、英雄信息、奖励信息等,至少需要星级信息
            FinishSceneArg arg = new FinishSceneArg();
            arg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar(); //百层塔星级
            arg.m_oFinishSceneInfo.m_eMapType = core.Scene.MapCfg.MapType;

            arg.m_oFinishSceneInfo.m_bIsWin = cBaseSceneController.Win;
            arg.m_oFinishSceneInfo.m_btAiState = (byte)core.GetCurAiState();

            if (!core.CallRpc((uint)ENet.ENET_C2G_Ntf_FinishScene, arg, false))
            {
                return false;
            }
            return true;
        }
        //得到mapID
        public uint ToMapID(uint npc, uint difficulty, uint layer)
        {
            // Layer 0 is treated as layer 1 so the (layer − 1) term cannot wrap below zero.
            if (layer == 0)
            {
                layer = 1;
            }
            // Each layer spans 9 IDs and each NPC 3 of them (npc*9/3); npc is 0-based and
            // difficulty 1-based. Example with base 20000: npc 1, difficulty 2, layer 2 gives
            // 20000 + 9 + 3 + 1 = 20013. npc 0 with difficulty 1 is the layer's first ID.
            return TowerMapBaseID + (layer - 1) * fullStars + npc * fullStars / 3 + difficulty - 1;
        }

        //得到 BossID
        public uint GetBossID(uint npc, uint difficulty, uint layer)
        {
            uint mapID = ToMapID(npc, difficulty, layer);
            // Builds the map ID from the same layout as ToMapID and returns that map config's
            // boss.
            return CSingletonCore.Instance().Core.MapTableMgr.GetMap((ushort)mapID).m_dwBossID;
        }
        public TowersLayerPrizeCfg GetPrizeCfg(uint layer)
        {
            // The layer is narrowed to ushort to serve as the table key.
            return CSingletonCore.Instance().Core.TableMgr.TowersLayerPrizeTable.GetTowersLayerPrizeCfg((ushort)layer);
        }
        //发送重置请求
        public bool ResetHundredsTowers()
        {
            PtcC2GReq_ResetHundredsTowers pkg = (PtcC2GReq_ResetHundredsTowers)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_ResetHundredsTowers);
            return core.SendProtocol(pkg, false);
        }
        //重置成功会发送本次重置成功的消息
        public void OnResetHundredsTowersSuccess(uint dwLeftCount, uint resetCount)
        {
            // Takes the server's remaining attempts and reset count. It then returns the run to
            // layer 1 with no stars, buffs, offered buffs or saved NPC, and clears both
            // reached-top flags.
            hundredsTowersInfo.m_dwLeftCount = dwLeftCount;
            hundredsTowersInfo.m_dwResetCount = resetCount;
            topLayer = 0;
            hundredsTowersInfo.m_bUsedToTheTop = false;
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_dwCurrentLayer = 1;
            hundredsTowersInfo.m_wCurrentNpcID = 0;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oRandomBuffList.Clear();
            hundredsTowersInfo.m_dwCurrentTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyTop = false;
        }

        #region 一键通关
        /// <summary>
        /// 请求一键通关
        /// </summary>
        /// <returns></returns>
        public bool ToTheTopTower()
        {
            PtcC2GReq_ToTheTopTower ptc = (PtcC2GReq_ToTheTopTower)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_ToTheTopTower);
            return core.SendProtocol(ptc, false);
        }
        //获取一键通关结果
        public uint GetTopTowerLayer()
        {
            // Counts consecutive layers from 1 whose three star counts add up to fullStars. It
            // stops at the first missing layer or the first layer short of full stars. Example:
            // layer 1 with 3+3+3 and layer 2 with 3+2+3 gives 1. The dictionary Count bounds the
            // loop.
            uint totalCount = (uint)hundredsTowersInfo.m_oHundredsTowersDetails.Count;
            uint npcCount = 0;
            for (uint i = 1; i <= totalCount; i++)
            {
                if (!hundredsTowersInfo.m_oHundredsTowersDetails.ContainsKey(i))
                {
                    break;
                }
                HundredsTowersDetailInfo info = hundredsTowersInfo.m_oHundredsTowersDetails[i];
                ushort starNumber = (ushort)(info.m_wStarNumber1 + info.m_wStarNumber2 + info.m_wStarNumber3);
                if (starNumber != fullStars)
                {
                    break;
	            }
                ++npcCount;
            }
            return npcCount;
        }
        #endregion

        #region 显示星级 
        /// <summary>
        /// 请求可以显示星级
        /// </summary>
        /// <returns></returns>
        public uint GetStarsForAward()
        {
            // Account-wide tower star total. UpdateAfterFinishScene writes it, and CanOpenStarsBox
            // compares box requirements against it.
            return core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars;
        }
        #endregion

        #region 查看英雄 
        /// <summary>
        /// 请求可以查看英雄
        /// </summary>
        /// <returns></returns>
        public List<uint> GetTowersHeros()
        {
            return hundredsTowersInfo.m_oTowersTeam.m_oHeros;
        }
        #endregion
        #region 购买增益BUFF
        /// <summary>
        /// 获取可用星级
        /// </summary>
        /// <returns></returns>
        public uint GetTotalStarsForBuying()
        {
            // Stars left for buying buffs, separate from the account-wide total returned by
            // GetStarsForAward.
            return hundredsTowersInfo.m_dwTotalStars;
        }
        /// <summary>
        /// 获取一层信息
        /// </summary>
        /// <returns></returns>
        public HundredsTowersInfo GetCurrentInfo()
        {
            return hundredsTowersInfo;
        }
        public ushort GetCurrentNpcID()
        {
            // The saved NPC is reported only when the info says progress was saved; otherwise 0.
            if (hundredsTowersInfo.m_bSavedProcess)
            {
                return hundredsTowersInfo.m_wCurrentNpcID;
            }
            return 0;
        }
        public void UpdateTowersInfo(uint leftCount, uint currentLayer, ushort npcID, HeroTeamInfo teamInfo)
        {
            hundredsTowersInfo.m_dwLeftCount = leftCount;
            hundredsTowersInfo.m_dwCurrentLayer = currentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = npcID;
            hundredsTowersInfo.m_oTowersTeam = teamInfo;
        }
        public void ToTheTopLayerSuccess(uint layer, List<TowersBuffValueInfo> buffList, uint money, uint yuanbao, List<ItemChangeInfo> items, ushort addedStars,ECliRetCode result)
        {
            // Applies a one-click climb. The run jumps to the given layer, and the returned buffs
            // become both the info's and this object's buff list. Purchasable stars drop to 0 and
            // m_bAlreadyBuy is set. The old list is cleared before being replaced, which also
            // empties it for anything still holding it.
            topLayer = layer;
            hundredsTowersInfo.m_dwCurrentLayer = topLayer;
            hundredsTowersInfo.m_bUsedToTheTop = true;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oBuffList = buffList;
            hundredsTowersInfo.m_dwCurrentTotalStars = addedStars;
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = true;
            // m_bAlreadyTop is set only when the result says the top was reached; other results
            // leave it as it was.
            if (result == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            {
                hundredsTowersInfo.m_bAlreadyTop = true;
            }

            m_oBuffList = buffList;
            m_dwMoney = money;
            m_dwYuanbao = yuanbao;
            m_oItems = items;
        }
        #endregion
        #region 战斗场景救赎条件
        public List<RewardStarState> GetRewardStarState()
        {
            // Returns null when there is no scene, no map config, a non-tower map, or a controller
            // that is not a CRoomSceneController.
            if (core.Scene == null)
            {
                return null;
            }
            if (core.Scene.MapCfg == null)
            {
                return null;
            }
            if (core.Scene.MapCfg.MapType != EMapType.EMT_HUNDREDS_TOWERS
                && core.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                return null;
            }
            // For this map type, each configured condition name is returned as met without asking
            // the controller.
            if (core.Scene.MapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                //友谊赛特殊处理救赎条件(全部返回胜利)
                List<RewardStarState> vec = new List<RewardStarState>();
                foreach (string strName in core.Scene.MapCfg.RewardStarConditionList)
                {
                    RewardStarState state = new RewardStarState();
                    state.RewardStarCondition = strName;
                    state.Success = true;
                    vec.Add(state);
                }

                return vec;
            }
            CRoomSceneController cBaseSceneController = core.Scene.SceneController as CRoomSceneController;
            if (cBaseSceneController == null)
            {
                return null;
            }
            return cBaseSceneController.VecRewardStarState;
        }
        #endregion
        #region 战斗场景结束 版斗结果 处理结果
        //战斗场景结束
        public void UpdateAfterFinishScene(PtcG2CNtf_UpdateTowersLayer protocol)
        {
            //更新星级，Buff选项，每一层的信息表
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            // Copies the server's view after a layer: current layer, stars for buying, run star
            // total, account star total and NPC. The offered buffs go to AttributeForBuy.
            hundredsTowersInfo.m_dwTotalStars = protocol.m_dwStarsForBuyBuff;
            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;
            core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars = protocol.m_dwStarsForSort;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wNpcID;
            AttributeForBuy = protocol.m_oBuffList;
            // Upserts the detail keyed by the finished layer, so replaying a layer overwrites its
            // entry; Add alone would throw on a key that already exists.
            if (hundredsTowersInfo.m_oHundredsTowersDetails.ContainsKey(protocol.m_dwLastLayer))
            {
                hundredsTowersInfo.m_oHundredsTowersDetails[protocol.m_dwLastLayer] = protocol.m_oHundredsTowersDetail;
            }
            else
            {
                hundredsTowersInfo.m_oHundredsTowersDetails.Add(protocol.m_dwLastLayer, protocol.m_oHundredsTowersDetail);
            }
            this.nResultCode = protocol.m_eResult;
            // Only the reach-top result sets m_bAlreadyTop; nothing in this method clears it.
            if (nResultCode == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            {
                hundredsTowersInfo.m_bAlreadyTop = true;
            }
        }
        public ECliRetCode CanBuyTowersBuff(ushort wIndex)
        {
            // Only three buff slots exist; index 3 or more is rejected before the star check.
            if (wIndex >= 3)
            {
                return ECliRetCode.ECRC_TOWERS_INVALID_BUFF_INDEX;
            }

            uint needStars = 0;
            // Cost rises by 3 per slot: index 0 costs 3, index 1 costs 6 and index 2 costs 9.
            // Example: with 5 stars, index 0 passes and index 1 returns
            // ECRC_TOWERS_NOT_ENOUGH_STARS.
            switch (wIndex)
            {
                case 0:
                    needStars = 3;
                    break;
                case 1:
                    needStars = 6;
                    break;
                case 2:
                    needStars = 9;
                    break;
            }

            if (hundredsTowersInfo.m_dwTotalStars < needStars)
            {
                return ECliRetCode.ECRC_TOWERS_NOT_ENOUGH_STARS;
            }
            return ECliRetCode.ECRC_SUCCESS;
        }

        public ECliRetCode BuyTowersBuff(ushort wIndex)
        {
            // Local checks come first, so an invalid or unaffordable buy sends nothing. Success
            // here only means the request went out; the stars are deducted in
            // OnBuyTowersBuffSuccess.
            ECliRetCode cRetCode = CanBuyTowersBuff(wIndex);
            if (cRetCode != ECliRetCode.ECRC_SUCCESS)
            {
                return cRetCode;
            }
            PtcC2GReq_BuyAttrForTowers ptc = (PtcC2GReq_BuyAttrForTowers)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_BuyAttrForTowers);
            ptc.m_wIndex = wIndex;
            if (!core.SendProtocol(ptc, false))
            {
                return ECliRetCode.ECRC_FAIL;
            }
            return ECliRetCode.ECRC_SUCCESS;
        }

        public void OnBuyTowersBuffSuccess(uint dwChangedStars, TowersBuffValueInfo buffValueInfo)
        {
            // Deducts the spent stars, then merges the bought buff. An existing entry of the same
            // attribute type grows by the bought value; a new type is appended.
            hundredsTowersInfo.m_dwTotalStars -= dwChangedStars;
            bool bFind = false;
            foreach (TowersBuffValueInfo oTowersBuffValueInfo in hundredsTowersInfo.m_oBuffList)
            {
                if (oTowersBuffValueInfo.m_etype == buffValueInfo.m_etype)
                {
                    oTowersBuffValueInfo.m_nvalue += buffValueInfo.m_nvalue;
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                hundredsTowersInfo.m_oBuffList.Add(buffValueInfo);
            }
        }

        //总星级宝箱

        public TowersStarsPrizeCfg GetOpenedBoxCfg()
        {
            // Boxes are recorded as levels 1, 2, 3… in order by UpdateStarBoxInfo, so the count is
            // the last opened level and count+1 the next. Example: two opened boxes give level 2
            // here and level 3 in GetFirstNotOpenedBoxCfg.
            ushort boxNumber = (ushort)hundredsTowersInfo.m_oStarBoxInfo.Count;
            return core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxNumber);
        }
        public TowersStarsPrizeCfg GetFirstNotOpenedBoxCfg()
        {
            ushort boxNumber = (ushort)(hundredsTowersInfo.m_oStarBoxInfo.Count + 1);
            return core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxNumber);
        }
        public bool CanOpenStarsBox(ushort wBoxLevel)
        {
            // A box can be opened only if its config exists, the account's star total reaches the
            // required stars, and its level is not already recorded as opened.
            TowersStarsPrizeCfg towersStarsPrizeCfg = core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(wBoxLevel);
            if (towersStarsPrizeCfg == null)
            {
                return false;
            }
            uint currentStars = core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHundredsTowersStars;
            if (currentStars < towersStarsPrizeCfg.m_dwStarsCount)
            {
                return false;
            }
            if (hundredsTowersInfo.m_oStarBoxInfo.Contains(wBoxLevel))
            {
                return false;
            }
            return true;
        }
        public bool OpenStarsBox(ushort wBoxLevel)
        {
            if (!CanOpenStarsBox(wBoxLevel))
            {
                return false;
            }

            PtcC2GReq_OpenTowersStarBox ptc = (PtcC2GReq_OpenTowersStarBox)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_OpenTowersStarBox);
            ptc.m_wBoxLevel = wBoxLevel;
            return core.SendProtocol(ptc, false);
        }

        //更新百层塔信息日常刷新
        public void UpdateTowersInfoDayPass()
        {
            // Daily refresh: one attempt and no resets used. The run goes back to layer 1 with
            // stars, buffs, purchase flag and pending temporary rewards cleared. Unlike the reset
            // handler, it leaves m_bAlreadyTop and topLayer as they are.
            hundredsTowersInfo.m_bUsedToTheTop = false;
            hundredsTowersInfo.m_dwLeftCount = 1;
            hundredsTowersInfo.m_dwResetCount = 0;
            hundredsTowersInfo.m_dwCurrentLayer = 1;
            hundredsTowersInfo.m_wCurrentNpcID = 0;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_oRandomBuffList.Clear();
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_dwCurrentTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = false;
            hundredsTowersInfo.m_dwTempMoney = 0;
            hundredsTowersInfo.m_dwTempYuanbao = 0;
            hundredsTowersInfo.m_oTempItems.Clear();
        }

        public uint GetStarsByBoxLevel(ushort boxLevel)
        {
            // Returns 0 for a level without a config.
            uint starsNumber = 0;
            TowersStarsPrizeCfg towersStarsPrizeCfg = core.TableMgr.TowersStarsPrizeTable.GetTowersStarsPrizeCfg(boxLevel);
            if (towersStarsPrizeCfg == null)
            {
                return starsNumber;
            }
            return towersStarsPrizeCfg.m_dwStarsCount;
        }

        public void UpdateStarBoxInfo()
        {
            // Appends the next sequential level rather than a given one, which keeps the count
            // equal to the highest recorded level.
            hundredsTowersInfo.m_oStarBoxInfo.Add((ushort)(hundredsTowersInfo.m_oStarBoxInfo.Count + 1));
        }
        public ushort GetCurrentMaxBoxLevel()
        {
            return (ushort)hundredsTowersInfo.m_oStarBoxInfo.Count;
        }
        #endregion

        //添加获取加成的buff
        public void AddTowersRelatedAttr(CUnit unit)
        {
            // Only heroes get tower buffs, and not when their attribute component is derived
            // attributes or a copy of them.
            if( unit.UnitType != EUnitType.EUT_HERO ) 
            { 
                return; 
            }
            core.unit.IAttributes oAttr = unit.GetComponent(global::core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            if( oAttr is core.unit.DerivedAttributes || oAttr is core.unit.CopyDerivedAttributes ) 
            { 
                return; 
            }
            if (oAttr != null)
            {
                // Each call adds every buff again, so calling it twice on one unit stacks the
                // bonuses.
                int nSize = hundredsTowersInfo.m_oBuffList.Count;
                for( int i = 0 ; i < nSize ; ++i )
                {
                    TowersBuffValueInfo buff = hundredsTowersInfo.m_oBuffList[i];
                    EAttribute eAttr = buff.m_etype;
                    // A main-attribute buff goes to the percent version of its attribute. HP and
                    // max HP both map to max-HP percent, and the four attack and defence types map
                    // to their percent types. Any other type is added unchanged, as non-main buffs
                    // are.
                    if (buff.m_bIsMainAttr)
                    {
                        switch (eAttr)
                        {
                            case EAttribute.ATTR_MAX_HP:
                            case EAttribute.ATTR_HP:
                                eAttr = EAttribute.ATTR_MAX_HP_PERCENT;
                                break;
                            case EAttribute.ATTR_PHYSICS_ATTACK:
                                eAttr = EAttribute.ATTR_PHYSICS_ATTACK_PERCENT;
                                break;
                            case EAttribute.ATTR_PHYSICS_DEFENCE:
                                eAttr = EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT;
                                break;
                            case EAttribute.ATTR_MAGICAL_ATTACK:
                                eAttr = EAttribute.ATTR_MAGICAL_ATTACK_PERCENT;
                                break;
                            case EAttribute.ATTR_MAGICAL_DEFENCE:
                                eAttr = EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT;
                                break;
                        }
                        oAttr[eAttr] = oAttr[eAttr] + buff.m_nvalue;
                    }
                    else
                    {
                        oAttr[eAttr] = oAttr[eAttr] + buff.m_nvalue;
                    }
                }  
            }
        }

        #region 带有排名的协议
        //获得当前进度
        public bool GetCurrentTowersRank()
        {
            PtcC2MReq_GetCurrentTowersRank ptc = (PtcC2MReq_GetCurrentTowersRank)core.GetSendProtocolTemplate((uint)ENet.ENET_C2M_Req_GetCurrentTowersRank);
            return core.SendProtocol(ptc, false);
        }

        #endregion

        //胜利时判断有没有宝箱能打开. 可以打开时地下城塔胜利界面多出一个显示;
        public bool CanOpenSomeStarsBox()
        {
            bool canOpen = false;
            // Scans every box config and stops at the first one that CanOpenStarsBox allows.
            foreach (var kvp in core.TableMgr.TowersStarsPrizeTable.GetAllTowersStarsPrizeCfg())
            {
                if (CanOpenStarsBox(kvp.Key))
                {
                    canOpen = true;
                    break;
                }
            }
            return canOpen;
        }
        #region JumpTower

        /// <summary>
        /// 魔塔跳层
        /// </summary>
        /// <returns></returns>
        public bool JumpTower()
        {
            PtcC2GReq_JumpTower ptc = (PtcC2GReq_JumpTower)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_JumpTower);
            return core.SendProtocol(ptc, false);
        }


        private int GetMaxFightingGrade(int heroCount)
        {
            // Sums the best heroCount fighting grades among all heroes in the account. With no
            // more heroes than heroCount, every grade is summed; otherwise grades are sorted
            // highest first and the top heroCount are taken. Example: grades 5, 9, 2, 7, 4 with
            // heroCount 4 give 9+7+5+4 = 25.
            List<int> fightingGrade = new List<int>();

            foreach (var kvp in core.Account.AccountInfo.m_oAccountSummary.m_oHeroList)
            {
                HeroInfo heroInfo = kvp.Value;
                int powerGrade = core.Account.HeroDevelop.GetHeroFightingGradeForU3D(heroInfo.m_dwTemplateID);
                fightingGrade.Add(powerGrade);
            }
            int totalFightingGrade = 0;
            if (fightingGrade.Count <= heroCount)
            {
                foreach (var fg in fightingGrade)
                {
                    totalFightingGrade += fg;
                }
                return totalFightingGrade;
            }
            else
            {
                fightingGrade.Sort(
                    delegate(int lhs, int rhs)
                    {
                        return lhs > rhs ? -1 : lhs < rhs ? 1 : 0;
                    }
                    );

                for (int i = 0; i < heroCount; i++)
                {
                    totalFightingGrade += fightingGrade[i];
                }
            }

            return totalFightingGrade;
        }
        public bool CanShowJumpBtn()
        {
            //当前层可显示最大战力
            ushort mapId = (ushort)ToMapID(2, 3, hundredsTowersInfo.m_dwCurrentLayer);
            MapCfg cfg = core.MapTableMgr.GetMap(mapId);
            if (cfg == null || (cfg.MapType != EMapType.EMT_HUNDREDS_TOWERS && cfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS))
            {
                return false;
            }
            // The jump is offered when the best four heroes' combined grade reaches that map's
            // recommended power.
            int fglimit = GetMaxFightingGrade(4);
            {
                if ((uint)fglimit >= cfg.m_dwRecommendPower)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region 万层塔单层挑战
        //赢得单层挑战
        public bool WinOneTowerLayer()
        {
            PtcC2GReq_WinOneTowerLayer ptc = (PtcC2GReq_WinOneTowerLayer)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_WinOneTowerLayer);
            return core.SendProtocol(ptc, false);
        }
        //扫荡万层塔
        public bool SaoDangTower()
        {
            PtcC2GReq_SaoDangTower ptc = (PtcC2GReq_SaoDangTower)core.GetSendProtocolTemplate((uint)ENet.ENET_C2G_Req_SaoDangTower);
            return core.SendProtocol(ptc, false);
        }
        public void UpdateLayerBoxInfo(uint dwLayer)
        {
            // Records the layer whose box was received and remembers it as the box waiting to be
            // opened; SpecialLayerBoxGot reads the same set.
            hundredsTowersInfo.m_oLayerBoxInfo.Add(dwLayer);
            NeedOpenBoxLayer = dwLayer;
        }
        public void OnWinOnewTowerLayerSuccess(PtcG2CAck_WinOneTowerLayer protocol)
        {
            // Advances the run. Stars won are added to the purchasable total, while the run total
            // is replaced. The offered buffs become the info's random buff list, and this object's
            // m_oBuffList is pointed at that same list. Pending money, yuanbao and items are
            // replaced by this layer's rewards.
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wCurrentNpcID;
            hundredsTowersInfo.m_oRandomBuffList = protocol.m_oBuffList;
            hundredsTowersInfo.m_dwTotalStars += protocol.m_wAddedStars;
            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;
            if (protocol.m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
            {
                hundredsTowersInfo.m_bAlreadyTop = true;
            }
            m_oBuffList = protocol.m_oBuffList;
            m_dwMoney = protocol.m_dwMoney;
            m_dwYuanbao = protocol.m_dwYuanbao;
            m_oItems = protocol.m_oItems;
        }
        public void OnSaoDangTowerSuccess(PtcG2CAck_SaoDangTower protocol)
        {
            // Applies the sweep result: buffs, purchasable stars and purchase flag are cleared, no
            // attempts remain, and the current layer ends at 0. Pending rewards are replaced by
            // the sweep's, ready for GetThroughorSaoDangDropConf.
            hundredsTowersInfo.m_dwCurrentLayer = protocol.m_dwCurrentLayer;
            hundredsTowersInfo.m_wCurrentNpcID = protocol.m_wCurrentNpcID;
            hundredsTowersInfo.m_oBuffList.Clear();
            hundredsTowersInfo.m_dwTotalStars = 0;
            hundredsTowersInfo.m_bAlreadyBuy = false;
            hundredsTowersInfo.m_dwLeftCount = 0;
            hundredsTowersInfo.m_dwCurrentLayer = 0;
            hundredsTowersInfo.m_dwCurrentTotalStars = protocol.m_dwCurrentTotalStars;

            m_dwMoney = protocol.m_dwMoney;
            m_dwYuanbao = protocol.m_dwYuanbao;
            m_oItems = protocol.m_oItems;
        }
        public bool SpecialLayerBoxGot(uint layer)
        {
            return hundredsTowersInfo.m_oLayerBoxInfo.Contains(layer);
        }
        #endregion
    }
}
