namespace core.guild
{
    /// <summary>
    /// Guild war rounds, valued by how many guilds are left in them, so a later round is smaller
    /// (GuildProcessor takes the Min over what it sees; 17 means no round yet).
    /// </summary>
    public enum eGuildWarStage
    {
        EGWS_1 = 1,
        EGWS_2 = 2,
        EGWS_4 = 4,
        EGWS_8 = 8,
        EGWS_16 = 16,
    }
}
