namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum CoreRpcType
    {
        CORE_RPC_TYPE_RPC_COMMON_FINISH_SCENE_ARG = 134, // RpcC2GReq_FinishScene
    }
}
