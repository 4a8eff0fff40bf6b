namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild camp quiz (GuildCampUI); each value is the id CProtocolCfgMgr
    /// registers for the class named beside it.
    /// </summary>
    public enum EProtocolId
    {
        S2C_NTF_GUILD_ANSWER_QUESTION_FINISH = 843,     // PtcM2CNtf_AnswerQuestionFinished
        S2C_NTF_GUILD_ANSWER_QUESTION_START = 864,      // PtcM2CNtf_StartAnswerQuestion
        S2C_NTF_NEW_QUESTION = 874,                     // PtcM2CNtf_NewQuestion
        S2C_NTF_OTHER_ANSWERING = 918,                  // PtcM2CNtf_AnswerQuestionResult
    }
}
