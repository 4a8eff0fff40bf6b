// Part of the game-server stand-in: the guild camp's quiz, held for each account.
//   RpcC2MReq_StartAnswerQuestion  starts the quiz (refused while it runs: ECRC_QUESTION_RUNNING) and tells it
//                          (PtcM2CNtf_StartAnswerQuestion); after global.txt's AnswerQuestionReadyTime the settings'
//                          questions come one each NewQuestionInterval (PtcM2CNtf_NewQuestion), then its end
//                          (PtcM2CNtf_AnswerQuestionFinished)
//   RpcC2MReq_AnswerQuestion       judged against the question's right answer, a right one scored with the settings'
//                          score; an answer to no current question is refused (ECRC_QUESTION_NOT_OPEN)
//   RpcC2MReq_GetMyGuild           the guild data say whether the quiz runs, can start and how long to its first question
//   RpcC2MReq_GetAnswerQuestionRankList   the accounts' scores, the asker's score and place, its answers and the
//                          questions not yet asked
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // An account's quiz: its questions asked so far, the current one (with its right answer), its answers and score;
        // its timer asks the next question or ends it.
        private class CQuiz : CTimer
        {
            public Action m_fStep;
            public bool m_bRunning;
            public uint m_dwStartTime;
            public int m_nAsked;
            public PtcM2CNtf_NewQuestion m_oQuestion;
            public byte m_btAnswered;
            public uint m_dwScore;

            public override void OnTimer() { m_fStep(); }
        }

        private Dictionary<ulong, CQuiz> m_oMapAccountQuiz = new Dictionary<ulong, CQuiz>();

        private List<SecurityElement> QuizQuestions()
        {
            return SecurityParser.GetAllChildElement(SecurityParser.FirstChildElement(m_oSettings, "quiz"), "question");
        }

        private void AnswerQuiz(uint dwTcpLinkID, ulong qwAccountID, CData roArg, CData roRes)
        {
            GlobalCfg oGlobal = m_oTableMgr.GlobalTable.GetGlobalCfg(1);
            CQuiz oQuiz;
            m_oMapAccountQuiz.TryGetValue(qwAccountID, out oQuiz);
            bool bRunning = oQuiz != null && oQuiz.m_bRunning;
            switch (roArg)
            {
                case StartAnswerQuestionArg:
                    if (bRunning)
                    {
                        ((StartAnswerQuestionRes)roRes).m_eResult = ECliRetCode.ECRC_QUESTION_RUNNING;
                        break;
                    }
                    oQuiz = m_oMapAccountQuiz[qwAccountID] = new CQuiz { m_bRunning = true, m_dwStartTime = CSecTime.GetCurTime().GetTimeSec() };
                    CQuiz oStarted = oQuiz;
                    oQuiz.m_fStep = () => AskQuestion(dwTcpLinkID, oStarted);
                    m_pNetServerProcessor.Send(dwTcpLinkID, new PtcM2CNtf_StartAnswerQuestion(), 0, true);
                    m_oTimerMgr.SetTimer(oQuiz, "quiz", oGlobal.m_dwNewQuestionInterval * 1000, (uint)QuizQuestions().Count + 1, oGlobal.m_dwAnswerQuestionReadyTime * 1000);
                    break;
                case AnswerQuestionArg oArg:
                    AnswerQuestionRes oRes = (AnswerQuestionRes)roRes;
                    if (!bRunning || oQuiz.m_oQuestion == null || oQuiz.m_oQuestion.m_wQuestionID != oArg.m_dwQuestionID)
                    {
                        oRes.m_eResult = ECliRetCode.ECRC_QUESTION_NOT_OPEN;
                        break;
                    }
                    oRes.m_bIsRight = oArg.m_strAnswer == oQuiz.m_oQuestion.m_strRightAnswer;
                    oRes.m_dwScore = oRes.m_bIsRight ? uint.Parse(SecurityParser.FirstChildElement(m_oSettings, "quiz").Attribute("score")) : 0;
                    oQuiz.m_dwScore += oRes.m_dwScore;
                    oQuiz.m_btAnswered++;
                    // One answer a question.
                    oQuiz.m_oQuestion = null;
                    break;
                case GetMyGuildArg:
                    GuildClientData oGuild = ((GetMyGuildRes)roRes).m_oData;
                    oGuild.m_bQuestionRunning = bRunning;
                    oGuild.m_bCanStartQuestion = !bRunning;
                    uint dwFirst = bRunning && oQuiz.m_nAsked == 0 ? oQuiz.m_dwStartTime + oGlobal.m_dwAnswerQuestionReadyTime : 0;
                    oGuild.m_dwQuestionCountDown = Math.Max(dwFirst, CSecTime.GetCurTime().GetTimeSec()) - CSecTime.GetCurTime().GetTimeSec();
                    break;
                case GetAnswerQuestionRankListArg:
                    GetAnswerQuestionRankListRes oRank = (GetAnswerQuestionRankListRes)roRes;
                    List<KeyValuePair<ulong, CQuiz>> oByScore = m_oMapAccountQuiz.OrderByDescending(kv => kv.Value.m_dwScore).ToList();
                    oRank.m_oAnswerQuestionRankList = oByScore.Select(kv => new AnswerQuestionRankItem
                    {
                        m_qwAccountID = kv.Key, m_strAccountName = m_oMapAccountInfo[kv.Key].m_oAccountSummary.m_oAccountSummaryInfo.m_strName, m_dwScore = kv.Value.m_dwScore
                    }).ToList();
                    oRank.m_dwMyRank = (uint)oByScore.FindIndex(kv => kv.Key == qwAccountID) + 1;
                    oRank.m_dwMyScore = oQuiz == null ? 0 : oQuiz.m_dwScore;
                    oRank.m_btAnswerQuestionCount = oQuiz == null ? (byte)0 : oQuiz.m_btAnswered;
                    oRank.m_btLastQuestionCount = (byte)(QuizQuestions().Count - (oQuiz == null ? 0 : oQuiz.m_nAsked));
                    break;
            }
        }

        // The quiz's next question from the settings (its text, answers A and B and the right one), else its end.
        private void AskQuestion(uint dwTcpLinkID, CQuiz oQuiz)
        {
            List<SecurityElement> oQuestions = QuizQuestions();
            if (oQuiz.m_nAsked == oQuestions.Count)
            {
                oQuiz.m_bRunning = false;
                oQuiz.m_oQuestion = null;
                m_pNetServerProcessor.Send(dwTcpLinkID, new PtcM2CNtf_AnswerQuestionFinished(), 0, true);
                Log("quiz finished on link {0}, score {1}", dwTcpLinkID, oQuiz.m_dwScore);
                return;
            }
            SecurityElement oQuestion = oQuestions[oQuiz.m_nAsked++];
            oQuiz.m_oQuestion = new PtcM2CNtf_NewQuestion
            {
                m_wQuestionID = (ushort)oQuiz.m_nAsked, m_strDescription = oQuestion.Attribute("text"),
                m_strAnswerA = oQuestion.Attribute("a"), m_strAnswerB = oQuestion.Attribute("b"), m_strRightAnswer = oQuestion.Attribute("right")
            };
            m_pNetServerProcessor.Send(dwTcpLinkID, oQuiz.m_oQuestion, 0, true);
            Log("quiz question {0} on link {1}", oQuiz.m_nAsked, dwTcpLinkID);
        }
    }
}
