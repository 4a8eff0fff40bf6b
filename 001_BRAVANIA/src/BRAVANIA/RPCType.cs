namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild red packets (RedPacket); each value is the id CProtocolCfgMgr registers
    /// for the class named beside it.
    /// </summary>
    public enum RPCType
    {
        ReqGuildData = 383,         // RpcC2MReq_GetMyGuild
        GiveRedPacket = 848,        // RpcC2MReq_GiveRedPacket
        GrabRedPacket = 849,        // RpcC2MReq_GrabRedPacket
        WithdrawRedPacket = 860,    // RpcC2MReq_WithdrawRedPacket
    }
}
