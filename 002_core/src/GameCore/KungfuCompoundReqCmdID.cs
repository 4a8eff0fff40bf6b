namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum KungfuCompoundReqCmdID
    {
        KUNGFU_COMPOUND_REQ_CMD_ID = 210, // RpcC2GReq_KungfuCompound
    }
}
