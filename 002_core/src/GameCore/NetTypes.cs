namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum NetTypes
    {
        eMSC_ChooseTitle = 1302,                // RpcC2MReq_ChooseEliteTitle
        ePTCNID_M2C_ChooseEliteTitle = 1303,    // PtcM2CNtf_ChooseEliteTitle
        eMSC_PayRespect = 1304,                 // RpcC2MReq_PayRespect
        ePTCID_EliteMatchFollow = 1305,         // PtcC2BReq_FollowMatch
        eMSC_EliteMatchInfoUpdate = 1306,       // RpcC2BReq_DivisionInfo
        eMSC_RegisterEliteMatch = 1307,         // RpcC2MReq_RegisterEliteMatch
        eMSC_GetEliteMatchQualifiers = 1308,    // RpcC2MReq_GetEliteMatchQualifiers
        eMSC_EliteMatchStatusUpdate = 1310,     // RpcC2BReq_EliteMatchStatus
        ePTCID_WatchMatchStatus = 1311,         // PtcC2BReq_WatchMatch
        ePTCNID_C2M_SetEliteMatchAvatar = 1313, // PtcC2MNtf_SetEliteMatchAvatar
        eMSC_AddEliteMatchPlayer = 1314,        // RpcC2BReq_AddEliteMatchPlayer
        eMSC_RemoveEliteMatchPlayer = 1315,     // RpcC2BReq_RemoveEliteMatchPlayer
        eMSC_NotifyEliteMatchPlayers = 1319,    // RpcC2BReq_EliteMatchPlayers
        eMSC_NotifyEliteMatchHistory = 1322,    // RpcC2BReq_EliteMatchHistory
    }
}
