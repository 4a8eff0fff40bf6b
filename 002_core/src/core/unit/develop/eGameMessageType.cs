namespace core.unit.develop
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum eGameMessageType
    {
        EGMT_PROMOTE_FRIENDSHIP = 1063,    // PtcC2GReq_PromoteFriendship
        EGMT_DEMOTE_FRIENDSHIP = 1198,     // PtcC2GReq_DemoteFriendship
        EGMT_BREAKTHOUGH_ARG = 1200,       // RpcC2GReq_BreakThough
        EGMT_GET_AWARD_ARG = 1228,         // RpcC2GReq_AwardBreakThough
        EGMT_UNLOCK_ACUPOINT_ARG = 1287,   // RpcC2GReq_UnlockAcupoint
        EGMT_LEVEL_UP_ACUPOINT_ARG = 1288, // RpcC2GReq_LevelUpAcupoint
        EGMT_RECYCLE_ACUPOINT_ARG = 1289,  // RpcC2GReq_RecycleAcupoint
        EGMT_INLAY_GEMSTONE_ARG = 1296,    // RpcC2GReq_InlayGemstone
        EGMT_EXTRACT_GEMSTONE_ARG = 1297,  // RpcC2GReq_ExtractGemstone
    }
}
