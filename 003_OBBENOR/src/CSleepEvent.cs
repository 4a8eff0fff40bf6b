/*
 * Records what is needed to resume a sleeping statement. It creates its own CSleepTimer, which
 * reads this event back when it fires.
 */
namespace OBBENOR
{
	public class CSleepEvent
	{
		public CAiRunTimeData m_pAiRunTimeData;
		public CStatement m_pSleepStatement ;
		public CActionBase m_pAction ;
		public CSleepTimer m_pSleepTime;
		public bool m_bIsWait;
		public uint m_dwAiID;

		public uint m_dwSleepTime;
		public CSleepEvent(CAiRunTimeData pAiRunTimeData,CStatement pStatement,CActionBase pAction,bool bIsWait,uint dwAiID,uint dwSleepTime)
		{
			m_pAction = pAction;
			m_pSleepStatement = pStatement;
			m_pAiRunTimeData = pAiRunTimeData;
			m_bIsWait = bIsWait;
			m_dwAiID = dwAiID;
			m_dwSleepTime = dwSleepTime;
			// The timer is created last, after every field is set.
			m_pSleepTime = new CSleepTimer(this);
		}
	}
}
