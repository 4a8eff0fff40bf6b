// Part of the game-server stand-in: team invites and joins, and the black list, answered from the accounts it knows
// (the held accounts and the settings' arena opponents and escort rival):
//   PtcC2MReq_SendTeamInvite      a known account joins the asker's team (made, with the asker leading, if it has
//                          none: PtcM2CNtf_TeamFullData) at once (PtcM2CNtf_TeamMemberJoin); an unknown one, or the
//                          asker, is refused (PtcM2CNtf_TeamInviteFailReason: ECRC_TEAM_INVITE_FAILED, ECRC_TEAM_CANT_INVITE_SELF)
//   PtcC2MReq_SendJoinTeamRequestByRoleID, PtcC2MReq_SendJoinTeamRequest   the asker joins the team of that account
//                          (made if it leads none) or of that id (PtcM2CNtf_TeamFullData); an unknown account or team
//                          is refused (PtcM2CNtf_TeamJoinFailReason: ECRC_TEAM_NOT_EXIST)
//   PtcC2MReq_GetTeamSetting      the asker's team's setting (PtcM2CNtf_TeamConfig)
//   PtcC2MReq_RejectAllApply      (GameServer.Answers.cs) the team's applications, none left (PtcM2CNtf_TeamApplyList)
//   the team's leave       the member leaving or kicked out is taken off its team
//   PtcC2MReq_AddAccountToBlackList    a known account is put on the asker's black list (PtcM2CNtf_AfterAddBlackList);
//                          an unknown one is refused as a friend application is (ECRC_FRIEND_TARGET_NOT_EXIST)
//   PtcC2MReq_RemoveAccountFromBlackList   taken off the black list
//   RpcC2MReq_GetBlackAccounts    the black list, each account's name and level
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private uint m_dwNextTeamID = 1;
        // The teams made, by id.
        private Dictionary<uint, TeamData> m_oMapTeam = new Dictionary<uint, TeamData>();
        private Dictionary<ulong, List<ulong>> m_oMapAccountBlackList = new Dictionary<ulong, List<ulong>>();

        private void RegisterTeam(CServerProtocolCfgMgr oCfgMgr)
        {
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_SendTeamInvite.PROTOCOL_TYPE, (id, p, r) => TeamInvite(((PtcC2MReq_SendTeamInvite)p).m_qwRoleID));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_SendJoinTeamRequestByRoleID.PROTOCOL_TYPE, (id, p, r) => JoinTeam(KnownAccount(((PtcC2MReq_SendJoinTeamRequestByRoleID)p).m_qwRoleID), null));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_SendJoinTeamRequest.PROTOCOL_TYPE, (id, p, r) => JoinTeam(null, ((PtcC2MReq_SendJoinTeamRequest)p).m_dwTeamID));
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_GetTeamSetting.PROTOCOL_TYPE, OnGetTeamSetting);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_AddAccountToBlackList.PROTOCOL_TYPE, OnAddBlackList);
            oCfgMgr.AddProtocolHandlerDelegate(PtcC2MReq_RemoveAccountFromBlackList.PROTOCOL_TYPE, (id, p, r) => BlackList(CurAccountID()).Remove(((PtcC2MReq_RemoveAccountFromBlackList)p).m_qwAccountID));
        }

        private AccountInfo KnownAccount(ulong qwAccountID)
        {
            AccountInfo oAccount;
            return m_oMapAccountInfo.TryGetValue(qwAccountID, out oAccount) ? oAccount
                : m_oArenaOpponents.Append(m_oEscortRival).FirstOrDefault(a => a.m_qwAccountID == qwAccountID);
        }

        private static TeamMemberData TeamMember(AccountInfo oAccount)
        {
            AccountSummaryInfo oSummary = oAccount.m_oAccountSummary.m_oAccountSummaryInfo;
            return new TeamMemberData { m_qwRoleID = oAccount.m_qwAccountID, m_strRoleName = oSummary.m_strName, m_bIsOnline = true, m_wShenLevel = oSummary.m_wShenLevel,
                m_dwHeadImage = oSummary.m_dwHeadImageID, m_wLevel = oSummary.m_wLevel };
        }

        private TeamData TeamOf(ulong qwAccountID)
        {
            return m_oMapTeam.Values.FirstOrDefault(t => t.m_oAllMemberInfo.Any(m => m.m_qwRoleID == qwAccountID));
        }

        // The account's team, made with it leading if it is in none.
        private TeamData LeadTeam(AccountInfo oLeader)
        {
            TeamData oTeam = TeamOf(oLeader.m_qwAccountID);
            if (oTeam == null)
            {
                oTeam = new TeamData { m_dwTeamID = m_dwNextTeamID++, m_qwTeamLeaderID = oLeader.m_qwAccountID, m_oTeamLeaderMemberData = TeamMember(oLeader), m_strTeamName = oLeader.m_oAccountSummary.m_oAccountSummaryInfo.m_strName };
                oTeam.m_oAllMemberInfo.Add(TeamMember(oLeader));
                m_oMapTeam[oTeam.m_dwTeamID] = oTeam;
            }
            return oTeam;
        }

        private void SendTeam(TeamData oTeam)
        {
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamFullData { m_eTeamType = ETeamType.ETT_NORMAL_TEAM, m_bHasTeam = true, m_oTeamData = (TeamData)oTeam.Clone() }, 0, true);
        }

        private void TeamInvite(ulong qwRoleID)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            AccountInfo oInvited = KnownAccount(qwRoleID);
            if (oInvited == null || oInvited == oAccount || TeamOf(qwRoleID) != null)
            {
                ECliRetCode eReason = oInvited == oAccount ? ECliRetCode.ECRC_TEAM_CANT_INVITE_SELF : oInvited == null ? ECliRetCode.ECRC_TEAM_INVITE_FAILED : ECliRetCode.ECRC_TEAM_INVITEE_HAS_TEAM;
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamInviteFailReason { m_eReason = eReason, m_strRoleName = oInvited == null ? "" : oInvited.m_oAccountSummary.m_oAccountSummaryInfo.m_strName }, 0, true);
                return;
            }
            bool bNew = TeamOf(oAccount.m_qwAccountID) == null;
            TeamData oTeam = LeadTeam(oAccount);
            if (bNew)
            {
                SendTeam(oTeam);
            }
            TeamMemberData oMember = TeamMember(oInvited);
            oTeam.m_oAllMemberInfo.Add(oMember);
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamMemberJoin { m_eTeamType = ETeamType.ETT_NORMAL_TEAM, m_oMemberInfo = (TeamMemberData)oMember.Clone(), m_dwTeamPos = (uint)oTeam.m_oAllMemberInfo.Count - 1 }, 0, true);
        }

        // The asker joins the team the account leads (or is in), or the team of the id.
        private void JoinTeam(AccountInfo oLeader, uint? dwTeamID)
        {
            AccountInfo oAccount = m_oMapAccountInfo[CurAccountID()];
            TeamData oTeam = oLeader != null && oLeader != oAccount ? LeadTeam(oLeader) : null;
            if (dwTeamID.HasValue)
            {
                m_oMapTeam.TryGetValue(dwTeamID.Value, out oTeam);
            }
            if (oTeam == null || TeamOf(oAccount.m_qwAccountID) != null)
            {
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamJoinFailReason { m_eReason = oTeam == null ? ECliRetCode.ECRC_TEAM_NOT_EXIST : ECliRetCode.ECRC_TEAM_YOU_ALREADY_IN_TEAM }, 0, true);
                return;
            }
            oTeam.m_oAllMemberInfo.Add(TeamMember(oAccount));
            SendTeam(oTeam);
        }

        // The member leaves the team it is in (PtcC2MReq_LeaveTeam, PtcC2MReq_KickoutTeam); a team left empty is gone.
        private void LeaveTeam(ulong qwRoleID)
        {
            TeamData oTeam = TeamOf(qwRoleID);
            if (oTeam == null)
            {
                return;
            }
            oTeam.m_oAllMemberInfo.RemoveAll(m => m.m_qwRoleID == qwRoleID);
            if (oTeam.m_oAllMemberInfo.Count == 0)
            {
                m_oMapTeam.Remove(oTeam.m_dwTeamID);
            }
        }

        private void OnGetTeamSetting(uint dwProtocolID, object oProtocol, object oExtra)
        {
            TeamData oTeam = TeamOf(CurAccountID());
            if (oTeam != null)
            {
                m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_TeamConfig { m_eTeamType = ETeamType.ETT_NORMAL_TEAM, m_dwTeamID = oTeam.m_dwTeamID, m_oTeamSetting = (TeamSetting)oTeam.m_oTeamSetting.Clone() }, 0, true);
            }
        }

        private List<ulong> BlackList(ulong qwAccountID)
        {
            if (!m_oMapAccountBlackList.ContainsKey(qwAccountID))
            {
                m_oMapAccountBlackList[qwAccountID] = new List<ulong>();
            }
            return m_oMapAccountBlackList[qwAccountID];
        }

        private void OnAddBlackList(uint dwProtocolID, object oProtocol, object oExtra)
        {
            ulong qwAccountID = ((PtcC2MReq_AddAccountToBlackList)oProtocol).m_qwAccountID;
            List<ulong> oBlackList = BlackList(CurAccountID());
            bool bKnown = KnownAccount(qwAccountID) != null;
            if (bKnown && !oBlackList.Contains(qwAccountID))
            {
                oBlackList.Add(qwAccountID);
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, new PtcM2CNtf_AfterAddBlackList { m_eResult = bKnown ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_FRIEND_TARGET_NOT_EXIST }, 0, true);
        }

        // The black list's RPC: each account on it as a friend node.
        private void AnswerBlackList(CData roArg, CData roRes)
        {
            if (roArg is GetBlackAccountsArg)
            {
                ((GetBlackAccountsRes)roRes).m_oBlackAccountList = BlackList(CurAccountID()).Select(KnownAccount).Select(a => new ClientFriendNode
                {
                    m_qwAccountID = a.m_qwAccountID, m_strName = a.m_oAccountSummary.m_oAccountSummaryInfo.m_strName, m_wLevel = a.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel
                }).ToList();
            }
        }
    }
}
