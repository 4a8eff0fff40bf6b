namespace core.guild
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum ePtcUDP
    {
        c2g_req_revive_hero = 774,            // PtcC2GReq_ReviveHero
        c2m_req_set_guild_boss_message = 736, // PtcC2MReq_SetGuildBossMessage
    }
}
