namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild red packets (RedPacket); each value is the id of its protocol class.
    /// </summary>
    public enum RPCType
    {
        ReqGuildData = (int)RpcC2MReq_GetMyGuild.PROTOCOL_TYPE,
        GiveRedPacket = (int)RpcC2MReq_GiveRedPacket.PROTOCOL_TYPE,
        GrabRedPacket = (int)RpcC2MReq_GrabRedPacket.PROTOCOL_TYPE,
        WithdrawRedPacket = (int)RpcC2MReq_WithdrawRedPacket.PROTOCOL_TYPE,
    }
}
