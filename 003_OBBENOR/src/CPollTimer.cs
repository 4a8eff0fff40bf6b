namespace OBBENOR
{
	public class CPollTimer : CTimer
	{
		private CStartedPollInfo m_pStartedPollInfo;
		public void Bind(CStartedPollInfo pStartedPollInfo)
		{
			m_pStartedPollInfo = pStartedPollInfo;
		}
		/// <summary>
		/// On each tick the poll's condition is checked, and while it holds the poll's block runs.
		/// </summary>
		public override void OnTimer()
		{
			CPoll pPoll = m_pStartedPollInfo.m_pPoll;
			CAiRunTimeData pAiRunTimeData = m_pStartedPollInfo.m_pAiRunTimeData;
			if (!pPoll.GetCondition().Check(pAiRunTimeData))
			{
				return;
			}
			pAiRunTimeData.BeginExecuteStatement(pPoll.GetSeqStatementBlock().GetExecuteStatement());
		}
	}
}
