namespace OBBENOR
{
	/// <summary>
	/// A named event of a state and the statement block FireEvent runs for it.
	/// </summary>
	public class CAiEvent
	{
		private string m_strEventName;
		private CSeqStatementBlock m_pSeqStatementBlock;
		public CAiEvent(string rstrEventName)
		{
			m_strEventName = rstrEventName;
			m_pSeqStatementBlock = null;
		}
		public string GetEventName() {return m_strEventName;}
		public void SetSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock) {m_pSeqStatementBlock = pSeqStatementBlock;}
		public CSeqStatementBlock GetSeqStatementBlock() {return m_pSeqStatementBlock;}
	}
}
