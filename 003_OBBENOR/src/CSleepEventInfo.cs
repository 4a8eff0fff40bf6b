namespace OBBENOR
{
	/// <summary>
	/// A statement block parked by a sleep, with the sleep that parks it.
	/// </summary>
	public class CSleepEventInfo
	{
		public CSeqStatementBlock m_pSeqStatementBlock;
		public CSleepEvent m_pSleepEvent;
		public CSleepEventInfo(CSeqStatementBlock pSeqStatementBlock, CSleepEvent pSleepEvent)
		{
			m_pSeqStatementBlock = pSeqStatementBlock;
			m_pSleepEvent = pSleepEvent;
		}
	}
}
