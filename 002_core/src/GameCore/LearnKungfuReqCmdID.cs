namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum LearnKungfuReqCmdID
    {
        LEARN_KUNGFU_REQ_CMD_ID = 208, // RpcC2GReq_LearnKungfu
    }
}
