namespace OBBENOR
{
	/// <summary>
	/// A poll started by StartPoll, with the repeating timer that checks it.
	/// </summary>
	public class CStartedPollInfo
	{
		public CPoll m_pPoll;
		public CAiRunTimeData m_pAiRunTimeData;
		public CPollTimer m_oPollTimer;
		public CStartedPollInfo(CPoll pPoll, CAiRunTimeData pAiRunTimeData)
		{
			m_pPoll = pPoll;
			m_pAiRunTimeData = pAiRunTimeData;
			m_oPollTimer = new CPollTimer();
		}
	}
}
