namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum ERpcFunctionType
    {
        RPC_C2M_FLUSHTASK = 218,                     // RpcC2GReq_DrawTaskPrize
        RPC_C2M_REQ_QUEUE_CANCEL = 289,              // RpcC2MReq_QueueCancel
        RPC_C2M_REQ_QUEUE_APPLY = 290,               // RpcC2GReq_QueueApply
        RPC_C2M_REQ_GET_QUEUELIST = 297,             // RpcC2MReq_GetQueueList
        RPC_G2C_OP_REQ_TIANTI_LOCALSERVER_TOP = 459, // RpcC2MReq_GetLocalServerTianTiTopAccount
        RPC_C2M_REQ_GETINVITELIST = 578,             // RpcC2MReq_GetInviteList
        RPC_C2M_SET_DEFENDHERO = 598,                // RpcC2MReq_SetDefendHero
        RPC_G2C_OP_REQ_TIANTI_ALLSERVER_TOP = 629,   // RpcC2BReq_GetAllServerTianTiTopAccount
        RPC_C2M_REQ_GET_COLLECTIONLIST = 681,        // RpcC2MReq_GetCollectionList
        RPC_C2M_REQ_CREATE_COLLECTION = 688,         // RpcC2MReq_CreateCollection
        RPC_G2C_OP_REQ_PK3V3LOCALSERVERTOP = 892,    // RpcC2MReq_GetLocalServerPK3V3TopAccount
        RPC_G2C_OP_REQ_PK3V3ALLSERVERTOP = 893,      // RpcC2BReq_GetAllServerPK3V3TopAccount
    }
}
