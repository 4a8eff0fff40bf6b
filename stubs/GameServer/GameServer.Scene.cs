// The game-server stand-in's scenes, answered as the server answers the client's own requests:
//   after the login        a new account holds what settings.xml and the tables give it (NewAccountInfo); the account
//                          is put in the home map (ECD_HOME_MAP_ID): PtcR2CNtf_EnterScene, PtcG2CNtf_AfterEnterScene
//                          and PtcG2CNtf_StartScene at once (the client reports the home map loaded only after the
//                          second)
//   PtcC2GReq_EnterScene   PtcG2CNtf_BattleDrops for the map (the settings' drops: PVEState reads them as it enters),
//                          then PtcR2CNtf_EnterScene with a new scene id, the request's map and heroes (none if it
//                          names none), the account name map and the server's clock; a request for map 0 is refused
//                          (no answer)
//   guild maps             entered the same way: the guild camp (PtcC2GReq_EnterGuildCampMap, its hero) and the guild
//                          boss (PtcC2GReq_EnterGuildBossMap, its heroes) in the map table's map of that type, the
//                          guild war (PtcC2GReq_EnterGuildWarMap) in the map and with the heroes it names
//   PtcC2GNtf_NotifySceneLoadRate 100   PtcG2CNtf_AfterEnterScene (the same scene, map and notice) and
//                          PtcG2CNtf_StartScene
//   PtcC2BReq_WatchMatch   the enter notice for the settings' elite match map, its queue teams without the watcher,
//                          their account names; once it starts PtcG2CNtf_SyncAllUnitInfo with each player's hero
//   the arena              entered (PtcC2GReq_EnterScene of an EMT_OFFLINE_ARENA map) against the entrant at the
//                          request's rank, whose defence team (else its first four heroes) the enter notice holds
//                          (a rank no entrant holds refused, PtcX2CNtf_ErrorMessage ECRC_ARENA_ILLEGAL_RANK);
//                          PtcC2GReq_FinishArena: a win over an entrant ranked above takes its rank, and
//                          PtcM2CNtf_UpdateArenaRankInfo sends the account's arena data and rank; the revenge: see
//                          GameServer.Arena.cs; tao hua (an EMT_TAOHUA map): see GameServer.TaoHua.cs
//   the zheng ba           entered (PtcC2GReq_EnterScene of an EMT_ZHENGBA map) while a challenge of the day is left
//                          (else refused, PtcX2CNtf_ErrorMessage ECRC_ZHENGBA_DAY_NO_TIMES),
//                          against global.txt's ZhengBaDefaultHeroID heroes; PtcC2GReq_FinishZhengBa takes a challenge
//                          and adds its damage to the day's (PtcM2CNtf_UpdateZhengBaData,
//                          PtcG2CNtf_UpdateZhengBaDayBuyTimes)
//   PtcC2MReq_LeaveScene   PtcR2CNtf_LeaveScene for the scene left, then the home map again
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private Dictionary<ulong, AccountInfo> m_oMapAccountInfo = new Dictionary<ulong, AccountInfo>();
        // The last enter notice each account was sent, and whether the server waits for that scene's load.
        private Dictionary<ulong, PtcR2CNtf_EnterScene> m_oMapAccountScene = new Dictionary<ulong, PtcR2CNtf_EnterScene>();
        private HashSet<ulong> m_oLoadingAccounts = new HashSet<ulong>();
        private ulong m_qwNextSceneID = 1;
        private SecurityElement m_oSettings;
        // The settings' arena opponents, by rank.
        private List<AccountInfo> m_oArenaOpponents = new List<AccountInfo>();

        private void RegisterSceneHandlers(CServerProtocolCfgMgr oCfgMgr)
        {
            SecurityParser oParser = new SecurityParser();
            oParser.LoadXml(File.ReadAllText(Program.SettingsFile()));
            m_oSettings = oParser.ToXml();
            foreach (SecurityElement oOpponent in SecurityParser.GetAllChildElement(SecurityParser.FirstChildElement(m_oSettings, "arena"), "opponent"))
            {
                AccountInfo oInfo = SettingsAccount(oOpponent);
                oInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank = (uint)m_oArenaOpponents.Count + 1;
                m_oArenaOpponents.Add(oInfo);
            }
            RegisterQueueHandlers(oCfgMgr);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterScene.PROTOCOL_TYPE, OnEnterScene);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterGuildCampMap.PROTOCOL_TYPE, (id, p, r) => EnterMap(MapOfType(EMapType.EMT_GUILD_CAMP), new List<uint> { ((PtcC2GReq_EnterGuildCampMap)p).m_dwHeroID }));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterGuildBossMap.PROTOCOL_TYPE, (id, p, r) => EnterMap(MapOfType(EMapType.EMT_GUILD_BOSS), ((PtcC2GReq_EnterGuildBossMap)p).m_oHeroID));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_EnterGuildWarMap.PROTOCOL_TYPE, (id, p, r) => EnterMap((ushort)((PtcC2GReq_EnterGuildWarMap)p).m_dwMapID, ((PtcC2GReq_EnterGuildWarMap)p).m_oHeroID));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GNtf_NotifySceneLoadRate.PROTOCOL_TYPE, OnNotifySceneLoadRate);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_ReviveHero.PROTOCOL_TYPE, OnReviveHero);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2BReq_WatchMatch.PROTOCOL_TYPE, OnWatchMatch);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_LeaveScene.PROTOCOL_TYPE, OnLeaveScene);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_FinishArena.PROTOCOL_TYPE, OnFinishArena);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2GReq_FinishZhengBa.PROTOCOL_TYPE, OnFinishZhengBa);
            RegisterArenaHandlers(oCfgMgr);
            RegisterTaoHuaHandlers(oCfgMgr);
            RegisterEscort(oCfgMgr);
            RegisterTeam(oCfgMgr);
        }

        // A new account: the settings' heroes, gems, mails (numbered from 1), gold, yuan bao and shen level; the task
        // table's tasks its level is in, accepted; openfeature.txt's features its level and vip level reach without a
        // campaign; the arena rank after the ranked ones; the tower at its first layer with one climb left; zhengba.txt's
        // daily challenges; enchou.txt's type of the weekday (from Monday), each type's last level 0, as a day's refresh
        // leaves them; the settings' tao hua week's passes and auto-play states (by map type).
        private AccountInfo NewAccountInfo()
        {
            SecurityElement oAccount = SecurityParser.FirstChildElement(m_oSettings, "account");
            AccountInfo oInfo = new AccountInfo();
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = ulong.Parse(oAccount.Attribute("gold"));
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao.m_qwSystemPresentYuanBao = ulong.Parse(oAccount.Attribute("yuanbao"));
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wShenLevel = ushort.Parse(oAccount.Attribute("shenlevel"));
            oInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint = ushort.Parse(oAccount.Attribute("skillpoints"));
            oInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank = (uint)ArenaEntrants().Count() + 1;
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate = 1;
            oInfo.m_oAccountMainData.m_oHundredsTowersInfo.m_dwCurrentLayer = 1;
            oInfo.m_oAccountMainData.m_oHundredsTowersInfo.m_dwLeftCount = 1;
            oInfo.m_oAccountMainData.m_oTaoHuaData.m_dwWeekPassTimes = uint.Parse(oAccount.Attribute("taohuaweekpass"));
            oInfo.m_oAccountSummary.m_oZhengBaData.m_wRemainTimes = m_oTableMgr.ZhengBaTable.GetZhengBaConf(1).m_wZhengBaDayTimes;
            oInfo.m_oAccountMainData.m_oEnChouInfo.m_eTypeToday = m_oTableMgr.EnChouTable.GetEnChouCfg(1).m_oWeekOpenType[((int)DateTime.Now.DayOfWeek + 6) % 7];
            for (byte i = 0; i < (byte)EEnChouType.EECT_COUNT; i++)
            {
                oInfo.m_oAccountMainData.m_oEnChouInfo.m_oLastLevel[i] = 0;
            }
            AddHeroes(oInfo, oAccount);
            foreach (SecurityElement oAiState in SecurityParser.GetAllChildElement(oAccount, "aistate"))
            {
                oInfo.m_oAccountMainData.m_oMapAiState[Enum.Parse<EMapType>(oAiState.Attribute("map"))] = (byte)Enum.Parse<GameCore.EAutoPlayState>(oAiState.Attribute("state"));
            }
            foreach (SecurityElement oGem in SecurityParser.GetAllChildElement(oAccount, "gem"))
            {
                GemstoneData oGemData = new GemstoneData { m_dwGUID = uint.Parse(oGem.Attribute("guid")), m_dwItemID = uint.Parse(oGem.Attribute("id")) };
                foreach (string strAttr in oGem.Attribute("attrs").Split(' '))
                {
                    string[] aAttr = strAttr.Split(':');
                    oGemData.m_oCommonAttributes.Add(new AttributeData { m_eAttrType = (EAttribute)Enum.Parse(typeof(EAttribute), aAttr[0]), m_nValue = int.Parse(aAttr[1]) });
                }
                oInfo.m_oAccountSummary.m_oGemstones[oGemData.m_dwGUID] = oGemData;
            }
            MailBagDBData oMailBag = oInfo.m_oAccountSummary.m_oMailBag;
            foreach (SecurityElement oMail in SecurityParser.GetAllChildElement(oAccount, "mail"))
            {
                MailDataInfo oMailData = new MailDataInfo { m_dwMailID = ++oMailBag.m_dwMaxMailID, m_strMailName = oMail.Attribute("name"), m_strSenderName = oMail.Attribute("sender"),
                    m_strMailContent = oMail.Attribute("content"), m_dwSendTime = CSecTime.GetCurTime().GetTimeSec(), m_btCanDelete = 1, m_nGold = int.Parse(oMail.Attribute("gold")) };
                foreach (SecurityElement oItem in SecurityParser.GetAllChildElement(oMail, "item"))
                {
                    oMailData.m_oAttachment[uint.Parse(oItem.Attribute("id"))] = ushort.Parse(oItem.Attribute("count"));
                }
                oMailBag.m_oMailList[oMailData.m_dwMailID] = oMailData;
            }
            AccountSummaryInfo oSummary = oInfo.m_oAccountSummary.m_oAccountSummaryInfo;
            AcceptTasks(oInfo, -1);
            foreach (OpenFeatureCfg oCfg in m_oTableMgr.OpenFeatureTable.GetAllOpenFeatureCfg().Values)
            {
                if (oCfg.m_wOpenLevel <= oSummary.m_wLevel && oCfg.m_btVipLevel <= oSummary.m_btVipLevel && oCfg.m_wCampaignID == 0)
                {
                    oSummary.m_oOpenFeature.Add(oCfg.m_eFeatureType);
                }
            }
            return oInfo;
        }

        // An account a settings element names: its id, name and heroes.
        private static AccountInfo SettingsAccount(SecurityElement oElement)
        {
            AccountInfo oInfo = new AccountInfo { m_qwAccountID = ulong.Parse(oElement.Attribute("account")) };
            oInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = oElement.Attribute("name");
            AddHeroes(oInfo, oElement);
            return oInfo;
        }

        // The heroes a settings element names (template id, level, star, skill group:level pairs; kungfu at the first
        // level, white).
        private static void AddHeroes(AccountInfo oInfo, SecurityElement oAccount)
        {
            foreach (SecurityElement oHero in SecurityParser.GetAllChildElement(oAccount, "hero"))
            {
                HeroInfo oHeroInfo = new HeroInfo();
                oHeroInfo.m_dwTemplateID = uint.Parse(oHero.Attribute("id"));
                oHeroInfo.m_wLevel = ushort.Parse(oHero.Attribute("level"));
                oHeroInfo.m_wStarLevel = ushort.Parse(oHero.Attribute("star"));
                oHeroInfo.m_wKungfuLevel = (ushort)EQuality.QUALITY_WHITE;
                foreach (string strSkill in oHero.Attribute("skills").Split(' '))
                {
                    string[] aSkill = strSkill.Split(':');
                    oHeroInfo.m_oSkillLevel.Add(new SkillInfo { m_wSkillGroupID = ushort.Parse(aSkill[0]), m_wSkillLevel = ushort.Parse(aSkill[1]) });
                }
                oInfo.m_oAccountSummary.m_oHeroList[oHeroInfo.m_dwTemplateID] = oHeroInfo;
            }
        }

        // Who is ranked in the arena: the settings' opponents and the held accounts.
        private IEnumerable<AccountInfo> ArenaEntrants()
        {
            return m_oArenaOpponents.Concat(m_oMapAccountInfo.Values);
        }

        private ulong CurAccountID()
        {
            ulong qwAccountID;
            m_oMapSessionID2AccountID.TryGetValue(m_pNetServerProcessor.GetPeerLink(m_dwCurTcpLinkID).SessionID, out qwAccountID);
            return qwAccountID;
        }

        private void EnterHomeMap(ulong qwAccountID)
        {
            SendEnterScene(qwAccountID, (ushort)ECommonDefine.ECD_HOME_MAP_ID, new List<uint>(), new List<CQueueTeamInfo>());
            StartScene(qwAccountID);
        }

        private void SendEnterScene(ulong qwAccountID, ushort wMapID, List<uint> oVecHeroID, List<CQueueTeamInfo> oVecQueueTeamInfo, AccountInfo oEnemy = null, bool bIsRevenge = false)
        {
            PtcR2CNtf_EnterScene oPtc = new PtcR2CNtf_EnterScene();
            oPtc.m_qwSceneID = m_qwNextSceneID++;
            oPtc.m_wMapID = wMapID;
            oPtc.m_dwCurServerTime = CSecTime.GetCurTime().GetTimeSec();
            oPtc.m_nUtcOffsetSecond = CSecTime.m_nUtcOffsetSecond;
            oPtc.m_oNtfEnterSceneInfo.m_oVecHeroID.AddRange(oVecHeroID);
            oPtc.m_oNtfEnterSceneInfo.m_oMapAccountName[qwAccountID] = m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            oPtc.m_oNtfEnterSceneInfo.m_oVecQueueTeamInfo.AddRange(oVecQueueTeamInfo);
            oVecQueueTeamInfo.ForEach(o => oPtc.m_oNtfEnterSceneInfo.m_oMapAccountName[o.m_qwAccountID] = o.m_strAccountName);
            if (oEnemy != null)
            {
                // A fight against another side's heroes drops nothing (the finish screen reads the map's drops).
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_BattleDrops { m_wMapID = wMapID }, 0, true);
                oPtc.m_oNtfEnterSceneInfo.m_qwEnemyAccountID = oEnemy.m_qwAccountID;
                oPtc.m_oNtfEnterSceneInfo.m_bIsRevenge = bIsRevenge;
                oPtc.m_oNtfEnterSceneInfo.m_oEnemyHeros.AddRange(ArenaTeam(oEnemy));
                oPtc.m_oNtfEnterSceneInfo.m_oMapAccountName[oEnemy.m_qwAccountID] = oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            }
            SendHeroTeam(qwAccountID, wMapID, oVecHeroID);
            m_oMapAccountScene[qwAccountID] = oPtc;
            m_oLoadingAccounts.Add(qwAccountID);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oPtc, 0, true);
            Log("account {0} enters map {1} as scene {2}", qwAccountID, wMapID, oPtc.m_qwSceneID);
        }

        private void StartScene(ulong qwAccountID)
        {
            PtcR2CNtf_EnterScene oEnter = m_oMapAccountScene[qwAccountID];
            m_oLoadingAccounts.Remove(qwAccountID);
            SendGuildHeroUnits(m_dwCurTcpLinkID, qwAccountID, oEnter, false);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_AfterEnterScene { m_qwSceneID = oEnter.m_qwSceneID, m_wMapID = oEnter.m_wMapID, m_oNtfEnterSceneInfo = oEnter.m_oNtfEnterSceneInfo }, 0, true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_StartScene(), 0, true);
            if (oEnter.m_oNtfEnterSceneInfo.m_oVecQueueTeamInfo.Count > 0)
            {
                SendMatchUnits(oEnter.m_oNtfEnterSceneInfo.m_oVecQueueTeamInfo);
            }
        }

        // A match's fighters: each player's hero (the settings' elite match players'), at the Role table's HP, side by side.
        private void SendMatchUnits(List<CQueueTeamInfo> oVecQueueTeamInfo)
        {
            PtcG2CNtf_SyncAllUnitInfo oSync = new PtcG2CNtf_SyncAllUnitInfo();
            foreach (SecurityElement oPlayer in SecurityParser.GetAllChildElement(SecurityParser.FirstChildElement(m_oSettings, "elitematch"), "player"))
            {
                CQueueTeamInfo oTeamInfo = oVecQueueTeamInfo.Find(o => o.m_qwAccountID == ulong.Parse(oPlayer.Attribute("account")));
                if (oTeamInfo == null)
                {
                    continue;
                }
                uint dwHeroID = uint.Parse(oPlayer.Attribute("hero"));
                int nHP = m_oTableMgr.RoleTable.GetRoleTableCfg(dwHeroID).m_nHP;
                oSync.m_oVecUnitInfo.Add(new UnitInfo
                {
                    m_dwUnitID = (uint)oSync.m_oVecUnitInfo.Count + 1, m_bIsInScene = true, m_qwAccountID = oTeamInfo.m_qwAccountID, m_dwRoleTemplateID = dwHeroID,
                    m_oHeroInfo = new HeroInfo { m_dwTemplateID = dwHeroID, m_wLevel = 1, m_wStarLevel = 1 }, m_oPos = new FloatVector3 { m_fX = 18 + 4 * oSync.m_oVecUnitInfo.Count, m_fZ = 20 },
                    m_nMaxHP = nHP, m_nHP = nHP, m_strAccountName = oTeamInfo.m_strAccountName
                });
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oSync, 0, true);
        }

        private void OnEnterScene(uint dwProtocolID, object oProtocol, object oExtra)
        {
            PtcC2GReq_EnterScene oReq = (PtcC2GReq_EnterScene)oProtocol;
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(oReq.m_wMapID);
            if (oMapCfg != null && oMapCfg.m_eMapType == EMapType.EMT_ZHENGBA)
            {
                EnterZhengBa(oMapCfg, oReq.m_oEnterSceneInfo.m_oVecHeroID);
                return;
            }
            if (oMapCfg != null && oMapCfg.m_eMapType == EMapType.EMT_TAOHUA)
            {
                EnterTaoHuaMap(oMapCfg, oReq.m_oEnterSceneInfo);
                return;
            }
            if (oMapCfg == null || oMapCfg.m_eMapType != EMapType.EMT_OFFLINE_ARENA)
            {
                EnterMap(oReq.m_wMapID, oReq.m_oEnterSceneInfo.m_oVecHeroID);
                return;
            }
            // The arena: against the entrant at the rank asked for, if another holds it (a revenge: GameServer.Arena.cs).
            ulong qwAccountID = CurAccountID();
            AccountInfo oEnemy = ArenaEnemy(qwAccountID, oReq.m_oEnterSceneInfo);
            if (oEnemy == null)
            {
                Log("account {0}: no arena rank {1} to fight", qwAccountID, oReq.m_oEnterSceneInfo.m_dwRank);
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcX2CNtf_ErrorMessage { m_eErrorNo = ECliRetCode.ECRC_ARENA_ILLEGAL_RANK }, 0, true);
                return;
            }
            SendEnterScene(qwAccountID, oReq.m_wMapID, oReq.m_oEnterSceneInfo.m_oVecHeroID, new List<CQueueTeamInfo>(), oEnemy, oReq.m_oEnterSceneInfo.m_qwEnemyAccountID != 0);
        }

        // The zheng ba, while the account has a challenge left today: against its boss, global.txt's ZhengBaDefaultHeroID
        // heroes (level 1, star 1, skill group 1 at level 1).
        private void EnterZhengBa(MapCfg oMapCfg, List<uint> oVecHeroID)
        {
            ulong qwAccountID = CurAccountID();
            if (m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oZhengBaData.m_wRemainTimes == 0)
            {
                Log("account {0}: no zheng ba challenge left today", qwAccountID);
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcX2CNtf_ErrorMessage { m_eErrorNo = ECliRetCode.ECRC_ZHENGBA_DAY_NO_TIMES }, 0, true);
                return;
            }
            AccountInfo oBoss = new AccountInfo();
            oBoss.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = oMapCfg.m_strMapName;
            foreach (uint dwHeroID in m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_oZhengBaDefaultHeroID)
            {
                HeroInfo oHero = new HeroInfo { m_dwTemplateID = dwHeroID, m_wLevel = 1, m_wStarLevel = 1, m_wKungfuLevel = (ushort)EQuality.QUALITY_WHITE };
                oHero.m_oSkillLevel.Add(new SkillInfo { m_wSkillGroupID = 1, m_wSkillLevel = 1 });
                oBoss.m_oAccountSummary.m_oHeroList[dwHeroID] = oHero;
            }
            SendEnterScene(qwAccountID, oMapCfg.m_wMapID, oVecHeroID, new List<CQueueTeamInfo>(), oBoss);
        }

        // A zheng ba challenge's damage: one challenge of the day taken, the day's damage and best damage raised
        // (PtcM2CNtf_UpdateZhengBaData, PtcG2CNtf_UpdateZhengBaDayBuyTimes).
        private void OnFinishZhengBa(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            ZhengBaData oData = m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oZhengBaData;
            MapCfg oMapCfg = m_oTableMgr.MapCfgTable.GetMapCfg(m_oMapAccountScene[qwAccountID].m_wMapID);
            if (oMapCfg == null || oMapCfg.m_eMapType != EMapType.EMT_ZHENGBA || oData.m_wRemainTimes == 0)
            {
                return;
            }
            uint dwDamage = ((PtcC2GReq_FinishZhengBa)oProtocol).m_dwDamageValue;
            oData.m_wRemainTimes--;
            oData.m_dwDayAllDamage += dwDamage;
            oData.m_dwDayMaxDamage = Math.Max(oData.m_dwDayMaxDamage, dwDamage);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_UpdateZhengBaData { m_dwDayAllDamage = oData.m_dwDayAllDamage, m_dwDayMaxDamage = oData.m_dwDayMaxDamage }, 0, true);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcG2CNtf_UpdateZhengBaDayBuyTimes { m_wRemainTimes = oData.m_wRemainTimes, m_wBuyCount = oData.m_wBuyCount }, 0, true);
            Log("account {0} deals {1} zheng ba damage: {2} challenges left", qwAccountID, dwDamage, oData.m_wRemainTimes);
        }

        // The arena's result: a win over the entrant ranked above takes its rank, which takes the account's; the account's
        // arena data (its rank, the rank before, the rise and this battle, whose enemy a revenge names) goes back.
        private void OnFinishArena(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            PtcR2CNtf_EnterScene oEnter = m_oMapAccountScene[qwAccountID];
            AccountInfo oEnemy = ArenaEntrants().FirstOrDefault(a => a.m_qwAccountID == oEnter.m_oNtfEnterSceneInfo.m_qwEnemyAccountID);
            // A champion's fight and a queue's (in its row's map: tian ti, 3v3, 2v2) end as an arena's in the client but
            // move no rank.
            if (FinishChampion(oEnter) || oEnemy == null
                || m_oTableMgr.QueueTable.GetAllQueueCfg().Values.Any(c => c.m_oVecMapID.Contains(oEnter.m_wMapID)))
            {
                return;
            }
            bool bWin = ((PtcC2GReq_FinishArena)oProtocol).m_bResult;
            ArenaDBData oData = m_oMapAccountInfo[qwAccountID].m_oAccountSummary.m_oArenaData;
            ArenaDBData oEnemyData = oEnemy.m_oAccountSummary.m_oArenaData;
            oData.m_dwLastArenaRank = oData.m_dwArenaRank;
            if (bWin && oEnemyData.m_dwArenaRank < oData.m_dwArenaRank)
            {
                oData.m_dwArenaRank = oEnemyData.m_dwArenaRank;
                oEnemyData.m_dwArenaRank = oData.m_dwLastArenaRank;
            }
            oData.m_dwRaiseRank = oData.m_dwLastArenaRank - oData.m_dwArenaRank;
            oData.m_oArenaBattleInfoList.Add(new ArenaBattleInfo { m_qwEnemyAccountID = oEnemy.m_qwAccountID, m_strEnemyName = oEnemy.m_oAccountSummary.m_oAccountSummaryInfo.m_strName, m_btBeWinner = (byte)(bWin ? 1 : 0), m_dwBattleTime = CSecTime.GetCurTime().GetTimeSec() });
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_UpdateArenaRankInfo { m_oArenaData = (ArenaDBData)oData.Clone() }, 0, true);
            Log("account {0} {1} the arena against {2}: rank {3}", qwAccountID, bWin ? "wins" : "loses", oEnemy.m_qwAccountID, oData.m_dwArenaRank);
        }

        // The map table's (first) map of the type.
        private ushort MapOfType(EMapType eMapType)
        {
            foreach (MapCfg oMapCfg in m_oTableMgr.MapCfgTable.GetAllMapCfg().Values)
            {
                if (oMapCfg.m_eMapType == eMapType)
                {
                    return oMapCfg.m_wMapID;
                }
            }
            return 0;
        }

        private void EnterMap(ushort wMapID, List<uint> oVecHeroID)
        {
            ulong qwAccountID = CurAccountID();
            if (wMapID == 0)
            {
                Log("account {0}: entering map 0 refused", qwAccountID);
                return;
            }
            PtcG2CNtf_BattleDrops oDropPtc = new PtcG2CNtf_BattleDrops();
            oDropPtc.m_wMapID = wMapID;
            oDropPtc.m_oDrops = SettingsDrops();
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oDropPtc, 0, true);
            SendEnterScene(qwAccountID, wMapID, oVecHeroID, new List<CQueueTeamInfo>());
        }

        private void OnNotifySceneLoadRate(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            if (((PtcC2GNtf_NotifySceneLoadRate)oProtocol).m_dwLoadRate == 100 && m_oLoadingAccounts.Contains(qwAccountID))
            {
                StartScene(qwAccountID);
            }
        }

        // The elite match's players, by team; the watcher is not one of them.
        private void OnWatchMatch(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            SecurityElement oMatch = SecurityParser.FirstChildElement(m_oSettings, "elitematch");
            List<CQueueTeamInfo> oVecQueueTeamInfo = new List<CQueueTeamInfo>();
            foreach (SecurityElement oPlayer in SecurityParser.GetAllChildElement(oMatch, "player"))
            {
                CQueueTeamInfo oTeamInfo = new CQueueTeamInfo { m_qwAccountID = ulong.Parse(oPlayer.Attribute("account")), m_strAccountName = oPlayer.Attribute("name"), m_dwBattleTeamID = uint.Parse(oPlayer.Attribute("team")) };
                if (oTeamInfo.m_qwAccountID != qwAccountID)
                {
                    oVecQueueTeamInfo.Add(oTeamInfo);
                }
            }
            SendEnterScene(qwAccountID, ushort.Parse(oMatch.Attribute("map")), new List<uint>(), oVecQueueTeamInfo);
        }

        private void OnLeaveScene(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = CurAccountID();
            PtcR2CNtf_EnterScene oEnter = m_oMapAccountScene[qwAccountID];
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcR2CNtf_LeaveScene { m_qwSceneID = oEnter.m_qwSceneID, m_wMapID = oEnter.m_wMapID, m_qwAccountID = qwAccountID }, 0, true);
            EnterHomeMap(qwAccountID);
        }
    }
}
