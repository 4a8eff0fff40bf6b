/*
 * Client-side handler for the 2v2 arena. Most methods build a request stamped with the local
 * account ID and pass it to the core through SendProtocol or CallRpc. Some requests start from a
 * template fetched by numeric protocol ID; others are created fresh. The class also holds the
 * hero-selection state in CurBPStatus, which SetPK2V2HeroStatus, SetPK2V2Herolist and
 * SetPK2v2SelectHero edit in place. It answers local questions from config tables: the score level
 * for a ladder score, and whether the current server time falls in a daily open window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    /// <summary>
    /// 2V2
    /// </summary>
    public class CPK2V2Processor
    {
        /// <summary>
        /// Written only by GetTianTiScoreLevelCfg, as the points still needed to reach the next
        /// level. When the score is at or above every level's minimum, the loop never breaks, so
        /// the value from an earlier call is kept.
        /// </summary>
        private uint m_dwRemainScore;
        private CCore m_pCore;
        public bool forceShowAllCard;
        public List<DamageData> DamageDatas;
        public PtcG2CNtf_PK2V2Result result;

        public CPK2V2Processor(CCore pCore)
        {
            m_pCore = pCore;
        }

        /// <summary>
        /// Holds the result of the most recent GetTianTiScoreLevelCfg call, so call that first. It
        /// is 0 until any call has set it.
        /// </summary>
        public uint RemainScore { get { return m_dwRemainScore; } }

        //根据天梯赛分获取段位信息
        public PK2V2ScoreLevelCfg GetTianTiScoreLevelCfg(uint dwTianTiScore)
        {
            // The loop assumes the table enumerates levels by ascending m_dwMinScore. It keeps the
            // last level whose minimum is at or below the score and stops at the first level above
            // it. Example: minimums 0, 1000, 1500 and score 1200 return the 1000 level and set the
            // remaining score to 1500 - 1200 = 300.
            var ret = m_pCore.TableMgr.PK2V2ScoreLevelTable.GetAllPK2V2ScoreLevelCfg();
            // Returned as is when the score is below the first level's minimum, so the caller gets
            // a default-constructed config rather than null.
            PK2V2ScoreLevelCfg findCfg = new PK2V2ScoreLevelCfg();
            foreach (var v in ret)
            {
                if (dwTianTiScore < v.Value.m_dwMinScore)
                {
                    m_dwRemainScore = v.Value.m_dwMinScore - dwTianTiScore;
                    break;
                }
                findCfg = v.Value;
            }
            return findCfg;
        }

        //玩家是否在竞技场赛季内
        public void IsInPK2V2CurSeason()
        { }

        //得到竞技场赛季ID
        public uint GetCurSeason()
        {
            // The season start time field is returned as the season ID.
            return m_pCore.Account.AccountInfo.m_oAccountSummary.m_oNewPK2V2Data.m_oResultData.m_dwSeasonStartTime;
        }

        //排队start
        public void ApplyPK2V2Queue(ushort wQueueCfgID)
        {
            PtcC2BReq_ApplyPK2V2Queue oPtc = new PtcC2BReq_ApplyPK2V2Queue();
            oPtc.m_wQueueCfgID = wQueueCfgID;
            oPtc.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(oPtc, false);
        }

        //取消排队
        public void CancelQueue()
        {
            // The template is looked up by protocol ID 275 and cast to the request type, so the ID
            // and the cast type must change together.
            PtcC2MReq_QueueCancel oPtc = (PtcC2MReq_QueueCancel)m_pCore.GetSendProtocolTemplate(275);
            oPtc.m_eQueueType = EQueueType.EQT_PK2V2;
            m_pCore.SendProtocol(oPtc, false);
        }

        //请求竞技场数据
        public void GetPK2V2Data()
        {
            PtcC2GReq_GetPK2V2Data msg2v2 = new PtcC2GReq_GetPK2V2Data();
            m_pCore.SendProtocol(msg2v2, false);
        }
        //排队end

        //小队start
        //创建队伍 同意后进入准备界面
        public void CreatePK2V2Team(ushort wQueueCfgID)
        {
            PtcC2BReq_CreatePK2V2Team msg = new PtcC2BReq_CreatePK2V2Team();
            msg.m_wQueueCfgID = wQueueCfgID;
            msg.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(msg, false);
        }

        public void GetFullTeamData()
        {
            PtcC2BReq_GetFullTeamData msg = new PtcC2BReq_GetFullTeamData();
            msg.m_qwAccountID = m_pCore.Account.GetAccountID();
            msg.m_eTeamType = ETeamType.ETT_PK2V2_TEAM;
            m_pCore.SendProtocol(msg, false);
        }

        //邀请好友
        public bool InviteTeam(UInt64 qwAccountID)
        {
            PtcC2BReq_InvitePK2V2Team ptc = new PtcC2BReq_InvitePK2V2Team();
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            ptc.m_qwInviteeID = qwAccountID;
            m_pCore.SendProtocol(ptc, false);
            // Returns true as soon as the request is handed to SendProtocol; it says nothing about
            // whether the invite succeeded.
            return true;
        }

        //处理组队邀请
        public bool ReplyInviteTeam(UInt64 qwAccountID, bool accept,uint teamId)
        {
            // The reply carries this account as invitee, the given account as inviter, and the
            // team ID from the invite. m_eResult is always sent as success, and acceptance is
            // carried only by m_bAgree.
            PtcC2BReq_ReplyInvitePK2V2Team ptc = (PtcC2BReq_ReplyInvitePK2V2Team)m_pCore.GetSendProtocolTemplate(1141);            
            ptc.m_bAgree = accept;
            ptc.m_eResult = ECliRetCode.ECRC_SUCCESS;
            ptc.m_qwInviteeID = m_pCore.Account.GetAccountID();
            ptc.m_qwInviterID = qwAccountID;
            ptc.m_dwTeamID = teamId;
            m_pCore.SendProtocol(ptc, false);
            return true;
        }

        //离开队伍
        public bool LeaveTeam()
        {
            PtcC2BReq_LeavePK2V2Team ptc = new PtcC2BReq_LeavePK2V2Team();
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(ptc, false);
            return true;
        }

        //踢出队伍
        public bool KickOutTeam(UInt64 qwAccount)
        {
            PtcC2BReq_KickOutPK2V2Team ptc = new PtcC2BReq_KickOutPK2V2Team();
            // The team type is sent as the literal 3, not as an ETeamType value as in
            // GetFullTeamData and Pk2v2TeamReady.
            ptc.m_wTeamType =3;
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            ptc.m_qwKickOutAccountID = qwAccount;
            m_pCore.SendProtocol(ptc, false);
            return true;
        }
        //小队end

        /// <summary>
        /// ///////////////////创建战斗相关start
        /// 
        /// </summary>
        /// <param name="dwSeasonID"></param>
        /// <param name="type"></param>
        public void GetHistoryRanks(uint dwSeasonID,EPKType type,bool allServer)
        {
            // With allServer false, it sends the PtcC2MReq variant, which carries no account ID.
            // With allServer true, it sends the PtcC2BReq variant, which also carries the local
            // account ID.
            if (allServer == false)
            {
                PtcC2MReq_GetHistoryRankInfo req = new PtcC2MReq_GetHistoryRankInfo();
                req.m_eType = type;
                req.m_dwSeasonID = dwSeasonID;
                m_pCore.SendProtocol(req, false);
            }
            else
            {
                PtcC2BReq_GetHistoryRankInfo req = new PtcC2BReq_GetHistoryRankInfo();
                req.m_eType = type;
                req.m_qwAccountID = m_pCore.Account.GetAccountID();
                req.m_dwSeasonID = dwSeasonID;
                m_pCore.SendProtocol(req, false);
            }
        }

        //获取赛季信息
        public void GetRank(EPKType eType)
        {
            PtcC2BReq_GetPK2V2Rank ptc = new PtcC2BReq_GetPK2V2Rank();
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            ptc.m_ePKType = eType;
            m_pCore.SendProtocol(ptc, false);
        }

        /// <summary>
        /// Sends both history-rank variants for the same season. The raw type is cast to EPKType
        /// with no range check.
        /// </summary>
        public void TestGetHistoryRank(uint dwSeasonID,uint type)
        {
            {
                PtcC2MReq_GetHistoryRankInfo req = new PtcC2MReq_GetHistoryRankInfo();
                req.m_eType = (EPKType)type;
                req.m_dwSeasonID = dwSeasonID;
                m_pCore.SendProtocol(req, false);
            }
            {
                PtcC2BReq_GetHistoryRankInfo req = new PtcC2BReq_GetHistoryRankInfo();
                req.m_eType = (EPKType)type;
                req.m_qwAccountID = m_pCore.Account.GetAccountID();
                req.m_dwSeasonID = dwSeasonID;
                m_pCore.SendProtocol(req, false);
            }
        }

        /// <summary>
        /// qwBeginAcountID and dwCount are passed through unchanged for the server to page the
        /// top-rank list.
        /// </summary>
        public void GetTopAccount(EPKType eType, UInt64 qwBeginAcountID, uint dwCount)
        {
            PtcC2BReq_GetPK2V2TopRankAccountList ptc = new PtcC2BReq_GetPK2V2TopRankAccountList();
            ptc.m_ePKType = eType;
            ptc.m_qwAccountID = m_pCore.Account.GetAccountID();
            ptc.m_qwBeginAccountID = qwBeginAcountID;
            ptc.m_dwCount = dwCount;
            m_pCore.SendProtocol(ptc, false);
        }

        /// <summary>
        /// Returns null for a null list, otherwise a new list. A friend matches on an exact name,
        /// on the account ID written in decimal (for example, name "12345" matches ID 12345), or on
        /// a name containing the text. An empty search string is contained in every name, so it
        /// returns every friend.
        /// </summary>
        public List<CollectionInviteInfo> GetNearNamePlayer(List<CollectionInviteInfo> friends,string name)
        {
            if (null == friends )
            {
                return null;
            }
            List<CollectionInviteInfo> ret = new List<CollectionInviteInfo>();
            for (int i = 0; i < friends.Count; ++i)
            {
                if (friends[i].m_strAccountName == name || friends[i].m_qwAccountID.ToString() == name || friends[i].m_strAccountName.Contains(name))
                {
                    ret.Add(friends[i]);
                }
            }
            return ret;
        }

        public bool GetInviteList()
        {
            GetInviteListArg oInfo = new GetInviteListArg();

            oInfo.m_eCollectionType = ECollectionType.COLLECTION_BATTLE_FIELD;
            oInfo.m_eTeamType = ETeamType.ETT_PK2V2_TEAM;

            // The result is whatever CallRpc returns for RPC 578; the invite list itself arrives
            // elsewhere.
            return m_pCore.CallRpc(578, oInfo, false);
        }

        public bool DuringOpenTime()
        {
            // Windows come from global config entry 1. Each entry is "begin-end", and both parts
            // are parsed with TimeSpan.Parse. An empty list returns false.
            List<string> openTimes = m_pCore.TableMgr.GlobalPK2V2Table.GetGlobalPK2V2Cfg(1).m_oEveryDayOpenTime;
            foreach (var v in openTimes)
            {
                string[] cells = v.Split('-');         
                TimeSpan begin = TimeSpan.Parse(cells[0]);
                TimeSpan end = TimeSpan.Parse(cells[1]);     
                // Uses the core's rough server time of day, not the device clock, and reads it
                // again for each window.
                TimeSpan now = m_pCore.GetRoughCurrentServerDateTime().TimeOfDay;                

                // The window includes its start and excludes its end. With "10:00-12:00", 10:00 is
                // open and 12:00 is closed. A window written with begin later than end can never
                // match, because both tests cannot hold together.
                if (((now - begin).Ticks >= 0) && ((end - now).Ticks > 0))
                {
                    return true;
                }
            }
            return false;
        }

        //竞技场选将报文///////////////////////////////////////////////

        public void GetPick2V2HeroStatus(uint matchId)
        {
            // Asks the server for the hero-selection state of one match, using template 1432.
            PtcC2BReq_GetPick2V2HeroStatus msg = (PtcC2BReq_GetPick2V2HeroStatus)m_pCore.GetSendProtocolTemplate(1432);
            msg.m_qwAccountID = m_pCore.Account.GetAccountID();
            msg.m_dwMatchID = matchId;
            m_pCore.SendProtocol(msg, false);
        }

        //广场推送另一个玩家选择到英雄
        public void SetPK2V2HeroStatus(uint heroid, E2V2HeroStatus status,int postion)
        {
            // A position at or past the end of the slot list is ignored rather than raising an
            // error. Otherwise the slot's hero ID and status are overwritten first.
            if (postion >= CurBPStatus.m_oHeroStatus.Count)
            {
                return;
            }
            CurBPStatus.m_oHeroStatus[postion].m_dwHeroID = heroid;
            CurBPStatus.m_oHeroStatus[postion].m_eHeroStatus = status;
            // Each of the four pick statuses does three things for its player. It clears that
            // player's pending selection to -1, records the player's account as having picked, and
            // appends the hero to that player's hero list. Any other status only updates the slot.
            if (status == E2V2HeroStatus.EVHS_BLUE1_PICK)
            {
                CurBPStatus.m_nBlueSelectPosition1 = -1;
                CurBPStatus.m_oAlreadyPickAccountID.Add(CurBPStatus.m_qwBlueAccountID1);
                CurBPStatus.m_oBlueHeroList1.Add(heroid);
            }
            if (status == E2V2HeroStatus.EVHS_BLUE2_PICK)
            {
                CurBPStatus.m_nBlueSelectPosition2 = -1;
                CurBPStatus.m_oAlreadyPickAccountID.Add(CurBPStatus.m_qwBlueAccountID2);
                CurBPStatus.m_oBlueHeroList2.Add(heroid);
            }
            if (status == E2V2HeroStatus.EVHS_RED1_PICK)
            {
                CurBPStatus.m_nRedSelectPosition1 = -1;
                CurBPStatus.m_oAlreadyPickAccountID.Add(CurBPStatus.m_qwRedAccountID1);
                CurBPStatus.m_oRedHeroList1.Add(heroid);
            }
            if (status == E2V2HeroStatus.EVHS_RED2_PICK)
            {
                CurBPStatus.m_nRedSelectPosition2 = -1;
                CurBPStatus.m_oAlreadyPickAccountID.Add(CurBPStatus.m_qwRedAccountID2);
                CurBPStatus.m_oRedHeroList2.Add(heroid);
            }
        }

        /// <summary>
        /// The caller's list is stored by reference, so later changes to it show up in CurBPStatus.
        /// An account ID that matches several slots replaces every matching list; an unmatched ID
        /// changes nothing.
        /// </summary>
        public void SetPK2V2Herolist(UInt64 accountId, List<uint> heroList)
        {
            if (CurBPStatus.m_qwRedAccountID1 == accountId)
            {
                CurBPStatus.m_oRedHeroList1 = heroList;
            }
            if (CurBPStatus.m_qwRedAccountID2 == accountId)
            {
                CurBPStatus.m_oRedHeroList2 = heroList;
            }
            if (CurBPStatus.m_qwBlueAccountID1 == accountId)
            {
                CurBPStatus.m_oBlueHeroList1 = heroList;
            }
            if (CurBPStatus.m_qwBlueAccountID2 == accountId)
            {
                CurBPStatus.m_oBlueHeroList2 = heroList;

            }
        }

        public void SetPK2v2SelectHero(UInt64 accountId, int heroPosition)
        {
            // Account ID 0 resets all four pending selections to -1 and skips the per-account
            // matching.
            if (0 == accountId)
            {
                CurBPStatus.m_nBlueSelectPosition1 = -1;
                CurBPStatus.m_nBlueSelectPosition2 = -1;
                CurBPStatus.m_nRedSelectPosition1 = -1;
                CurBPStatus.m_nRedSelectPosition2 = -1;
                return;
            }
            // The four checks are independent, so an account listed in more than one slot has its
            // position set in each.
            if (CurBPStatus.m_qwBlueAccountID1 == accountId)
            {
                CurBPStatus.m_nBlueSelectPosition1 = heroPosition;
            }
            if (CurBPStatus.m_qwBlueAccountID2 == accountId)
            {
                CurBPStatus.m_nBlueSelectPosition2 = heroPosition;
            }
            if (CurBPStatus.m_qwRedAccountID1 == accountId)
            {
                CurBPStatus.m_nRedSelectPosition1 = heroPosition;
            }
            if (CurBPStatus.m_qwRedAccountID2 == accountId)
            {
                CurBPStatus.m_nRedSelectPosition2 = heroPosition;
            }
        }

        PtcB2CNtf_ReadyPick2V2Hero realStatus;
        /// <summary>
        /// Created on first read, so callers never get null. Assigning null makes the next read
        /// start from a fresh, empty status.
        /// </summary>
        public PtcB2CNtf_ReadyPick2V2Hero CurBPStatus
        {
            get {
                if (null == realStatus)
                {
                    realStatus = new PtcB2CNtf_ReadyPick2V2Hero();
                }
                return realStatus;
            }
            set {  realStatus = value; }
        }

        //玩家找到对局，准备选将
        public void Pk2v2TeamReady(bool isReady)
        {
            // Uses template 1135 and marks the team type as the 2v2 team.
            PtcC2BReq_TeamReady msg = (PtcC2BReq_TeamReady)m_pCore.GetSendProtocolTemplate(1135);
            msg.m_bReady = isReady;
            msg.m_eType = ETeamType.ETT_PK2V2_TEAM;
            msg.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(msg, false);
        }

        //客户端交换英雄位置
        public void MoveHero(uint matchId, uint heroId1,uint heroId2)
        {
            // The template and the RPC go through the singleton core, while the account ID comes
            // from m_pCore.
            CCore core = CSingletonCore.Instance().Core;
            MoveHeroArg oInfo = (MoveHeroArg)core.GetSendProtocolTemplate(1448);
            oInfo.m_dwMatchID = matchId;
            oInfo.m_dwHeroID1 = heroId1;
            oInfo.m_dwHeroID2 = heroId2;
            oInfo.m_qwAccountID = m_pCore.Account.GetAccountID();
            // The RPC ID 1448 matches the template ID used above.
            core.CallRpc(1448, oInfo, false);
        }

        //英雄选择position 时会修改英雄状态 将此英雄设置为已选择
        public void Pick2V2Hero(uint matchId, int position)
        {
            CCore core = CSingletonCore.Instance().Core;
            Pick2V2HeroArg oInfo = (Pick2V2HeroArg)core.GetSendProtocolTemplate(1436);
            oInfo.m_dwMatchID = matchId;
            oInfo.m_nPosition = position;
            oInfo.m_qwAccountID = m_pCore.Account.GetAccountID();
            // Sent as RPC 1436 with the slot position, not a hero ID.
            core.CallRpc(1436, oInfo, false);
        }

        //玩家选择将之后将position 设置为公共状态
        public void Select2V2Hero(uint matchId, int position)
        {
            CCore core = CSingletonCore.Instance().Core;
            Select2V2HeroArg oInfo = (Select2V2HeroArg)core.GetSendProtocolTemplate(1470);
            oInfo.m_nPosition = position;
            oInfo.m_dwMatchID = matchId;
            oInfo.m_qwAccountID = m_pCore.Account.GetAccountID();
            // Same shape as Pick2V2Hero, but goes through RPC 1470.
            core.CallRpc(1470, oInfo, false);
        }

        //获取某position 选择状态
        public E2V2HeroStatus GetPK2V2Hero(int position, List<PK2V2Hero> allPk2v2Heros)
        {
            // Indexes the caller's list directly with no bounds check, unlike SetPK2V2HeroStatus.
            // A position outside the list raises ArgumentOutOfRangeException.
            return allPk2v2Heros[(int)position].m_eHeroStatus;
        }

        //取消选择
        public void Deselect2V2Hero(uint matchId)
        {
            CCore core = CSingletonCore.Instance().Core;
            // The template comes from the singleton core, but the request is sent through
            // m_pCore.SendProtocol rather than CallRpc.
            PtcC2BReq_Deselect2V2Hero oInfo = (PtcC2BReq_Deselect2V2Hero)core.GetSendProtocolTemplate(1471);
            oInfo.m_dwMatchID = matchId;
            oInfo.m_qwAccountID = m_pCore.Account.GetAccountID();
            m_pCore.SendProtocol(oInfo, false);
        }

    }
}
