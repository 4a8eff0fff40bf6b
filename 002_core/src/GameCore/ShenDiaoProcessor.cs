/*
 * Sends the client's requests for a team-based map-copy mode and answers a few questions from
 * local team and chapter data. Most actions build one protocol, often stamped with the player's
 * own account ID, hand it to the core, and ignore whether the send worked. Map choices are turned
 * into queue config IDs through the chapter manager, and a result of 0 makes the action return
 * false without sending. Team queries read the map-copy team the player belongs to.
 */
using System.Collections.Generic;

namespace GameCore
{
    public class ShenDiaoProcessor
    {
        CCore m_pCore;

        public BattleDropInfo ExtraReward;

        public ShenDiaoProcessor(CCore pCore)
        {
            m_pCore = pCore;
        }



        /// <summary>
        /// Returns the chapter manager's own lists; callers change that shared data if they edit
        /// the result.
        /// </summary>
        public List<ushort> GetAllShenDiaoSingleMapID()
        {
            return m_pCore.ChapterMgr.VecAllShenDiaoSingleMapID;
        }

        public List<ushort> GetAllShenDiaoMultiMapCopy()
        {
            return m_pCore.ChapterMgr.VecAllShenDiaoMultiMapID;
        }

        /// <summary>
        /// Defers entirely to the campaign's entry check for the map.
        /// </summary>
        public bool CanEnterMission(ushort wMapID)
        {
            return m_pCore.GetCampaign().CanEnterMission(wMapID);
        }

        public void BuyShenDiaoExtraRewardCount()
        {
            PtcC2GReq_BuyShenDiaoExtraRewardCount ptc = new PtcC2GReq_BuyShenDiaoExtraRewardCount();

            m_pCore.SendProtocol(ptc);
        }

