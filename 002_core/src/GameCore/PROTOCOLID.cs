namespace GameCore
{
    /// <summary>
    /// Team protocol ids, each the PROTOCOL_TYPE of the class named beside it. Constants rather
    /// than an enum, since callers pass them straight to GetSendProtocolTemplate(uint).
    /// </summary>
    public static class PROTOCOLID
    {
        public const uint PTC_C2M_REQ_SENDTEAMINVITE = 240;              // PtcC2MReq_SendTeamInvite
        public const uint PTC_C2M_REQ_SENDJOINTEAMREQUEST = 241;         // PtcC2MReq_SendJoinTeamRequest
        public const uint PTC_C2M_REQ_SENDJOINTEAMREQUESTBYROLEID = 242; // PtcC2MReq_SendJoinTeamRequestByRoleID
        public const uint PTC_C2M_REQ_LEAVETEAM = 243;                   // PtcC2MReq_LeaveTeam
        public const uint PTC_C2M_REQ_KICKOUTTEAM = 244;                 // PtcC2MReq_KickoutTeam
        public const uint PTC_C2M_REQ_CHANGETEAMLEADER = 246;            // PtcC2MReq_ChangeTeamLeader
        public const uint PTC_C2M_REQ_GETAPPLYLIST = 248;                // PtcC2MReq_GetApplyList
        public const uint PTC_C2M_NTF_ANSWERINVITE = 254;                // PtcC2MNtf_AnswerInvite
        public const uint PTC_C2M_REQ_TEAMCHANGENAME = 262;              // PtcC2MReq_TeamChangeName
        public const uint PTC_C2M_REQ_ACCEPTAPPLY = 522;                 // PtcC2MReq_AcceptApply
        public const uint PTC_C2M_REQ_REJECTAPPLY = 532;                 // PtcC2MReq_RejectApply
        public const uint PTC_C2M_REQ_REJECTALLAPPLY = 533;              // PtcC2MReq_RejectAllApply
    }
}
