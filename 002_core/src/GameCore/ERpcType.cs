namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum ERpcType
    {
        ERT_API_GetItemList = 204, // RpcC2GReq_ItemBag
        ERT_FindGMInfo = 224,      // RpcC2MReq_FindGMInfo
        ERT_GetChargeSn = 427,     // RpcC2MReq_GetChargeSn
        ERT_Ping = 645,            // RpcC2GReq_Ping
        ERT_MsDefine = 725,        // RpcC2MReq_Define
    }
}