        /// <summary>
        /// Sends the player's ready flag for the map-copy team.
        /// </summary>
        public void ReadyMutiMapCopy(bool bReady)
        {
            PtcC2BReq_ReadyMapCopyTeam oPtc = new PtcC2BReq_ReadyMapCopyTeam();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_bReady = bReady;

            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Always marks the player ready before asking to start, so the start request follows a
        /// ready message.
        /// </summary>
        public void StartMutiMapCopy(bool bByQueueMatch)
        {
            ReadyMutiMapCopy(true);

            PtcC2BReq_StartMapCopyTeam oPtc = new PtcC2BReq_StartMapCopyTeam();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_bByQueueMatch = bByQueueMatch;
            m_pCore.SendProtocol(oPtc);
        }

        public void CancelBattleState()
        {
            PtcC2BReq_CancelBattleState oPtc = new PtcC2BReq_CancelBattleState();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Returns 0 when the player has no map-copy team. Otherwise it takes the smallest max
        /// queue config ID among the team's member settings and maps it back to a map ID.
        /// </summary>
        public ushort GetMaxCanEnterMapID()
        {
            CTeamInfo oTeamInfo = m_pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_MAP_COPY_TEAM).GetTeamInfoByRoleID(m_pCore.Account.GetAccountID());
            if(oTeamInfo == null)
            {
                return 0;
            }

            // Starting at ushort.MaxValue lets any member's value replace it. With no members,
            // MaxValue itself is passed on.
            ushort wQueueCfgID = ushort.MaxValue;
            foreach (var pair in oTeamInfo.GetTeamSetting().m_oMapAccountTeamSetting)
            {
                if (wQueueCfgID > pair.Value.m_wMaxQueueCfgID)
                {
                    wQueueCfgID = pair.Value.m_wMaxQueueCfgID;
                }
            }

            // Members with 4 and 6 as max queue config give 4, so the team is limited by its
            // weakest member.
            ushort wMaxMapID = m_pCore.ChapterMgr.GetShenDiaoMapIDByQueueCfgID(wQueueCfgID);
            return wMaxMapID;
        }

        /// <summary>
        /// Asks the server for teams queued on the map's queue config. It returns false only when
        /// the map has no queue config.
        /// </summary>
        public bool FindMapCopyTeam(ushort wMapID)
        {
            ushort wQueueCfgID = m_pCore.ChapterMgr.GetShenDiaoQueueCfgIDByMapID(wMapID);
            if (wQueueCfgID == 0)
            {
                return false;
            }

            PtcC2BReq_FindMapCopyTeam oPtc = new PtcC2BReq_FindMapCopyTeam();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_wQueueCfgID = wQueueCfgID;
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        /// <summary>
        /// Joins by team and queue IDs. It always returns true, whatever the send result.
        /// </summary>
        public bool JoinTeam(ushort wQueueCfgID, uint dwTeamID)
        {
            PtcC2GReq_JoinMapCopyTeam ptc = new PtcC2GReq_JoinMapCopyTeam();
            ptc.m_dwTeamID = dwTeamID;
            ptc.m_wQueueCfgID = wQueueCfgID;
            m_pCore.SendProtocol(ptc);

            return true;
        }

        public void GetFullTeamData()
        {
            PtcC2BReq_GetFullTeamData oPtc = new PtcC2BReq_GetFullTeamData();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_eTeamType = ETeamType.ETT_MAP_COPY_TEAM;
            m_pCore.SendProtocol(oPtc);
        }

        public bool LeaveTeam()
        {
            PtcC2BReq_LeaveTeam ptc = new PtcC2BReq_LeaveTeam();
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(ptc);
            return true;
        }

        /// <summary>
        /// Only a null list is rejected; team size and hero ownership are not checked here.
        /// </summary>
        public bool SelectHero(List<uint> oVecHeroID)
        {
            if (oVecHeroID == null)
            {
                return false;
            }
            PtcC2GReq_TeamMapCopyHero ptc = new PtcC2GReq_TeamMapCopyHero();
            ptc.m_oVecHeroID = oVecHeroID;
            m_pCore.SendProtocol(ptc);
            return true;
        }

        /// <summary>
        /// Changes the team's chosen map by its queue config ID; 0 means the map has no queue and
        /// nothing is sent.
        /// </summary>
        public bool SelectMapID(ushort wMapID)
        {
            ushort wQueueCfgID = m_pCore.ChapterMgr.GetShenDiaoQueueCfgIDByMapID(wMapID);
            if (wQueueCfgID == 0)
            {
                return false;
            }

            PtcC2BReq_SelectTeamMapCopyMapID oPtc = new PtcC2BReq_SelectTeamMapCopyMapID();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_wQueueCfgID = wQueueCfgID;
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        public void CancelQueue()
        {
            // Takes the core's registered template for protocol 275 and casts it, then sets only
            // the queue type before sending.
            PtcC2MReq_QueueCancel oPtc = (PtcC2MReq_QueueCancel)(m_pCore.GetSendProtocolTemplate(275u));
            oPtc.m_eQueueType = EQueueType.EQT_SHEN_DIAO;
            m_pCore.SendProtocol(oPtc);
        }

        public bool InviteTeam(ulong qwAccountID)
        {
            PtcC2BReq_InviteMapCopyTeam oPtc = new PtcC2BReq_InviteMapCopyTeam();
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            oPtc.m_qwInviteeID = qwAccountID;
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        public bool KickOutTeam(ulong qwAccountID)
        {
            PtcC2BReq_KickOutTeam oPtc = new PtcC2BReq_KickOutTeam();
            oPtc.m_qwKickOutAccountID = qwAccountID;
            oPtc.m_qwAccountID= m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        /// <summary>
        /// Creates a team on the map's queue config; false only when the map has no queue config.
        /// </summary>
        public bool CreateTeam(ushort wMapID)
        {
            ushort wQueueCfgID = m_pCore.ChapterMgr.GetShenDiaoQueueCfgIDByMapID(wMapID);
            if(wQueueCfgID == 0)
            {
                return false;
            }

            PtcC2GReq_CreateMapCopyTeam oPtc = new PtcC2GReq_CreateMapCopyTeam();
            oPtc.m_wQueueCfgID = wQueueCfgID;
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        /// <summary>
        /// Resolves each queued hero ID through the account, keeping queue order.
        /// </summary>
        public List<HeroInfo> GetTeamHeroInfoList(AccountTeamSetting setting)
        {
            List<HeroInfo> oVecHeroInfo = new List<HeroInfo>();
            for (int i = 0; i < setting.m_oVecHeroQueueData.Count; i++)
            {
                oVecHeroInfo.Add(m_pCore.Account.GetSingleHero(setting.m_oVecHeroQueueData[i].m_dwHeroID));
            }

            return oVecHeroInfo;
        }

        /// <summary>
        /// Lists the chapter-type-4 maps the player may enter. With mapID 0 it uses campaign
        /// progress: all missions of earlier chapters, the current chapter's missions before the
        /// current index, and the current mission only if the player's shen level meets the map's
        /// requirement.
        /// </summary>
        public List<ushort> GetAllCanEnterMapID(ushort mapID)
        {
            List<ushort> oVecMapID = new List<ushort>();
            if (mapID == 0)
            {
                // Example: chapter 3 at index 2 gives all of chapters 1 and 2, missions 0 and 1 of
                // chapter 3, and mission 2 if the level is met.
                int chapterID = m_pCore.GetCampaign().GetCurChapterID(4);
                int indexInChapter = m_pCore.GetCampaign().GetCurrentIndexInChapter(4);
                for (int i = 1; i < chapterID; i++)
                {
                    CampaignChapter oChapter = m_pCore.ChapterMgr.GetChapter(i, 4);
                    oVecMapID.AddRange(oChapter.Missions);
                }

                CampaignChapter oCurChapter = m_pCore.ChapterMgr.GetChapter(chapterID, 4);
                for (int i = 0; i < indexInChapter; i++)
                {
                    oVecMapID.Add(oCurChapter.Missions[i]);
                }

                MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(oCurChapter.Missions[indexInChapter]);
                if(m_pCore.Account.GetShenLevel() >= oMapCfg.m_wShenLevel)
                {
                    oVecMapID.Add(oCurChapter.Missions[indexInChapter]);
                }
            }
            else
            {
                // With a given map, earlier chapters are included whole, then the map's own
                // chapter up to and including the map.
                CampaignChapter oChapter = m_pCore.ChapterMgr.GetChapterByMapID(mapID);
                for (int i = 1; i < oChapter.m_wChapterID; i++)
                {
                    CampaignChapter oPreChapter = m_pCore.ChapterMgr.GetChapter(i, 4);
                    oVecMapID.AddRange(oPreChapter.Missions);
                }

                // The loop adds before it compares, so the target map itself is in the result. If
                // the map is not in the chapter's list, the whole chapter is added.
                for (int i = 0; i < oChapter.Missions.Count; i++)
                {
                    oVecMapID.Add(oChapter.Missions[i]);
                    if (oChapter.Missions[i] == mapID)
                    {
                        break;
                    }
                }
            }

            return oVecMapID;
        }

        public string GetPlayerName(ulong accountID)
        {
            CTeamInfo oTeamInfo = m_pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_MAP_COPY_TEAM).GetTeamInfoByRoleID(m_pCore.Account.GetAccountID());
            // Returns an empty name when the player is not in a team.
            if (oTeamInfo == null)
            {
                return string.Empty;
            }
            // Searches only the player's own team, matching the role ID against the given account
            // ID.
            List<TeamMemberData> oTeam = oTeamInfo.GetAllTeamMemberData();
            for (int i = 0; i < oTeam.Count; i++)
            {
                if (oTeam[i].m_qwRoleID == accountID)
                {
                    return oTeam[i].m_strRoleName;
                }
            }

            return string.Empty;
        }

        public bool GetInviteList()
        {
            GetInviteListArg oArg = new GetInviteListArg();
            oArg.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;
            oArg.m_eTeamType = ETeamType.ETT_MAP_COPY_TEAM;
            // Requests the battle-field invite list for map-copy teams through RPC ID 578. False
            // means the call could not be made.
            if (!m_pCore.CallRpc(578u, oArg))
            {
                return false;
            }
            return true;
        }
    }
}
