namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum ENet
    {
        ENET_C2G_Ntf_FinishScene = 134,          // RpcC2GReq_FinishScene
        ENET_C2G_Req_ResetHundredsTowers = 580,  // PtcC2GReq_ResetHundredsTowers
        ENET_C2G_Req_ToTheTopTower = 582,        // PtcC2GReq_ToTheTopTower
        ENET_C2G_Req_BuyAttrForTowers = 585,     // PtcC2GReq_BuyAttrForTowers
        ENET_C2G_Req_OpenTowersStarBox = 589,    // PtcC2GReq_OpenTowersStarBox
        ENET_C2G_Req_GetRandomBuffList = 591,    // PtcC2GReq_GetRandomBuffList
        ENET_C2M_Req_GetCurrentTowersRank = 665, // PtcC2MReq_GetCurrentTowersRank
        ENET_C2G_Req_JumpTower = 667,            // PtcC2GReq_JumpTower
        ENET_C2G_Req_WinOneTowerLayer = 696,     // PtcC2GReq_WinOneTowerLayer
        ENET_C2G_Req_SaoDangTower = 700,         // PtcC2GReq_SaoDangTower
    }
}
