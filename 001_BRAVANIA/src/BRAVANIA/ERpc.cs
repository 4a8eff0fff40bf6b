namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild war (WarUI); each value is the id of its protocol class.
    /// </summary>
    public enum ERpc
    {
        eGuild_WarPlayerList = (int)RpcC2GReq_GetGuildWarReport.PROTOCOL_TYPE,
    }
}
