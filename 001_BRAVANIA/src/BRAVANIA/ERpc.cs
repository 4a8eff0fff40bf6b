namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild war (WarUI); each value is the id CProtocolCfgMgr registers for the class
    /// named beside it.
    /// </summary>
    public enum ERpc
    {
        eGuild_WarPlayerList = 998,  // RpcC2GReq_GetGuildWarReport
    }
}
