namespace BRAVANIA
{
    /// <summary>
    /// RPCs of the guild camp quiz (GuildCampUI); each value is the id of its protocol class.
    /// </summary>
    public enum ERpcId
    {
        S2C_GUILD_DATAGET = (int)RpcC2MReq_GetMyGuild.PROTOCOL_TYPE,
        S2C_GUILD_ANSWER_QUESTION_RANKLIST_GET = (int)RpcC2MReq_GetAnswerQuestionRankList.PROTOCOL_TYPE,
        S2C_GUILD_ANSWER_QUESTION_START = (int)RpcC2MReq_StartAnswerQuestion.PROTOCOL_TYPE,
        S2C_GUILD_ANSWER_QUESTION_ANSWER = (int)RpcC2MReq_AnswerQuestion.PROTOCOL_TYPE,
    }
}
