namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum EGameRPCType
    {
        EGT_FINISH_SCENE = 134,      // RpcC2GReq_FinishScene
        EGT_SAO_DANG = 405,          // RpcC2GReq_SaoDang
        EGT_OPEN_STAR_BAO_BOX = 416, // RpcC2GReq_OpenStarBaoBox
    }
}
