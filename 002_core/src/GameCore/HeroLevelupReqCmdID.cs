namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum HeroLevelupReqCmdID
    {
        HERO_LEVELUP_REQ_CMD_ID = 211, // RpcC2GReq_HeroLevelup
    }
}
