/*
 * Resumes execution after a sleep once the timer fires.
 */
namespace OBBENOR
{
	public  class CSleepTimer : CTimer
	{
		private CSleepEvent m_pSleepEvent;
		public CSleepTimer(CSleepEvent pSleepEvent)
		{
			m_pSleepEvent = pSleepEvent;
		}
		override public void OnTimer()
		{
			// Only a waiting sleep clears the runtime wait flag.
			if (m_pSleepEvent.m_bIsWait)
			{
				m_pSleepEvent.m_pAiRunTimeData.SetIsWait(false);
			}
			CStatement pStatement = m_pSleepEvent.m_pSleepStatement;
			CAiRunTimeData pAiRunTimeData = m_pSleepEvent.m_pAiRunTimeData;
			// The statement and runtime data are kept in locals because the event is removed
			// before execution resumes.
			m_pSleepEvent.m_pAiRunTimeData.RemoveSleepSeqStatementBlock(m_pSleepEvent);
			
			
			CStatement pNextStatement = pStatement.GetNextExecuteStatement(false);
			
			// Execution restarts at the statement that comes after the sleeping one.
			pAiRunTimeData.BeginExecuteStatement(pNextStatement);
			pAiRunTimeData.InternalResume(false);
		}
	}
}
