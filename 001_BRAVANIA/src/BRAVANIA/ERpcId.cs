namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild camp quiz (GuildCampUI); each value is the id CProtocolCfgMgr registers
    /// for the class named beside it.
    /// </summary>
    public enum ERpcId
    {
        S2C_GUILD_DATAGET = 383,                        // RpcC2MReq_GetMyGuild
        S2C_GUILD_ANSWER_QUESTION_RANKLIST_GET = 841,   // RpcC2MReq_GetAnswerQuestionRankList
        S2C_GUILD_ANSWER_QUESTION_START = 844,          // RpcC2MReq_StartAnswerQuestion
        S2C_GUILD_ANSWER_QUESTION_ANSWER = 869,         // RpcC2MReq_AnswerQuestion
    }
}
