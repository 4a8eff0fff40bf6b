namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild camp quiz (GuildCampUI); each value is the id of its protocol class.
    /// </summary>
    public enum EProtocolId
    {
        S2C_NTF_GUILD_ANSWER_QUESTION_FINISH = (int)PtcM2CNtf_AnswerQuestionFinished.PROTOCOL_TYPE,
        S2C_NTF_GUILD_ANSWER_QUESTION_START = (int)PtcM2CNtf_StartAnswerQuestion.PROTOCOL_TYPE,
        S2C_NTF_NEW_QUESTION = (int)PtcM2CNtf_NewQuestion.PROTOCOL_TYPE,
        S2C_NTF_OTHER_ANSWERING = (int)PtcM2CNtf_AnswerQuestionResult.PROTOCOL_TYPE,
    }
}
