namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum KungfuLevelupReqCmdID
    {
        KUNGFU_LEVELUP_REQ_CMD_ID = 209, // RpcC2GReq_KungfuLevelup
    }
}
