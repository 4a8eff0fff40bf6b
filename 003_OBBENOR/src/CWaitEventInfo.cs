namespace OBBENOR
{
	/// <summary>
	/// A statement block parked by a wait, with the wait that parks it.
	/// </summary>
	public class CWaitEventInfo
	{
		public CSeqStatementBlock m_pSeqStatementBlock;
		public CWaitEvent m_pWaitEvent;
		public CWaitEventInfo(CSeqStatementBlock pSeqStatementBlock, CWaitEvent pWaitEvent)
		{
			m_pSeqStatementBlock = pSeqStatementBlock;
			m_pWaitEvent = pWaitEvent;
		}
	}
}
